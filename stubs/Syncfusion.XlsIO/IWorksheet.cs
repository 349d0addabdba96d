// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System.Collections;
using System.Collections.Generic;

namespace Syncfusion.XlsIO
{
    public interface IWorksheet
    {
        string Name { get; set; }

        /// <summary>The sheet's cells; its indexers take a one-based row and column, or an address such as "B3".</summary>
        IRange Range { get; }

        /// <summary>The block from the first to the last cell that holds a value or a format (A1 on an empty sheet).</summary>
        IRange UsedRange { get; }

        /// <summary>
        /// Writes one row per item from firstRow down, one column per public property from firstColumn on,
        /// in the order the type declares them; with isFieldNameShown a row of property names comes first.
        /// Returns the number of items written.
        /// </summary>
        int ImportData(IEnumerable arrObject, int firstRow, int firstColumn, bool isFieldNameShown);

        /// <summary>
        /// Reads the block as objects: its first row names the properties (by name or Display name, case and
        /// spaces ignored), each later row becomes one T.
        /// </summary>
        List<T> ExportData<T>(int firstRow, int firstColumn, int lastRow, int lastColumn);

        /// <summary>Removes the one-based column; the columns to its right move left.</summary>
        void DeleteColumn(int index);
    }
}
