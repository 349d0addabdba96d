// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>The callbacks a grid raises.</summary>
    public class GridEvents<TValue> : GridChild
    {
        /// <summary>
        /// Only these callbacks exist in this stub, unlike Syncfusion's GridEvents, which also has
        /// others such as RowDataBound, OnToolbarClick and CommandClicked.
        /// </summary>
        [Parameter] public EventCallback<object> OnLoad { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<object> DataBound { get; set; }
        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionBegin { get; set; }
        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionComplete { get; set; }
        [Parameter] public EventCallback<FailureEventArgs> OnActionFailure { get; set; }
        [Parameter] public EventCallback<RowSelectingEventArgs<TValue>> RowSelecting { get; set; }
        [Parameter] public EventCallback<RowSelectEventArgs<TValue>> RowSelected { get; set; }
        [Parameter] public EventCallback<RowDeselectEventArgs<TValue>> RowDeselected { get; set; }
        [Parameter] public EventCallback<QueryCellInfoEventArgs<TValue>> QueryCellInfo { get; set; }
        [Parameter] public EventCallback<CellSaveArgs<TValue>> CellSaved { get; set; }

        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            Parent?.Register(this);
        }
    }
}
