// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Event callbacks of a chip list.</summary>
    public class ChipEvents : ComponentBase
    {
        [CascadingParameter] private SfChip Parent { get; set; }
        [Parameter] public EventCallback<ChipEventArgs> OnDelete { get; set; }

        protected override void OnParametersSet() { if (Parent != null) Parent.Events = this; }
    }
}
