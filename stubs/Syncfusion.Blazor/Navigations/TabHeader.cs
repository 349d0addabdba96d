// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>The header Text of the tab item it is placed in.</summary>
    public class TabHeader : ComponentBase
    {
        [CascadingParameter] public TabItem Item { get; set; }
        [Parameter] public string Text { get; set; }

        protected override void OnParametersSet() => Item?.SetHeader(Text);
    }
}
