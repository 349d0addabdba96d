// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tewr.Blazor.FileReader
{
    public interface IFileReaderRef
    {
        /// <summary>
        /// Makes the element a drop target: files dropped on it become its files (added to the ones held
        /// when <paramref name="additive"/>, else in their place). With <paramref name="preventDropOnDocument"/>
        /// a file dropped elsewhere on the page is not opened by the browser. Throws
        /// InvalidOperationException when the element already has drop events.
        /// </summary>
        Task RegisterDropEventsAsync(bool additive = false, bool preventDropOnDocument = true);

        Task UnregisterDropEventsAsync();

        /// <summary>Empties the element's files (the input's value, or the files dropped on it).</summary>
        Task ClearValue();

        Task<IEnumerable<IFileReference>> EnumerateFilesAsync();
    }
}
