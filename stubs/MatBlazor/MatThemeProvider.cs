// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor
{
    /// <summary>Gives its Theme to the components inside it, and its colours to their CSS as variables.</summary>
    public class MatThemeProvider : ComponentBase
    {
        [Parameter] public MatTheme Theme { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "mat-theme-provider");
            builder.AddAttribute(2, "style", "display:contents;"
                + (Theme?.Primary != null ? "--mat-theme-primary:" + Theme.Primary + ";" : "")
                + (Theme?.Secondary != null ? "--mat-theme-secondary:" + Theme.Secondary + ";" : "")
                + (Theme?.OnSecondary != null ? "--mat-theme-on-secondary:" + Theme.OnSecondary + ";" : ""));
            builder.OpenComponent<CascadingValue<MatTheme>>(3);
            builder.AddComponentParameter(4, "Value", Theme);
            builder.AddComponentParameter(5, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
