// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Picks a colour (hex) into Value: tiles of PresetColors in Palette mode, else the browser's colour input; fires ValueChange.</summary>
    public class SfColorPicker : SfBaseComponent
    {
        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public System.Linq.Expressions.Expression<System.Func<string>> ValueExpression { get; set; }
        [Parameter] public EventCallback<ColorPickerEventArgs> ValueChange { get; set; }
        [Parameter] public ColorPickerMode Mode { get; set; } = ColorPickerMode.Picker;
        [Parameter] public bool ModeSwitcher { get; set; } = true;
        [Parameter] public bool Inline { get; set; }
        [Parameter] public bool ShowButtons { get; set; } = true;
        [Parameter] public bool EnableOpacity { get; set; } = true;
        [Parameter] public Dictionary<string, string[]> PresetColors { get; set; }
        [Parameter] public double Columns { get; set; } = 10;
        [Parameter] public string CssClass { get; set; }

        private async Task Pick(string hex)
        {
            var before = Value;
            Value = hex;
            await ValueChanged.InvokeAsync(hex);
            await ValueChange.InvokeAsync(new ColorPickerEventArgs { CurrentValue = new ColorPickerValue { Hex = hex }, PreviousValue = new ColorPickerValue { Hex = before } });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            b.AddAttribute(2, "class", SfHelpers.Css("e-colorpicker-wrapper", Inline ? "e-inline" : null, CssClass));
            if (Mode == ColorPickerMode.Palette && PresetColors != null)
            {
                var colors = PresetColors.Values.SelectMany(c => c).ToList();
                b.OpenElement(3, "div");
                b.AddAttribute(4, "class", "e-palette");
                b.AddAttribute(5, "style", $"display:grid;grid-template-columns:repeat({(int)Columns},auto);");
                foreach (var color in colors)
                {
                    b.OpenElement(6, "span");
                    b.AddAttribute(7, "class", SfHelpers.Css("e-tile", string.Equals(color, Value, System.StringComparison.OrdinalIgnoreCase) ? "e-selected" : null));
                    b.AddAttribute(8, "style", $"background-color:{color};display:inline-block;width:24px;height:24px;");
                    b.AddAttribute(9, "title", color);
                    b.AddAttribute(10, "onclick", EventCallback.Factory.Create(this, () => Pick(color)));
                    b.CloseElement();
                }
                b.CloseElement();
            }
            else
            {
                // Syncfusion draws its own picker with a mode switcher, Apply and Cancel buttons
                // and an opacity slider, and its hex carries an alpha part. This stub uses the
                // browser's colour input instead and ignores ModeSwitcher, ShowButtons and
                // EnableOpacity, so a pick takes effect at once and carries no alpha.
                b.OpenElement(11, "input");
                b.AddAttribute(12, "type", "color");
                b.AddAttribute(13, "value", Value?.Length > 7 ? Value.Substring(0, 7) : Value);
                b.AddAttribute(14, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Pick(e.Value?.ToString())));
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
