// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor
{
    /// <summary>A &lt;button&gt; styled from the theme: Raised (filled), Outlined (bordered) or flat, Dense (compact).
    /// The attributes callers add (onclick, onmouseup, type, title, id) go onto the button itself.</summary>
    public class MatButton : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool Raised { get; set; }
        [Parameter] public bool Outlined { get; set; }
        [Parameter] public bool Dense { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter] public string Style { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }
        [CascadingParameter] public MatTheme Theme { get; set; }
        [Inject] public MatTheme DefaultTheme { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var primary = (Theme ?? DefaultTheme)?.Primary;
            var look = Raised ? "mat-button-raised" : Outlined ? "mat-button-outlined" : "mat-button-text";
            var colours = primary == null ? "" : Raised ? "background-color:" + primary + ";color:#fff;"
                : Outlined ? "border:1px solid " + primary + ";color:" + primary + ";" : "color:" + primary + ";";
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", ("mat-button " + look + (Dense ? " mat-button-dense " : " ") + Class).Trim());
            builder.AddAttribute(2, "style", colours + (Dense ? "padding:0 8px;line-height:28px;" : "") + Style);
            builder.AddAttribute(3, "disabled", Disabled);
            builder.AddMultipleAttributes(4, Attributes);
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
        }
    }
}
