// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Tewr.Blazor.FileReader
{
    internal class FileReaderRef : IFileReaderRef
    {
        private readonly FileReaderJsInterop interop;
        private readonly ElementReference element;
        private bool dropEventsRegistered;

        public FileReaderRef(FileReaderJsInterop interop, ElementReference element)
        {
            this.interop = interop;
            this.element = element;
        }

        public async Task RegisterDropEventsAsync(bool additive = false, bool preventDropOnDocument = true)
        {
            if (dropEventsRegistered)
            {
                throw new InvalidOperationException("Drop events are already registered on this element.");
            }
            await interop.InvokeVoidAsync("registerDropEvents", element, additive, preventDropOnDocument);
            dropEventsRegistered = true;
        }

        public async Task UnregisterDropEventsAsync()
        {
            await interop.InvokeVoidAsync("unregisterDropEvents", element);
            dropEventsRegistered = false;
        }

        public Task ClearValue() => interop.InvokeVoidAsync("clearValue", element);

        public async Task<IEnumerable<IFileReference>> EnumerateFilesAsync()
        {
            var infos = await interop.InvokeAsync<BrowserFileInfo[]>("getFileInfos", element);
            return infos.Select((info, index) => (IFileReference)new FileReference(interop, element, index, info)).ToList();
        }
    }
}
