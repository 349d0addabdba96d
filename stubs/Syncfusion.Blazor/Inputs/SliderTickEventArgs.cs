// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Asks for the label of a slider tick; a handler may set Text.</summary>
    public class SliderTickEventArgs
    {
        public double Value { get; set; }
        public string Text { get; set; }
    }
}
