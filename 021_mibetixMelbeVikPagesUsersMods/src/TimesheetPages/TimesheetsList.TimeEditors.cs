using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages
{
    /// <summary>
    /// The grid's edit templates for the arrival, departure and duration columns, and what the grid does when its
    /// column chooser closes.
    /// </summary>
    public partial class TimesheetsList
    {
        /// <summary>Edits the row's arrival time as HH:mm.</summary>
        private RenderFragment ArrivalTimeMask(Activities_Items_Timesheet item) =>
            TimeInput("ArrivalTime", item.ArrivalTime?.ToTimeSpan(), v => item.ArrivalTime = v.HasValue ? TimeOnly.FromTimeSpan(v.Value) : null);

        /// <summary>Edits the row's departure time as HH:mm.</summary>
        private RenderFragment DepartureTimeMask(Activities_Items_Timesheet item) =>
            TimeInput("DepartureTime", item.DepartureTime?.ToTimeSpan(), v => item.DepartureTime = v.HasValue ? TimeOnly.FromTimeSpan(v.Value) : null);

        /// <summary>Edits the row's duration (hours and minutes) for the band chosen in the Type column.</summary>
        private RenderFragment Timekeeperg(Activities_Items_Timesheet item) =>
            TimeInput("TSTempTimeItem", item.TSTempTimeItem, v => item.TSTempTimeItem = v);

        /// <summary>An HH:mm input; an empty or unreadable entry sets null.</summary>
        private RenderFragment TimeInput(string name, TimeSpan? value, Action<TimeSpan?> set) => (RenderTreeBuilder builder) =>
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", "time");
            builder.AddAttribute(2, "name", name);
            builder.AddAttribute(3, "class", "e-input");
            builder.AddAttribute(4, "value", value.HasValue ? value.Value.ToString(@"hh\:mm") : "");
            builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this,
                e => set(TimeSpan.TryParse(e.Value as string, out var t) ? t : null)));
            builder.CloseElement();
        };

        /// <summary>The column chooser has changed the visible columns: fit the columns to the new set and redraw.</summary>
        private async Task onColumnDialogClose()
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.AutoFitColumnsAsync();
            }
            await InvokeAsync(StateHasChanged);
        }
    }
}
