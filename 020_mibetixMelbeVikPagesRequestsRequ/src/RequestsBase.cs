/*
 * Base for a Blazor request page that edits one JobRequests object, PageData. Picking a customer
 * loads it and its default contact over HTTP, refreshes Contacts, copies coordinates and an
 * address into PageData, and narrows site search through custContact, searchTypSite and parentID.
 * Picking a contact fills phone, e-mail and name. saveSubmit2 sends PageData back and reports the
 * result through toasts. httpService.setToken() is awaited before every HTTP call, and the toast,
 * spinner and dropdown fields these methods dereference must be assigned before the related method
 * runs.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsCore;
using System.ComponentModel.DataAnnotations;
using Excubo.Generators.Grouping;
using System.Net.Http.Json;
using static System.Net.WebRequestMethods;
using Microsoft.AspNetCore.Components;
using System.Drawing;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using Microsoft.Extensions.Configuration;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages
{
    public class RequestsBase : ComponentBase
    {
        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        #region Page Data

        /// <summary>
        /// The request being edited; every method here reads or writes this one instance, and
        /// saveSubmit2 sends it as is.
        /// </summary>
        public JobRequests PageData { get; set; } = new();

        public ObservableCollection<Orders_Item_Types> _Types { get; set; } = new();
        #endregion

        #region Address
        /// <summary>
        /// Blanks all nine address fields of the given request, re-renders and shows the ToastObjEA
        /// toast; a null request changes nothing and returns false, otherwise the result is true.
        /// </summary>
        public async Task<bool> ClearActivityAddress(JobRequests j)
        {
            if (j == null)
            {
                return false;
            }

            j.PostalName = string.Empty;
            j.City = string.Empty;
            j.State = string.Empty;
            j.ZipCode = string.Empty;
            j.Country = string.Empty;
            j.Address1 = string.Empty;
            j.Address2 = string.Empty;
            j.Address3 = string.Empty;
            j.Address4 = string.Empty;


            StateHasChanged();
            await ShowToast();
            return true;
        }
        #endregion

        #region Toasts Functions

        /// <summary>
        /// ShowToast and ClearActivityAddress use ToastObjEA, and saveSubmit2 uses ToastObjE for a
        /// false result and ToastObj for a true one; none of them checks for null before showing.
        /// </summary>
        public SfToast? ToastObjEA;
        public SfToast? ToastObjE;
        public SfToast? ToastObjEm;
        public SfToast? ToastObjEmA;
        public SfToast? ToastObj;
        public async Task ShowToast()
        {
            await ToastObjEA.ShowAsync();
        }
        #endregion

        #region Customers/suppliers
        public CustSupDropDownListField customerSelection;
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public SfSpinner SpinnerObj;
        public SfSpinner SpinnerObj22;


        /// <summary>
        /// Set together with selectedCustomersCont by customerContactChanged from the loaded
        /// contact; selectedCustomersCont goes back to null when the contact can't be loaded.
        /// </summary>
        public int? selectedCustomerID;

        public Customers_Contacts selectedCustomersCont;

        /// <summary>
        /// Handles a customer pick by id: fetches the customer, and when found records parentID,
        /// loads its default contact, and copies coordinates and address into PageData, then
        /// adjusts site search and re-renders. Being async void, callers can't await it or see its
        /// exceptions.
        /// </summary>
        public async void onRowCustomersChange(int args)
        {
            await httpService.setToken();
            // Property names must match case exactly, and Preserve reads the $id/$ref metadata for
            // shared or cyclic objects; the same options recur on every call in this class.
            var customer = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Increase the maximum depth

            });



            // If no customer comes back, PageData keeps its previous customer, address and
            // contacts, and only the site search steps below still run.
            if (customer != null)
            {
                parentID = args;
                if (customer != null && customer.DefaultCustomerContactsID != null)
                {
                    await httpService.setToken();
                    var defContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customer.DefaultCustomerContactsID.Value, new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128 // Increase the maximum depth

                    });

                    // Contacts is cleared only when the customer names a default contact, and then
                    // holds that one contact, or nothing if the fetch returns null; with no
                    // default id the previous list stays.
                    Contacts.Clear();
                    if (defContact != null)
                    {
                        var miniContact = new MiniContact();
                        miniContact.CustomerContactID = defContact.ContactID;
                        miniContact.FullName = defContact.Fullname;
                        miniContact.Email = defContact.WorkEmail;
                        miniContact.Phone = defContact.WorkPhone;
                        Contacts.Add(miniContact);
                    }

                }

                // This call is not awaited, so its phone and e-mail updates can land after the
                // billing address below is set and after StateHasChanged; it renders them itself.
                customerContactChanged(customer.DefaultCustomerContactsID);
                PageData.Customer = customer;
                PageData.Latitude = (float?)customer.BillingLatitude;
                PageData.Longitude = (float?)customer.BillingLongitude;


                // The address comes from the default contact's record when the customer has one
                // loaded, otherwise from the customer's billing fields; the coordinates above
                // always come from billing.
                if (customer.DefaultCustomerContacts == null)
                { SetActivityBilling(PageData, customer.BillingPostalName, customer.BillingCity, customer.BillingState, customer.BillingZipCode, customer.BillingCountry, customer.BillingAddress1, customer.BillingAddress2, customer.BillingAddress3, customer.BillingAddress4); }
                else
                {
                    var default_add = customer.DefaultCustomerContacts;
                    SetActivityBilling(PageData, default_add.PostalName, default_add.City, default_add.State, default_add.ZipCode, default_add.Country, default_add.Address1, default_add.Address2, default_add.Address3, default_add.Address4);

                }
            }

            // Restricts site search to this customer when args is positive; args 0 is handled just
            // below.
            await checkCustomersChange(args);

            await httpService.setToken();
            var allowSearchAllCustomersSites = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Increase the maximum depth

            });
            // The nested if-else runs only when args is 0 and searching all sites is off: the
            // contact dropdown is then tied to PageData.Customer, which may still hold an earlier
            // customer because a failed fetch leaves it unchanged, or it is cleared together with
            // parentID.
            if (args == 0 && allowSearchAllCustomersSites == false)
                if (PageData.Customer != null)
                {
                    custContact.RelatedObject = PageData.Customer;
                }
                else
                {
                    custContact.RelatedObject = null;
                    parentID = null;
                };

            PageData.UpdateCustSiteMailPhone();
            StateHasChanged();
        }

        /// <summary>
        /// Reads the server flag on each call; for a positive id with the flag off, ties
        /// custContact to that id and switches site search to byParentId, so args 42 gives
        /// RelatedObject 42. Any other input changes nothing. The result is always true.
        /// </summary>
        public async Task<bool> checkCustomersChange(int args)
        {
            await httpService.setToken();
            var allowSearchAllCustomersSites = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Increase the maximum depth

            });
            if (args > 0 && allowSearchAllCustomersSites == false)
            {
                custContact.RelatedObject = args;

                searchTypSite = searchType.byParentId;
            }

            return true;
        }

        /// <summary>
        /// Copies the given address parts into the request; omitted parts become empty strings, but
        /// an explicit null argument is stored as null. A null job is ignored.
        /// </summary>
        public void SetActivityBilling(JobRequests job, string postalName = "", string city = "", string state = "", string zipCode = "", string country = "", string address1 = "", string address2 = "", string address3 = "", string address4 = "")
        {

            if (job == null)
            {
                return;
            }

            job.PostalName = postalName;
            job.City = city;
            job.State = state;
            job.ZipCode = zipCode;
            job.Country = country;
            job.Address1 = address1;
            job.Address2 = address2;
            job.Address3 = address3;
            job.Address4 = address4;






        }
        public int BuildingsCount = 0;

        public bool jobTTaxSet { get; set; }
        #endregion

        #region Contacts
        /// <summary>
        /// checkCustomersChange and onRowCustomersChange set custContact.RelatedObject without a
        /// null check, so custContact must be assigned before either runs.
        /// </summary>
        public ContactDropDownListField custContact;
        public ContactDropDownListField siteContact;
        /// <summary>
        /// Options for the contact dropdown, rebuilt by onRowCustomersChange when the customer has
        /// a default contact.
        /// </summary>
        public List<MiniContact> Contacts { get; set; } = new List<MiniContact>();
        public Customers_Contacts selectedContact { get; set; } = new Customers_Contacts();
        public Customers_Addresses selectedAddress { get; set; } = new Customers_Addresses();
        public Customers_Contacts selectedSiteCont;
        /// <summary>
        /// Loads the chosen contact and copies its name, default phone and e-mail into the request,
        /// then renders the page again. A null id does nothing.
        /// </summary>
        public async void customerContactChanged(int? args)
        {
            if (args != null)
            {
                await httpService.setToken();

                var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + args.Value, new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128 // Increase the maximum depth

                });

                await httpService.setToken();
                var allcomp = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128 // Increase the maximum depth

                });

                var _job = PageData;
                if (_job != null)
                {
                    if (selectedItem != null)
                    {
                        var c = selectedItem;
                        if (c != null)
                        {
                            _job.GoToCustContactVisibility = true;
                            selectedCustomerID = c.CustomerID;
                            selectedCustomersCont = c;
                            // Picks the phone named by DefaultPhone; a null or unrecognised value
                            // falls back to WorkPhone.
                            if (c.DefaultPhone != null)

                                switch (c.DefaultPhone.Value)
                                {
                                    case (int)Global.Phones.Work:
                                        _job.ContactTel = c.WorkPhone;
                                        break;
                                    case (int)Global.Phones.Home:
                                        _job.ContactTel = c.HomePhone;
                                        break;
                                    case (int)Global.Phones.Mobile:
                                        _job.ContactTel = c.MobilePhone;
                                        break;
                                    case (int)Global.Phones.HomeMobile:
                                        _job.ContactTel = c.HomeMobilePhone;
                                        break;
                                    default:
                                        _job.ContactTel = c.WorkPhone;
                                        break;
                                }
                            else
                                _job.ContactTel = c.WorkPhone;
                            // The chosen e-mail is appended with a trailing ';' rather than
                            // replacing EmailTo, so each call adds another address: EmailTo "A;"
                            // with work e-mail B gives "A;B;", and a null EmailTo gives "B;".
                            if (c.DefaultEmail != null)
                                switch (c.DefaultEmail.Value)
                                {
                                    case (int)Global.Email.Work:
                                        _job.EmailTo = _job.EmailTo + c.WorkEmail + ";";
                                        break;
                                    case (int)Global.Email.Personal:
                                        _job.EmailTo = _job.EmailTo + c.PersonalEmail + ";";
                                        break;
                                    default:
                                        _job.EmailTo = _job.EmailTo + c.WorkEmail + ";";
                                        break;
                                }
                            else
                                _job.EmailTo = _job.EmailTo + c.WorkEmail + ";";

                            _job.ContactName = c.Fullname;

                        }
                        else
                        {
                            _job.GoToCustContactVisibility = false;
                        }
                    }
                    else
                    {
                        // When the contact can't be loaded, coordinates revert to the customer's
                        // billing location, or to null with no customer, and the phone and e-mail
                        // fields are cleared.
                        if (_job.Customer != null)
                        {
                            _job.Latitude = (float?)_job.Customer.BillingLatitude;
                            _job.Longitude = (float?)_job.Customer.BillingLongitude;
                        }
                        else
                        {
                            _job.Latitude = null;
                            _job.Longitude = null;
                        }

                        _job.GoToCustContactVisibility = false;
                        selectedCustomersCont = null;
                        _job.ContactTel = null;
                        _job.EmailTo = null;

                    }

                }
                StateHasChanged();
            }
        }
        #endregion

        #region Order Type
        public string bigtest = "";

        #endregion

        public string typeCVal = "";

        public string typeCol = "white";
        /// <summary>
        /// Re-applies the site search rule for the current customer. PageData.CustomerID must have
        /// a value whenever PageData.Customer is set; with no customer the call passes 0, which
        /// leaves the rule unchanged.
        /// </summary>
        public async void createdCustomer(string fieldN)
        {


            if (PageData != null && PageData.Customer != null)
            {
                await checkCustomersChange(PageData.CustomerID.Value);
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

        public SfSpinner SpinnerObj2;
        /// <summary>
        /// Shows the spinner if present, PUTs PageData to /UpdateRequest and reads a bool from the
        /// response body to pick the toast. It returns true either way, so the outcome shows only
        /// through the toasts.
        /// </summary>
        public async Task<bool> saveSubmit2()
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            await httpService.setToken();
            var updatestatusresponse = await _httpClient.PutAsJsonAsync("/UpdateRequest", PageData, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Increase the maximum depth

            });

            if ((await updatestatusresponse.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Increase the maximum depth

            })) == false)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {

                await ToastObj.ShowAsync();
            }

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }

            return true;
        }
        #region dropdown events

        /// <summary>
        /// Returns false for a null type. Otherwise typeCVal takes the type's name when it is
        /// non-empty, keeping its previous value if not, and the result is true.
        /// </summary>
        public async Task<bool> InitTypeCircle(Activities_Items_Types jobType)
        {
            if (jobType == null)
            {
                return false;
            }
            string[] colorpart = jobType.iconColor.Split(',');
            if (colorpart.Length == 4)
            {
                // Each of the four parts must be an integer from 0 to 255, or Convert.ToByte
                // throws and the method stops here.
                var c = Color.FromArgb(Convert.ToByte(colorpart[0]), Convert.ToByte(colorpart[1]), Convert.ToByte(colorpart[2]), Convert.ToByte(colorpart[3]));
            }

            if (!string.IsNullOrEmpty(jobType.Name))
            {
                typeCVal = jobType.Name;
            }
            // Rebuilding DarkGray from its ARGB value gives a color without a known name, so
            // ToHtml returns the hex form #A9A9A9 instead of a color name.
            typeCol = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(Color.DarkGray.ToArgb()));
            return true;
        }

        #endregion

        #region Search Types

        public searchType? searchTypOEM = searchType.orderable;
        public searchType? searchTypCust = searchType.useOrderable;
        /// <summary>
        /// Starts null and becomes byParentId once checkCustomersChange restricts site search to a
        /// customer.
        /// </summary>
        public searchType? searchTypSite = null;

        #endregion
        /// <summary>
        /// Id of the loaded customer, set by onRowCustomersChange and cleared there when args is 0,
        /// searching all sites is off and no customer is loaded.
        /// </summary>
        public int? parentID { get; set; }
    }
}
