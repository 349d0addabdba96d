/*
 * Refreshes the jobs grid after the status and create dialogs close by reloading each affected job
 * from the /GetJob endpoint and copying its fields onto a grid row. It also holds small handlers
 * for opening dropdowns, saving contract filter settings to browser local storage and looking up a
 * dropdown label by value. Both dialog callbacks follow the same path: set the HTTP token, fetch
 * the job as JobSimplified, wrap it in JobSDEntity, then copy it field by field into a row's Job.
 * statusuaDialogClosed updates rows already in GridData through the grid, while statusDialogClosed
 * builds a new row, puts it first in GridData and opens it for editing.
 */
using Blazored.LocalStorage;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Net.Mime;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using mibetix.UIComponents;
using Syncfusion.Blazor.SplitButtons;
using System.Linq;
using Syncfusion.Blazor.Lists;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsList
    {
        /// <summary>
        /// Called with the jobs whose status changed. For each one it reloads the job from the
        /// server and rewrites the matching grid row in place, then hides the grid spinner once
        /// after the loop. Items are handled one at a time, and each awaits its own token set and
        /// request, so N items make N round trips in sequence. An empty list goes straight to
        /// hiding the spinner and re-rendering.
        /// </summary>
        public async void statusuaDialogClosed(List<Activities_Items> refresht2)
        {
            foreach (Activities_Items refresht in refresht2)
            {
                // A row matches when its grid ID equals the item's ActivityItemID, and
                // FirstOrDefault takes the first such row.
                var datarow = GridData.FirstOrDefault(x => x.ID == refresht.ActivityItemID);
                // The token is set again before every request in the loop, not once per call.
                await httpService.setToken();
                // With PropertyNameCaseInsensitive false, JSON property names must match
                // JobSimplified's casing exactly. ReferenceHandler.Preserve reads $id and $ref
                // metadata, so an object that appears more than once in the response resolves to a
                // single instance. For item 42 the request path is /GetJob?jobid=42.
                var ad = await _httpClient.GetFromJsonAsync<JobSimplified>("/GetJob?jobid=" + refresht.ActivityItemID.ToString(), new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                // Values are then read either from the wrapper's own properties or from sDE.Job,
                // and the lines below mix both sources.
                var sDE = new JobSDEntity(ad, null);

                // Fields are assigned onto the existing datarow.Job rather than replacing it, so
                // the row object held by GridData stays the same and only its values change.
                // DueBy, UserDefinedReference, IsComplete, IsCancelled, Paid, AssignedUserName,
                // AddedBy, ActivityItemCompletionTime, Reviewed and the numbered Spare fields are
                // read from the wrapper, and the rest come from sDE.Job.
                datarow.Job.ActivityItemID = sDE.Job.ActivityItemID;
                datarow.Job.ActivityItemName = sDE.Job.ActivityItemName;
                datarow.Job.ScheduledDate = sDE.Job.ScheduledDate;
                datarow.Job.ProposedDate = sDE.Job.ProposedDate;
                datarow.Job.ActivityItemEndDateTime = sDE.Job.ActivityItemEndDateTime;
                datarow.Job.DueBy = sDE.DueBy;
                datarow.Job.ActivityItemDetails = sDE.Job.ActivityItemDetails;
                datarow.Job.UserDefinedReference = sDE.UserDefinedReference;
                datarow.Job.IsComplete = sDE.IsComplete;
                datarow.Job.IsCancelled = sDE.IsCancelled;
                datarow.Job.DateAdded = sDE.Job.DateAdded;
                datarow.Job.Paid = sDE.Paid;


                datarow.Job.AssignedUser = sDE.Job.AssignedUser;
                datarow.Job.AssignedUserName = sDE.AssignedUserName;
                datarow.Job.AddedBy = sDE.AddedBy;
                datarow.Job.ProposedDuration = sDE.Job.ProposedDuration;
                datarow.Job.InActive = sDE.Job.InActive;
                datarow.Job.ActivityItemTypeID = sDE.Job.ActivityItemTypeID;
                datarow.Job.Status = sDE.Job.Status;
                datarow.Job.ActivityItemCompletionTime = sDE.ActivityItemCompletionTime;
                datarow.Job.Reviewed = sDE.Reviewed;
                datarow.Job.SpareDate1 = sDE.SpareDate1;
                datarow.Job.SpareDate2 = sDE.SpareDate2;
                datarow.Job.SpareDatetime1 = sDE.SpareDatetime1;
                datarow.Job.SpareDatetime2 = sDE.SpareDatetime2;
                datarow.Job.SpareTime1 = sDE.SpareTime1;
                datarow.Job.SpareTime2 = sDE.SpareTime2;
                datarow.Job.SpareNum1 = sDE.SpareNum1;
                datarow.Job.SpareNum2 = sDE.SpareNum2;
                datarow.Job.SpareBool1 = sDE.SpareBool1;
                datarow.Job.SpareBool2 = sDE.SpareBool2;
                datarow.Job.SpareBool3 = sDE.SpareBool3;
                datarow.Job.SpareBool4 = sDE.SpareBool4;
                datarow.Job.SpareDropDown1 = sDE.SpareDropDown1;
                datarow.Job.SpareDropDown2 = sDE.SpareDropDown2;
                datarow.Job.SpareDropDown3 = sDE.SpareDropDown3;
                datarow.Job.SpareDropDown4 = sDE.SpareDropDown4;
                datarow.Job.SpareNum3 = sDE.SpareNum3;
                datarow.Job.SpareNum4 = sDE.SpareNum4;
                datarow.Job.JobSite_CustomerId = sDE.Job.JobSite_CustomerId;
                datarow.Job.JobCustomer_CustomerId = sDE.Job.JobCustomer_CustomerId;
                datarow.Job.CustomerContactTel = sDE.Job.CustomerContactTel;
                datarow.Job.ActivityContactTel = sDE.Job.ActivityContactTel;
                datarow.Job.CustomerContact = sDE.Job.CustomerContact;
                datarow.Job.ActivityContact = sDE.Job.ActivityContact;
                datarow.Job.ActivityCity = sDE.Job.ActivityCity;
                datarow.Job.ActivityState = sDE.Job.ActivityState;
                datarow.Job.ActivityCountry = sDE.Job.ActivityCountry;
                datarow.Job.ActivityPostcode = sDE.Job.ActivityPostcode;
                datarow.Job.JobSite_CustomerName = sDE.Job.JobSite_CustomerName;
                datarow.Job.JobSite_Phone = sDE.Job.JobSite_Phone;
                datarow.Job.JobCustomer_CustomerName = sDE.Job.JobCustomer_CustomerName;
                datarow.Job.JobCustomer_Phone = sDE.Job.JobCustomer_Phone;
                datarow.Job.JobSite_RegionName = sDE.Job.JobSite_RegionName;
                datarow.Job.JobCustomer_RegionName = sDE.Job.JobCustomer_RegionName;
                datarow.Job.NextServiceDateBooked = sDE.Job.NextServiceDateBooked;
                datarow.Job.BillingPostcode = sDE.Job.BillingPostcode;
                datarow.Job.ProjectID = sDE.Job.ProjectID;
                datarow.Job.FurtherworksDesc = sDE.Job.FurtherworksDesc;
                datarow.Job.Order_UserDefinedReference = sDE.Job.Order_UserDefinedReference;
                datarow.Job.CustomerRef = sDE.Job.CustomerRef;
                datarow.Job.Project_Alias = sDE.Job.Project_Alias;
                datarow.Job.QuoteID = sDE.Job.QuoteID;
                datarow.Job.ReadyToPost = sDE.Job.ReadyToPost;
                datarow.Job.Spare1 = sDE.Spare1;
                datarow.Job.Spare2 = sDE.Spare2;
                datarow.Job.Spare3 = sDE.Spare3;
                datarow.Job.Spare4 = sDE.Spare4;
                datarow.Job.Spare5 = sDE.Spare5;
                datarow.Job.PenciledIn = sDE.Job.PenciledIn;
                datarow.Job.ActivityAddress1 = sDE.Job.ActivityAddress1;
                datarow.Job.ActivityAddress2 = sDE.Job.ActivityAddress2;
                datarow.Job.ActivityAddress4 = sDE.Job.ActivityAddress4;
                datarow.Job.ActualDuration = sDE.Job.ActualDuration;
                datarow.Job.ActivitiesItemsTypeName = sDE.Job.ActivitiesItemsTypeName;
                datarow.Job.ActivitiesItemsStatusName = sDE.Job.ActivitiesItemsStatusName;
                datarow.Job.FurtherWorkRequiredOff = sDE.Job.FurtherWorkRequiredOff;
                datarow.Job.Activities_Items_Status = sDE.Job.Activities_Items_Status;
                datarow.Job.Activities_Items_Types = sDE.Job.Activities_Items_Types;
                // The six sums go through Convert.ToSingle before assignment, so the row stores
                // each one as a float.
                datarow.Job.TotalCalculatedLabourSum = Convert.ToSingle(sDE.Job.TotalCalculatedLabourSum);
                datarow.Job.TotalCalculatedNetPriceSum = Convert.ToSingle(sDE.Job.TotalCalculatedNetPriceSum);
                datarow.Job.TotalCalculatedPartsSum = Convert.ToSingle(sDE.Job.TotalCalculatedPartsSum);
                datarow.Job.CalcDurationSum = Convert.ToSingle(sDE.Job.CalcDurationSum);
                datarow.Job.TaxSum = Convert.ToSingle(sDE.Job.TaxSum);
                datarow.Job.GrossSum = Convert.ToSingle(sDE.Job.GrossSum);
                datarow.Job.contractID = sDE.Job.contractID;
                // SetRowDataAsync finds the grid row by the key datarow.ID and redraws it with the
                // updated object. Any exception it throws is swallowed, so a failed redraw does
                // not stop the loop and hideBatch still runs for this item.
                try
                {
                    await mainDataGrid.SetRowDataAsync(datarow.ID, datarow);
                }
                catch (Exception)
                {
                }

                // hideBatch is awaited once per item, after that item's row update.
                await hideBatch();
            }
            // The grid spinner is hidden only once, after every item has been processed, and
            // StateHasChanged then re-renders the component.
            await mainDataGrid.HideSpinnerAsync();
            StateHasChanged();
        }
        /// <summary>
        /// Loads a newly created job, puts it at the top of the grid and opens it for editing. A
        /// null id (a dialog closed without creating a job) leaves the grid untouched and only takes
        /// the create dialog away, as detailsCreateDialogClosed does.
        /// </summary>
        public async void statusDialogClosed(long? refresht)
        {
            // Only a non-null id leads to a server call, and it is sent as the jobid query value.
            if (refresht != null)
            {
                // The row added to the grid is built on a fresh JobSimplified wrapped in a new
                // JobSDEntity, and the fetched values are copied onto at.Job below. sDE itself is
                // never put in GridData.
                var jobs = new JobSimplified();
                JobSDEntity at = new JobSDEntity(jobs, null);
                await httpService.setToken();
                // Uses the same request and serializer settings as statusuaDialogClosed. For id
                // 105 the path is /GetJob?jobid=105.
                var ad = await _httpClient.GetFromJsonAsync<JobSimplified>("/GetJob?jobid=" + refresht.ToString(), new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                var sDE = new JobSDEntity(ad, null);

                // The field list and its sources match statusuaDialogClosed one for one. A field
                // added to one copy needs adding to the other as well, or new rows and refreshed
                // rows will differ.
                at.Job.ActivityItemID = sDE.Job.ActivityItemID;
                at.Job.ActivityItemName = sDE.Job.ActivityItemName;
                at.Job.ScheduledDate = sDE.Job.ScheduledDate;
                at.Job.ProposedDate = sDE.Job.ProposedDate;
                at.Job.ActivityItemEndDateTime = sDE.Job.ActivityItemEndDateTime;
                at.Job.DueBy = sDE.DueBy;
                at.Job.ActivityItemDetails = sDE.Job.ActivityItemDetails;
                at.Job.UserDefinedReference = sDE.UserDefinedReference;
                at.Job.IsComplete = sDE.IsComplete;
                at.Job.IsCancelled = sDE.IsCancelled;
                at.Job.DateAdded = sDE.Job.DateAdded;
                at.Job.Paid = sDE.Paid;


                at.Job.AssignedUser = sDE.Job.AssignedUser;
                at.Job.AssignedUserName = sDE.AssignedUserName;
                at.Job.AddedBy = sDE.AddedBy;
                at.Job.ProposedDuration = sDE.Job.ProposedDuration;
                at.Job.InActive = sDE.Job.InActive;
                at.Job.ActivityItemTypeID = sDE.Job.ActivityItemTypeID;
                at.Job.Status = sDE.Job.Status;
                at.Job.ActivityItemCompletionTime = sDE.ActivityItemCompletionTime;
                at.Job.Reviewed = sDE.Reviewed;
                at.Job.SpareDate1 = sDE.SpareDate1;
                at.Job.SpareDate2 = sDE.SpareDate2;
                at.Job.SpareDatetime1 = sDE.SpareDatetime1;
                at.Job.SpareDatetime2 = sDE.SpareDatetime2;
                at.Job.SpareTime1 = sDE.SpareTime1;
                at.Job.SpareTime2 = sDE.SpareTime2;
                at.Job.SpareNum1 = sDE.SpareNum1;
                at.Job.SpareNum2 = sDE.SpareNum2;
                at.Job.SpareBool1 = sDE.SpareBool1;
                at.Job.SpareBool2 = sDE.SpareBool2;
                at.Job.SpareBool3 = sDE.SpareBool3;
                at.Job.SpareBool4 = sDE.SpareBool4;
                at.Job.SpareDropDown1 = sDE.SpareDropDown1;
                at.Job.SpareDropDown2 = sDE.SpareDropDown2;
                at.Job.SpareDropDown3 = sDE.SpareDropDown3;
                at.Job.SpareDropDown4 = sDE.SpareDropDown4;
                at.Job.SpareNum3 = sDE.SpareNum3;
                at.Job.SpareNum4 = sDE.SpareNum4;
                at.Job.JobSite_CustomerId = sDE.Job.JobSite_CustomerId;
                at.Job.JobCustomer_CustomerId = sDE.Job.JobCustomer_CustomerId;
                at.Job.CustomerContactTel = sDE.Job.CustomerContactTel;
                at.Job.ActivityContactTel = sDE.Job.ActivityContactTel;
                at.Job.CustomerContact = sDE.Job.CustomerContact;
                at.Job.ActivityContact = sDE.Job.ActivityContact;
                at.Job.ActivityCity = sDE.Job.ActivityCity;
                at.Job.ActivityState = sDE.Job.ActivityState;
                at.Job.ActivityCountry = sDE.Job.ActivityCountry;
                at.Job.ActivityPostcode = sDE.Job.ActivityPostcode;
                at.Job.JobSite_CustomerName = sDE.Job.JobSite_CustomerName;
                at.Job.JobSite_Phone = sDE.Job.JobSite_Phone;
                at.Job.JobCustomer_CustomerName = sDE.Job.JobCustomer_CustomerName;
                at.Job.JobCustomer_Phone = sDE.Job.JobCustomer_Phone;
                at.Job.JobSite_RegionName = sDE.Job.JobSite_RegionName;
                at.Job.JobCustomer_RegionName = sDE.Job.JobCustomer_RegionName;
                at.Job.NextServiceDateBooked = sDE.Job.NextServiceDateBooked;
                at.Job.BillingPostcode = sDE.Job.BillingPostcode;
                at.Job.ProjectID = sDE.Job.ProjectID;
                at.Job.FurtherworksDesc = sDE.Job.FurtherworksDesc;
                at.Job.Order_UserDefinedReference = sDE.Job.Order_UserDefinedReference;
                at.Job.CustomerRef = sDE.Job.CustomerRef;
                at.Job.Project_Alias = sDE.Job.Project_Alias;
                at.Job.QuoteID = sDE.Job.QuoteID;
                at.Job.ReadyToPost = sDE.Job.ReadyToPost;
                at.Job.Spare1 = sDE.Spare1;
                at.Job.Spare2 = sDE.Spare2;
                at.Job.Spare3 = sDE.Spare3;
                at.Job.Spare4 = sDE.Spare4;
                at.Job.Spare5 = sDE.Spare5;
                at.Job.PenciledIn = sDE.Job.PenciledIn;
                at.Job.ActivityAddress1 = sDE.Job.ActivityAddress1;
                at.Job.ActivityAddress2 = sDE.Job.ActivityAddress2;
                at.Job.ActivityAddress4 = sDE.Job.ActivityAddress4;
                at.Job.ActualDuration = sDE.Job.ActualDuration;
                at.Job.ActivitiesItemsTypeName = sDE.Job.ActivitiesItemsTypeName;
                at.Job.ActivitiesItemsStatusName = sDE.Job.ActivitiesItemsStatusName;
                at.Job.FurtherWorkRequiredOff = sDE.Job.FurtherWorkRequiredOff;
                at.Job.Activities_Items_Status = sDE.Job.Activities_Items_Status;
                at.Job.Activities_Items_Types = sDE.Job.Activities_Items_Types;
                // As for refreshed rows, the sums are narrowed to float with Convert.ToSingle.
                at.Job.TotalCalculatedLabourSum = Convert.ToSingle(sDE.Job.TotalCalculatedLabourSum);
                at.Job.TotalCalculatedNetPriceSum = Convert.ToSingle(sDE.Job.TotalCalculatedNetPriceSum);
                at.Job.TotalCalculatedPartsSum = Convert.ToSingle(sDE.Job.TotalCalculatedPartsSum);
                at.Job.CalcDurationSum = Convert.ToSingle(sDE.Job.CalcDurationSum);
                at.Job.TaxSum = Convert.ToSingle(sDE.Job.TaxSum);
                at.Job.GrossSum = Convert.ToSingle(sDE.Job.GrossSum);
                at.Job.contractID = sDE.Job.contractID;
                // Inserting at index 0 puts the new job first in GridData. The same at object is
                // then handed to EditClicked, so EditClicked receives the object that now sits in
                // the grid data.
                GridData.Insert(0, at);
                EditClicked(at);
                // Once editing is opened, the spinner is shown and CanRenderCreate is cleared.
                // InvokeAsync(StateHasChanged) then queues the re-render on the component's
                // dispatcher, because this code resumes after several awaits.
                await SpinnerObj.ShowAsync();
                CanRenderCreate = false;
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                detailsCreateDialogClosed(true);
            }
        }
        /// <summary>
        /// Runs before a dropdown menu opens. It turns on canRenderDropdowns, leaves args.Cancel
        /// false so the menu opens, and clears shouldClose. It contains no await, so it finishes
        /// synchronously and returns a completed Task.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
            canRenderDropdowns = true;
            args.Cancel = false;
            shouldClose = false;
        }
        bool arefiltersOn { get; set; }

        /// <summary>
        /// When focus is lost, writes enableHasContract to browser local storage under
        /// rowHasContractsFiltersJob as a nullable bool, so a null value is stored too. Because the
        /// method is async void, the caller does not wait for the write to finish.
        /// </summary>
        public async void blurrcon(FocusEventArgs args)
        {
            await localStorage.SetItemAsync<bool?>("rowHasContractsFiltersJob", enableHasContract);
        }
        /// <summary>
        /// Follows the same pattern as blurrcon but saves hasContractBool under
        /// rowHasContractsSwitchFiltersJob. The two settings use separate keys and are each written
        /// on their own blur event.
        /// </summary>
        public async void blurrconswitch(FocusEventArgs args)
        {
            await localStorage.SetItemAsync<bool?>("rowHasContractsSwitchFiltersJob", hasContractBool);
        }
        /// <summary>
        /// Returns the raw response body of /getDropDownValue for the given value, so for 7 it
        /// requests /getDropDownValue?value=7. Any exception from the request or from reading the
        /// body gives null instead, so callers must handle a null name. setToken runs before the
        /// try, so an exception there is not caught and reaches the caller.
        /// </summary>
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/getDropDownValue?value=" + value.ToString());
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
