/*
 * Runs the managed side of a mixed native and managed module: per-domain and per-process startup
 * and shutdown, a reference-counted monitor lock, exit-callback lists, and many small helpers that
 * read and write native C++ objects at fixed byte offsets. Initialize stores each stage's failure
 * message in a GCHandle slot through HandleAssign, increments allDomainsCount and runs
 * InitializeStages. If anything throws, it calls Cleanup and rethrows with HandleTarget's message.
 * DomainUnload and UninitializeDefaultDomain undo the work on the way out. Native strings,
 * vectors, tree maps, deque-like containers, optional locales and stream buffers are reached
 * through Part014Native entry points and through helpers that hard-code their 32-bit layouts, such
 * as 28-byte strings and 100-byte format items.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

unsafe internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the first DomainUnload through Interlocked.Exchange, so later unload
    /// notifications in the same domain do nothing; ResetDomainUnloadEntered puts it back to 0.
    /// FixedAddressValueType keeps each of these statics at one address for the life of the domain,
    /// so native code holding their addresses keeps pointing at live data.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainUnloadEntered;
    /// <summary>
    /// Progress of vtable setup; ResetVtablesInitState returns it to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static g.Progress.State vtablesInitState;
    /// <summary>
    /// ResetIsDefaultDomain sets this back to false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isDefaultDomain;
    /// <summary>
    /// Progress of native setup; ResetNativeInitState returns it to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static g.Progress.State nativeInitState;
    /// <summary>
    /// DomainUnload does its shutdown work only while this is nonzero; ResetInitialized sets it to
    /// 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;
    /// <summary>
    /// Progress of per-process setup; ResetPerProcessInitState returns it to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static g.Progress.State perProcessInitState;
    /// <summary>
    /// Progress of per-app-domain setup; ResetPerAppDomainInitState returns it to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static g.Progress.State perAppDomainInitState;
    /// <summary>
    /// Capacity of the app-domain exit list in entries. _initatexit_app_domain sets it to 32, which
    /// matches its 128-byte allocation at 4 bytes per entry.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Holds the value _encode_pointer returned for the start of the app-domain exit list, not the
    /// raw address of the block.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Set equal to the begin pointer when the list is created, which marks the list as empty.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw IntPtr of a GCHandle to the lock object, or null when none is stored; GetLockHandle
    /// rebuilds the GCHandle from it.
    /// </summary>
    [FixedAddressValueType]
    internal static void* lockHandle;
    /// <summary>
    /// Number of AddLockRef or InitializeLock calls not yet matched by RemoveLockRef or
    /// TerminateLock; when a decrement brings it to 0, the lock object is destroyed.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// CRT pointer-encoding entry points. The _initatexit functions store only encoded list
    /// pointers. The ReliabilityContract declares that these calls do not corrupt state, so they
    /// may run inside constrained execution regions.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* _encode_pointer(void* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* _decode_pointer(void* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* _encoded_null();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* _getFiberPtrId();

    /// <summary>
    /// Every DllImport against Part014Native sets SetLastError, so Marshal.GetLastWin32Error
    /// reflects the native error code left by the most recent such call.
    /// </summary>
    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _amsg_exit(int p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void __security_init_cookie();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void Sleep(uint p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ThrowModuleLoadException(string p0, Exception p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ThrowModuleLoadException(string p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ThrowModuleLoadError();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void RegisterModuleUninitializer(EventHandler p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _cexit();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void terminate();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// ThisCall entries pass p0 as the native object the function works on, in the register C++
    /// member functions use for the object pointer.
    /// </summary>
    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.filesystem.path* PathConstruct(boost.filesystem.path* p0, boost.filesystem.path* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void PathDestroy(boost.filesystem.path* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* StringConstruct(std.basic_string* p0, std.basic_string* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void StringDestroy(std.basic_string* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* StringCStr(std.basic_string* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.wstring* WStringConstruct(std.wstring* p0, std.wstring* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void WStringDestroy(std.wstring* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.ee* AllocatorConstruct(std.ee* p0, std.ee* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.eg* CopyInstance(std.eg* p0, std.eg* p1);

    /// <summary>
    /// Raw native allocation and release. The one-argument delete here differs from the
    /// two-argument delete defined further down, which frees nothing.
    /// </summary>
    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* @new(uint p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void delete(void* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int _purecall();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void FreeBlock(void* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.system.error_category* GenericCategory();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.system.error_category* SystemCategory();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.exception* ExceptionConstruct(std.exception* p0, std.exception* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ExceptionDestroy(std.exception* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* ExceptionWhat(std.exception* p0);

    /// <summary>
    /// MarshalAs U1 on a bool return reads a one-byte native bool instead of the default four-byte
    /// Win32 BOOL.
    /// </summary>
    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool NamesEqual(sbyte* p0, sbyte* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* CopyChars(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte ToCharType(int* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int ToIntType(sbyte* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool IntTypesEqual(int* p0, int* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int EndOfFile();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int NotEndOfFile(int* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.locale* LocaleCopy(std.locale* p0, std.locale* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void LocaleDestroy(std.locale* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint GetLocaleCodePage();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.filesystem.path* PathConstruct(boost.filesystem.path* p0, std.wstring* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.wstring* PathString(boost.filesystem.path* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* StringConstruct(std.basic_string* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* StringConstruct(std.basic_string* p0, sbyte* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* StringAssign(std.basic_string* p0, std.basic_string* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* StringAssign(std.basic_string* p0, sbyte* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* StringAppend(std.basic_string* p0, sbyte p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint StringLength(std.basic_string* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.wstring* WStringConstruct(std.wstring* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern char* WStringCStr(std.wstring* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void StreamBufDestroy(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StreamBufShowManyC(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StreamBufUflow(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StreamBufGetN(std.streambuf* p0, sbyte* p1, int p2);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StreamBufGetNSecure(std.streambuf* p0, sbyte* p1, uint p2, int p3);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StreamBufPutN(std.streambuf* p0, sbyte* p1, int p2);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.streambuf* StreamBufSetBuf(std.streambuf* p0, sbyte* p1, int p2);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StreamBufSync(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void StreamBufImbue(std.streambuf* p0, std.locale* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.ee* AllocatorConstruct(std.ee* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AllocatorDeallocate(std.ee* p0, sbyte* p1, uint p2);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StreamBufPutChar(std.streambuf* p0, sbyte p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* EBack(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* GPtr(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* PBase(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* PPtr(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* EGPtr(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void GBump(std.streambuf* p0, int p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void SetG(std.streambuf* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* EPPtr(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void PBump(std.streambuf* p0, int p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void SetP(std.streambuf* p0, sbyte* p1, sbyte* p2);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.streambuf* StreamBufConstruct(std.streambuf* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void WStringReserve(std.wstring* p0, uint p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void WStringPushBack(std.wstring* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern sbyte* AllocatorAllocate(std.ee* p0, uint p1, void* p2);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern Licensing.ProductManagerI* GetProductManager();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern Licensing.ProductClass ParseProductClass(std.basic_string* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* FeatureTypeToString(std.basic_string* p0, Licensing.FeatureType p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.basic_string* ProductClassToString(std.basic_string* p0, Licensing.ProductClass p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern Licensing.FeatureType ParseFeatureType(std.basic_string* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxDetectRethrow(void* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ReadExtent(boost.filesystem.path* p0, double* p1, double* p2, double* p3, double* p4);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _invalid_parameter_noinfo();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.filesystem.path* PathFromString(boost.filesystem.path* p0, std.basic_string* p1);

    /// <summary>
    /// StdCall matches the Win32 API convention used by the critical-section functions.
    /// </summary>
    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void LeaveCriticalSection(boost.detail.critical_section* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void EnterCriticalSection(boost.detail.critical_section* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int PathCompare(boost.filesystem.path* p0, boost.filesystem.path* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.lt* GetMainFrame(boost.lt* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.lu* GetSceneTree(boost.lu* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.lo* GetScene(boost.lo* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.lq* GetRaster(boost.lq* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.ll* GetLogWindow(boost.ll* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void TransformForward(double p0, double p1, double* p2, double* p3);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void TransformInverse(double p0, double p1, double* p2, double* p3);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* malloc(uint p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern Versioning.VersionI* GetVersion();

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void free(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* AllocateMemory(uint p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.exception* ExceptionConstruct(std.exception* p0, sbyte** p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.exception* ExceptionConstruct(std.exception* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern std.bad_cast* BadCastCopy(std.bad_cast* p0, std.bad_cast* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void BadCastDestroy(std.bad_cast* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern SceneInfo.GammaModelError CheckGammaModel(boost.filesystem.path* p0);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern boost.filesystem.path* ResolvePath(boost.filesystem.path* p0, boost.filesystem.path* p1);

    /// <summary>
    /// memmove_s takes the destination size before the source and count. The CopyRange methods pass
    /// the same byte count for both, so the destination is never reported as larger than the copy.
    /// </summary>
    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int memmove_s(void* p0, uint p1, void* p2, uint p3);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern WaitMessageDialogActivator* WaitMessageDialogActivatorConstruct(WaitMessageDialogActivator* p0, std.basic_string* p1);

    [DllImport("Part014Native", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void WaitMessageDialogActivatorDestroy(WaitMessageDialogActivator* p0);

    /// <summary>
    /// __native_dllmain_reason holds uint.MaxValue outside DllMain; any other value means a DllMain
    /// notification is being processed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        return (__native_dllmain_reason != uint.MaxValue);
    }

    /// <summary>
    /// Reason 1 is the Win32 process-attach notification.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessAttach()
    {
        return (__native_dllmain_reason == 1);
    }

    /// <summary>
    /// Reason 0 is the Win32 process-detach notification.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessDetach()
    {
        return (__native_dllmain_reason == 0);
    }

    /// <summary>
    /// __native_vcclrit_reason uses the same uint.MaxValue sentinel to mean it is not set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInVcclrit()
    {
        return (__native_vcclrit_reason != uint.MaxValue);
    }

    /// <summary>
    /// Managed code is allowed in three cases: outside DllMain, when the vcclrit reason is set, or
    /// when DllMain is handling a reason other than process attach or detach. Example: reason 2
    /// gives true, while reason 1 with the vcclrit reason unset gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        return (__native_dllmain_reason == uint.MaxValue
            || __native_vcclrit_reason != uint.MaxValue
            || (__native_dllmain_reason != 1
                && __native_dllmain_reason != 0));
    }

    /// <summary>
    /// Returns 0 whatever cookie is. The GC.KeepAlive call on a boxed constant leaves all module
    /// state as it was.
    /// </summary>
    internal static int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True if per-process setup exists and has not run. Also true if native setup exists, has not
    /// run, and the native startup state is still __uninitialized. A native runtime that is already
    /// starting or started does not trigger native setup here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return (HasPerProcess() && !initializedPerProcess
            || HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return aes;
    }

    /// <summary>
    /// Each Reset method only overwrites its own field; none of them undoes the work the field
    /// describes.
    /// </summary>
    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    internal static void ResetDomainUnloadEntered()
    {
        domainUnloadEntered = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        isDefaultDomain = false;
    }

    internal static void ResetPerProcessInitState()
    {
        perProcessInitState = g.Progress.State.NotStarted;
    }

    internal static void ResetNativeInitState()
    {
        nativeInitState = g.Progress.State.NotStarted;
    }

    internal static void ResetPerAppDomainInitState()
    {
        perAppDomainInitState = g.Progress.State.NotStarted;
    }

    internal static void ResetVtablesInitState()
    {
        vtablesInitState = g.Progress.State.NotStarted;
    }

    /// <summary>
    /// HandleAssign records the message before the call it describes. If InitializeDefaultDomain
    /// throws, Initialize's catch blocks report this text through HandleTarget.
    /// </summary>
    internal static void InitializeDefaultAppDomain(g.LanguageSupport* _this)
    {
        HandleAssign((k*)_this, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
        return;
    }

    /// <summary>
    /// Registers DomainUnload as the unload handler. Until this has run, unloading the domain does
    /// not trigger this module's shutdown.
    /// </summary>
    [DebuggerStepThrough]
    internal static void InitializeUninitializer(g.LanguageSupport* _this)
    {
        HandleAssign((k*)_this, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
        return;
    }

    /// <summary>
    /// Runs only the app-domain exit callbacks; process-level teardown is left to
    /// UninitializeProcess.
    /// </summary>
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
        return;
    }

    /// <summary>
    /// Order matters. Exit callbacks run first, and then the per-process flag is cleared. Only if
    /// this module started the native runtime does it call _cexit and return the native startup
    /// state to __uninitialized, so a later load can start it again. The cookie is ignored and the
    /// result is always 0.
    /// </summary>
    internal static int UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        initializedPerProcess = false;
        if (startedNativeRuntime)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            startedNativeRuntime = false;
        }
        initializedNative = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // The Exchange both tests and sets domainUnloadEntered, so when unload events race, only
        // the first one sees 0 and does the work.
        if (initialized != 0 && System.Threading.Interlocked.Exchange(ref domainUnloadEntered, 1) == 0)
        {
            // The domain count drops before the app-domain callbacks run, but process teardown
            // waits until after them. Only the caller that brings the count to 0 tears down the
            // process.
            bool lastThreadTransition = System.Threading.Interlocked.Decrement(ref allDomainsCount) == 0;
            _app_exit_callback();
            if (lastThreadTransition)
                UninitializeProcess();
        }
        return;
    }

    /// <summary>
    /// Undoes the allDomainsCount increment made by Initialize. If teardown itself throws, the new
    /// exception is joined to the original load failure through ThrowNestedModuleLoadException. The
    /// second catch handles thrown objects that are not Exception by passing null.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static void Cleanup(g.LanguageSupport* _this, Exception innerException)
    {
        try
        {
            bool lastThreadTransition = System.Threading.Interlocked.Decrement(ref allDomainsCount) == 0;
            UninitializeAppDomain();
            if (lastThreadTransition)
                UninitializeProcess();
        }
        catch (Exception exception)
        {
            ThrowNestedModuleLoadException(innerException, exception);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
        return;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static void Initialize(g.LanguageSupport* _this)
    {
        // Records whether allDomainsCount was incremented, so the catch blocks call Cleanup only
        // when there is an increment to undo.
        bool transitionEffectuated = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Default message. Each later stage's HandleAssign overwrites it, so a failure reports
            // the stage that was running.
            HandleAssign((k*)_this, "The C++ module failed to load.\n");
            // The empty try with the work in its finally makes the increment and the flag update
            // one step. Finally blocks of a prepared constrained region are not broken by a thread
            // abort, so the count and the flag cannot disagree.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref allDomainsCount);
                transitionEffectuated = true;
            }
            // InitializeStages may fail at any stage; the handle then holds that stage's message.
            InitializeStages(_this);
        }
        catch (Exception exception)
        {
            // Cleanup runs before the rethrow so the count and app-domain state are restored
            // first. ThrowModuleLoadException then wraps the original exception with the stage
            // message.
            if (transitionEffectuated)
                Cleanup(_this, exception);
            ThrowModuleLoadException(HandleTarget((k*)_this), exception);
        }
        catch
        {
            // Same path for thrown objects that are not Exception, passed on with no inner
            // exception.
            if (transitionEffectuated)
                Cleanup(_this, null);
            ThrowModuleLoadException(HandleTarget((k*)_this), null);
        }
        return;
    }

    /// <summary>
    /// The language-support object begins with a k slot, so constructing and destroying it only
    /// manages that slot's GCHandle.
    /// </summary>
    internal static g.LanguageSupport* LanguageSupportConstruct(g.LanguageSupport* _this)
    {
        HandleConstruct((k*)_this);
        return _this;
    }

    internal static void LanguageSupportDestroy(g.LanguageSupport* _this)
    {
        HandleDestroy((k*)_this);
        return;
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its handle value as a 32-bit int in the first
    /// word of _this. HandleAssign, HandleTarget and HandleDestroy all rebuild the GCHandle from
    /// that word, so this must run before any of them.
    /// </summary>
    [DebuggerStepThrough]
    internal static k* HandleConstruct(k* _this)
    {
        IntPtr pin = (IntPtr)GCHandle.Alloc(null);
        *((int*)_this) = pin.ToInt32();
        return _this;
    }

    /// <summary>
    /// Frees the handle and sets the word to 0, so the slot no longer refers to any handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static void HandleDestroy(k* _this)
    {
        GCHandle pin = (GCHandle)(new IntPtr(*((int*)_this)));
        pin.Free();
        *((int*)_this) = 0;
        return;
    }

    /// <summary>
    /// Replaces the handle's target, so only the most recent message is kept. Returns _this so
    /// calls can be chained.
    /// </summary>
    [DebuggerStepThrough]
    internal static k* HandleAssign(k* _this, string t)
    {
        GCHandle pin = (GCHandle)(new IntPtr(*((int*)_this)));
        pin.Target = t;
        return _this;
    }

    /// <summary>
    /// Casts the target to string; the result is null if no message has been assigned yet.
    /// </summary>
    internal static string HandleTarget(k* _this)
    {
        GCHandle pin = (GCHandle)(new IntPtr(*((int*)_this)));
        return (string)pin.Target;
    }

    /// <summary>
    /// Boxes the GCHandle rebuilt from lockHandle, or returns null when no handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal static ValueType GetLockHandle()
    {
        if (lockHandle != null)
            return (ValueType)GCHandle.FromIntPtr((IntPtr)lockHandle);
        else
            return null;
    }

    /// <summary>
    /// Clears lockHandle before storing, so StoreLockObject starts from an empty slot.
    /// </summary>
    [DebuggerStepThrough]
    internal static void SetLockObject(object value)
    {
        lockHandle = null;
        StoreLockObject(value);
        return;
    }

    /// <summary>
    /// The lock counts as initialized whenever GetLockObject returns an object.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        return (GetLockObject() != null);
    }

    /// <summary>
    /// On the first reference this creates the monitor object and resets the count to 0 before
    /// incrementing, so that call leaves lockRefCount at 1. Later calls only increment.
    /// </summary>
    [DebuggerStepThrough]
    internal static void AddLockRef()
    {
        if (!IsLockInitialized())
        {
            object mutex = new object();
            lockHandle = null;
            StoreLockObject(mutex);
            lockRefCount = 0;
        }
        lockRefCount++;
        return;
    }

    /// <summary>
    /// Destroys the lock object when this decrement brings the count to exactly 0.
    /// </summary>
    [DebuggerStepThrough]
    internal static void RemoveLockRef()
    {
        lockRefCount--;
        if (lockRefCount == 0)
            DestroyLockObject();
        return;
    }

    /// <summary>
    /// Blocks on the object from GetLockObject, so the lock must already exist; Monitor.Enter
    /// throws ArgumentNullException for null.
    /// </summary>
    [DebuggerStepThrough]
    internal static void AcquireLock()
    {
        System.Threading.Monitor.Enter(GetLockObject());
        return;
    }

    [DebuggerStepThrough]
    internal static void ReleaseLock()
    {
        System.Threading.Monitor.Exit(GetLockObject());
        return;
    }

    /// <summary>
    /// Unlike AcquireLock, this returns false without entering when no lock object exists, and
    /// returns true once the monitor has been entered.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryAcquireLock()
    {
        bool lockTaken = false;
        if (IsLockInitialized())
        {
            System.Threading.Monitor.Enter(GetLockObject());
            lockTaken = true;
        }
        return lockTaken;
    }

    /// <summary>
    /// Exits only when the lock exists. The calling thread must hold the monitor, because
    /// Monitor.Exit throws SynchronizationLockException otherwise.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryReleaseLock()
    {
        bool lockReleased = false;
        if (IsLockInitialized())
        {
            System.Threading.Monitor.Exit(GetLockObject());
            lockReleased = true;
        }
        return lockReleased;
    }

    /// <summary>
    /// Adds a reference, creating the object if needed, and reports whether the object now exists.
    /// The _initatexit functions build their exit lists only when this returns true.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockRef();
        return IsLockInitialized();
    }

    /// <summary>
    /// Same decrement-and-destroy rule as RemoveLockRef.
    /// </summary>
    [DebuggerStepThrough]
    internal static void TerminateLock()
    {
        lockRefCount--;
        if (lockRefCount == 0)
            DestroyLockObject();
        return;
    }

    /// <summary>
    /// Builds the per-process exit list. 128 bytes of unmanaged memory hold 32 entries of 4-byte
    /// function pointers. The list starts empty, with end equal to begin, and both pointers are
    /// stored in encoded form. Returns 1 on success. Returns 0 when the lock could not be set up,
    /// and then the list pointers are left as they were.
    /// </summary>
    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        const bool KeepThreadSafety = true;
        int result = 0;
        IntPtr exitList;

        // KeepThreadSafety is true, so this branch runs exactly when InitializeLock reports that
        // the lock exists.
        if (InitializeLock() == KeepThreadSafety)
        {
            exitList = Marshal.AllocHGlobal(128);

            __onexitbegin = (delegate*<void>*)_encode_pointer((void*)exitList);
            __onexitend = __onexitbegin;
            __exit_list_size = 32U;
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// Builds the app-domain list with the same layout as _initatexit_m. Unlike that method, it
    /// returns 1 even when the lock is missing and no list was created.
    /// </summary>
    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        const bool KeepThreadSafety = true;
        IntPtr exitList;

        if (InitializeLock() == KeepThreadSafety)
        {
            exitList = Marshal.AllocHGlobal(128);

            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer((void*)exitList);
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32U;
        }

        return 1;
    }

    /// <summary>
    /// g.ThisModule is used only for its Module, which names the module whose metadata tokens
    /// ResolveMethodPointer resolves.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(g.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value passed in as a metadata method token, resolves it in this module
    /// and returns the method's native entry point from GetFunctionPointer. A token that does not
    /// belong to this module makes ResolveMethodHandle throw.
    /// </summary>
    [DebuggerStepThrough]
    internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle mod = GetThisModuleHandle();
        RuntimeMethodHandle method = mod.ResolveMethodHandle((int)methodToken);
        System.IntPtr intptr = method.GetFunctionPointer();
        void* nativeFunctionPointer = ((void*)intptr);
        return (delegate*<void*>) nativeFunctionPointer;
    }

    /// <summary>
    /// The message string sits at byte offset 12 of the error object. StringCStr returns that
    /// string's native character buffer, which is valid only while the error object lives.
    /// </summary>
    internal static sbyte* LogicErrorWhat(std.logic_error* _this)
    {
        return StringCStr((std.basic_string*)((byte*)_this + 12));
    }

    /// <summary>
    /// Same offset-12 layout as LogicErrorWhat.
    /// </summary>
    internal static sbyte* RuntimeErrorWhat(std.runtime_error* _this)
    {
        return StringCStr((std.basic_string*)((byte*)_this + 12));
    }

    /// <summary>
    /// bad_weak_ptr is torn down as its std.exception base.
    /// </summary>
    internal static void Destroy(boost.bad_weak_ptr* _this)
    {
        ExceptionDestroy((std.exception*)_this);
    }

    /// <summary>
    /// posixCategory and errnoCategory both refer to the generic category; only nativeCategory uses
    /// the system category. The numbered 2 and 3 variants repeat this pattern for their own fields.
    /// </summary>
    internal static void InitPosixCategory()
    {
        posixCategory = GenericCategory();
        return;
    }

    internal static void InitErrnoCategory()
    {
        errnoCategory = GenericCategory();
        return;
    }

    internal static void InitNativeCategory()
    {
        nativeCategory = SystemCategory();
        return;
    }

    /// <summary>
    /// A path iterator begins with a path, and that path is the only part destroyed.
    /// </summary>
    internal static void Destroy(boost.filesystem.path.iterator* _this)
    {
        PathDestroy((boost.filesystem.path*)_this);
    }

    /// <summary>
    /// Zeroing the first word leaves the holder with no error-info container, so Get returns null
    /// until something stores one.
    /// </summary>
    internal static boost.exception_detail.cx* Construct(boost.exception_detail.cx* _this)
    {
        *((int*)_this) = 0;
        return _this;
    }

    internal static boost.exception_detail.error_info_container* Get(boost.exception_detail.cx* _this)
    {
        return *((boost.exception_detail.error_info_container**)_this);
    }

    /// <summary>
    /// Copies nothing and returns _this unchanged. The same holds for every other CopyAssign whose
    /// body is only a return.
    /// </summary>
    [SpecialName]
    internal static std.en* CopyAssign(std.en* _this, std.en* b)
    {
        return _this;
    }

    /// <summary>
    /// Placement form: allocates nothing and returns _Where as the object's address.
    /// </summary>
    internal static void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Matching placement delete that frees nothing, so the construct-element failure paths that
    /// call it leave the storage as it was.
    /// </summary>
    internal static void delete(void* _this, void* b)
    {
    }

    /// <summary>
    /// Clearing the first word leaves the iterator base attached to no container.
    /// </summary>
    internal static std._Iterator_base* Construct(std._Iterator_base* _this)
    {
        ((int*)_this)[0] = 0;
        return _this;
    }

    /// <summary>
    /// Exchanges only the count pointers. No reference count changes, so ownership moves whole
    /// between the two objects.
    /// </summary>
    internal static void Swap(boost.detail.shared_count* _this, boost.detail.shared_count* r)
    {
        boost.detail.sp_counted_base* t = ((boost.detail.sp_counted_base**)r)[0];
        ((boost.detail.sp_counted_base**)r)[0] = ((boost.detail.sp_counted_base**)_this)[0];
        ((boost.detail.sp_counted_base**)_this)[0] = t;
    }

    internal static void InitPosixCategory2()
    {
        posixCategory2 = GenericCategory();
        return;
    }

    internal static void InitErrnoCategory2()
    {
        errnoCategory2 = GenericCategory();
        return;
    }

    internal static void InitNativeCategory2()
    {
        nativeCategory2 = SystemCategory();
        return;
    }

    /// <summary>
    /// Strict ordering through PathCompare: true only when lhs sorts before rhs, and equal paths
    /// give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLess(boost.filesystem.path* lhs, boost.filesystem.path* rhs)
    {
        return (PathCompare(lhs, rhs) < 0);
    }

    /// <summary>
    /// Returns false whatever _this holds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ToBoolean(boost.foreach_detail_.auto_any_base* _this)
    {
        return false;
    }

    /// <summary>
    /// Writes false through b and returns false, so one expression can reset a flag and yield
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SetFalse(bool* b)
    {
        *b = false;
        return false;
    }

    /// <summary>
    /// Accepts values up to 1114111 (0x10FFFF, the highest Unicode code point) and rejects the
    /// surrogate block 55296 to 57343. The unsigned subtraction tests the surrogate block in one
    /// comparison. For v = 55296 it gives 0, which is not above 2047, so the result is false. For v
    /// = 65 it wraps to a huge value, so true. For v = 57344 it gives 2048, so true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsValidCodePoint(uint v)
    {
    if (v <= 1114111U)
    {
    return (v - 55296U > 2047U);
    }
    else
    {
    return false;
    };
    }

    /// <summary>
    /// The boost.io format errors are each torn down as their std.exception base.
    /// </summary>
    internal static void Destroy(boost.io.format_error* _this)
    {
        ExceptionDestroy((std.exception*)_this);
    }

    internal static void Destroy(boost.io.bad_format_string* _this)
    {
        ExceptionDestroy((std.exception*)_this);
    }

    internal static void Destroy(boost.io.too_few_args* _this)
    {
        ExceptionDestroy((std.exception*)_this);
    }

    internal static void Destroy(boost.io.too_many_args* _this)
    {
        ExceptionDestroy((std.exception*)_this);
    }

    /// <summary>
    /// Point and quaternion copies are member by member; returning _this lets assignments chain.
    /// </summary>
    internal static FPoint3* CopyConstruct(FPoint3* _this, FPoint3* v)
    {
    _this->x = v->x;
    _this->y = v->y;
    _this->z = v->z;
    return _this;
    }

    internal static DPoint3* CopyConstruct(DPoint3* _this, DPoint3* v)
    {
    _this->x = v->x;
    _this->y = v->y;
    _this->z = v->z;
    return _this;
    }

    internal static FPoint2* CopyConstruct(FPoint2* _this, FPoint2* v)
    {
    _this->x = v->x;
    _this->y = v->y;
    return _this;
    }

    internal static DPoint2* CopyConstruct(DPoint2* _this, DPoint2* v)
    {
    _this->x = v->x;
    _this->y = v->y;
    return _this;
    }

    [SpecialName]
    internal static FQuat* CopyAssign(FQuat* _this, FQuat* q)
    {
    _this->x = q->x;
    _this->y = q->y;
    _this->z = q->z;
    _this->w = q->w;
    return _this;
    }

    /// <summary>
    /// Stores the three shorts as given, without clamping them to any color range.
    /// </summary>
    internal static RGBi* Construct(RGBi* _this, short _r, short _g, short _b)
    {
    _this->r = _r;
    _this->g = _g;
    _this->b = _b;
    return _this;
    }

    /// <summary>
    /// Numeric-cast exceptions are torn down through BadCastDestroy as their bad_cast base.
    /// </summary>
    internal static void Destroy(boost.numeric.negative_overflow* _this)
    {
        BadCastDestroy((std.bad_cast*)_this);
    }

    internal static void Destroy(boost.numeric.positive_overflow* _this)
    {
        BadCastDestroy((std.bad_cast*)_this);
    }

    internal static void Destroy(boost.numeric.bad_numeric_cast* _this)
    {
        BadCastDestroy((std.bad_cast*)_this);
    }

    /// <summary>
    /// Each archive and serialization wrapper here is one integer, copied at its own width: 2 bytes
    /// for library_version_type, 4 for version_type, 2 for class_id_type, 4 for object_id_type, 1
    /// for tracking_type, and 4 for the three serialization types.
    /// </summary>
    [SpecialName]
    internal static boost.archive.library_version_type* CopyAssign(boost.archive.library_version_type* _this, boost.archive.library_version_type* t_)
    {
        *(ushort*)_this = *(ushort*)t_;
        return _this;
    }

    [SpecialName]
    internal static boost.archive.version_type* CopyAssign(boost.archive.version_type* _this, boost.archive.version_type* t_)
    {
        *(int*)_this = *(int*)t_;
        return _this;
    }

    [SpecialName]
    internal static boost.archive.class_id_type* CopyAssign(boost.archive.class_id_type* _this, boost.archive.class_id_type* t_)
    {
        *(short*)_this = *(short*)t_;
        return _this;
    }

    [SpecialName]
    internal static boost.archive.object_id_type* CopyAssign(boost.archive.object_id_type* _this, boost.archive.object_id_type* t_)
    {
        *(int*)_this = *(int*)t_;
        return _this;
    }

    [SpecialName]
    internal static boost.archive.tracking_type* CopyAssign(boost.archive.tracking_type* _this, boost.archive.tracking_type* t_)
    {
        *(byte*)_this = *(byte*)t_;
        return _this;
    }

    [SpecialName]
    internal static boost.serialization.version_type* CopyAssign(boost.serialization.version_type* _this, boost.serialization.version_type* t_)
    {
        *(int*)_this = *(int*)t_;
        return _this;
    }

    [SpecialName]
    internal static boost.serialization.collection_size_type* CopyAssign(boost.serialization.collection_size_type* _this, boost.serialization.collection_size_type* t_)
    {
        *(int*)_this = *(int*)t_;
        return _this;
    }

    [SpecialName]
    internal static boost.serialization.item_version_type* CopyAssign(boost.serialization.item_version_type* _this, boost.serialization.item_version_type* t_)
    {
        *(int*)_this = *(int*)t_;
        return _this;
    }

    /// <summary>
    /// Stores the mutex before locking so Destroy can find it. The mutex's storage begins with the
    /// critical section that is entered. The lock stays held until Destroy, so each Construct must
    /// be paired with one Destroy on the same object.
    /// </summary>
    internal static boost.detail.lightweight_mutex.scoped_lock* Construct(boost.detail.lightweight_mutex.scoped_lock* _this, boost.detail.lightweight_mutex* m)
    {
        *(boost.detail.lightweight_mutex**)_this = m;
        EnterCriticalSection((boost.detail.critical_section*)m);
        return _this;
    }

    /// <summary>
    /// Leaves the critical section saved by Construct, reading it from the scoped lock rather than
    /// taking a mutex argument.
    /// </summary>
    internal static void Destroy(boost.detail.lightweight_mutex.scoped_lock* _this)
    {
        LeaveCriticalSection(*(boost.detail.critical_section**)_this);
    }

    internal static void Destroy(boost_132.bad_weak_ptr* _this)
    {
        ExceptionDestroy((std.exception*)_this);
    }

    /// <summary>
    /// Shallow copy of the two words; whatever the first word points to is shared, not duplicated.
    /// </summary>
    [SpecialName]
    internal static boost.serialization.binary_object* CopyAssign(boost.serialization.binary_object* _this, boost.serialization.binary_object* rhs)
    {
        ((int*)_this)[0] = ((int*)rhs)[0];
        ((int*)_this)[1] = ((int*)rhs)[1];
        return _this;
    }

    /// <summary>
    /// Delegates the assignment to cfb, with both sides viewed as std.jf.
    /// </summary>
    [SpecialName]
    internal static std.lc* CopyAssign(std.lc* _this, std.lc* b)
    {
        cfb((std.jf*)_this, (std.jf*)b);
        return _this;
    }

    /// <summary>
    /// Copies the native characters up to the terminator into a new managed string, so the result
    /// stays valid after str is destroyed.
    /// </summary>
    internal static string ToNetString(std.basic_string* str)
    {
        return new String(StringCStr(str));
    }

    internal static void Destroy(boost.foreach_detail_.lr* _this)
    {
        chm((std.nz*)_this);
    }

    /// <summary>
    /// Vector layout used here: word 1 is the first element, word 2 is one past the last, and word
    /// 3 is one past the capacity. Frees the block if there is one and nulls all three words, so a
    /// second call finds null and frees nothing.
    /// </summary>
    internal static void Destroy(std.uint_vector* _this)
    {
        uint* first = ((uint**)_this)[1];
        if (first != null)
            delete(first);
        ((uint**)_this)[1] = null;
        ((uint**)_this)[2] = null;
        ((uint**)_this)[3] = null;
    }

    /// <summary>
    /// The element count is the pointer difference in 4-byte units, and a vector with a null first
    /// pointer reports 0. Example: first at 0x1000 and last at 0x1010 give 4.
    /// </summary>
    internal static uint Size(std.uint_vector* _this)
    {
        uint* first = ((uint**)_this)[1];
        uint* last = ((uint**)_this)[2];
        return first != null ? (uint)(last - first) : 0u;
    }

    /// <summary>
    /// Clears words 0 to 2, then lets cgh rebuild the contents from _Right's word 1 and word 0.
    /// </summary>
    [SpecialName]
    internal static std.nk* CopyAssign(std.nk* _this, std.nk* _Right)
    {
    ((uint*)_this)[1] = 0;
    ((uint*)_this)[0] = 0;
    ((uint*)_this)[2] = 0;
    cgh(_this, ((uint*)_Right)[1], ((int*)_Right)[0], 1u);
    return _this;
    }

    /// <summary>
    /// Word 1 of this container holds its count.
    /// </summary>
    internal static uint Size(std.nk* _this)
    {
        return ((uint*)_this)[1];
    }

    /// <summary>
    /// These smart-pointer accessors return the raw pointer kept in the first word. They neither
    /// check it for null nor touch any reference count.
    /// </summary>
    internal static LogWindowI* Get(boost.ll* _this)
    {
        return ((LogWindowI**)_this)[0];
    }

    internal static Licensing.PluginProductI* Get(boost.lm* _this)
    {
        return ((Licensing.PluginProductI**)_this)[0];
    }

    internal static Licensing.ProductI* Get(boost.ln* _this)
    {
        return ((Licensing.ProductI**)_this)[0];
    }

    internal static Registry.SceneI* Get(boost.lo* _this)
    {
        return ((Registry.SceneI**)_this)[0];
    }

    internal static Registry.RasterI* Get(boost.lq* _this)
    {
        return ((Registry.RasterI**)_this)[0];
    }

    internal static void Destroy(std.nz* _this)
    {
    chm(_this);
    }

    internal static MosaicManagerI* Get(boost.ls* _this)
    {
        return ((MosaicManagerI**)_this)[0];
    }

    /// <summary>
    /// The container is stored inline at the start of the holder, so the holder's address is the
    /// container's address.
    /// </summary>
    internal static std.nz* Get(boost.foreach_detail_.oa* _this)
    {
        return (std.nz*)_this;
    }

    internal static std.lp* Get(boost.foreach_detail_.ob* _this)
    {
        return (std.lp*)_this;
    }

    internal static Registry.MainFrameI* Get(boost.lt* _this)
    {
        return ((Registry.MainFrameI**)_this)[0];
    }

    internal static Registry.SceneTreeI* Get(boost.lu* _this)
    {
        return ((Registry.SceneTreeI**)_this)[0];
    }

    /// <summary>
    /// Resets the three pointers, then allocates room for _Capacity elements. First and last both
    /// point at the start, so the vector is empty, and the end pointer is first plus _Capacity. A
    /// capacity of 0 allocates nothing and returns false. Example: capacity 10 puts word 3 at 40
    /// bytes past the block.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Buy(std.uint_vector* _this, uint _Capacity)
    {
    ((uint**)_this)[1] = null;
    ((uint**)_this)[2] = null;
    ((uint**)_this)[3] = null;
    if (_Capacity != 0)
    {
        // 4294967295 / 4 = 1073741823 is the largest count of 4-byte elements whose byte size fits
        // in 32 bits. Larger requests go to UIntVectorLengthError.
        if (((4294967295u / 4)) < _Capacity)
            UIntVectorLengthError();
        uint* _Ptr = UIntAllocatorAllocate((std.uint_allocator*)_this, _Capacity);
        ((uint**)_this)[1] = _Ptr;
        ((uint**)_this)[2] = _Ptr;
        ((uint**)_this)[3] = _Ptr + (int)_Capacity;
        return true;
    }
    else
    {
        return false;
    };
    }

    /// <summary>
    /// Same teardown as Destroy(std.uint_vector*): free the block, then null the three pointers.
    /// </summary>
    internal static void Tidy(std.uint_vector* _this)
    {
        uint* first = ((uint**)_this)[1];
        if (first != null)
            delete(first);
        ((uint**)_this)[1] = null;
        ((uint**)_this)[2] = null;
        ((uint**)_this)[3] = null;
    }

    /// <summary>
    /// Allocator-related constructors and copies here hold no data and return _this untouched.
    /// </summary>
    internal static std.pf* Construct(std.pf* _this, std.uint_allocator* _Al)
    {
        return _this;
    }

    [SpecialName]
    internal static std.uint_allocator* CopyAssign(std.uint_allocator* _this, std.uint_allocator* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.oe* CopyAssign(std.oe* _this, std.oe* b)
    {
        return _this;
    }

    /// <summary>
    /// Builds a checked iterator at the first element. It clears word 0 of b, checks the
    /// first-not-after-last invariant, then records the owning vector in word 0 and the position in
    /// word 1.
    /// </summary>
    internal static std.ix* Begin(std.string_vector* _this, std.ix* b)
    {
        std.basic_string* _Myptr = ((std.basic_string**)_this)[1];
        ((int*)b)[0] = 0;
        if (!(_Myptr <= ((std.basic_string**)_this)[2]))
        {
            _invalid_parameter_noinfo();
        }
        ((std.string_vector**)b)[0] = _this;
        ((std.basic_string**)b)[1] = _Myptr;
        return b;
    }

    /// <summary>
    /// End iterator at the last pointer, with the same first-not-after-last check.
    /// </summary>
    internal static std.ix* End(std.string_vector* _this, std.ix* b)
    {
        std.basic_string* _Myptr = ((std.basic_string**)_this)[2];
        ((int*)b)[0] = 0;
        if (!(((std.basic_string**)_this)[1] <= _Myptr))
        {
            _invalid_parameter_noinfo();
        }
        ((std.string_vector**)b)[0] = _this;
        ((std.basic_string**)b)[1] = _Myptr;
        return b;
    }

    /// <summary>
    /// Each std.basic_string takes 28 bytes, so the byte distance is divided by 28. Example: an
    /// 84-byte span holds 3 strings.
    /// </summary>
    internal static uint Size(std.string_vector* _this)
    {
        std.basic_string* _Myfirst = ((std.basic_string**)_this)[1];
        return _Myfirst != null ? (uint)((int)((byte*)((std.basic_string**)_this)[2] - (byte*)_Myfirst) / 28) : 0u;
    }

    /// <summary>
    /// Same steps as Buy(std.uint_vector*) with 28-byte elements. Example: capacity 4 puts the end
    /// pointer 112 bytes past the block.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Buy(std.string_vector* _this, uint _Capacity)
    {
    ((int*)_this)[1] = 0;
    ((int*)_this)[2] = 0;
    ((int*)_this)[3] = 0;
    if (_Capacity != 0)
    {
    // 4294967295 / 28 = 153391689 caps the count so that _Capacity * 28 stays within 32 bits.
    if (((4294967295u / 28)) < _Capacity)
    StringVectorLengthError();
    std.basic_string* _Ptr = StringAllocatorAllocate((std.string_allocator*)_this, _Capacity);
    ((std.basic_string**)_this)[1] = _Ptr;
    ((std.basic_string**)_this)[2] = _Ptr;
    ((std.basic_string**)_this)[3] = (std.basic_string*)((byte*)_Ptr + _Capacity * 28);
    return true;
    }
    else
    {
    return false;
    };
    }

    /// <summary>
    /// Destroys each string from first up to last, not up to capacity, since no strings were built
    /// beyond last. Then frees the block and clears the pointers.
    /// </summary>
    internal static void Tidy(std.string_vector* _this)
    {
        std.basic_string* _Myfirst = ((std.basic_string**)_this)[1];
        if (_Myfirst != null)
        {
            std.basic_string* _Mylast = ((std.basic_string**)_this)[2];
            for (std.basic_string* _Ptr = _Myfirst; _Ptr != _Mylast; _Ptr = (std.basic_string*)((byte*)_Ptr + 28))
            {
                StringDestroy(_Ptr);
            }
            delete(_Myfirst);
        }
        ((int*)_this)[1] = 0;
        ((int*)_this)[2] = 0;
        ((int*)_this)[3] = 0;
    }

    internal static std.pk* Construct(std.pk* _this, std.string_allocator* _Al)
    {
        return _this;
    }

    [SpecialName]
    internal static std.string_allocator* CopyAssign(std.string_allocator* _this, std.string_allocator* b)
    {
        return _this;
    }

    internal static std.pt* Construct(std.pt* _this)
    {
        return _this;
    }

    [SpecialName]
    internal static std.ol* CopyAssign(std.ol* _this, std.ol* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.op* CopyAssign(std.op* _this, std.op* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.ot* CopyAssign(std.ot* _this, std.ot* b)
    {
        return _this;
    }

    /// <summary>
    /// Frees the block at word 0 only when _Constructed is true, then zeroes words 0 to 2 either
    /// way.
    /// </summary>
    internal static void Tidy(std.nk* _this, [MarshalAs(UnmanagedType.U1)] bool _Constructed)
    {
    if (_Constructed)
    {
    uint* _Myfirst = ((uint**)_this)[0];
    if (_Myfirst != null)
        FreeBlock(_Myfirst);
    }
    ((uint*)_this)[1] = 0;
    ((uint*)_this)[0] = 0;
    ((uint*)_this)[2] = 0;
    }

    /// <summary>
    /// Tree node layout used by these accessors: left pointer at offset 0, parent at 4, right at 8,
    /// value at 12, color byte at 40 and nil flag byte at 41. Construct(std.jg*) sets the nil flag
    /// on the head node, and Erase stops when it reaches a node with the flag set.
    /// </summary>
    internal static sbyte* IsNil(std.rs._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 41);
    }

    internal static std.rs._Node** Left(std.rs._Node* _Pnode)
    {
        return (std.rs._Node**)_Pnode;
    }

    internal static std.rs._Node** Right(std.rs._Node* _Pnode)
    {
        return (std.rs._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Returns b unchanged without writing to it.
    /// </summary>
    internal static std.string_allocator* GetAllocator(std.jf* _this, std.string_allocator* b)
    {
        return b;
    }

    internal static std.jh* KeyComparer(std.jf* _this, std.jh* b)
    {
        return b;
    }

    /// <summary>
    /// The tree keeps its head node pointer in word 1. The root is the head's parent slot at offset
    /// 4, and this returns that slot's address.
    /// </summary>
    internal static std.rs._Node** Root(std.jf* _this)
    {
        return (std.rs._Node**)((byte*)((std.rs._Node**)_this)[1] + 4);
    }

    /// <summary>
    /// Copies the comparator argument into a local and stores nothing in _this.
    /// </summary>
    internal static std.rt* Construct(std.rt* _this, std.jh* _Parg, std.string_allocator* _Al)
    {
        std.jh b = *_Parg;
        return _this;
    }

    /// <summary>
    /// Clears the proxy word and stores the node. A null list then triggers
    /// _invalid_parameter_noinfo before the list pointer becomes the proxy.
    /// </summary>
    internal static std.jf.iterator* Construct(std.jf.iterator* _this, std.rs._Node* _Pnode, std.jf* _Plist)
    {
        ((int*)_this)[0] = 0;
        ((std.rs._Node**)_this)[1] = _Pnode;
        if (_Plist == null)
            _invalid_parameter_noinfo();
        ((std.jf**)_this)[0] = _Plist;
        return _this;
    }

    /// <summary>
    /// Iterators can be compared only when both carry the same nonzero container proxy. Otherwise
    /// _invalid_parameter_noinfo is called before the node pointers are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqual(std.jf.const_iterator* _this, std.jf.const_iterator* _Right)
    {
        uint _Myproxy = ((uint*)_this)[0];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[0])
        {
            _invalid_parameter_noinfo();
        }
        return ((std.rs._Node**)_this)[1] == ((std.rs._Node**)_Right)[1];
    }

    internal static std.rs._Node* Node(std.jf.const_iterator* _this)
    {
        return ((std.rs._Node**)_this)[1];
    }

    [SpecialName]
    internal static std.ow* CopyAssign(std.ow* _this, std.ow* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.oy* CopyAssign(std.oy* _this, std.oy* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.pa* CopyAssign(std.pa* _this, std.pa* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.pd* CopyAssign(std.pd* _this, std.pd* b)
    {
        return _this;
    }

    /// <summary>
    /// The path tree's nodes use the same offsets as std.rs._Node, with a boost.filesystem.path as
    /// the value at offset 12.
    /// </summary>
    internal static sbyte* IsNil(std.rz._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 41);
    }

    internal static boost.filesystem.path* Value(std.rz._Node* _Pnode)
    {
        return (boost.filesystem.path*)((byte*)_Pnode + 12);
    }

    internal static std.rz._Node** Left(std.rz._Node* _Pnode)
    {
        return (std.rz._Node**)_Pnode;
    }

    internal static std.rz._Node** Right(std.rz._Node* _Pnode)
    {
        return (std.rz._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Allocates the head node through cjm and stores it in word 1, then marks it nil. Its parent,
    /// left and right pointers all point back at itself, which represents an empty tree, and word
    /// 2, the element count, starts at 0.
    /// </summary>
    internal static std.jg* Construct(std.jg* _this, std.ji* _Parg, std.pt* _Al)
    {
        std.ji b = *_Parg;
        std.rz._Node* _Pnode = cjm(_this);
        ((std.rz._Node**)_this)[1] = _Pnode;
        *((sbyte*)_Pnode + 41) = 1;
        ((std.rz._Node**)_Pnode)[1] = _Pnode;
        ((std.rz._Node**)_Pnode)[0] = _Pnode;
        ((std.rz._Node**)_Pnode)[2] = _Pnode;
        ((uint*)_this)[2] = 0;
        return _this;
    }

    internal static std.rz._Node** Root(std.jg* _this)
    {
        return (std.rz._Node**)((byte*)((std.rz._Node**)_this)[1] + 4);
    }

    /// <summary>
    /// The stored path is its own key.
    /// </summary>
    internal static boost.filesystem.path* KeyOf(boost.filesystem.path* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same strict ordering as IsLess(path*, path*), used as the tree's key comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLess(std.ji* _this, boost.filesystem.path* _Left, boost.filesystem.path* _Right)
    {
        return (PathCompare(_Left, _Right) < 0);
    }

    internal static std.jg.iterator* Construct(std.jg.iterator* _this, std.rz._Node* _Pnode, std.jg* _Plist)
    {
        ((int*)_this)[0] = 0;
        ((std.rz._Node**)_this)[1] = _Pnode;
        if (_Plist == null)
            _invalid_parameter_noinfo();
        ((std.jg**)_this)[0] = _Plist;
        return _this;
    }

    /// <summary>
    /// Steps to the previous node through ckr, reusing the const-iterator routine on the same
    /// layout.
    /// </summary>
    internal static std.jg.iterator* Decrement(std.jg.iterator* _this)
    {
        ckr((std.jg.const_iterator*)_this);
        return _this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqual(std.jg.const_iterator* _this, std.jg.const_iterator* _Right)
    {
        uint _Myproxy = ((uint*)_this)[0];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[0])
        {
            _invalid_parameter_noinfo();
        }
        return ((std.rz._Node**)_this)[1] == ((std.rz._Node**)_Right)[1];
    }

    internal static std.rz._Node* Node(std.jg.const_iterator* _this)
    {
        return ((std.rz._Node**)_this)[1];
    }

    /// <summary>
    /// Position layout: an int offset in word 0, a 64-bit position at byte 8 and an int at byte 16.
    /// ToOffset adds the 64-bit part, truncated to int, to word 0, so Construct(b, -1) yields -1.
    /// </summary>
    internal static std.el* Construct(std.el* _this, int _Off)
    {
        ((int*)_this)[0] = _Off;
        ((long*)_this)[1] = 0L;
        ((int*)_this)[4] = ((int)0);
        return _this;
    }

    internal static int ToOffset(std.el* _this)
    {
        return ((int)((long*)_this)[1]) + ((int*)_this)[0];
    }

    /// <summary>
    /// Same 4-byte element bound that Buy(std.uint_vector*) checks against.
    /// </summary>
    internal static uint MaxSize(std.uint_vector* _this)
    {
        return (4294967295u / 4);
    }

    /// <summary>
    /// Unsigned ints need no teardown per element, so nothing happens.
    /// </summary>
    internal static void DestroyRange(std.uint_vector* _this, uint* _First, uint* _Last)
    {
        // intentionally left blank
    }

    /// <summary>
    /// The element count is ignored; the whole block is released with delete.
    /// </summary>
    internal static void Deallocate(std.uint_allocator* _this, uint* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static uint MaxSize(std.string_vector* _this)
    {
        return (4294967295u / 28);
    }

    /// <summary>
    /// Destroys each 28-byte string in [_First, _Last) without freeing the memory.
    /// </summary>
    internal static void DestroyRange(std.string_vector* _this, std.basic_string* _First, std.basic_string* _Last)
    {
        std.basic_string* _Ptr = _First;
        while (_Ptr != _Last)
        {
            StringDestroy(_Ptr);
            _Ptr = (std.basic_string*)((byte*)_Ptr + 28);
        }
    }

    internal static void Deallocate(std.string_allocator* _this, std.basic_string* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    [SpecialName]
    internal static std.pm* CopyAssign(std.pm* _this, std.pm* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.pt* CopyAssign(std.pt* _this, std.pt* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.qb* CopyAssign(std.qb* _this, std.qb* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.qr* CopyAssign(std.qr* _this, std.qr* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.qy* CopyAssign(std.qy* _this, std.qy* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.rf* CopyAssign(std.rf* _this, std.rf* b)
    {
        return _this;
    }

    [SpecialName]
    internal static std.rm* CopyAssign(std.rm* _this, std.rm* b)
    {
        return _this;
    }

    internal static sbyte* Color(std.rs._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 40);
    }

    internal static std.rs._Node** Parent(std.rs._Node* _Pnode)
    {
        return (std.rs._Node**)((byte*)_Pnode + 4);
    }

    internal static std.basic_string* Value(std.rs._Node* _Pnode)
    {
        return (std.basic_string*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// The end iterator points at the head sentinel held in the tree's word 1, and its proxy word
    /// is the tree itself.
    /// </summary>
    internal static std.jf.iterator* End(std.jf* _this, std.jf.iterator* b)
    {
        ((std.rs._Node**)b)[1] = ((std.rs._Node**)_this)[1];
        ((std.jf**)b)[0] = _this;
        return b;
    }

    /// <summary>
    /// Word 2 holds the element count, kept apart from the nodes.
    /// </summary>
    internal static uint Size(std.jf* _this)
    {
        return ((uint*)_this)[2];
    }

    internal static std.rs._Node** Head(std.jf* _this)
    {
        return (std.rs._Node**)((std.rs._Node**)_this)[1];
    }

    /// <summary>
    /// The head's right slot at offset 8 is the pointer this method exposes as the rightmost node.
    /// </summary>
    internal static std.rs._Node** RightMost(std.jf* _this)
    {
        return (std.rs._Node**)((byte*)((std.rs._Node**)_this)[1] + 8);
    }

    internal static std.tq* Construct(std.tq* _this, std.jh* _Parg, std.string_allocator* _Al)
    {
        std.jh b = *_Parg;
        return _this;
    }

    internal static void Deallocate(std.tr* _this, std.rs._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static void DestroyElement(std.ts* _this, std.rs._Node** _Ptr)
    {
        // intentionally left blank
    }

    internal static std.jf.const_iterator* Construct(std.jf.const_iterator* _this, std.rs._Node* _Pnode, std.jf* _Plist)
    {
        ((int*)_this)[0] = 0;
        ((std.rs._Node**)_this)[1] = _Pnode;
        if (_Plist == null)
            _invalid_parameter_noinfo();
        ((std.jf**)_this)[0] = _Plist;
        return _this;
    }

    internal static sbyte* Color(std.rz._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 40);
    }

    internal static std.rz._Node** Parent(std.rz._Node* _Pnode)
    {
        return (std.rz._Node**)((byte*)_Pnode + 4);
    }

    internal static boost.filesystem.path* ValueOf(std.rz._Node* _Pnode)
    {
        return (boost.filesystem.path*)((byte*)_Pnode + 12);
    }

    internal static std.jg.iterator* End(std.jg* _this, std.jg.iterator* b)
    {
        ((std.rz._Node**)b)[1] = ((std.rz._Node**)_this)[1];
        ((std.jg**)b)[0] = _this;
        return b;
    }

    /// <summary>
    /// Same constant as MaxSize(std.string_allocator*), equal to 4294967295 / 28.
    /// </summary>
    internal static uint MaxSize(std.jg* _this)
    {
        return 153391689;
    }

    internal static std.rz._Node** Head(std.jg* _this)
    {
        return (std.rz._Node**)((std.rz._Node**)_this)[1];
    }

    internal static std.rz._Node** RightMost(std.jg* _this)
    {
        return (std.rz._Node**)((byte*)((std.rz._Node**)_this)[1] + 8);
    }

    internal static std.tu* Construct(std.tu* _this, std.ji* _Parg, std.pt* _Al)
    {
        std.ji b = *_Parg;
        return _this;
    }

    internal static void Deallocate(std.tv* _this, std.rz._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static void DestroyElement(std.tw* _this, std.rz._Node** _Ptr)
    {
        // intentionally left blank
    }

    /// <summary>
    /// Word 4 holds the element count, so 0 means empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEmpty(std.nz* _this)
    {
    return ((uint)(((int*)_this)[4])) == 0;
    }

    internal static void Deallocate(std.tx* _this, boost.ls* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static void Deallocate(std.ua* _this, boost.ls** _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static void DestroyElement(std.ua* _this, boost.ls** _Ptr)
    {
        // intentionally left blank
    }

    internal static std.jg.const_iterator* Construct(std.jg.const_iterator* _this, std.rz._Node* _Pnode, std.jg* _Plist)
    {
        ((int*)_this)[0] = 0;
        ((std.rz._Node**)_this)[1] = _Pnode;
        if (_Plist == null)
            _invalid_parameter_noinfo();
        ((std.jg**)_this)[0] = _Plist;
        return _this;
    }

    internal static std.jg.const_iterator* Decrement(std.jg.const_iterator* _this)
    {
        ckr(_this);
        return _this;
    }

    /// <summary>
    /// Requires the pointer to lie between the vector's first and last, inclusive, and a non-null
    /// vector; otherwise _invalid_parameter_noinfo is called.
    /// </summary>
    internal static std.ix* Construct(std.ix* _this, std.basic_string* _Ptr, std._Container_base* _Pvector)
    {
        ((int*)_this)[0] = 0;
        if (_Pvector == null
            || ((std.basic_string**)_Pvector)[1] > _Ptr || _Ptr > ((std.basic_string**)_Pvector)[2])
        {
            _invalid_parameter_noinfo();
        }
        ((std._Container_base**)_this)[0] = _Pvector;
        ((std.basic_string**)_this)[1] = _Ptr;
        return _this;
    }

    internal static std.ue* Construct(std.ue* _this)
    {
        ((uint*)_this)[0] = 0;
        return _this;
    }

    internal static std.uf* Construct(std.uf* _this)
    {
        ((uint*)_this)[0] = 0;
        return _this;
    }

    internal static std.uj* Construct(std.uj* _this)
    {
        ((uint*)_this)[0] = 0;
        return _this;
    }

    internal static uint MaxSize(std.uint_allocator* _this)
    {
    return (4294967295u / 4);
    }

    internal static uint MaxSize(std.string_allocator* _this)
    {
        return 153391689;
    }

    internal static uint MaxSize(std.pt* _this)
    {
        return 153391689;
    }

    /// <summary>
    /// Tears down a subtree. Recursion handles each right subtree while the loop walks down the
    /// left links, destroying the string at offset 12 and freeing each node, so recursion depth
    /// grows only with right links. It stops at a node whose nil flag is set, so passing the root
    /// frees every element but leaves the head.
    /// </summary>
    internal static void Erase(std.jf* _this, std.rs._Node* _Rootnode)
    {
    std.rs._Node* _Pnext;
    std.rs._Node* _Pnode = _Rootnode;
    while (*((sbyte*)_Pnode + 41) == 0)
    {
    Erase(_this, ((std.rs._Node**)_Pnode)[2]);
    _Pnext = ((std.rs._Node**)_Pnode)[0];
    StringDestroy((std.basic_string*)((byte*)_Pnode + 12));
    delete(_Pnode);
    _Pnode = _Pnext;
    }
    }

    internal static std.rs* Construct(std.rs* _this, std.jh* _Parg, std.string_allocator* _Al)
    {
        std.jh b = *_Parg;
        return _this;
    }

    /// <summary>
    /// Copies a node pointer into the slot; a null slot is skipped.
    /// </summary>
    internal static void ConstructElement(std.ts* _this, std.rs._Node** _Ptr, std.rs._Node** _Val)
    {
    if (_Ptr != null)
        *_Ptr = *_Val;
    }

    /// <summary>
    /// Same proxy checks as IsEqual; the node comparison is inverted only after the proxies match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotEqual(std.jf.const_iterator* _this, std.jf.const_iterator* _Right)
    {
        uint _Myproxy = ((uint*)_this)[0];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[0])
        {
            _invalid_parameter_noinfo();
        }
        return ((std.rs._Node**)_this)[1] != ((std.rs._Node**)_Right)[1];
    }

    internal static std.uu* Construct(std.uu* _this, std.ji* _Parg, std.pt* _Al)
    {
        std.ji b = *_Parg;
        return _this;
    }

    /// <summary>
    /// Hands the element's teardown to cet.
    /// </summary>
    internal static void DestroyElement(std.tx* _this, boost.ls* _Ptr)
    {
        cet(_Ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotEqual(std.jg.const_iterator* _this, std.jg.const_iterator* _Right)
    {
        uint _Myproxy = ((uint*)_this)[0];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[0])
        {
            _invalid_parameter_noinfo();
        }
        return ((std.rz._Node**)_this)[1] != ((std.rz._Node**)_Right)[1];
    }

    internal static std.ru* Construct(std.ru* _this, std.jh _Parg)
    {
        return _this;
    }

    internal static void DestroyElement(std.tr* _this, std.rs._Node* _Ptr)
    {
    StringDestroy((std.basic_string*)((byte*)_Ptr + 12));
    }

    internal static std.jf.iterator* Increment(std.jf.iterator* _this)
    {
        clf((std.jf.const_iterator*)_this);
        return _this;
    }

    /// <summary>
    /// Same traversal as Erase(std.jf*), destroying paths instead of strings.
    /// </summary>
    internal static void Erase(std.jg* _this, std.rz._Node* _Rootnode)
    {
    std.rz._Node* _Pnext;
    std.rz._Node* _Pnode = _Rootnode;
    while (*((sbyte*)_Pnode + 41) == 0)
    {
        Erase(_this, ((std.rz._Node**)_Pnode)[2]);
        _Pnext = ((std.rz._Node**)_Pnode)[0];
        PathDestroy((boost.filesystem.path*)((byte*)_Pnode + 12));
        delete(_Pnode);
        _Pnode = _Pnext;
    }
    }

    internal static std.rz* Construct(std.rz* _this, std.ji* _Parg, std.pt* _Al)
    {
        std.ji b = *_Parg;
        return _this;
    }

    internal static void DestroyElement(std.tv* _this, std.rz._Node* _Ptr)
    {
    PathDestroy((boost.filesystem.path*)((byte*)_Ptr + 12));
    }

    internal static void ConstructElement(std.tw* _this, std.rz._Node** _Ptr, std.rz._Node** _Val)
    {
    if (_Ptr != null)
        *_Ptr = *_Val;
    }

    internal static std.jg.iterator* Increment(std.jg.iterator* _this)
    {
        clg((std.jg.const_iterator*)_this);
        return _this;
    }

    internal static std.jf.const_iterator* Increment(std.jf.const_iterator* _this)
    {
        clf(_this);
        return _this;
    }

    internal static std.sa* Construct(std.sa* _this, std.ji _Parg)
    {
        return _this;
    }

    internal static std.jg.const_iterator* Increment(std.jg.const_iterator* _this)
    {
        clg(_this);
        return _this;
    }

    /// <summary>
    /// These small array views keep the count in word 1 and the data pointer in word 3. At indexes
    /// without bounds checks, using the element size: 16 bytes per DPoint2, 8 per FPoint2, 24 per
    /// DPoint3 and 12 per FPoint3. Example: At(3) on DPoint2 data reads 48 bytes past the start.
    /// </summary>
    internal static uint Size(ux* _this)
    {
        return ((uint*)_this)[1];
    }

    internal static DPoint2* At(ux* _this, uint i)
    {
        return (DPoint2*)(((byte**)_this)[3] + i * 16);
    }

    /// <summary>
    /// Plain value points need no teardown.
    /// </summary>
    internal static void DestroyRange(ux* _this, uint first, uint last)
    {
        // intentionally left blank
    }

    internal static uint Size(uy* _this)
    {
        return ((uint*)_this)[1];
    }

    internal static FPoint2* At(uy* _this, uint i)
    {
        return (FPoint2*)(((byte**)_this)[3] + i * 8);
    }

    internal static void DestroyRange(uy* _this, uint first, uint last)
    {
        // intentionally left blank
    }

    internal static uint Size(uz* _this)
    {
        return ((uint*)_this)[1];
    }

    internal static DPoint3* At(uz* _this, uint i)
    {
        return (DPoint3*)(((byte**)_this)[3] + i * 24);
    }

    internal static void DestroyRange(uz* _this, uint first, uint last)
    {
        // intentionally left blank
    }

    internal static uint Size(va* _this)
    {
        return ((uint*)_this)[1];
    }

    internal static FPoint3* At(va* _this, uint i)
    {
        return (FPoint3*)(((byte**)_this)[3] + i * 12);
    }

    internal static void DestroyRange(va* _this, uint first, uint last)
    {
        // intentionally left blank
    }

    /// <summary>
    /// These trait-style helpers return null; their return types carry all the information they
    /// give.
    /// </summary>
    internal static boost.ve* IsArray(std.nz* _this)
    {
        return null;
    }

    internal static boost.mpl.vf* Not(boost.ve* _this)
    {
        return null;
    }

    internal static boost.mpl.vg* And(boost.mpl.vf* _this, boost.mpl.be* b)
    {
        return null;
    }

    internal static boost.@foreach.adm* IsRvalue(std.nz** _this, boost_foreach_argument_dependent_lookup_hack b)
    {
        return null;
    }

    internal static boost.mpl.adn* NotRvalue(boost.@foreach.adm* _this)
    {
        return null;
    }

    internal static boost.@foreach.ado* IsNoncopyable(std.nz** _this, boost_foreach_argument_dependent_lookup_hack b)
    {
        return null;
    }

    internal static boost.mpl.adp* Or(boost.mpl.adn* _this, boost.@foreach.ado* b)
    {
        return null;
    }

    internal static boost.mpl.vh* ShouldCopy(boost.mpl.vg* _this, boost.mpl.adp* b)
    {
        return null;
    }

    internal static boost.mpl.be* IsConst(std.nz* _this)
    {
        return null;
    }

    internal static boost.foreach_detail_.vi* EncodeType(std.nz* _this, boost.mpl.be* b)
    {
        return null;
    }

    /// <summary>
    /// In the deque-like container, word 3 is the first offset and word 4 the size. The begin
    /// position is the first offset, and the check fails only if first plus size wraps past 32
    /// bits. Example: first 5 and size 3 give begin 5.
    /// </summary>
    internal static boost.foreach_detail_.vj* MakeBegin(boost.foreach_detail_.vj* _this, boost.foreach_detail_.auto_any_base* col, boost.foreach_detail_.vi* __unnamed001, boost.mpl.be* __unnamed002)
    {
    uint d = ((uint*)col)[3];
    uint last = d;
    uint sz = ((uint*)col)[4];
    uint end = d + sz;
    if (last > end)
        _invalid_parameter_noinfo();
    ((uint*)_this)[0] = 0;
    ((boost.foreach_detail_.auto_any_base**)_this)[1] = col;
    ((uint*)_this)[2] = last;
    return _this;
    }

    /// <summary>
    /// The end position is first plus size; with first 5 and size 3 it is 8.
    /// </summary>
    internal static boost.foreach_detail_.vj* MakeEnd(boost.foreach_detail_.vj* _this, boost.foreach_detail_.auto_any_base* col, boost.foreach_detail_.vi* __unnamed001, boost.mpl.be* __unnamed002)
    {
    uint d = ((uint*)col)[3];
    uint first = d;
    uint sz = ((uint*)col)[4];
    uint end = d + sz;
    if (first > end)
        _invalid_parameter_noinfo();
    ((uint*)_this)[0] = 0;
    ((boost.foreach_detail_.auto_any_base**)_this)[1] = col;
    ((uint*)_this)[2] = end;
    return _this;
    }

    /// <summary>
    /// These foreach positions keep the proxy in word 1 and the offset in word 2. Both must share a
    /// nonzero proxy before their offsets are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqual(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.auto_any_base* end, boost.foreach_detail_.vi* __unnamed002)
    {
    uint _Myproxy = ((uint*)cur)[1];
    if (_Myproxy == 0 || _Myproxy != ((uint*)end)[1])
    {
        _invalid_parameter_noinfo();
    }
    return ((uint*)cur)[2] == ((uint*)end)[2];
    }

    /// <summary>
    /// Reads the current element by treating the position as a deque iterator for cpp.
    /// </summary>
    internal static boost.ls* Dereference(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.vi* __unnamed001)
    {
        return cpp((std.wf*)cur);
    }

    internal static boost.vk* IsArray(std.lp* _this)
    {
        return null;
    }

    internal static boost.mpl.vl* Not(boost.vk* _this)
    {
        return null;
    }

    internal static boost.mpl.ju* IsConst(std.lp* _this, int b)
    {
        return null;
    }

    internal static boost.mpl.vm* And(boost.mpl.vl* _this, boost.mpl.ju* b)
    {
        return null;
    }

    internal static boost.@foreach.vn* IsRvalue(std.lp** _this, boost_foreach_argument_dependent_lookup_hack b)
    {
        return null;
    }

    internal static boost.mpl.vo* NotRvalue(boost.@foreach.vn* _this)
    {
        return null;
    }

    internal static boost.@foreach.vp* IsNoncopyable(std.lp** _this, boost_foreach_argument_dependent_lookup_hack b)
    {
        return null;
    }

    internal static boost.mpl.vq* Or(boost.mpl.vo* _this, boost.@foreach.vp* b)
    {
        return null;
    }

    internal static boost.mpl.vr* ShouldCopy(boost.mpl.vm* _this, boost.mpl.vq* b)
    {
        return null;
    }

    /// <summary>
    /// Stores t so that the foreach code can reach the container through the holder.
    /// </summary>
    internal static boost.foreach_detail_.vs* Construct(boost.foreach_detail_.vs* _this, std.lp* t, boost.mpl.ju* __unnamed001)
    {
    ((std.lp**)_this)[0] = t;
    return _this;
    }

    internal static boost.vt* ContainerTag(std.lp* _this)
    {
        return null;
    }

    internal static boost.foreach_detail_.vu* EncodeType(std.lp* _this, boost.mpl.ju* b)
    {
        return null;
    }

    /// <summary>
    /// Tree positions keep the proxy in word 0 and the node in word 1, unlike the deque positions
    /// above.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqual(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.auto_any_base* end, boost.foreach_detail_.vu* __unnamed002)
    {
    uint _Myproxy = ((uint*)cur)[0];
    if (_Myproxy == 0 || _Myproxy != ((uint*)end)[0])
    {
        _invalid_parameter_noinfo();
    }
    return ((std.rz._Node**)cur)[1] == ((std.rz._Node**)end)[1];
    }

    /// <summary>
    /// Advances to the next tree node through clg.
    /// </summary>
    internal static void Next(boost.foreach_detail_.auto_any_base* cur, boost.foreach_detail_.vu* __unnamed001)
    {
        clg((std.jg.const_iterator*)cur);
    }

    internal static void DestroyRange(uint* _First, uint* _Last, std.uint_allocator* _Al)
    {
        // intentionally left blank
    }

    /// <summary>
    /// Same 28-byte stride and per-string destruction as DestroyRange(std.string_vector*, ...).
    /// </summary>
    internal static void DestroyRange(std.basic_string* _First, std.basic_string* _Last, std.string_allocator* _Al)
    {
    std.basic_string* _Ptr = _First;
    while (_Ptr != _Last)
    {
        StringDestroy(_Ptr);
        _Ptr = (std.basic_string*)((byte*)_Ptr + 28);
    }
    }

    internal static std.ts* Construct(std.ts* _this, std.string_allocator* b)
    {
        return _this;
    }

    internal static void DestroyObject(std.rs._Node** _Ptr)
    {
        // intentionally left blank
    }

    internal static void DestroyObject(std.rz._Node** _Ptr)
    {
        // intentionally left blank
    }

    internal static void DestroyObject(boost.ls** _Ptr)
    {
        // intentionally left blank
    }

    internal static void Swap(sbyte* _Left, sbyte* _Right)
    {
    sbyte t = *_Left;
    *_Left = *_Right;
    *_Right = t;
    }

    internal static std.tr* Construct(std.tr* _this, std.string_allocator* b)
    {
        return _this;
    }

    internal static void ConstructObject(std.rs._Node** _Ptr, std.rs._Node** _Val)
    {
    if (_Ptr != null)
        *_Ptr = *_Val;
    }

    internal static std.tw* Construct(std.tw* _this, std.pt* b)
    {
        return _this;
    }

    internal static void DestroyObject(boost.ls* _Ptr)
    {
        cet(_Ptr);
    }

    internal static void DestroyObject(std.rs._Node* _Ptr)
    {
    StringDestroy((std.basic_string*)((byte*)_Ptr + 12));
    }

    internal static std.tv* Construct(std.tv* _this, std.pt* b)
    {
        return _this;
    }

    internal static void DestroyObject(std.rz._Node* _Ptr)
    {
    PathDestroy((boost.filesystem.path*)((byte*)_Ptr + 12));
    }

    internal static void ConstructObject(std.rz._Node** _Ptr, std.rz._Node** _Val)
    {
    if (_Ptr != null)
        *_Ptr = *_Val;
    }

    internal static void Destroy(boost.algorithm.is_iequal* _this)
    {
        LocaleDestroy((std.locale*)_this);
    }

    /// <summary>
    /// Bit 0 of b chooses whether the memory is freed after teardown: b = 1 destroys and frees, b =
    /// 0 only destroys. _this is returned in both cases.
    /// </summary>
    internal static void* DeletingDestroy(boost.ls* _this, uint b)
    {
    cet(_this);
    if ((b & 1) != 0)
        delete(_this);
    return _this;
    }

    internal static void* DeletingDestroy(std.rs._Node* _this, uint b)
    {
    StringDestroy((std.basic_string*)((byte*)_this + 12));
    if ((b & 1) != 0)
        delete(_this);
    return _this;
    }

    internal static void* DeletingDestroy(std.rz._Node* _this, uint b)
    {
    PathDestroy((boost.filesystem.path*)((byte*)_this + 12));
    if ((b & 1) != 0)
        delete(_this);
    return _this;
    }

    /// <summary>
    /// Copies the locale held by the comparator through LocaleCopy.
    /// </summary>
    [SpecialName]
    internal static boost.algorithm.is_iequal* CopyAssign(boost.algorithm.is_iequal* _this, boost.algorithm.is_iequal* b)
    {
        LocaleCopy((std.locale*)_this, (std.locale*)b);
        return _this;
    }

    internal static void Destroy(std.rs._Node* _this)
    {
        StringDestroy((std.basic_string*)((byte*)_this + 12));
    }

    internal static void Destroy(std.rz._Node* _this)
    {
        PathDestroy((boost.filesystem.path*)((byte*)_this + 12));
    }

    internal static boost.foreach_detail_.lr* Construct(boost.foreach_detail_.lr* _this, std.nz* t)
    {
        cqe((std.nz*)_this, t);
        return _this;
    }

    /// <summary>
    /// Copies words 1 and 2 from t and clears word 0.
    /// </summary>
    internal static boost.foreach_detail_.vj* Construct(boost.foreach_detail_.vj* _this, std.wf* t)
    {
    ((uint*)_this)[0] = 0;
    ((uint*)_this)[1] = ((uint*)t)[1];
    ((uint*)_this)[2] = ((uint*)t)[2];
    return _this;
    }

    /// <summary>
    /// Deque iterators compare their container in word 1 as the proxy and their offsets in word 2.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqual(std.wf* _this, std.wf* _Right)
    {
        uint _Myproxy = ((uint*)_this)[1];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[1])
        {
            _invalid_parameter_noinfo();
        }
        return ((uint*)_this)[2] == ((uint*)_Right)[2];
    }

    internal static boost.foreach_detail_.vs* Construct(boost.foreach_detail_.vs* _this, std.lp** t)
    {
        ((std.lp**)_this)[0] = t[0];
        return _this;
    }

    /// <summary>
    /// Bytes a value needs in UTF-8: up to 127 takes one, up to 2047 two, up to 65535 three, and
    /// anything larger four. Example: 233 needs 2 and 8364 needs 3.
    /// </summary>
    internal static int Utf8Length(uint value)
    {
    if (value <= 127U)
    {
    return 1;
    }
    else if (value <= 2047U)
    {
    return 2;
    }
    else if (value <= 65535U)
    {
    return 3;
    }
    else
    {
    return 4;
    };
    }

    /// <summary>
    /// Copies the container and offset words but clears word 0.
    /// </summary>
    [SpecialName]
    internal static std.vx* CopyAssign(std.vx* _this, std.vx* _Right)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)_Right)[1];
    ((int*)_this)[2] = ((int*)_Right)[2];
    return _this;
    }

    [SpecialName]
    internal static std.vy* CopyAssign(std.vy* _this, std.vy* _Right)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)_Right)[1];
    ((int*)_this)[2] = ((int*)_Right)[2];
    return _this;
    }

    internal static std.wi* Construct(std.wi* _this)
    {
    ((int*)_this)[0] = 0;
    return _this;
    }

    internal static std.wj* Construct(std.wj* _this)
    {
    ((int*)_this)[0] = 0;
    return _this;
    }

    [SpecialName]
    internal static std.wf* CopyAssign(std.wf* _this, std.wf* _Right)
    {
    ((int*)_this)[0] = 0;
    ((uint*)_this)[1] = ((uint*)_Right)[1];
    ((uint*)_this)[2] = ((uint*)_Right)[2];
    return _this;
    }

    internal static std.wl* Construct(std.wl* _this)
    {
    ((int*)_this)[0] = 0;
    return _this;
    }

    [SpecialName]
    internal static std.wk* CopyAssign(std.wk* _this, std.wk* b)
    {
    ((int*)_this)[0] = 0;
    ((uint*)_this)[1] = ((uint*)b)[1];
    ((uint*)_this)[2] = ((uint*)b)[2];
    return _this;
    }

    /// <summary>
    /// Begin and End on the deque-like container compute the span as word 3 up to word 3 plus word
    /// 4 and check that it does not wrap. They store the container in word 1 and the offset in word
    /// 2.
    /// </summary>
    internal static std.wk* Begin(std.nz* _this, std.wk* b)
    {
    uint d_f = ((uint*)_this)[3];
    uint _Myfirst = d_f;
    uint d_s = ((uint*)_this)[4];
    uint _Mylast = ((uint)(d_f + d_s));
    ((int*)b)[0] = 0;
    if (_Myfirst > _Mylast)
    {
    _invalid_parameter_noinfo();
    }
    ((std.nz**)b)[1] = _this;
    ((uint*)b)[2] = _Myfirst;
    return b;
    }

    internal static std.wf* Begin(std.nz* _this, std.wf* b)
    {
        uint d_f = ((uint*)_this)[3];
        uint _Myfirst = d_f;
        uint d_s = ((uint*)_this)[4];
        uint _Mylast = ((uint)(d_f + d_s));
        ((int*)b)[0] = 0;
        if (_Myfirst > _Mylast)
        {
            _invalid_parameter_noinfo();
        }
        ((std.nz**)b)[1] = _this;
        ((uint*)b)[2] = _Myfirst;
        return b;
    }

    /// <summary>
    /// The end offset is first plus size, one past the last element.
    /// </summary>
    internal static std.wf* End(std.nz* _this, std.wf* b)
    {
    uint d_f = ((uint*)_this)[3];
    uint _Myfirst = d_f;
    uint d_s = ((uint*)_this)[4];
    uint _Mylast = ((uint)(d_f + d_s));
    ((int*)b)[0] = 0;
    if (_Myfirst > _Mylast)
    {
        _invalid_parameter_noinfo();
    }
    ((std.nz**)b)[1] = _this;
    ((uint*)b)[2] = ((uint)(_Mylast));
    return b;
    }

    internal static std.wm* Construct(std.wm* _this, std.tx* _Al)
    {
        return _this;
    }

    [SpecialName]
    internal static std.tx* CopyAssign(std.tx* _this, std.tx* b)
    {
        return _this;
    }

    internal static std.wn* Construct(std.wn* _this, std.tx* _Al)
    {
        return _this;
    }

    /// <summary>
    /// Checks that _Off lies within [first, first + size] of the container, so the end position
    /// itself is accepted. Example: first 5 and size 3 accept offsets 5 through 8.
    /// </summary>
    internal static std.wf* Construct(std.wf* _this, uint _Off, std._Container_base* _Pdeque)
    {
        ((int*)_this)[0] = 0;
        if (_Pdeque == null
            || !(((uint*)_Pdeque)[3] <= _Off && _Off <= ((uint*)_Pdeque)[3] + ((uint*)_Pdeque)[4]))
        {
            _invalid_parameter_noinfo();
        }
        ((std._Container_base**)_this)[1] = _Pdeque;
        ((uint*)_this)[2] = _Off;
        return _this;
    }

    internal static std.wk* Construct(std.wk* _this, uint _Off, std._Container_base* _Pdeque)
    {
        ((int*)_this)[0] = 0;
        if (_Pdeque == null
            || !(((uint*)_Pdeque)[3] <= _Off && _Off <= ((uint*)_Pdeque)[3] + ((uint*)_Pdeque)[4]))
        {
            _invalid_parameter_noinfo();
        }
        ((std._Container_base**)_this)[1] = _Pdeque;
        ((uint*)_this)[2] = _Off;
        return _this;
    }

    /// <summary>
    /// The container is stored inline at the start of the holder.
    /// </summary>
    internal static std.nz* AsRange(boost.foreach_detail_.auto_any_base* _this)
    {
        return (std.nz*)_this;
    }

    /// <summary>
    /// Same result as Begin(std.nz*, std.wf*) with the roles swapped: _this is the iterator being
    /// filled.
    /// </summary>
    internal static std.wf* RangeBegin(std.wf* _this, std.nz* r)
    {
        uint d_f = ((uint*)r)[3];
        uint _Myfirst = d_f;
        uint d_s = ((uint*)r)[4];
        uint _Mylast = ((uint)(d_f + d_s));
        ((int*)_this)[0] = 0;
        if (_Myfirst > _Mylast)
        {
            _invalid_parameter_noinfo();
        }
        ((std.nz**)_this)[1] = r;
        ((uint*)_this)[2] = _Myfirst;
        return _this;
    }

    internal static std.wf* RangeEnd(std.wf* _this, std.nz* r)
    {
    uint d_f = ((uint*)r)[3];
    uint _Myfirst = d_f;
    uint d_s = ((uint*)r)[4];
    uint _Mylast = ((uint)(d_f + d_s));
    ((int*)_this)[0] = 0;
    if (_Myfirst > _Mylast)
    {
        _invalid_parameter_noinfo();
    }
    ((std.nz**)_this)[1] = r;
    ((uint*)_this)[2] = _Mylast;
    return _this;
    }

    internal static std.wf* AsIterator(boost.foreach_detail_.auto_any_base* _this)
    {
        return (std.wf*)_this;
    }

    internal static std.lp* Contain(std.lp* v)
    {
        return v;
    }

    internal static std.lp** AsRangePointer(boost.foreach_detail_.auto_any_base* _this)
    {
        return (std.lp**)_this;
    }

    internal static std.lp* Unwrap(std.lp* t)
    {
        return t;
    }

    /// <summary>
    /// Same result as End(std.jg*): the end position is the head node in the tree's word 1.
    /// </summary>
    internal static std.jg.iterator* RangeEnd(std.jg.iterator* _this, std.lp* r)
    {
        ((std.rz._Node**)_this)[1] = ((std.rz._Node**)r)[1];
        ((std.lp**)_this)[0] = r;
        return _this;
    }

    internal static std.jg.iterator* AsTreeIterator(boost.foreach_detail_.auto_any_base* _this)
    {
        return (std.jg.iterator*)_this;
    }

    /// <summary>
    /// Strings need teardown for each element, so they get the non-scalar tag. uint pointers get
    /// the scalar tag, whose DestroyRange does nothing.
    /// </summary>
    internal static std._Nonscalar_ptr_iterator_tag PointerCategory(std.basic_string** _this, std.basic_string** b)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    internal static std._Scalar_ptr_iterator_tag PointerCategory(uint** _this, uint** b)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    internal static void DestroyRange(uint* _First, uint* _Last, std.uint_allocator* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
        // intentionally left blank
    }

    internal static void DestroyRange(std.basic_string* _First, std.basic_string* _Last, std.string_allocator* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
    while (_First != _Last)
    {
            StringDestroy(_First);
            _First = (std.basic_string*)((byte*)_First + 28);
    }
    }

    internal static std.ua* Construct(std.ua* _this, std.tx* b)
    {
        return _this;
    }

    /// <summary>
    /// Copy-constructs _Val into _Ptr when _Ptr is not null. If StringConstruct throws, constructed
    /// stays false and the finally calls the two-argument delete, which frees nothing.
    /// </summary>
    internal static void ConstructElement(std.string_allocator* _this, std.basic_string* _Ptr, std.basic_string* _Val)
    {
    bool constructed = false;
    try
    {
        if (_Ptr != null)
            StringConstruct(_Ptr, _Val);
        constructed = true;
    }
    finally
    {
        if (!constructed)
            delete(_Ptr, _Ptr);
    }
    }

    internal static void DestroyElement(std.string_allocator* _this, std.basic_string* _Ptr)
    {
        StringDestroy(_Ptr);
    }

    /// <summary>
    /// Continuation bytes after a UTF-8 lead byte, or -1 for bytes that cannot start a sequence.
    /// 128 to 191 are continuation bytes and 192 to 193 would only start overlong forms, so 128 to
    /// 193 give -1. Leads above 244 would encode values past 1114111. Example: 226 gives 2.
    /// </summary>
    internal static int Utf8TrailingBytes(sbyte ci)
    {
    byte c = (byte)(ci);
    if (c < 128U)
    {
    return 0;
    }
    else if (c < 194U)
    {
    return -1;
    }
    else if (c < 224U)
    {
    return 1;
    }
    else if (c < 240U)
    {
    return 2;
    }
    else if (c <= 244U)
    {
        return 3;
    }
    else
    {
    return -1;
    };
    }

    /// <summary>
    /// An inserter on a wide string: word 1 holds the string, and Assign appends each character
    /// through WStringPushBack.
    /// </summary>
    internal static std.jo* Construct(std.jo* _this, std.wstring* _Cont)
    {
    ((int*)_this)[0] = 0;
    ((std.wstring**)_this)[1] = _Cont;
    return _this;
    }

    [SpecialName]
    internal static std.ws* CopyAssign(std.ws* _this, std.ws* _Right)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)_Right)[1];
    ((uint*)_this)[2] = ((uint*)_Right)[2];
    return _this;
    }

    [SpecialName]
    internal static std.wt* CopyAssign(std.wt* _this, std.wt* _Right)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)_Right)[1];
    ((uint*)_this)[2] = ((uint*)_Right)[2];
    return _this;
    }

    internal static std.lp* Contain(std.lp* v, int __unnamed001)
    {
        return v;
    }

    internal static boost.detail.wv* Construct(boost.detail.wv* _this, std.lp* v)
    {
        ((std.lp**)_this)[0] = v;
        return _this;
    }

    internal static std.lp* Get(boost.detail.wv* _this)
    {
        return ((std.lp**)_this)[0];
    }

    internal static std._Outit* Construct(std._Outit* _this)
    {
        ((int*)_this)[0] = 0;
        return _this;
    }

    internal static std.ww* Construct(std.ww* _this)
    {
        ((uint*)_this)[0] = 0;
        return _this;
    }

    internal static std.wf* Begin(std.wf* _this, std.nz* c)
    {
        uint d_f = ((uint*)c)[3];
        uint _Myfirst = d_f;
        uint d_s = ((uint*)c)[4];
        uint _Mylast = ((uint)(d_f + d_s));
        ((int*)_this)[0] = 0;
        if (_Myfirst > _Mylast)
        {
            _invalid_parameter_noinfo();
        }
        ((std.nz**)_this)[1] = c;
        ((uint*)_this)[2] = _Myfirst;
        return _this;
    }

    internal static std.wf* End(std.wf* _this, std.nz* c)
    {
        uint d_f = ((uint*)c)[3];
        uint _Myfirst = d_f;
        uint d_s = ((uint*)c)[4];
        uint _Mylast = ((uint)(d_f + d_s));
        ((int*)_this)[0] = 0;
        if (_Myfirst > _Mylast)
        {
            _invalid_parameter_noinfo();
        }
        ((std.nz**)_this)[1] = c;
        ((uint*)_this)[2] = _Mylast;
        return _this;
    }

    internal static std.jg.iterator* End(std.jg.iterator* _this, std.lp* c)
    {
    ((std.rz._Node**)_this)[1] = ((std.rz._Node**)c)[1];
    ((std.lp**)_this)[0] = c;
    return _this;
    }

    internal static std.basic_string* CheckedBase(std.ix* _It)
    {
        return ((std.basic_string**)_It)[1];
    }

    internal static std._Nonscalar_ptr_iterator_tag PointerCategory(std.ix* _this, std.basic_string** b)
    {
    std._Nonscalar_ptr_iterator_tag _Ret = default;
    return _Ret;
    }

    internal static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* _this, std.wf* b)
    {
        return _this;
    }

    internal static void ConstructObject(std.basic_string* _Ptr, std.basic_string* _Val)
    {
    bool constructed = false;
    try
    {
        if (_Ptr != null)
            StringConstruct(_Ptr, _Val);
        constructed = true;
    }
    finally
    {
        if (!constructed)
            delete(_Ptr, _Ptr);
    }
    }

    internal static void DestroyObject(std.basic_string* _Ptr)
    {
        StringDestroy(_Ptr);
    }

    internal static void* DeletingDestroy(std.basic_string* _this, uint b)
    {
    StringDestroy(_this);
    if ((b & 1) != 0)
        delete(_this);
    return _this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotEqual(std.wf* _this, std.wf* _Right)
    {
        uint _Myproxy = ((uint*)_this)[1];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[1])
        {
            _invalid_parameter_noinfo();
        }
        return ((uint*)_this)[2] != ((uint*)_Right)[2];
    }

    /// <summary>
    /// Both branches compute _Off0 - _Off in unsigned arithmetic, and the cast to int turns a
    /// wrapped result into a negative count. Example: offsets 3 and 7 give 4294967292, which
    /// becomes -4.
    /// </summary>
    internal static int Difference(std.wk* _this, std.wf* _Right)
    {
        uint _Myproxy = ((uint*)_this)[1];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[1])
        {
            _invalid_parameter_noinfo();
        }
        uint _Off = ((uint)(((int*)_Right)[2]));
        uint _Off0 = ((uint)(((int*)_this)[2]));
        return (int)((_Off <= _Off0) ? (_Off0 - _Off) : (_Off0 - _Off));
    }

    /// <summary>
    /// Appends the first character at _Val; the inserter itself does not move.
    /// </summary>
    internal static std.jo* Assign(std.jo* _this, char* _Val)
    {
        WStringPushBack(((std.wstring**)_this)[1], (char)(((ushort*)_Val)[0U]));
        return _this;
    }

    /// <summary>
    /// Returns itself, so assigning through the dereferenced inserter appends.
    /// </summary>
    internal static std.jo* Dereference(std.jo* _this)
    {
        return _this;
    }

    /// <summary>
    /// Same wrapped-subtraction rule as Difference(std.wk*, std.wf*), after the same proxy check.
    /// </summary>
    internal static int Difference(std.wf* _this, std.wf* _Right)
    {
        uint _Myproxy = ((uint*)_this)[1];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_Right)[1])
        {
            _invalid_parameter_noinfo();
        }
        uint _Off = ((uint)(((int*)_Right)[2]));
        uint _Off0 = ((uint)(((int*)_this)[2]));
        return (int)((_Off <= _Off0) ? (_Off0 - _Off) : (_Off0 - _Off));
    }

    /// <summary>
    /// Reads the element by treating this position as a std.wf for cpp.
    /// </summary>
    internal static boost.ls* Dereference(std.wk* _this)
    {
        return cpp((std.wf*)_this);
    }

    internal static uint MaxSize(std.nz* _this)
    {
        return 536870911;
    }

    internal static uint MaxSize(std.tx* _this)
    {
        return 536870911;
    }

    internal static std.basic_string* CheckedBase(std.ix* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        return ((std.basic_string**)_It)[1];
    }

    /// <summary>
    /// Copies raw pointer values. The byte count is count * 4 for 32-bit pointers, memmove_s
    /// handles overlapping ranges, and the result points just past the copied block. Example: 3
    /// pointers move 12 bytes and return _Dest + 3. An empty range returns _Dest without calling
    /// memmove_s.
    /// </summary>
    internal static boost.ls** CopyRange(boost.ls** _First, boost.ls** _Last, boost.ls** _Dest, std.ua* _Al)
    {
    uint count = (uint)(_Last - _First);
    int n = (int)count * 4;
    boost.ls** _Next = (boost.ls**)((byte*)_Dest + n);
    if (count > 0)
        memmove_s(_Dest, (uint)(n), _First, (uint)(n));
    return _Next;
    }

    /// <summary>
    /// Writes the same pointer value into _Count slots in a row; a _Count of 0 writes nothing.
    /// </summary>
    internal static void FillN(boost.ls** _First, uint _Count, boost.ls** _Val, std.ua* _Al)
    {
    boost.ls** _Next = _First;
    for (uint _Num = _Count; 0 < _Num; --_Num)
        *_Next++ = *_Val;
    }

    /// <summary>
    /// Nothing is done for a range of raw pointers.
    /// </summary>
    internal static void DestroyRange(boost.ls** _First, boost.ls** _Last, std.ua* _Al)
    {
        // intentionally left blank
    }

    [SpecialName]
    internal static std.xp* CopyAssign(std.xp* _this, std.xp* b)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)b)[1];
    ((uint*)_this)[2] = ((uint*)b)[2];
    return _this;
    }

    /// <summary>
    /// Optional locale layout: byte 0 is the engaged flag and the locale sits at offset 4. The
    /// locale is destroyed only when the optional is engaged, and the flag is then cleared, so a
    /// second call does nothing.
    /// </summary>
    internal static void Destroy(boost.xq* _this)
    {
        if (*(byte*)_this != 0)
        {
            LocaleDestroy((std.locale*)((byte*)_this + 4));
            *(sbyte*)_this = 0;
        }
    }

    internal static std.basic_string* Pointer(std.ix* _this)
    {
        return ((std.basic_string**)_this)[1];
    }

    /// <summary>
    /// Destroying the format-item vector is exactly Tidy.
    /// </summary>
    internal static void Destroy(std.format_item_vector* _this)
    {
        Tidy(_this);
    }

    [SpecialName]
    internal static std.xo* CopyAssign(std.xo* _this, std.xo* _Right)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)_Right)[1];
    ((uint*)_this)[2] = ((uint*)_Right)[2];
    return _this;
    }

    internal static void Destroy(boost.optional_detail.xx* _this)
    {
        if (*(byte*)_this != 0)
        {
            LocaleDestroy((std.locale*)((byte*)_this + 4));
            *(sbyte*)_this = 0;
        }
    }

    /// <summary>
    /// Destroys each 100-byte format item from first up to last, frees the block and clears the
    /// three pointers.
    /// </summary>
    internal static void Tidy(std.format_item_vector* _this)
    {
    boost.io.detail.format_item* _Myfirst = ((boost.io.detail.format_item**)_this)[1];
    if (_Myfirst != null)
    {
    boost.io.detail.format_item* _Mylast = ((boost.io.detail.format_item**)_this)[2];
    for (boost.io.detail.format_item* _Ptr = _Myfirst; _Ptr != _Mylast; _Ptr = (boost.io.detail.format_item*)((byte*)_Ptr + 100))
    {
    DestroyFormatItem(_Ptr);
    }
    delete(_Myfirst);
    }
    ((int*)_this)[1] = 0;
    ((int*)_this)[2] = 0;
    ((int*)_this)[3] = 0;
    }

    /// <summary>
    /// Same steps as Destroy(boost.optional_detail.xx*).
    /// </summary>
    internal static void Reset(boost.optional_detail.xx* _this)
    {
        if (*(byte*)_this != 0)
        {
            LocaleDestroy((std.locale*)((byte*)_this + 4));
            *(sbyte*)_this = 0;
        }
    }

    internal static void DestroyRange(std.format_item_vector* _this, boost.io.detail.format_item* _First, boost.io.detail.format_item* _Last)
    {
    boost.io.detail.format_item* _Ptr = _First;
    while (_Ptr != _Last)
    {
        DestroyFormatItem(_Ptr);
        _Ptr = (boost.io.detail.format_item*)((byte*)_Ptr + 100);
    }
    }

    /// <summary>
    /// The count is ignored; the whole block goes to delete.
    /// </summary>
    internal static void Deallocate(std.format_item_allocator* _this, boost.io.detail.format_item* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys without checking the flag, so the caller must already know the optional is engaged.
    /// </summary>
    internal static void DestroyImpl(boost.optional_detail.xx* _this, boost.mpl.ju b)
    {
        LocaleDestroy((std.locale*)((byte*)_this + 4));
        *(sbyte*)_this = 0;
    }

    /// <summary>
    /// GetImpl, GetPointer, GetAddress and Storage all return offset 4 whatever the flag says;
    /// reading through them needs the optional to be engaged.
    /// </summary>
    internal static std.locale* GetImpl(boost.optional_detail.xx* _this)
    {
        return (std.locale*)((byte*)_this + 4);
    }

    internal static std.locale* GetPointer(boost.optional_detail.xx* _this)
    {
        return (std.locale*)((byte*)_this + 4);
    }

    internal static std.locale* CastPointer(boost.optional_detail.xx* _this, std.locale* p, boost.mpl.ju __unnamed001)
    {
        return p;
    }

    /// <summary>
    /// Here the storage begins at the object's own address, unlike xx, where it sits at offset 4.
    /// </summary>
    internal static void* StorageAddress(boost.optional_detail.yb* _this)
    {
        return (void*)_this;
    }

    /// <summary>
    /// Seeks within a string-like buffer. The high-water mark at offset 60 is first raised to the
    /// put pointer, since written text may reach past it. Bit 1 of which selects the get area and
    /// bit 2 the put area. A way of 0 is relative to the area's start, 1 to the current position
    /// and 2 to the mark. A target outside the area's start and the mark gives -1; otherwise the
    /// result holds the relative offset applied.
    /// </summary>
    internal static std.el* SeekOff(boost.io.xt* _this, std.el* b, int off, int way, int which)
    {
    std.streambuf* buffer = (std.streambuf*)_this;
    sbyte** putend = (sbyte**)((byte*)_this + 60);
    if (PPtr(buffer) != null && *putend < PPtr(buffer))
    {
        *putend = PPtr(buffer);
    }
    if ((which & 1) != 0 && GPtr(buffer) != null)
    {
        if (way == 2)
        {
            // Example: eback 100, gptr 110, mark 130 and off -5 with way 2 give off = 20 - 5 = 15
            // and a target of 125. That is in range, so gptr moves to 125.
            off = (int)(*putend - GPtr(buffer)) + off;
        }
        else if (way == 0)
        {
            off = (int)(EBack(buffer) - GPtr(buffer)) + off;
        }
        else if (way != 1 || (which & 2) != 0)
        {
            // Any other way, and a relative seek that also names the put area, fails with -1.
            return Construct(b, -1);
        }
        sbyte* _Newoff = GPtr(buffer) + off;
        if (EBack(buffer) <= _Newoff && !(_Newoff > *putend))
        {
            GBump(buffer, off);
            // When both areas were requested, the put pointer is moved to the same address as the
            // get pointer.
            if ((which & 2) != 0 && PPtr(buffer) != null)
            {
                PBump(buffer, (int)(GPtr(buffer) - PPtr(buffer)));
            }
        }
        else
        {
            off = -1;
        }
    }
    else if ((which & 2) != 0 && PPtr(buffer) != null)
    {
        // Put-area seeks accept only way 0 or 2; a relative seek returns -1.
        if (way == 2)
        {
            off = (int)(*putend - PPtr(buffer)) + off;
        }
        else if (way == 0)
        {
            off = (int)(PBase(buffer) - PPtr(buffer)) + off;
        }
        else
        {
            return Construct(b, -1);
        }
        sbyte* _Newoff = PPtr(buffer) + off;
        if (PBase(buffer) <= _Newoff && !(_Newoff > *putend))
        {
            PBump(buffer, off);
        }
        else
        {
            off = -1;
        }
    }
    else
    {
        off = -1;
    }
    return Construct(b, off);
    }

    /// <summary>
    /// Returns the next character without consuming it, or -1. When the get area is used up, bit 1
    /// of the mode word at offset 68 is set and a put area exists, the get area's end is moved to
    /// the high-water mark, so characters written since can be read.
    /// </summary>
    internal static int Underflow(boost.io.xt* _this)
    {
        std.streambuf* buffer = (std.streambuf*)_this;
        sbyte** putend = (sbyte**)((byte*)_this + 60);
        if (GPtr(buffer) == null)
            return -1;
        else if (GPtr(buffer) < EGPtr(buffer))
            return ToIntType(GPtr(buffer));
        else if ((((int*)_this)[17] & 1) != 0 && PPtr(buffer) != null)
        {
            // Example: gptr 120, pptr 125 and mark 122. Since gptr < pptr, the mark rises to 125
            // and the get area becomes [eback, 120, 125).
            if (GPtr(buffer) < PPtr(buffer) || !(GPtr(buffer) >= *putend))
            {
                if (!(*putend >= PPtr(buffer)))
                    *putend = PPtr(buffer);
                SetG(buffer, EBack(buffer), GPtr(buffer), *putend);
                return ToIntType(GPtr(buffer));
            }
        }
        return -1;
    }

    /// <summary>
    /// When the owned-buffer flag at offset 64 is set, frees the block from eback to the end of the
    /// put area, or of the get area when there is no put area, through the allocator at offset 72.
    /// It then clears the flag, both areas and the high-water mark, whether or not anything was
    /// freed.
    /// </summary>
    internal static void ClearBuffer(boost.io.xt* _this)
    {
        std.streambuf* buffer = (std.streambuf*)_this;
        if (*((byte*)_this + 64) != 0)
        {
            sbyte* ptr;
            if (PPtr(buffer) != null)
                ptr = EPPtr(buffer);
            else
                ptr = EGPtr(buffer);
            AllocatorDeallocate((std.ee*)((byte*)_this + 72), EBack(buffer), (uint)(int)(ptr - EBack(buffer)));
        }
        *((sbyte*)_this + 64) = 0;
        SetG(buffer, null, null, null);
        SetP(buffer, null, null);
        *(sbyte**)((byte*)_this + 60) = null;
    }

    /// <summary>
    /// Adds the distance to *_Off instead of overwriting it, so callers start it at 0. Example:
    /// offsets 2 and 9 add 7.
    /// </summary>
    internal static void Distance(std.wf* _First, std.wf* _Last, uint* _Off, std.random_access_iterator_tag __unnamed003)
    {
        uint _Myproxy = ((uint*)_Last)[1];
        if (_Myproxy == 0 || _Myproxy != ((uint*)_First)[1])
        {
        _invalid_parameter_noinfo();
        }
        uint _Off0 = ((uint)(((int*)_First)[2]));
        uint _Off1 = ((uint)(((int*)_Last)[2]));
        uint _Inc = (_Off0 <= _Off1) ? (_Off1 - _Off0) : (_Off1 - _Off0);
        _Off[0U] = _Off[0U] + _Inc;
    }

    internal static std.xo* Construct(std.xo* _this, std.wf* _It)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)_It)[1];
    ((int*)_this)[2] = ((int*)_It)[2];
    return _this;
    }

    internal static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* _this, std.wf* b, std.wk* c)
    {
        return _this;
    }

    internal static std._Nonscalar_ptr_iterator_tag PointerCategory(std.wf* _this, std.wk* b)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    internal static std.xp* Construct(std.xp* _this, std.wk* _It)
    {
    ((int*)_this)[0] = 0;
    ((int*)_this)[1] = ((int*)_It)[1];
    ((int*)_this)[2] = ((int*)_It)[2];
    return _this;
    }

    internal static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* _this, std.wk* b, std.wk* c)
    {
        return _this;
    }

    internal static std._Nonscalar_ptr_iterator_tag PointerCategory(std.wk* _this, std.wk* b)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    internal static boost.ls** CheckedBase(boost.ls*** _It)
    {
        return *_It;
    }

    internal static std._Scalar_ptr_iterator_tag PointerCategory(boost.ls*** _this, boost.ls*** b)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    internal static boost.ls** CopyRange(boost.ls** _First, boost.ls** _Last, boost.ls** _Dest, std.ua* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
    uint count = (uint)(_Last - _First);
    int n = (int)count * 4;
    boost.ls** _Next = (boost.ls**)((byte*)_Dest + n);
    if (count > 0)
        memmove_s(_Dest, (uint)(n), _First, (uint)(n));
    return _Next;
    }

    internal static void FillN(boost.ls** _First, uint _Count, boost.ls** _Val, std.ua* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
    boost.ls** _Next = _First;
    for (uint _Num = _Count; 0 < _Num; --_Num)
        *_Next++ = *_Val;
    }

    internal static void DestroyRange(boost.ls** _First, boost.ls** _Last, std.ua* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
        // intentionally left blank
    }

    internal static void DestroyRange(boost.io.detail.format_item* _First, boost.io.detail.format_item* _Last, std.format_item_allocator* _Al)
    {
        boost.io.detail.format_item* _Ptr = _First;
        while (_Ptr != _Last)
        {
            DestroyFormatItem(_Ptr);
            _Ptr = (boost.io.detail.format_item*)((byte*)_Ptr + 100);
        }
    }

    /// <summary>
    /// Copies word 0 directly and the vector at offset 4 through AssignUIntVector.
    /// </summary>
    [SpecialName]
    internal static std.xr* CopyAssign(std.xr* _this, std.xr* b)
    {
        ((int*)_this)[0] = ((int*)b)[0];
        AssignUIntVector((std.uint_vector*)((byte*)_this + 4), (std.uint_vector*)((byte*)b + 4));
        return _this;
    }

    /// <summary>
    /// Clears the target's flag, then copy-constructs the locale only when rhs is engaged, setting
    /// the flag back to 1.
    /// </summary>
    [SpecialName]
    internal static boost.xq* CopyAssign(boost.xq* _this, boost.xq* rhs)
    {
        *(sbyte*)_this = 0;
        if (*(byte*)rhs != 0)
        {
            std.locale* _Myptr = (std.locale*)((byte*)_this + 4);
            if (_Myptr != null)
                LocaleCopy(_Myptr, (std.locale*)((byte*)rhs + 4));
            *(sbyte*)_this = 1;
        }
        return _this;
    }

    /// <summary>
    /// Format items take 100 bytes each. Example: a 300-byte span holds 3 items.
    /// </summary>
    internal static uint Size(std.format_item_vector* _this)
    {
        boost.io.detail.format_item* _Myfirst = ((boost.io.detail.format_item**)_this)[1];
        return _Myfirst != null ? (uint)((int)((byte*)((boost.io.detail.format_item**)_this)[2] - (byte*)_Myfirst) / 100) : 0u;
    }

    /// <summary>
    /// Same wrapped-subtraction rule as the other Difference methods, without any proxy check.
    /// </summary>
    internal static int Difference(std.xo* _this, std.xo* _Right)
    {
        uint _Off = ((uint*)_Right)[2];
        uint _Off0 = ((uint*)_this)[2];
        return (int)((_Off <= _Off0) ? (_Off0 - _Off) : (_Off0 - _Off));
    }

    internal static int Difference(std.xp* _this, std.xo* _Right)
    {
        uint _Off = ((uint*)_Right)[2];
        uint _Off0 = ((uint*)_this)[2];
        return (int)((_Off <= _Off0) ? (_Off0 - _Off) : (_Off0 - _Off));
    }

    [SpecialName]
    internal static boost.optional_detail.xx* CopyAssign(boost.optional_detail.xx* _this, boost.optional_detail.xx* rhs)
    {
        *(sbyte*)_this = 0;
        if (*(byte*)rhs != 0)
        {
            std.locale* _Myptr = (std.locale*)((byte*)_this + 4);
            if (_Myptr != null)
                LocaleCopy(_Myptr, (std.locale*)((byte*)rhs + 4));
            *(sbyte*)_this = 1;
        }
        return _this;
    }

    /// <summary>
    /// Same checked-iterator steps as Begin(std.string_vector*, ...), with 4-byte elements.
    /// </summary>
    internal static std.jx* Begin(std.uint_vector* _this, std.jx* b)
    {
        uint* _Myptr = ((uint**)_this)[1];
        ((int*)b)[0] = 0;
        if (!(_Myptr <= ((uint**)_this)[2]))
        {
            _invalid_parameter_noinfo();
        }
        ((std.uint_vector**)b)[0] = _this;
        ((uint**)b)[1] = _Myptr;
        return b;
    }

    internal static std.jx* End(std.uint_vector* _this, std.jx* b)
    {
        uint* _Myptr = ((uint**)_this)[2];
        ((int*)b)[0] = 0;
        if (!(((uint**)_this)[1] <= _Myptr))
        {
            _invalid_parameter_noinfo();
        }
        ((std.uint_vector**)b)[0] = _this;
        ((uint**)b)[1] = _Myptr;
        return b;
    }

    internal static std.jy* Begin(std.format_item_vector* _this, std.jy* b)
    {
        boost.io.detail.format_item* _Myptr = ((boost.io.detail.format_item**)_this)[1];
        ((int*)b)[0] = 0;
        if (!(_Myptr <= ((boost.io.detail.format_item**)_this)[2]))
        {
            _invalid_parameter_noinfo();
        }
        ((std.format_item_vector**)b)[0] = _this;
        ((boost.io.detail.format_item**)b)[1] = _Myptr;
        return b;
    }

    internal static std.jy* End(std.format_item_vector* _this, std.jy* b)
    {
        boost.io.detail.format_item* _Myptr = ((boost.io.detail.format_item**)_this)[2];
        ((int*)b)[0] = 0;
        if (!(((boost.io.detail.format_item**)_this)[1] <= _Myptr))
        {
            _invalid_parameter_noinfo();
        }
        ((std.format_item_vector**)b)[0] = _this;
        ((boost.io.detail.format_item**)b)[1] = _Myptr;
        return b;
    }

    /// <summary>
    /// Same steps as the other Buy methods with 100-byte elements. 42949672 is 4294967295 / 100,
    /// the most items whose byte size fits in 32 bits.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Buy(std.format_item_vector* _this, uint _Capacity)
    {
        ((int*)_this)[1] = 0;
        ((int*)_this)[2] = 0;
        ((int*)_this)[3] = 0;
        if (_Capacity != 0)
        {
            if (42949672u < _Capacity)
                FormatItemVectorLengthError();
            boost.io.detail.format_item* _Ptr = FormatItemAllocatorAllocate((std.format_item_allocator*)_this, _Capacity);
            ((boost.io.detail.format_item**)_this)[1] = _Ptr;
            ((boost.io.detail.format_item**)_this)[2] = _Ptr;
            ((boost.io.detail.format_item**)_this)[3] = (boost.io.detail.format_item*)((byte*)_Ptr + _Capacity * 100);
            return true;
        }
        else
        {
            return false;
        }
    }

    internal static std.yj* Construct(std.yj* _this, std.format_item_allocator* _Al)
    {
        return _this;
    }

    [SpecialName]
    internal static std.format_item_allocator* CopyAssign(std.format_item_allocator* _this, std.format_item_allocator* b)
    {
        return _this;
    }

    /// <summary>
    /// Byte 0 is the engaged flag.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitialized(boost.optional_detail.xx* _this)
    {
        return *(byte*)_this != 0;
    }

    /// <summary>
    /// Copy-constructs val into the storage at offset 4 and marks the optional engaged.
    /// </summary>
    internal static void ConstructValue(boost.optional_detail.xx* _this, std.locale* val)
    {
        std.locale* _Myptr = (std.locale*)((byte*)_this + 4);
        if (_Myptr != null)
            LocaleCopy(_Myptr, val);
        *(sbyte*)_this = 1;
    }

    internal static std.locale* GetAddress(boost.optional_detail.xx* _this)
    {
        return (std.locale*)((byte*)_this + 4);
    }

    internal static uint MaxSize(std.format_item_vector* _this)
    {
        return 42949672;
    }

    /// <summary>
    /// Requires _Ptr to lie between the vector's first and last, inclusive, before recording it.
    /// </summary>
    internal static std.jx* Construct(std.jx* _this, uint* _Ptr, std._Container_base* _Pvector)
    {
        ((int*)_this)[0] = 0;
        if (_Pvector == null
            || ((uint**)_Pvector)[1] > _Ptr || _Ptr > ((uint**)_Pvector)[2])
        {
            _invalid_parameter_noinfo();
        }
        ((std._Container_base**)_this)[0] = _Pvector;
        ((uint**)_this)[1] = _Ptr;
        return _this;
    }

    internal static std.jy* Construct(std.jy* _this, boost.io.detail.format_item* _Ptr, std._Container_base* _Pvector)
    {
        ((int*)_this)[0] = 0;
        if (_Pvector == null
            || ((boost.io.detail.format_item**)_Pvector)[1] > _Ptr || _Ptr > ((boost.io.detail.format_item**)_Pvector)[2])
        {
            _invalid_parameter_noinfo();
        }
        ((std._Container_base**)_this)[0] = _Pvector;
        ((boost.io.detail.format_item**)_this)[1] = _Ptr;
        return _this;
    }

    internal static std.yk* Construct(std.yk* _this)
    {
        ((int*)_this)[0] = 0;
        return _this;
    }

    internal static std.yl* Construct(std.yl* _this)
    {
        ((int*)_this)[0] = 0;
        return _this;
    }

    internal static std.locale* Storage(boost.optional_detail.xx* _this)
    {
        return (std.locale*)((byte*)_this + 4);
    }

    internal static std.locale* CastPointerConst(boost.optional_detail.xx* _this, std.locale* p, boost.mpl.ju __unnamed001)
    {
        return p;
    }

    internal static uint MaxSize(std.format_item_allocator* _this)
    {
        return 42949672;
    }

    internal static void* StorageAddressConst(boost.optional_detail.yb* _this)
    {
        return (void*)_this;
    }

    internal static std.xo* Construct(std.xo* _this, std.wf* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)_It)[1];
        ((int*)_this)[2] = ((int*)_It)[2];
        return _this;
    }

    /// <summary>
    /// Copies element by element through cyi and cye, advancing both offsets until _First reaches
    /// _Last. Returns an iterator at the destination's final position.
    /// </summary>
    internal static std.xp* CopyRange(std.xp* _this, std.xo* _First, std.xo* _Last, std.xp* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        while (((int*)_First)[2] != ((int*)_Last)[2])
        {
            cye(cyi((std.xo*)_Dest), cyi(_First));
            ((int*)_Dest)[2] = ((int*)_Dest)[2] + 1;
            ((int*)_First)[2] = ((int*)_First)[2] + 1;
        }
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)_Dest)[1];
        ((int*)_this)[2] = ((int*)_Dest)[2];
        return _this;
    }

    internal static std.xp* Construct(std.xp* _this, std.wk* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)_It)[1];
        ((int*)_this)[2] = ((int*)_It)[2];
        return _this;
    }

    internal static std.xp* CopyRange(std.xp* _this, std.xp* _First, std.xp* _Last, std.xp* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        while (((int*)_First)[2] != ((int*)_Last)[2])
        {
            boost.ls* value = cyi((std.xo*)_First);
            cye(cyi((std.xo*)_Dest), value);
            ((int*)_Dest)[2] = ((int*)_Dest)[2] + 1;
            ((int*)_First)[2] = ((int*)_First)[2] + 1;
        }
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)_Dest)[1];
        ((int*)_this)[2] = ((int*)_Dest)[2];
        return _this;
    }

    /// <summary>
    /// Walks both ranges down from their ends, decrementing before each copy, so a destination
    /// overlapping the source from above is read before it is overwritten. Example: copying [0, 3)
    /// with the destination ending at 5 writes offsets 4, 3 and then 2.
    /// </summary>
    internal static std.xp* CopyBackward(std.xp* _this, std.xp* _First, std.xp* _Last, std.xp* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        while (((int*)_First)[2] != ((int*)_Last)[2])
        {
            ((int*)_Last)[2] = ((int*)_Last)[2] - 1;
            boost.ls* value = cyi((std.xo*)_Last);
            ((int*)_Dest)[2] = ((int*)_Dest)[2] - 1;
            cye(cyi((std.xo*)_Dest), value);
        }
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)_Dest)[1];
        ((int*)_this)[2] = ((int*)_Dest)[2];
        return _this;
    }

    internal static boost.ls** CheckedBase(boost.ls*** _It, std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return *_It;
    }

    internal static void FillN(boost.ls** _First, uint _Count, boost.ls** _Val)
    {
        boost.ls** _Next = _First;
        for (uint _Num = _Count; 0 < _Num; --_Num)
            *_Next++ = *_Val;
    }

    internal static std._Nonscalar_ptr_iterator_tag PointerCategory(boost.io.detail.format_item** _this, boost.io.detail.format_item** b)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    internal static void DestroyRange(boost.io.detail.format_item* _First, boost.io.detail.format_item* _Last, std.format_item_allocator* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
    while (_First != _Last)
    {
            DestroyFormatItem(_First);
            _First = (boost.io.detail.format_item*)((byte*)_First + 100);
    }
    }

    internal static void Destroy(boost.io.detail.ys* _this)
    {
        boost.xq* _Ptr = (boost.xq*)((byte*)_this + 24);
        if (*(byte*)_Ptr != 0)
        {
            LocaleDestroy((std.locale*)((byte*)_Ptr + 4));
            *(sbyte*)_Ptr = 0;
        }
    }

    /// <summary>
    /// Copies the header fields word by word, with byte 8 as a single byte. Then copies the
    /// optional locale at offset 24 by the same engage-then-copy rule as CopyAssign(boost.xq*).
    /// </summary>
    [SpecialName]
    internal static boost.io.detail.ys* CopyAssign(boost.io.detail.ys* _this, boost.io.detail.ys* b)
    {
    ((int*)_this)[0] = ((int*)b)[0];
    ((int*)_this)[1] = ((int*)b)[1];
    ((sbyte*)_this)[8] = ((sbyte*)b)[8];
    ((int*)_this)[3] = ((int*)b)[3];
    ((int*)_this)[4] = ((int*)b)[4];
    ((int*)_this)[5] = ((int*)b)[5];
    boost.xq* _Right = (boost.xq*)((byte*)b + 24);
    boost.xq* _Ptr = (boost.xq*)((byte*)_this + 24);
    *(sbyte*)_Ptr = 0;
    byte _Right2 = *(byte*)_Right;
    if (_Right2 != 0)
    {
        std.locale* _Myptr = (std.locale*)((byte*)_Ptr + 4);
        if (_Myptr != null)
            LocaleCopy(_Myptr, (std.locale*)((byte*)_Right + 4));
        *(sbyte*)_Ptr = 1;
    }
    return _this;
    }

    /// <summary>
    /// Copies container and offset and clears word 0 of the result.
    /// </summary>
    internal static std.xo* ConvertTo(std.wf* _this, std.xo* b)
    {
        ((int*)b)[0] = 0;
        ((int*)b)[1] = ((int*)_this)[1];
        ((int*)b)[2] = ((int*)_this)[2];
        return b;
    }

    internal static std.xp* ConvertTo(std.wk* _this, std.xp* b)
    {
        ((int*)b)[0] = 0;
        ((int*)b)[1] = ((int*)_this)[1];
        ((int*)b)[2] = ((int*)_this)[2];
        return b;
    }

    internal static void DestroyElement(std.format_item_allocator* _this, boost.io.detail.format_item* _Ptr)
    {
        DestroyFormatItem(_Ptr);
    }

    /// <summary>
    /// Moves by one offset with no bounds check.
    /// </summary>
    internal static std.xo* Increment(std.xo* _this)
    {
    ((int*)_this)[2] = ((int*)_this)[2] + 1;
    return _this;
    }

    /// <summary>
    /// Compares only offsets; the containers are not checked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotEqual(std.xo* _this, std.xo* _Right)
    {
        return ((uint*)_this)[2] != ((uint*)_Right)[2];
    }

    internal static boost.ls* Dereference(std.xp* _this)
    {
        return cyi((std.xo*)_this);
    }

    internal static std.xp* Increment(std.xp* _this)
    {
    ((int*)_this)[2] = ((int*)_this)[2] + 1;
    return _this;
    }

    internal static std.xp* Decrement(std.xp* _this)
    {
    ((int*)_this)[2] = ((int*)_this)[2] + -1;
    return _this;
    }

    /// <summary>
    /// The shared pointer is two words, the object pointer and the count pointer. Both are
    /// exchanged without touching the count.
    /// </summary>
    internal static void Swap(boost.ls* _this, boost.ls* other)
    {
    MosaicManagerI* _Myptr = ((MosaicManagerI**)_this)[0];
    ((MosaicManagerI**)_this)[0] = ((MosaicManagerI**)other)[0];
    ((MosaicManagerI**)other)[0] = _Myptr;
    boost.detail.sp_counted_base* _Ptr = ((boost.detail.sp_counted_base**)other)[1];
    ((boost.detail.sp_counted_base**)other)[1] = ((boost.detail.sp_counted_base**)_this)[1];
    ((boost.detail.sp_counted_base**)_this)[1] = _Ptr;
    }

    /// <summary>
    /// Unlike the checked Construct overloads, this makes no range check.
    /// </summary>
    internal static std.xo* Construct(std.xo* _this, uint _Off, std._Container_base* _Pdeque)
    {
        ((int*)_this)[0] = 0;
        ((std._Container_base**)_this)[1] = _Pdeque;
        ((uint*)_this)[2] = _Off;
        return _this;
    }

    /// <summary>
    /// Unsigned decrement: an offset of 0 wraps to 4294967295.
    /// </summary>
    internal static std.xo* Decrement(std.xo* _this)
    {
        ((uint*)_this)[2] = ((uint*)_this)[2] - 1;
        return _this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqual(std.xo* _this, std.xo* _Right)
    {
        return ((uint*)_this)[2] == ((uint*)_Right)[2];
    }

    internal static std.xp* Construct(std.xp* _this, uint _Off, std._Container_base* _Pdeque)
    {
    ((int*)_this)[0] = 0;
    ((std._Container_base**)_this)[1] = _Pdeque;
    ((uint*)_this)[2] = _Off;
    return _this;
    }

    /// <summary>
    /// Copies the position, then requires the source's proxy to be nonzero before adopting it,
    /// calling _invalid_parameter_noinfo when it is 0.
    /// </summary>
    [SpecialName]
    internal static std.yw* CopyAssign(std.yw* _this, std.yw* b)
    {
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)b)[1];
        ((uint*)_this)[2] = ((uint*)b)[2];
        if (((int*)b)[0] == 0)
        {
            _invalid_parameter_noinfo();
        }
        ((int*)_this)[0] = ((int*)b)[0];
        return _this;
    }

    [SpecialName]
    internal static std.yx* CopyAssign(std.yx* _this, std.yx* b)
    {
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)b)[1];
        ((uint*)_this)[2] = ((uint*)b)[2];
        if (((int*)b)[0] == 0)
        {
            _invalid_parameter_noinfo();
        }
        ((int*)_this)[0] = ((int*)b)[0];
        return _this;
    }

    [SpecialName]
    internal static std.za* CopyAssign(std.za* _this, std.za* _Right)
    {
        ((int*)_this)[0] = 0;
        ((int*)_this)[1] = ((int*)_Right)[1];
        ((uint*)_this)[2] = ((uint*)_Right)[2];
    if (((int*)_Right)[0] == 0)
    {
    _invalid_parameter_noinfo();
    }
    ((int*)_this)[0] = ((int*)_Right)[0];
    return _this;
    }

    internal static std.zb* Construct(std.zb* _this)
    {
        ((int*)_this)[0] = 0;
        return _this;
    }

    internal static std.random_access_iterator_tag* IteratorCategory(std.random_access_iterator_tag* _this, boost.ls*** b)
    {
        return _this;
    }

    internal static void FillN(boost.ls** _First, uint _Count, boost.ls** _Val, std.random_access_iterator_tag __unnamed003, std._Range_checked_iterator_tag __unnamed004)
    {
    boost.ls** _Next = _First;
    for (uint _Num = _Count; 0 < _Num; --_Num)
        *_Next++ = *_Val;
    }

    internal static void DestroyObject(boost.io.detail.format_item* _Ptr)
    {
        DestroyFormatItem(_Ptr);
    }

    /// <summary>
    /// Exchanges the two raw pointers.
    /// </summary>
    internal static void Swap(MosaicManagerI** _Left, MosaicManagerI** _Right)
    {
    MosaicManagerI* t = _Left[0];
    _Left[0] = _Right[0];
    _Right[0] = t;
    }

    internal static void* DeletingDestroy(boost.io.detail.format_item* _this, uint b)
    {
    DestroyFormatItem(_this);
    if ((b & 1) != 0)
        delete(_this);
    return _this;
    }

    internal static void FillN(boost.ls** _First, uint _Count, boost.ls** _Val, std._Range_checked_iterator_tag __unnamed003)
    {
    for (; 0 < _Count; --_Count)
        *_First++ = *_Val;
    }

    /// <summary>
    /// Returns the raw element pointer at word 1, without the checking data.
    /// </summary>
    internal static uint* CheckedBase(std.jx* _It)
    {
        return ((uint**)_It)[1];
    }

    internal static std._Scalar_ptr_iterator_tag PointerCategory(std.jx* _this, uint** b)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Same scheme as the pointer CopyRange: 4 bytes per element and memmove_s for overlap.
    /// </summary>
    internal static uint* CopyRange(uint* _First, uint* _Last, uint* _Dest, std.uint_allocator* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
    uint count = (uint)(_Last - _First);
    int n = (int)count * 4;
    uint* _Next = (uint*)((byte*)_Dest + n);
    if (count > 0)
        memmove_s(_Dest, (uint)(n), _First, (uint)(n));
    return _Next;
    }

    internal static boost.io.detail.format_item* CheckedBase(std.jy* _It)
    {
        return ((boost.io.detail.format_item**)_It)[1];
    }

    internal static std._Nonscalar_ptr_iterator_tag PointerCategory(std.jy* _this, boost.io.detail.format_item** b)
    {
    std._Nonscalar_ptr_iterator_tag _Ret = default;
    return _Ret;
    }

    /// <summary>
    /// Same failure rule as ConstructElement for strings, using CopyConstructFormatItem.
    /// </summary>
    internal static void ConstructElement(std.format_item_allocator* _this, boost.io.detail.format_item* _Ptr, boost.io.detail.format_item* _Val)
    {
    bool constructed = false;
    try
    {
        if (_Ptr != null)
            CopyConstructFormatItem(_Ptr, _Val);
        constructed = true;
    }
    finally
    {
        if (!constructed)
            delete(_Ptr, _Ptr);
    }
    }

    internal static uint* CheckedBase(std.jx* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        return ((uint**)_It)[1];
    }

    internal static boost.io.detail.format_item* CheckedBase(std.jy* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        return ((boost.io.detail.format_item**)_It)[1];
    }

    internal static void ConstructObject(boost.io.detail.format_item* _Ptr, boost.io.detail.format_item* _Val)
    {
    bool constructed = false;
    try
    {
        if (_Ptr != null)
            CopyConstructFormatItem(_Ptr, _Val);
        constructed = true;
    }
    finally
    {
        if (!constructed)
            delete(_Ptr, _Ptr);
    }
    }

    internal static uint* Pointer(std.jx* _this)
    {
        return ((uint**)_this)[1];
    }

    internal static boost.io.detail.format_item* Pointer(std.jy* _this)
    {
        return ((boost.io.detail.format_item**)_this)[1];
    }

    internal static void InitPosixCategory3()
    {
        posixCategory3 = GenericCategory();
        return;
    }

    internal static void InitErrnoCategory3()
    {
        errnoCategory3 = GenericCategory();
        return;
    }

    internal static void InitNativeCategory3()
    {
        nativeCategory3 = SystemCategory();
        return;
    }

    /// <summary>
    /// Same bit-0 rule as the other DeletingDestroy methods.
    /// </summary>
    internal static void* DeletingDestroy(WaitMessageDialogActivator* _this, uint b)
    {
        WaitMessageDialogActivatorDestroy(_this);
        if ((b & 1) != 0)
            delete(_this);
        return _this;
    }

}
