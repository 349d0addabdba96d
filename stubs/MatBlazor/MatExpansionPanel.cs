// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor
{
    /// <summary>A panel whose MatExpansionPanelSummary toggles it and whose MatExpansionPanelDetails show only while Expanded.</summary>
    public class MatExpansionPanel : ComponentBase
    {
        [Parameter] public bool Expanded { get; set; }
        [Parameter] public EventCallback<bool> ExpandedChanged { get; set; }
        [Parameter] public string Style { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private bool? given;

        /// <summary>Expanded from the caller counts only when its value changes, so that a re-render of the caller
        /// does not undo the panel's own toggling.</summary>
        public override Task SetParametersAsync(ParameterView parameters)
        {
            var own = Expanded;
            parameters.SetParameterProperties(this);
            if (parameters.TryGetValue<bool>(nameof(Expanded), out var value) && value != given) given = value;
            else Expanded = own;
            return base.SetParametersAsync(ParameterView.Empty);
        }

        public async Task ToggleAsync()
        {
            Expanded = !Expanded;
            await ExpandedChanged.InvokeAsync(Expanded);
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Expanded ? "mat-expansion-panel mat-expansion-panel-expanded" : "mat-expansion-panel");
            builder.AddAttribute(2, "style", Style);
            builder.OpenComponent<CascadingValue<MatExpansionPanel>>(3);
            builder.AddComponentParameter(4, "Value", this);
            builder.AddComponentParameter(5, "IsFixed", true);
            builder.AddComponentParameter(6, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
