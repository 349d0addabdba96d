// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>The callbacks an accordion raises.</summary>
    public class AccordionEvents : ComponentBase
    {
        [CascadingParameter] public SfAccordion Parent { get; set; }
        [Parameter] public EventCallback<ExpandedEventArgs> Expanded { get; set; }
        [Parameter] public EventCallback<CollapsedEventArgs> Collapsed { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent != null) Parent.Events = this;
        }
    }
}
