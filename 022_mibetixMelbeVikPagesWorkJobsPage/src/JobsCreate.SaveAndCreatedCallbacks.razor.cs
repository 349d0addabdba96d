/*
 * Saves a new job from the create page and handles the callbacks that fire after a customer, site,
 * contact or OEM record is created from this page. saveSubmit geocodes the customer, then either
 * loads the customer and site that were picked or creates new ones from the typed text, and
 * finally posts the job. The created-callbacks add a slim copy of the new record to the matching
 * lookup list, point the activity's reference at it and re-render. checkCustomersChange and
 * customerContactChanged keep the site search, contact details, charge rates and coordinates in
 * step with the current selection. Every HTTP call is preceded by httpService.setToken(), and all
 * JSON uses the same serializer options.
 */
namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    using Microsoft.AspNetCore.Components;
    using Syncfusion.Blazor.Navigations;
    using System.Net.Http.Json;
    using System;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Grids;

    using mibetix.MelbeVik.Pages.CRM.CustomerPages;
    
    using System.Threading.Tasks;
    using mibetix.MelbeVik.Pages.CRM.SitePages;
    using Syncfusion.Blazor.Kanban;
    using Syncfusion.Blazor.Lists;
    using Syncfusion.Blazor.Spinner;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.JSInterop;
    using mibetix.shared.ModelsAuthCore;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor;
    using mibetix.shared.ModelsEx.MiniEntities;
    using mibetix.UIComponents.Components.GenericControls.Dialogs;
    using Syncfusion.Blazor.Data;
    using Microsoft.Extensions.Primitives;
    using Microsoft.AspNetCore.Http;
    using System.Text.Json.Nodes;
    using Syncfusion.Blazor.SplitButtons;
    using System.Text.Json;
    using Syncfusion.Blazor.Inputs;
    using Microsoft.AspNetCore.Components.Rendering;
    using Blazored.LocalStorage;

    public partial class JobsCreate : JobsBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Runs the whole save in a fixed order: coordinates, then customer, then site, then the
        /// job post. The customer goes first because a site created from typed text takes the
        /// customer's ID as its parent. Returns the job the server created, or null after showing
        /// the error toast.
        /// </summary>
        public async Task<Activities_Items> saveSubmit()
        {
            // GetCustGeocode returns a pair; Item1 is stored as latitude and Item2 as longitude on
            // the page data before anything is posted, so the job carries the coordinates.
            var geocode = await GetCustGeocode();
            PageData.Latitude = geocode.Item1;
            PageData.Longitude = geocode.Item2;

            // With no Activity, customer and site handling is skipped entirely and the job is
            // posted with whatever PageData already holds.
            if (PageData.Activity != null)
            {
                // A customer chosen from the list has an ID in CustomerCref; the full record is
                // loaded into JobCustomer so the job post carries the complete customer.
                if (PageData.Activity.CustomerCref != null)
                {
                    await httpService.setToken();
                    // Every call uses these options: property names are matched case-sensitively,
                    // ReferenceHandler.Preserve reads and writes $id/$ref metadata so object
                    // graphs with cycles or shared references round-trip, and nesting is allowed
                    // up to 128 levels.
                    PageData.Activity.JobCustomer = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + (PageData.Activity.CustomerCref.Value).ToString(), new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }
                else if (textValue != null)
                {
                    // Reached when no customer was chosen but text was typed into the customer
                    // box. The test is only for null, so an empty string also lands here, while
                    // the site branch below skips empty text.
                    await httpService.setToken();
                    // The user's profile data is fetched fresh and stored in the profileData
                    // field; the quick-create call needs it.
                    profileData = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.ProfileData>("/getProfileData", new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // A null parentID creates a top-level customer rather than one under another
                    // record.
                    quickCustomerData args = new quickCustomerData() { parentID = null, profileData = profileData };

                    await httpService.setToken();
                    // Creating a customer takes two calls: CreateCustomerQuick returns a prefilled
                    // Customers object built from the profile, and only the later CreateCustomer
                    // call saves it after the name is filled in.
                    var quickResponse = await _httpClient.PostAsJsonAsync<quickCustomerData>("/CreateCustomerQuick", args, new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    var tempC = await quickResponse.Content.ReadFromJsonAsync<Customers>(new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // The typed text becomes the customer name; every other field keeps the value
                    // the quick-create template supplied.
                    tempC.CustomerName = textValue;

                    await httpService.setToken();
                    var createResponse = await _httpClient.PostAsJsonAsync<Customers>("/CreateCustomer", tempC, new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    var newCustomer = await createResponse.Content.ReadFromJsonAsync<Customers>(new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // The new ID goes to PageData.CustomerID, not Activity.CustomerCref. The site
                    // branch reads CustomerCref ?? CustomerID, so a site created in this same save
                    // is placed under this customer.
                    PageData.CustomerID = newCustomer.CustomerID;
                    PageData.Customer = newCustomer;
                    // Hides the dialog bound to DialogObj once the customer exists.
                    await DialogObj.HideAsync();
                }

                // The site check runs after the customer check; a site typed and not chosen is
                // created from the site field's own text; a site left empty creates nothing.
                if (PageData.Activity.ClientCref != null)
                {
                    // A chosen site is loaded in full into JobSite, because the charge-rate update
                    // below sends it as the cust value.
                    await httpService.setToken();
                    PageData.Activity.JobSite = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + (PageData.Activity.ClientCref.Value).ToString(), new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // The payload sends the whole PageData as act and the site as cust; contract
                    // and profiled are left null.
                    mibetix.shared.ModelsCore.updatechargeRateCustSite args66 = new updatechargeRateCustSite() { act = this.PageData, contract = null, cust = this.PageData.Activity.JobSite, profiled = null };

                    await httpService.setToken();
                    // PUT to the charge-rate endpoint with the job and site; the body is read back
                    // as updatechargeRateCustSiteRet.
                    var passcustsites = (await _httpClient.PutAsJsonAsync<updatechargeRateCustSite>("/updateChargeRatesforCustSite", args66, new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    }));
                    var contents = await passcustsites.Content.ReadFromJsonAsync<mibetix.shared.ModelsCore.updatechargeRateCustSiteRet>(new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }
                else if (!string.IsNullOrEmpty(sitetextValue))
                {
                    // Reached only when no site was chosen and the site box holds non-empty text;
                    // a null or empty box creates nothing.
                    await httpService.setToken();
                    profileData = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.ProfileData>("/getProfileData", new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // The new site's parent is the chosen customer if there is one, otherwise the
                    // customer created earlier in this call. Example: CustomerCref 42 gives parent
                    // 42; CustomerCref null after the customer branch created ID 57 gives parent
                    // 57.
                    quickCustomerData args = new quickCustomerData() { parentID = PageData.Activity.CustomerCref ?? PageData.CustomerID, profileData = profileData };

                    await httpService.setToken();
                    var quickResponse = await _httpClient.PostAsJsonAsync<quickCustomerData>("/CreateCustomerQuick", args, new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // Same two-step creation as for the customer: the quick-create response is a
                    // template that is saved only after it is changed.
                    var tempC = await quickResponse.Content.ReadFromJsonAsync<Customers>(new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // The template is renamed from the site text and its flags are flipped so it
                    // is stored as a site and not as a customer.
                    tempC.CustomerName = sitetextValue;
                    tempC.IsCustomer = false;
                    tempC.IsSite = true;

                    await httpService.setToken();
                    var createResponse = await _httpClient.PostAsJsonAsync<Customers>("/CreateCustomer", tempC, new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    var newCustomer = await createResponse.Content.ReadFromJsonAsync<Customers>(new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // Unlike the customer branch, the new site's ID is written straight onto the
                    // activity's ClientCref, with the record in JobSite.
                    PageData.Activity.ClientCref = newCustomer.CustomerID;
                    PageData.Activity.JobSite = newCustomer;
                    await DialogObj.HideAsync();
                }
            }

            // Builds the job payload: the page data and listOfFields always go in.
            createJobQuoteCSData createj;
            // When the job comes from an order, the order items and the order and project IDs go
            // with it; otherwise all three are sent as null.
            if (orderID != null)
            {
                createj = new createJobQuoteCSData() { act = PageData, customfnid = listOfFields, datacq = orderItems, orderID = orderID, projectID = projectID };
            }
            else
            {
                createj = new createJobQuoteCSData() { act = PageData, customfnid = listOfFields, datacq = null, orderID = null, projectID = null };
            }

            await httpService.setToken();
            // Posts the job and reads the created Activities_Items back from the response body.
            var jobResponse = await _httpClient.PostAsJsonAsync<createJobQuoteCSData>("/CreateJobQuoteCS", createj, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            var result = await jobResponse.Content.ReadFromJsonAsync<Activities_Items>(new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            // A null body shows the error toast; the null is still returned so the caller can tell
            // the save failed.
            if (result == null)
            {
                await ToastObjE.ShowAsync();
            }
            return result;
        }

        /// <summary>
        /// Called when a new site contact has been created. A null contact changes nothing but
        /// still triggers a re-render.
        /// </summary>
        public async void contSiteCreated(bool refresh, Customers_Contacts contact)
        {
            if (contact != null)
            {
                // A slim MiniContact holding the ID, name, work email and work phone is added to
                // SiteContacts so the new contact shows up in the site contact list.
                MiniContact cust = new MiniContact();
                cust.CustomerContactID = contact.ContactID;
                cust.FullName = contact.Fullname;
                cust.Email = contact.WorkEmail;
                cust.Phone = contact.WorkPhone;
                SiteContacts.Add(cust);
            }
            if (contact != null)
            {
                // The new contact becomes the activity's site contact, both by ID and as the
                // navigation object.
                PageData.Activity.SiteContactCref = contact.ContactID;
                PageData.Activity.SiteContactCrefNavigation = contact;

            }


            StateHasChanged();
        }
        /// <summary>
        /// Called when a new customer has been created: adds it to CustomersSuppliers, selects it
        /// on the activity, then loads its default contact if it has one.
        /// </summary>
        public async void custCreated(bool refresh, Customers customer)
        {
            if (customer != null)
            {
                MiniCustomer cust = new MiniCustomer();
                cust.CustomerRef = customer.CustomerRef;
                // The list entry shows CustomerNameFull, while CustName below takes the shorter
                // CustomerName.
                cust.CustomerName = customer.CustomerNameFull;
                cust.BillingAddress1 = customer.BillingAddress1;
                cust.BillingEmail = customer.BillingEmail;
                cust.CustomerID = customer.CustomerID;
                cust.BillingZipCode = customer.BillingZipCode;
                cust.Phone = customer.Phone;
                CustomersSuppliers.Add(cust);
            }
            if (customer != null)
            {
                
                PageData.Activity.CustomerCref = customer.CustomerID;
                PageData.Activity.CustomerCrefNavigation = customer;
                CustName = customer.CustomerName;
            }

            // When the customer has a default contact, the contact list is rebuilt to hold just
            // that one and the activity's contact is set to it.
            if (customer != null && customer.DefaultCustomerContactsID != null)
            {
                await httpService.setToken();
               
                var dataC = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + (customer.DefaultCustomerContactsID.Value).ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                // The list is cleared before the fetched contact is checked. If the fetch returns
                // null, the list stays empty while ContactCref is still set to the default ID.
                Contacts.Clear();

                if (dataC != null)
                {
                    MiniContact cust = new MiniContact();
                    cust.CustomerContactID = dataC.ContactID;
                    cust.FullName = dataC.Fullname;
                    cust.Email = dataC.WorkEmail;
                    cust.Phone = dataC.WorkPhone;
                    Contacts.Add(cust);
                }

                PageData.Activity.ContactCref = customer.DefaultCustomerContactsID;

            }
            else
            {
                // With no customer or no default contact, the activity's contact is cleared so no
                // contact from an earlier customer stays selected.
                PageData.Activity.ContactCref = null;
            }
            StateHasChanged();
        }

        /// <summary>
        /// Mirrors custCreated for sites: adds to Sites, sets ClientCref and SiteName, and fills
        /// SiteContacts and SiteContactCref from the site's default contact.
        /// </summary>
        public async void siteCreated(bool refresh, Customers customer)
        {
            if (customer != null)
            {
                MiniCustomer cust = new MiniCustomer();
                cust.CustomerRef = customer.CustomerRef;
                cust.CustomerName = customer.CustomerNameFull;
                cust.BillingAddress1 = customer.BillingAddress1;
                cust.BillingEmail = customer.BillingEmail;
                cust.CustomerID = customer.CustomerID;
                cust.BillingZipCode = customer.BillingZipCode;
                cust.Phone = customer.Phone;
                Sites.Add(cust);
            }
            if (customer != null)
            {
                PageData.Activity.ClientCref = customer.CustomerID;
                PageData.Activity.ClientCrefNavigation = customer;
                SiteName= customer.CustomerName;
            }

            if (customer != null && customer.DefaultCustomerContactsID != null)
            {
                await httpService.setToken();
                var dataC = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + (customer.DefaultCustomerContactsID.Value).ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                // As in custCreated, the list is emptied before the null check, so a failed fetch
                // leaves SiteContacts empty while SiteContactCref still holds the default ID.
                SiteContacts.Clear();

                if (dataC != null)
                {
                    MiniContact cust = new MiniContact();
                    cust.CustomerContactID = dataC.ContactID;
                    cust.FullName = dataC.Fullname;
                    cust.Email = dataC.WorkEmail;
                    cust.Phone = dataC.WorkPhone;
                    SiteContacts.Add(cust);
                }

                PageData.Activity.SiteContactCref = customer.DefaultCustomerContactsID;

            }
            else
            {
                // No site, or a site without a default contact, clears the site contact.
                PageData.Activity.SiteContactCref = null;
            }
            StateHasChanged();
        }

        /// <summary>
        /// Called when a new OEM record has been created: adds it to CustomersOEM and sets OEMCref.
        /// There is no contact lookup here, unlike the customer and site callbacks.
        /// </summary>
        public async void oemCreated(bool refresh, Customers customer)
        {
            if (customer != null)
            {
                MiniCustomer cust = new MiniCustomer();
                cust.CustomerRef = customer.CustomerRef;
                cust.CustomerName = customer.CustomerNameFull;
                cust.BillingAddress1 = customer.BillingAddress1;
                cust.BillingEmail = customer.BillingEmail;
                cust.CustomerID = customer.CustomerID;
                cust.BillingZipCode = customer.BillingZipCode;
                cust.Phone = customer.Phone;
                CustomersOEM.Add(cust);
            }
            if (customer != null)
            {
                PageData.Activity.OEMCref = customer.CustomerID;                
                PageData.Activity.OEMCrefNavigation = customer;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Sets up the site autocomplete for the customer ID in args, using the server setting that
        /// allows searching every site. Always returns true.
        /// </summary>
        private async Task<bool> checkCustomersChange(int args)
        {
            
            await httpService.setToken();
            // A server setting; when true, the site search is never narrowed to one customer's
            // sites.
            var selectAllSites = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // Example: args 42 with the setting false makes the search fill in automatically with
            // only the sites tied to record 42. With args 0 or the setting true, the else branch
            // searches all sites.
            if (args > 0 && !selectAllSites)
            {
                autositeSelection.AutoPopulateSearch = true;
                autositeSelection.RelatedObject = args;
                if (custContact != null)
                {
                    custContact.RelatedObject = args;
                }

                searchTypSite = searchType.BySupplierSites;
                autositeSelection.setSearchT(searchTypSite);
            }
            else
            {
                autositeSelection.AutoPopulateSearch = false;
                // When searching all sites, the related object still follows the activity's
                // current customer if one is set, so the related-object value is kept; otherwise
                // it is cleared on both the site search and the contact control.
                if (PageData.Activity.CustomerCref != null)
                {
                    autositeSelection.RelatedObject = PageData.Activity.CustomerCref;
                    if(custContact!=null)
                    {
                        custContact.RelatedObject = args;
                    }
                }
                else
                {
                    autositeSelection.RelatedObject = null;
                    if (custContact != null)
                    {
                        custContact.RelatedObject = null;
                    }
                }
                // setSearchT is called after RelatedObject is set, so the search type is applied
                // with the related object already in place.
                searchTypSite = searchType.AllSites;
                autositeSelection.setSearchT(searchTypSite);
            }
            return true;
        }
        /// <summary>
        /// Runs when the customer contact selection changes. A null args does nothing. Otherwise
        /// the contact is loaded and either copied into the activity's contact fields or, if the
        /// fetch gives null, the job site and coordinates fall back to the site or customer.
        /// </summary>
        private async void customerContactChanged(int? args)
        {
            if (args != null)
            {
                await httpService.setToken();

                // The full contact record is needed because the phone and email to use depend on
                // its DefaultPhone and DefaultEmail fields.
                var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + (args.Value).ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                await httpService.setToken();
                var currentCompanies = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // Nothing is written when PageData is null, even though both fetches have already
                // run.
                if (PageData != null)
                {
                    
                    if (selectedItem != null)
                    {
                        if (selectedItem != null)
                        {
                            // Shows the go-to-contact control and remembers the contact and its
                            // customer ID for later use.
                            PageData.GoToCustContactVisibility = true;
                            selectedCustomerID = selectedItem.CustomerID;
                            selectedCustomersCont = selectedItem;

                            
                            // DefaultPhone picks which number becomes the activity's contact
                            // phone. Example: a value equal to (int)Global.Phones.Mobile copies
                            // MobilePhone. A null or unmatched value falls back to WorkPhone.
                            if (selectedItem.DefaultPhone != null)
                            {
                                switch (selectedItem.DefaultPhone.Value)
                                {
                                    case (int)Global.Phones.Work:
                                        PageData.Activity.CustomerContactTel = selectedItem.WorkPhone;

                                        break;
                                    case (int)Global.Phones.Home:
                                        PageData.Activity.CustomerContactTel = selectedItem.HomePhone;
                                        break;
                                    case (int)Global.Phones.Mobile:
                                        PageData.Activity.CustomerContactTel = selectedItem.MobilePhone;
                                        break;
                                    case (int)Global.Phones.HomeMobile:
                                        PageData.Activity.CustomerContactTel = selectedItem.HomeMobilePhone;
                                        break;
                                    default:
                                        PageData.Activity.CustomerContactTel = selectedItem.WorkPhone;
                                        break;
                                }
                            }
                            else
                            {
                                PageData.Activity.CustomerContactTel = selectedItem.WorkPhone;
                            }
                            // DefaultEmail works the same way: Personal picks PersonalEmail, and a
                            // null or any other value gives WorkEmail.
                            if (selectedItem.DefaultEmail != null)
                            {
                                switch (selectedItem.DefaultEmail.Value)
                                {
                                    case (int)Global.Email.Work:
                                        PageData.Activity.CustomerContactEmail = selectedItem.WorkEmail;
                                        break;
                                    case (int)Global.Email.Personal:
                                        PageData.Activity.CustomerContactEmail = selectedItem.PersonalEmail;
                                        break;
                                    default:
                                        PageData.Activity.CustomerContactEmail = selectedItem.WorkEmail;
                                        break;
                                }
                            }
                            else
                            {
                                PageData.Activity.CustomerContactEmail = selectedItem.WorkEmail;
                            }
                            PageData.Contact = selectedItem;
                            // The activity's contact text is taken from the contact's
                            // RecentFormatString.
                            PageData.Activity.CustomerContact = selectedItem.RecentFormatString;
                            
                        }
                    }
                    else
                    {
                        // With no contact record, the job site falls back to the chosen site, then
                        // to the customer. Each fallback recalculates charge rates for that record
                        // and takes its billing coordinates.
                        if (PageData.Activity.ClientCrefNavigation != null)
                        {
                            PageData.Activity.JobSite = PageData.Activity.ClientCrefNavigation;
                            // Same charge-rate payload as in saveSubmit: the whole page data plus
                            // the fallback record as cust.
                            mibetix.shared.ModelsCore.updatechargeRateCustSite args66 = new updatechargeRateCustSite() { act = this.PageData, contract = null, cust = this.PageData.Activity.JobSite, profiled = null };

                            var url = "/updateChargeRatesforCustSite";
                            await httpService.setToken();
                            var passcustsites = (await _httpClient.PutAsJsonAsync<updatechargeRateCustSite>(url, args66, new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            }));
                            var contents = await passcustsites.Content.ReadFromJsonAsync<mibetix.shared.ModelsCore.updatechargeRateCustSiteRet>(new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                            PageData.Latitude = PageData.Activity.ClientCrefNavigation.BillingLatitude;
                            PageData.Longitude = PageData.Activity.ClientCrefNavigation.BillingLongitude;

                        }
                        else if (PageData.Activity.CustomerCrefNavigation != null)
                        {
                            PageData.Activity.JobSite = PageData.Activity.CustomerCrefNavigation;
                            mibetix.shared.ModelsCore.updatechargeRateCustSite args66 = new updatechargeRateCustSite() { act = this.PageData, contract = null, cust = this.PageData.Activity.JobSite, profiled = null };

                            var url = "/updateChargeRatesforCustSite";
                            await httpService.setToken();
                            var passcustsites = (await _httpClient.PutAsJsonAsync<updatechargeRateCustSite>(url, args66, new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            }));
                            var contents = await passcustsites.Content.ReadFromJsonAsync<mibetix.shared.ModelsCore.updatechargeRateCustSiteRet>(new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                            PageData.Latitude = PageData.Activity.CustomerCrefNavigation.BillingLatitude;
                            PageData.Longitude = PageData.Activity.CustomerCrefNavigation.BillingLongitude;
                        }
                        else
                        {
                            // With neither a site nor a customer there is nothing to locate the
                            // job by, so the coordinates are cleared.
                            PageData.Latitude = null;
                            PageData.Longitude = null;
                        }
                        // Any earlier contact selection is cleared so its phone and email do not
                        // stay on the job.
                        PageData.GoToCustContactVisibility = false;
                        selectedCustomersCont = null;
                        PageData.Activity.CustomerContactTel = null;
                        PageData.Activity.CustomerContactEmail = null;
                    }

                }
            }
        }

        /// <summary>
        /// Opens the customer details dialog for customerID. The isOpening flag drops clicks that
        /// arrive while an earlier open is still awaiting, and it is reset at the end whichever
        /// branch ran.
        /// </summary>
        protected async void EditCustomerClicked(int customerID)
        {
            if (!isOpening)
            {
                this.isOpening = true;
                await httpService.setToken();
                // The full customer record is loaded first; its ID and full name are passed to the
                // dialog.
                this.selectedCont = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + customerID.ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // This check reads the EditSites permission, the same one EditSiteClicked uses.
                if (permMethods.Permission.EditSites)
                {
                    // Setting the flag and rendering lets the details dialog component render
                    // before openDialog is called on it.
                    canRenderCustomerDetails = true;
                    await InvokeAsync(StateHasChanged);
                    // On platforms other than Android and iOS the code waits one second before
                    // opening the dialog.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    await this.CustomersDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull);
                }
                else
                {
                    // Without permission an alert is shown and no dialog opens.
                    this.AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
                }
                this.isOpening = false;


            }
        }
        /// <summary>
        /// Same flow as EditCustomerClicked, but it renders and opens the site details dialog and
        /// shares the same isOpening flag, so a customer open in progress also blocks a site open.
        /// </summary>
        protected async void EditSiteClicked(int customerID)
        {
            if (!isOpening)
            {
                this.isOpening = true;
                await httpService.setToken();
                this.selectedCont = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + customerID.ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                if (permMethods.Permission.EditSites)
                {
                    canRenderSiteDetails = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    await this.SitesDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull);
                }
                else
                {
                    this.AlertDialogs.openDialog("No Permission", "You do not have permission to edit a site.");
                }
                this.isOpening = false;
            }
        }
        /// <summary>
        /// The bool argument is ignored; closing the alert calls dialogClosed with the current
        /// activity item ID and then re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            dialogClosed(this.pageDataEntity.ActivityItemID);
            StateHasChanged();
        }

    }

}
