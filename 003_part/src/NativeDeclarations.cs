// Native types of the C++/CLI half of this assembly (the KML and data wrappers), which can't be
// had: declared only as far as Module1 names them. Types used only through pointers are opaque.
using System.Runtime.InteropServices;

/// <summary>
/// Globals and functions of the native half that Module1 uses.
/// </summary>
internal unsafe partial class Module1
{
    internal static bool vo;
    internal static bool vp;
    internal static bool vq;
    internal static int vr;
    internal static bool vz;
    internal static uint wd;
    internal static delegate*<void>* we;
    internal static delegate*<void>* wf;
    internal static boost.system.error_category* wn;
    internal static boost.system.error_category* yd;
    internal static boost.system.error_category* abz;
    internal static boost.system.error_category* ajk;
    internal static boost.system.error_category* aza;
    internal static boost.system.error_category* anc;
    internal static uint __native_dllmain_reason;
    internal static uint __native_vcclrit_reason;
    internal static __enative_startup_state __native_startup_state;

    [DllImport("Part003Native")] internal static extern void _app_exit_callback();
    [DllImport("Part003Native")] internal static extern void _exit_callback();
    [DllImport("Part003Native")] internal static extern bool bff();
    [DllImport("Part003Native")] internal static extern bool bfg();
    [DllImport("Part003Native")] internal static extern void bfj();
    [DllImport("Part003Native")] internal static extern void bfx(f.LanguageSupport* _this);
    [DllImport("Part003Native")] internal static extern void bga();
    [DllImport("Part003Native")] internal static extern void bgn(object value);
    [DllImport("Part003Native")] internal static extern object bgo();
    [DllImport("Part003Native")] internal static extern void bgp();
    [DllImport("Part003Native")] internal static extern void bke();
    [DllImport("Part003Native")] internal static extern std.bm* bkg(std.fd* _this, uint _Capacity);
    [DllImport("Part003Native")] internal static extern void bnu(DataCLIWrapper.PointDataSet* _Ptr, DataCLIWrapper.PointDataSet* _Val);
    [DllImport("Part003Native")] internal static extern void boz(KmlCLIWrapper.ManagedKMLDataExtractor* _this);
    [DllImport("Part003Native")] internal static extern void bpm(DataCLIWrapper.PointDataSet* _this);
    [DllImport("Part003Native")] internal static extern void bpx(std.ew* _this);
    [DllImport("Part003Native")] internal static extern void bqd(std.mr* _this);
    [DllImport("Part003Native")] internal static extern void bqj(std.ms* _this);
    [DllImport("Part003Native")] internal static extern void bqo(std.mq* _this);
    [DllImport("Part003Native")] internal static extern void brf(std.mk* _this);
    [DllImport("Part003Native")] internal static extern void bve(std.ld.const_iterator* _this);
    [DllImport("Part003Native")] internal static extern void bvw();
    [DllImport("Part003Native")] internal static extern double* bvy(std.nr* _this, uint _Capacity);
    [DllImport("Part003Native")] internal static extern void bwc();
    [DllImport("Part003Native")] internal static extern long* bwe(std.nt* _this, uint _Capacity);
    [DllImport("Part003Native")] internal static extern void bwi();
    [DllImport("Part003Native")] internal static extern DRECT* bwk(std.nv* _this, uint _Capacity);
    [DllImport("Part003Native")] internal static extern std.oe._Node* bwu(std.la* _this, std.bm* _Keyval);
    [DllImport("Part003Native")] internal static extern void bxg();
    [DllImport("Part003Native")] internal static extern DataCLIWrapper.Error* bxi(std.ny* _this, uint _Capacity);
    [DllImport("Part003Native")] internal static extern std.ou._Node* bxs(std.ld* _this);
    [DllImport("Part003Native")] internal static extern std.oe._Node* bzi(std.la* _this);
    [DllImport("Part003Native")] internal static extern void bzp(std.ld.const_iterator* _this);
    [DllImport("Part003Native")] internal static extern void cbh(std.la.const_iterator* _this);
    [DllImport("Part003Native")] internal static extern void cbi(std.la.const_iterator* _this);
    [DllImport("Part003Native")] internal static extern void ccd(DRECT* _First, DRECT* _Last, DRECT* _Dest);
    [DllImport("Part003Native")] internal static extern void chi();
    [DllImport("Part003Native")] internal static extern int* chj(std.pi* _this, uint _Capacity);
    [DllImport("Part003Native")] internal static extern void cjr(DataCLIWrapper.PointDataSet* _this, DataCLIWrapper.PointDataSet* _Right);
    [DllImport("Part003Native")] internal static extern std.bm* cls(std.ew* _this, std.bm* _First, std.bm* _Last, std.bm* _Dest);
    [DllImport("Part003Native")] internal static extern DRECT* clv(std.mq* _this, DRECT* _First, DRECT* _Last, DRECT* _Dest);
    [DllImport("Part003Native")] internal static extern std.la* ConstructMap(std.la* _this, std.la* _Right);
}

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
    internal struct ar { }
    internal struct az { }
    internal struct ba { }
    internal struct bad_cast { }
    internal struct bm { }
    internal struct bn { }
    internal struct bv { }
    internal struct cd { }
    internal struct cl { }
    internal struct cn
    {
        internal struct sentry { }
    }
    internal struct ek { }
    internal struct ew { }
    internal struct ex { }
    internal struct exception { }
    internal struct ez { }
    internal struct fb { }
    internal struct fd { }
    internal struct fm { }
    internal struct forward_iterator_tag { }
    internal struct fq { }
    internal struct fy { }
    internal struct ios_base { }
    internal struct kx { }
    internal struct ky { }
    internal struct kz { }
    internal struct la
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct lb { }
    internal struct ld
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct le { }
    internal struct lf { }
    internal struct lg { }
    internal struct lh { }
    internal struct logic_error { }
    internal struct lr { }
    internal struct mc { }
    internal struct mk { }
    internal struct ml { }
    internal struct mn { }
    internal struct mq { }
    internal struct mr { }
    internal struct ms { }
    internal struct nh { }
    internal struct nl { }
    internal struct nm { }
    internal struct nn { }
    internal struct nr { }
    internal struct nt { }
    internal struct nv { }
    internal struct ny { }
    internal struct oa { }
    internal struct ob { }
    internal struct oc { }
    internal struct od { }
    internal struct oe
    {
        internal struct _Node { }
    }
    internal struct of { }
    internal struct op { }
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
    internal struct pi { }
    internal struct pk { }
    internal struct pl { }
    internal struct pm { }
    internal struct pn { }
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
