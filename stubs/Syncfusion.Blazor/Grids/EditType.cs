// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>The editor a column gets while a row is edited.</summary>
    public enum EditType
    {
        DefaultEdit,
        BooleanEdit,
        DropDownEdit,
        NumericEdit,
        DateTimePickerEdit
    }
}
