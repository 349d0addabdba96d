// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Tewr.Blazor.FileReader
{
    public interface IFileReaderService
    {
        /// <summary>A reader for the files picked in an input element or dropped on an element.</summary>
        IFileReaderRef CreateReference(ElementReference element);
    }
}
