using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using MiniEntities = mibetix.shared.ModelsEx.MiniEntities;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    /// <summary>
    /// Base for the estimate create and details pages: holds the edited estimate in PageData and the
    /// customer, contact and type lists its pickers show, and the handlers both pages run when the
    /// customer, contact or estimate type changes. Every request calls httpService.setToken first.
    /// </summary>
    public class EstimatesBase : ComponentBase
    {
        [Inject]
        protected HttpService httpService { get; set; }
        [Inject]
        protected HttpClient _httpClient { get; set; }

        private static JsonSerializerOptions JsonOptions => new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

        public Orders PageData { get; set; } = new Orders();

        /// <summary>
        /// The estimate types the type picker lists.
        /// </summary>
        public ObservableCollection<Orders_Item_Types> _Types { get; set; } = new ObservableCollection<Orders_Item_Types>();

        public CustSupDropDownListField customerSelection;
        public ContactDropDownListField custContact;
        public SfToast ToastObjEA;
        public SfToast ToastObjE;
        public SfToast ToastObj;
        public SfSpinner SpinnerObj2;

        public List<MiniContact> Contacts { get; set; } = new List<MiniContact>();
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniProject> ProjectsL { get; set; } = new List<MiniProject>();

        /// <summary>
        /// The chosen customer's ID; null when no customer is chosen.
        /// </summary>
        public int? parentID { get; set; }
        public MiniEntities.searchType? searchTypCust = MiniEntities.searchType.none;

        public Customers_Contacts selectedContact { get; set; } = new Customers_Contacts();

        /// <summary>
        /// True when the chosen estimate type carries its own tax code.
        /// </summary>
        public bool jobTTaxSet { get; set; } = false;

        public string typeCVal = "";
        /// <summary>
        /// White until an estimate type sets the type circle.
        /// </summary>
        public string typeCol = "white";

        /// <summary>
        /// Throws if ToastObjEA is not bound yet; the markup binds it.
        /// </summary>
        public async Task ShowToast()
        {
            await ToastObjEA.ShowAsync();
        }

        /// <summary>
        /// Writes the given billing address into the estimate's FullBillingAddress, one line a
        /// non-empty part. A null estimate is left alone.
        /// </summary>
        public void SetActivityBilling(Orders order, string postalName = "", string city = "", string state = "", string zipCode = "", string country = "", string address1 = "", string address2 = "", string address3 = "", string address4 = "")
        {
            if (order == null)
            {
                return;
            }
            var parts = new[] { postalName, address1, address2, address3, address4, city, state, zipCode, country };
            order.FullBillingAddress = string.Join(Environment.NewLine, parts.Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        /// <summary>
        /// With sales persons enabled and taken from the customer (SalesPersonFrom 0), the estimate
        /// takes its customer's sales person. Always returns true.
        /// </summary>
        public async Task<bool> SetSalesPerson(Orders order)
        {
            await httpService.setToken();
            var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", JsonOptions);

            if (company != null && company.EnableSalesPerson == true && company.SalesPersonFrom != null)
            {
                if ((((int?)company.SalesPersonFrom) ?? 0) == 0 && order.Customer != null)
                {
                    order.SalesPersonUserID = order.Customer.UserID;
                    order.SalesPersonUserName = order.Customer.UserName;
                }
            }
            return true;
        }

        /// <summary>
        /// Scopes the contact picker to the chosen customer (args), or clears its scope when no
        /// customer is chosen (0).
        /// </summary>
        public async Task<bool> checkCustomersChange(int args)
        {
            if (custContact != null)
            {
                custContact.RelatedObject = args > 0 ? args : (PageData.CustomerID > 0 ? PageData.CustomerID : null);
            }
            searchTypCust = MiniEntities.searchType.all;
            return true;
        }

        /// <summary>
        /// Makes the contact with ID args the estimate's contact. A contact that no longer exists
        /// clears it.
        /// </summary>
        public async void customerContactChanged(int? args)
        {
            if (args == null || PageData == null)
            {
                return;
            }
            await httpService.setToken();
            var item = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + args.Value.ToString(), JsonOptions);
            if (item != null)
            {
                selectedContact = item;
                PageData.Contact = item;
                PageData.ContactID = item.ContactID;
            }
            else
            {
                selectedContact = null;
                PageData.Contact = null;
                PageData.ContactID = null;
            }
            StateHasChanged();
        }

        /// <summary>
        /// Runs after a customer or contact is created from a picker: re-scopes the pickers to the
        /// estimate's customer.
        /// </summary>
        public async void createdCustomer(string fieldN)
        {
            await checkCustomersChange(PageData?.CustomerID ?? 0);
        }

        /// <summary>
        /// Runs when the estimate type is chosen on create: copies the type's default text into the
        /// estimate name when the company copies type details, sets the type circle and notes
        /// whether the type brings its own tax code.
        /// </summary>
        public async void jobTypeChangedCreate(int? args)
        {
            if (args == null)
            {
                return;
            }
            await httpService.setToken();
            var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", JsonOptions);
            await httpService.setToken();
            var jobType = await _httpClient.GetFromJsonAsync<Activities_Items_Types>("/GetActivityItemTypeByIdOrd?id=" + args.Value.ToString(), JsonOptions);

            if (company != null && company.Job_CopyJobTypeDetails == true && jobType != null)
            {
                if (!string.IsNullOrEmpty(jobType.DefaultJobText))
                {
                    if (PageData.OrderName == "Enter details here" || string.IsNullOrEmpty(PageData.OrderName))
                    {
                        PageData.OrderName = jobType.DefaultJobText;
                    }
                    else if (!PageData.OrderName.Contains(jobType.DefaultJobText))
                    {
                        PageData.OrderName = PageData.OrderName + ". " + jobType.DefaultJobText;
                    }
                }
                await InitTypeCircle(jobType);
            }

            jobTTaxSet = jobType != null && jobType.TaxCodeId != null;
            StateHasChanged();
        }

        /// <summary>
        /// Sets the type label and circle for the estimate type. Returns false for no type.
        /// </summary>
        public async Task<bool> InitTypeCircle(Activities_Items_Types jobType)
        {
            if (jobType == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(jobType.Name))
            {
                typeCVal = jobType.Name;
            }
            var coll = (jobType.iconColor ?? "").Split(',');
            if (coll.Length == 4)
            {
                typeCol = ColorTranslator.ToHtml(Color.FromArgb(Convert.ToByte(coll[0]), Convert.ToByte(coll[1]), Convert.ToByte(coll[2]), Convert.ToByte(coll[3])));
            }
            return true;
        }
    }
}
