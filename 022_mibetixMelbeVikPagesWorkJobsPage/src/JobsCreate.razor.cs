/*
 * Creates a new job in a dialog. openDialog empties the lookup lists, loads fault codes and shows
 * the dialog. It then asks the server for an unsaved job entity, builds its reference from a
 * category name or the company prefix and suffix, and picks a job type. When order arguments are
 * given, it can also pre-select a customer and a contact. Later handlers react to a site being
 * chosen: they load that site's record, default contact and default address, then narrow the
 * customer search to that site. Each server call follows httpService.setToken() and uses the same
 * case-sensitive, reference-preserving JSON options.
 */
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsEx.MiniEntities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Headers;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsCreate : JobsBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Nullable, so Dispose works whether or not a reference was ever created for script
        /// callbacks.
        /// </summary>
        private DotNetObjectReference<JobsCreate>? ObjectReference;
        private int?[] selectFCVals = new int?[10];
        /// <summary>
        /// The Syncfusion dialog that openDialog shows once the fault codes have loaded and before
        /// the job entity is requested.
        /// </summary>
        private SfDialog DialogObj = new()!;
        private EditForm mainForm = new();

        [Inject]
        HttpClient _httpClient { get; set; } = new()!;
        [Inject]
        HttpService httpService { get; set; }
        /// <summary>
        /// The canRender flags are switched on just before a child dialog is used, so its markup is
        /// rendered first; EditContactClicked sets canRenderContactsDetails this way.
        /// </summary>
        public bool canRenderDetails = false;
        private DropDownListField<Activities_Items_Types> assTypeDD = new();
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField>? renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab>? regionalVocab { get; set; }
        private SitesDetails SitesDetailsDialog = new()!;
        private CustomersDetails CustomersDetailsDialog = new()!;
        private ContactsDetails ContactsDetailsDialog = new()!;
        private ContactsCreate sitecontCreateDialog = new()!;
        private ContactsCreate contCreateDialog = new()!;
        private CustomersCreate custCreateDialog = new()!;
        private CustomersCreate oemCreateDialog = new()!;
        private SitesCreate siteCreateDialog = new()!;
        private Type? curType;
        [Parameter]
        public Action<bool, Activities_Items>? contactCreated { get; set; }
        [Inject]
        public IConfiguration? configuration { get; set; }

        [Parameter]
        public Action<long?>? dialogClosed { get; set; }
        [Parameter]
        public Action<bool>? dialogDisposed { get; set; }

        [Parameter]
        public ProfileData? profileData { get; set; }

        /// <summary>
        /// Autocomplete of address results from the Bing geocoder; lookupAddress is reset to an
        /// empty string each time the dialog opens.
        /// </summary>
        protected SfAutoComplete<string, Bing.AddressData>? AutoCustomerAddress;

        public List<Companies_LayoutInfo>? currentSiteCompanyLayoutInfo { get; set; }

        public List<Companies_LayoutInfo>? currentCustomerCompanyLayoutInfo { get; set; }

        public List<Companies_LayoutInfo>? currentContactCompanyLayoutInfo { get; set; }

        public Activities_Items? pageDataEntity;

        private SitesPropertiesDetailsEditPage SitesPropertiesDetailsEditPageDialog { get; set; } = new()!;

        private AlertDialog AlertDialogs;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        /// <summary>
        /// openDialog sets these order-related values together, but only when both an item list and
        /// an order id are passed.
        /// </summary>
        public List<QuickEstimateItemSelection>? orderItems = [];
        public long? orderID = null;
        public int? projectID = null;

        public int? customerID = null;

        public int? contactID = null;

        public bool canRenderContactsDetails = false;
        public bool canRenderContactsCustCreateDetails = false;
        public bool canRenderContactsSiteCreateDetails = false;
        public bool canRenderCustCreateDetails = false;
        public bool canRenderSiteCreateDetails = false;
        public bool canRenderOEMCreateDetails = false;
        public bool canshowsiteproperty = false;

        public bool firstNameField { get; set; } = false;
        public string? textValue = string.Empty;
        public string? sitetextValue = string.Empty;

        protected string? lookupAddress { get; set; } = null;
        /// <summary>
        /// Re-entry guard for the contact edit handlers. A second click while the first is still
        /// awaiting the server or the delay is ignored.
        /// </summary>
        private bool isOpening = false;
        public bool canRenderCustomerDetails = false;
        public bool canRenderSiteDetails = false;

        [Inject]
        public BingGeocode.GeoCodeMethods gmm { get; set; } = new()!;

        /// <summary>
        /// Cancelled in Dispose when present; the null check lets it stay unset.
        /// </summary>
        private CancellationTokenSource? prevcancellationTokenSource;
        private long countryID;
        private longLatRet? userLongLat;
        /// <summary>
        /// When non-empty, becomes the job reference and is sent to /JobTypeLookup to choose the
        /// job type.
        /// </summary>
        public string? catTypeName = null;

        /// <summary>
        /// async void, so callers cannot await it. The dialog is already visible while the job
        /// entity, customer, contact and job type are still being filled in.
        /// </summary>
        public async void openDialog(List<QuickEstimateItemSelection>? _orderItems = null, int? _projectID = null, long? _orderID = null, string? _catTypeName = null, int? _customerID = null, int? _contactID = null)
        {
            // A call without both _orderItems and _orderID leaves the six fields as an earlier
            // call set them, catTypeName included, and that value still decides the reference and
            // job type below.
            if (_orderItems is not null && _orderID.HasValue)
            {
                orderItems = _orderItems;
                orderID = _orderID;
                projectID = _projectID;
                catTypeName = _catTypeName;
                customerID = _customerID;
                contactID = _contactID;
            }



            // Empties every lookup list so a reopened dialog starts without choices left over from
            // the previous job.
            FaultsDefs.Clear();
            CustomersSuppliers.Clear();
            CustomersOEM.Clear();
            Sites.Clear();
            Contacts.Clear();
            SiteContacts.Clear();

            await httpService.setToken();
            // Preserve lets the server's $id/$ref metadata rebuild shared or cyclic entity graphs;
            // names must match exactly, and nesting may go up to 128 levels deep.
            var options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            // The response is dereferenced without a check, and each fault code is appended to the
            // freshly cleared FaultsDefs.
            var response = await _httpClient.GetFromJsonAsync<List<FaultCodes>>("/GetFaultcodes", options);
            foreach (FaultCodes s in response!)
            {
                FaultsDefs.Add(s);
            }

            await DialogObj.ShowAsync();
            lookupAddress = "";

            await httpService.setToken();
            // A PUT with act null returns a new, not yet stored Activities_Items; this becomes the
            // form's data further down.
            var actPostRet = await _httpClient.PutAsJsonAsync<createJobNosaveData>("/CreateNewJobNoSave", new createJobNosaveData
            {
                act = null
            }, options);

            // A local variable holds the entity until it is assigned to PageData below.
            var pageDataEntity = JsonSerializer.Deserialize<Activities_Items>(
                await actPostRet.Content.ReadAsStringAsync(), options)!;

            await httpService.setToken();
            var responsex4 = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options);
            // Reference precedence, for example: a catTypeName of "Repair" gives "Repair".
            // Otherwise prefix "JOB" and suffix "1001" give "JOB 1001". An empty prefix gives "
            // 1001", with a leading space.
            if (!string.IsNullOrEmpty(catTypeName))
            {
                pageDataEntity!.UserDefinedReference = catTypeName;
            }
            else
        if (!string.IsNullOrEmpty(responsex4!.PrefixJobId))
            {
                pageDataEntity!.UserDefinedReference = responsex4.PrefixJobId + " " + responsex4!.SuffixJobId;
            }
            else
            {
                pageDataEntity!.UserDefinedReference = " " + responsex4!.SuffixJobId;
            }


            // Runs before PageData is replaced, so setDropDowns receives whatever PageData held
            // before this call.
            await setDropDowns(PageData!);

            PageData = pageDataEntity;
            // parentID comes from the customer on the server-built entity; the customer
            // pre-selection below changes CustomerCref but not parentID.
            parentID = PageData.Activity.CustomerCref;


            await setTypes();

            // Pre-selects the customer only when items, an order id and a customer id are all
            // present. The full customer record is fetched so the navigation property is filled.
            if (_orderItems is not null
                && orderID.HasValue && customerID is not null)
            {
                PageData.Activity.CustomerCref = customerID.Value;

                var suppliersx5 = new MiniCustomer();

                await httpService.setToken();
                var responsex5 = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + customerID.Value.ToString(), options);
                PageData.Activity.CustomerCrefNavigation = responsex5!;

                if (PageData is not null && PageData.Activity.CustomerCref != null
                    && PageData.Activity.CustomerCrefNavigation is not null)
                {
                    // Reduces the customer to the MiniCustomer shape used by the customer
                    // drop-down; the list was cleared above, so this is its only entry.
                    suppliersx5 = new()
                    {
                        CustomerRef = PageData.Activity.CustomerCrefNavigation.CustomerRef,
                        CustomerName = PageData.Activity.CustomerCrefNavigation.CustomerNameFull,
                        BillingAddress1 = PageData.Activity.CustomerCrefNavigation.BillingAddress1,
                        BillingEmail = PageData.Activity.CustomerCrefNavigation.BillingEmail,
                        CustomerID = PageData.Activity.CustomerCrefNavigation.CustomerID,
                        BillingZipCode = PageData.Activity.CustomerCrefNavigation.BillingZipCode,
                        Phone = PageData.Activity.CustomerCrefNavigation.Phone
                    };
                    CustomersSuppliers.Add(suppliersx5);
                }
            }

            // Same pattern for the contact: the id is written into the activity, the record is
            // fetched, and one MiniContact is placed in the emptied Contacts list.
            if (_orderItems is not null
                && orderID.HasValue && contactID is not null)
            {

                PageData.Activity.ContactCref = contactID.Value;

                var suppliersx4 = new MiniContact();
                await httpService.setToken();
                var responsex2xc = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetContactByIdAsync?id=" + contactID.Value.ToString(), options);
                PageData.Activity!.ContactCrefNavigation = responsex2xc!;

                if (PageData is not null && PageData.Activity?.ContactCref != null
                    && PageData.Activity.ContactCrefNavigation is not null)
                {
                    suppliersx4 = new MiniContact
                    {
                        CustomerContactID = PageData.Activity.ContactCrefNavigation.ContactID,
                        FullName = PageData.Activity.ContactCrefNavigation.Fullname,
                        Email = PageData.Activity.ContactCrefNavigation.WorkEmail,
                        Phone = PageData.Activity.ContactCrefNavigation.WorkPhone
                    };
                    Contacts.Add(suppliersx4);
                }
            }

            await httpService.setToken();
            await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options);

            // Job type order: a catTypeName is first mapped by the server; when that gives no id,
            // or no name was given, the company default from responsex4 is used. When neither
            // applies, the server's ActivityItemTypeID stays and jobTypeChangedCreate is not
            // called.
            if (catTypeName is not null && catTypeName != "")
            {
                await httpService.setToken();
                var responsex7 = await _httpClient.PostAsJsonAsync<String>("/JobTypeLookup", catTypeName, options);
                // A JSON null body deserialises to an int? with no value, which sends control to
                // the default-type branch.
                var responsex3 = JsonSerializer.Deserialize<int?>(await responsex7.Content.ReadAsStringAsync(), options)!;

                if (responsex3.HasValue)
                {
                    PageData.ActivityItemTypeID = responsex3.Value;
                    jobTypeChangedCreate(responsex3.Value);
                }
                else if (responsex4!.DefaultJobTypeID.HasValue)
                {
                    PageData.ActivityItemTypeID = responsex4.DefaultJobTypeID.Value;
                    jobTypeChangedCreate(PageData.ActivityItemTypeID);
                }
            }
            else if (responsex4!.DefaultJobTypeID.HasValue)
            {
                PageData.ActivityItemTypeID = responsex4.DefaultJobTypeID.Value;
                jobTypeChangedCreate(PageData.ActivityItemTypeID);
            }

            // Cleared only after every lookup above has finished, then a re-render is requested.
            notloaded = false;
            StateHasChanged();
        }


        /// <summary>
        /// async void; callers fire it without awaiting, so the address arrives after they
        /// continue. The address is stored as OtherAddress. Its fields are copied into the activity
        /// unless ManualAddress is true, and each null field becomes an empty string.
        /// </summary>
        private async void onRowPropertyChangeNoToast(int args)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var response1 = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getAddressById?addressID=" + args.ToString(), options);
            if (response1 is not null)
            {
                PageData.OtherAddress = response1;
                if (PageData.Activity.ManualAddress == false || PageData.Activity.ManualAddress == null)
                {
                    PageData.JobBillingPostalName = response1!.PostalName ?? "";
                    PageData.Activity.ActivityCity = response1!.City ?? "";
                    PageData.Activity.ActivityState = response1!.State ?? "";
                    PageData.Activity.ActivityPostcode = response1!.ZipCode ?? "";
                    PageData.Activity.ActivityCountry = response1!.Country ?? "";
                    PageData.Activity.ActivityAddress1 = response1!.Address1 ?? "";
                    PageData.Activity.ActivityAddress2 = response1!.Address2 ?? "";
                    PageData.Activity.ActivityAddress3 = response1!.Address3 ?? "";
                    PageData.Activity.ActivityAddress4 = response1!.Address4 ?? "";
                    PageData.Latitude = PageData.Latitude ?? null;
                    PageData.Longitude = PageData.Longitude ?? null;
                }
                // Set whether or not the fields were copied, so a manually entered address still
                // records the selected building.
                PageData.updateAddress = true;
                PageData.UpdateCustSiteMailPhone();
                StateHasChanged();
            }
        }
        /// <summary>
        /// Takes the address returned by the building dialog as the job's other address; with a
        /// null argument it only re-renders.
        /// </summary>
        public async void buildingCreated(bool refresh, Customers_Addresses? args)
        {
            if(args is not null)
            {
                PageData.OtherAddressId = args.AddressID;
                PageData.OtherAddress = args;
            }
            StateHasChanged();
        }

        public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }


        /// <summary>
        /// Called with the chosen site's full name, escaped for the query string, with null sent as
        /// empty. The site becomes ClientCref, and its default contact and default address follow
        /// when they exist.
        /// </summary>
        private async void onRowSitesChange(string args)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var response1 = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + Uri.EscapeDataString(args ?? ""), options);
            if (response1 is not null)
            {
                PageData.Activity.ClientCrefNavigation = response1!;
                PageData.Activity.ClientCref = response1.CustomerID;
            }
            // With no default contact, or no site found, SiteContactCref is cleared; SiteContacts
            // is only replaced when a default contact id exists.
            if (response1 is not null && response1.DefaultCustomerContactsID != null)
            {
                await httpService.setToken();
                var response2 = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + response1.DefaultCustomerContactsID!.ToString(), options);
                SiteContacts.Clear();
                if (response2 is not null)
                {
                    var supplier = new MiniContact();
                    supplier.CustomerContactID = response2.ContactID;
                    supplier.FullName = response2.Fullname;
                    supplier.Email = response2.WorkEmail;
                    supplier.Phone = response2.WorkPhone;
                    SiteContacts.Add(supplier);
                }

                PageData.Activity.SiteContactCref = response1.DefaultCustomerContactsID;
            }
            else
            {
                PageData.Activity.SiteContactCref = null;
            }

            // The default address is requested only when the site's address collection came back
            // non-null. Buildings is then replaced with that one entry, and copying it into the
            // activity is started.
            if (response1 is not null && response1.Customers_AddressesCustomer is not null)
            {
                await httpService.setToken();
                var response3 = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getDefaultAddressById?customerID=" + response1.CustomerID.ToString(), options);
                Buildings.Clear();

                if (response3 is not null)
                {
                    var building = new MiniBuilding();
                    building.AddressID = response3.AddressID;
                    building.Address1 = response3.Address1;
                    building.Address2 = response3.Address2;
                    building.City = response3.City;
                    building.State = response3.State;
                    building.PostalName = response3.PostalName;
                    building.ZipCode = response3.ZipCode;
                    building.Phone = response3.Phone;
                    Buildings.Add(building);
                }
                if (response3 is not null)
                {
                    PageData.OtherAddressId = response3.AddressID;
                    onRowPropertyChangeNoToast(response3.AddressID);
                }
            }

            // Narrows the customer autocomplete to the found site; this is skipped when no site
            // came back.
            if(response1 is not null)
               await checkSitesChange(response1.CustomerID);

            await httpService.setToken();
            // When the server allows searching all sites and customers, the CustomerID 0 handling
            // below leaves the autocomplete settings alone.
            bool response3g = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllSitesCustomers", options);
            if (response1 is not null)
            {
                // A CustomerID of 0 is treated as no real site. The site search stops
                // auto-populating and is tied to the current customer when one is set; otherwise
                // the relations and site contact are cleared.
                if (response1.CustomerID == 0 && (!response3g))
                {
                    autositeSelection!.AutoPopulateSearch = false;
                    if (PageData.Activity.CustomerCref != null)
                    {
                        autocustomerSelection!.RelatedObject = PageData.Activity.CustomerCref;
                        siteContact!.RelatedObject = PageData.Activity.CustomerCref;
                    }
                    else
                    {
                        autocustomerSelection!.RelatedObject = null;
                        siteContact!.RelatedObject = null;
                        PageData.Activity.SiteContactCref = null;
                    }
                    searchTypSite = searchType.SitesForCustomer;
                    autocustomerSelection.setSearchT(searchTypSite);
                }
                    
            }

            // For a site id of 0, the site contact and activity address are cleared. Example: with
            // BuildingsCount 2, a customer set and no site, the customer's default address
            // replaces Buildings and is copied in. With no customer, or with BuildingsCount 0,
            // OtherAddressId becomes null.
            if (response1 is not null && response1.CustomerID == 0)
            {
                PageData.Activity.SiteContactCref = null;
                await ClearActivityAddress(PageData!);
                if (BuildingsCount > 0)
                {
                    if (PageData.Activity.CustomerCref != null && PageData.Activity.ClientCref == null)
                    {
                        await httpService.setToken();
                        var response1x = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + PageData.Activity.CustomerCref.ToString(), options);
                        if (response1 is not null && response1x is not null && response1x.Customers_AddressesCustomer is not null)
                        {
                            await httpService.setToken();
                            var response3x = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getDefaultAddressById?customerID=" + response1x.CustomerID.ToString(), options);
                            Buildings.Clear();

                            if (response3x is not null)
                            {
                                var building = new MiniBuilding();
                                building.AddressID = response3x.AddressID;
                                building.Address1 = response3x.Address1;
                                building.Address2 = response3x.Address2;
                                building.City = response3x.City;
                                building.State = response3x.State;
                                building.PostalName = response3x.PostalName;
                                building.ZipCode = response3x.ZipCode;
                                building.Phone = response3x.Phone;
                                Buildings.Add(building);
                            }
                            if(response3x is not null)
                            {
                                PageData.OtherAddressId = response3x.AddressID;
                                onRowPropertyChangeNoToast(response3x.AddressID);
                            }
                        }
                    }
                    else
                    {
                        PageData.OtherAddressId = null;
                    }
                }
                else
                {
                    PageData.OtherAddressId = null;
                }
            }
            // Final step on every path, with or without a site: refresh the derived mail and phone
            // values, update building visibility, re-render, then show the toast.
            PageData.UpdateCustSiteMailPhone();
            await checkBuildingVis();
            StateHasChanged();
            await ShowToast();
        }


        /// <summary>
        /// Called after a site has been created; it re-runs checkSitesChange with the current site
        /// id, or 0 when none is set, so the customer search matches.
        /// </summary>
        public async void createdSite(string fieldN)
        {
            if (PageData.Activity is not null && PageData.Activity.ClientCref is not null)
            {
                await checkSitesChange(PageData.Activity.ClientCref.Value);
            }
            else
            {
                await checkSitesChange(0);
            }
        }
        /// <summary>
        /// The customer-side counterpart, passing the current customer id, or 0, to
        /// checkCustomersChange.
        /// </summary>
        public async void createdCustomer(string fieldN)
        {
            if (PageData.Activity is not null && PageData.Activity.CustomerCref is not null)
            {
                await checkCustomersChange(PageData.Activity.CustomerCref.Value);
            }
            else
            {
                await checkCustomersChange(0);
            }
        }

        /// <summary>
        /// With a site id above 0, and the server disallowing searches over all sites and
        /// customers, the customer autocomplete only offers customers for that site. Otherwise it
        /// is unrestricted with search type None. siteContact receives args in both branches, and
        /// the method returns true on every path.
        /// </summary>
        private async Task<bool> checkSitesChange(int args)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            bool response3g = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllSitesCustomers", options);

            if (args > 0 && (!response3g))
            {
                autocustomerSelection!.AutoPopulateSearch = true;
                autocustomerSelection!.RelatedObject = args;
                if (siteContact is not null) { siteContact!.RelatedObject = args; }
                searchTypCust = searchType.CustomersForSite;
                autocustomerSelection.setSearchT(searchTypCust);
            }
            else
            {
                autocustomerSelection!.AutoPopulateSearch = false;
                autocustomerSelection!.RelatedObject = null;
                if (siteContact is not null) { siteContact!.RelatedObject = args; }
                searchTypCust = searchType.None;
                autocustomerSelection.setSearchT(searchTypCust);
            }
            return true;
        }
        /// <summary>
        /// The OEM counterpart, passing the current OEM id, or 0, to checkOEMChange.
        /// </summary>
        public async void createdOEM(string fieldN)
        {
            if (PageData.Activity is not null && PageData.Activity.OEMCref is not null)
            {
                await checkOEMChange(PageData.Activity.OEMCref.Value);
            }
            else
            {
                await checkOEMChange(0);
            }
        }





        /// <summary>
        /// The argument is sent as the id to /GetAllContactData, and the returned ContactID and
        /// Fullname open the contact details dialog. Access is gated by Permission.EditSites.
        /// </summary>
        protected async void EditSiteContactClicked(int customerID)
        {
            if (!isOpening)
            {
                isOpening = true;
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                selectedContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customerID.ToString(), options);
                if (permMethods.Permission.EditSites)
                {

                    canRenderContactsDetails = true;
                    await InvokeAsync(StateHasChanged);
                    // On platforms other than Android and iOS, it waits one second after the
                    // re-render requested for canRenderContactsDetails before calling the dialog
                    // component; on mobile it calls straight away.
                    if (OperatingSystem.IsAndroid() == false
                        && OperatingSystem.IsIOS() == false)
                    {
                        await Task.Delay(1000);
                    }
                    await ContactsDetailsDialog!.openDialog(selectedContact!.ContactID, selectedContact.Fullname);
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }
                isOpening = false;
            }
        }

        /// <summary>
        /// Same steps and permission check as EditSiteContactClicked, sharing the isOpening guard,
        /// so only one of the two runs at a time.
        /// </summary>
        protected async void EditContactClicked(int customerID)
        {
            if (!isOpening)
            {
                isOpening = true;
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                selectedContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customerID.ToString(), options);
                if (permMethods.Permission.EditSites)
                {

                    canRenderContactsDetails = true;
                    await InvokeAsync(StateHasChanged);
                    if (OperatingSystem.IsAndroid() == false
                        && OperatingSystem.IsIOS() == false)
                    {
                        await Task.Delay(1000);
                    }
                    await ContactsDetailsDialog!.openDialog(selectedContact!.ContactID, selectedContact.Fullname);
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }
                isOpening = false;
            }
        }

        /// <summary>
        /// Cancels the page's pending lookups and frees the .NET reference handed to scripts, the same
        /// cleanup whichever of Dispose and DisposeAsync runs; dialogDisposed tells the list the dialog has left the page.
        /// </summary>
        public void Dispose()
        {
            // cancellationTokenSource is cancelled without a null check, so it must exist by the
            // time the component is disposed.
            cancellationTokenSource.Cancel();
            prevcancellationTokenSource?.Cancel();
            ObjectReference?.Dispose();
            dialogDisposed?.Invoke(true);
        }

        public ValueTask DisposeAsync()
        {
            // Runs the synchronous cleanup and returns an already completed task.
            Dispose();
            return ValueTask.CompletedTask;
        }
    }
}
