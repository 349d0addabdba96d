/*
 * Runs the supplier grid's toolbar actions, row selection and edit dialog, and switches the
 * toolbar between batch controls and Excel/Print buttons. The mouse-down handlers set Clicked so
 * that the next row-selecting event is cancelled once. Selecting a row stores all selected records
 * and shows the batch controls. Deselecting the last row restores Excel and Print. EditClicked
 * uses isDisQB and isOpening to block repeat opens, shows spinners, renders the details part, then
 * opens DetailsDialog for the chosen customer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    public partial class SuppliersList : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Nothing runs until mainDataGrid is set; the grid spinner covers the export and is hidden
        /// once ExcelExport finishes.
        /// </summary>
        public async void excelEx(ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();
                await mainDataGrid.ExcelExport();
                await mainDataGrid.HideSpinnerAsync();

            }
        }

        /// <summary>
        /// Uses the same spinner bracket as excelEx, around the grid's Print call.
        /// </summary>
        public async void printEx(ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {

                await mainDataGrid.ShowSpinnerAsync();
                await mainDataGrid.Print();
                await mainDataGrid.HideSpinnerAsync();
            }
        }

        protected void onOpen(string url)
        {
            uriHelper.NavigateTo(url ?? "");
        }

        private async void TriggerOpenB(RowSelectingEventArgs<MiniCustomerSearch> args)
        {

          // Clicked is set by DownL or Down on mouse-down. Only one selection is cancelled,
          // because the flag is cleared here.
          if(Clicked)
          {
                args.Cancel = true;
                Clicked = false;
          }
        }

        private async void RowSel(RowSelectEventArgs<MiniCustomerSearch> args)
        {
            if (args.Data != null)
            {
                // Takes every selected record from the grid rather than only args.Data, so
                // selectedConts reflects multi-row selection.
                selectedConts = await mainDataGrid!.GetSelectedRecordsAsync();
                await showBatch();

            }
        }

        private async void RowDeSel(RowDeselectEventArgs<MiniCustomerSearch> args)
        {
            // Rereads the remaining selected indexes; with two rows selected, deselecting one
            // leaves a count of 1 and the batch controls stay visible.
            TotalValue = (await mainDataGrid!.GetSelectedRowIndexesAsync()).ToArray();
            if (TotalValue!.Count() == 0)
            {
                await hideBatch();
            }
        }

        protected async void EditClicked(MiniCustomerSearch customer)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // isDisQB stays true for the whole attempt, so repeated edit clicks are ignored until
            // the reset below.
            if (isDisQB == false)
            {
                newDisabled = true;
                isDisQB = true;
                try
                {
                    if (!isOpening)
                    {
                       

                        if (mainDataGrid != null)
                        {
                            await mainDataGrid.ShowSpinnerAsync();
                        }
                        // The component re-renders with CanRenderDetails set before
                        // DetailsDialog.openDialog is called.
                        CanRenderDetails = true;
                        await InvokeAsync(() => StateHasChanged());

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            // Desktop platforms wait two seconds before opening; Android and iOS
                            // skip the wait.
                            await Task.Delay(2000);
                        }
                        isOpening = true;
                        selectedCont = customer.CustomerID;
                        await DetailsDialog.openDialog(selectedCont,customer.CustomerNameFull);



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
                catch (Exception ex)
                {
                    // The catch path hides the page spinner and clears every flag, so the user can
                    // retry after the alert.
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    isOpening = false;
                    newDisabled = false;
                    isDisQB = false;
                    AlertDialogs.openDialog("Error", "Please try to open again.");
                }
                // Reached after success or a caught failure, so the edit buttons are enabled again
                // either way.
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
        #region Batch Code
        public bool IsBatchVisible { get; set; }

        /// <summary>
        /// Hides only the batch controls and leaves Excel and Print visibility as it was, unlike
        /// hideBatch.
        /// </summary>
        private async Task initialHideBatch()
        {
            IsBatchVisible = false;
            StateHasChanged();
        }
        private async Task hideBatch()
        {
            IsBatchVisible = false;
            IsExcelVisible=true;
            IsPrintVisible=true;
            StateHasChanged();
        }
        private async Task showBatch()
        {
            IsBatchVisible = true;
            IsExcelVisible = false;
            IsPrintVisible = false;
            StateHasChanged();
        }
        #endregion

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
