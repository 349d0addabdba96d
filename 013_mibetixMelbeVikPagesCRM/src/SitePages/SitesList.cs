/*
 * Handles the interaction logic of a customer list grid. It opens a customer's details dialog,
 * cancels one row selection after a mouse-down, and swaps the batch toolbar with the Excel and
 * print buttons as rows are selected or deselected. The Down and DownL handlers set Clicked, and
 * TriggerOpenB reads and clears it. EditClicked uses isDisQB and isOpening to block a second open
 * while one is still running. showBatch and hideBatch set the three visibility flags together and
 * then re-render.
 */
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using mibetix.Administration;
using mibetix.Global;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Popups;

namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    public partial class SitesList : ComponentBase, IDisposable, IAsyncDisposable
    {
        protected void onOpen(string url)
        {
            // A null url becomes an empty string, which navigation resolves to the app's base
            // address.
            this.uriHelper.NavigateTo(url ?? "");
        }

        //Selection Event
        private async void TriggerOpenB(RowSelectingEventArgs<MiniCustomerSearch> args)
        {
            // Clicked is set by Down or DownL, so the row selection that follows that mouse-down
            // is cancelled once and the flag is cleared.
            if (Clicked)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }

        //Selected, UnSelected logic
        private async void RowSel(RowSelectEventArgs<MiniCustomerSearch> args)
        {
            if (args.Data != null)
            {
                // Reads the grid's whole current selection rather than only the row in args, so a
                // multi-row selection stays complete.
                this.selectedConts = await mainDataGrid.GetSelectedRecordsAsync();

                await showBatch();
            }
        }

        private async void RowDeSel(RowDeselectEventArgs<MiniCustomerSearch> args)
        {
            // Counts the rows still selected after this deselect; when none remain, the batch
            // toolbar is hidden and Excel and print come back.
            this.TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();

            if (this.TotalValue.Count() == 0)
            {
                await hideBatch();
            }
        }

        //Actual Edit Method, to set up the selected customer and open the details dialog
        protected async void EditClicked(MiniCustomerSearch customer)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            // isDisQB stays true for the whole open, so further clicks do nothing until it is
            // reset below.
            if (!isDisQB)
            {
                newDisabled = true;
                isDisQB = true;

                try
                {
                    if (isOpening == false)
                    {
                        if (mainDataGrid != null)
                        {
                            await mainDataGrid.ShowSpinnerAsync();
                        }
                        // Setting CanRenderDetails and re-rendering puts the details component on
                        // the page before openDialog is called on it.
                        CanRenderDetails = true;
                        await InvokeAsync(StateHasChanged);

                        if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
                        {
                            // On platforms other than Android and iOS, waits two seconds before
                            // opening the dialog.
                            await Task.Delay(2000);
                        }
                        isOpening = true;

                        await mainDataGrid.ShowSpinnerAsync();

                        await mainDataGrid.ShowSpinnerAsync();

                        // Stores the customer ID in selectedCont and passes it, with the full
                        // name, to the dialog.
                        this.selectedCont = customer.CustomerID;
                        await DetailsDialog.openDialog(this.selectedCont, customer.CustomerNameFull);

                        await mainDataGrid.HideSpinnerAsync();

                        if (mainDataGrid != null)
                        {
                            await mainDataGrid.HideSpinnerAsync();
                        }
                        else
                        {
                            await SpinnerObj.HideAsync();
                        }

                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }

                        isOpening = false;
                    }
                }
                catch (Exception err)
                {
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    if (mainDataGrid != null)
                    {
                        await mainDataGrid.HideSpinnerAsync();
                    }
                    newDisabled = false;
                    isDisQB = false;
                    isOpening = false;
                    // All guard flags have been reset above, so the user can simply try opening
                    // again.
                    AlertDialogs.openDialog("Error", "Please try to open again.");
                }
                // Reached after either success or failure, which re-enables the new and edit
                // actions.
                newDisabled = false;
                isDisQB = false;

            }
        }

        public async void DownL(MouseEventArgs args)
        {
            Clicked = true;
        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        public bool IsBatchVisible { get; set; }

        /// <summary>
        /// Unlike hideBatch, this only hides the batch toolbar and leaves the Excel and print flags
        /// as they are.
        /// </summary>
        private async Task initialHideBatch()
        {
            IsBatchVisible = false;
            this.StateHasChanged();
        }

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

        public async void DisposeOld()
        {
            // Disposes ObjectReference only when one is set.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
