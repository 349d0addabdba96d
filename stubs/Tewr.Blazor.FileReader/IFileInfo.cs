// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System;

namespace Tewr.Blazor.FileReader
{
    /// <summary>What the browser tells of a picked file.</summary>
    public interface IFileInfo
    {
        string Name { get; }

        /// <summary>Size in bytes.</summary>
        long Size { get; }

        /// <summary>The MIME type the browser gives, or empty.</summary>
        string Type { get; }

        DateTime? LastModifiedDate { get; }
    }
}
