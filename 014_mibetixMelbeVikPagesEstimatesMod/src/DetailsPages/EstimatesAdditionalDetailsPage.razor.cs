using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    /// <summary>
    /// The estimate's additional details in a dialog: EstimatesSpareFieldsPage for the estimate openDialog is given.
    /// It reports its first render through additionalDetailsCreated, each saved field through fieldUpdatedCasc and
    /// its closing through dialogClosed.
    /// </summary>
    public partial class EstimatesAdditionalDetailsPage : ComponentBase
    {
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        private bool visible;
        private Orders order;
        private bool loading;

        public void openDialog(Orders _order)
        {
            order = _order;
            visible = true;
            StateHasChanged();
        }

        /// <summary>The spare fields page reports when it starts and stops loading.</summary>
        private void spinnerChanged(bool args)
        {
            loading = args;
        }

        private void onClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            order = null;
            dialogClosed?.Invoke(true);
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                additionalDetailsCreated?.Invoke(true);
            }
        }
    }
}
