/*
 * Handles row and cell behaviour of the jobs grid: it opens a job's details dialog from a row,
 * marks status cells with CSS classes, records mouse presses, switches the batch toolbar against
 * the Excel and print buttons, and disposes a held object reference. EditClicked shares the
 * isDisQB, newDisabled and isOpening flags with the rest of the partial class to ignore further
 * opens while one is running. It also shows and hides both the page spinner and the grid's own
 * spinner around the dialog. The visibility methods call StateHasChanged so the toolbar re-renders
 * at once.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using mibetix.shared.ModelsEx;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Notifications;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsList
    {
        /// <summary>
        /// Runs only when isDisQB is false. It sets isDisQB and newDisabled for the whole attempt
        /// and clears both after the try, on success or failure, so a click that arrives mid-open
        /// is ignored.
        /// </summary>
        protected async void EditClicked(JobSDEntity job)
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            if (!isDisQB)
            {
                newDisabled = true;
                isDisQB = true;
                try
                {

                    // isOpening is a second guard: if it is already true nothing opens, but
                    // isDisQB and newDisabled are still cleared below.
                    if (!isOpening)
                    {
                        if (mainDataGrid != null)
                            await mainDataGrid.ShowSpinnerAsync();

                        CanRenderDetails = true;
                        await InvokeAsync(StateHasChanged);

                        // On platforms other than Android and iOS it waits 2 seconds after the
                        // re-render before going on; on mobile it continues straight away.
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);
                        }

                        isOpening = true;

                        // Only job rows open DetailsDialog, which receives the ID both as a value
                        // and as a string; request rows just record selectedRequest here.
                        if (job.IsJob == true)
                        {
                            selectedJob = job.ID;
                            await DetailsDialog.openDialog(selectedJob, job.ID.ToString());
                        }
                        else if (job.IsRequest == true)
                        {
                            selectedRequest = job.ID;
                        }

                        // Hides the grid spinner when a grid exists and otherwise the page
                        // spinner; the page spinner is then hidden again in either case.
                        if (mainDataGrid != null)
                            await mainDataGrid.HideSpinnerAsync();
                        else
                            if (SpinnerObj != null)
                            await SpinnerObj.HideAsync();

                        if (SpinnerObj != null)
                            await SpinnerObj.HideAsync();


                        isOpening = false;
                    }
                }
                catch (Exception e)
                {
                    // Any failure while opening hides the page spinner, resets the flags and asks
                    // the user to try again through AlertDialogs.
                    if (SpinnerObj != null)
                        await SpinnerObj.HideAsync();
                    isOpening = false;
                    newDisabled = false;
                    isDisQB = false;
                    AlertDialogs.openDialog("Error", "Please try to open again.");

                }

                newDisabled = false;
                isDisQB = false;
            }
        }
        /// <summary>
        /// Adds a CSS class to JobStatusText and InvoiceStatusText cells by exact, case-sensitive
        /// text match. For example, a cell reading "Partial Paid" gets "Invstatus-partial". Text
        /// that is not listed, or any other column, gets no class.
        /// </summary>
        public void CustomizeCell(QueryCellInfoEventArgs<JobSDEntity> args)
        {
            Task.Delay(1000);
            if (args.Column.Field == "JobStatusText")
            {
                if (args.Data.JobStatusText == "Complete")
                {
                    args.Cell.AddClass(new[] { "status-complete" });
                }
                else if (args.Data.JobStatusText == "Awaiting Completion")
                {
                    args.Cell.AddClass(new[] { "status-awaiting" });
                }
                else if (args.Data.JobStatusText == "Penciled In")
                {
                    args.Cell.AddClass(new[] { "status-penciledin" });
                }
                else if (args.Data.JobStatusText == "Due Time Missed")
                {
                    args.Cell.AddClass(new[] { "status-missed" });
                }
                else if (args.Data.JobStatusText == "Not Completed By Due Time")
                {
                    args.Cell.AddClass(new[] { "status-notcompletedintime" });
                }
                else if (args.Data.JobStatusText == "Due Time Expiring")
                {
                    args.Cell.AddClass(new[] { "status-expiring" });
                }
                else if (args.Data.JobStatusText == "Another Service Required")
                {
                    args.Cell.AddClass(new[] { "status-anotherservice" });
                }
                else if (args.Data.JobStatusText == "Further Work is Required")
                {
                    args.Cell.AddClass(new[] { "status-furtherwork" });
                }
                else if (args.Data.JobStatusText == "Cancelled")
                {
                    args.Cell.AddClass(new[] { "status-cancelled" });
                }
                else if (args.Data.JobStatusText == "Lost")
                {
                    args.Cell.AddClass(new[] { "status-lost" });
                }
                else if (args.Data.JobStatusText == "Unassigned")
                {
                    args.Cell.AddClass(new[] { "status-unassigned" });
                }
                else if (args.Data.JobStatusText == "Request")
                {
                    args.Cell.AddClass(new[] { "status-request" });
                }
            }
            if (args.Column.Field == "InvoiceStatusText")
            {
                if (args.Data.InvoiceStatusText == "Not Paid")
                {
                    args.Cell.AddClass(new[] { "Invstatus-notpaid" });
                }
                else if (args.Data.InvoiceStatusText == "Partial Paid")
                {
                    args.Cell.AddClass(new[] { "Invstatus-partial" });
                }
                else if (args.Data.InvoiceStatusText == "Over Paid")
                {
                    args.Cell.AddClass(new[] { "Invstatus-over" });
                }
                else if (args.Data.InvoiceStatusText == "Fully Paid")
                {
                    args.Cell.AddClass(new[] { "Invstatus-fully" });
                }
            }
        }

        /// <summary>
        /// DownL and Down both only set Clicked when the mouse button goes down.
        /// </summary>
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
        /// Hides only the batch area and leaves the Excel and print flags as they are, unlike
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
            IsExcelVisible = true;
            IsPrintVisible = true;
            StateHasChanged();
        }

        /// <summary>
        /// The batch area and the Excel and print buttons are shown in turn: showing one hides the
        /// other, and hideBatch reverses this.
        /// </summary>
        private async Task showBatch()
        {
            IsBatchVisible = true;
            IsExcelVisible = false;
            IsPrintVisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// Disposes ObjectReference when it is set, but the field keeps pointing at the disposed
        /// reference.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();

        }
    }
}
