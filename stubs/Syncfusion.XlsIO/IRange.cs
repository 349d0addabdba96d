// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
namespace Syncfusion.XlsIO
{
    public interface IRange
    {
        /// <summary>The cell at the one-based row and column of the sheet.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>The cell or block at an address such as "A1" or "A1:C4".</summary>
        IRange this[string name] { get; }

        /// <summary>The first cell's text as shown; setting it stores the string as text in every cell.</summary>
        string Text { get; set; }

        /// <summary>One-based number of the last row.</summary>
        int LastRow { get; }

        /// <summary>One-based number of the last column.</summary>
        int LastColumn { get; }
    }
}
