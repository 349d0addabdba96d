// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Tewr.Blazor.FileReader
{
    internal class FileReference : IFileReference
    {
        private readonly FileReaderJsInterop interop;
        private readonly ElementReference element;
        private readonly int index;
        private readonly BrowserFileInfo info;

        public FileReference(FileReaderJsInterop interop, ElementReference element, int index, BrowserFileInfo info)
        {
            this.interop = interop;
            this.element = element;
            this.index = index;
            this.info = info;
        }

        public Task<IFileInfo> ReadFileInfoAsync() => Task.FromResult<IFileInfo>(info);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(new FileReaderStream(interop, element, index, info.Size));

        public async Task<MemoryStream> CreateMemoryStreamAsync(int bufferSize)
        {
            var memoryStream = new MemoryStream();
            using (var stream = new FileReaderStream(interop, element, index, info.Size))
            {
                await stream.CopyToAsync(memoryStream, bufferSize);
            }
            memoryStream.Position = 0;
            return memoryStream;
        }
    }
}
