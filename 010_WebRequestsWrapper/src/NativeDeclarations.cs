// Native types of the C++/CLI half of this assembly, which can't be had: declared opaque, only
// as far as Module1 names them.
namespace std
{
    /// <summary>
    /// A native std::string; only pointers to it are passed.
    /// </summary>
    internal struct basic_string
    {
    }
}
