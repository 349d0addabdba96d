/*
 * Declares an asynchronous call that opens a URI and returns a success flag.
 */
using System.Threading.Tasks;

namespace mibetix.shared
{
    public interface ILauncherServiceInterface
    {
        Task<bool> openURi(string args);
    }
}
