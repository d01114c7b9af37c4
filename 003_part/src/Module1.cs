/*
 * Bridges managed code to native C++ code: it declares native entry points, keeps per-domain
 * startup and lock state in fixed-address statics, and reimplements inline container members over
 * raw 32-bit layouts. Initialize stores a failure message in a GC handle, counts the domain in
 * allDomainsCount and runs InitializeStages; DomainUnload and Cleanup decrement that count and
 * call UninitializeProcess only when it reaches zero. Vectors hold first, last and end pointers at
 * offsets 4, 8 and 12, and iterators hold a container pointer at 0 and an element pointer at 4.
 * SaveGroundOverlay converts native string and rectangle vectors into managed lists for
 * Kml.KmlHelper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// DomainUnload sets this to 1 through Interlocked.Exchange, so only the first unload
    /// notification in a domain runs the exit callback and the count decrement; ResetUninitialized
    /// puts it back to 0. FixedAddressValueType keeps each of these statics at one address for the
    /// life of the app domain, so native code can keep pointers to them.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitialized;
    /// <summary>
    /// ResetVtablesState returns this to the default value of f.Progress.State.
    /// </summary>
    [FixedAddressValueType]
    internal static f.Progress.State vtablesState;
    /// <summary>
    /// ResetIsDefaultDomain clears this flag.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isDefaultDomain;
    /// <summary>
    /// ResetNativeState returns this to its default value.
    /// </summary>
    [FixedAddressValueType]
    internal static f.Progress.State nativeState;
    /// <summary>
    /// DomainUnload treats 0 here as not initialized and returns without touching allDomainsCount
    /// or calling any exit callback; ResetInitialized writes 0 back.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;
    /// <summary>
    /// ResetPerProcessState returns this to its default value.
    /// </summary>
    [FixedAddressValueType]
    internal static f.Progress.State perProcessState;
    /// <summary>
    /// ResetPerAppDomainState returns this to its default value.
    /// </summary>
    [FixedAddressValueType]
    internal static f.Progress.State perAppDomainState;
    /// <summary>
    /// Capacity in entries of the app-domain exit list. _initatexit_app_domain sets it to 32, which
    /// matches the 128-byte block it allocates at 4 bytes per entry.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Start of the app-domain exit list, kept in the form returned by _encode_pointer, so it has
    /// to pass through _decode_pointer before it is dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Next free slot of the app-domain exit list. It starts equal to the begin pointer, which is
    /// how an empty list looks.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value for the lock object, or null when there is none. GetLockHandle rebuilds a
    /// GCHandle from it, and SetLockObject and AddLockRef clear it before a new object is stored.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;
    /// <summary>
    /// Reference count for the lock object. AddLockRef raises it, and ReleaseLockRef and
    /// RemoveLockRef lower it and call DestroyLockObject when it reaches exactly 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockCount;

    /// <summary>
    /// _encode_pointer and _decode_pointer are inverse runtime functions: a pointer stored encoded
    /// must be decoded before use. _initatexit_m and _initatexit_app_domain store their exit-list
    /// starts in encoded form.
    /// </summary>
    [DllImport("MSVCR80.dll", EntryPoint = "_encode_pointer", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public unsafe static extern void* _encode_pointer(void* pointer);

    [DllImport("MSVCR80.dll", EntryPoint = "_decode_pointer", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public unsafe static extern void* _decode_pointer(void* pointer);

    /// <summary>
    /// Returns the encoded form of a null pointer, which is the value an encoded slot holds when it
    /// points nowhere.
    /// </summary>
    [DllImport("MSVCR80.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public unsafe static extern void* _encoded_null();

    /// <summary>
    /// Declared without DllImport. MethodImplOptions.Unmanaged marks the body as native code rather
    /// than IL, and __security_init_cookie below is declared the same way.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// Every Part003Native import sets SetLastError, so the marshaller records the thread's last
    /// error after each call. Cdecl entries leave stack cleanup to the caller, StdCall entries
    /// leave it to the callee, and ThisCall entries take the native object pointer as their first
    /// argument.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int code);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Sleep uses StdCall, unlike the Cdecl runtime helpers around it, and takes the delay in
    /// milliseconds.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint milliseconds);

    /// <summary>
    /// Both ThrowModuleLoadException overloads receive the message that Initialize reads back from
    /// the GC handle. Initialize passes the caught exception as the inner exception, or uses the
    /// one-argument form for a null inner exception.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message, Exception innerException);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AbortModuleLoad();

    /// <summary>
    /// Cleanup calls this when its own unload work throws while a load failure is already being
    /// reported. It pairs the original failure with the cleanup failure, which is null when the
    /// cleanup throw was not an Exception.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException);

    /// <summary>
    /// InitializeUninitializer hands a delegate to DomainUnload to this function. DomainUnload
    /// returns early while initialized is 0, so a call for a domain whose startup stopped partway
    /// does no work.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(EventHandler handler);

    /// <summary>
    /// _cexit runs the native runtime's exit processing without ending the process.
    /// UninitializeNative calls it only while startedNativeRuntime is set.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* pointers);

    /// <summary>
    /// ThisCall path functions take the object being acted on as target, in the place of a native
    /// this pointer. DestroyPathIterator below uses DestroyPath on the path at the start of an
    /// iterator.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern boost.filesystem.path* CopyPath(boost.filesystem.path* target, boost.filesystem.path* source);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyPath(boost.filesystem.path* path);

    /// <summary>
    /// The ConstructString overloads build a string in place at target, either from a
    /// zero-terminated char array or from another string. Each such string is later released with
    /// DestroyString, which the range helpers below call in 28-byte steps.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* ConstructString(std.basic_string* target, sbyte* text);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* ConstructString(std.basic_string* target, std.basic_string* source);

    /// <summary>
    /// DestroyString releases the string's resources but not the slot it occupies; freeing the slot
    /// is left to delete or the vector helpers.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyString(std.basic_string* target);

    /// <summary>
    /// Returns a zero-terminated view of the string's characters. LogicErrorWhat, ToNetString and
    /// SaveGroundOverlay all read text through it.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* StringCStr(std.basic_string* target);

    /// <summary>
    /// ConstructLocale has a copy form here and a default form further down; DestroyLocale releases
    /// either.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.locale* ConstructLocale(std.locale* target, std.locale* source);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyLocale(std.locale* target);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ex* CopyExObject(std.ex* target, std.ex* source);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ez* CopyEzObject(std.ez* target, std.ez* source);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* @new(uint size);

    /// <summary>
    /// __CxxQueryExceptionSize, __CxxDetectRethrow, _CxxThrowException,
    /// __CxxRegisterExceptionObject, __CxxUnregisterExceptionObject and __CxxExceptionFilter are
    /// the runtime hooks for throwing and catching native exceptions.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxDetectRethrow(void* exception);

    [DllImport("Part003Native", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void _CxxThrowException(void* exception, _s__ThrowInfo* throwInfo);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void __CxxUnregisterExceptionObject(void* storage, int rethrow);

    /// <summary>
    /// Native delete frees each vector buffer, tree node and extractor object released in this
    /// class. The two-argument managed delete below is the placement form and frees nothing.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void delete(void* pointer);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxExceptionFilter(void* exception, void* type, int adjectives, void* buffer);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DeleteArray(void* pointer);

    /// <summary>
    /// Every checked accessor, iterator constructor and iterator comparison in this class calls
    /// this when a bound or container check fails. None of those callers return after the call, so
    /// their later statements run only if this handler returns.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// GetSystemCategory and GetGenericCategory return native category objects, which the
    /// Init*Category methods store in statics.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern boost.system.error_category* GetSystemCategory();

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern boost.system.error_category* GetGenericCategory();

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxRegisterExceptionObject(void* exception, void* storage);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* malloc(uint size);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void free(void* pointer);

    /// <summary>
    /// Three ConstructException overloads build an exception by copy, from a pointer to a message
    /// pointer, or with no arguments. DestroyException releases what any of them built, and
    /// DestroyBadWeakPtr uses it on a bad_weak_ptr.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.exception* ConstructException(std.exception* target, std.exception* source);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.exception* ConstructException(std.exception* target, sbyte** message);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.exception* ConstructException(std.exception* target);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyException(std.exception* target);

    /// <summary>
    /// ExceptionWhat returns the message text of a native exception as a char pointer.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* ExceptionWhat(std.exception* target);

    /// <summary>
    /// Measures a zero-terminated char array.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint StringLength(sbyte* text);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsLess(int* left, int* right);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int QueryNativeState();

    /// <summary>
    /// The stream functions work on ios_base, basic_ios, ostream or streambuf pointers. StreamWidth
    /// with one argument reads the width, and with two it passes a new width and returns an int.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool StreamGood(std.ios_base* stream);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int StreamFlags(std.ios_base* stream);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int StreamWidth(std.ios_base* stream);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int StreamWidth(std.ios_base* stream, int width);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyStringStream(std.stringstream* stream);

    /// <summary>
    /// Default form of ConstructString, building an empty string in place.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* ConstructString(std.basic_string* target);

    /// <summary>
    /// The AssignString overloads copy into an existing string, either from another string or from
    /// a zero-terminated array. CopyStrings and FillStrings use the string form for element
    /// assignment.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* AssignString(std.basic_string* target, std.basic_string* source);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* AssignString(std.basic_string* target, sbyte* text);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* AppendChar(std.basic_string* target, sbyte character);

    /// <summary>
    /// Writes an iterator into the caller-supplied result slot and returns that slot's pointer.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.string_iterator* StringIterator(std.basic_string* target, std.string_iterator* result);

    /// <summary>
    /// StringSize gives the stored length, which UTF8ToNetString uses so that embedded zero bytes
    /// are kept.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint StringSize(std.basic_string* target);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool StringEmpty(std.basic_string* target);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.locale* ConstructLocale(std.locale* target);

    /// <summary>
    /// reraise is marshalled as a one-byte bool.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SetStreamState(std.basic_ios* stream, int state, [MarshalAs(UnmanagedType.U1)] bool reraise);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.streambuf* StreamBuffer(std.basic_ios* stream);

    /// <summary>
    /// The two WriteNumber overloads split signed and unsigned 32-bit values, so the argument's C#
    /// type picks the native overload.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ostream* WriteNumber(std.ostream* stream, int value);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ostream* WriteNumber(std.ostream* stream, uint value);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ostream* FlushStream(std.ostream* stream);

    /// <summary>
    /// Builds a string stream in place with the given mode and flags. DestroyStringStream releases
    /// it, and StringStreamStr copies its contents into a caller-supplied string.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.stringstream* ConstructStringStream(std.stringstream* stream, int mode, int flags);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* StringStreamStr(std.stringstream* stream, std.basic_string* result);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* StringData(std.basic_string* target);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int PutChar(std.streambuf* buffer, sbyte character);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void LockBuffer(std.streambuf* buffer);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte StreamFill(std.basic_ios* stream);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void UnlockBuffer(std.streambuf* buffer);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ostream* StreamTie(std.basic_ios* stream);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void OsfxStream(std.ostream* stream);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int PutChars(std.streambuf* buffer, sbyte* text, int count);

    /// <summary>
    /// Exchanges the contents of two strings. CopyStringsBackward moves elements with it, so each
    /// source slot ends up with the destination's former contents instead of a copy.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SwapString(std.basic_string* target, std.basic_string* other);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void BuildString(std.basic_string* target, std.mn* items);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern boost.mo* CreateFromString(boost.mo* result, std.basic_string* text);

    [DllImport("Part003Native", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void OutputDebugStringA(sbyte* text);

    /// <summary>
    /// ToTimestamp and FromTimestamp convert between six calendar fields and a 64-bit value.
    /// FromTimestamp writes each field through its own pointer, so all six pointers must be valid.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern long ToTimestamp(int year, int month, int day, int hour, int minute, int second);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void FromTimestamp(long timestamp, int* year, int* month, int* day, int* hour, int* minute, int* second);

    /// <summary>
    /// Takes the source and message as zero-terminated char arrays, plus a locale pointer and a
    /// logger pointer. GetDefaultLogger returns a logger pointer of the type this parameter
    /// accepts.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void WriteLogEntry(sbyte* source, sbyte* message, std.locale* locale, std.bn* logger);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.bn* GetDefaultLogger();

    /// <summary>
    /// This is the key ordering that CompareKeys uses for the string map and string set.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool StringLess(std.basic_string* left, std.basic_string* right);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool QueryFlag();

    /// <summary>
    /// CopyBadCast and DestroyBadCast handle std.bad_cast. DestroyNegativeOverflow,
    /// DestroyPositiveOverflow and DestroyBadNumericCast destroy their objects through this base.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.bad_cast* CopyBadCast(std.bad_cast* target, std.bad_cast* source);

    [DllImport("Part003Native", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyBadCast(std.bad_cast* target);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* TransformString(std.basic_string* result, std.basic_string* source, [MarshalAs(UnmanagedType.U1)] bool option);

    /// <summary>
    /// Compares a path with a string and returns a one-byte bool.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool PathEquals(boost.filesystem.path* path, std.basic_string* text);

    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.basic_string* CombineStrings(std.basic_string* result, std.basic_string* source);

    /// <summary>
    /// memmove_s copies correctly between overlapping ranges. Every copy helper here passes the
    /// same byte count as both the destination size and the copy count, so the size check never
    /// cuts a copy short.
    /// </summary>
    [DllImport("Part003Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int memmove_s(void* destination, uint destinationSize, void* source, uint count);

    /// <summary>
    /// The DllMain reason holds uint.MaxValue when no reason has been recorded, so any other value
    /// counts as known.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainReasonKnown()
    {
        bool result;
        if (__native_dllmain_reason != uint.MaxValue)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Compares with 1, the Windows DLL_PROCESS_ATTACH reason code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessAttach()
    {
        return __native_dllmain_reason == 1u;
    }

    /// <summary>
    /// Compares with 0, the Windows DLL_PROCESS_DETACH reason code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessDetach()
    {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// Uses the same uint.MaxValue sentinel for the vcclrit reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVcclritReasonKnown()
    {
        bool result;
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Returns false in exactly one case: a DllMain reason is recorded, no vcclrit reason is
    /// recorded, and the reason is attach (1) or detach (0). For example, reason 1 with the vcclrit
    /// reason at uint.MaxValue gives false, while reason 2, or any recorded vcclrit reason, gives
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        bool result;
        if (__native_dllmain_reason == uint.MaxValue)
        {
            result = true;
        }
        else if (__native_vcclrit_reason != uint.MaxValue)
        {
            result = true;
        }
        else if (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Ignores cookie and returns 0. Its only other step passes a boxed constant to GC.KeepAlive.
    /// </summary>
    internal unsafe static int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when a per-process stage exists and has not run. Also true when a native stage exists,
    /// has not run, and __native_startup_state still holds its default value. The || splits these
    /// two conditions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldInitializeDefaultDomain()
    {
        bool result;
        if ((HasPerProcess() && !initializedPerProcess) || (HasNative() && !initializedNative && __native_startup_state == default(__enative_startup_state)))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetDomainFlag()
    {
        return vp;
    }

    /// <summary>
    /// Each Reset* helper returns one fixed-address static to zero, false or its default value and
    /// touches nothing else, so callers decide which pieces of state to clear and in what order.
    /// </summary>
    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        isDefaultDomain = false;
    }

    internal static void ResetPerProcessState()
    {
        perProcessState = default(f.Progress.State);
    }

    internal static void ResetNativeState()
    {
        nativeState = default(f.Progress.State);
    }

    internal static void ResetPerAppDomainState()
    {
        perAppDomainState = default(f.Progress.State);
    }

    internal static void ResetVtablesState()
    {
        vtablesState = default(f.Progress.State);
    }

    /// <summary>
    /// Puts a specific failure message into the handle before InitializeDefaultDomain runs. If that
    /// call throws inside Initialize's try, the catch reads this text from the handle instead of
    /// the generic message.
    /// </summary>
    internal unsafe static void InitializeDefaultAppDomain(f.LanguageSupport* _this)
    {
        SetHandleTarget((j*)_this, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    /// <summary>
    /// Sets the registration message first, then hooks DomainUnload into the unload events, so a
    /// failure during registration is reported with that message.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void InitializeUninitializer(f.LanguageSupport* _this)
    {
        SetHandleTarget((j*)_this, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears initializedPerProcess. Only if startedNativeRuntime is set
    /// does it run _cexit, reset __native_startup_state to its default and clear
    /// startedNativeRuntime. initializedNative is cleared last. It returns 0 and never reads
    /// cookie.
    /// </summary>
    internal unsafe static int UninitializeNative(void* cookie)
    {
        _exit_callback();
        initializedPerProcess = false;
        if (startedNativeRuntime)
        {
            _cexit();
            __native_startup_state = default(__enative_startup_state);
            startedNativeRuntime = false;
        }

        initializedNative = false;
        return 0;
    }

    /// <summary>
    /// Unload handler registered by InitializeUninitializer. Otherwise it decrements
    /// allDomainsCount, runs the app-domain exit callback, and calls UninitializeProcess only when
    /// the count reached 0. With two domains loaded, the first unload leaves the count at 1 and the
    /// second triggers process teardown.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // Returns at once if initialized is 0, and the || skips the exchange in that case.
        // Otherwise Interlocked.Exchange writes 1 and returns the old value, so at most one caller
        // sees 0 and continues, even when threads race.
        if (initialized == 0 || Interlocked.Exchange(ref uninitialized, 1) != 0)
        {
            return;
        }

        // The decrement result is captured before the callback runs, so the decision about process
        // teardown is fixed before any callback code executes.
        bool decrementResult = Interlocked.Decrement(ref allDomainsCount) == 0;
        _app_exit_callback();
        if (decrementResult)
        {
            UninitializeProcess();
        }
    }

    /// <summary>
    /// Undoes Initialize's increment after a load failure. It does the same decrement, exit
    /// callback and last-domain teardown as DomainUnload, but without the initialized and
    /// uninitialized guards. A throw from this work is turned into a nested module-load exception
    /// that carries both innerException and the new failure.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Cleanup(f.LanguageSupport* _this, Exception innerException)
    {
        try
        {
            bool lastAssembly = Interlocked.Decrement(ref allDomainsCount) == 0;
            RunAppExitCallback();
            if (lastAssembly)
            {
                UninitializeProcess();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            // A non-Exception throw reaches this catch and is reported with a null nested
            // exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Stores the generic failure message, counts this domain, then runs InitializeStages. A
    /// failure goes through Cleanup, but only if the count was raised, and is rethrown as a
    /// module-load exception carrying whatever message the handle holds at that moment.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Initialize(f.LanguageSupport* _this)
    {
        // Records whether the increment took place, so the catch blocks undo it only in that case.
        bool safeToDecrement = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleTarget((j*)_this, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag assignment sit in the finally of an empty try inside a
            // constrained region. A thread abort therefore cannot land between them and leave the
            // count raised without the flag set.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref allDomainsCount);
                safeToDecrement = true;
            }

            // Runs the initialization stages with _this holding the failure message. Stages such
            // as InitializeDefaultAppDomain replace that message before doing their work.
            InitializeStages(_this);
        }
        catch (Exception ex)
        {
            if (safeToDecrement)
            {
                Cleanup(_this, ex);
            }

            // Reads the message back from the handle after Cleanup, so the report uses the text
            // set by the last stage that started.
            ThrowModuleLoadException(GetHandleTarget((j*)_this), ex);
        }
        catch
        {
            if (safeToDecrement)
            {
                Cleanup(_this, null);
            }

            // The (Exception)null cast selects the two-argument overload for throws that are not
            // Exceptions.
            ThrowModuleLoadException(GetHandleTarget((j*)_this), (Exception)null);
        }
    }

    /// <summary>
    /// Allocates an empty GC handle in the first word at _this; DestroyLanguageSupport frees it.
    /// The stages set the failure message through this handle and Initialize reads it back.
    /// </summary>
    internal unsafe static f.LanguageSupport* ConstructLanguageSupport(f.LanguageSupport* _this)
    {
        AllocHandle((j*)_this);
        return _this;
    }

    internal unsafe static void DestroyLanguageSupport(f.LanguageSupport* _this)
    {
        // Frees the handle created by ConstructLanguageSupport and zeroes its slot.
        FreeHandle((j*)_this);
    }

    /// <summary>
    /// Creates a normal GCHandle with no target and writes its value into the first 4 bytes at
    /// _this as a 32-bit integer. SetHandleTarget fills the target later.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static j* AllocHandle(j* _this)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)_this = intPtr.ToInt32();
        return _this;
    }

    /// <summary>
    /// Frees the handle whose value is in the first word, then writes 0 there. GetHandleTarget and
    /// SetHandleTarget must not be called on the slot after this.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeHandle(j* _this)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)_this);
        gCHandle.Free();
        *(int*)_this = 0;
    }

    /// <summary>
    /// Replaces the target of the existing handle in place. No new handle is allocated, so every
    /// message change during startup reuses the same handle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static j* SetHandleTarget(j* _this, string text)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)_this);
        gCHandle.Target = text;
        return _this;
    }

    /// <summary>
    /// Casts the target to string, so the handle must hold a string or null; SetHandleTarget only
    /// ever stores strings.
    /// </summary>
    internal unsafe static string GetHandleTarget(j* _this)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)_this);
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Returns the lock handle boxed as a GCHandle, or null when lockHandle is null.
    /// GCHandle.FromIntPtr rebuilds the handle from the stored raw value.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            IntPtr intPtr = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }

        return null;
    }

    /// <summary>
    /// Clears the raw handle before StoreLockObject stores the new object.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void SetLockObject(object value)
    {
        lockHandle = null;
        StoreLockObject(value);
    }

    /// <summary>
    /// Reports whether GetLockObject returns a non-null object.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        bool result;
        if (GetLockObject() == null)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// The first reference creates a new lock object, clears the old raw handle and resets
    /// lockCount to 0; every call then adds one. So the first call after the lock is gone leaves
    /// lockCount at 1, and the next leaves it at 2.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void AddLockRef()
    {
        if (!IsLockInitialized())
        {
            object value = new object();
            lockHandle = null;
            StoreLockObject(value);
            lockCount = 0;
        }

        lockCount++;
    }

    /// <summary>
    /// Drops one reference and destroys the lock object only when the count lands exactly on 0. One
    /// more release than adds takes the count below 0, and this branch is then never reached again.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {
        lockCount--;
        if (lockCount == 0)
        {
            DestroyLockObject();
        }
    }

    /// <summary>
    /// EnterLock and ExitLock expect the lock to exist: Monitor.Enter and Monitor.Exit throw
    /// ArgumentNullException when GetLockObject returns null. TryEnterLock and TryExitLock check
    /// first.
    /// </summary>
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(GetLockObject());
    }

    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockObject());
    }

    /// <summary>
    /// Enters the monitor only when the lock object exists and returns whether it did. A caller
    /// that gets false must not call ExitLock for that attempt.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (IsLockInitialized())
        {
            Monitor.Enter(GetLockObject());
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Exits only when the lock object exists. Monitor.Exit still throws
    /// SynchronizationLockException if the current thread does not hold the monitor.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (IsLockInitialized())
        {
            Monitor.Exit(GetLockObject());
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Adds a reference, creating the lock object if needed, and returns whether an object is now
    /// present. _initatexit_m and _initatexit_app_domain build their exit lists only when this
    /// returns true.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockRef();
        return IsLockInitialized();
    }

    /// <summary>
    /// Has the same effect as ReleaseLockRef.
    /// </summary>
    [DebuggerStepThrough]
    internal static void RemoveLockRef()
    {
        lockCount--;
        if (lockCount == 0)
        {
            DestroyLockObject();
        }
    }

    /// <summary>
    /// Creates the module exit list: a 128-byte unmanaged block holds 32 entries of 4 bytes.
    /// __onexitbegin keeps the encoded start and __onexitend starts equal to it, which marks the
    /// list empty. Returns 1 on success, and 0 when InitializeLock reports no lock object, in which
    /// case nothing is allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (InitializeLock())
        {
            // AllocHGlobal throws OutOfMemoryException instead of returning zero, so no null check
            // follows.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend = __onexitbegin;
            __exit_list_size = 32u;
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// App-domain version of _initatexit_m, building the same 128-byte, 32-entry list in the
    /// *_app_domain statics. It returns 1 even when InitializeLock fails and the list is left
    /// unset.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (InitializeLock())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }

    /// <summary>
    /// Returns the module handle of the module that defines f.ThisModule. ResolveFunctionPointer
    /// resolves metadata tokens against it.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(f.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming pointer value as a metadata method token. The value is cast to int,
    /// resolved against this module's metadata, and the method's native entry point is returned as
    /// a function pointer. A value that is not a valid method token in this module makes
    /// ResolveMethodHandle throw.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        IntPtr funcPtr;
        RuntimeMethodHandle runtimeMethodHandle;
        ModuleHandle moduleHandle = GetThisModuleHandle();
        runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        funcPtr = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)funcPtr.ToPointer();
    }

    /// <summary>
    /// Placement new: ignores the size and returns _Where unchanged, allocating nothing.
    /// </summary>
    internal unsafe static void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Placement delete does nothing, so PlaceString and PlaceDataSet free no memory when
    /// construction fails.
    /// </summary>
    internal unsafe static void delete(void* param0, void* param1)
    {
    }

    /// <summary>
    /// Zeroes the first word of the iterator base, where iterators in this class keep their
    /// container pointer.
    /// </summary>
    internal unsafe static std._Iterator_base* InitIteratorBase(std._Iterator_base* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    /// <summary>
    /// The message string sits 12 bytes into the exception object, and its characters are returned
    /// through StringCStr. RuntimeErrorWhat reads the same offset.
    /// </summary>
    internal unsafe static sbyte* LogicErrorWhat(std.logic_error* _this)
    {
        return StringCStr((std.basic_string*)((nint)_this + 12));
    }

    internal unsafe static sbyte* RuntimeErrorWhat(std.runtime_error* _this)
    {
        return StringCStr((std.basic_string*)((nint)_this + 12));
    }

    /// <summary>
    /// The Init*Category methods fill statics from the native getters; nativeCategory and
    /// systemCategory both receive GetSystemCategory's result.
    /// </summary>
    internal unsafe static void InitNativeCategory()
    {
        nativeCategory = GetSystemCategory();
    }

    internal unsafe static void InitSystemCategory()
    {
        systemCategory = GetSystemCategory();
    }

    internal unsafe static void InitGenericCategory()
    {
        genericCategory = GetGenericCategory();
    }

    /// <summary>
    /// Destroys the object through its std.exception base.
    /// </summary>
    internal unsafe static void DestroyBadWeakPtr(boost.bad_weak_ptr* _this)
    {
        DestroyException((std.exception*)_this);
    }

    /// <summary>
    /// The path iterator starts with a path object, so destroying the iterator destroys that path
    /// at offset 0.
    /// </summary>
    internal unsafe static void DestroyPathIterator(boost.filesystem.path.iterator* _this)
    {
        DestroyPath((boost.filesystem.path*)_this);
    }

    /// <summary>
    /// Copies three floats at offsets 0, 4 and 8, which is 12 bytes and matches the stride
    /// FPoint3ArrayAt uses. Returns _this so assignments can be chained.
    /// </summary>
    internal unsafe static FPoint3* AssignFPoint3(FPoint3* _this, FPoint3* v)
    {
        *(float*)_this = *(float*)v;
        *(float*)((nint)_this + 4) = *(float*)((nint)v + 4);
        *(float*)((nint)_this + 8) = *(float*)((nint)v + 8);
        return _this;
    }

    /// <summary>
    /// Three doubles at 0, 8 and 16 make 24 bytes, the stride DPoint3ArrayAt uses.
    /// </summary>
    internal unsafe static DPoint3* AssignDPoint3(DPoint3* _this, DPoint3* v)
    {
        *(double*)_this = *(double*)v;
        *(double*)((nint)_this + 8) = *(double*)((nint)v + 8);
        *(double*)((nint)_this + 16) = *(double*)((nint)v + 16);
        return _this;
    }

    /// <summary>
    /// Two floats make 8 bytes, the FPoint2ArrayAt stride.
    /// </summary>
    internal unsafe static FPoint2* AssignFPoint2(FPoint2* _this, FPoint2* v)
    {
        *(float*)_this = *(float*)v;
        *(float*)((nint)_this + 4) = *(float*)((nint)v + 4);
        return _this;
    }

    /// <summary>
    /// Two doubles make 16 bytes, the DPoint2ArrayAt stride.
    /// </summary>
    internal unsafe static DPoint2* AssignDPoint2(DPoint2* _this, DPoint2* v)
    {
        *(double*)_this = *(double*)v;
        *(double*)((nint)_this + 8) = *(double*)((nint)v + 8);
        return _this;
    }

    /// <summary>
    /// Copies four floats at offsets 0 through 12, 16 bytes in all.
    /// </summary>
    [SpecialName]
    internal unsafe static FQuat* AssignFQuat(FQuat* _this, FQuat* q)
    {
        *(float*)_this = *(float*)q;
        *(float*)((nint)_this + 4) = *(float*)((nint)q + 4);
        *(float*)((nint)_this + 8) = *(float*)((nint)q + 8);
        *(float*)((nint)_this + 12) = *(float*)((nint)q + 12);
        return _this;
    }

    /// <summary>
    /// Stores a null pointer in the first word. GetExceptionInfo reads that same word back as a
    /// container pointer.
    /// </summary>
    internal unsafe static boost.exception_detail.dk* InitExceptionInfoPtr(boost.exception_detail.dk* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static boost.exception_detail.error_info_container* GetExceptionInfo(boost.exception_detail.dk* _this)
    {
        return (boost.exception_detail.error_info_container*)*(int*)_this;
    }

    [SpecialName]
    internal unsafe static std.fb* AssignFb(std.fb* _this, std.fb* _param0)
    {
        return _this;
    }

    /// <summary>
    /// Builds a const begin iterator. It takes first from offset 4 and checks that it does not lie
    /// past last at offset 8, then writes the vector as container in word 0 and first as element in
    /// word 4. A vector with all-zero pointers passes the check and gets a null element.
    /// </summary>
    internal unsafe static std.string_vector_const_iterator* StringVectorBegin(std.string_vector* _this, std.string_vector_const_iterator* _Pvector)
    {
        std.basic_string* ptr = (std.basic_string*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        // A vector whose first lies after its last is sent to the invalid-parameter handler.
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Builds the end iterator: the element is last, checked with the same first &lt;= last test.
    /// </summary>
    internal unsafe static std.string_vector_const_iterator* StringVectorEnd(std.string_vector* _this, std.string_vector_const_iterator* _Pvector)
    {
        std.basic_string* ptr = (std.basic_string*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// The count is the byte distance from first to last divided by the 28-byte string size, and a
    /// null first counts as 0. For example, first and last 84 bytes apart give 3 strings.
    /// </summary>
    internal unsafe static uint StringVectorSize(std.string_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            // Plain division is used because 28 is not a power of two, unlike the shift used for
            // 8-byte elements.
            count = (*(int*)((nint)_this + 8) - (int)first) / 28;
        }

        return (uint)count;
    }

    /// <summary>
    /// Allocates room for _Capacity strings and leaves the vector empty but sized: first and last
    /// point at the block and end is _Capacity × 28 bytes past it. The pointers are zeroed first,
    /// so capacity 0 returns false and leaves an empty vector. For example, capacity 4 puts end 112
    /// bytes past first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringVectorBuy(std.string_vector* _this, uint _Capacity)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        // 153391689 × 28 = 4294967292, the largest multiple of 28 below 2^32. A larger request
        // goes to StringVectorLengthError before anything is allocated.
        if (153391689u < _Capacity)
        {
            StringVectorLengthError();
        }

        // end is computed in 32-bit arithmetic from the returned block pointer.
        std.basic_string* ptr = StringAllocatorAllocate((std.string_allocator*)_this, _Capacity);
        *(int*)((nint)_this + 4) = (int)ptr;
        *(int*)((nint)_this + 8) = (int)ptr;
        *(int*)((nint)_this + 12) = (int)_Capacity * 28 + (int)ptr;
        return true;
    }

    /// <summary>
    /// Destroys each string from first to last in 28-byte steps, frees the block, and zeroes all
    /// three pointers. When first is null it skips straight to the zeroing, so a second call does
    /// nothing more.
    /// </summary>
    internal unsafe static void StringVectorTidy(std.string_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            std.basic_string* last = (std.basic_string*)*(int*)((nint)_this + 8);
            std.basic_string* ptr = (std.basic_string*)first;
            if (ptr != last)
            {
                do
                {
                    DestroyString(ptr);
                    ptr = (std.basic_string*)((nint)ptr + 28);
                }
                while (ptr != last);
            }

            // The block is freed through the first pointer as read from the vector, the address
            // StringVectorBuy stored there.
            delete((void*)*(int*)((nint)_this + 4));
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Allocator-taking value constructors like this one store nothing and return _this; the
    /// allocator argument is never read.
    /// </summary>
    internal unsafe static std.fm* InitStringVectorVal(std.fm* _this, std.string_allocator* _Al)
    {
        return _this;
    }

    [SpecialName]
    internal unsafe static std.string_allocator* ConstructStringAllocator(std.string_allocator* _this, std.string_allocator* _param0)
    {
        return _this;
    }

    [SpecialName]
    internal unsafe static std.fq* CopyIteratorState(std.fq* _this, std.fq* _param0)
    {
        return _this;
    }

    /// <summary>
    /// Returns the same limit that StringVectorBuy enforces.
    /// </summary>
    internal unsafe static uint StringVectorMaxSize(std.string_vector* _this)
    {
        return 153391689u;
    }

    /// <summary>
    /// Destroys [_First, _Last) in 28-byte steps. The loop stops only on exact equality, so _Last
    /// must be _First plus a multiple of 28 bytes.
    /// </summary>
    internal unsafe static void StringVectorDestroyRange(std.string_vector* _this, std.basic_string* _First, std.basic_string* _Last)
    {
        std.basic_string* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyString(ptr);
                ptr = (std.basic_string*)((nint)ptr + 28);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// The element count in param2 is not used; delete frees the whole block from its start.
    /// </summary>
    internal unsafe static void StringAllocatorDeallocate(std.string_allocator* _this, std.basic_string* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Checked iterator construction: the container must be non-null and _Ptr must lie within
    /// [first, last] of that container, with the end position allowed. Otherwise the
    /// invalid-parameter handler runs. On success the container goes in word 0 and the element in
    /// word 4.
    /// </summary>
    internal unsafe static std.string_vector_const_iterator* InitStringIterator(std.string_vector_const_iterator* _this, std.basic_string* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        // For example, with first and last 84 bytes apart, _Ptr equal to last is accepted as the
        // end position, while a pointer 28 bytes past last is rejected.
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    internal unsafe static std.fy* InitIteratorProxy(std.fy* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static uint StringAllocatorMaxSize(std.string_allocator* _this)
    {
        return 153391689u;
    }

    /// <summary>
    /// Reads the element count from offset 4 of the array object.
    /// </summary>
    internal unsafe static uint DPoint2ArraySize(gf* _this)
    {
        return (uint)*(int*)((nint)_this + 4);
    }

    /// <summary>
    /// Adds i × 16 to the buffer pointer at offset 12 without checking i against the count, so i
    /// must be below DPoint2ArraySize. For example, i = 3 is 48 bytes in.
    /// </summary>
    internal unsafe static DPoint2* DPoint2ArrayAt(gf* _this, uint i)
    {
        return (DPoint2*)((int)(i * 16u) + *(int*)((nint)_this + 12));
    }

    /// <summary>
    /// Empty because DPoint2 values need no per-element destruction; the FPoint2, DPoint3 and
    /// FPoint3 versions are empty for the same reason.
    /// </summary>
    internal unsafe static void DPoint2ArrayDestroyRange(gf* _this, uint first, uint last)
    {
    }

    /// <summary>
    /// Same layout as the DPoint2 pair, with the count at offset 4 and the buffer at offset 12.
    /// </summary>
    internal unsafe static uint FPoint2ArraySize(gg* _this)
    {
        return (uint)*(int*)((nint)_this + 4);
    }

    /// <summary>
    /// Uses an 8-byte stride for FPoint2, with no bounds check.
    /// </summary>
    internal unsafe static FPoint2* FPoint2ArrayAt(gg* _this, uint i)
    {
        return (FPoint2*)((int)(i * 8u) + *(int*)((nint)_this + 12));
    }

    internal unsafe static void FPoint2ArrayDestroyRange(gg* _this, uint first, uint last)
    {
    }

    internal unsafe static uint DPoint3ArraySize(gh* _this)
    {
        return (uint)*(int*)((nint)_this + 4);
    }

    /// <summary>
    /// Uses a 24-byte stride for DPoint3, with no bounds check.
    /// </summary>
    internal unsafe static DPoint3* DPoint3ArrayAt(gh* _this, uint i)
    {
        return (DPoint3*)((int)(i * 24u) + *(int*)((nint)_this + 12));
    }

    internal unsafe static void DPoint3ArrayDestroyRange(gh* _this, uint first, uint last)
    {
    }

    internal unsafe static uint FPoint3ArraySize(gi* _this)
    {
        return (uint)*(int*)((nint)_this + 4);
    }

    /// <summary>
    /// Uses a 12-byte stride for FPoint3, with no bounds check.
    /// </summary>
    internal unsafe static FPoint3* FPoint3ArrayAt(gi* _this, uint i)
    {
        return (FPoint3*)((int)(i * 12u) + *(int*)((nint)_this + 12));
    }

    internal unsafe static void FPoint3ArrayDestroyRange(gi* _this, uint first, uint last)
    {
    }

    /// <summary>
    /// Destroys the strings in [_First, _Last) without freeing their memory; the allocator argument
    /// is ignored.
    /// </summary>
    internal unsafe static void DestroyStringRange(std.basic_string* _First, std.basic_string* _Last, std.string_allocator* _Al)
    {
        std.basic_string* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyString(ptr);
                ptr = (std.basic_string*)((nint)ptr + 28);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Returns an empty tag value. Only the tag's type matters, because it selects among overloads
    /// that take one.
    /// </summary>
    internal unsafe static std._Nonscalar_ptr_iterator_tag PtrCategory(std.basic_string** param0, std.basic_string** param1)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Tagged overload with the same effect; it advances _First itself instead of a copy.
    /// </summary>
    internal unsafe static void DestroyStringRange(std.basic_string* _First, std.basic_string* _Last, std.string_allocator* _Al, std._Nonscalar_ptr_iterator_tag param3)
    {
        if (_First != _Last)
        {
            do
            {
                DestroyString(_First);
                _First = (std.basic_string*)((nint)_First + 28);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Copy-constructs *_Val into the raw slot at _Ptr. A null _Ptr constructs nothing but still
    /// counts as done. If ConstructString throws, the finally sees constructed still false and
    /// calls placement delete, which frees nothing, and the exception continues to the caller.
    /// </summary>
    internal unsafe static void PlaceString(std.string_allocator* _this, std.basic_string* _Ptr, std.basic_string* _Val)
    {
        void* where = (void*)_Ptr;
        std.basic_string* ptr = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                ConstructString(_Ptr, _Val);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, where);
            }
        }
    }

    /// <summary>
    /// Destroys the string but leaves its storage for the caller to free.
    /// </summary>
    internal unsafe static void DestroyStringAt(std.string_allocator* _this, std.basic_string* _Ptr)
    {
        DestroyString(_Ptr);
    }

    /// <summary>
    /// Returns the element pointer held in word 4 of the iterator.
    /// </summary>
    internal unsafe static std.basic_string* StringIteratorPtr(std.string_vector_const_iterator* _It)
    {
        return (std.basic_string*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag PtrCategory(std.string_vector_const_iterator* param0, std.basic_string** param1)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Same steps as the allocator overload above, without the allocator argument.
    /// </summary>
    internal unsafe static void PlaceString(std.basic_string* _Ptr, std.basic_string* _Val)
    {
        void* where = (void*)_Ptr;
        std.basic_string* ptr = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                ConstructString(_Ptr, _Val);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, where);
            }
        }
    }

    internal unsafe static void DestroyStringAt(std.basic_string* _Ptr)
    {
        DestroyString(_Ptr);
    }

    /// <summary>
    /// Deleting destructor: the string is always destroyed, and its memory is freed only when bit 0
    /// of _Flags is set. _this is returned either way.
    /// </summary>
    internal unsafe static void* DeleteString(std.basic_string* _this, uint _Flags)
    {
        DestroyString(_this);
        if ((_Flags & 1u) != 0)
        {
            delete((void*)_this);
        }

        return (void*)_this;
    }

    /// <summary>
    /// Returns the element pointer from word 4; the tag parameter only selects this overload.
    /// </summary>
    internal unsafe static std.basic_string* StringIteratorPtr(std.string_vector_const_iterator* _It, std._Different_checked_iterator_base_type_tag param1)
    {
        return (std.basic_string*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std.basic_string* StringIteratorRawPtr(std.string_vector_const_iterator* _Right)
    {
        return (std.basic_string*)*(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Second set of category caches, filled the same way as the first.
    /// </summary>
    internal unsafe static void InitNativeCategory2()
    {
        nativeCategory2 = GetSystemCategory();
    }

    internal unsafe static void InitSystemCategory2()
    {
        systemCategory2 = GetSystemCategory();
    }

    internal unsafe static void InitGenericCategory2()
    {
        genericCategory2 = GetGenericCategory();
    }

    /// <summary>
    /// A null counter pointer makes an empty shared count.
    /// </summary>
    internal unsafe static boost.detail.shared_count* InitSharedCount(boost.detail.shared_count* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    /// <summary>
    /// This overload does nothing with its three arguments.
    /// </summary>
    internal static void EnableSharedFromThis(boost.detail.sp_any_pointer p, boost.detail.sp_any_pointer param1, boost.detail.sp_any_pointer param2)
    {
    }

    /// <summary>
    /// Stores l, t, r and b at offsets 0, 8, 16 and 24. This is the 32-byte DRECT layout that
    /// RectVectorAt and SaveGroundOverlay read back.
    /// </summary>
    internal unsafe static DRECT* InitDRect(DRECT* _this, double l, double t, double r, double b)
    {
        *(double*)_this = l;
        *(double*)((nint)_this + 8) = t;
        *(double*)((nint)_this + 16) = r;
        *(double*)((nint)_this + 24) = b;
        return _this;
    }

    /// <summary>
    /// The default constructor writes nothing, so the four components keep whatever bytes were
    /// already in memory.
    /// </summary>
    internal unsafe static RGBAi* InitRGBAi(RGBAi* _this)
    {
        return _this;
    }

    /// <summary>
    /// Stores the four 16-bit components r, g, b and a at offsets 0, 2, 4 and 6.
    /// </summary>
    internal unsafe static RGBAi* InitRGBAi(RGBAi* _this, short _r, short _g, short _b, short _a)
    {
        *(short*)_this = _r;
        *(short*)((nint)_this + 2) = _g;
        *(short*)((nint)_this + 4) = _b;
        *(short*)((nint)_this + 6) = _a;
        return _this;
    }

    /// <summary>
    /// Reads characters up to the first zero byte, with no explicit encoding and without using the
    /// string's stored size, so an embedded zero ends the result early.
    /// </summary>
    internal unsafe static string ToNetString(std.basic_string* str)
    {
        return new string(StringCStr(str));
    }

    /// <summary>
    /// Takes the length from StringSize, so embedded zeros are kept, and decodes the bytes as
    /// UTF-8. An empty string gives an empty result.
    /// </summary>
    internal unsafe static string UTF8ToNetString(std.basic_string* str)
    {
        return new string(StringCStr(str), 0, (int)StringSize(str), Encoding.UTF8);
    }

    /// <summary>
    /// Each of the three numeric-cast exceptions is destroyed through its std.bad_cast base.
    /// </summary>
    internal unsafe static void DestroyNegativeOverflow(boost.numeric.negative_overflow* _this)
    {
        DestroyBadCast((std.bad_cast*)_this);
    }

    internal unsafe static void DestroyPositiveOverflow(boost.numeric.positive_overflow* _this)
    {
        DestroyBadCast((std.bad_cast*)_this);
    }

    internal unsafe static void DestroyBadNumericCast(boost.numeric.bad_numeric_cast* _this)
    {
        DestroyBadCast((std.bad_cast*)_this);
    }

    /// <summary>
    /// Ignores _this and passes the caller's routes vector to ReadRoutes.
    /// </summary>
    internal unsafe static void GetRoutes(KmlCLIWrapper.ManagedKMLDataExtractor* _this, std.data_set_vector* routes)
    {
        ReadRoutes(routes);
    }

    /// <summary>
    /// Converts native inputs to managed ones and hands them to Kml.KmlHelper.SaveGroundOverlay.
    /// Each image name becomes a string, each DRECT in georef becomes a Geometry.RectGeo built from
    /// its four doubles, and name and outputFilename become strings. images and georef are paired
    /// by index, so georef must hold at least as many rectangles as images holds names.
    /// </summary>
    internal unsafe static void SaveGroundOverlay(std.basic_string* name, std.basic_string* outputFilename, std.string_vector* images, std.rect_vector* georef, int drawOrder)
    {
        int index;
        int i;
        List<Geometry.RectGeo> rects;
        List<string> imageNames = new List<string>();
        rects = new List<Geometry.RectGeo>();
        // StringVectorAt range-checks each index, and StringCStr supplies zero-terminated text
        // that is decoded without an explicit encoding.
        for (i = 0; i < (int)StringVectorSize(images); i++)
        {
            string imageName = new string(StringCStr(StringVectorAt(images, (uint)i)));
            imageNames.Add(imageName);
        }

        index = 0;
        // This guard is needed for the do-while: with 0 images, the condition index != 0 would
        // never end the loop once index passed 0.
        if (0u != StringVectorSize(images))
        {
            do
            {
                DRECT* ptr = RectVectorAt(georef, (uint)index);
                // Offsets 0, 8, 16 and 24 are the l, t, r and b fields that InitDRect writes,
                // passed to RectGeo in that order. RectVectorAt is called again for each field but
                // returns the same element.
                Geometry.RectGeo rect = new Geometry.RectGeo(*(double*)ptr, *(double*)((nint)RectVectorAt(georef, (uint)index) + 8), *(double*)((nint)RectVectorAt(georef, (uint)index) + 16), *(double*)((nint)RectVectorAt(georef, (uint)index) + 24));
                rects.Add(rect);
                index++;
            }
            while (index != (int)StringVectorSize(images));
        }

        string fileName;
        fileName = new string(StringCStr(outputFilename));
        // The name is converted at the call, and drawOrder is passed through unchanged.
        Kml.KmlHelper.SaveGroundOverlay(new string(StringCStr(name)), fileName, imageNames, rects, drawOrder);
    }

    /// <summary>
    /// Zeroes first, last and end at offsets 4, 8 and 12, leaving word 0 as it is. The result is an
    /// empty vector with no storage.
    /// </summary>
    internal unsafe static std.string_vector* ConstructStringVector(std.string_vector* _this)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        return _this;
    }

    /// <summary>
    /// Destroying the vector means StringVectorTidy: destroy each string, free the block, zero the
    /// pointers.
    /// </summary>
    internal unsafe static void DestroyStringVector(std.string_vector* _this)
    {
        StringVectorTidy(_this);
    }

    /// <summary>
    /// Checked element access. It calls the invalid-parameter handler when the vector has no
    /// storage or _Pos is not below the size, and otherwise returns first + _Pos × 28. For example,
    /// _Pos 2 is 56 bytes past first.
    /// </summary>
    internal unsafe static std.basic_string* StringVectorAt(std.string_vector* _this, uint _Pos)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first == 0u || !(_Pos < (uint)((*(int*)((nint)_this + 8) - (int)first) / 28)))
        {
            _invalid_parameter_noinfo();
        }

        return (std.basic_string*)((int)(_Pos * 28u) + *(int*)((nint)_this + 4));
    }

    /// <summary>
    /// Same empty three-pointer layout as ConstructStringVector.
    /// </summary>
    internal unsafe static std.double_vector* ConstructDoubleVector(std.double_vector* _this)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        return _this;
    }

    /// <summary>
    /// Doubles need no per-element destruction, so this only frees the block and zeroes the
    /// pointers. The int64, rect, error and int vector destructors do the same.
    /// </summary>
    internal unsafe static void DestroyDoubleVector(std.double_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// The size is the byte distance shifted right by 3, which divides by 8. For example, 64 bytes
    /// between first and last give 8 doubles.
    /// </summary>
    internal unsafe static uint DoubleVectorSize(std.double_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)_this + 8) - (int)first >> 3;
        }

        return (uint)count;
    }

    /// <summary>
    /// Checked access with an 8-byte stride; the limit is recomputed from first and last on every
    /// call.
    /// </summary>
    internal unsafe static double* DoubleVectorAt(std.double_vector* _this, uint _Pos)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first == 0u || !(_Pos < (uint)(*(int*)((nint)_this + 8) - (int)first >> 3)))
        {
            _invalid_parameter_noinfo();
        }

        return (double*)((int)(_Pos * 8u) + *(int*)((nint)_this + 4));
    }

    internal unsafe static std.int64_vector* ConstructInt64Vector(std.int64_vector* _this)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        return _this;
    }

    internal unsafe static void DestroyInt64Vector(std.int64_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Same computation as DoubleVectorSize, for 8-byte int64 elements.
    /// </summary>
    internal unsafe static uint Int64VectorSize(std.int64_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)_this + 8) - (int)first >> 3;
        }

        return (uint)count;
    }

    /// <summary>
    /// Int64 version of DoubleVectorAt, with the same checks and stride.
    /// </summary>
    internal unsafe static long* Int64VectorAt(std.int64_vector* _this, uint _Pos)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first == 0u || !(_Pos < (uint)(*(int*)((nint)_this + 8) - (int)first >> 3)))
        {
            _invalid_parameter_noinfo();
        }

        return (long*)((int)(_Pos * 8u) + *(int*)((nint)_this + 4));
    }

    internal unsafe static std.rect_vector* ConstructRectVector(std.rect_vector* _this)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        return _this;
    }

    internal unsafe static void DestroyRectVector(std.rect_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Checked access with the 32-byte DRECT stride: the count is the byte span shifted right by 5,
    /// and _Pos 3 lands 96 bytes past first.
    /// </summary>
    internal unsafe static DRECT* RectVectorAt(std.rect_vector* _this, uint _Pos)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first == 0u || !(_Pos < (uint)(*(int*)((nint)_this + 8) - (int)first >> 5)))
        {
            _invalid_parameter_noinfo();
        }

        return (DRECT*)((int)(_Pos * 32u) + *(int*)((nint)_this + 4));
    }

    internal unsafe static std.string_map.const_iterator* MapBegin(std.string_map* _this, std.string_map.const_iterator* param1)
    {
        *(int*)((nint)param1 + 4) = *(int*)((nint)_this + 4);
        *(int*)param1 = (int)_this;
        return param1;
    }

    /// <summary>
    /// The element count is at offset 8 of the map, next to the head-node pointer at offset 4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MapEmpty(std.string_map* _this)
    {
        return *(int*)((nint)_this + 8) == 0;
    }

    internal unsafe static void DestroyIntVector(std.int_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Same handle pattern as AllocHandle, except the target is later a Kml.KmlDataExtractor. The
    /// handle starts empty with its value in the first word, SetExtractorHandle sets the target,
    /// and FreeExtractorHandle releases it.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static nj* AllocExtractorHandle(nj* _this)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)_this = intPtr.ToInt32();
        return _this;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, after which GetExtractor must not be called on it.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeExtractorHandle(nj* _this)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)_this);
        gCHandle.Free();
        *(int*)_this = 0;
    }

    /// <summary>
    /// Replaces the handle's target in place without allocating a new handle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static nj* SetExtractorHandle(nj* _this, Kml.KmlDataExtractor t)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)_this);
        gCHandle.Target = t;
        return _this;
    }

    /// <summary>
    /// Casts the target to Kml.KmlDataExtractor. An empty handle gives null, and a target of any
    /// other type makes the cast throw InvalidCastException.
    /// </summary>
    internal unsafe static Kml.KmlDataExtractor GetExtractor(nj* _this)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)_this);
        return (Kml.KmlDataExtractor)gCHandle.Target;
    }

    /// <summary>
    /// Identical to GetExtractor.
    /// </summary>
    internal unsafe static Kml.KmlDataExtractor GetExtractorConst(nj* _this)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)_this);
        return (Kml.KmlDataExtractor)gCHandle.Target;
    }

    /// <summary>
    /// Same empty three-pointer layout as the other vectors.
    /// </summary>
    internal unsafe static std.error_vector* ConstructErrorVector(std.error_vector* _this)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        return _this;
    }

    internal unsafe static void DestroyErrorVector(std.error_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    internal unsafe static std.string_set.iterator* SetBegin(std.string_set* _this, std.string_set.iterator* param1)
    {
        *(int*)((nint)param1 + 4) = *(int*)((nint)_this + 4);
        *(int*)param1 = (int)_this;
        return param1;
    }

    /// <summary>
    /// The element count is at offset 8, as in the map.
    /// </summary>
    internal unsafe static uint SetSize(std.string_set* _this)
    {
        return (uint)*(int*)((nint)_this + 8);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetEmpty(std.string_set* _this)
    {
        // Emptiness is tested on that same count word.
        return *(int*)((nint)_this + 8) == 0;
    }

    /// <summary>
    /// Resets through ResetSetIteratorBase and returns _this.
    /// </summary>
    internal unsafe static std.string_set.const_iterator* ResetSetConstIterator(std.string_set.const_iterator* _this)
    {
        ResetSetIteratorBase(_this);
        return _this;
    }

    /// <summary>
    /// Both iterators must belong to the same non-null container, which is checked through word 0.
    /// They differ when their node pointers in word 4 differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetIteratorNotEqual(std.string_set.const_iterator* _this, std.string_set.const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Same begin-iterator construction and first &lt;= last check as StringVectorBegin, applied to
    /// this vector type.
    /// </summary>
    internal unsafe static std.nl* ItemVectorBegin(std.mn* _this, std.nl* _Pvector)
    {
        std.nm* ptr = (std.nm*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Matching end iterator, whose element is last.
    /// </summary>
    internal unsafe static std.nl* ItemVectorEnd(std.mn* _this, std.nl* _Pvector)
    {
        std.nm* ptr = (std.nm*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Clears both words, so the iterator has no container and no element.
    /// </summary>
    internal unsafe static std.nl* InitItemIterator(std.nl* _this)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        return _this;
    }

    /// <summary>
    /// Same container check as SetIteratorNotEqual, then compares element pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ItemIteratorNotEqual(std.nl* _this, std.nl* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Map version of the same container check and comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MapIteratorNotEqual(std.string_map.const_iterator* _this, std.string_map.const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// A null object pointer in word 0 and a null count in word 4 make an empty shared pointer.
    /// </summary>
    internal unsafe static boost.mo* InitSharedPtr(boost.mo* _this)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        return _this;
    }

    internal unsafe static std.oa* InitIteratorProxy(std.oa* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    /// <summary>
    /// Capacity uses end at offset 12 instead of last. For example, 112 bytes from first to end
    /// give room for 4 strings.
    /// </summary>
    internal unsafe static uint StringVectorCapacity(std.string_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)_this + 12) - (int)first) / 28;
        }

        return (uint)count;
    }

    /// <summary>
    /// Non-const begin, built exactly like the const version.
    /// </summary>
    internal unsafe static std.string_vector_iterator* StringVectorBegin(std.string_vector* _this, std.string_vector_iterator* _Pvector)
    {
        std.basic_string* ptr = (std.basic_string*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Non-const end, with the same check.
    /// </summary>
    internal unsafe static std.string_vector_iterator* StringVectorEnd(std.string_vector* _this, std.string_vector_iterator* _Pvector)
    {
        std.basic_string* ptr = (std.basic_string*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.string_allocator* ConstructStringAllocator(std.string_allocator* _this)
    {
        return _this;
    }

    /// <summary>
    /// Capacity of the double vector is (end − first) shifted right by 3.
    /// </summary>
    internal unsafe static uint DoubleVectorCapacity(std.double_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)_this + 12) - (int)first >> 3;
        }

        return (uint)count;
    }

    /// <summary>
    /// Begin for the double vector, with the same check and layout.
    /// </summary>
    internal unsafe static std.double_vector_iterator* DoubleVectorBegin(std.double_vector* _this, std.double_vector_iterator* _Pvector)
    {
        double* ptr = (double*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// End for the double vector.
    /// </summary>
    internal unsafe static std.double_vector_iterator* DoubleVectorEnd(std.double_vector* _this, std.double_vector_iterator* _Pvector)
    {
        double* ptr = (double*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Same scheme as StringVectorBuy, with 8-byte elements. 536870911 × 8 = 4294967288, the
    /// largest such size below 2^32. For example, capacity 10 puts end 80 bytes past first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DoubleVectorBuy(std.double_vector* _this, uint _Capacity)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        if (536870911u < _Capacity)
        {
            DoubleVectorLengthError();
        }

        double* ptr = DoubleAllocatorAllocate((std.double_allocator*)_this, _Capacity);
        *(int*)((nint)_this + 4) = (int)ptr;
        *(int*)((nint)_this + 8) = (int)ptr;
        *(int*)((nint)_this + 12) = (int)_Capacity * 8 + (int)ptr;
        return true;
    }

    /// <summary>
    /// Frees the block if there is one and zeroes the three pointers, with no per-element work.
    /// </summary>
    internal unsafe static void DoubleVectorTidy(std.double_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Writes *_Val into _Count consecutive slots starting at _Ptr and returns the slot just past
    /// them. The return value comes from _Ptr and _Count, not from the loop pointer. For example,
    /// _Count 3 returns _Ptr + 24 bytes, and _Count 0 returns _Ptr unchanged.
    /// </summary>
    internal unsafe static double* DoubleVectorFill(std.double_vector* _this, double* _Ptr, uint _Count, double* _Val)
    {
        double* ptr;
        uint count;
        count = _Count;
        ptr = _Ptr;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (double*)((nint)ptr + 8);
            }
            while (count > 0u);
        }

        return (double*)((int)(_Count * 8u) + (nint)_Ptr);
    }

    /// <summary>
    /// Empty constructors like this one, and the allocator constructors below, keep no state and
    /// return _this.
    /// </summary>
    internal unsafe static std.ob* InitDoubleVectorVal(std.ob* _this, std.double_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static std.double_allocator* ConstructDoubleAllocator(std.double_allocator* _this)
    {
        return _this;
    }

    [SpecialName]
    internal unsafe static std.double_allocator* ConstructDoubleAllocator(std.double_allocator* _this, std.double_allocator* _param0)
    {
        return _this;
    }

    /// <summary>
    /// Int64 capacity, using the same formula as the double version.
    /// </summary>
    internal unsafe static uint Int64VectorCapacity(std.int64_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)_this + 12) - (int)first >> 3;
        }

        return (uint)count;
    }

    /// <summary>
    /// Int64 begin, with the same checks.
    /// </summary>
    internal unsafe static std.int64_vector_iterator* Int64VectorBegin(std.int64_vector* _this, std.int64_vector_iterator* _Pvector)
    {
        long* ptr = (long*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.int64_vector_iterator* Int64VectorEnd(std.int64_vector* _this, std.int64_vector_iterator* _Pvector)
    {
        long* ptr = (long*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Int64 version of DoubleVectorBuy, with the same 536870911 limit.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Int64VectorBuy(std.int64_vector* _this, uint _Capacity)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        if (536870911u < _Capacity)
        {
            Int64VectorLengthError();
        }

        long* ptr = Int64AllocatorAllocate((std.int64_allocator*)_this, _Capacity);
        *(int*)((nint)_this + 4) = (int)ptr;
        *(int*)((nint)_this + 8) = (int)ptr;
        *(int*)((nint)_this + 12) = (int)_Capacity * 8 + (int)ptr;
        return true;
    }

    /// <summary>
    /// Frees the int64 block and zeroes the pointers.
    /// </summary>
    internal unsafe static void Int64VectorTidy(std.int64_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Int64 fill, with the same loop and return rule as DoubleVectorFill.
    /// </summary>
    internal unsafe static long* Int64VectorFill(std.int64_vector* _this, long* _Ptr, uint _Count, long* _Val)
    {
        long* ptr;
        uint count;
        count = _Count;
        ptr = _Ptr;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (long*)((nint)ptr + 8);
            }
            while (count > 0u);
        }

        return (long*)((int)(_Count * 8u) + (nint)_Ptr);
    }

    internal unsafe static std.oc* InitInt64VectorVal(std.oc* _this, std.int64_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static std.int64_allocator* ConstructInt64Allocator(std.int64_allocator* _this)
    {
        return _this;
    }

    [SpecialName]
    internal unsafe static std.int64_allocator* ConstructInt64Allocator(std.int64_allocator* _this, std.int64_allocator* _param0)
    {
        return _this;
    }

    /// <summary>
    /// Rect capacity is (end − first) shifted right by 5.
    /// </summary>
    internal unsafe static uint RectVectorCapacity(std.rect_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)_this + 12) - (int)first >> 5;
        }

        return (uint)count;
    }

    /// <summary>
    /// Rect begin, with the same checks.
    /// </summary>
    internal unsafe static std.rect_vector_iterator* RectVectorBegin(std.rect_vector* _this, std.rect_vector_iterator* _Pvector)
    {
        DRECT* ptr = (DRECT*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.rect_vector_iterator* RectVectorEnd(std.rect_vector* _this, std.rect_vector_iterator* _Pvector)
    {
        DRECT* ptr = (DRECT*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Rect size is (last − first) shifted right by 5, so 96 bytes give 3 rectangles.
    /// </summary>
    internal unsafe static uint RectVectorSize(std.rect_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)_this + 8) - (int)first >> 5;
        }

        return (uint)count;
    }

    /// <summary>
    /// Same buy scheme with 32-byte DRECT elements: 134217727 × 32 = 4294967264, which stays below
    /// 2^32.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool RectVectorBuy(std.rect_vector* _this, uint _Capacity)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        if (134217727u < _Capacity)
        {
            RectVectorLengthError();
        }

        DRECT* ptr = RectAllocatorAllocate((std.rect_allocator*)_this, _Capacity);
        *(int*)((nint)_this + 4) = (int)ptr;
        *(int*)((nint)_this + 8) = (int)ptr;
        *(int*)((nint)_this + 12) = (int)_Capacity * 32 + (int)ptr;
        return true;
    }

    /// <summary>
    /// Frees the rect block and zeroes the pointers.
    /// </summary>
    internal unsafe static void RectVectorTidy(std.rect_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    internal unsafe static std.od* InitRectVectorVal(std.od* _this, std.rect_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static std.rect_allocator* ConstructRectAllocator(std.rect_allocator* _this)
    {
        return _this;
    }

    [SpecialName]
    internal unsafe static std.rect_allocator* ConstructRectAllocator(std.rect_allocator* _this, std.rect_allocator* _param0)
    {
        return _this;
    }

    /// <summary>
    /// The map node key begins 12 bytes into the node, after the left, parent and right links at 0,
    /// 4 and 8.
    /// </summary>
    internal unsafe static std.basic_string* MapNodeKey(std.oe._Node* _Pnode)
    {
        return (std.basic_string*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Creates an empty map. MapBuyHeadNode supplies a sentinel whose left (0), parent (4) and
    /// right (8) links point to itself and whose is-nil byte at offset 69 is 1. The map stores it
    /// at offset 4 and sets the count at offset 8 to 0. The comparer is copied into a local and not
    /// kept.
    /// </summary>
    internal unsafe static std.string_map* ConstructMap(std.string_map* _this, std.string_less* _Parg, std.string_map_allocator* _Al)
    {
        std.oe._Node* head;
        std.string_less comparer = *_Parg;
        // Because every link of the head points back to the head, MapLeftmost, MapRoot and
        // MapRightmost all find the head while the map is empty.
        head = MapBuyHeadNode(_this);
        *(int*)((nint)_this + 4) = (int)head;
        *(sbyte*)((nint)head + 69) = 1;
        *(int*)((nint)head + 4) = (int)head;
        *(int*)head = (int)head;
        *(int*)((nint)head + 8) = (int)head;
        *(int*)((nint)_this + 8) = 0;
        return _this;
    }

    internal unsafe static std.string_map.iterator* MapBegin(std.string_map* _this, std.string_map.iterator* param1)
    {
        *(int*)((nint)param1 + 4) = *(int*)((nint)_this + 4);
        *(int*)param1 = (int)_this;
        return param1;
    }

    /// <summary>
    /// The element count at offset 8.
    /// </summary>
    internal unsafe static uint MapSize(std.string_map* _this)
    {
        return (uint)*(int*)((nint)_this + 8);
    }

    /// <summary>
    /// Builds an iterator from the node MapLowerBound returns for _Keyval and sets _this as its
    /// container.
    /// </summary>
    internal unsafe static std.string_map.iterator* MapFind(std.string_map* _this, std.string_map.iterator* _Result, std.basic_string* _Keyval)
    {
        std.oe._Node* node = MapLowerBound(_this, _Keyval);
        *(int*)_Result = 0;
        *(int*)((nint)_Result + 4) = (int)node;
        if (_this == null)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Result = (int)_this;
        return _Result;
    }

    /// <summary>
    /// Const overload with the same steps.
    /// </summary>
    internal unsafe static std.string_map.const_iterator* MapFind(std.string_map* _this, std.string_map.const_iterator* _Result, std.basic_string* _Keyval)
    {
        std.oe._Node* node = MapLowerBound(_this, _Keyval);
        *(int*)_Result = 0;
        *(int*)((nint)_Result + 4) = (int)node;
        if (_this == null)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Result = (int)_this;
        return _Result;
    }

    internal unsafe static std.string_map_allocator* ConstructMapAllocator(std.string_map_allocator* _this)
    {
        return _this;
    }

    /// <summary>
    /// Key comparison for the map and set; _this carries no state and is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CompareKeys(std.string_less* _this, std.basic_string* _Left, std.basic_string* _Right)
    {
        return StringLess(_Left, _Right);
    }

    /// <summary>
    /// Frees the int block and zeroes the three pointers.
    /// </summary>
    internal unsafe static void TidyIntVector(std.int_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Capacity with 248-byte PointDataSet elements. For example, 496 bytes from first to end give
    /// 2.
    /// </summary>
    internal unsafe static uint DataSetVectorCapacity(std.data_set_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)_this + 12) - (int)first) / 248;
        }

        return (uint)count;
    }

    /// <summary>
    /// Begin for the data-set vector, with the same checks as the other vectors.
    /// </summary>
    internal unsafe static std.data_set_vector_iterator* DataSetVectorBegin(std.data_set_vector* _this, std.data_set_vector_iterator* _Pvector)
    {
        DataCLIWrapper.PointDataSet* ptr = (DataCLIWrapper.PointDataSet*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.data_set_vector_iterator* DataSetVectorEnd(std.data_set_vector* _this, std.data_set_vector_iterator* _Pvector)
    {
        DataCLIWrapper.PointDataSet* ptr = (DataCLIWrapper.PointDataSet*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Size with 248-byte elements is (last − first) / 248, using true division because 248 is not
    /// a power of two.
    /// </summary>
    internal unsafe static uint DataSetVectorSize(std.data_set_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)_this + 8) - (int)first) / 248;
        }

        return (uint)count;
    }

    /// <summary>
    /// 17318416 × 248 = 4294967168, the largest multiple of 248 below 2^32. DataSetAllocatorMaxSize
    /// returns the same limit.
    /// </summary>
    internal unsafe static uint DataSetVectorMaxSize(std.data_set_vector* _this)
    {
        return 17318416u;
    }

    /// <summary>
    /// Calls DestroyPointDataSet on each element in 248-byte steps. _Last must be reachable from
    /// _First in steps of that size.
    /// </summary>
    internal unsafe static void DataSetVectorDestroyRange(std.data_set_vector* _this, DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last)
    {
        DataCLIWrapper.PointDataSet* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyPointDataSet(ptr);
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr + 248);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Frees the block; the count argument is not used.
    /// </summary>
    internal unsafe static void DataSetAllocatorDeallocate(std.data_set_allocator* _this, DataCLIWrapper.PointDataSet* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Same buy scheme with 4-byte Error elements: 1073741823 × 4 = 4294967292.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ErrorVectorBuy(std.error_vector* _this, uint _Capacity)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        if (1073741823u < _Capacity)
        {
            ErrorVectorLengthError();
        }

        DataCLIWrapper.Error* ptr = ErrorAllocatorAllocate((std.error_allocator*)_this, _Capacity);
        *(int*)((nint)_this + 4) = (int)ptr;
        *(int*)((nint)_this + 8) = (int)ptr;
        *(int*)((nint)_this + 12) = (int)_Capacity * 4 + (int)ptr;
        return true;
    }

    /// <summary>
    /// Frees the error block and zeroes the pointers.
    /// </summary>
    internal unsafe static void ErrorVectorTidy(std.error_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    internal unsafe static std.ot* InitErrorVectorVal(std.ot* _this, std.error_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static std.error_allocator* ConstructErrorAllocator(std.error_allocator* _this)
    {
        return _this;
    }

    [SpecialName]
    internal unsafe static std.error_allocator* ConstructErrorAllocator(std.error_allocator* _this, std.error_allocator* _param0)
    {
        return _this;
    }

    /// <summary>
    /// Set nodes hold left, parent and right links at 0, 4 and 8, the string at 12, a color byte at
    /// 40 and an is-nil byte at 41. These accessors return pointers to those fields.
    /// </summary>
    internal unsafe static sbyte* SetNodeIsNil(std.ou._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 41);
    }

    /// <summary>
    /// The value and key accessors return the same address, because a set element is its own key.
    /// </summary>
    internal unsafe static std.basic_string* SetNodeValue(std.ou._Node* _Pnode)
    {
        return (std.basic_string*)((nint)_Pnode + 12);
    }

    internal unsafe static std.ou._Node** SetNodeLeft(std.ou._Node* _Pnode)
    {
        return (std.ou._Node**)_Pnode;
    }

    internal unsafe static std.ou._Node** SetNodeRight(std.ou._Node* _Pnode)
    {
        return (std.ou._Node**)((nint)_Pnode + 8);
    }

    internal unsafe static std.basic_string* SetNodeKey(std.ou._Node* _Pnode)
    {
        return (std.basic_string*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Same empty-tree setup as ConstructMap, but the is-nil byte is at offset 41 of the smaller
    /// set node.
    /// </summary>
    internal unsafe static std.string_set* ConstructSet(std.string_set* _this, std.string_less* _Parg, std.string_allocator* _Al)
    {
        std.ou._Node* head;
        std.string_less comparer = *_Parg;
        head = SetBuyHeadNode(_this);
        *(int*)((nint)_this + 4) = (int)head;
        *(sbyte*)((nint)head + 41) = 1;
        *(int*)((nint)head + 4) = (int)head;
        *(int*)head = (int)head;
        *(int*)((nint)head + 8) = (int)head;
        *(int*)((nint)_this + 8) = 0;
        return _this;
    }

    /// <summary>
    /// SetLeftmost, SetRoot and SetRightmost return the head node's left, parent and right link
    /// slots at offsets 0, 4 and 8.
    /// </summary>
    internal unsafe static std.ou._Node** SetLeftmost(std.string_set* _this)
    {
        return (std.ou._Node**)*(int*)((nint)_this + 4);
    }

    internal unsafe static std.ou._Node** SetRoot(std.string_set* _this)
    {
        return (std.ou._Node**)(*(int*)((nint)_this + 4) + 4);
    }

    /// <summary>
    /// A set element is its own key, so the value is returned unchanged.
    /// </summary>
    internal unsafe static std.basic_string* StringKey(std.basic_string* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Stores the node, then the container. A null _Plist calls the invalid-parameter handler
    /// before the container word is written.
    /// </summary>
    internal unsafe static std.string_set.iterator* InitSetIterator(std.string_set.iterator* _this, std.ou._Node* _Pnode, std.string_set* _Plist)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Plist;
        return _this;
    }

    /// <summary>
    /// Default construction goes through ConstructSetIteratorBase, using the const-iterator view of
    /// the same memory.
    /// </summary>
    internal unsafe static std.string_set.iterator* ConstructSetIterator(std.string_set.iterator* _this)
    {
        ConstructSetIteratorBase((std.string_set.const_iterator*)_this);
        return _this;
    }

    /// <summary>
    /// Equality version of SetIteratorNotEqual, with the same container check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetIteratorEqual(std.string_set.const_iterator* _this, std.string_set.const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Returns the node pointer held in word 4 of the iterator.
    /// </summary>
    internal unsafe static std.ou._Node* SetIteratorNode(std.string_set.const_iterator* _this)
    {
        return (std.ou._Node*)*(int*)((nint)_this + 4);
    }

    /// <summary>
    /// Checked construction with the same range rules as InitStringIterator.
    /// </summary>
    internal unsafe static std.nl* InitItemIterator(std.nl* _this, std.nm* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Same container check, then tests the element pointers for equality.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ItemIteratorEqual(std.nl* _this, std.nl* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Stores the node, then the container, calling the invalid-parameter handler on a null map.
    /// </summary>
    internal unsafe static std.string_map.const_iterator* InitMapConstIterator(std.string_map.const_iterator* _this, std.oe._Node* _Pnode, std.string_map* _Plist)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Plist;
        return _this;
    }

    /// <summary>
    /// Map iterator equality, with the same container check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MapIteratorEqual(std.string_map.const_iterator* _this, std.string_map.const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Returns the node pointer held in word 4.
    /// </summary>
    internal unsafe static std.oe._Node* MapIteratorNode(std.string_map.const_iterator* _this)
    {
        return (std.oe._Node*)*(int*)((nint)_this + 4);
    }

    /// <summary>
    /// Reports whether the byte at offset 4 of the sentry is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SentryOk(std.ostream.sentry* _this)
    {
        return *(byte*)((nint)_this + 4) != 0;
    }

    internal unsafe static std.ox* InitIteratorProxy(std.ox* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    /// <summary>
    /// Returns the same limit that DoubleVectorBuy enforces.
    /// </summary>
    internal unsafe static uint DoubleVectorMaxSize(std.double_vector* _this)
    {
        return 536870911u;
    }

    /// <summary>
    /// Empty because destroying doubles does nothing; only freeing the memory matters.
    /// </summary>
    internal unsafe static void DoubleVectorDestroyRange(std.double_vector* _this, double* _First, double* _Last)
    {
    }

    /// <summary>
    /// Frees the double block; the count is not needed.
    /// </summary>
    internal unsafe static void DoubleAllocatorDeallocate(std.double_allocator* _this, double* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static uint Int64VectorMaxSize(std.int64_vector* _this)
    {
        return 536870911u;
    }

    internal unsafe static void Int64VectorDestroyRange(std.int64_vector* _this, long* _First, long* _Last)
    {
    }

    internal unsafe static void Int64AllocatorDeallocate(std.int64_allocator* _this, long* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns the same limit that RectVectorBuy enforces.
    /// </summary>
    internal unsafe static uint RectVectorMaxSize(std.rect_vector* _this)
    {
        return 134217727u;
    }

    internal unsafe static void RectVectorDestroyRange(std.rect_vector* _this, DRECT* _First, DRECT* _Last)
    {
    }

    internal unsafe static void RectAllocatorDeallocate(std.rect_allocator* _this, DRECT* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Map nodes use the same link offsets as set nodes but hold a larger value, which moves the
    /// color byte to offset 68 and the is-nil byte to 69.
    /// </summary>
    internal unsafe static sbyte* MapNodeIsNil(std.oe._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 69);
    }

    internal unsafe static std.oe._Node** MapNodeLeft(std.oe._Node* _Pnode)
    {
        return (std.oe._Node**)_Pnode;
    }

    internal unsafe static std.oe._Node** MapNodeParent(std.oe._Node* _Pnode)
    {
        return (std.oe._Node**)((nint)_Pnode + 4);
    }

    internal unsafe static std.oe._Node** MapNodeRight(std.oe._Node* _Pnode)
    {
        return (std.oe._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// The value pointer is at offset 12, and MapValueKey treats the start of that value as the key
    /// string.
    /// </summary>
    internal unsafe static std.nn* MapNodeValue(std.oe._Node* _Pnode)
    {
        return (std.nn*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// The rightmost link is the head's right link at offset 8; MapLeftmost and MapRoot read
    /// offsets 0 and 4.
    /// </summary>
    internal unsafe static std.oe._Node** MapRightmost(std.string_map* _this)
    {
        return (std.oe._Node**)(*(int*)((nint)_this + 4) + 8);
    }

    /// <summary>
    /// The comparer is copied and then dropped; this and the other ConstructTreeBase overloads
    /// store nothing.
    /// </summary>
    internal unsafe static std.oz* ConstructTreeBase(std.oz* _this, std.string_less* _Parg, std.string_map_allocator* _Al)
    {
        std.string_less comparer = *_Parg;
        return _this;
    }

    /// <summary>
    /// The key is the first member of the value, so the value pointer is also the key pointer.
    /// </summary>
    internal unsafe static std.basic_string* MapValueKey(std.nn* _Val)
    {
        return (std.basic_string*)_Val;
    }

    [SpecialName]
    internal unsafe static std.string_map_allocator* ConstructMapAllocator(std.string_map_allocator* _this, std.string_map_allocator* _param0)
    {
        return _this;
    }

    /// <summary>
    /// Frees a node's memory without destroying its value; destruction is handled separately by
    /// DestroySetNode and the like.
    /// </summary>
    internal unsafe static void MapNodeDeallocate(std.pb* _this, std.oe._Node* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Empty because node pointers need no destruction.
    /// </summary>
    internal unsafe static void DestroyMapNodePtr(std.pc* _this, std.oe._Node** _Ptr)
    {
    }

    /// <summary>
    /// Empty because ints need no destruction.
    /// </summary>
    internal unsafe static void IntVectorDestroyRange(std.int_vector* _this, int* _First, int* _Last)
    {
    }

    internal unsafe static void IntAllocatorDeallocate(std.int_allocator* _this, int* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static uint DataSetAllocatorMaxSize(std.data_set_allocator* _this)
    {
        return 17318416u;
    }

    /// <summary>
    /// Returns the same limit that ErrorVectorBuy enforces.
    /// </summary>
    internal unsafe static uint ErrorVectorMaxSize(std.error_vector* _this)
    {
        return 1073741823u;
    }

    internal unsafe static void ErrorVectorDestroyRange(std.error_vector* _this, DataCLIWrapper.Error* _First, DataCLIWrapper.Error* _Last)
    {
    }

    internal unsafe static void ErrorAllocatorDeallocate(std.error_allocator* _this, DataCLIWrapper.Error* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Color byte of a set node, at offset 40.
    /// </summary>
    internal unsafe static sbyte* SetNodeColor(std.ou._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 40);
    }

    internal unsafe static std.ou._Node** SetNodeParent(std.ou._Node* _Pnode)
    {
        return (std.ou._Node**)((nint)_Pnode + 4);
    }

    /// <summary>
    /// Uses the same 153391689 limit as the string vector.
    /// </summary>
    internal unsafe static uint SetMaxSize(std.string_set* _this)
    {
        return 153391689u;
    }

    /// <summary>
    /// Rightmost link of the set head, at offset 8.
    /// </summary>
    internal unsafe static std.ou._Node** SetRightmost(std.string_set* _this)
    {
        return (std.ou._Node**)(*(int*)((nint)_this + 4) + 8);
    }

    internal unsafe static std.pk* ConstructTreeBase(std.pk* _this, std.string_less* _Parg, std.string_allocator* _Al)
    {
        std.string_less comparer = *_Parg;
        return _this;
    }

    internal unsafe static void SetNodeDeallocate(std.pl* _this, std.ou._Node* _Ptr, uint param2)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static void DestroySetNodePtr(std.pm* _this, std.ou._Node** _Ptr)
    {
    }

    /// <summary>
    /// Stores the node, then the container, with the same null-set handling as InitSetIterator.
    /// </summary>
    internal unsafe static std.string_set.const_iterator* InitSetConstIterator(std.string_set.const_iterator* _this, std.ou._Node* _Pnode, std.string_set* _Plist)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Plist;
        return _this;
    }

    internal unsafe static std.string_set.const_iterator* ConstructSetConstIterator(std.string_set.const_iterator* _this)
    {
        ConstructSetIteratorBase(_this);
        return _this;
    }

    /// <summary>
    /// Compares two string-vector iterators after the shared container check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIteratorNotEqual(std.string_vector_const_iterator* _this, std.string_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Non-const version of InitStringIterator, with the same range check.
    /// </summary>
    internal unsafe static std.string_vector_iterator* InitStringIterator(std.string_vector_iterator* _this, std.basic_string* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Distance in elements is the byte difference divided by 28, and both iterators must share a
    /// container. For example, iterators 84 bytes apart give 3, and swapping the operands gives −3
    /// because C# division truncates toward zero.
    /// </summary>
    internal unsafe static int StringIteratorDifference(std.string_vector_iterator* _this, std.string_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (*(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4)) / 28;
    }

    /// <summary>
    /// Double iterator construction with the same range check.
    /// </summary>
    internal unsafe static std.double_vector_iterator* InitDoubleIterator(std.double_vector_iterator* _this, double* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// The signed byte difference is shifted right by 3. The arithmetic shift keeps the sign, so
    /// −16 bytes gives −2.
    /// </summary>
    internal unsafe static int DoubleIteratorDifference(std.double_vector_iterator* _this, std.double_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4) >> 3;
    }

    /// <summary>
    /// Inequality test for double iterators after the container check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DoubleIteratorNotEqual(std.double_vector_const_iterator* _this, std.double_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Int64 iterator construction with the same range check.
    /// </summary>
    internal unsafe static std.int64_vector_iterator* InitInt64Iterator(std.int64_vector_iterator* _this, long* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Int64 distance: the byte difference shifted right by 3.
    /// </summary>
    internal unsafe static int Int64IteratorDifference(std.int64_vector_iterator* _this, std.int64_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4) >> 3;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Int64IteratorNotEqual(std.int64_vector_const_iterator* _this, std.int64_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Rect iterator construction with the same range check.
    /// </summary>
    internal unsafe static std.rect_vector_iterator* InitRectIterator(std.rect_vector_iterator* _this, DRECT* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Rect distance: the byte difference shifted right by 5, so 96 bytes give 3.
    /// </summary>
    internal unsafe static int RectIteratorDifference(std.rect_vector_iterator* _this, std.rect_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4) >> 5;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool RectIteratorNotEqual(std.rect_vector_const_iterator* _this, std.rect_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// A default map iterator has no container and no node.
    /// </summary>
    internal unsafe static std.string_map.iterator* InitMapIterator(std.string_map.iterator* _this)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        return _this;
    }

    /// <summary>
    /// Same null-container handling as InitSetIterator.
    /// </summary>
    internal unsafe static std.string_map.iterator* InitMapIterator(std.string_map.iterator* _this, std.oe._Node* _Pnode, std.string_map* _Plist)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Plist;
        return _this;
    }

    /// <summary>
    /// Default construction goes through the const base.
    /// </summary>
    internal unsafe static std.string_map.iterator* ConstructMapIterator(std.string_map.iterator* _this)
    {
        ConstructMapIteratorBase((std.string_map.const_iterator*)_this);
        return _this;
    }

    internal unsafe static std.string_map.iterator* MapIteratorArrow(std.string_map.iterator* _this)
    {
        MapIteratorArrowBase((std.string_map.const_iterator*)_this);
        return _this;
    }

    /// <summary>
    /// Data-set iterator construction with the same range check.
    /// </summary>
    internal unsafe static std.data_set_vector_iterator* InitDataSetIterator(std.data_set_vector_iterator* _this, DataCLIWrapper.PointDataSet* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Element distance over 248-byte elements, so iterators 496 bytes apart give 2.
    /// </summary>
    internal unsafe static int DataSetIteratorDifference(std.data_set_vector_iterator* _this, std.data_set_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (*(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4)) / 248;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DataSetIteratorNotEqual(std.data_set_vector_const_iterator* _this, std.data_set_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
    }

    internal unsafe static std.pq* InitIteratorProxy(std.pq* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    [SpecialName]
    internal unsafe static std.mc* CopyMap(std.mc* _this, std.mc* _param0)
    {
        ConstructMap((std.string_map*)_this, (std.string_map*)_param0);
        return _this;
    }

    /// <summary>
    /// Allocator limits match the vector limits: 536870911 for 8-byte elements.
    /// </summary>
    internal unsafe static uint DoubleAllocatorMaxSize(std.double_allocator* _this)
    {
        return 536870911u;
    }

    internal unsafe static uint Int64AllocatorMaxSize(std.int64_allocator* _this)
    {
        return 536870911u;
    }

    /// <summary>
    /// Allocator limit of 134217727 for 32-byte DRECTs, the same value RectVectorBuy checks.
    /// </summary>
    internal unsafe static uint RectAllocatorMaxSize(std.rect_allocator* _this)
    {
        return 134217727u;
    }

    internal unsafe static sbyte* MapNodeColor(std.oe._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 68);
    }

    /// <summary>
    /// Fixed maximum element count of the string map; MapAllocatorMaxSize returns the same value.
    /// </summary>
    internal unsafe static uint MapMaxSize(std.string_map* _this)
    {
        return 76695844u;
    }

    /// <summary>
    /// The leftmost link is the head's left link at offset 0, and the root is its parent link at
    /// offset 4.
    /// </summary>
    internal unsafe static std.oe._Node** MapLeftmost(std.string_map* _this)
    {
        return (std.oe._Node**)*(int*)((nint)_this + 4);
    }

    internal unsafe static std.oe._Node** MapRoot(std.string_map* _this)
    {
        return (std.oe._Node**)(*(int*)((nint)_this + 4) + 4);
    }

    internal unsafe static std.pr* ConstructTreeBase(std.pr* _this, std.string_less* _Parg, std.string_map_allocator* _Al)
    {
        std.string_less comparer = *_Parg;
        return _this;
    }

    /// <summary>
    /// Uses the same 1073741823 limit as ErrorVectorBuy.
    /// </summary>
    internal unsafe static uint ErrorAllocatorMaxSize(std.error_allocator* _this)
    {
        return 1073741823u;
    }

    internal unsafe static std.ps* ConstructTreeBase(std.ps* _this, std.string_less* _Parg, std.string_allocator* _Al)
    {
        std.string_less comparer = *_Parg;
        return _this;
    }

    /// <summary>
    /// A default const map iterator has both words at zero.
    /// </summary>
    internal unsafe static std.string_map.const_iterator* InitMapConstIterator(std.string_map.const_iterator* _this)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        return _this;
    }

    internal unsafe static std.string_map.const_iterator* ConstructMapConstIterator(std.string_map.const_iterator* _this)
    {
        ConstructMapIteratorBase(_this);
        return _this;
    }

    internal unsafe static std.string_map.const_iterator* MapConstIteratorArrow(std.string_map.const_iterator* _this)
    {
        MapIteratorArrowBase(_this);
        return _this;
    }

    /// <summary>
    /// Const-to-const distance, following the same rule as the mixed overload.
    /// </summary>
    internal unsafe static int StringIteratorDifference(std.string_vector_const_iterator* _this, std.string_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (*(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4)) / 28;
    }

    /// <summary>
    /// Equality test for string-vector iterators after the container check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIteratorEqual(std.string_vector_const_iterator* _this, std.string_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    internal unsafe static std.double_vector_const_iterator* InitDoubleIterator(std.double_vector_const_iterator* _this, double* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Const double distance, with the same sign-keeping shift.
    /// </summary>
    internal unsafe static int DoubleIteratorDifference(std.double_vector_const_iterator* _this, std.double_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4) >> 3;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DoubleIteratorEqual(std.double_vector_const_iterator* _this, std.double_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    internal unsafe static std.int64_vector_const_iterator* InitInt64Iterator(std.int64_vector_const_iterator* _this, long* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Const int64 distance: the byte difference shifted right by 3.
    /// </summary>
    internal unsafe static int Int64IteratorDifference(std.int64_vector_const_iterator* _this, std.int64_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4) >> 3;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Int64IteratorEqual(std.int64_vector_const_iterator* _this, std.int64_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    internal unsafe static std.rect_vector_const_iterator* InitRectIterator(std.rect_vector_const_iterator* _this, DRECT* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Const rect distance: the byte difference shifted right by 5.
    /// </summary>
    internal unsafe static int RectIteratorDifference(std.rect_vector_const_iterator* _this, std.rect_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4) >> 5;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool RectIteratorEqual(std.rect_vector_const_iterator* _this, std.rect_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    internal unsafe static std.data_set_vector_const_iterator* InitDataSetIterator(std.data_set_vector_const_iterator* _this, DataCLIWrapper.PointDataSet* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    /// <summary>
    /// Const data-set distance: the byte difference divided by 248.
    /// </summary>
    internal unsafe static int DataSetIteratorDifference(std.data_set_vector_const_iterator* _this, std.data_set_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (*(int*)((nint)_this + 4) - *(int*)((nint)_Right + 4)) / 248;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DataSetIteratorEqual(std.data_set_vector_const_iterator* _this, std.data_set_vector_const_iterator* _Right)
    {
        uint container = (uint)*(int*)_this;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
    }

    internal unsafe static std.pt* InitIteratorProxy(std.pt* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static std.pu* InitIteratorProxy(std.pu* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static std.pv* InitIteratorProxy(std.pv* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static std.pw* InitIteratorProxy(std.pw* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    /// <summary>
    /// Const begin for the double vector, built like the non-const version.
    /// </summary>
    internal unsafe static std.double_vector_const_iterator* DoubleVectorBegin(std.double_vector* _this, std.double_vector_const_iterator* _Pvector)
    {
        double* ptr = (double*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.double_vector_const_iterator* DoubleVectorEnd(std.double_vector* _this, std.double_vector_const_iterator* _Pvector)
    {
        double* ptr = (double*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.int64_vector_const_iterator* Int64VectorBegin(std.int64_vector* _this, std.int64_vector_const_iterator* _Pvector)
    {
        long* ptr = (long*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.int64_vector_const_iterator* Int64VectorEnd(std.int64_vector* _this, std.int64_vector_const_iterator* _Pvector)
    {
        long* ptr = (long*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.rect_vector_const_iterator* RectVectorBegin(std.rect_vector* _this, std.rect_vector_const_iterator* _Pvector)
    {
        DRECT* ptr = (DRECT*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.rect_vector_const_iterator* RectVectorEnd(std.rect_vector* _this, std.rect_vector_const_iterator* _Pvector)
    {
        DRECT* ptr = (DRECT*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Returns _Result without writing to it; the map's allocator holds no state to copy.
    /// </summary>
    internal unsafe static std.string_map_allocator* GetMapAllocator(std.string_map* _this, std.string_map_allocator* _Result)
    {
        return _Result;
    }

    /// <summary>
    /// Returns _Result unchanged, like GetMapAllocator.
    /// </summary>
    internal unsafe static std.string_less* GetMapComparer(std.string_map* _this, std.string_less* _Result)
    {
        return _Result;
    }

    internal unsafe static std.oe* ConstructTreeBase(std.oe* _this, std.string_less* _Parg, std.string_map_allocator* _Al)
    {
        std.string_less comparer = *_Parg;
        return _this;
    }

    internal unsafe static uint MapAllocatorMaxSize(std.string_map_allocator* _this)
    {
        return 76695844u;
    }

    /// <summary>
    /// Copies the pointer into *_Ptr only when _Ptr is non-null, like placement construction onto a
    /// possibly null address.
    /// </summary>
    internal unsafe static void ConstructMapNodePtr(std.pc* _this, std.oe._Node** _Ptr, std.oe._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Frees a subtree. For each node on the left spine it first recurses into the right child,
    /// then saves the left link, destroys the node's string, frees the node, and moves on to the
    /// saved child. Both the loop and the recursion stop at nodes whose is-nil byte at offset 41 is
    /// set, so the head sentinel is never freed.
    /// </summary>
    internal unsafe static void EraseSetSubtree(std.string_set* _this, std.ou._Node* _Rootnode)
    {
        std.ou._Node* node = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 41) == 0)
        {
            do
            {
                EraseSetSubtree(_this, (std.ou._Node*)*(int*)((nint)node + 8));
                // The left link is read here, before the node is destroyed and deleted on the next
                // two lines.
                node = (std.ou._Node*)*(int*)node;
                DestroyString((std.basic_string*)((nint)_Rootnode + 12));
                delete((void*)_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 41) == 0);
        }
    }

    internal unsafe static std.ou* ConstructTreeBase(std.ou* _this, std.string_less* _Parg, std.string_allocator* _Al)
    {
        std.string_less comparer = *_Parg;
        return _this;
    }

    /// <summary>
    /// Destroys the string in the node without freeing the node itself.
    /// </summary>
    internal unsafe static void DestroySetNode(std.pl* _this, std.ou._Node* _Ptr)
    {
        DestroyString((std.basic_string*)((nint)_Ptr + 12));
    }

    internal unsafe static void ConstructSetNodePtr(std.pm* _this, std.ou._Node** _Ptr, std.ou._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Resets through the const base and returns _this.
    /// </summary>
    internal unsafe static std.string_set.iterator* ResetSetIterator(std.string_set.iterator* _this)
    {
        ResetSetIteratorBase((std.string_set.const_iterator*)_this);
        return _this;
    }

    internal unsafe static std.pa* ConstructTreeTraits(std.pa* _this, std.string_less _Parg)
    {
        return _this;
    }

    internal unsafe static std.ov* ConstructTreeTraits(std.ov* _this, std.string_less _Parg)
    {
        return _this;
    }

    /// <summary>
    /// Assigns [_First, _Last) onto the live strings starting at _Dest, front to back, and returns
    /// _Dest advanced by the same number of 28-byte elements. Because the walk goes forward,
    /// overlapping ranges work only when _Dest is not after _First. For example, 3 strings return
    /// _Dest + 84 bytes.
    /// </summary>
    internal unsafe static std.basic_string* CopyStrings(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Dest)
    {
        std.basic_string* ptr;
        int offset;
        std.basic_string* destination = (std.basic_string*)(((nint)_Last - (nint)_First) / 28 * 28 + (nint)_Dest);
        ptr = _First;
        if (_First != _Last)
        {
            // offset is computed once; every destination is its source plus this fixed distance.
            offset = (int)((nint)_Dest - (nint)_First);
            do
            {
                AssignString((std.basic_string*)(offset + (nint)ptr), ptr);
                ptr = (std.basic_string*)((nint)ptr + 28);
            }
            while (ptr != _Last);
        }

        return destination;
    }

    /// <summary>
    /// Copies with memmove_s, which tolerates overlap, and returns _Dest + count × 8. An empty
    /// range skips the copy and returns _Dest.
    /// </summary>
    internal unsafe static double* CopyDoubles(double* _First, double* _Last, double* _Dest)
    {
        int size;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    /// <summary>
    /// Writes *_Val into _Count slots starting at _First; the allocator argument is not used.
    /// </summary>
    internal unsafe static void FillDoubles(double* _First, uint _Count, double* _Val, std.double_allocator* _Al)
    {
        double* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (double*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    /// <summary>
    /// Int64 version of CopyDoubles, with the same single memmove_s call.
    /// </summary>
    internal unsafe static long* CopyInt64s(long* _First, long* _Last, long* _Dest)
    {
        int size;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    internal unsafe static void FillInt64s(long* _First, uint _Count, long* _Val, std.int64_allocator* _Al)
    {
        long* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (long*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    /// <summary>
    /// Data-set version of CopyStrings: AssignDataSet on each 248-byte element, returning _Dest +
    /// count × 248.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* CopyDataSets(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Dest)
    {
        DataCLIWrapper.PointDataSet* ptr;
        int offset;
        DataCLIWrapper.PointDataSet* destination = (DataCLIWrapper.PointDataSet*)(((nint)_Last - (nint)_First) / 248 * 248 + (nint)_Dest);
        ptr = _First;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_First);
            do
            {
                AssignDataSet((DataCLIWrapper.PointDataSet*)(offset + (nint)ptr), ptr);
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr + 248);
            }
            while (ptr != _Last);
        }

        return destination;
    }

    /// <summary>
    /// Destroys each data set in the range without freeing memory.
    /// </summary>
    internal unsafe static void DestroyDataSets(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, std.data_set_allocator* _Al)
    {
        DataCLIWrapper.PointDataSet* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyPointDataSet(ptr);
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr + 248);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Assigns the same string to every element of [_First, _Last).
    /// </summary>
    internal unsafe static void FillStrings(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Val)
    {
        std.basic_string* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                AssignString(ptr, _Val);
                ptr = (std.basic_string*)((nint)ptr + 28);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Moves [_First, _Last) so that it ends at _Dest, walking backward from the last element. Each
    /// destination slot is exchanged with its source through SwapString, so the sources receive the
    /// destinations' old contents. Walking backward lets an overlapping move to higher addresses
    /// finish without clobbering elements not yet moved. Returns _Dest − count × 28; for example, 2
    /// strings give _Dest − 56.
    /// </summary>
    internal unsafe static std.basic_string* CopyStringsBackward(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Dest)
    {
        std.basic_string* ptr;
        int offset;
        std.basic_string* destination = (std.basic_string*)((nint)_Dest - ((nint)_Last - (nint)_First) / 28 * 28);
        ptr = _Last;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_Last);
            do
            {
                ptr = (std.basic_string*)((nint)ptr - 28);
                SwapString((std.basic_string*)(offset + (nint)ptr), ptr);
            }
            while (ptr != _First);
        }

        return destination;
    }

    internal unsafe static void DestroyDoubles(double* _First, double* _Last, std.double_allocator* _Al)
    {
    }

    /// <summary>
    /// Copies the doubles into raw storage at _Ptr with memmove_s and returns the end of the copied
    /// block.
    /// </summary>
    internal unsafe static double* DoubleVectorUMove(std.double_vector* _this, double* _First, double* _Last, double* _Ptr)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Ptr;
        if (count > 0u)
        {
            memmove_s((void*)_Ptr, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    /// <summary>
    /// Assigns *_Val to each double in [_First, _Last).
    /// </summary>
    internal unsafe static void FillDoubleRange(double* _First, double* _Last, double* _Val)
    {
        double* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                *ptr = *_Val;
                ptr = (double*)((nint)ptr + 8);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Computes the start _Dest − count × 8 and moves the whole block there in one memmove_s call,
    /// which copes with overlap itself; returns that start.
    /// </summary>
    internal unsafe static double* CopyDoublesBackward(double* _First, double* _Last, double* _Dest)
    {
        int size;
        double* ptr;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        ptr = (double*)((nint)_Dest - size);
        if (count > 0)
        {
            memmove_s((void*)ptr, (uint)size, (void*)_First, (uint)size);
        }

        return ptr;
    }

    internal unsafe static void DestroyInt64s(long* _First, long* _Last, std.int64_allocator* _Al)
    {
    }

    internal unsafe static long* Int64VectorUMove(std.int64_vector* _this, long* _First, long* _Last, long* _Ptr)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Ptr;
        if (count > 0u)
        {
            memmove_s((void*)_Ptr, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    /// <summary>
    /// Assigns *_Val to each int64 in the range.
    /// </summary>
    internal unsafe static void FillInt64Range(long* _First, long* _Last, long* _Val)
    {
        long* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                *ptr = *_Val;
                ptr = (long*)((nint)ptr + 8);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Int64 version of CopyDoublesBackward.
    /// </summary>
    internal unsafe static long* CopyInt64sBackward(long* _First, long* _Last, long* _Dest)
    {
        int size;
        long* ptr;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        ptr = (long*)((nint)_Dest - size);
        if (count > 0)
        {
            memmove_s((void*)ptr, (uint)size, (void*)_First, (uint)size);
        }

        return ptr;
    }

    internal unsafe static void DestroyRects(DRECT* _First, DRECT* _Last, std.rect_allocator* _Al)
    {
    }

    internal unsafe static void DestroyMapNodePtr(std.oe._Node** _Ptr)
    {
    }

    internal unsafe static void DestroyInts(int* _First, int* _Last, std.int_allocator* _Al)
    {
    }

    /// <summary>
    /// Assigns the same data set to each 248-byte element.
    /// </summary>
    internal unsafe static void FillDataSets(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Val)
    {
        DataCLIWrapper.PointDataSet* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                AssignDataSet(ptr, _Val);
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr + 248);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Copies data sets backward by assignment rather than by swapping, and returns _Dest − count ×
    /// 248.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* CopyDataSetsBackward(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Dest)
    {
        DataCLIWrapper.PointDataSet* ptr;
        int offset;
        DataCLIWrapper.PointDataSet* destination = (DataCLIWrapper.PointDataSet*)((nint)_Dest - ((nint)_Last - (nint)_First) / 248 * 248);
        ptr = _Last;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_Last);
            do
            {
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr - 248);
                AssignDataSet((DataCLIWrapper.PointDataSet*)(offset + (nint)ptr), ptr);
            }
            while (ptr != _First);
        }

        return destination;
    }

    internal unsafe static void DestroyErrors(DataCLIWrapper.Error* _First, DataCLIWrapper.Error* _Last, std.error_allocator* _Al)
    {
    }

    internal unsafe static void DestroySetNodePtr(std.ou._Node** _Ptr)
    {
    }

    /// <summary>
    /// Exchanges two chars through a temporary.
    /// </summary>
    internal unsafe static void SwapChars(sbyte* _Left, sbyte* _Right)
    {
        sbyte value = *_Left;
        *_Left = *_Right;
        *_Right = value;
    }

    internal unsafe static std.pc* ConstructMapNodePtrAllocator(std.pc* _this, std.string_map_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static std.pm* ConstructSetNodePtrAllocator(std.pm* _this, std.string_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static std.pb* ConstructMapNodeAllocator(std.pb* _this, std.string_map_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static void ConstructMapNodePtr(std.oe._Node** _Ptr, std.oe._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal unsafe static std.pl* ConstructSetNodeAllocator(std.pl* _this, std.string_allocator* _Al)
    {
        return _this;
    }

    internal unsafe static void DestroySetNode(std.ou._Node* _Ptr)
    {
        DestroyString((std.basic_string*)((nint)_Ptr + 12));
    }

    internal unsafe static void ConstructSetNodePtr(std.ou._Node** _Ptr, std.ou._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// The offset vector starts at offset 4 of the separator, so its first, last and end pointers
    /// sit at offsets 4, 8 and 12. The block is freed if present, and all three pointers are
    /// zeroed.
    /// </summary>
    internal unsafe static void DestroyOffsetSeparator(boost.offset_separator* _this)
    {
        boost.offset_separator* offsets = (boost.offset_separator*)((nint)_this + 4);
        uint first = (uint)*(int*)offsets;
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)offsets = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
    }

    /// <summary>
    /// Destroys the node's string and frees the node when bit 0 of _Flags is set; returns _this in
    /// both cases.
    /// </summary>
    internal unsafe static void* DeleteSetNode(std.ou._Node* _this, uint _Flags)
    {
        DestroyString((std.basic_string*)((nint)_this + 12));
        if ((_Flags & 1u) != 0)
        {
            delete((void*)_this);
        }

        return (void*)_this;
    }

    /// <summary>
    /// Destroys only the string stored at offset 12 of the node.
    /// </summary>
    internal unsafe static void DestroyNodeString(std.ou._Node* _Ptr)
    {
        DestroyString((std.basic_string*)((nint)_Ptr + 12));
    }

    internal unsafe static std.qs* InitIntVectorVal(std.qs* _this, std.int_allocator* _Al)
    {
        return _this;
    }

    [SpecialName]
    internal unsafe static std.int_allocator* ConstructIntAllocator(std.int_allocator* _this, std.int_allocator* _param0)
    {
        return _this;
    }

    /// <summary>
    /// Int-vector begin iterator, following the same rules as the other vectors.
    /// </summary>
    internal unsafe static std.lr* IntVectorBegin(std.int_vector* _this, std.lr* _Pvector)
    {
        int* ptr = (int*)*(int*)((nint)_this + 4);
        *(int*)_Pvector = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)_this + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    internal unsafe static std.lr* IntVectorEnd(std.int_vector* _this, std.lr* _Pvector)
    {
        int* ptr = (int*)*(int*)((nint)_this + 8);
        *(int*)_Pvector = 0;
        if (!((uint)*(int*)((nint)_this + 4) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_Pvector = (int)_this;
        *(int*)((nint)_Pvector + 4) = (int)ptr;
        return _Pvector;
    }

    /// <summary>
    /// Size over 4-byte ints is the byte span shifted right by 2, so 40 bytes give 10.
    /// </summary>
    internal unsafe static uint IntVectorSize(std.int_vector* _this)
    {
        uint first = (uint)*(int*)((nint)_this + 4);
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)_this + 8) - (int)first >> 2;
        }

        return (uint)count;
    }

    /// <summary>
    /// Same buy scheme with 4-byte ints: 1073741823 × 4 = 4294967292.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IntVectorBuy(std.int_vector* _this, uint _Capacity)
    {
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        *(int*)((nint)_this + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        if (1073741823u < _Capacity)
        {
            IntVectorLengthError();
        }

        int* ptr = IntAllocatorAllocate((std.int_allocator*)_this, _Capacity);
        *(int*)((nint)_this + 4) = (int)ptr;
        *(int*)((nint)_this + 8) = (int)ptr;
        *(int*)((nint)_this + 12) = (int)_Capacity * 4 + (int)ptr;
        return true;
    }

    internal unsafe static uint IntVectorMaxSize(std.int_vector* _this)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Checked int iterator construction with the same range rules.
    /// </summary>
    internal unsafe static std.lr* InitIntIterator(std.lr* _this, int* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_this = 0;
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 4) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)_this = (int)_Pvector;
        *(int*)((nint)_this + 4) = (int)_Ptr;
        return _this;
    }

    internal unsafe static std.rv* InitIteratorProxy(std.rv* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static uint IntAllocatorMaxSize(std.int_allocator* _this)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Returns param0 untouched; the second argument only selects the overload.
    /// </summary>
    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* param0, boost.mp* param1)
    {
        return param0;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* param0, KmlCLIWrapper.ManagedKMLDataExtractor* param1)
    {
        return param0;
    }

    /// <summary>
    /// Reads the pointer stored at _It as a 32-bit value.
    /// </summary>
    internal unsafe static std.basic_string* UncheckedStringPtr(std.basic_string** _It)
    {
        return (std.basic_string*)*(int*)_It;
    }

    /// <summary>
    /// Returns param0; only the parameter types matter here.
    /// </summary>
    internal unsafe static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* param0, std.basic_string** param1, std.basic_string** param2)
    {
        return param0;
    }

    /// <summary>
    /// Tagged overload of CopyStrings with identical behavior.
    /// </summary>
    internal unsafe static std.basic_string* CopyStrings(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Dest, std.random_access_iterator_tag param3, std._Nonscalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        std.basic_string* ptr;
        int offset;
        std.basic_string* destination = (std.basic_string*)(((nint)_Last - (nint)_First) / 28 * 28 + (nint)_Dest);
        ptr = _First;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_First);
            do
            {
                AssignString((std.basic_string*)(offset + (nint)ptr), ptr);
                ptr = (std.basic_string*)((nint)ptr + 28);
            }
            while (ptr != _Last);
        }

        return destination;
    }

    internal unsafe static double* UncheckedDoublePtr(double** _It)
    {
        return (double*)*(int*)_It;
    }

    internal unsafe static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* param0, double** param1, double** param2)
    {
        return param0;
    }

    /// <summary>
    /// Doubles get the scalar tag, and the overloads taking that tag copy with memmove_s and
    /// destroy nothing. Strings and data sets get the nonscalar tag and are copied and destroyed
    /// element by element.
    /// </summary>
    internal unsafe static std._Scalar_ptr_iterator_tag PtrCategory(double** param0, double** param1)
    {
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static double* CopyDoubles(double* _First, double* _Last, double* _Dest, std.random_access_iterator_tag param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    /// <summary>
    /// Tagged fill using the same loop as FillDoubles.
    /// </summary>
    internal unsafe static void FillDoubles(double* _First, uint _Count, double* _Val, std.double_allocator* param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        double* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (double*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    internal unsafe static long* UncheckedInt64Ptr(long** _It)
    {
        return (long*)*(int*)_It;
    }

    internal unsafe static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* param0, long** param1, long** param2)
    {
        return param0;
    }

    internal unsafe static std._Scalar_ptr_iterator_tag PtrCategory(long** param0, long** param1)
    {
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Tagged int64 copy with the same memmove_s call.
    /// </summary>
    internal unsafe static long* CopyInt64s(long* _First, long* _Last, long* _Dest, std.random_access_iterator_tag param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    internal unsafe static void FillInt64s(long* _First, uint _Count, long* _Val, std.int64_allocator* param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        long* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (long*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    internal unsafe static DRECT* UncheckedRectPtr(DRECT** _It)
    {
        return (DRECT*)*(int*)_It;
    }

    internal unsafe static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* param0, DRECT** param1, DRECT** param2)
    {
        return param0;
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag PtrCategory(DRECT** param0, DRECT** param1)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static DataCLIWrapper.PointDataSet* UncheckedDataSetPtr(DataCLIWrapper.PointDataSet** _It)
    {
        return (DataCLIWrapper.PointDataSet*)*(int*)_It;
    }

    internal unsafe static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* param0, DataCLIWrapper.PointDataSet** param1, DataCLIWrapper.PointDataSet** param2)
    {
        return param0;
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag PtrCategory(DataCLIWrapper.PointDataSet** param0, DataCLIWrapper.PointDataSet** param1)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Tagged data-set copy, identical to CopyDataSets.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* CopyDataSets(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Dest, std.random_access_iterator_tag param3, std._Nonscalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        DataCLIWrapper.PointDataSet* ptr;
        int offset;
        DataCLIWrapper.PointDataSet* destination = (DataCLIWrapper.PointDataSet*)(((nint)_Last - (nint)_First) / 248 * 248 + (nint)_Dest);
        ptr = _First;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_First);
            do
            {
                AssignDataSet((DataCLIWrapper.PointDataSet*)(offset + (nint)ptr), ptr);
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr + 248);
            }
            while (ptr != _Last);
        }

        return destination;
    }

    /// <summary>
    /// Destroys each data set in 248-byte steps, advancing _First itself.
    /// </summary>
    internal unsafe static void DestroyDataSets(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, std.data_set_allocator* _Al, std._Nonscalar_ptr_iterator_tag param3)
    {
        if (_First != _Last)
        {
            do
            {
                DestroyPointDataSet(_First);
                _First = (DataCLIWrapper.PointDataSet*)((nint)_First + 248);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Assigns *_Val to every string in the range.
    /// </summary>
    internal unsafe static void FillStringRange(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Val)
    {
        if (_First != _Last)
        {
            do
            {
                AssignString(_First, _Val);
                _First = (std.basic_string*)((nint)_First + 28);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Strings get the swap-move tag, which CopyStringsBackward answers with SwapString. Doubles,
    /// int64s, DRECTs and data sets get the undefined-move tag and are copied instead.
    /// </summary>
    internal unsafe static std._Swap_move_tag MoveCategory(std.basic_string** param0)
    {
        std._Swap_move_tag result = default(std._Swap_move_tag);
        return result;
    }

    /// <summary>
    /// Tagged backward move by swapping, with the same steps as CopyStringsBackward.
    /// </summary>
    internal unsafe static std.basic_string* CopyStringsBackward(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Dest, std.random_access_iterator_tag param3, std._Swap_move_tag param4, std._Range_checked_iterator_tag param5)
    {
        std.basic_string* ptr;
        int offset;
        std.basic_string* destination = (std.basic_string*)((nint)_Dest - ((nint)_Last - (nint)_First) / 28 * 28);
        ptr = _Last;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_Last);
            do
            {
                ptr = (std.basic_string*)((nint)ptr - 28);
                SwapString((std.basic_string*)(offset + (nint)ptr), ptr);
            }
            while (ptr != _First);
        }

        return destination;
    }

    internal unsafe static void DestroyDoubles(double* _First, double* _Last, std.double_allocator* _Al, std._Scalar_ptr_iterator_tag param3)
    {
    }

    /// <summary>
    /// Raw-storage copy for doubles via memmove_s, returning the end of the copied block.
    /// </summary>
    internal unsafe static double* UninitializedCopyDoubles(double* _First, double* _Last, double* _Dest, std.double_allocator* _Al)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    internal unsafe static void AssignDoubleRange(double* _First, double* _Last, double* _Val)
    {
        if (_First != _Last)
        {
            do
            {
                *_First = *_Val;
                _First = (double*)((nint)_First + 8);
            }
            while (_First != _Last);
        }
    }

    internal unsafe static std._Undefined_move_tag MoveCategory(double** param0)
    {
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }

    /// <summary>
    /// Backward copy for doubles under the undefined-move tag: one memmove_s into _Dest − count ×
    /// 8.
    /// </summary>
    internal unsafe static double* CopyDoublesBackward(double* _First, double* _Last, double* _Dest, std.random_access_iterator_tag param3, std._Undefined_move_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        double* result;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        result = (double*)((nint)_Dest - size);
        if (count > 0)
        {
            memmove_s((void*)result, (uint)size, (void*)_First, (uint)size);
        }

        return result;
    }

    internal unsafe static void DestroyInt64s(long* _First, long* _Last, std.int64_allocator* _Al, std._Scalar_ptr_iterator_tag param3)
    {
    }

    /// <summary>
    /// Int64 version of UninitializedCopyDoubles.
    /// </summary>
    internal unsafe static long* UninitializedCopyInt64s(long* _First, long* _Last, long* _Dest, std.int64_allocator* _Al)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    internal unsafe static void AssignInt64Range(long* _First, long* _Last, long* _Val)
    {
        if (_First != _Last)
        {
            do
            {
                *_First = *_Val;
                _First = (long*)((nint)_First + 8);
            }
            while (_First != _Last);
        }
    }

    internal unsafe static std._Undefined_move_tag MoveCategory(long** param0)
    {
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }

    /// <summary>
    /// Int64 version of the tagged backward copy.
    /// </summary>
    internal unsafe static long* CopyInt64sBackward(long* _First, long* _Last, long* _Dest, std.random_access_iterator_tag param3, std._Undefined_move_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        long* result;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        result = (long*)((nint)_Dest - size);
        if (count > 0)
        {
            memmove_s((void*)result, (uint)size, (void*)_First, (uint)size);
        }

        return result;
    }

    internal unsafe static void DestroyRects(DRECT* _First, DRECT* _Last, std.rect_allocator* _Al, std._Nonscalar_ptr_iterator_tag param3)
    {
    }

    internal unsafe static std._Undefined_move_tag MoveCategory(DRECT** param0)
    {
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }

    internal unsafe static std._Scalar_ptr_iterator_tag PtrCategory(int** param0, int** param1)
    {
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static void DestroyInts(int* _First, int* _Last, std.int_allocator* _Al, std._Scalar_ptr_iterator_tag param3)
    {
    }

    /// <summary>
    /// Assigns *_Val to each data set in the range.
    /// </summary>
    internal unsafe static void FillDataSetRange(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Val)
    {
        if (_First != _Last)
        {
            do
            {
                AssignDataSet(_First, _Val);
                _First = (DataCLIWrapper.PointDataSet*)((nint)_First + 248);
            }
            while (_First != _Last);
        }
    }

    internal unsafe static std._Undefined_move_tag MoveCategory(DataCLIWrapper.PointDataSet** param0)
    {
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }

    /// <summary>
    /// Tagged backward data-set copy by assignment.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* CopyDataSetsBackward(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Dest, std.random_access_iterator_tag param3, std._Undefined_move_tag param4, std._Range_checked_iterator_tag param5)
    {
        DataCLIWrapper.PointDataSet* ptr;
        int offset;
        DataCLIWrapper.PointDataSet* destination = (DataCLIWrapper.PointDataSet*)((nint)_Dest - ((nint)_Last - (nint)_First) / 248 * 248);
        ptr = _Last;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_Last);
            do
            {
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr - 248);
                AssignDataSet((DataCLIWrapper.PointDataSet*)(offset + (nint)ptr), ptr);
            }
            while (ptr != _First);
        }

        return destination;
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag PtrCategory(DataCLIWrapper.Error** param0, DataCLIWrapper.Error** param1)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static void DestroyErrors(DataCLIWrapper.Error* _First, DataCLIWrapper.Error* _Last, std.error_allocator* _Al, std._Nonscalar_ptr_iterator_tag param3)
    {
    }

    /// <summary>
    /// Copy assignment for the string vector, skipped for self-assignment. It picks one of four
    /// paths from the source count and this vector's size and capacity. An empty source clears the
    /// vector. A source no longer than the vector is assigned in place and the surplus destroyed. A
    /// longer source that fits in capacity is assigned over the live part and the rest
    /// copy-constructed. Otherwise everything is destroyed, freed and rebuilt at exactly the source
    /// size.
    /// </summary>
    internal unsafe static std.string_vector* AssignStringVector(std.string_vector* _this, std.string_vector* _Right)
    {
        if (_this != _Right)
        {
            uint rightFirst = (uint)*(int*)((nint)_Right + 4);
            int rightLast = 0;
            int count = 0;
            // A source with no storage counts as 0 elements.
            if (rightFirst != 0u)
            {
                rightLast = *(int*)((nint)_Right + 8);
                count = (rightLast - (int)rightFirst) / 28;
            }

            if (count == 0)
            {
                ClearStringVector(_this);
                return _this;
            }

            uint first = (uint)*(int*)((nint)_this + 4);
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = (*(int*)((nint)_this + 8) - (int)first) / 28;
            }

            // Source not longer than this vector: each string is assigned in place, then the tail
            // from the new end to the old last is destroyed. For example, size 5 with a source of
            // 3 assigns 3 strings and destroys 2.
            if ((uint)count <= (uint)size)
            {
                std.basic_string* newLast = CopyStrings((std.basic_string*)rightFirst, (std.basic_string*)rightLast, (std.basic_string*)first);
                std.basic_string* last = (std.basic_string*)*(int*)((nint)_this + 8);
                std.basic_string* ptr = newLast;
                if (newLast != last)
                {
                    do
                    {
                        DestroyString(ptr);
                        ptr = (std.basic_string*)((nint)ptr + 28);
                    }
                    while (ptr != last);
                }

                // last becomes first + source count × 28. The source size is recomputed from its
                // pointers here and gives the same count.
                uint rightStart = (uint)*(int*)((nint)_Right + 4);
                int rightSize;
                if (rightStart == 0u)
                {
                    rightSize = 0;
                }
                else
                {
                    rightSize = (*(int*)((nint)_Right + 8) - (int)rightStart) / 28;
                }

                *(int*)((nint)_this + 8) = rightSize * 28 + *(int*)((nint)_this + 4);
            }
            else
            {
                int capacity;
                if (first == 0u)
                {
                    capacity = 0;
                }
                else
                {
                    capacity = (*(int*)((nint)_this + 12) - (int)first) / 28;
                }

                // Longer source that still fits in capacity. For example, size 2, capacity 4 and a
                // source of 3 assigns 2 strings in place and copy-constructs 1 after the old last,
                // so last ends 84 bytes past first.
                if ((uint)count <= (uint)capacity)
                {
                    // StringVectorSize(_this) is still the old size, so middle divides the source
                    // into the part assigned in place and the part built fresh.
                    std.basic_string* middle = (std.basic_string*)(StringVectorSize(_this) * 28u + rightFirst);
                    CopyStrings((std.basic_string*)rightFirst, middle, (std.basic_string*)first);
                    *(int*)((nint)_this + 8) = (int)StringVectorUninitializedCopy(_this, middle, (std.basic_string*)*(int*)((nint)_Right + 8), (std.basic_string*)*(int*)((nint)_this + 8));
                }
                else
                {
                    // Not enough capacity: every string is destroyed and the block freed, then
                    // StringVectorBuy zeroes the pointers and allocates exactly the source's size,
                    // leaving no spare capacity.
                    if (first != 0u)
                    {
                        std.basic_string* last = (std.basic_string*)*(int*)((nint)_this + 8);
                        std.basic_string* ptr = (std.basic_string*)first;
                        if (ptr != last)
                        {
                            do
                            {
                                DestroyString(ptr);
                                ptr = (std.basic_string*)((nint)ptr + 28);
                            }
                            while (ptr != last);
                        }

                        delete((void*)*(int*)((nint)_this + 4));
                    }

                    // StringVectorBuy returns false only for capacity 0, which cannot happen here
                    // because the empty-source case already returned.
                    if (StringVectorBuy(_this, StringVectorSize(_Right)))
                    {
                        *(int*)((nint)_this + 8) = (int)StringVectorUninitializedCopy(_this, (std.basic_string*)*(int*)((nint)_Right + 4), (std.basic_string*)*(int*)((nint)_Right + 8), (std.basic_string*)*(int*)((nint)_this + 4));
                    }
                }
            }
        }

        return _this;
    }

    /// <summary>
    /// Double-vector assignment with the same four paths as AssignStringVector. Copies use
    /// memmove_s, and the shrinking path destroys nothing because doubles need no destruction.
    /// </summary>
    internal unsafe static std.double_vector* AssignDoubleVector(std.double_vector* _this, std.double_vector* _Right)
    {
        if (_this != _Right)
        {
            uint rightFirst = (uint)*(int*)((nint)_Right + 4);
            int rightLast = 0;
            int count = 0;
            if (rightFirst != 0u)
            {
                rightLast = *(int*)((nint)_Right + 8);
                count = rightLast - (int)rightFirst >> 3;
            }

            if (count == 0)
            {
                ClearDoubleVector(_this);
                return _this;
            }

            uint first = (uint)*(int*)((nint)_this + 4);
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = *(int*)((nint)_this + 8) - (int)first >> 3;
            }

            if ((uint)count <= (uint)size)
            {
                CopyDoubles((double*)rightFirst, (double*)rightLast, (double*)first);
                uint rightStart = (uint)*(int*)((nint)_Right + 4);
                int rightSize;
                if (rightStart == 0u)
                {
                    rightSize = 0;
                }
                else
                {
                    rightSize = *(int*)((nint)_Right + 8) - (int)rightStart >> 3;
                }

                *(int*)((nint)_this + 8) = rightSize * 8 + *(int*)((nint)_this + 4);
            }
            else
            {
                int capacity;
                if (first == 0u)
                {
                    capacity = 0;
                }
                else
                {
                    capacity = *(int*)((nint)_this + 12) - (int)first >> 3;
                }

                if ((uint)count <= (uint)capacity)
                {
                    // middle marks how many source doubles go over existing elements: this
                    // vector's size × 8 bytes past the source start.
                    double* middle = (double*)(DoubleVectorSize(_this) * 8u + rightFirst);
                    CopyDoubles((double*)rightFirst, middle, (double*)first);
                    *(int*)((nint)_this + 8) = (int)DoubleVectorUCopy(_this, middle, (double*)*(int*)((nint)_Right + 8), (double*)*(int*)((nint)_this + 8));
                }
                else
                {
                    // The block is freed without per-element destruction before DoubleVectorBuy
                    // reallocates.
                    if (first != 0u)
                    {
                        delete((void*)first);
                    }

                    if (DoubleVectorBuy(_this, DoubleVectorSize(_Right)))
                    {
                        *(int*)((nint)_this + 8) = (int)DoubleVectorUCopy(_this, (double*)*(int*)((nint)_Right + 4), (double*)*(int*)((nint)_Right + 8), (double*)*(int*)((nint)_this + 4));
                    }
                }
            }
        }

        return _this;
    }

    /// <summary>
    /// Int64 assignment, with the same structure as the double version.
    /// </summary>
    internal unsafe static std.int64_vector* AssignInt64Vector(std.int64_vector* _this, std.int64_vector* _Right)
    {
        if (_this != _Right)
        {
            uint rightFirst = (uint)*(int*)((nint)_Right + 4);
            int rightLast = 0;
            int count = 0;
            if (rightFirst != 0u)
            {
                rightLast = *(int*)((nint)_Right + 8);
                count = rightLast - (int)rightFirst >> 3;
            }

            if (count == 0)
            {
                ClearInt64Vector(_this);
                return _this;
            }

            uint first = (uint)*(int*)((nint)_this + 4);
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = *(int*)((nint)_this + 8) - (int)first >> 3;
            }

            if ((uint)count <= (uint)size)
            {
                CopyInt64s((long*)rightFirst, (long*)rightLast, (long*)first);
                uint rightStart = (uint)*(int*)((nint)_Right + 4);
                int rightSize;
                if (rightStart == 0u)
                {
                    rightSize = 0;
                }
                else
                {
                    rightSize = *(int*)((nint)_Right + 8) - (int)rightStart >> 3;
                }

                *(int*)((nint)_this + 8) = rightSize * 8 + *(int*)((nint)_this + 4);
            }
            else
            {
                int capacity;
                if (first == 0u)
                {
                    capacity = 0;
                }
                else
                {
                    capacity = *(int*)((nint)_this + 12) - (int)first >> 3;
                }

                if ((uint)count <= (uint)capacity)
                {
                    long* middle = (long*)(Int64VectorSize(_this) * 8u + rightFirst);
                    CopyInt64s((long*)rightFirst, middle, (long*)first);
                    *(int*)((nint)_this + 8) = (int)Int64VectorUCopy(_this, middle, (long*)*(int*)((nint)_Right + 8), (long*)*(int*)((nint)_this + 8));
                }
                else
                {
                    if (first != 0u)
                    {
                        delete((void*)first);
                    }

                    if (Int64VectorBuy(_this, Int64VectorSize(_Right)))
                    {
                        *(int*)((nint)_this + 8) = (int)Int64VectorUCopy(_this, (long*)*(int*)((nint)_Right + 4), (long*)*(int*)((nint)_Right + 8), (long*)*(int*)((nint)_this + 4));
                    }
                }
            }
        }

        return _this;
    }

    /// <summary>
    /// Rect assignment with the 32-byte stride. CopyRects assigns over existing rectangles, and
    /// RectVectorUninitializedCopy fills the new slots.
    /// </summary>
    internal unsafe static std.rect_vector* AssignRectVector(std.rect_vector* _this, std.rect_vector* _Right)
    {
        if (_this != _Right)
        {
            uint rightFirst = (uint)*(int*)((nint)_Right + 4);
            int rightLast = 0;
            int count = 0;
            if (rightFirst != 0u)
            {
                rightLast = *(int*)((nint)_Right + 8);
                count = rightLast - (int)rightFirst >> 5;
            }

            if (count == 0)
            {
                ClearRectVector(_this);
                return _this;
            }

            uint first = (uint)*(int*)((nint)_this + 4);
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = *(int*)((nint)_this + 8) - (int)first >> 5;
            }

            if ((uint)count <= (uint)size)
            {
                CopyRects((DRECT*)rightFirst, (DRECT*)rightLast, (DRECT*)first);
                uint rightStart = (uint)*(int*)((nint)_Right + 4);
                int rightSize;
                if (rightStart == 0u)
                {
                    rightSize = 0;
                }
                else
                {
                    rightSize = *(int*)((nint)_Right + 8) - (int)rightStart >> 5;
                }

                *(int*)((nint)_this + 8) = rightSize * 32 + *(int*)((nint)_this + 4);
            }
            else
            {
                int capacity;
                if (first == 0u)
                {
                    capacity = 0;
                }
                else
                {
                    capacity = *(int*)((nint)_this + 12) - (int)first >> 5;
                }

                if ((uint)count <= (uint)capacity)
                {
                    DRECT* middle = (DRECT*)(RectVectorSize(_this) * 32u + rightFirst);
                    CopyRects((DRECT*)rightFirst, middle, (DRECT*)first);
                    *(int*)((nint)_this + 8) = (int)RectVectorUninitializedCopy(_this, middle, (DRECT*)*(int*)((nint)_Right + 8), (DRECT*)*(int*)((nint)_this + 8));
                }
                else
                {
                    if (first != 0u)
                    {
                        delete((void*)first);
                    }

                    if (RectVectorBuy(_this, RectVectorSize(_Right)))
                    {
                        *(int*)((nint)_this + 8) = (int)RectVectorUninitializedCopy(_this, (DRECT*)*(int*)((nint)_Right + 4), (DRECT*)*(int*)((nint)_Right + 8), (DRECT*)*(int*)((nint)_this + 4));
                    }
                }
            }
        }

        return _this;
    }

    /// <summary>
    /// Empty because DRECT values need no destruction.
    /// </summary>
    internal unsafe static void DestroyRect(std.rect_allocator* _this, DRECT* _Ptr)
    {
    }

    /// <summary>
    /// Copy-constructs a data set into raw storage, with the same null-slot and failure handling as
    /// PlaceString.
    /// </summary>
    internal unsafe static void PlaceDataSet(std.data_set_allocator* _this, DataCLIWrapper.PointDataSet* _Ptr, DataCLIWrapper.PointDataSet* _Val)
    {
        void* where = (void*)_Ptr;
        DataCLIWrapper.PointDataSet* ptr = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructDataSet(_Ptr, _Val);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, where);
            }
        }
    }

    /// <summary>
    /// Destroys the data set in place without freeing its storage.
    /// </summary>
    internal unsafe static void DestroyDataSet(std.data_set_allocator* _this, DataCLIWrapper.PointDataSet* _Ptr)
    {
        DestroyPointDataSet(_Ptr);
    }

    /// <summary>
    /// Empty because Error values need no destruction.
    /// </summary>
    internal unsafe static void DestroyError(std.error_allocator* _this, DataCLIWrapper.Error* _Ptr)
    {
    }

    /// <summary>
    /// Reads the extractor pointer stored at offset 12. If it is non-null, runs DestroyExtractor on
    /// it and then frees its memory; a null pointer does nothing.
    /// </summary>
    internal unsafe static void DisposeExtractor(boost.detail.sf* _this)
    {
        KmlCLIWrapper.ManagedKMLDataExtractor* ptr = (KmlCLIWrapper.ManagedKMLDataExtractor*)*(int*)((nint)_this + 12);
        if (ptr != null)
        {
            DestroyExtractor(ptr);
            delete((void*)ptr);
        }
    }

    /// <summary>
    /// Returns null whatever type is asked for.
    /// </summary>
    internal unsafe static void* GetDeleter(boost.detail.sf* _this, type_info* _Target_type)
    {
        return null;
    }

    /// <summary>
    /// Destroys and frees an extractor given directly by pointer; null is ignored.
    /// </summary>
    internal unsafe static void DeleteExtractor(KmlCLIWrapper.ManagedKMLDataExtractor* x)
    {
        if (x != null)
        {
            DestroyExtractor(x);
            delete((void*)x);
        }
    }

    /// <summary>
    /// Returns the element pointer from word 4 of the iterator.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* DataSetIteratorPtr(std.data_set_vector_iterator* _It)
    {
        return (DataCLIWrapper.PointDataSet*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std.basic_string* UncheckedStringPtr(std.basic_string** _It, std._Unchanged_checked_iterator_base_type_tag param1)
    {
        return (std.basic_string*)*(int*)_It;
    }

    /// <summary>
    /// Forward-iterator overload: assigns one string at a time, advancing source and destination
    /// together, and returns the advanced _Dest. With 3 strings that is 84 bytes past the start.
    /// </summary>
    internal unsafe static std.basic_string* CopyStrings(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Dest, std.forward_iterator_tag param3, std._Nonscalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        if (_First != _Last)
        {
            do
            {
                AssignString(_Dest, _First);
                _Dest = (std.basic_string*)((nint)_Dest + 28);
                _First = (std.basic_string*)((nint)_First + 28);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal unsafe static double* UncheckedDoublePtr(double** _It, std._Unchanged_checked_iterator_base_type_tag param1)
    {
        return (double*)*(int*)_It;
    }

    internal unsafe static void FillDoubles(double* _First, uint _Count, double* _Val)
    {
        double* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (double*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    internal unsafe static long* UncheckedInt64Ptr(long** _It, std._Unchanged_checked_iterator_base_type_tag param1)
    {
        return (long*)*(int*)_It;
    }

    internal unsafe static void FillInt64s(long* _First, uint _Count, long* _Val)
    {
        long* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (long*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    internal unsafe static DRECT* UncheckedRectPtr(DRECT** _It, std._Unchanged_checked_iterator_base_type_tag param1)
    {
        return (DRECT*)*(int*)_It;
    }

    internal unsafe static DataCLIWrapper.PointDataSet* UncheckedDataSetPtr(DataCLIWrapper.PointDataSet** _It, std._Unchanged_checked_iterator_base_type_tag param1)
    {
        return (DataCLIWrapper.PointDataSet*)*(int*)_It;
    }

    /// <summary>
    /// Forward-iterator overload of the data-set copy, returning _Dest advanced by count × 248.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* CopyDataSets(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Dest, std.forward_iterator_tag param3, std._Nonscalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        if (_First != _Last)
        {
            do
            {
                AssignDataSet(_Dest, _First);
                _Dest = (DataCLIWrapper.PointDataSet*)((nint)_Dest + 248);
                _First = (DataCLIWrapper.PointDataSet*)((nint)_First + 248);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    /// <summary>
    /// Forward-iterator swap move: steps _Last and _Dest back one element each, swaps them, and
    /// repeats until _Last reaches _First. The returned _Dest is the first destination slot.
    /// </summary>
    internal unsafe static std.basic_string* CopyStringsBackward(std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Dest, std.forward_iterator_tag param3, std._Swap_move_tag param4, std._Range_checked_iterator_tag param5)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (std.basic_string*)((nint)_Last - 28);
                _Dest = (std.basic_string*)((nint)_Dest - 28);
                SwapString(_Dest, _Last);
            }
            while (_Last != _First);
        }

        return _Dest;
    }

    /// <summary>
    /// memmove_s move into raw storage; moving doubles is the same as copying them.
    /// </summary>
    internal unsafe static double* UninitializedMoveDoubles(double* _First, double* _Last, double* _Dest, std.double_allocator* _Al, std._Undefined_move_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    /// <summary>
    /// Scalar-tagged backward copy: one memmove_s into _Dest − count × 8.
    /// </summary>
    internal unsafe static double* CopyDoublesBackward(double* _First, double* _Last, double* _Dest, std.random_access_iterator_tag param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        double* result;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        result = (double*)((nint)_Dest - size);
        if (count > 0)
        {
            memmove_s((void*)result, (uint)size, (void*)_First, (uint)size);
        }

        return result;
    }

    internal unsafe static long* UninitializedMoveInt64s(long* _First, long* _Last, long* _Dest, std.int64_allocator* _Al, std._Undefined_move_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    internal unsafe static long* CopyInt64sBackward(long* _First, long* _Last, long* _Dest, std.random_access_iterator_tag param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        long* result;
        int count = (int)((nint)_Last - (nint)_First >> 3);
        size = count * 8;
        result = (long*)((nint)_Dest - size);
        if (count > 0)
        {
            memmove_s((void*)result, (uint)size, (void*)_First, (uint)size);
        }

        return result;
    }

    /// <summary>
    /// Nonscalar-tagged backward data-set copy by assignment, returning the first destination slot.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* CopyDataSetsBackward(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Dest, std.random_access_iterator_tag param3, std._Nonscalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        DataCLIWrapper.PointDataSet* ptr;
        int offset;
        DataCLIWrapper.PointDataSet* destination = (DataCLIWrapper.PointDataSet*)((nint)_Dest - ((nint)_Last - (nint)_First) / 248 * 248);
        ptr = _Last;
        if (_First != _Last)
        {
            offset = (int)((nint)_Dest - (nint)_Last);
            do
            {
                ptr = (DataCLIWrapper.PointDataSet*)((nint)ptr - 248);
                AssignDataSet((DataCLIWrapper.PointDataSet*)(offset + (nint)ptr), ptr);
            }
            while (ptr != _First);
        }

        return destination;
    }

    internal unsafe static double* DoubleIteratorPtr(std.double_vector_const_iterator* _It)
    {
        return (double*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std._Scalar_ptr_iterator_tag PtrCategory(std.double_vector_const_iterator* param0, double** param1)
    {
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static double* UninitializedCopyDoubles(double* _First, double* _Last, double* _Dest, std.double_allocator* param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    internal unsafe static long* Int64IteratorPtr(std.int64_vector_const_iterator* _It)
    {
        return (long*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std._Scalar_ptr_iterator_tag PtrCategory(std.int64_vector_const_iterator* param0, long** param1)
    {
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static long* UninitializedCopyInt64s(long* _First, long* _Last, long* _Dest, std.int64_allocator* param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    internal unsafe static DRECT* RectIteratorPtr(std.rect_vector_const_iterator* _It)
    {
        return (DRECT*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag PtrCategory(std.rect_vector_const_iterator* param0, DRECT** param1)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copies the doubles into raw slots at _Ptr and returns the new end, which AssignDoubleVector
    /// stores as last.
    /// </summary>
    internal unsafe static double* DoubleVectorUCopy(std.double_vector* _this, double* _First, double* _Last, double* _Ptr)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Ptr;
        if (count > 0u)
        {
            memmove_s((void*)_Ptr, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    /// <summary>
    /// Int64 version, which AssignInt64Vector uses the same way.
    /// </summary>
    internal unsafe static long* Int64VectorUCopy(std.int64_vector* _this, long* _First, long* _Last, long* _Ptr)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Ptr;
        if (count > 0u)
        {
            memmove_s((void*)_Ptr, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    internal unsafe static void DestroyRect(DRECT* _Ptr)
    {
    }

    /// <summary>
    /// Overload without the allocator, with the same steps as the other PlaceDataSet.
    /// </summary>
    internal unsafe static void PlaceDataSet(DataCLIWrapper.PointDataSet* _Ptr, DataCLIWrapper.PointDataSet* _Val)
    {
        void* where = (void*)_Ptr;
        DataCLIWrapper.PointDataSet* ptr = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructDataSet(_Ptr, _Val);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, where);
            }
        }
    }

    internal unsafe static void DestroyDataSet(DataCLIWrapper.PointDataSet* _Ptr)
    {
        DestroyPointDataSet(_Ptr);
    }

    internal unsafe static void DestroyError(DataCLIWrapper.Error* _Ptr)
    {
    }

    /// <summary>
    /// Runs DestroyExtractor and frees the object when bit 0 of _Flags is set; returns _this.
    /// </summary>
    internal unsafe static void* DeleteExtractorObject(KmlCLIWrapper.ManagedKMLDataExtractor* _this, uint _Flags)
    {
        DestroyExtractor(_this);
        if ((_Flags & 1u) != 0)
        {
            delete((void*)_this);
        }

        return (void*)_this;
    }

    /// <summary>
    /// Same flag rule, applied to a PointDataSet.
    /// </summary>
    internal unsafe static void* DeleteDataSet(DataCLIWrapper.PointDataSet* _this, uint _Flags)
    {
        DestroyPointDataSet(_this);
        if ((_Flags & 1u) != 0)
        {
            delete((void*)_this);
        }

        return (void*)_this;
    }

    internal unsafe static DataCLIWrapper.PointDataSet* DataSetIteratorPtr(std.data_set_vector_iterator* _It, std._Different_checked_iterator_base_type_tag param1)
    {
        return (DataCLIWrapper.PointDataSet*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* param0, double** param1)
    {
        return param0;
    }

    internal unsafe static void FillDoubles(double* _First, uint _Count, double* _Val, std.random_access_iterator_tag param3, std._Range_checked_iterator_tag param4)
    {
        double* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (double*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    internal unsafe static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* param0, long** param1)
    {
        return param0;
    }

    internal unsafe static void FillInt64s(long* _First, uint _Count, long* _Val, std.random_access_iterator_tag param3, std._Range_checked_iterator_tag param4)
    {
        long* ptr;
        uint count = _Count;
        ptr = _First;
        if (0u < _Count)
        {
            do
            {
                *ptr = *_Val;
                count--;
                ptr = (long*)((nint)ptr + 8);
            }
            while (count > 0u);
        }
    }

    /// <summary>
    /// Forwards to the native SwapString.
    /// </summary>
    internal unsafe static void SwapStrings(std.basic_string* _Left, std.basic_string* _Right)
    {
        SwapString(_Left, _Right);
    }

    /// <summary>
    /// memmove_s move for doubles, returning the end of the moved block.
    /// </summary>
    internal unsafe static double* UninitializedMoveDoubles(double* _First, double* _Last, double* _Dest, std.double_allocator* _Al)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    internal unsafe static long* UninitializedMoveInt64s(long* _First, long* _Last, long* _Dest, std.int64_allocator* _Al)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    /// <summary>
    /// Forward-iterator backward copy by assignment: both pointers step back 248 bytes before each
    /// AssignDataSet. Returns the first destination slot.
    /// </summary>
    internal unsafe static DataCLIWrapper.PointDataSet* CopyDataSetsBackward(DataCLIWrapper.PointDataSet* _First, DataCLIWrapper.PointDataSet* _Last, DataCLIWrapper.PointDataSet* _Dest, std.forward_iterator_tag param3, std._Nonscalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (DataCLIWrapper.PointDataSet*)((nint)_Last - 248);
                _Dest = (DataCLIWrapper.PointDataSet*)((nint)_Dest - 248);
                AssignDataSet(_Dest, _Last);
            }
            while (_Last != _First);
        }

        return _Dest;
    }

    internal unsafe static double* DoubleIteratorPtr(std.double_vector_const_iterator* _It, std._Different_checked_iterator_base_type_tag param1)
    {
        return (double*)*(int*)((nint)_It + 4);
    }

    internal unsafe static long* Int64IteratorPtr(std.int64_vector_const_iterator* _It, std._Different_checked_iterator_base_type_tag param1)
    {
        return (long*)*(int*)((nint)_It + 4);
    }

    internal unsafe static DRECT* RectIteratorPtr(std.rect_vector_const_iterator* _It, std._Different_checked_iterator_base_type_tag param1)
    {
        return (DRECT*)*(int*)((nint)_It + 4);
    }

    /// <summary>
    /// Returns the element pointer held in word 4.
    /// </summary>
    internal unsafe static int* IntIteratorPtr(std.lr* _It)
    {
        return (int*)*(int*)((nint)_It + 4);
    }

    internal unsafe static std._Scalar_ptr_iterator_tag PtrCategory(std.lr* param0, int** param1)
    {
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Int copy with a 4-byte stride: the count is the byte span shifted right by 2, and the return
    /// is _Dest + count × 4.
    /// </summary>
    internal unsafe static int* CopyInts(int* _First, int* _Last, int* _Dest, std.int_allocator* param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        size = (int)count * 4;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (int*)end;
    }

    internal unsafe static double* DoubleIteratorRawPtr(std.double_vector_const_iterator* _this)
    {
        return (double*)*(int*)((nint)_this + 4);
    }

    internal unsafe static long* Int64IteratorRawPtr(std.int64_vector_const_iterator* _this)
    {
        return (long*)*(int*)((nint)_this + 4);
    }

    internal unsafe static DRECT* RectIteratorRawPtr(std.rect_vector_const_iterator* _this)
    {
        return (DRECT*)*(int*)((nint)_this + 4);
    }

    internal unsafe static DataCLIWrapper.PointDataSet* DataSetIteratorRawPtr(std.data_set_vector_iterator* _this)
    {
        return (DataCLIWrapper.PointDataSet*)*(int*)((nint)_this + 4);
    }

    /// <summary>
    /// Counts down _Count and advances _First directly instead of using copies; the caller's values
    /// are unaffected because both are passed by value.
    /// </summary>
    internal unsafe static void FillDoubles(double* _First, uint _Count, double* _Val, std._Range_checked_iterator_tag param3)
    {
        if (0u < _Count)
        {
            do
            {
                *_First = *_Val;
                _Count--;
                _First = (double*)((nint)_First + 8);
            }
            while (_Count > 0u);
        }
    }

    /// <summary>
    /// Int64 version of the same parameter-consuming fill.
    /// </summary>
    internal unsafe static void FillInt64s(long* _First, uint _Count, long* _Val, std._Range_checked_iterator_tag param3)
    {
        if (0u < _Count)
        {
            do
            {
                *_First = *_Val;
                _Count--;
                _First = (long*)((nint)_First + 8);
            }
            while (_Count > 0u);
        }
    }

    /// <summary>
    /// Same memmove_s copy as UninitializedCopyDoubles, under a different overload set.
    /// </summary>
    internal unsafe static double* CopyDoublesUnchecked(double* _First, double* _Last, double* _Dest, std.double_allocator* param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (double*)end;
    }

    /// <summary>
    /// Int64 version of the same copy.
    /// </summary>
    internal unsafe static long* CopyInt64sUnchecked(long* _First, long* _Last, long* _Dest, std.int64_allocator* param3, std._Scalar_ptr_iterator_tag param4, std._Range_checked_iterator_tag param5)
    {
        int size;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 3);
        size = (int)count * 8;
        nint end = size + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)size, (void*)_First, (uint)size);
        }

        return (long*)end;
    }

    internal unsafe static int* IntIteratorPtr(std.lr* _It, std._Different_checked_iterator_base_type_tag param1)
    {
        return (int*)*(int*)((nint)_It + 4);
    }

    /// <summary>
    /// Returns the element pointer held in word 4 of the int iterator.
    /// </summary>
    internal unsafe static int* IntIteratorRawPtr(std.lr* _this)
    {
        return (int*)*(int*)((nint)_this + 4);
    }
}
