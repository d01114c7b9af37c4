/*
 * Names comparison outcomes; an unset CompareResult defaults to Equal, value zero.
 */
namespace ResourceManager {
    public enum CompareResult {
       Equal,
       FirstIsNewer,
       FirstIsOlder,
       FirstIsBigger,
       FirstIsSmaller,
       NotCompatible,
       NotComparable
    }
}
