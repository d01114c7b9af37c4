// Native types of the C++/CLI half of this assembly (the engine, licensing and registry glue),
// which can't be had: declared only as far as Module1 names them. Types used only through
// pointers are opaque.
using System.Runtime.InteropServices;

/// <summary>
/// Globals and functions of the native half that Module1 uses.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// Like every static field, these start at false, 0 or null until something assigns them.
    /// </summary>
    internal static bool initializedPerProcess;
    internal static bool aes;
    internal static bool initializedNative;
    /// <summary>
    /// allDomainsCount is a signed 32-bit count, while __exit_list_size and the two reason fields
    /// below are unsigned 32-bit values.
    /// </summary>
    internal static int allDomainsCount;
    internal static bool startedNativeRuntime;
    internal static uint __exit_list_size;
    /// <summary>
    /// Each of these two is a pointer to a slot that holds a function pointer with no parameters
    /// and no result. delegate* types need the unsafe context that the class declaration provides.
    /// </summary>
    internal static delegate*<void>* __onexitbegin;
    internal static delegate*<void>* __onexitend;
    /// <summary>
    /// Nine pointers to the empty error_category struct, in three groups named posix, native and
    /// errno. Because the struct has no fields, these pointers can be stored, compared and passed
    /// on, but reading through them yields no data.
    /// </summary>
    internal static boost.system.error_category* posixCategory;
    internal static boost.system.error_category* nativeCategory;
    internal static boost.system.error_category* errnoCategory;
    internal static boost.system.error_category* posixCategory2;
    internal static boost.system.error_category* nativeCategory2;
    internal static boost.system.error_category* errnoCategory2;
    internal static boost.system.error_category* posixCategory3;
    internal static boost.system.error_category* nativeCategory3;
    internal static boost.system.error_category* errnoCategory3;
    internal static uint __native_dllmain_reason;
    internal static uint __native_vcclrit_reason;
    /// <summary>
    /// An enum field with no explicit value starts at 0, which is __uninitialized, the first member
    /// of __enative_startup_state.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// An import without EntryPoint binds to the export that has the same name as the method.
    /// Renaming such a method changes the symbol that is looked up, and if no export matches, the
    /// first call throws EntryPointNotFoundException.
    /// </summary>
    [DllImport("Part014Native")] internal static extern void _app_exit_callback();
    [DllImport("Part014Native")] internal static extern void _exit_callback();
    /// <summary>
    /// Where EntryPoint is given, it names the exported symbol and the method name is only the
    /// managed name, so the C# name can change freely but EntryPoint cannot. A bool result uses the
    /// default 4-byte Win32 BOOL marshalling, so any nonzero native value reads as true.
    /// </summary>
    [DllImport("Part014Native", EntryPoint = "bwr")] internal static extern bool HasPerProcess();
    [DllImport("Part014Native", EntryPoint = "bws")] internal static extern bool HasNative();
    [DllImport("Part014Native", EntryPoint = "bwv")] internal static extern void InitializeDefaultDomain();
    /// <summary>
    /// Pointer arguments pass the address as is, with no copying, so the native side works on the
    /// same memory the caller points to.
    /// </summary>
    [DllImport("Part014Native", EntryPoint = "bxj")] internal static extern void InitializeStages(g.LanguageSupport* a);
    [DllImport("Part014Native", EntryPoint = "bxm")] internal static extern void UninitializeProcess();
    [DllImport("Part014Native", EntryPoint = "bxz")] internal static extern void StoreLockObject(object value);
    [DllImport("Part014Native", EntryPoint = "bya")] internal static extern object GetLockObject();
    [DllImport("Part014Native", EntryPoint = "byb")] internal static extern void DestroyLockObject();
    [DllImport("Part014Native")] internal static extern void cet(boost.ls* _Ptr);
    [DllImport("Part014Native")] internal static extern void cfb(std.jf* a, std.jf* b);
    /// <summary>
    /// _Count is a signed int while _Roff and _Mode are unsigned. A negative count is passed as its
    /// 32-bit two's-complement bits.
    /// </summary>
    [DllImport("Part014Native")] internal static extern void cgh(std.nk* a, uint _Roff, int _Count, uint _Mode);
    [DllImport("Part014Native")] internal static extern void chm(std.nz* a);
    [DllImport("Part014Native", EntryPoint = "chw")] internal static extern void UIntVectorLengthError();
    /// <summary>
    /// A pointer result is the native address exactly as returned. _Capacity is passed as a 32-bit
    /// unsigned value.
    /// </summary>
    [DllImport("Part014Native", EntryPoint = "chy")] internal static extern uint* UIntAllocatorAllocate(std.uint_allocator* a, uint _Capacity);
    [DllImport("Part014Native", EntryPoint = "cib")] internal static extern void StringVectorLengthError();
    /// <summary>
    /// The result type is the empty std.basic_string struct declared below in the std namespace.
    /// </summary>
    [DllImport("Part014Native", EntryPoint = "cid")] internal static extern std.basic_string* StringAllocatorAllocate(std.string_allocator* a, uint _Capacity);
    /// <summary>
    /// Nested types such as std.rz._Node and std.jg.const_iterator are distinct from their outer
    /// structs, so pointers to them do not convert to one another without a cast.
    /// </summary>
    [DllImport("Part014Native")] internal static extern std.rz._Node* cjm(std.jg* a);
    [DllImport("Part014Native")] internal static extern void ckr(std.jg.const_iterator* a);
    [DllImport("Part014Native")] internal static extern void clf(std.jf.const_iterator* a);
    [DllImport("Part014Native")] internal static extern void clg(std.jg.const_iterator* a);
    [DllImport("Part014Native")] internal static extern boost.ls* cpp(std.wf* a);
    [DllImport("Part014Native")] internal static extern void cqe(std.nz* a, std.nz* t);
    [DllImport("Part014Native", EntryPoint = "cwc")] internal static extern void AssignUIntVector(std.uint_vector* a, std.uint_vector* b);
    [DllImport("Part014Native", EntryPoint = "cxc")] internal static extern void FormatItemVectorLengthError();
    [DllImport("Part014Native", EntryPoint = "cxd")] internal static extern boost.io.detail.format_item* FormatItemAllocatorAllocate(std.format_item_allocator* a, uint _Capacity);
    [DllImport("Part014Native", EntryPoint = "cxu")] internal static extern void DestroyFormatItem(boost.io.detail.format_item* a);
    [DllImport("Part014Native", EntryPoint = "cya")] internal static extern void CopyConstructFormatItem(boost.io.detail.format_item* _Ptr, boost.io.detail.format_item* _Val);
    [DllImport("Part014Native")] internal static extern void cye(boost.ls* a, boost.ls* b);
    [DllImport("Part014Native")] internal static extern boost.ls* cyi(std.xo* a);
}

