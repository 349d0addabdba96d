// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Kanban
{
    /// <summary>How a card is drawn: by Template, else its HeaderField and ContentField.</summary>
    public class KanbanCardSettings : ComponentBase
    {
        [CascadingParameter] public IKanban Parent { get; set; }
        [Parameter] public string HeaderField { get; set; }
        [Parameter] public string ContentField { get; set; }
        [Parameter] public RenderFragment<object> Template { get; set; }

        protected override void OnInitialized() => Parent?.Register(this);
    }
}
