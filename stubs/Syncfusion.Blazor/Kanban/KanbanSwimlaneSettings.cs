// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Kanban
{
    /// <summary>Splits the board into rows (swimlanes), one for each value of KeyField.</summary>
    public class KanbanSwimlaneSettings : ComponentBase
    {
        [CascadingParameter] public IKanban Parent { get; set; }
        [Parameter] public string KeyField { get; set; }

        protected override void OnInitialized() => Parent?.Register(this);
    }
}
