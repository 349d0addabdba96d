// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>A settings child of the in-place editor.</summary>
    public abstract class InPlacePart : ComponentBase
    {
        [CascadingParameter] protected IInPlaceEditor Editor { get; set; }

        protected override void OnParametersSet() => Editor?.Attach(this);
    }
}
