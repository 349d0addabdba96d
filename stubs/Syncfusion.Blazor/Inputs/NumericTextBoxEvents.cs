// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Callbacks of a numeric text box.</summary>
    public class NumericTextBoxEvents<TValue> : ComponentBase
    {
        [CascadingParameter] private SfNumericTextBox<TValue> Parent { get; set; }
        [Parameter] public EventCallback<NumericBlurEventArgs<TValue>> Blur { get; set; }
        [Parameter] public EventCallback<NumericChangeEventArgs<TValue>> ValueChange { get; set; }

        protected override void OnParametersSet() { if (Parent != null) Parent.Events = this; }
    }
}
