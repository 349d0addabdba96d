using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    /// <summary>
    /// A bundle line of an estimate in a dialog: the parts it holds (in indexPosition order, as the parts page
    /// passes them), each with its quantity for the bundle's quantity. setbundlequan follows a quantity change made
    /// on the parts page. Closing reports through dialogClosed.
    /// </summary>
    public partial class EstimatesBundleDetailsPage : ComponentBase
    {
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        private bool visible;
        private Orders order;
        private QuickEstimateItemSelection bundle;
        private Orders_Items_Cats category;
        private long orderID;
        private decimal bundleQuantity;
        private List<QuickEstimateItemSelection> children = new List<QuickEstimateItemSelection>();

        public void openDialog(Orders _order, QuickEstimateItemSelection _bundle, long _orderID, Orders_Items_Cats _category, List<QuickEstimateItemSelection> _children)
        {
            order = _order;
            bundle = _bundle;
            orderID = _orderID;
            category = _category;
            children = _children ?? new List<QuickEstimateItemSelection>();
            bundleQuantity = _bundle?.Quantity ?? 0;
            visible = true;
            StateHasChanged();
        }

        /// <summary>The bundle's quantity changed on the parts page; the totals shown follow it.</summary>
        public async Task setbundlequan(decimal quan)
        {
            bundleQuantity = quan;
            await InvokeAsync(StateHasChanged);
        }

        private void onClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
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