/// <summary>
/// The members take the values 0, 1 and 2 in declaration order. The __native_startup_state field
/// starts at __uninitialized because that member is first and equals 0.
/// </summary>
internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

/// <summary>
/// An empty C# struct has a sizeof of 1. That does not matter for types that appear only behind
/// pointers, because nothing reads their contents.
/// </summary>
internal struct k { }
internal struct ux { }
internal struct uy { }
internal struct uz { }
internal struct va { }
/// <summary>
/// C# structs default to sequential layout, so fields sit in declaration order. DPoint2 is 16
/// bytes, two 8-byte doubles, and DPoint3 is 24 bytes; reordering the fields changes the byte
/// layout that native code sees.
/// </summary>
internal struct DPoint2 { internal double x; internal double y; }
internal struct DPoint3 { internal double x; internal double y; internal double z; }
/// <summary>
/// FPoint2 is 8 bytes and FPoint3 is 12 bytes, with 4-byte floats at offsets 0, 4 and 8.
/// </summary>
internal struct FPoint2 { internal float x; internal float y; }
internal struct FPoint3 { internal float x; internal float y; internal float z; }
/// <summary>
/// FQuat is 16 bytes, with w last at offset 12, after x, y and z.
/// </summary>
internal struct FQuat { internal float x; internal float y; internal float z; internal float w; }
/// <summary>
/// RGBi holds three 2-byte signed shorts at offsets 0, 2 and 4, 6 bytes in all, so each channel
/// ranges from -32768 to 32767.
/// </summary>
internal struct RGBi { internal short r; internal short g; internal short b; }
internal struct LogWindowI { }
internal struct MosaicManagerI { }
internal struct WaitMessageDialogActivator { }
internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { }
internal struct boost_foreach_argument_dependent_lookup_hack { }
namespace boost_132
{
    /// <summary>
    /// boost_132.bad_weak_ptr and boost.bad_weak_ptr are distinct types despite the shared name,
    /// and a pointer to one is not a pointer to the other.
    /// </summary>
    internal struct bad_weak_ptr { }
}
namespace Licensing
{
    internal struct PluginProductI { }
    internal struct ProductI { }
    internal struct ProductManagerI { }
}
namespace Registry
{
    internal struct MainFrameI { }
    internal struct RasterI { }
    internal struct SceneI { }
    internal struct SceneTreeI { }
}
namespace SceneInfo
{
    internal struct GammaModelError { }
}
namespace Versioning
{
    internal struct VersionI { }
}
namespace boost
{
    namespace @foreach
    {
        /// <summary>
        /// The @ prefix on the enclosing namespace lets the keyword foreach be used as a name; the
        /// namespace itself is still called foreach.
        /// </summary>
        internal struct adm { }
        internal struct ado { }
        internal struct vn { }
        internal struct vp { }
    }
    namespace algorithm
    {
        internal struct is_iequal { }
    }
    namespace archive
    {
        internal struct class_id_type { }
        internal struct library_version_type { }
        internal struct object_id_type { }
        internal struct tracking_type { }
        internal struct version_type { }
    }
    internal struct bad_weak_ptr { }
    namespace detail
    {
        internal struct critical_section { }
        /// <summary>
        /// scoped_lock is nested, so its full name is boost.detail.lightweight_mutex.scoped_lock.
        /// </summary>
        internal struct lightweight_mutex
        {
            internal struct scoped_lock { }
        }
        internal struct shared_count { }
        internal struct sp_counted_base { }
        internal struct wv { }
    }
    namespace exception_detail
    {
        internal struct cx { }
        internal struct error_info_container { }
    }
    namespace filesystem
    {
        internal struct path
        {
            internal struct iterator { }
        }
    }
    namespace foreach_detail_
    {
        internal struct auto_any_base { }
        internal struct lr { }
        internal struct oa { }
        internal struct ob { }
        internal struct vi { }
        internal struct vj { }
        internal struct vs { }
        internal struct vu { }
    }
    namespace io
    {
        internal struct bad_format_string { }
        namespace detail
        {
            /// <summary>
            /// format_item is the element type that FormatItemAllocatorAllocate returns a pointer
            /// to and that DestroyFormatItem and CopyConstructFormatItem take.
            /// </summary>
            internal struct format_item { }
            internal struct ys { }
        }
        internal struct format_error { }
        internal struct too_few_args { }
        internal struct too_many_args { }
        internal struct xt { }
    }
    internal struct ll { }
    internal struct lm { }
    internal struct ln { }
    internal struct lo { }
    internal struct lq { }
    internal struct ls { }
    internal struct lt { }
    internal struct lu { }
    namespace mpl
    {
        internal struct adn { }
        internal struct adp { }
        internal struct be { }
        internal struct ju { }
        internal struct vf { }
        internal struct vg { }
        internal struct vh { }
        internal struct vl { }
        internal struct vm { }
        internal struct vo { }
        internal struct vq { }
        internal struct vr { }
    }
    namespace numeric
    {
        internal struct bad_numeric_cast { }
        internal struct negative_overflow { }
        internal struct positive_overflow { }
    }
    namespace optional_detail
    {
        internal struct xx { }
        internal struct yb { }
    }
    namespace serialization
    {
        internal struct binary_object { }
        internal struct collection_size_type { }
        internal struct item_version_type { }
        internal struct version_type { }
    }
    namespace system
    {
        /// <summary>
        /// error_category is the pointee type of the nine category fields in Module1.
        /// </summary>
        internal struct error_category { }
    }
    internal struct ve { }
    internal struct vk { }
    internal struct vt { }
    internal struct xq { }
}
namespace g
{
    /// <summary>
    /// LanguageSupport is the pointee type of the argument to InitializeStages.
    /// </summary>
    internal struct LanguageSupport { }
    namespace Progress
    {
        /// <summary>
        /// State has a single member, NotStarted, which equals 0 and is also the default value of
        /// any State variable.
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
    internal struct _Outit { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
    internal struct bad_cast { }
    internal struct basic_string { }
    internal struct wstring { }
    internal struct streambuf { }
    internal struct ee { }
    internal struct eg { }
    internal struct el { }
    internal struct en { }
    internal struct exception { }
    internal struct forward_iterator_tag { }
    internal struct ix { }
    /// <summary>
    /// jf and jg each nest their own const_iterator and iterator. clf takes jf.const_iterator while
    /// ckr and clg take jg.const_iterator, so passing one in place of the other does not compile.
    /// </summary>
    internal struct jf
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct jg
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct jh { }
    internal struct ji { }
    internal struct jo { }
    internal struct jx { }
    internal struct jy { }
    internal struct lc { }
    internal struct locale { }
    internal struct logic_error { }
    internal struct lp { }
    /// <summary>
    /// uint_vector is the type both AssignUIntVector arguments point to, and uint_allocator is what
    /// UIntAllocatorAllocate takes.
    /// </summary>
    internal struct uint_vector { }
    internal struct string_vector { }
    internal struct nk { }
    internal struct nz { }
    internal struct uint_allocator { }
    internal struct oe { }
    internal struct string_allocator { }
    internal struct ol { }
    internal struct op { }
    internal struct ot { }
    internal struct ow { }
    internal struct oy { }
    internal struct pa { }
    internal struct pd { }
    internal struct pf { }
    internal struct pk { }
    internal struct pm { }
    internal struct pt { }
    internal struct qb { }
    internal struct qr { }
    internal struct qy { }
    internal struct random_access_iterator_tag { }
    internal struct rf { }
    internal struct rm { }
    /// <summary>
    /// rs._Node and rz._Node are separate types; cjm returns a pointer to rz._Node.
    /// </summary>
    internal struct rs
    {
        internal struct _Node { }
    }
    internal struct rt { }
    internal struct ru { }
    internal struct runtime_error { }
    internal struct rz
    {
        internal struct _Node { }
    }
    internal struct sa { }
    internal struct tq { }
    internal struct tr { }
    internal struct ts { }
    internal struct tu { }
    internal struct tv { }
    internal struct tw { }
    internal struct tx { }
    internal struct ua { }
    internal struct ue { }
    internal struct uf { }
    internal struct uj { }
    internal struct uu { }
    internal struct vx { }
    internal struct vy { }
    internal struct wf { }
    internal struct wi { }
    internal struct wj { }
    internal struct wk { }
    internal struct wl { }
    internal struct wm { }
    internal struct wn { }
    internal struct ws { }
    internal struct wt { }
    internal struct ww { }
    internal struct xo { }
    internal struct xp { }
    internal struct xr { }
    /// <summary>
    /// format_item_allocator is what FormatItemAllocatorAllocate takes; format_item_vector is a
    /// separate empty struct.
    /// </summary>
    internal struct format_item_vector { }
    internal struct format_item_allocator { }
    internal struct yj { }
    internal struct yk { }
    internal struct yl { }
    internal struct yw { }
    internal struct yx { }
    internal struct za { }
    internal struct zb { }
}
