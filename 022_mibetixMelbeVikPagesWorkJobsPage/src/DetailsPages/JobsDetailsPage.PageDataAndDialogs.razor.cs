/*
 * Drives a Blazor job detail page. It loads one job by id and fills single-entry lookup lists for
 * the job's linked customer, site, OEM, building, contact and site contact. It saves the edited
 * job back together with its custom field values. Most dialog openers follow one order: set a
 * visibility flag, render, wait one second on platforms other than Android and iOS, then call the
 * dialog's openDialog. Dialog-closed handlers reload reference data such as job types or tax codes
 * and hand the new collections to their dropdowns, while a job type change rebuilds the job's
 * forms on the server and saves.
 */
using System.Net.Http.Json;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Popups;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsCore;
using mibetix.MelbeVik.Pages.Work;
using Syncfusion.Blazor.Inputs;
using Microsoft.JSInterop;
using System.Threading;
using System.ComponentModel.DataAnnotations;
using static Accelist.FluentValidation.Blazor.FluentValidationValidator;
using Accelist.FluentValidation.Blazor;
using System.Linq.Expressions;
using System;
using mibetix.shared.ModelsAuthCore;
using MatBlazor;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobsDetailsPage : JobsBase
    {
        /// <summary>
        /// Compares two colours by squared Euclidean distance in RGB, which avoids a square root.
        /// For example, (100,100,100) against (120,130,100) gives 400 + 900 + 0 = 1300, which is
        /// within 40 * 40 = 1600, so the result is true.
        /// </summary>
        bool ColorsAreClose(System.Drawing.Color a, System.Drawing.Color z, int distance = 40)
        {
            int r = a.R - z.R,
                g = a.G - z.G,
                b = a.B - z.B;
            return (r * r + g * g + b * b) <= distance * distance;
        }
        /// <summary>
        /// Maps a menu index to a create dialog: 0 is customer, 1 is site and 2 is OEM. Any other
        /// value does nothing.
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
        /// Only index 0 opens the customer contact dialog; other indexes are ignored.
        /// </summary>
        async void createContactCalled(int args)
        {
            if (args == 0)
            {
                openCreateCont();
            }
        }
        /// <summary>
        /// Opens the building dialog whatever index arrives.
        /// </summary>
        async void createBuildingCalled(int args)
        {
            openCreateBuild();
        }
        async void createSiteContactCalled(int args)
        {
            if (args == 0)
            {
                openCreateSiteCont();
            }
        }
        /// <summary>
        /// Does nothing but re-render when the job has no CustomerCref. Otherwise it loads the
        /// customer that owns the new building: the site (ClientCref) when one is set, else the
        /// job's customer.
        /// </summary>
        public async void openCreateBuild()
        {
            Customers? cust;

            if (PageData.Activity.CustomerCref != null)
            {
                if (PageData.Activity.ClientCref != null)
                {
                    await httpService.setToken();
                    var cts = new CancellationToken();
                    // Reference preservation reads and writes $id/$ref metadata, so object graphs
                    // with back-references between entities survive the round trip. Property names
                    // must match exactly because matching is case sensitive.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // Can return null if the body is JSON null; that value is passed straight to
                    // the dialog.
                    cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + PageData.Activity.ClientCref.ToString(), options, cts);
                    // The flag must be set and rendered before openDialog. The wait below gives
                    // that render time to produce the dialog before it is called.
                    sitepropdetailsvisible = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                        await Task.Delay(1000);
                    }
                    SitesPropertiesDetailsEditPageDialog.openDialog(cust, null);
                }
                else
                {
                    await httpService.setToken();
                    var cts = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // Same sequence as the site branch, but keyed on the job's own customer.
                    cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + PageData.Activity.CustomerCref.ToString(), options, cts);
                    sitepropdetailsvisible = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                        await Task.Delay(1000);
                    }
                    SitesPropertiesDetailsEditPageDialog.openDialog(cust, null);
                }
            }

            StateHasChanged();
        }
        public async void openCreateCont()
        {
            // The new customer contact is tied to the job's customer, CustomerCref. If the dialog
            // reference is still null after the wait, nothing opens.
            custcontactcreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                await Task.Delay(1000);
            }
            if (contCreateDialog != null)
            {
                contCreateDialog.openDialog(PageData.Activity.CustomerCref);
            }

            StateHasChanged();
        }
        public async void openCreateSiteCont()
        {
            // Mirrors openCreateCont but passes the site reference, ClientCref, so the contact is
            // created under the site.
            sitecontactcreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                await Task.Delay(1000);
            }
            if (sitecontCreateDialog != null)
            {
                sitecontCreateDialog.openDialog(PageData.Activity.ClientCref);
            }

            StateHasChanged();
        }
        public async void openCreateCust()
        {
            // Opens a blank customer dialog with both arguments null. Unlike the contact openers,
            // there is no null check on the dialog reference here.
            customercreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                await Task.Delay(1000);
            }
            custCreateDialog.openDialog(null, null);
            StateHasChanged();
        }
        public async void openCreateSite()
        {
            // A new site is created under the job's current customer, CustomerCref.
            sitecreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                await Task.Delay(1000);
            }
            siteCreateDialog.openDialog(PageData.Activity.CustomerCref);
            StateHasChanged();
        }
        public async void openCreateOEM()
        {
            // Opens the OEM dialog blank, in the same way as the customer dialog.
            oemcreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                await Task.Delay(1000);
            }
            oemCreateDialog.openDialog(null, null);
            StateHasChanged();
        }
        async void onRowOEMChange(int args)
        {

        }
        public async void setFocusedJobTitles(bool args)
        {
        }
        public async void setFocusedRegions(bool args)
        {
        }
        public async void setFocusedStockTax(bool args)
        {
        }
        public async void setFocusedStockCat(bool args)
        {
        }
        public async void setFocusedDepartments(bool args)
        {
        }
        public async void setFocusedDefaultPhone(bool args)
        {
        }
        public async void setFocusedDefaultEmail(bool args)
        {
        }
        /// <summary>
        /// The dialog-closed and dialog-created alerts below only re-render, so the page picks up
        /// state the dialogs changed.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
           StateHasChanged();
        }
        public async void InventoryAdditionalDetailsPageDialogClosedAlert(bool args)
        {
           StateHasChanged();
        }
        public async void InventoryBarCodeDetailsPageDialogClosedAlert(bool args)
        {
           StateHasChanged();
        }
        public async void InventoryAdditionalDetailsPageDialogCreatedAlert(bool args)
        {
           StateHasChanged();
        }
        public async void InventoryBarCodeDetailsPageDialogCreatedAlert(bool args)
        {
           StateHasChanged();
        }
        /// <summary>
        /// Saves in this order: show the spinner, geocode, write the coordinates into PageData,
        /// then PUT the job together with listOfFields. The coordinates must be set first because
        /// they travel inside PageData.
        /// </summary>
        public async Task<bool> saveSubmit()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // Item1 becomes latitude and Item2 becomes longitude.
            var latlg = await GetCustGeocode();
            PageData.Latitude = latlg.Item1;
            PageData.Longitude = latlg.Item2;
            await httpService.setToken();
            // A default CancellationToken cannot be cancelled, so the request runs until it
            // completes or throws.
            CancellationToken cts = new CancellationToken();

            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            // The custom field values travel beside the job rather than inside it, so listOfFields
            // must reflect the current job type before saving.
            var data = new updatejobData { ai = PageData, cfdetails = listOfFields };
            var response = await _httpClient.PutAsJsonAsync<updatejobData>("/UpdateJob", data, optionsy, cts);
            // The server answers with a JSON boolean. Anything other than true shows the error
            // toast.
            var didSave = await response.Content.ReadFromJsonAsync<bool>(optionsy);
            if (didSave != true)
            {
                await ToastObjE.ShowAsync();
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            // Returns true whether or not the server reported a save; a failure shows only through
            // the toast.
            return true;
        }
        /// <summary>
        /// Called by the form on valid submit; it waits for the full save before logging.
        /// </summary>
        async void HandleValidSubmit()
        {
            await saveSubmit();
            Console.WriteLine("OnValidSubmit");
        }
        /// <summary>
        /// On invalid submit nothing is saved; the event is only logged.
        /// </summary>
        async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        /// <summary>
        /// Opens the job type list dialog in mode 1 with the cached _Types, after the usual flag,
        /// render and wait sequence.
        /// </summary>
        public async void editType(string args)
        {
            renderacttype = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                await Task.Delay(1000);
            }
            actTypeDDDialog.openDialog(1, _Types);
            StateHasChanged();
        }
        /// <summary>
        /// Replaces _Types with a new collection rather than refilling the old one. Anything bound
        /// to the old instance must be given the new one. A null response makes the
        /// ObservableCollection constructor throw ArgumentNullException.
        /// </summary>
        public async Task setTypes()
        {
            await httpService.setToken();
            var cts = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var actType = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, cts);
            _Types = new ObservableCollection<Activities_Items_Types>(actType);
        }
        /// <summary>
        /// After the type dialog closes, types are reloaded and the fresh collection is pushed into
        /// assTypeDD, because setTypes swaps the instance.
        /// </summary>
        public async void actitemTypeDialogClosed(bool args)
        {
            await setTypes();
            assTypeDD.triggerBinding2(_Types);
        }

        /// <summary>
        /// Adds to MoreItems without clearing it, so a second call would list each entry twice.
        /// </summary>
        private async Task loadMoreList()
        {
            // These Text values are matched literally in MoreItemsClick; renaming one here
            // requires the same change there.
            MoreItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Misc Data" });
            MoreItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Job Summary" });
            MoreItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Delete" });
            MoreItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Clone" });
            StateHasChanged();
        }
        /// <summary>
        /// Dispatches on the clicked item's Text. Misc Data and Job Summary open dialogs bound to
        /// PageData after the render wait, while Delete and Clone hand PageData to callDelete and
        /// callClone.
        /// </summary>
        public async void MoreItemsClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {

            if (args.Item.Text == "Misc Data")
            {
                additionalvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                    await Task.Delay(1000);
                }
                jobAdditionalDetailsPage.openDialog(PageData);
            }
            if (args.Item.Text == "Job Summary")
            {
                summaryvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {// prevent <Rendering> UI not found in the synchronization context from OperatingSystem.IsIOS()
                    await Task.Delay(1000);
                }
                jobSummaryDetailsPage.openDialog(PageData);
            }
            if (args.Item.Text == "Delete")
            {
                callDelete(true, PageData);
            }
            if (args.Item.Text == "Clone")
            {
                callClone(true, PageData);
            }
        }

        /// <summary>
        /// Pressing Enter sets avoidSaveOnEnter; this handler never clears it.
        /// </summary>
        public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        public async void AssetAdditionalPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// After the asset details dialog closes, the whole job is reloaded from the server using
        /// the selContact parameter as its id.
        /// </summary>
        public async void AssetAdditionalDetailsPageDialogClosedAlert(bool args)
        {
            await setDataForPage(selContact);
            StateHasChanged();
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// Holds the id of the job to load; it is read when the page reloads after the asset dialog
        /// closes.
        /// </summary>
        [Parameter]
        public long selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        private async Task loadActionList()
        {
            StateHasChanged();
        }
        /// <summary>
        /// Reloads nominal codes, then re-binds TaxCodeDD with whatever _taxCodes currently holds.
        /// </summary>
        public async void nominalsDialogClosed(bool args)
        {
            await setNominals();
            TaxCodeDD.triggerBinding2(_taxCodes);
        }
        /// <summary>
        /// setTaxCodes refreshes _taxCodes and _allTaxCodes but not _taxCodesP, so TaxCodeDDPur is
        /// re-bound with its existing purchase list.
        /// </summary>
        public async void taxcodesDialogClosed(bool args)
        {
            await setTaxCodes();

            TaxCodeDD.triggerBinding2(_taxCodes);
            TaxCodeDDPur.triggerBinding2(_taxCodesP);
        }
        public async void jobpartsPDialogClosed(bool args)
        {

        }
        public async void invBDialogClosed(bool args)
        {

        }
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {

        }
        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {
            StateHasChanged();
        }

        public int? selectedJobid { get; set; }
        /// <summary>
        /// The parameter hides the selectedJobid property, so the id used here is always the
        /// argument. Loads the job, empties all seven lookup lists and refills six of them with at
        /// most one entry each. It then resets the expander and hands the job to setDataSources.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedJobid)
        {
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };


            var sel = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + selectedJobid.ToString(), options, cts);

            // HierarchyDefs is cleared here but not refilled by this method.
            CustomersOEM.Clear();
            Sites.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();
            Buildings.Clear();
            Contacts.Clear();
            SiteContacts.Clear();

            if (sel != null)
            {
                // An entry is added only when both the foreign key and its loaded navigation
                // object are present. The job's customer goes into CustomersSuppliers, shown as
                // CustomerNameFull.
                if (sel.Activity.CustomerCref != null && sel.Activity.CustomerCrefNavigation != null)
                {
                    MiniCustomer d = new MiniCustomer();
                    d.CustomerRef = sel.Activity.CustomerCrefNavigation.CustomerRef;
                    d.CustomerName = sel.Activity.CustomerCrefNavigation.CustomerNameFull;
                    d.BillingAddress1 = sel.Activity.CustomerCrefNavigation.BillingAddress1;
                    d.BillingEmail = sel.Activity.CustomerCrefNavigation.BillingEmail;
                    d.CustomerID = sel.Activity.CustomerCrefNavigation.CustomerID;
                    d.BillingZipCode = sel.Activity.CustomerCrefNavigation.BillingZipCode;
                    d.Phone = sel.Activity.CustomerCrefNavigation.Phone;
                    CustomersSuppliers.Add(d);
                }
            }
            if (sel != null)
            {
                // The client reference is treated as the site and goes into Sites.
                if (sel.Activity.ClientCref != null && sel.Activity.ClientCrefNavigation != null)
                {
                    MiniCustomer d = new MiniCustomer();
                    d.CustomerRef = sel.Activity.ClientCrefNavigation.CustomerRef;
                    d.CustomerName = sel.Activity.ClientCrefNavigation.CustomerNameFull;
                    d.BillingAddress1 = sel.Activity.ClientCrefNavigation.BillingAddress1;
                    d.BillingEmail = sel.Activity.ClientCrefNavigation.BillingEmail;
                    d.CustomerID = sel.Activity.ClientCrefNavigation.CustomerID;
                    d.BillingZipCode = sel.Activity.ClientCrefNavigation.BillingZipCode;
                    d.Phone = sel.Activity.ClientCrefNavigation.Phone;
                    Sites.Add(d);
                }
            }
            if (sel != null)
            {
                if (sel.Activity.OEMCref != null && sel.Activity.OEMCrefNavigation != null)
                {
                    MiniCustomer d = new MiniCustomer();
                    d.CustomerRef = sel.Activity.OEMCrefNavigation.CustomerRef;
                    d.CustomerName = sel.Activity.OEMCrefNavigation.CustomerNameFull;
                    d.BillingAddress1 = sel.Activity.OEMCrefNavigation.BillingAddress1;
                    d.BillingEmail = sel.Activity.OEMCrefNavigation.BillingEmail;
                    d.CustomerID = sel.Activity.OEMCrefNavigation.CustomerID;
                    d.BillingZipCode = sel.Activity.OEMCrefNavigation.BillingZipCode;
                    d.Phone = sel.Activity.OEMCrefNavigation.Phone;

                    CustomersOEM.Add(d);
                }
            }
            // The job's other address becomes the single entry in Buildings.
            if (sel != null)
            {
                if (sel.OtherAddressId != null && sel.OtherAddress != null)
                {
                    MiniBuilding d = new MiniBuilding();
                    d.AddressID = sel.OtherAddress.AddressID;
                    d.Address1 = sel.OtherAddress.Address1;
                    d.Address2 = sel.OtherAddress.Address2;
                    d.City = sel.OtherAddress.City;
                    d.State = sel.OtherAddress.State;
                    d.PostalName = sel.OtherAddress.PostalName;
                    d.ZipCode = sel.OtherAddress.ZipCode;
                    d.Phone = sel.OtherAddress.Phone;
                    Buildings.Add(d);
                }
            }

            if (sel != null)
            {
                // The contact id is narrowed to int for MiniContact. Only the key is checked here,
                // so the navigation object is expected to be loaded whenever the key is set.
                if (sel.Activity.ContactCref != null)
                {
                    MiniContact d = new MiniContact();
                    d.CustomerContactID = (int)sel.Activity.ContactCref;
                    d.FullName = sel.Activity.ContactCrefNavigation.Fullname;
                    d.Email = sel.Activity.ContactCrefNavigation.WorkEmail;
                    d.Phone = sel.Activity.ContactCrefNavigation.WorkPhone;
                    Contacts.Add(d);
                }
            }
            if (sel != null)
            {
                if (sel.Activity.SiteContactCref != null)
                {
                    MiniContact d = new MiniContact();
                    d.CustomerContactID = (int)sel.Activity.SiteContactCref;
                    d.FullName = sel.Activity.SiteContactCrefNavigation.Fullname;
                    d.Email = sel.Activity.SiteContactCrefNavigation.WorkEmail;
                    d.Phone = sel.Activity.SiteContactCrefNavigation.WorkPhone;
                    SiteContacts.Add(d);
                }
            }

            // Collapses the expander so totals are recalculated the next time it is opened.
            isExpanded = false;
            // setDataSources runs only when the != comparison finds the loaded job differs from
            // the current PageData.
            if (PageData != sel)
            {
                await setDataSources(sel);
            }

            return true;
        }
        /// <summary>
        /// Both tax code editors open their dialog in mode 1 with the full _allTaxCodes list, not
        /// with the sales or purchase list.
        /// </summary>
        public void editTaxCodes(string args)
        {
            taxCodesDialog.openDialog(1, _allTaxCodes);
            StateHasChanged();
        }
        public void editPTaxCodes(string args)
        {
            taxCodesPDialog.openDialog(1, _allTaxCodes);
            StateHasChanged();
        }
        /// <summary>
        /// Replaces _nominalCodes with a new collection; a null response throws in the constructor.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();
            var cts = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var taxCodes = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options, cts);
            _nominalCodes = new ObservableCollection<NominalCodes>(taxCodes);
        }
        /// <summary>
        /// Makes two requests in sequence: sales tax codes go into _taxCodes, then the mini list of
        /// all tax codes goes into _allTaxCodes.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();
            var cts = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var taxCodes = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesSales", options, cts);
            _taxCodes = new ObservableCollection<MiniTaxCodes>(taxCodes);

            await httpService.setToken();
            cts = new CancellationToken();
            options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            taxCodes = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesMini", options, cts);
            _allTaxCodes = new ObservableCollection<MiniTaxCodes>(taxCodes);
        }
        /// <summary>
        /// Loads purchase tax codes into _taxCodesP.
        /// </summary>
        public async Task setTaxCodesP()
        {
            await httpService.setToken();
            var cts = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var taxCodes = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesPurchase", options, cts);
            _taxCodesP = new ObservableCollection<MiniTaxCodes>(taxCodes);
        }
        /// <summary>
        /// Copies the isEditing value into _isEditing each time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Works only when the expander is collapsed. The new source is kept in a field so that
        /// other code can cancel the totals calculation.
        /// </summary>
        private async void expanderclick()
        {
            if (isExpanded == false)
            {
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.ShowAsync();
                }
                source = new CancellationTokenSource();

                try
                {
                    // Cancellation is swallowed, so the spinner is still hidden and the panel
                    // still marked expanded. Other exceptions escape this async void handler
                    // before the spinner is hidden.
                    await calculateTotals(PageData.ActivityItemID, source.Token);
                }
                catch (OperationCanceledException)
                {

                }
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }

                isExpanded = true;
            }

        }
        /// <summary>
        /// Only collapses; it does not cancel a calculation still in progress.
        /// </summary>
        private async void expanderclose()
        {
            isExpanded = false;
        }

        public bool renderTrans { get; set; } = false;
        /// <summary>
        /// The order matters. Dropdown sources load before PageData is replaced, and parentID and
        /// the tax flag are derived from the new job. Only then is building visibility checked.
        /// </summary>
        public async Task<bool> setDataSources(Activities_Items selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;
            StateHasChanged();
            parentID = PageData.Activity.CustomerCref;
                bool l = await checkIfJobtypeTax();
                jobTTaxSet = l;
            await checkBuildingVis();
            return true;
        }
        /// <summary>
        /// A null job type does nothing. Otherwise the handler reads company settings and the new
        /// type, may rewrite the job text, and replaces the job-level custom forms with the type's
        /// forms. It then updates the tax flag and saves.
        /// </summary>
        public async void jobTypeChanged(int? args)
        {
            if (args != null)
            {
                await httpService.setToken();
                var cts = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                var Company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cts);

                await httpService.setToken();
                cts = new CancellationToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                var jobType = await _httpClient.GetFromJsonAsync<Activities_Items_Types>("/GetActivityItemTypeById?id=" + args.Value.ToString(), options, cts);


                // Job text is copied from the type only when the company setting is on. The
                // placeholder "Enter details here" is replaced outright. Any other text gets ". "
                // plus the default appended unless it already contains it: "Boiler leak" with
                // default "Annual service" becomes "Boiler leak. Annual service".
                if (Company.Job_CopyJobTypeDetails == true)
                {
                    if (PageData.ActivityItemName == "Enter details here" && args != null && jobType != null)
                    {
                        if (string.IsNullOrEmpty(jobType.DefaultJobText) == false)
                        {
                            if (PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(jobType.DefaultJobText)))
                            {
                                PageData.ActivityItemName = jobType.DefaultJobText;
                            }
                        }
                    }
                    else if (args != null && jobType != null)
                    {
                        if (string.IsNullOrEmpty(jobType.DefaultJobText) == false)
                        {
                            if (PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(jobType.DefaultJobText)))
                            {
                                // When ActivityItemName is null, the concatenation starts from an
                                // empty string, giving ". Annual service".
                                PageData.ActivityItemName = PageData.ActivityItemName + ". " + jobType.DefaultJobText;
                            }
                        }
                    }
                    await InitTypeCircle(jobType);
                }
                if (jobType != null)
                {
                    if (jobType.ProposedDurationTS2 != null)
                    {
                        // Turns the stored duration into a time of day on today's date, so 2 hours
                        // 30 minutes becomes today at 02:30.
                        jobType.ProposedDuration = DateTime.Today.Add(jobType.ProposedDurationTS2.Value);
                    }
                }
                // Forms with no AssetID belong to the job itself, while asset forms are left
                // alone. Marking them inactive is the only change they keep when the type lookup
                // returns null.
                if (PageData.Activities_Items_CustomFormDetailsNID.Any())
                {
                    foreach (Activities_Items_CustomFormDetailsNID form in PageData.Activities_Items_CustomFormDetailsNID.ToList().Where(x => x.AssetID==null))
                    {
                        form.Inactive = true;
                    }
                }
                if (jobType != null)
                {
                    listOfFields.Clear();
                    // The job-level forms are emptied and then removed. Removal iterates over a
                    // ToList snapshot because the collection cannot change while it is being
                    // enumerated.
                    foreach (Activities_Items_CustomFormDetailsNID form in PageData.Activities_Items_CustomFormDetailsNID.Where(x => x.AssetID == null))
                    {
                        form.Activities_Items_CustomFieldDetailsNID.Clear();

                    }
                    foreach (Activities_Items_CustomFormDetailsNID form in PageData.Activities_Items_CustomFormDetailsNID.Where(x => x.AssetID == null).ToList())
                    {
                        PageData.Activities_Items_CustomFormDetailsNID.Remove(form);
                    }

                    await httpService.setToken();
                    var cts2 = new CancellationToken();

                    var optionss = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    // The server adds the new type's forms to the job and returns their field
                    // rows, which replace listOfFields for the next save.
                    var datas = new addJobTypeformsData { a = PageData, at = jobType };
                    var responses = await _httpClient.PostAsJsonAsync<addJobTypeformsData>("/AddJobTypeFormsToJob", datas, optionss, cts2);
                    var CF = await responses.Content.ReadFromJsonAsync<List<Activities_Items_CustomFieldDetailsNID>>(optionss);
                    listOfFields = CF;
                }

                // Tax is treated as set by the job type whenever the type carries its own tax
                // code.
                if (jobType.TaxCodeId != null)
                {
                    jobTTaxSet = true;
                }
                else
                {
                    jobTTaxSet = false;
                }


                await saveSubmit2();
                StateHasChanged();

            }
        }

        /// <summary>
        /// Only job types are loaded as dropdown sources here.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setTypes();

            return true;
        }

        /// <summary>
        /// Same reload and re-bind as actitemTypeDialogClosed.
        /// </summary>
        public async void assetTypeDialogClosed(bool args)
        {
            await setTypes();
            assTypeDD.triggerBinding2(_Types);
        }
        public async void setFocusedStockType(bool args)
        {

        }
        /// <summary>
        /// Replaces PageData with an empty job. The lookup lists and listOfFields keep their
        /// current contents.
        /// </summary>
        public void clearDataSource()
        {
            Activities_Items x = new Activities_Items();
            PageData = x;
        }
    }
}
