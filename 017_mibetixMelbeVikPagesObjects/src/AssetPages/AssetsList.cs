/*
 * Handles the toolbar and grid events of a Blazor asset list: clearing and applying filters that
 * are kept in browser local storage, column choosing that depends on subscription status, Excel
 * export and printing, row selection, and opening an asset's details dialog. Row selection and
 * batch visibility are linked: selecting a row shows the batch controls and hides Excel and Print,
 * and deselecting the last row reverses that. Shared flags coordinate the handlers. A mouse-down
 * sets Clicked so the next row selection is cancelled, and isDisQB and isOpening stop a details
 * dialog from opening twice at once.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    public partial class AssetsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        public bool IsBatchVisible { get; set; }

        /// <summary>
        /// Resets each filter in turn. The hierarchy, type and subtype lists are reloaded through
        /// their set methods, then each local-storage key is nulled and its field cleared. Dates
        /// reset to a window from four years before now to four years after it, rather than to
        /// null.
        /// </summary>
        public async void clearFilters()
        {
            await this.setHierarchy();
            await localStorage.SetItemAsync("rowUserHierarchyFiltersAss", (int?)null);
            HierarchyVal = null;
            await this.setAssetTypes();
            await localStorage.SetItemAsync("rowAssetTypeFiltersAss", (string)null);
            AssetTypeVal = null;
            await this.setAssetSubTypes();
            await localStorage.SetItemAsync("rowAssetSubTypeFiltersAss", (string)null);
            AssetSubTypeVal = null;
            await localStorage.SetItemAsync("rowOnRepairsFiltersAss", (bool?)null);
            OnRepairVal = null;
            await localStorage.SetItemAsync("rowOnSiteFiltersAss", (bool?)null);
            OnSiteVal = null;
            await localStorage.SetItemAsync("rowOnHireFiltersAss", (bool?)null);
            OnHireVal = null;
            await localStorage.SetItemAsync("rowIsVehicleFiltersAss", (bool?)null);
            IsVehicleVal = null;
            await localStorage.SetItemAsync("rowIsEquipmentFiltersAss", (bool?)null);
            IsEquipmentVal = null;
            await localStorage.SetItemAsync("rowInWarrantyFiltersAss", (bool?)null);
            InWarrantyVal = null;
            await localStorage.SetItemAsync("rowInOtherWarrantyFiltersAss", (bool?)null);
            InOtherWarrantyVal = null;
            await localStorage.SetItemAsync<DateTime?>("searchAssListStartValue", null);
            StartValue = DateTime.Now.AddYears(-4);
            await localStorage.SetItemAsync<DateTime?>("searchAssListEndValue", null);
            EndValue = DateTime.Now.AddYears(4);
            await localStorage.SetItemAsync("searchTextAss", (string)null);
            this.searchText = "";
            // searchName is kept equal to the now-empty searchText so the two search fields stay
            // in step.
            this.searchName = this.searchText;
            this.arefiltersOn = false;
            this.StateHasChanged();
        }
        /// <summary>
        /// Marks the list filtered and closes the filter dropdown, then reloads the stored quick
        /// view. Convert.ToInt32 turns a missing (null) "QuickViewAss" value into 0, while a
        /// non-numeric string throws.
        /// </summary>
        public async void applyFilters()
        {
            this.IsFiltered = true;
            // shouldClose is set before Toggle so the dropdown's close is treated as requested.
            shouldClose = true;
            try
            {
                // Exceptions from Toggle are swallowed, so applying still continues to the reload
                // when the dropdown cannot toggle.
                this.DDfilter.Toggle();
            }
            catch (Exception)
            {}
            this.StateHasChanged();
            var quickViewAss = await localStorage.GetItemAsync<string>("QuickViewAss");
            await quickViewUpdateAsync(Convert.ToInt32(quickViewAss));
        }
        /// <summary>
        /// Hides the subscription wrapper when it closes; the args value is ignored.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            this.StateHasChanged();
        }
        public async void closeFilters()
        {
            shouldClose = true;
            try
            {
                this.DDfilter.Toggle();
            }
            catch (Exception)
            {}
        }

        public async void columnSelection(ClickEventArgs args)
        {
            // A SubscriptionStatus of 0 means the column chooser is refused and the subscription
            // dialog is shown instead.
            if (company.SubscriptionStatus != 0)
            {
                if (this.mainDataGrid != null)
                {
                    // Opens the chooser at offsets 50 and 100.
                    await this.mainDataGrid.OpenColumnChooserAsync(50, 100);
                }
            }
            else
            {
                // The wrapper is rendered first and, except on Android and iOS, given a one-second
                // wait before openDialog is called on wrapSub.
                canshowSub = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
        }

        public async void excelEx(ClickEventArgs args)
        {
            if (this.mainDataGrid != null)
            {
                // The grid spinner is shown only while the export runs.
                await this.mainDataGrid.ShowSpinnerAsync();
                await this.mainDataGrid.ExcelExport();
                await this.mainDataGrid.HideSpinnerAsync();
            }
        }
        public async void printEx(ClickEventArgs args)
        {
            if (this.mainDataGrid != null)
            {
                await this.mainDataGrid.ShowSpinnerAsync();
                await this.mainDataGrid.Print();
                await this.mainDataGrid.HideSpinnerAsync();
            }
        }

        /// <summary>
        /// A null url is passed on as an empty string.
        /// </summary>
        protected void onOpen(String url) { uriHelper.NavigateTo(url ?? ""); }

        /// <summary>
        /// Cancels exactly one row selection after a mouse-down set Clicked, then clears the flag
        /// so later selections pass.
        /// </summary>
        private async void TriggerOpenB(RowSelectingEventArgs<Assets> args)
        {
            if (Clicked == true)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }

        private async void RowSel(RowSelectEventArgs<Assets> args)
        {
            if (args.Data != null)
            {

                // Re-reads the full selection from the grid rather than adding args.Data, so
                // multi-select stays accurate.
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
                await this.showBatch();
            }
        }

        private async void RowDeSel(RowDeselectEventArgs<Assets> args)
        {
            // Only when no selected row indexes remain are the batch controls hidden.
            TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
            if (TotalValue.Count() == 0)
            {
                await this.hideBatch();
            }
        }

        protected async void EditClicked(Assets asset)
        {
            if (this.SpinnerObj != null)
            {
                await this.SpinnerObj.ShowAsync();
            }
            // isDisQB blocks re-entry: a second click while the first is still opening is ignored.
            if(!isDisQB)
            {
                newDisabled = true;
                isDisQB = true;
                try
                {
                    if (isOpening == false)
                    {
                        if (this.mainDataGrid != null)
                        {
                            await this.mainDataGrid.ShowSpinnerAsync();
                        }
                        // CanRenderDetails plus a re-render puts the details component on the page
                        // before openDialog is called. Except on Android and iOS, there is a
                        // two-second wait first.
                        this.CanRenderDetails = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);
                        }
                        isOpening = true;
                        selectedCont = asset.AssetID;

                        await this.DetailsDialog.openDialog(selectedCont, asset.Name);
                        if (this.mainDataGrid != null)
                        {
                            await this.mainDataGrid.HideSpinnerAsync();
                        }
                        else
                        {
                            await this.SpinnerObj.HideAsync();
                        }
                        if (this.SpinnerObj != null)
                        {
                            await this.SpinnerObj.HideAsync();
                        }
                        isOpening = false;
                    }
                }
                catch (Exception)
                {
                    isOpening = false;
                    if (this.mainDataGrid != null)
                    {
                        await this.mainDataGrid.HideSpinnerAsync();
                    }
                    if (this.SpinnerObj != null)
                    {
                        await this.SpinnerObj.HideAsync();
                    }
                    newDisabled = false;
                    isDisQB = false;
                    AlertDialogs.openDialog("Error", "Please try to open again.");
                }
                // Reached after success and after a caught failure alike, so the edit and
                // quick-open guards always clear.
                newDisabled = false;
                isDisQB = false;
            }
        }

        /// <summary>
        /// Mouse-down only arms Clicked; TriggerOpenB consumes it.
        /// </summary>
        public async void DownL(MouseEventArgs args)
        {
            Clicked = true;
        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Hides the batch controls without touching the Excel and Print visibility.
        /// </summary>
        private async Task initialHideBatch()
        {
            IsBatchVisible = false;
            this.StateHasChanged();
        }

        /// <summary>
        /// The batch controls and the Excel and Print buttons are mutually exclusive; showBatch
        /// below is the inverse.
        /// </summary>
        private async Task hideBatch()
        {
            IsBatchVisible = false;
            IsExcelVisible = true;
            IsPrintVisible = true;
            this.StateHasChanged();
        }

        private async Task showBatch()
        {
            IsBatchVisible = true;
            IsExcelVisible = false;
            IsPrintVisible = false;
            this.StateHasChanged();
        }

        /// <summary>
        /// Disposes ObjectReference only if one was created.
        /// </summary>
        public void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
