/*
 * Declares two asynchronous camera calls, each taking a MemoryStream and returning a string.
 */
using System.IO;
using System.Threading.Tasks;

namespace mibetix.shared
{
    public interface ICameraServiceInterface
    {
        Task<string> startCamera(MemoryStream args);
        Task<string> startCameraVideo(MemoryStream args);
    }
}
