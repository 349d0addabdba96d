// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>Sent before a drop-down button's menu opens or closes; Cancel stops it.</summary>
    public class BeforeOpenCloseMenuEventArgs
    {
        public bool Cancel { get; set; }
    }
}
