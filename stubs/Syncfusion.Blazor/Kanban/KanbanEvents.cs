// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Kanban
{
    /// <summary>The callbacks a board raises when cards are dragged.</summary>
    public class KanbanEvents<TValue> : ComponentBase
    {
        [CascadingParameter] public IKanban Parent { get; set; }
        [Parameter] public EventCallback<DragEventArgs<TValue>> DragStart { get; set; }
        [Parameter] public EventCallback<DragEventArgs<TValue>> DragStop { get; set; }

        protected override void OnParametersSet() => Parent?.Register(this);
    }
}
