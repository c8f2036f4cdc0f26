// Stand-in for the maker's Core.Lib logger interface: only the members the library calls. The
// caller hands in the implementation.
namespace Core.Lib.Interface
{
    public interface ICustomLogger
    {
        void Error(string message);
        void Warn(string message);
    }
}
