using System;
using Microsoft.AspNetCore.Components;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    /// <summary>
    /// The estimate list's charts dialog: shows EstimatesChartsPage (win rate, totals, profit and expiring estimates)
    /// while open. Closing reports through dialogClosed; disposal through dialogDisposed.
    /// </summary>
    public partial class EstimatesCharts : ComponentBase, IDisposable
    {
        [Parameter]
        public Action<long> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> dialogDisposed { get; set; }

        private bool visible;

        public void openDialog()
        {
            visible = true;
            StateHasChanged();
        }

        private void closeDialog()
        {
            visible = false;
            dialogClosed?.Invoke(0);
            StateHasChanged();
        }

        public void Dispose()
        {
            dialogDisposed?.Invoke(true);
        }
    }
}
