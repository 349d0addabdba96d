using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    /// <summary>
    /// One estimate line in a dialog: its description, quantity, price and cost, and the warehouse and bin it is
    /// taken from. Save hands the edited line back through dialogClosed (the parts page saves its category);
    /// closing without saving hands back null. It reports its first render through additionalDetailsCreated.
    /// </summary>
    public partial class EstimatesPartsDetailsPage : ComponentBase
    {
        [Parameter]
        public Action<QuickEstimateItemSelection> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        private bool visible;
        private bool saved;
        private QuickEstimateItemSelection item;
        private Orders_Items_Cats category;
        private long orderID;

        public long? WarehouseID { get; private set; }
        public long? BinID { get; private set; }

        /// <summary>Shows line qs of estimate _orderID, in category _category.</summary>
        public void openDialog(QuickEstimateItemSelection qs, long _orderID, Orders_Items_Cats _category)
        {
            item = qs;
            orderID = _orderID;
            category = _category;
            saved = false;
            visible = true;
            StateHasChanged();
        }

        /// <summary>The warehouse and bin the line is taken from; the line keeps the bin item as its trace bin.</summary>
        public async Task<bool> setDefaultWarehouse(Warehouse_BinItems whbi)
        {
            if (whbi == null)
            {
                return false;
            }
            WarehouseID = whbi.WarehouseID;
            BinID = whbi.BinID;
            if (item != null)
            {
                item.TraceBinID = whbi.WarehouseBinItemID;
            }
            StateHasChanged();
            return true;
        }

        private void save()
        {
            saved = true;
            visible = false;
            dialogClosed?.Invoke(item);
        }

        private void onClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            if (!saved)
            {
                dialogClosed?.Invoke(null);
            }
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
