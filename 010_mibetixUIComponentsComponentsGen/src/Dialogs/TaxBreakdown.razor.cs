/*
 * Shows a sales-tax breakdown dialog for one ZipTaxResult. openDialog turns each positive rate
 * (city, county, state and up to four districts) into a percentage row in taxlocs, formats the
 * total rate, re-renders, then shows the SfDialog. CloseAlert and closeDialog hide the same
 * dialog. After the first render a DotNetObjectReference to the component is created and CanRender
 * is set. Dispose and DisposeAsync both clear the grid and list data and release that reference.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using System;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsEx.Tax;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Microsoft.AspNetCore.Components.Route("/GenericDialogs/TaxBreakdown")]
    public partial class TaxBreakdown : IDisposable, IAsyncDisposable
    {
        public System.Collections.Generic.List<string> toolBarForSpare = new();
        Microsoft.JSInterop.DotNetObjectReference<TaxBreakdown> ObjectReference;

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        private SfDialog DialogObjLoad;

        public bool Checked { get; set; } = true;

        public string Xvalue = "center";
        public string Yvalue = "center";
        [Microsoft.AspNetCore.Components.Parameter]
        public Action<bool> dialogClosed { get; set; }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        public System.Collections.Generic.List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        private SfGrid<SpareDropdownValues> spareDataGrid;
        public string titleHeader = "Alert";
        public string contentText = "";
        public async void CloseAlert(MouseEventArgs args)
        {
            await DialogObjLoad.HideAsync();
        }
        public bool CanRender { get; set; }
        private Int32 ddParentID { get; set; }
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Clears the grid rows, the entity list and the toolbar items, then releases the JS object
        /// reference. DisposeAsync repeats the same steps, and clearing collections that are
        /// already empty does no harm.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public ZipTaxResult notes { get; set;}
        public List<ZipTaxResults> taxlocs = new List<ZipTaxResults>();
        /// <summary>
        /// Holds the formatted total rate shown by the dialog. It reads "0", with no percent sign,
        /// until openDialog runs.
        /// </summary>
        public string totalTax = "0";

        /// <summary>
        /// Passing null keeps the notes from the previous call. taxlocs is cleared first so that
        /// rows from an earlier call do not pile up.
        /// </summary>
        public async void openDialog(ZipTaxResult _notes) {

            if (_notes != null) { 
            notes = _notes;
            }
            taxlocs.Clear();
            // Only components with a rate above zero get a row, in the order city, county, state,
            // then districts 1 to 4. Rates are fractions scaled by 100, so 0.0625 is shown as
            // 6.25, unrounded and without a percent sign.
            if (notes.citySalesTax>0)
            {
                taxlocs.Add(new ZipTaxResults { area = notes.geoCity, value = (notes.citySalesTax*100).ToString() });

            }
            if (notes.countySalesTax > 0)
            {
                taxlocs.Add(new ZipTaxResults { area = notes.geoCounty, value = (notes.countySalesTax*100).ToString() });

            }
            if (notes.stateSalesTax > 0)
            {
                taxlocs.Add(new ZipTaxResults { area = notes.geoState, value = (notes.stateSalesTax*100).ToString() });

            }
            if (notes.district1SalesTax > 0)
            {
                // District rows have no area name, so the label is built from the district code
                // instead.
                taxlocs.Add(new ZipTaxResults { area = "District 1 code: "+ notes.district1Code, value = (notes.district1SalesTax*100).ToString() });

            }
            if (notes.district2SalesTax > 0)
            {
                taxlocs.Add(new ZipTaxResults { area = "District 2 code: " + notes.district2Code, value = (notes.district2SalesTax*100).ToString() });

            }
            if (notes.district3SalesTax > 0)
            {
                taxlocs.Add(new ZipTaxResults { area = "District 3 code: " + notes.district3Code, value = (notes.district3SalesTax*100).ToString() });

            }
            if (notes.district4SalesTax > 0)
            {
                taxlocs.Add(new ZipTaxResults { area = "District 4 code: " + notes.district4Code, value = (notes.district4SalesTax*100).ToString() });

            }
            // The total is rounded to three decimals and gets a percent sign, so 0.08875 gives
            // "8.875%".
            totalTax = Math.Round(notes.taxSales*100, 3).ToString() + "%";
            StateHasChanged();
            // The delay comes after StateHasChanged so the new rows can render before ShowAsync
            // opens the dialog.
            await Task.Delay(200);
            await DialogObjLoad.ShowAsync();

        }
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {

        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only on the first render, so later renders keep the same reference until
                // Dispose or DisposeAsync releases it.
                ObjectReference = Microsoft.JSInterop.DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }
    }
}
