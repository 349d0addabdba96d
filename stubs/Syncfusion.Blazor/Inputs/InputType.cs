// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>The type of a text box's input element.</summary>
    public enum InputType { Text, Password }
}
