// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>The kind of value a column shows; CheckBox (also written Checkbox) is the row-selection column.</summary>
    public enum ColumnType
    {
        None,
        String,
        Number,
        Boolean,
        Date,
        DateTime,
        CheckBox,
        Checkbox = CheckBox
    }
}
