// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>The classes a cell is drawn with.</summary>
    public class CellDOM
    {
        public List<string> Classes { get; } = new List<string>();

        public void AddClass(string[] classNames)
        {
            foreach (string c in classNames)
                if (!string.IsNullOrWhiteSpace(c) && !Classes.Contains(c)) Classes.Add(c);
        }
    }
}
