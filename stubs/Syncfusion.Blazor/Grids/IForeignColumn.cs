// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>A column whose values are keys of another list: the (key, text) choices it offers.</summary>
    public interface IForeignColumn
    {
        IEnumerable<KeyValuePair<object, string>> Choices { get; }
    }
}
