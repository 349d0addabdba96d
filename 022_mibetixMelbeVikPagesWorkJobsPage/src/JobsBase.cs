/*
 * Keeps one job, PageData, in step with the customer, site, contact, address and job type the user
 * picks. Each picker handler loads the chosen record from the server, copies its defaults
 * (contact, default address, billing fields, coordinates, sales person, contract) onto PageData,
 * then rewrites the search scope of the other pickers. A chosen customer can narrow the site list,
 * and a chosen site can narrow the customer list. The customer and site handlers fill the
 * one-entry Buildings list and pass the default address to onRowPropertyChangeNoToast;
 * checkBuildingVis then counts the other addresses to decide whether OtherAddressId survives. Job
 * type changes swap the job's non-asset custom forms for the type's forms, saveSubmit2 sends
 * PageData with listOfFields in one PUT, and the picker, toast and spinner fields must be assigned
 * before the handlers that use them run.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Kanban;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

using mibetix.shared.ModelsCore;

using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Grids;

using MiniEntities = mibetix.shared.ModelsEx.MiniEntities;
using MatBlazor;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Diagnostics;
using Syncfusion.Blazor.Maps;
using Microsoft.JSInterop;



namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    /// <summary>
    /// Most handlers are async void, so their callers cannot await them or catch their errors after
    /// the first await. Most of the handlers that change visible state end with their own
    /// StateHasChanged call.
    /// </summary>
    public class JobsBase: ComponentBase
    {
        /// <summary>
        /// httpService is used here only for setToken(), which is called before every request in
        /// this class; _httpClient makes the requests themselves against relative paths, so its
        /// base address decides which server answers.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        public ObservableCollection<Activities_Items_Types> _Types { get; set; } = new ObservableCollection<Activities_Items_Types>();

        /// <summary>
        /// These pickers have their RelatedObject, AutoPopulateSearch and search type rewritten by
        /// the customer and site handlers; siteSelection and customerSelection are dereferenced
        /// without null checks, so they must be assigned before those handlers run.
        /// </summary>
        public mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField customerSelection;
        public mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField siteSelection;
        public mibetix.UIComponents.Components.GenericControls.TextBox.CustSupAutoCompleteField autocustomerSelection;
        public mibetix.UIComponents.Components.GenericControls.TextBox.CustSupAutoCompleteField autositeSelection;
        public mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField oemSelection;
        /// <summary>
        /// ToastObjEA is the notice shown by ShowToast after address and selection changes;
        /// ToastObjE is shown only when the save endpoint answers false.
        /// </summary>
        public SfToast ToastObjEA;
        public SfToast ToastObjE;
        public SfSpinner SpinnerObj;

        /// <summary>
        /// Custom field rows for the job type's forms: replaced by the server's answer in
        /// jobTypeChangedCreate and sent with PageData by saveSubmit2. A job type change that finds
        /// its type clears this list before refilling it.
        /// </summary>
        public List<Activities_Items_CustomFieldDetailsNID> listOfFields { get; set; } = new List<Activities_Items_CustomFieldDetailsNID>();

        /// <summary>
        /// Contacts, SiteContacts and Buildings are each rebuilt to hold only the one default entry
        /// when a customer or site is chosen, so the dropdowns start with that entry; Contacts
        /// follows the customer, SiteContacts the site, and Buildings is rebuilt by both handlers.
        /// </summary>
        public List<MiniContact> Contacts { get; set; } = new List<MiniContact>();
        public List<MiniContact> SiteContacts { get; set; } = new List<MiniContact>();
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniCustomer> Sites { get; set; } = new List<MiniCustomer>();
        public List<MiniCustomer> CustomersOEM { get; set; } = new List<MiniCustomer>();
        public List<MiniBuilding> Buildings { get; set; } = new List<MiniBuilding>();

        /// <summary>
        /// Set to the CustomerID of the last contact loaded by either contact handler, so it names
        /// that contact's owner rather than the customer chosen in the picker.
        /// </summary>
        public int? selectedCustomerID;

        /// <summary>
        /// Both contact handlers write selectedCustomersCont, the site contact handler included.
        /// </summary>
        public Customers_Contacts selectedCustomersCont;
        public Customers_Contacts selectedSiteCont;

        /// <summary>
        /// Set to the chosen customer ID when the customer lookup succeeds, and reset to null when
        /// the customer is cleared while all-site search is off and no CustomerCref remains.
        /// </summary>
        public int? parentID { get; set; }
        /// <summary>
        /// The job being edited; most handlers dereference PageData.Activity without a check, while
        /// ClearActivityAddress, SetActivityBilling and createdCustomer test it first.
        /// </summary>
        public Activities_Items PageData { get; set; } = new Activities_Items();
        public MiniEntities.searchType? searchTypOEM = MiniEntities.searchType.none;
        /// <summary>
        /// searchTypCust and searchTypSite record the scope last passed to setSearchT;
        /// onRowSitesChange also passes searchTypSite to customerSelection when a site is cleared.
        /// </summary>
        public MiniEntities.searchType? searchTypCust = MiniEntities.searchType.none;
        public MiniEntities.searchType? searchTypSite;

        public mibetix.UIComponents.Components.GenericControls.TextBox.ContactDropDownListField custContact;
        public mibetix.UIComponents.Components.GenericControls.TextBox.ContactDropDownListField siteContact;

        /// <summary>
        /// Number of other addresses counted by checkBuildingVis for the site, or for the customer
        /// when no site is set. It keeps its last value when no customer is set, and
        /// onRowSitesChange reads it before refreshing it.
        /// </summary>
        public int BuildingsCount = 0;

        public string bigtest = "";
        public SfSpinner SpinnerObj2;

        /// <summary>
        /// True when the last job type loaded by jobTypeChangedCreate carries a TaxCodeId.
        /// </summary>
        public bool jobTTaxSet { get; set; } = false;

        public Customers_Contacts selectedContact { get; set; } = new Customers_Contacts();
        public Customers_Addresses selectedAddress { get; set; } = new Customers_Addresses();

        /// <summary>
        /// Label and HTML colour of the job type badge, both filled by InitTypeCircle; typeCol
        /// starts as white until a type is applied.
        /// </summary>
        public string typeCVal = "";
        public string typeCol = "white";


        //clears the address fields
        public async Task<bool> ClearActivityAddress(Activities_Items j)
        {
            // Returns false without touching anything or showing a toast when there is no job or
            // activity. Only the Activity* site address fields are blanked; the Billing* fields,
            // PageData.JobBillingPostalName and the coordinates keep their values.
            if (j == null || j.Activity == null)
            {
                return false;
            }
            j.Activity.ActivityPostalName = string.Empty;
            j.Activity.ActivityCity = string.Empty;
            j.Activity.ActivityState = string.Empty;
            j.Activity.ActivityPostcode = string.Empty;
            j.Activity.ActivityCountry = string.Empty;
            j.Activity.ActivityAddress1 = string.Empty;
            j.Activity.ActivityAddress2 = string.Empty;
            j.Activity.ActivityAddress3 = string.Empty;
            j.Activity.ActivityAddress4 = string.Empty;


            // Re-renders before awaiting the toast, so the cleared fields show while the toast
            // call is still pending.
            StateHasChanged();
            await ShowToast();
            return true;
        }


        //shows the toast
        public async Task ShowToast()
        {
            // ToastObjEA is dereferenced without a check, so it must be assigned before any
            // handler that ends with a toast runs.
            await ToastObjEA.ShowAsync();
        }


        //runs after selecting a customer is finished, checks the contact still exists, updates the job contact list and chooses the default customer,
        //checks the site still exists, choosses the default site, does tax check, checks if theres any other faff to be done
        public async void onRowCustomersChange(int args)
        {


            // args is the chosen customer ID, and the branches below treat 0 as a cleared
            // customer. Each request here is awaited in turn, so a slow server holds up every
            // later step of the handler.
            await httpService.setToken();
            // Every call in this class uses these options: exact-case property names and
            // ReferenceHandler.Preserve, which reads and writes $id/$ref metadata so shared or
            // cyclic entity references survive the round trip, with a depth limit of 128.
            var customer = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            // The customer defaults below run only when the lookup returns a customer. The search
            // scope, clearing, building count and toast steps after this block run either way.
            if (customer != null)
            {
                parentID = args;

                // With a default contact, the contact list shrinks to that one contact and
                // ContactCref points at it. Without one, ContactCref is cleared, so a contact from
                // a previous customer is not kept.
                if (customer != null && customer.DefaultCustomerContactsID != null)
                {

                    await httpService.setToken();
                    var contact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customer.DefaultCustomerContactsID.Value, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                    Contacts.Clear();

                    if (contact != null)
                    {
                        // Only the name, work email and work phone go into the list entry; the
                        // contact's chosen default phone and email are applied to the job later by
                        // customerContactChanged.
                        MiniContact consel = new MiniContact();
                        consel.CustomerContactID = contact.ContactID;
                        consel.FullName = contact.Fullname;
                        consel.Email = contact.WorkEmail;
                        consel.Phone = contact.WorkPhone;

                        Contacts.Add(consel);
                    }

                    PageData.Activity.ContactCref = customer.DefaultCustomerContactsID;


                }
                else
                {
                    PageData.Activity.ContactCref = null;
                }

                // A non-null Customers_AddressesCustomer is the gate for loading the default
                // address. An empty collection still passes it, and then the endpoint's answer
                // decides whether any building is added.
                if (customer != null && customer.Customers_AddressesCustomer != null)
                {
                    await httpService.setToken();
                    var addressj = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getDefaultAddressById?customerID=" + customer.CustomerID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                    // Buildings is cleared even when no default address comes back, so the
                    // previous customer's addresses do not stay in the list.
                    Buildings.Clear();

                    if (addressj != null)
                    {
                        MiniBuilding addsel = new MiniBuilding();
                        addsel.AddressID = addressj.AddressID;
                        addsel.Address1 = addressj.Address1;
                        addsel.Address2 = addressj.Address2;
                        addsel.City = addressj.City;
                        addsel.State = addressj.State;
                        addsel.PostalName = addressj.PostalName;
                        addsel.ZipCode = addressj.ZipCode;
                        addsel.Phone = addressj.Phone;

                        Buildings.Add(addsel);
                    }

                    if (addressj != null)
                    {
                        PageData.OtherAddressId = addressj.AddressID;
                        // Started without await, so it copies the address into the job fields in
                        // the background while this method carries on; it leaves manual addresses
                        // alone and shows no toast.
                        onRowPropertyChangeNoToast(addressj.AddressID);
                    }

                }
                // Fills the job's customer contact phone, email and display text from the default
                // contact, also without await. With a null ID it returns at once and changes
                // nothing.
                customerContactChanged(customer.DefaultCustomerContactsID);


                // JobCustomer, Customer and the contract all come from the same fetched object;
                // the contract is the customer's DefaultContract, which may be null.
                PageData.Activity.JobCustomer = customer;
                // The job's customer as the picker binds, shows and saves it (CustomerCref, Customer).
                PageData.Activity.CustomerCref = customer.CustomerID;
                PageData.Customer = customer;
                PageData.Customers_Contracts2 = customer.DefaultContract;

                // Charge rates are recalculated with the new contract but with the job's current
                // JobSite as cust, not the customer, and with no profile.
                updatechargeRateCustSite updateObj = new updatechargeRateCustSite()
                {
                    act = PageData,
                    contract = PageData.Customers_Contracts2,
                    cust = PageData.Activity.JobSite,
                    profiled = null
               
            };

                await httpService.setToken();
                var updateCustRate = await _httpClient.PutAsJsonAsync("/updateChargeRatesforCustSite", updateObj, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                var responseIssueChargeRate = await updateCustRate.Content.ReadFromJsonAsync<updatechargeRateCustSiteRet>(new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });


                // Coordinates come from the customer's billing location only when no site
                // navigation is attached, so a chosen site's coordinates take priority.
                if (PageData.Activity.ClientCrefNavigation == null)
                {
                    PageData.Latitude = customer.BillingLatitude;
                    PageData.Longitude = customer.BillingLongitude;
                }



                // updateAddress is reset here; the address handlers set it back to true when they
                // apply an address.
                PageData.updateAddress = false;
                // Billing prefers the default contact's own address when the customer has a
                // DefaultCustomerContacts object, and falls back to the customer's Billing* fields
                // otherwise. Example: a customer whose default contact has a different postcode
                // gets that contact's postcode in BillingPostcode.
                if (customer.DefaultCustomerContacts == null)
                {

                    SetActivityBilling(PageData,
                    customer.BillingPostalName,
                    customer.BillingCity,
                    customer.BillingState,
                    customer.BillingZipCode,
                    customer.BillingCountry,
                    customer.BillingAddress1,
                    customer.BillingAddress2,
                    customer.BillingAddress3,
                    customer.BillingAddress4);
                }
                else
                {
                    var cust = customer.DefaultCustomerContacts;
                    SetActivityBilling(PageData,
                    cust.PostalName,
                    cust.City,
                    cust.State,
                    cust.ZipCode,
                    cust.Country,
                    cust.Address1,
                    cust.Address2,
                    cust.Address3,
                    cust.Address4);
                }

                await httpService.setToken();
                var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                // Sales person assignment runs only when the company enables it and
                // SalesPersonFrom is 0; a null SalesPersonFrom skips it. SetSalesPerson fetches
                // the company again and repeats these checks itself.
                if (company.EnableSalesPerson == true)
                {
                    if (company.SalesPersonFrom != null)
                    {
                        if ((((int?)company.SalesPersonFrom) ?? 0) == 0)
                        {
                            await SetSalesPerson(PageData);
                        }
                    }
                }
                
                // OtherAddress is cleared at the end of the customer block, while OtherAddressId
                // keeps the default address ID set above.
                PageData.OtherAddress = null;
            }

            //checks what search type should be run based on the customers settings
            await checkCustomersChange(args);

            // Set searchTypSite explicitly and update siteSelection

            await httpService.setToken();
            // For a cleared customer (args 0) with all-site search off, the site picker goes back
            // to searching all sites. If CustomerCref is still set, it stays the related object of
            // both pickers; otherwise both are unlinked, and ContactCref and parentID are dropped.
            var getAllowSearchAllCustomerSites = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            if (args == 0 && getAllowSearchAllCustomerSites == false)
            {
                siteSelection.AutoPopulateSearch = false;
                if (PageData.Activity.CustomerCref != null)
                {
                    siteSelection.RelatedObject = PageData.Activity.CustomerCref;
                    if (custContact != null)
                    {
                        custContact.RelatedObject = PageData.Activity.CustomerCref;
                    }
                }
                else
                {
                    siteSelection.RelatedObject = null;
                    if (custContact != null)
                    {
                        custContact.RelatedObject = null;
                    }
                    PageData.Activity.ContactCref = null;
                    parentID = null;
                }


                searchTypSite = MiniEntities.searchType.all;
                siteSelection.setSearchT(searchTypSite);
            }
            // Clearing the customer always drops the contact and the chosen other address,
            // whatever the search setting.
            if(args == 0)
            {
                PageData.Activity.ContactCref = null;
                PageData.OtherAddressId = null;
            }
            // Recounts the other addresses for whichever site or customer is now set, and clears
            // OtherAddressId when there are none.
            await checkBuildingVis();


            // UpdateCustSiteMailPhone runs after the address and contact fields are set. A job
            // without ContactID also loses any Contact object left over from before.
            PageData.UpdateCustSiteMailPhone();
            if (PageData.ContactID == null)
            {
                PageData.Contact = null;
            }

            await ShowToast();
            StateHasChanged();

        }

        //gets the data for the selcted Site Contact and updates fields
        public async void siteContactChanged(int? args)
        {
            // A null args skips all lookups and only re-renders.
            if (args != null)
            {

                await httpService.setToken();
                var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + args.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                await httpService.setToken();
                var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                var currentactivity = PageData;

                if (currentactivity != null)
                {
                    // When the contact is found, the job's site contact phone and email
                    // (ActivityContactTel and ActivityContactEmail) are filled. When the lookup
                    // returns null, the job falls back to the site, or else the customer, as
                    // JobSite.
                    if (selectedItem != null)
                    {

                        var item = selectedItem;

                        if (item != null)
                        {
                            currentactivity.GoToSiteContactVisibility = true;
                            selectedCustomerID = item.CustomerID;
                            selectedCustomersCont = item;


                            // A null DefaultPhone counts as 0, and any value that matches no
                            // listed Global.Phones case falls to the work phone; the email switch
                            // below follows the same rule with Global.Email.
                            switch (item.DefaultPhone ?? 0)
                            {
                                case (int)Global.Phones.Work:
                                    currentactivity.Activity.ActivityContactTel = item.WorkPhone;
                                    break;
                                case (int)Global.Phones.Home:
                                    currentactivity.Activity.ActivityContactTel = item.HomePhone;
                                    break;
                                case (int)Global.Phones.Mobile:
                                    currentactivity.Activity.ActivityContactTel = item.MobilePhone;
                                    break;
                                case (int)Global.Phones.HomeMobile:
                                    currentactivity.Activity.ActivityContactTel = item.HomeMobilePhone;
                                    break;
                                default:
                                    currentactivity.Activity.ActivityContactTel = item.WorkPhone;
                                    break;
                            }



                            switch (item.DefaultEmail ?? 0)
                            {
                                case (int)Global.Email.Work:
                                    currentactivity.Activity.ActivityContactEmail = item.WorkEmail;
                                    break;
                                case (int)Global.Email.Personal:
                                    currentactivity.Activity.ActivityContactEmail = item.PersonalEmail;
                                    break;
                                default:
                                    currentactivity.Activity.ActivityContactEmail = item.WorkEmail;
                                    break;
                            }



                            currentactivity.Contact = item;
                            // Contact is replaced by the site contact, and CustomerContact takes
                            // the contact's RecentFormatString text, even in this site contact
                            // handler.
                            currentactivity.Activity.CustomerContact = item.RecentFormatString;


                        }
                        else
                        {
                            currentactivity.GoToCustContactVisibility = false;
                        }
                    }
                    else
                    {

                        // When the contact is not found, the site navigation takes priority over
                        // the customer navigation as JobSite. Charge rates are recalculated for it
                        // without a contract, and the coordinates follow its billing location. If
                        // neither navigation is present, the coordinates are cleared.
                        if (currentactivity.Activity.ClientCrefNavigation != null)
                        {

                            currentactivity.Activity.JobSite = currentactivity.Activity.ClientCrefNavigation;
                            updatechargeRateCustSite updateObj = new updatechargeRateCustSite()
                            {
                                act = currentactivity,
                                contract = null,
                                cust = PageData.Activity.JobSite,
                                profiled = null
                            };

                            await httpService.setToken();
                            var updateCustRate = await _httpClient.PutAsJsonAsync("/updateChargeRatesforCustSite", updateObj, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                            var responseIssueChargeRate = await updateCustRate.Content.ReadFromJsonAsync<updatechargeRateCustSiteRet>(new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                            currentactivity.Latitude = currentactivity.Activity.ClientCrefNavigation.BillingLatitude;
                            currentactivity.Longitude = currentactivity.Activity.ClientCrefNavigation.BillingLongitude;

                        }
                        else if (currentactivity.Activity.CustomerCrefNavigation != null)
                        {

                            currentactivity.Activity.JobSite = currentactivity.Activity.CustomerCrefNavigation;
                            updatechargeRateCustSite updateObj = new updatechargeRateCustSite()
                            {
                                act = currentactivity,
                                contract = null,
                                cust = PageData.Activity.JobSite,
                                profiled = null
                            };

                            await httpService.setToken();
                            var updateCustRate = await _httpClient.PutAsJsonAsync("/updateChargeRatesforCustSite", updateObj, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                            var responseIssueChargeRate = await updateCustRate.Content.ReadFromJsonAsync<updatechargeRateCustSiteRet>(new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                            currentactivity.Latitude = currentactivity.Activity.CustomerCrefNavigation.BillingLatitude;
                            currentactivity.Longitude = currentactivity.Activity.CustomerCrefNavigation.BillingLongitude;

                        }
                        else
                        {
                            currentactivity.Latitude = null;
                            currentactivity.Longitude = null;
                        }

                        // This fallback clears the customer contact fields, not the
                        // ActivityContact* fields that this handler fills on success.
                        currentactivity.GoToCustContactVisibility = false;
                        selectedCustomersCont = null;
                        currentactivity.Activity.CustomerContactTel = null;
                        currentactivity.Activity.CustomerContactEmail = null;
                    }
                }
            }

            StateHasChanged();

        }

        /// <summary>
        /// When SalesPersonFrom is 0 and a JobCustomer exists, the sales person is copied from the
        /// customer; otherwise it comes from JobSite. Nothing changes when the feature is off or
        /// SalesPersonFrom is null, and the result is true on every path. Example: SalesPersonFrom
        /// 1 with a JobSite whose UserID is 7 sets SalesPersonUserID to 7.
        /// </summary>
        public async Task<bool> SetSalesPerson(Activities_Items j)
        {
            await httpService.setToken();
            var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            var currentactivity = j.Activity;

            if (company.EnableSalesPerson == true)
            {
                if (company.SalesPersonFrom != null)
                {
                    if ((((int?)company.SalesPersonFrom) ?? 0) == 0 && currentactivity.JobCustomer != null)
                    {
                        j.SalesPersonUserID = currentactivity.JobCustomer.UserID;
                        j.SalesPersonUserName = currentactivity.JobCustomer.UserName;
                    }
                    else if (currentactivity.JobSite != null)
                    {
                        j.SalesPersonUserID = currentactivity.JobSite.UserID;
                        j.SalesPersonUserName = currentactivity.JobSite.UserName;
                    }
                }
            }



            return true;
        }

        //gets the data for the selcted address and sets the values

        public async void onRowPropertyChange(int args)
        {
            // args is the address ID; when no address comes back, nothing changes and no toast is
            // shown.
            await httpService.setToken();
            var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getAddressById?addressID=" + args.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });


            if (selectedItem != null)
            {


                var item = selectedItem;

                PageData.OtherAddress = item;


                // A job whose ManualAddress is true keeps its typed address, and only OtherAddress
                // and updateAddress change. Otherwise every address part is copied with missing
                // parts stored as empty strings, and the postal name goes to
                // PageData.JobBillingPostalName rather than an Activity field.
                if (PageData.Activity.ManualAddress == false || PageData.Activity.ManualAddress == null)
                {

                    PageData.JobBillingPostalName = item.PostalName ?? "";
                    PageData.Activity.ActivityCity = item.City ?? "";
                    PageData.Activity.ActivityState = item.State ?? "";
                    PageData.Activity.ActivityPostcode = item.ZipCode ?? "";
                    PageData.Activity.ActivityCountry = item.Country ?? "";
                    PageData.Activity.ActivityAddress1 = item.Address1 ?? "";
                    PageData.Activity.ActivityAddress2 = item.Address2 ?? "";
                    PageData.Activity.ActivityAddress3 = item.Address3 ?? "";
                    PageData.Activity.ActivityAddress4 = item.Address4 ?? "";
                    PageData.Latitude = PageData.Latitude ?? null;
                    PageData.Longitude = PageData.Longitude ?? null;

                }

                // updateAddress is set even for manual addresses, marking that an address was
                // picked.
                PageData.updateAddress = true;

                PageData.UpdateCustSiteMailPhone();


                StateHasChanged();

                await ShowToast();
            }
        }

        //checks the customer selected to set the search type, checks whether to search all or only that customers sites
        public async Task<bool> checkCustomersChange(int args)
        {
            // When GetAllowSearchAllCustomerSites is true, the site picker always searches all
            // sites, whatever customer is chosen.
            await httpService.setToken();
            var getAllowSearchAllCustomerSites = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            // Example: customer 42 with the flag false sets the site picker to customersites
            // scoped to 42 with auto-populate on, and links the customer contact picker to 42.
            // Customer 0 or a true flag goes to the else branch and searches all sites.
            if (args > 0 && getAllowSearchAllCustomerSites == false)
            {
                siteSelection.AutoPopulateSearch = true;
                siteSelection.RelatedObject = args;

                if (custContact != null)
                {
                    custContact.RelatedObject = args;
                }

                searchTypSite = MiniEntities.searchType.customersites;
                siteSelection.setSearchT(searchTypSite);
            }
            else
            {
                siteSelection.AutoPopulateSearch = false;
                // When CustomerCref is set, the site picker stays related to it, while the contact
                // picker receives args itself, which is 0 for a cleared customer.
                if (PageData.Activity.CustomerCref != null)
                {
                    siteSelection.RelatedObject = PageData.Activity.CustomerCref;
                    if (custContact != null)
                    {
                        custContact.RelatedObject = args;
                    }
                }
                else
                {
                    siteSelection.RelatedObject = null;
                    if (custContact != null)
                    {
                        custContact.RelatedObject = null;
                    }
                }
                searchTypSite = MiniEntities.searchType.all;
                siteSelection.setSearchT(searchTypSite);
            }
            // The result is true on every path.
            return true;
        }


        //sets the billing address fields of the job
        public void SetActivityBilling(Activities_Items job, string postalName = "", string city = "", string state = "", string zipCode = "", string country = "", string address1 = "", string address2 = "", string address3 = "", string address4 = "")
        {

            // A missing job or activity leaves everything unchanged. Each omitted argument writes
            // an empty string, so passing only a postal name blanks the other billing parts; null
            // arguments are stored as null.
            if (job == null || job.Activity == null)
            {
                return;
            }
            job.Activity.BillingPostalName = postalName;
            job.Activity.BillingCity = city;
            job.Activity.BillingState = state;
            job.Activity.BillingPostcode = zipCode;
            job.Activity.BillingCountry = country;
            job.Activity.BillingAddress1 = address1;
            job.Activity.BillingAddress2 = address2;
            job.Activity.BillingAddress3 = address3;
            job.Activity.BillingAddress4 = address4;
        }


        //runs after site changed or buildings changed, selects address from selected
        public async void onRowPropertyChangeNoToast(int args)
        {
            // Performs the same steps as onRowPropertyChange but without the toast, for use inside
            // the customer and site handlers, which show their own toast. Because it is async
            // void, those handlers start it rather than await it.
            await httpService.setToken();
            var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getAddressById?addressID=" + args.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });


            if (selectedItem != null)
            {


                var item = selectedItem;

                PageData.OtherAddress = item;


                if (PageData.Activity.ManualAddress == false || PageData.Activity.ManualAddress == null)
                {

                    PageData.JobBillingPostalName = item.PostalName ?? "";
                    PageData.Activity.ActivityCity = item.City ?? "";
                    PageData.Activity.ActivityState = item.State ?? "";
                    PageData.Activity.ActivityPostcode = item.ZipCode ?? "";
                    PageData.Activity.ActivityCountry = item.Country ?? "";
                    PageData.Activity.ActivityAddress1 = item.Address1 ?? "";
                    PageData.Activity.ActivityAddress2 = item.Address2 ?? "";
                    PageData.Activity.ActivityAddress3 = item.Address3 ?? "";
                    PageData.Activity.ActivityAddress4 = item.Address4 ?? "";
                    PageData.Latitude = PageData.Latitude ?? null;
                    PageData.Longitude = PageData.Longitude ?? null;

                }

                PageData.updateAddress = true;

                PageData.UpdateCustSiteMailPhone();


                StateHasChanged();
            }
        }

        //runs after customer contact has been changed, updates job data with the contact when updated
        public async void customerContactChanged(int? args)
        {
            // A null args changes nothing. This handler never calls StateHasChanged, so its
            // changes appear on the next render triggered elsewhere.
            if (args != null)
            {

                await httpService.setToken();
                var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + args.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                await httpService.setToken();
                var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                var currentactivity = PageData;

                if (currentactivity != null)
                {
                    // When the contact is found, CustomerContactTel and CustomerContactEmail are
                    // filled from its default phone and email choices, using the same switch the
                    // site handler applies to the ActivityContact fields.
                    if (selectedItem != null)
                    {

                        var item = selectedItem;

                        if (item != null)
                        {
                            currentactivity.GoToCustContactVisibility = true;
                            selectedCustomerID = item.CustomerID;
                            selectedCustomersCont = item;


                            switch (item.DefaultPhone ?? 0)
                            {
                                case (int)Global.Phones.Work:
                                    currentactivity.Activity.CustomerContactTel = item.WorkPhone;
                                    break;
                                case (int)Global.Phones.Home:
                                    currentactivity.Activity.CustomerContactTel = item.HomePhone;
                                    break;
                                case (int)Global.Phones.Mobile:
                                    currentactivity.Activity.CustomerContactTel = item.MobilePhone;
                                    break;
                                case (int)Global.Phones.HomeMobile:
                                    currentactivity.Activity.CustomerContactTel = item.HomeMobilePhone;
                                    break;
                                default:
                                    currentactivity.Activity.CustomerContactTel = item.WorkPhone;
                                    break;
                            }



                            switch (item.DefaultEmail ?? 0)
                            {
                                case (int)Global.Email.Work:
                                    currentactivity.Activity.CustomerContactEmail = item.WorkEmail;
                                    break;
                                case (int)Global.Email.Personal:
                                    currentactivity.Activity.CustomerContactEmail = item.PersonalEmail;
                                    break;
                                default:
                                    currentactivity.Activity.CustomerContactEmail = item.WorkEmail;
                                    break;
                            }



                            currentactivity.Contact = item;
                            currentactivity.Activity.CustomerContact = item.RecentFormatString;


                        }
                        else
                        {
                            currentactivity.GoToCustContactVisibility = false;
                        }
                    }
                    else
                    {

                        // The not-found fallback sets JobSite and the coordinates the same way the
                        // site handler does, but without recalculating charge rates.
                        if (currentactivity.Activity.ClientCrefNavigation != null)
                        {

                            currentactivity.Activity.JobSite = currentactivity.Activity.ClientCrefNavigation;
                            currentactivity.Latitude = currentactivity.Activity.ClientCrefNavigation.BillingLatitude;
                            currentactivity.Longitude = currentactivity.Activity.ClientCrefNavigation.BillingLongitude;
                        }
                        else if (currentactivity.Activity.CustomerCrefNavigation != null)
                        {
                            currentactivity.Activity.JobSite = currentactivity.Activity.CustomerCrefNavigation;
                            currentactivity.Latitude = currentactivity.Activity.CustomerCrefNavigation.BillingLatitude;
                            currentactivity.Longitude = currentactivity.Activity.CustomerCrefNavigation.BillingLongitude;
                        }
                        else
                        {
                            currentactivity.Latitude = null;
                            currentactivity.Longitude = null;
                        }

                        currentactivity.GoToCustContactVisibility = false;
                        selectedCustomersCont = null;
                        currentactivity.Activity.CustomerContactTel = null;
                        currentactivity.Activity.CustomerContactEmail = null;
                    }
                }
            }
        }

        //runs checkCustomersChange after the customer has been created, passes the new custommer ID
        public async void createdCustomer(string fieldN)

        {
            // Recomputes the site picker scope from CustomerCref after a customer is created,
            // passing 0 when there is no activity or no customer.
            if (PageData.Activity != null)
            {
                if (PageData.Activity.CustomerCref != null)
                {
                    await checkCustomersChange((int)PageData.Activity.CustomerCref);
                }
                else
                {
                    await checkCustomersChange(0);
                }
            }
            else
            {
                await checkCustomersChange(0);
            }

        }

        public async Task<bool> checkOEMChange(int args)
        {
            return true;
        }

        //runs after job type changed at job create stage, puts details and form fields in.
        public async void jobTypeChangedCreate(int? args)
        {

            // A null job type ID does nothing. The company and the type are both fetched first,
            // because the company's Job_CopyJobTypeDetails setting decides whether the type's text
            // and badge are applied.
            if (args != null)
            {
                await httpService.setToken();
                var Company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });


                await httpService.setToken();
                var jobType = await _httpClient.GetFromJsonAsync<Activities_Items_Types>("/GetActivityItemTypeById?id=" + args.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                //activity type description gets copied into job description
                if (Company.Job_CopyJobTypeDetails == true)
                {
                    // The literal "Enter details here" marks an untouched description, which is
                    // replaced by the type's DefaultJobText. Any other description gets ". " plus
                    // that text appended, unless it already contains the text. Example: "Boiler
                    // noisy" with default text "Annual service" becomes "Boiler noisy. Annual
                    // service", and choosing the same type again leaves it unchanged.
                    if (PageData.ActivityItemName == "Enter details here" && args != null && jobType != null)
                    {
                        if (!string.IsNullOrEmpty(jobType.DefaultJobText) && (PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(jobType.DefaultJobText))))
                        {
                            PageData.ActivityItemName = jobType.DefaultJobText;
                        }
                    }
                    else if (args != null && jobType != null)
                    {
                        if (!string.IsNullOrEmpty(jobType.DefaultJobText))
                        {
                            if (PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(jobType.DefaultJobText)))
                            {
                                PageData.ActivityItemName = PageData.ActivityItemName + ". " + jobType.DefaultJobText;
                            }
                        }
                    }

                    // The badge is updated only when the company copies type details; with that
                    // setting off, typeCVal and typeCol keep their previous values.
                    await InitTypeCircle(jobType);
                }

                //if there is a proposed duration default we need to add that to todays date and use it as proposed duration

                if (jobType != null)
                {
                    // ProposedDurationTS2 is added to today's midnight. Example: 2 h 30 min gives
                    // today at 02:30 as ProposedDuration. The value is written onto the fetched
                    // type object, which is then sent to AddJobTypeFormsToJob below.
                    if (jobType.ProposedDurationTS2 != null)
                    {
                        jobType.ProposedDuration = DateTime.Today.Add(jobType.ProposedDurationTS2.Value);
                    }
                }

                // Every form not tied to an asset is first marked Inactive, whether or not the
                // type was found; asset forms are left alone.
                if (PageData.Activities_Items_CustomFormDetailsNID.Any())
                {
                    foreach (var formD in PageData.Activities_Items_CustomFormDetailsNID.Where(x => x.AssetID == null).ToList())
                    {
                        formD.Inactive = true;
                    }
                }

                //only add cusom form if there is an install type or assigned Selected forms exist
                if (jobType != null)
                {
                    // When the type is found, the non-asset forms are emptied of their fields and
                    // removed from the job, so only asset forms remain until the server's forms
                    // arrive. Each ToList() takes a snapshot, so removing from the collection does
                    // not disturb the loop over it.
                    listOfFields.Clear();

                    foreach (var formD in PageData.Activities_Items_CustomFormDetailsNID.Where(x => x.AssetID == null).ToList())
                    {
                        formD.Activities_Items_CustomFieldDetailsNID.Clear();
                    }
                    foreach (var formD in PageData.Activities_Items_CustomFormDetailsNID.Where(x => x.AssetID == null).ToList())
                    {
                        PageData.Activities_Items_CustomFormDetailsNID.Remove(formD);
                    }

                    await httpService.setToken();
                    addJobTypeformsData cusformadd = new addJobTypeformsData()
                    {
                        a = PageData,
                        at = jobType
                    };

                    // The server receives the job, now without its old non-asset forms, together
                    // with the type. It answers with the custom field rows for the new forms, and
                    // these replace listOfFields.
                    var response = await _httpClient.PostAsJsonAsync("/AddJobTypeFormsToJob", cusformadd, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });



                    var responseData = await response.Content.ReadFromJsonAsync<List<Activities_Items_CustomFieldDetailsNID>>(new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                    listOfFields = responseData;
                }

                // jobTTaxSet follows the type's TaxCodeId: it is set when the type carries one and
                // cleared otherwise.
                if (jobType.TaxCodeId != null)
                {
                    jobTTaxSet = true;
                }
                else
                {
                    jobTTaxSet = false;
                }

                StateHasChanged();
            }
        }


        //runs after the edit button has been pressed
        public async Task<bool> saveSubmit2()
        {
            // The spinner is optional; when SpinnerObj2 is missing, the busy indicator is simply
            // skipped.
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            await httpService.setToken();
            // Create an object containing PageData and listOfFields
            var updatejobObject = new updatejobData
            {
                ai = PageData,
                cfdetails = listOfFields
            };

            // Serialize the object to JSON
            HttpResponseMessage response = await _httpClient.PutAsJsonAsync("/UpdateJob", updatejobObject, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });


            // The server answers with a bool: false shows the ToastObjE error notice, and true
            // shows nothing. The method returns true in both cases, so the outcome is visible only
            // through the toast.
            var responseData = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            if (responseData == false)
            {
                await ToastObjE.ShowAsync();
            }

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
            return true;
        }


        //sets the colour circle for the jobtype
        public async Task<bool> InitTypeCircle(Activities_Items_Types jobType)
        {
            // Returns false for a missing type. iconColor is read as four comma-separated byte
            // values in the order Color.FromArgb takes them (alpha, red, green, blue); any other
            // count of parts skips the conversion.
            if (jobType == null)
            {
                return false;
            }
            var coll = jobType.iconColor.Split(',');
            if (coll.Length == 4)
            {
                var jobTypeColor = Color.FromArgb(Convert.ToByte(coll[0]), Convert.ToByte(coll[1]), Convert.ToByte(coll[2]), Convert.ToByte(coll[3]));
            }


            // An empty or missing type name keeps the previous label.
            if (!string.IsNullOrEmpty(jobType.Name))
            {
                typeCVal = jobType.Name;
            }

            // typeCol becomes dark grey as "#A9A9A9". Rebuilding the colour from its ARGB value
            // makes ToHtml return the hex form rather than the name "DarkGray".
            typeCol = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(Color.DarkGray.ToArgb()));

            return true;
        }

        //runs after selecting a site is finished, checks the site contact still exists, updates the job contact list and chooses the default site contact,
        //updates job address fields, does tax check, checks if theres any other faff to be done
        public async void onRowSitesChange(int args)
        {
            // args is the chosen site's customer ID, and 0 is treated below as a cleared site. A
            // found site becomes both ClientCrefNavigation and ClientCref; when no site comes
            // back, both keep their previous values.
            await httpService.setToken();
            var site = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            if (site != null)
            {
                PageData.Activity.ClientCrefNavigation = site;
                // The job's site as the picker binds and saves it (ClientCref).
                PageData.Activity.ClientCref = site.CustomerID;
            }

            // As with the customer, the default site contact becomes the only entry in
            // SiteContacts and the job's SiteContactCref; without one, SiteContactCref is cleared.
            // No contact handler is called here, so the ActivityContact fields are not refilled.
            if (site != null && site.DefaultCustomerContactsID != null)
            {

                await httpService.setToken();
                var contact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + site.DefaultCustomerContactsID.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                SiteContacts.Clear();

                if (contact != null)
                {
                    MiniContact consel = new MiniContact();
                    consel.CustomerContactID = contact.ContactID;
                    consel.FullName = contact.Fullname;
                    consel.Email = contact.WorkEmail;
                    consel.Phone = contact.WorkPhone;

                    SiteContacts.Add(consel);
                }

                PageData.Activity.SiteContactCref = site.DefaultCustomerContactsID;


            }
            else
            {
                PageData.Activity.SiteContactCref = null;
            }

            // The site's default address replaces the Buildings list and is applied to the job
            // address, unless the job uses a manual address.
            if (site != null && site.Customers_AddressesCustomer != null)
            {
                await httpService.setToken();
                var addressj = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getDefaultAddressById?customerID=" + site.CustomerID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });


                Buildings.Clear();
                if (addressj != null)
                {
                    MiniBuilding addsel = new MiniBuilding();
                    addsel.AddressID = addressj.AddressID;
                    addsel.Address1 = addressj.Address1;
                    addsel.Address2 = addressj.Address2;
                    addsel.City = addressj.City;
                    addsel.State = addressj.State;
                    addsel.PostalName = addressj.PostalName;
                    addsel.ZipCode = addressj.ZipCode;
                    addsel.Phone = addressj.Phone;

                    Buildings.Add(addsel);
                }

                if (addressj != null)
                {
                    PageData.OtherAddressId = addressj.AddressID;
                    onRowPropertyChangeNoToast(addressj.AddressID);
                }

            }

            //checks what search type should be run based on the customers settings
            await checkSitesChange(args);

            // Set searchTypSite explicitly and update customerSelection

            await httpService.setToken();
            // For a cleared site with all-customer search off, site auto-populate is turned off
            // and the customer picker searches all. The customer picker is linked to the current
            // customer, or unlinked together with the site contact when no customer is set;
            // searchTypSite carries the all scope into customerSelection.
            var getAllowSearchAllSitesCustomers = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllSitesCustomers", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            if (args == 0 && getAllowSearchAllSitesCustomers == false)
            {
                siteSelection.AutoPopulateSearch = false;
                if (PageData.Activity.CustomerCref != null)
                {
                    customerSelection.RelatedObject = PageData.Activity.CustomerCref;
                    if (siteContact != null)
                    {
                        siteContact.RelatedObject = PageData.Activity.CustomerCref;
                    }
                }
                else
                {
                    customerSelection.RelatedObject = null;
                    if (siteContact != null)
                    {
                        siteContact.RelatedObject = null;
                    }
                    PageData.Activity.SiteContactCref = null;
                }

                searchTypSite = MiniEntities.searchType.all;
                customerSelection.setSearchT(searchTypSite);
            }
            // Clearing the site drops the site contact and blanks the job's site address, which
            // shows a toast of its own. It then tries to fall back to the customer's default
            // address.
            if (args == 0)
            {

                
                PageData.Activity.SiteContactCref = null;
                await ClearActivityAddress(PageData);

                // BuildingsCount still holds the count from the last checkBuildingVis call, which
                // runs only after this block. Example: a customer with 3 other addresses and a
                // null ClientCref has its default address reloaded into Buildings and applied;
                // with a count of 0, or a site still recorded in ClientCref, OtherAddressId is
                // cleared instead.
                if (BuildingsCount > 0)
                {

                    
                    if (PageData.Activity.CustomerCref != null)
                    {
                        if (PageData.Activity.ClientCref == null)
                        {
                            await httpService.setToken();
                            var cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + PageData.Activity.CustomerCref.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                            // The customer's default address is reloaded when the customer has
                            // addresses.
                            if (cust != null && cust.Customers_AddressesCustomer != null)
                            {
                                await httpService.setToken();
                                var addressj = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getDefaultAddressById?customerID=" + cust.CustomerID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                                Buildings.Clear();
                                if (addressj != null)
                                {
                                    MiniBuilding addsel = new MiniBuilding();
                                    addsel.AddressID = addressj.AddressID;
                                    addsel.Address1 = addressj.Address1;
                                    addsel.Address2 = addressj.Address2;
                                    addsel.City = addressj.City;
                                    addsel.State = addressj.State;
                                    addsel.PostalName = addressj.PostalName;
                                    addsel.ZipCode = addressj.ZipCode;
                                    addsel.Phone = addressj.Phone;

                                    Buildings.Add(addsel);
                                }

                                if (addressj != null)
                                {
                                    PageData.OtherAddressId = addressj.AddressID;
                                    onRowPropertyChangeNoToast(addressj.AddressID);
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
                else
                {
                    PageData.OtherAddressId = null;
                }
                
                


             
            }




            // Mail and phone are refreshed and the address count is redone after the fallbacks;
            // the toast comes after the re-render.
            PageData.UpdateCustSiteMailPhone();
            await checkBuildingVis();

            StateHasChanged();

            await ShowToast();
        }


        //checks the site selected, decides whether to only search that sites customers or search all
        public async Task<bool> checkSitesChange(int args)
        {
            // When GetAllowSearchAllSitesCustomers is true, the customer picker is never narrowed
            // by the chosen site.
            await httpService.setToken();
            var getAllowSearchAllSitesCustomers = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllSitesCustomers", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            // Example: site 15 with the flag false narrows the customer picker to sitescustomers
            // for 15 with auto-populate on, and links the site contact picker to 15. Otherwise the
            // customer picker is unlinked with search type none, and the site contact picker gets
            // args, which is 0 for a cleared site.
            if (args > 0 && getAllowSearchAllSitesCustomers == false)
            {
                customerSelection.AutoPopulateSearch = true;
                customerSelection.RelatedObject = args;

                if (siteContact != null)
                {
                    siteContact.RelatedObject = args;
                }

                searchTypCust = MiniEntities.searchType.sitescustomers;
                customerSelection.setSearchT(searchTypCust);
            }
            else
            {
                customerSelection.AutoPopulateSearch = false;
                customerSelection.RelatedObject = null;
                if (siteContact != null)
                {
                    siteContact.RelatedObject = args;
                }
                searchTypCust = MiniEntities.searchType.none;
                customerSelection.setSearchT(searchTypCust);
            }
            return true;
        }

        //decides if the addresses should be visible
        public async Task<bool> checkBuildingVis()
        {


            // With no customer set, nothing is fetched and BuildingsCount keeps its old value.
            // Otherwise the count is taken for the site when ClientCref is set, and for the
            // customer when it is not. Example: customer 12 with no site asks
            // CountCustomerOtherAddresses with ParentID 12, and an answer of 0 clears
            // OtherAddressId.
            if (PageData.Activity.CustomerCref != null)
            {
                if (PageData.Activity.ClientCref == null)
                {
                    await httpService.setToken();
                    BuildingsCount = await _httpClient.GetFromJsonAsync<int>("/CountCustomerOtherAddresses?ParentID=" + PageData.Activity.CustomerCref.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                }
                else
                {
                    await httpService.setToken();
                    BuildingsCount = await _httpClient.GetFromJsonAsync<int>("/CountCustomerOtherAddresses?ParentID=" + PageData.Activity.ClientCref.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                }

                if (BuildingsCount < 1)
                {
                    PageData.OtherAddressId = null;
                }
            }
            return true;
        }

    }
}
