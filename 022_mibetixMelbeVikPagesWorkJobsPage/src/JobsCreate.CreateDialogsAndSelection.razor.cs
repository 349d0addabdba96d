/*
 * Handles opening the job-creation page's create and edit dialogs, and reacts when a customer,
 * contact, site contact or property is picked. Every open method sets a render flag and calls
 * StateHasChanged. It then waits one second, except on Android and iOS, before calling openDialog
 * on the matching dialog reference. The selection handlers fetch the chosen record from the
 * server, and each request is preceded by httpService.setToken(). They copy the record's fields
 * into the shared PageData.Activity and into page fields, then re-render. onRowCustomersChange
 * does the longest chain: customer, default contact, default building, charge rates, billing
 * address, sales person and site-search scope, then building visibility and a toast.
 */
using Accelist.FluentValidation.Blazor;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using mibetix.Global;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;
using static System.Net.Mime.MediaTypeNames;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Data;
using mibetix.shared.ModelsCore;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using Blazored.LocalStorage;
using System.Net.Http;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.MelbeVik.TimeSheetCard;
using System.ComponentModel.DataAnnotations;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsCreate : JobsBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Only an argument of 0 opens the customer-contact create dialog. Any other value is
        /// ignored.
        /// </summary>
        private async void createContactCalled(int args)
        {
            if (args == 0)
            {
                openCreateCont();
            }
        }
        /// <summary>
        /// Unlike the two contact callbacks, this one ignores its argument and always starts the
        /// building dialog flow.
        /// </summary>
        private async void createBuildingCalled(int args)
        {
            openCreateBuild();
        }

        /// <summary>
        /// Only an argument of 0 opens the site-contact create dialog. Any other value is ignored.
        /// </summary>
        private async void createSiteContactCalled(int args)
        {
            if (args == 0)
            {
                openCreateSiteCont();
            }
        }

        public string? CustName {
            get;
            set;
        }
        public string? SiteName {
            get;
            set;
        }

        /// <summary>
        /// Declared async void, so the caller regains control at the first await and cannot await
        /// completion or catch exceptions thrown after it. The flag is set and a render requested
        /// before openDialog so that markup depending on canRenderContactsCustCreateDetails can
        /// render first. contCreateDialog is dereferenced with the null-forgiving operator, so it
        /// must be non-null by the time the delay ends.
        /// </summary>
        public async void openCreateCont()
        {
            canRenderContactsCustCreateDetails = true;
            await InvokeAsync(() => StateHasChanged());
            // On Android and iOS the dialog opens right after the render. On every other platform
            // the method pauses 1000 ms first.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            // The closing StateHasChanged re-renders the page once the dialog has been told to
            // open.
            contCreateDialog!.openDialog();
            StateHasChanged();
        }
        /// <summary>
        /// Same flag, render, delay and open sequence as openCreateCont, using
        /// canRenderContactsSiteCreateDetails and sitecontCreateDialog.
        /// </summary>
        public async void openCreateSiteCont()
        {
            canRenderContactsSiteCreateDetails = true;
            await InvokeAsync(() => StateHasChanged());
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            sitecontCreateDialog!.openDialog();
            StateHasChanged();
        }
        /// <summary>
        /// Same sequence for the customer create dialog, using canRenderCustCreateDetails and
        /// custCreateDialog.
        /// </summary>
        public async void openCreateCust()
        {
            canRenderCustCreateDetails = true;
            await InvokeAsync(() => StateHasChanged());
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            custCreateDialog!.openDialog();
            StateHasChanged();
        }
        /// <summary>
        /// Same sequence for the site create dialog, using canRenderSiteCreateDetails and
        /// siteCreateDialog.
        /// </summary>
        public async void openCreateSite()
        {
            canRenderSiteCreateDetails = true;
            await InvokeAsync(() => StateHasChanged());
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            siteCreateDialog!.openDialog();
            StateHasChanged();
        }

        /// <summary>
        /// Same sequence for the OEM create dialog, using canRenderOEMCreateDetails and
        /// oemCreateDialog.
        /// </summary>
        public async void openCreateOEM()
        {
            canRenderOEMCreateDetails = true;
            await InvokeAsync(() => StateHasChanged());
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            oemCreateDialog!.openDialog();
            StateHasChanged();
        }

        /// <summary>
        /// Picks which customer to hand to SitesPropertiesDetailsEditPageDialog. Nothing is fetched
        /// or opened unless CustomerCref is set. When it is set, ClientCref wins if present.
        /// Example: CustomerCref 5 with ClientCref 12 fetches customer 12; CustomerCref 5 with
        /// ClientCref null fetches customer 5; CustomerCref null with ClientCref 12 opens nothing.
        /// </summary>
        public async void openCreateBuild()
        {
            Customers? cust;
            if (PageData.Activity.CustomerCref != null)
            {
                if (PageData.Activity.ClientCref != null)
                {

                    await httpService.setToken();
                    // These options, repeated on every request in this class, match property names
                    // case-sensitively. ReferenceHandler.Preserve resolves $id/$ref reference
                    // metadata in the JSON, and nesting is allowed up to 128 levels.
                    cust = await _httpClient.GetFromJsonAsync<Customers?>("/GetCustomerById?id=" + PageData.Activity.ClientCref.ToString(), new JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    });

                    // canshowsiteproperty is raised and rendered before the dialog is opened,
                    // mirroring the create-dialog methods. cust is passed on as returned, so a
                    // JSON null body reaches openDialog as null.
                    canshowsiteproperty = true;
                    await InvokeAsync(() => StateHasChanged());
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    SitesPropertiesDetailsEditPageDialog!.openDialog(cust);
                }
                else
                {
                    await httpService.setToken();
                    cust = await _httpClient.GetFromJsonAsync<Customers?>("/GetCustomerById?id=" + PageData.Activity.CustomerCref.ToString(), new JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    });

                    canshowsiteproperty = true;
                    await InvokeAsync(() => StateHasChanged());
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    SitesPropertiesDetailsEditPageDialog!.openDialog(cust);
                }
            }
            // This final re-render also runs when CustomerCref is null and no dialog was opened.
            StateHasChanged();
        }
        /// <summary>
        /// A null id skips all work except the final re-render. Otherwise the contact is fetched by
        /// id. A found contact fills the job's contact phone, email and display text. A null
        /// response falls back to the job site and coordinates of the client or customer record
        /// already on the activity.
        /// </summary>
        private async void siteContactChanged(int? args)
        {
            if (args != null)
            {
                await httpService.setToken();
                Customers_Contacts? selectedItem = await _httpClient.GetFromJsonAsync<Customers_Contacts?>("/GetAllContactData?id=" + args.Value.ToString(), new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                await httpService.setToken();
                var res = await _httpClient.GetFromJsonAsync<Companies>
            ("/GetAllCompany", new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
                var thePageData = PageData;
                if (thePageData != null)
                {
                    if (selectedItem != null)
                    {
                        var thisContact = selectedItem;
                        if (thisContact != null)
                        {
                            // Records the picked contact in page state: it turns on the
                            // site-contact link and remembers the contact's CustomerID and record
                            // for other handlers.
                            thePageData.goToSiteContactVisibility = true;
                            selectedCustomerID = thisContact.CustomerID;
                            selectedCustomersCont = thisContact;
                            // DefaultPhone selects which of four numbers becomes
                            // ActivityContactTel. Example: DefaultPhone equal to
                            // (int)Global.Phones.Mobile copies MobilePhone. A null DefaultPhone or
                            // an unlisted value falls back to WorkPhone.
                            if (thisContact.DefaultPhone != null)
                            {
                                switch (thisContact.DefaultPhone)
                                {
                                    case (int)Global.Phones.Work:
                                        thePageData.Activity.ActivityContactTel = thisContact.WorkPhone;
                                        break;
                                    case (int)Global.Phones.Home:
                                        thePageData.Activity.ActivityContactTel = thisContact.HomePhone;
                                        break;
                                    case (int)Global.Phones.Mobile:
                                        thePageData.Activity.ActivityContactTel = thisContact.MobilePhone;
                                        break;
                                    case (int)Global.Phones.HomeMobile:
                                        thePageData.Activity.ActivityContactTel = thisContact.HomeMobilePhone;
                                        break;
                                    default:
                                        thePageData.Activity.ActivityContactTel = thisContact.WorkPhone;
                                        break;
                                }
                            }
                            else
                            {
                                thePageData.Activity.ActivityContactTel = thisContact.WorkPhone;
                            }
                            // Email follows the same rule: DefaultEmail picks WorkEmail or
                            // PersonalEmail, and null or any other value gives WorkEmail.
                            if (thisContact.DefaultEmail != null)
                            {
                                switch (thisContact.DefaultEmail)
                                {
                                    case (int)Global.Email.Work:
                                        thePageData.Activity.ActivityContactEmail = thisContact.WorkEmail;
                                        break;
                                    case (int)Global.Email.Personal:
                                        thePageData.Activity.ActivityContactEmail = thisContact.PersonalEmail;
                                        break;
                                    default:
                                        thePageData.Activity.ActivityContactEmail = thisContact.WorkEmail;
                                        break;
                                }
                            }
                            else
                            {
                                thePageData.Activity.ActivityContactEmail = thisContact.WorkEmail;
                            }
                            // Contact holds the full record, while CustomerContact gets only its
                            // RecentFormatString text.
                            thePageData.Contact = thisContact;

                            thePageData.Activity.CustomerContact = thisContact.RecentFormatString;
                        }
                        else
                        {
                            thePageData.GoToCustContactVisibility = false;
                        }
                    }
                    else
                    {
                        // ClientCrefNavigation takes priority over CustomerCrefNavigation for both
                        // JobSite and the billing coordinates. With neither set, JobSite is left
                        // as it was and only Latitude and Longitude are cleared.
                        if (thePageData.Activity.ClientCrefNavigation != null)
                        {
                            thePageData.Activity.JobSite = thePageData.Activity.ClientCrefNavigation;

                            thePageData.Latitude = thePageData.Activity.ClientCrefNavigation.BillingLatitude;
                            thePageData.Longitude = thePageData.Activity.ClientCrefNavigation.BillingLongitude;
                        }
                        else if (thePageData.Activity.CustomerCrefNavigation != null)
                        {
                            thePageData.Activity.JobSite = thePageData.Activity.CustomerCrefNavigation;

                            thePageData.Latitude = thePageData.Activity.CustomerCrefNavigation.BillingLatitude;
                            thePageData.Longitude = thePageData.Activity.CustomerCrefNavigation.BillingLongitude;
                        }
                        else
                        {
                            thePageData.Latitude = null;
                            thePageData.Longitude = null;
                        }
                        // Clears the customer-contact link and selection, and the
                        // CustomerContactTel and CustomerContactEmail fields.
                        thePageData.GoToCustContactVisibility = false;
                        selectedCustomersCont = null;
                        thePageData.Activity.CustomerContactTel = null;
                        thePageData.Activity.CustomerContactEmail = null;
                    }
                }
            }
            StateHasChanged();
        }
        /// <summary>
        /// isOpening stops a second click from starting another fetch-and-open while one is still
        /// awaiting; such clicks are dropped, not queued. The customer chosen follows the same
        /// ClientCref-over-CustomerCref rule as openCreateBuild, but the dialog also receives the
        /// clicked address.
        /// </summary>
        protected async void EditBuildingClicked(int addressID)
        {
            if (!isOpening)
            {
                isOpening = true;
                await httpService.setToken();
                // The fetched address is kept in the selectedAddress field, so each click
                // overwrites the previous one.
                selectedAddress = await _httpClient.GetFromJsonAsync<Customers_Addresses?>("/getAddressById?addressID=" + addressID.ToString(), new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
                Customers? cust;
                if (PageData.Activity.CustomerCref != null)
                {
                    if (PageData.Activity.ClientCref != null)
                    {
                        await httpService.setToken();
                        cust = await _httpClient.GetFromJsonAsync<Customers?>("/GetCustomerById?id=" + PageData.Activity.ClientCref.ToString(), new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        });

                        canshowsiteproperty = true;
                        await InvokeAsync(() => StateHasChanged());
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }
                        SitesPropertiesDetailsEditPageDialog!.openDialog(cust, selectedAddress);
                    }
                    else
                    {
                        await httpService.setToken();
                        cust = await _httpClient.GetFromJsonAsync<Customers?>("/GetCustomerById?id=" + PageData.Activity.CustomerCref.ToString(), new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        });

                        canshowsiteproperty = true;
                        await InvokeAsync(() => StateHasChanged());
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }
                        SitesPropertiesDetailsEditPageDialog!.openDialog(cust, selectedAddress);
                    }
                }
                // Reached only after the awaits above complete, so the guard stays up for the
                // whole fetch and delay.
                isOpening = false;
            }
        }
        /// <summary>
        /// Fetches the chosen property by id. A null response ends the method with no state change,
        /// render or toast.
        /// </summary>
        private async void onRowPropertyChange(int args)
        {
            await httpService.setToken();
            var address = await _httpClient.GetFromJsonAsync<Customers_Addresses?>("/getAddressById?addressID=" + args.ToString(), new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });

            if (address != null)
            {
                // OtherAddress is always replaced, but the activity's address fields are
                // overwritten only when ManualAddress is false or null. Null address parts become
                // empty strings, so a missing Address3 clears ActivityAddress3 and does not leave
                // the old value.
                PageData.OtherAddress = address;

                if (PageData.Activity.ManualAddress == false || PageData.Activity.ManualAddress == null)
                {
                    PageData.JobBillingPostalName = address.PostalName ?? "";
                    PageData.Activity.ActivityCity = address.City ?? "";
                    PageData.Activity.ActivityState = address.State ?? "";
                    PageData.Activity.ActivityPostcode = address.ZipCode ?? "";
                    PageData.Activity.ActivityCountry = address.Country ?? "";
                    PageData.Activity.ActivityAddress1 = address.Address1 ?? "";
                    PageData.Activity.ActivityAddress2 = address.Address2 ?? "";
                    PageData.Activity.ActivityAddress3 = address.Address3 ?? "";
                    PageData.Activity.ActivityAddress4 = address.Address4 ?? "";
                    PageData.Latitude = PageData.Latitude ?? null;
                    PageData.Longitude = PageData.Longitude ?? null;
                }
                // updateAddress is set to true here, whereas onRowCustomersChange sets it to
                // false. UpdateCustSiteMailPhone then runs with the new address in place.
                PageData.updateAddress = true;
                PageData.UpdateCustSiteMailPhone();
                StateHasChanged();
                await ShowToast();
            }
        }
        /// <summary>
        /// The argument is escaped for the query string, and null becomes an empty string. Example:
        /// "A &amp; B" is sent as "A%20%26%20B". If the server returns null, the customer-specific
        /// steps are skipped, but building visibility, contact clearing, the toast and the render
        /// still happen.
        /// </summary>
        private async void onRowCustomersChange(string args)
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var customer = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + Uri.EscapeDataString(args ?? ""), options);

            if (customer != null)
            {
                // parentID and CustomerCref are set and rendered before the slower follow-up
                // requests, so the page shows the new customer early.
                parentID = customer.CustomerID;
                PageData.Activity.CustomerCref = customer.CustomerID;
                StateHasChanged();
                //Contact Select
                if (customer != null)
                {
                    // With a default contact id, Contacts is emptied and refilled with that single
                    // contact when it loads. ContactCref takes the id even if the contact fetch
                    // returns null. Without a default contact id, ContactCref is cleared and
                    // Contacts is left as it was.
                    if (customer.DefaultCustomerContactsID != null)
                    {
                        await httpService.setToken();
                        var defCont = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customer.DefaultCustomerContactsID.Value.ToString(), new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        });
                        Contacts.Clear();
                        if (defCont != null)
                        {
                            var item = new MiniContact();
                            item.CustomerContactID = defCont.ContactID;
                            item.FullName = defCont.Fullname;
                            item.Email = defCont.WorkEmail;
                            item.Phone = defCont.WorkPhone;
                            Contacts.Add(item);
                        }
                        PageData.Activity.ContactCref = customer.DefaultCustomerContactsID;

                    }
                    else
                    {
                        PageData.Activity.ContactCref = null;
                    }
                }
                //Contact Select

                //Building Select
                if (customer != null)
                {
                    // The default building is looked up only when the customer's address
                    // collection is non-null. Buildings is then emptied and holds at most the
                    // default building. A null default leaves Buildings empty and OtherAddressId
                    // unchanged.
                    if (customer.Customers_AddressesCustomer != null)
                    {
                        await httpService.setToken();
                        var defBuild = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getDefaultAddressById?customerID=" + customer.CustomerID.ToString(), new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        });
                        Buildings.Clear();
                        if (defBuild != null)
                        {
                            var item = new MiniBuilding();
                            item.AddressID = defBuild.AddressID;
                            item.Address1 = defBuild.Address1;
                            item.Address2 = defBuild.Address2;
                            item.City = defBuild.City;
                            item.State = defBuild.State;
                            item.PostalName = defBuild.PostalName;
                            item.ZipCode = defBuild.ZipCode;
                            item.Phone = defBuild.Phone;
                            Buildings.Add(item);
                        }

                        if (defBuild != null)
                        {
                            PageData.OtherAddressId = defBuild.AddressID;
                            // When a default building exists, its id becomes OtherAddressId and
                            // onRowPropertyChangeNoToast is called with it.
                            onRowPropertyChangeNoToast(defBuild.AddressID);
                        }
                    }
                    //Building Select
                }
                // Runs with the default contact id even when that id is null.
                customerContactChanged(customer.DefaultCustomerContactsID);

                PageData.Activity.JobCustomer = customer;
                PageData.Customers_Contracts2 = customer.DefaultContract;

                // The PUT sends the whole PageData together with the default contract and the
                // current JobSite, with profiled left null. The reply is read with the same
                // options used for the customer request.
                updatechargeRateCustSite args33 = new updatechargeRateCustSite
                {
                    act = PageData,
                    contract = PageData.Customers_Contracts2,
                    cust = PageData.Activity.JobSite,
                    profiled = null
                };
                await httpService.setToken();
                var result = await _httpClient.PutAsJsonAsync<updatechargeRateCustSite>("/updateChargeRatesforCustSite", args33, new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
                var postRet = await result.Content.ReadFromJsonAsync<updatechargeRateCustSiteRet>(options);
                // Billing coordinates come from the customer only when no client navigation record
                // is set. Otherwise the existing Latitude and Longitude are kept.
                if (PageData.Activity.ClientCrefNavigation == null)
                {
                    PageData.Latitude = customer.BillingLatitude;
                    PageData.Longitude = customer.BillingLongitude;
                }
                PageData.updateAddress = false;
                //DO BILLING LOGIC
                if (customer.DefaultCustomerContacts == null)
                {
                    // Without a DefaultCustomerContacts object, the customer's own billing fields
                    // feed SetActivityBilling. When that object exists, its postal name, city,
                    // state, zip, country and four address lines are used instead.
                    SetActivityBilling(PageData, customer.BillingPostalName, customer.BillingCity,
                        customer.BillingState, customer.BillingZipCode, customer.BillingCountry,
                        customer.BillingAddress1, customer.BillingAddress2, customer.BillingAddress3,
                        customer.BillingAddress4);
                }
                else
                {
                    var thisContact = customer.DefaultCustomerContacts;
                    SetActivityBilling(PageData, thisContact.PostalName, thisContact.City,
                        thisContact.State, thisContact.ZipCode, thisContact.Country,
                        thisContact.Address1, thisContact.Address2, thisContact.Address3,
                        thisContact.Address4);
                }

                await httpService.setToken();
                var company = await _httpClient.GetFromJsonAsync<Companies>
           ("/GetAllCompany", new JsonSerializerOptions()
           {
               PropertyNameCaseInsensitive = false,
               ReferenceHandler = ReferenceHandler.Preserve,
               MaxDepth = 128,
           });
                // SetSalesPerson runs only when EnableSalesPerson is true and SalesPersonFrom is
                // 0. A null in either setting, or any other SalesPersonFrom value, skips it.
                if (company.EnableSalesPerson != null)
                {
                    if (company.EnableSalesPerson.Value)
                    {
                        if (company.SalesPersonFrom != null)
                        {

                            if (company.SalesPersonFrom == 0)
                            {
                                await SetSalesPerson(PageData);
                            }
                        }
                    }
                }
                // OtherAddress is cleared after the default building step has run, and then
                // checkCustomersChange gets the new customer id.
                PageData.OtherAddress = null;
                await checkCustomersChange(customer.CustomerID);
                await httpService.setToken();
                var allowSearchAllCustomerSites = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
                // For customer id 0 with search-all turned off, the site autocomplete stops
                // auto-populating and switches to CUSTOMERSITE search. Its RelatedObject, and the
                // contact selector's when present, is scoped to CustomerCref, which at this point
                // holds 0.
                if (customer.CustomerID == 0 && !allowSearchAllCustomerSites)
                {
                    autositeSelection.AutoPopulateSearch = false;

                    if (PageData.Activity.CustomerCref != null)
                    {
                        autositeSelection.RelatedObject = PageData.Activity.CustomerCref;
                        if (custContact != null)
                        {
                            custContact.RelatedObject = PageData.Activity.CustomerCref;
                        }
                    }
                    else
                    {
                        autositeSelection.RelatedObject = null;
                        if (custContact != null)
                        {
                            custContact.RelatedObject = null;
                        }
                        PageData.Activity.ContactCref = null;
                        parentID = null;
                    }
                    searchTypSite = searchType.CUSTOMERSITE;
                    autositeSelection.setSearchT(searchTypSite);
                }
                // Customer id 0 always ends with no contact and no selected building, replacing
                // the default contact and building set above.
                if (customer.CustomerID == 0)
                {
                    PageData.Activity.ContactCref = null;
                    PageData.OtherAddressId = null;
                }
            }


            // These steps run whether or not a customer was found. Contact is cleared whenever
            // PageData.ContactID is null.
            await checkBuildingVis();
            PageData.UpdateCustSiteMailPhone();
            if (PageData.ContactID == null)
            {
                PageData.Contact = null;
            }
            await ShowToast();
            StateHasChanged();
        }
        /// <summary>
        /// Adds a newly created contact to the Contacts list and selects it as the job's contact,
        /// both by id and by navigation record. A null contact only causes a re-render. The refresh
        /// argument is not read here.
        /// </summary>
        public async void contCustCreated(bool refresh, Customers_Contacts contact)
        {
            if (contact != null)
            {
                var mcontact = new MiniContact();
                mcontact.CustomerContactID = contact.ContactID;
                mcontact.FullName = contact.Fullname;
                mcontact.Email = contact.WorkEmail;
                mcontact.Phone = contact.WorkPhone;
                Contacts.Add(mcontact);
            }
            if (contact != null)
            {
                PageData.Activity.ContactCref = contact.ContactID;
                PageData.Activity.ContactCrefNavigation = contact;

            }
            StateHasChanged();
        }
        /// <summary>
        /// Stores the text typed into the customer search, replacing any earlier value.
        /// </summary>
        public void getTextValueNames(string args)
        {
            textValue = args;
        }
        /// <summary>
        /// Stores the text typed into the site search in sitetextValue.
        /// </summary>
        public void getSiteTextValueNames(string args)
        {
            sitetextValue = args;
        }
    }
}
