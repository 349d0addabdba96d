// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>Horizontal place of a toast: Left, Center or Right.</summary>
    public class ToastPosition : ComponentBase
    {
        [CascadingParameter] private SfToast Toast { get; set; }
        [Parameter] public string X { get; set; } = "Right";

        protected override void OnParametersSet() { if (Toast != null) Toast.Position = this; }
    }
}
