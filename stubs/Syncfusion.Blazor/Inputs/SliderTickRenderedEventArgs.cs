// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Told after a slider has drawn its ticks (each tick's label is asked for through SliderTickEventArgs);
    /// the one handler that takes it (022's changeDuration2) reads nothing from it.</summary>
    public class SliderTickRenderedEventArgs
    {
    }
}
