// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Asks for the text of a slider tooltip; a handler may set Text.</summary>
    public class SliderTooltipEventArgs<TValue>
    {
        public TValue Value { get; set; }
        public string Text { get; set; }
    }
}
