using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    // The create page's handlers that its markup (JobsCreate.razor) and dialog pieces (JobsCreate.DialogRendering) name; they do for a new
    // job what JobsDetailsPage's handlers of the same names do for an open one.
    public partial class JobsCreate : JobsBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Tells the form one named field of PageData changed and asks for validation to rerun; a null field name does
        /// nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fi = new FieldIdentifier(PageData, fieldN);
                args.NotifyFieldChanged(fi);
                args.NotifyValidationStateChanged();
            }
        }

        /// <summary>
        /// Maps the create menu index of the customer, site and OEM fields to a dialog: 0 customer, 1 site, 2 maker.
        /// </summary>
        async void createCalled(int args)
        {
            if (args == 0)
            {
                openCreateCust();
            }
            if (args == 1)
            {
                openCreateSite();
            }
            if (args == 2)
            {
                openCreateOEM();
            }
        }

        /// <summary>
        /// The type field gained focus: loads the job types if they have not been loaded yet.
        /// </summary>
        public async void setFocusedStockType(bool args)
        {
            if (args && (_Types == null || _Types.Count == 0))
            {
                await setTypes();
                assTypeDD.triggerBinding2(_Types);
            }
        }

        /// <summary>
        /// Loads the drop-down sources of the create form (the job types).
        /// </summary>
        public async Task setDropDowns(Activities_Items d)
        {
            await setTypes();
        }

        public async Task setTypes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var actType = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options);
            _Types = new System.Collections.ObjectModel.ObservableCollection<Activities_Items_Types>(actType);
        }

        public async void detailsDialogClosed(int refresh, bool b)
        {
            await InvokeAsync(StateHasChanged);
        }

        public async void detailsDialogClosedcust(int refresh)
        {
            await InvokeAsync(StateHasChanged);
        }

        public async void detailsDialogClosedsite(int refresh)
        {
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// The create dialog closed without saving: tells the caller no job was made.
        /// </summary>
        public void diaClosed(CloseEventArgs args)
        {
            dialogClosed?.Invoke(null);
        }

        private void RenderJobDialogHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(202, "div");
            builder.AddContent(2021, string.IsNullOrEmpty(catTypeName) ? "New Job" : "New " + catTypeName);
            builder.CloseElement();
        }

        private void CaptureJobEditForm(object value)
        {
            mainForm = (EditForm)value;
        }

        /// <summary>
        /// The form's fields are the page's own markup (JobsCreate.razor's RenderJobFields).
        /// </summary>
        private void RenderJobFormFields(RenderTreeBuilder builder)
        {
            RenderJobFields(builder);
        }

        /// <summary>
        /// The fault codes picked for the new job become its fault-code rows.
        /// </summary>
        public void faultsSet(int?[] args)
        {
            if (args != null)
            {
                PageData.Activities_Items_FaultCodes_Mapping = args.Where(x => x != null)
                    .Select(x => new Activities_Items_FaultCodes_Mapping { ActivitiesItemID = PageData.ActivityItemID, FaultCodeID = x.Value })
                    .ToList();
            }
        }

        /// <summary>
        /// Saves the job; once stored, the dialog closes and the caller is given the new job's id.
        /// </summary>
        async void HandleValidSubmit()
        {
            var job = await saveSubmit();
            if (job != null)
            {
                await DialogObj.HideAsync();
                dialogClosed?.Invoke(job.ActivityItemID);
            }
        }

        async void HandleInValidSubmit()
        {
            await ToastObjE.ShowAsync();
        }

        /// <summary>
        /// Looks up the job's site address with the geocoder in the company's country (AU, CA, GB, else US); no
        /// coordinates when the lookup fails.
        /// </summary>
        protected async Task<Tuple<float?, float?>> GetCustGeocode()
        {
            try
            {
                if (countryID == 0)
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    var result = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Countries>("/GetCompanyCountry", options);
                    countryID = result.CountryID;
                }
                var countryToSearch = countryID == 4 ? "GB" : countryID == 1 ? "AU" : countryID == 2 ? "CA" : "US";
                var gv = new mibetix.Global.GlobalVariable();
                return await gmm.GetGeocodefromAddress(gv.bingKey, countryToSearch, PageData.JobFormatedSiteAddress, PageData.JobActivityPostcode);
            }
            catch (Exception)
            {
                return new Tuple<float?, float?>(null, null);
            }
        }
    }
}
