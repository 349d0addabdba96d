// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>How a multi-select shows its choices: as chips (Default) or with check boxes.</summary>
    public enum VisualMode { Default, CheckBox }
}
