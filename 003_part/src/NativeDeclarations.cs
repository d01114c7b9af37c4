// Native types of the C++/CLI half of this assembly (the KML and data wrappers), which can't be
// had: declared only as far as Module1 names them. Types used only through pointers are opaque.
using System.Runtime.InteropServices;

/// <summary>
/// Globals and functions of the native half that Module1 uses.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// Static fields that other declarations of this partial class read and write; each one starts
    /// at its type's default of false, zero or null.
    /// </summary>
    internal static bool initializedPerProcess;
    internal static bool vp;
    internal static bool initializedNative;
    internal static int allDomainsCount;
    internal static bool startedNativeRuntime;
    internal static uint __exit_list_size;
    /// <summary>
    /// delegate*&lt;void&gt; is a function pointer taking no arguments; these fields hold pointers
    /// to such function pointers, so using them requires the unsafe context that the class
    /// declaration provides.
    /// </summary>
    internal static delegate*<void>* __onexitbegin;
    internal static delegate*<void>* __onexitend;
    /// <summary>
    /// error_category is an empty struct here, so only the address held in these pointers carries
    /// meaning in managed code.
    /// </summary>
    internal static boost.system.error_category* nativeCategory;
    internal static boost.system.error_category* genericCategory;
    internal static boost.system.error_category* systemCategory;
    internal static boost.system.error_category* nativeCategory2;
    internal static boost.system.error_category* systemCategory2;
    internal static boost.system.error_category* genericCategory2;
    internal static uint __native_dllmain_reason;
    internal static uint __native_vcclrit_reason;
    /// <summary>
    /// Starts as __uninitialized, because that member is 0 and static fields start at 0.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// No EntryPoint is given, so the export is looked up in Part003Native under the method's own
    /// name.
    /// </summary>
    [DllImport("Part003Native")] internal static extern void _app_exit_callback();
    [DllImport("Part003Native")] internal static extern void _exit_callback();
    /// <summary>
    /// EntryPoint binds this C# name to a different exported symbol: renaming the method keeps the
    /// binding, but changing the string rebinds it. A bool return is marshaled by default as a
    /// 4-byte Win32 BOOL, so any nonzero result reads as true.
    /// </summary>
    [DllImport("Part003Native", EntryPoint = "bff")] internal static extern bool HasPerProcess();
    [DllImport("Part003Native", EntryPoint = "bfg")] internal static extern bool HasNative();
    [DllImport("Part003Native", EntryPoint = "bfj")] internal static extern void InitializeDefaultDomain();
    /// <summary>
    /// The library and export are resolved at the first call rather than at type load; a missing
    /// library or export surfaces as DllNotFoundException or EntryPointNotFoundException at that
    /// call.
    /// </summary>
    [DllImport("Part003Native", EntryPoint = "bfx")] internal static extern void InitializeStages(f.LanguageSupport* _this);
    [DllImport("Part003Native", EntryPoint = "bga")] internal static extern void UninitializeProcess();
    [DllImport("Part003Native", EntryPoint = "bgn")] internal static extern void StoreLockObject(object value);
    [DllImport("Part003Native", EntryPoint = "bgo")] internal static extern object GetLockObject();
    [DllImport("Part003Native", EntryPoint = "bgp")] internal static extern void DestroyLockObject();
    [DllImport("Part003Native", EntryPoint = "bke")] internal static extern void StringVectorLengthError();
    /// <summary>
    /// Pointer results come back as raw addresses that the marshaler neither tracks nor frees.
    /// _Capacity is a 32-bit unsigned value, so no capacity above 4,294,967,295 can be passed.
    /// </summary>
    [DllImport("Part003Native", EntryPoint = "bkg")] internal static extern std.basic_string* StringAllocatorAllocate(std.string_allocator* _this, uint _Capacity);
    [DllImport("Part003Native", EntryPoint = "bnu")] internal static extern void CopyConstructDataSet(DataCLIWrapper.PointDataSet* _Ptr, DataCLIWrapper.PointDataSet* _Val);
    [DllImport("Part003Native", EntryPoint = "boz")] internal static extern void DestroyExtractor(KmlCLIWrapper.ManagedKMLDataExtractor* _this);
    [DllImport("Part003Native", EntryPoint = "bpm")] internal static extern void DestroyPointDataSet(DataCLIWrapper.PointDataSet* _this);
    [DllImport("Part003Native", EntryPoint = "bpx")] internal static extern void ClearStringVector(std.string_vector* _this);
    [DllImport("Part003Native", EntryPoint = "bqd")] internal static extern void ClearDoubleVector(std.double_vector* _this);
    [DllImport("Part003Native", EntryPoint = "bqj")] internal static extern void ClearInt64Vector(std.int64_vector* _this);
    [DllImport("Part003Native", EntryPoint = "bqo")] internal static extern void ClearRectVector(std.rect_vector* _this);
    [DllImport("Part003Native", EntryPoint = "brf")] internal static extern void ReadRoutes(std.data_set_vector* _this);
    [DllImport("Part003Native", EntryPoint = "bve")] internal static extern void ResetSetIteratorBase(std.string_set.const_iterator* _this);
    [DllImport("Part003Native", EntryPoint = "bvw")] internal static extern void DoubleVectorLengthError();
    [DllImport("Part003Native", EntryPoint = "bvy")] internal static extern double* DoubleAllocatorAllocate(std.double_allocator* _this, uint _Capacity);
    [DllImport("Part003Native", EntryPoint = "bwc")] internal static extern void Int64VectorLengthError();
    [DllImport("Part003Native", EntryPoint = "bwe")] internal static extern long* Int64AllocatorAllocate(std.int64_allocator* _this, uint _Capacity);
    [DllImport("Part003Native", EntryPoint = "bwi")] internal static extern void RectVectorLengthError();
    [DllImport("Part003Native", EntryPoint = "bwk")] internal static extern DRECT* RectAllocatorAllocate(std.rect_allocator* _this, uint _Capacity);
    [DllImport("Part003Native", EntryPoint = "bwu")] internal static extern std.oe._Node* MapLowerBound(std.string_map* _this, std.basic_string* _Keyval);
    [DllImport("Part003Native", EntryPoint = "bxg")] internal static extern void ErrorVectorLengthError();
    [DllImport("Part003Native", EntryPoint = "bxi")] internal static extern DataCLIWrapper.Error* ErrorAllocatorAllocate(std.error_allocator* _this, uint _Capacity);
    [DllImport("Part003Native", EntryPoint = "bxs")] internal static extern std.ou._Node* SetBuyHeadNode(std.string_set* _this);
    [DllImport("Part003Native", EntryPoint = "bzi")] internal static extern std.oe._Node* MapBuyHeadNode(std.string_map* _this);
    [DllImport("Part003Native", EntryPoint = "bzp")] internal static extern void ConstructSetIteratorBase(std.string_set.const_iterator* _this);
    [DllImport("Part003Native", EntryPoint = "cbh")] internal static extern void MapIteratorArrowBase(std.string_map.const_iterator* _this);
    [DllImport("Part003Native", EntryPoint = "cbi")] internal static extern void ConstructMapIteratorBase(std.string_map.const_iterator* _this);
    [DllImport("Part003Native", EntryPoint = "ccd")] internal static extern void CopyRects(DRECT* _First, DRECT* _Last, DRECT* _Dest);
    [DllImport("Part003Native", EntryPoint = "chi")] internal static extern void IntVectorLengthError();
    [DllImport("Part003Native", EntryPoint = "chj")] internal static extern int* IntAllocatorAllocate(std.int_allocator* _this, uint _Capacity);
    [DllImport("Part003Native", EntryPoint = "cjr")] internal static extern void AssignDataSet(DataCLIWrapper.PointDataSet* _this, DataCLIWrapper.PointDataSet* _Right);
    [DllImport("Part003Native", EntryPoint = "cls")] internal static extern std.basic_string* StringVectorUninitializedCopy(std.string_vector* _this, std.basic_string* _First, std.basic_string* _Last, std.basic_string* _Dest);
    [DllImport("Part003Native", EntryPoint = "clv")] internal static extern DRECT* RectVectorUninitializedCopy(std.rect_vector* _this, DRECT* _First, DRECT* _Last, DRECT* _Dest);
    /// <summary>
    /// Also declared without EntryPoint, so the export must be named ConstructMap.
    /// </summary>
    [DllImport("Part003Native")] internal static extern std.string_map* ConstructMap(std.string_map* _this, std.string_map* _Right);
}

