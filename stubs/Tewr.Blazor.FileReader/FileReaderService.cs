// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Tewr.Blazor.FileReader
{
    internal class FileReaderService : IFileReaderService
    {
        private readonly FileReaderJsInterop interop;

        public FileReaderService(IJSRuntime jsRuntime, FileReaderServiceOptions options)
        {
            interop = new FileReaderJsInterop(jsRuntime, options);
        }

        public IFileReaderRef CreateReference(ElementReference element) => new FileReaderRef(interop, element);
    }
}
