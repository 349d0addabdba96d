// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Side of a check box or switch on which its label stands.</summary>
    public enum LabelPosition { After, Before }
}