/// <summary>
/// Members take the values 0, 1 and 2 in declared order; casting an integer to this enum does no
/// range check, so other values can be stored in it as well.
/// </summary>
internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

internal struct j { }
internal struct nj { }
internal struct gf { }
internal struct gg { }
internal struct gh { }
internal struct gi { }
/// <summary>
/// DRECT and every type after it through _EXCEPTION_POINTERS have no fields here, so C# gives each
/// a size of 1; pointer arithmetic on them or copies by value in C# do not follow the native
/// layout.
/// </summary>
internal struct DRECT { }
internal struct DPoint2 { }
internal struct DPoint3 { }
internal struct FPoint2 { }
internal struct FPoint3 { }
internal struct FQuat { }
internal struct RGBAi { }
internal struct type_info { }
internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { }
namespace DataCLIWrapper
{
    /// <summary>
    /// These namespaces give the pointer types the qualified names that Module1's signatures use,
    /// such as DataCLIWrapper.PointDataSet.
    /// </summary>
    internal struct Error { }
    internal struct PointDataSet { }
}
namespace KmlCLIWrapper
{
    internal struct ManagedKMLDataExtractor { }
}
namespace boost
{
    internal struct bad_weak_ptr { }
    namespace detail
    {
        internal struct sf { }
        internal struct shared_count { }
        internal struct sp_any_pointer { }
    }
    namespace exception_detail
    {
        internal struct dk { }
        internal struct error_info_container { }
    }
    namespace filesystem
    {
        /// <summary>
        /// Nesting yields the name path.iterator, a type distinct from every other iterator type
        /// declared here.
        /// </summary>
        internal struct path
        {
            internal struct iterator { }
        }
    }
    internal struct mo { }
    internal struct mp { }
    namespace numeric
    {
        internal struct bad_numeric_cast { }
        internal struct negative_overflow { }
        internal struct positive_overflow { }
    }
    internal struct offset_separator { }
    namespace system
    {
        internal struct error_category { }
    }
}
namespace f
{
    internal struct LanguageSupport { }
    namespace Progress
    {
        /// <summary>
        /// NotStarted is the only member and is 0, which is also the default of any State value.
        /// </summary>
        internal enum State { NotStarted }
    }
    internal struct ThisModule { }
}
namespace std
{
    internal struct _Container_base { }
    internal struct _Different_checked_iterator_base_type_tag { }
    internal struct _Iterator_base { }
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Swap_move_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
    internal struct _Undefined_move_tag { }
    internal struct string_iterator { }
    internal struct string_vector_const_iterator { }
    internal struct string_vector_iterator { }
    internal struct bad_cast { }
    internal struct basic_string { }
    internal struct bn { }
    internal struct locale { }
    internal struct streambuf { }
    internal struct basic_ios { }
    internal struct ostream
    {
        internal struct sentry { }
    }
    internal struct stringstream { }
    internal struct string_vector { }
    internal struct ex { }
    internal struct exception { }
    internal struct ez { }
    internal struct fb { }
    internal struct string_allocator { }
    internal struct fm { }
    internal struct forward_iterator_tag { }
    internal struct fq { }
    internal struct fy { }
    internal struct ios_base { }
    internal struct double_vector_iterator { }
    internal struct int64_vector_iterator { }
    internal struct rect_vector_iterator { }
    /// <summary>
    /// const_iterator and iterator are separate empty types, so a pointer to one cannot be passed
    /// where the other is expected without a cast.
    /// </summary>
    internal struct string_map
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct data_set_vector_iterator { }
    internal struct string_set
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct double_vector_const_iterator { }
    internal struct int64_vector_const_iterator { }
    internal struct rect_vector_const_iterator { }
    internal struct string_less { }
    internal struct logic_error { }
    internal struct lr { }
    internal struct mc { }
    internal struct data_set_vector { }
    internal struct error_vector { }
    internal struct mn { }
    internal struct rect_vector { }
    internal struct double_vector { }
    internal struct int64_vector { }
    internal struct int_vector { }
    internal struct nl { }
    internal struct nm { }
    internal struct nn { }
    internal struct double_allocator { }
    internal struct int64_allocator { }
    internal struct rect_allocator { }
    internal struct error_allocator { }
    internal struct oa { }
    internal struct ob { }
    internal struct oc { }
    internal struct od { }
    internal struct oe
    {
        internal struct _Node { }
    }
    internal struct string_map_allocator { }
    internal struct data_set_allocator { }
    internal struct ot { }
    internal struct ou
    {
        internal struct _Node { }
    }
    internal struct ov { }
    internal struct ox { }
    internal struct oz { }
    internal struct pa { }
    internal struct pb { }
    internal struct pc { }
    internal struct int_allocator { }
    internal struct pk { }
    internal struct pl { }
    internal struct pm { }
    internal struct data_set_vector_const_iterator { }
    internal struct pq { }
    internal struct pr { }
    internal struct ps { }
    internal struct pt { }
    internal struct pu { }
    internal struct pv { }
    internal struct pw { }
    internal struct qs { }
    internal struct random_access_iterator_tag { }
    internal struct runtime_error { }
    internal struct rv { }
}
