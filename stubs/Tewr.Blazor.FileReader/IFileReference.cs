// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System.IO;
using System.Threading.Tasks;

namespace Tewr.Blazor.FileReader
{
    /// <summary>One file of an element's files.</summary>
    public interface IFileReference
    {
        Task<IFileInfo> ReadFileInfoAsync();

        /// <summary>A read-only stream over the file's bytes, read from the browser as they are asked for (ReadAsync).</summary>
        Task<Stream> OpenReadAsync();

        /// <summary>The whole file read into memory, <paramref name="bufferSize"/> bytes a read, positioned at its start.</summary>
        Task<MemoryStream> CreateMemoryStreamAsync(int bufferSize);
    }
}
