// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Kanban
{
    /// <summary>A column of the board: the cards whose key field is one of KeyField, under HeaderText; cards may be
    /// dragged from it only into the columns named in TransitionColumns (any column when it is empty).</summary>
    public class KanbanColumn : ComponentBase, IDisposable
    {
        [CascadingParameter] public IKanban Parent { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public List<string> KeyField { get; set; }
        [Parameter] public List<string> TransitionColumns { get; set; }

        protected override void OnInitialized() => Parent?.Register(this);

        public void Dispose() => Parent?.Unregister(this);
    }
}
