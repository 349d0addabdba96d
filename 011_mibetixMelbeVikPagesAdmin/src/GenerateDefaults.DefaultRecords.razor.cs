/*
 * Creates an account's default setup records on the server through a set of small POST helpers,
 * and runs a fixed subset of them when a new login is set up. Each Create method first awaits
 * httpService.setToken(), then builds the same JsonSerializerOptions, posts a payload to its own
 * route on the injected HttpClient, and parses the response body as a bool, an int or a model.
 * generateLoginData shows the spinner, awaits four of these helpers one after another, hides the
 * spinner and the load dialog, and then navigates to the app root. setupSpinner and DialogObjLoad
 * must hold live component instances before generateLoginData runs.
 */
using BlazorTemplater;
using MatBlazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Blazored.LocalStorage;
using System;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Administration.AdminPages;
using System.Net.Http;
using System.Text.Json;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.Admin
{

    [Microsoft.AspNetCore.Components.Route("/Admin/GenerateDefaults")]
    public partial class GenerateDefaults : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Component Objects
        private DotNetObjectReference<GenerateDefaults> ObjectReference;
        /// <summary>
        /// Edit Form For Page
        /// </summary>
        private EditForm mainForm;

        SfDialog DialogObj;
        SfSwitch<bool> isEditingSw;
        /// <summary>
        /// Edit Form For The Company Details Admin Page
        /// </summary>
        private CompanyDetailsPage companyDetailsPage;
        /// <summary>
        /// Edit Form For The Company Portal Settings Admin Page
        /// </summary>
        private CompanyPortalSettings companyPortalSettings;
        public mibetix.shared.ModelsAuthCore.Companies pageDataEntity;
        SfTab mainTab;
        TabItem DetailsTabRef;
        TabItem PortalSettingsTabRef;
        TabItem SpareFieldsTabRef;
        TabItem DocumentsTabRef;
        TabItem RemidersTabRef;
        TabItem NotesTabRef;
        TabItem HistoryTabRef;
        TabItem CompanySyncTabRef;
        #endregion
        /// <summary>
        /// Every request helper below awaits setToken() on this service before it posts anything.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// All routes are relative, such as "/CreateRegion", so they resolve against this client's
        /// BaseAddress. A client with no BaseAddress makes PostAsJsonAsync throw
        /// InvalidOperationException.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        public bool isLoaded { get; set; } = false;

        public mibetix.shared.ModelsAuthCore.Companies PageData { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Inject]
        public NavigationManager uriHelper { get; set; }

        public bool isCPPurchased { get; set; } = false;
        public bool isConfig { get; set; } = false;

        public controlsConfigTemp ccT { get; set; }

        bool _isEditing { get; set; } = false;

        /// <summary>
        /// This field is not assigned in this class. generateLoginData calls ShowAsync and
        /// HideAsync on it, so it must hold a live instance before that method runs, or the first
        /// await throws NullReferenceException.
        /// </summary>
        SfSpinner setupSpinner { get; set; }

        /// <summary>
        /// This field is only hidden here, after all default records exist. Like setupSpinner, it
        /// must be set before generateLoginData is called.
        /// </summary>
        SfDialog DialogObjLoad { get; set; }

        /// <summary>
        /// Gives the account the records a new login starts from: the "DefaultItems" price list, a
        /// standard price band, a thirty-day payment term and a zero tax code. The spinner dialog
        /// stays up while they are made; then the app opens at its home page.
        /// </summary>
        private async Task generateLoginData()
        {
            // The spinner is shown before the first request so it covers the whole sequence. If
            // any step throws, the spinner and dialog stay visible and no navigation happens.
            await setupSpinner.ShowAsync();
            // The price list id returned here is discarded. Only the fact that the list was
            // created matters to this sequence.
            await CreateDefaultStockPriceList();
            // Creates a band named "Standard" with isStandard true, IncludesTax false, UseMarkup
            // false and a JobMarkup of 0.
            await CreatePriceBands("Standard", true, false, false, 0);
            // The payment term is named "30 Days" and sends 30 as its dueDays value.
            await CreatePaymentTerm("30 Days", 30);
            // Runs with every default: purch null and value 0, along with the default refs and
            // valtext strings.
            await CreateTaxCode();
            await setupSpinner.HideAsync();
            // The load dialog is hidden only after the spinner, once every awaited call has
            // returned.
            await DialogObjLoad.HideAsync();
            // Navigates to the root route, but only after all four records were requested in
            // order.
            uriHelper.NavigateTo("/");
        }

        /// <summary>
        /// Posts the region name as a bare JSON string and returns the server's boolean reply.
        /// </summary>
        public async Task<bool> CreateRegion(string r)
        {
            await httpService.setToken();
            // PropertyNameCaseInsensitive false means property names in the response must match
            // the C# casing exactly. ReferenceHandler.Preserve writes "$id" metadata into object
            // payloads and resolves "$id"/"$ref" in replies, so the server must follow the same
            // convention. MaxDepth 128 doubles the default nesting limit of 64.
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // With a string type argument, the body is just a JSON string literal. For example, r
            // = "North" is sent as "North" with its quotes, and no object wrapper or Preserve
            // metadata is added.
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<string>("/CreateRegion", r, options);
            // The response status is not inspected. The body must be the literal true or false,
            // and any other content makes ReadFromJsonAsync throw JsonException.
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }

        public async Task<bool> CreateOrderStatus(string name)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // Follows the same pattern as CreateRegion: the status name goes out as a bare JSON
            // string, and the reply is read as a bool.
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<string>("/CreateOrderStatus", name, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }
        public async Task<bool> CreateOrderItemTypesMapping(int OrderTypeID,int CatID)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // Wraps the two ids in one object, because the route takes a single JSON body. For
            // example, (3, 7) is sent with OrderTypeID 3 and CatID 7.
            createOrderItemsTypesMappingData ds = new createOrderItemsTypesMappingData() { OrderTypeID = OrderTypeID, CatID = CatID };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.createOrderItemsTypesMappingData>("/CreateOrderItemTypesMapping", ds, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }

        /// <summary>
        /// Returns the Stock record that the server sends back, deserialized with reference
        /// preservation so any "$id"/"$ref" links in it are rebuilt.
        /// </summary>
        public async Task<Stock> CreateDefaultStock(decimal sellingPrice, decimal quan, decimal margin, string name, int uom, string desc, int categoryID, int stockType, decimal? cost2 = null, int? plID = null)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // plID must be supplied despite its null default. The null-forgiving operator only
            // silences the compiler, and plID.Value on null throws InvalidOperationException
            // before any request is sent. cost2, by contrast, is passed through and may stay null.
            createDefaultStockData std = new createDefaultStockData() { cost2 = cost2, plID = plID!.Value, sellingPrice = sellingPrice, quan = quan, margin = margin, name = name, uom = uom, desc = desc, categoryID = categoryID, stockType = stockType };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.createDefaultStockData>("/CreateDefaultStock", std, options);
            return await responseMessage.Content.ReadFromJsonAsync<Stock>(options);
        }

        public async Task<int> CreateDefaultStockPriceList()
        {

            // Names the list "DefaultItems" and marks it as not an inventory list. The payload is
            // built before the token step and is not affected by it.
            stockPriceCreateData std = new stockPriceCreateData() { FName = "", isInventory = false, name = "DefaultItems" };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.stockPriceCreateData>("/CreatePriceList", std, options);
            // The reply is parsed as a single JSON number and returned as an int. A non-numeric
            // body throws JsonException.
            return await responseMessage.Content.ReadFromJsonAsync<int>(options);
        }

        public async Task<bool> CreatePaymentTerm(string name, int dueDays)
        {

            // dueDays goes through unchanged. For example, CreatePaymentTerm("30 Days", 30) sends
            // name "30 Days" and dueDays 30.
            createPaymentTermData std = new createPaymentTermData() { name = name, dueDays = dueDays };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.createPaymentTermData>("/CreatePaymentTerm", std, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }

        public async Task<bool> CreatePaymentType(string name)
        {

            // The payment type carries only a name; the reply is read as a bool.
            createPaymentTypeData std = new createPaymentTypeData() { name = name };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.createPaymentTypeData>("/CreatePaymentType", std, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }
        public async Task<bool> CreatePriceBands(string name, bool isStandard, bool IncludesTax, bool UseMarkup, decimal JobMarkup)
        {

            // All five flags and values are copied into one payload object. generateLoginData's
            // call sends isStandard true and a JobMarkup of 0.
            createPriceBandData std = new createPriceBandData() { name = name, isStandard = isStandard, IncludesTax = IncludesTax, UseMarkup = UseMarkup, JobMarkup = JobMarkup };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.createPriceBandData>("/CreatePriceBands", std, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }

        public async Task<bool> CreateStockCategory(string name)
        {

          
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // Unlike the helpers that use payload types, this one sends the category name as a
            // bare JSON string.
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<string>("/CreateStockCategory", name, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }

        public async Task<bool> CreateSupGroup(string name)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // Works the same way as CreateStockCategory, but posts to the supplier-group route.
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<string>("/CreateSupGroup", name, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }
        /// <summary>
        /// Every parameter is optional, so a call with no arguments sends purch null, value 0 and
        /// the default refs and valtext strings. This is how generateLoginData creates its tax
        /// code.
        /// </summary>
        public async Task<bool> CreateTaxCode(int? purch = null, string? refs = "", int? value = 0, string? valtext = "")
        {

            // The optional values are copied as they are, so a null purch reaches the server as
            // JSON null.
            createTaxCodesDataRet tax = new createTaxCodesDataRet() { purch = purch, refs = refs, valtext = valtext, value = value };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.createTaxCodesDataRet>("/CreateTaxCode", tax, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }

        public async Task<bool> CreateJobStatus(string name)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // The job status name is sent as a bare JSON string, and the reply is read as a bool.
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<string>("/CreateJobStatus", name, options);
            return await responseMessage.Content.ReadFromJsonAsync<bool>(options);
        }

        public async Task<Activities_Items_Types> CreateJobTypeDefaults(string name, string color, string defaultjobtext, string desc)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // All four strings are passed through unchecked; a null argument is serialized as JSON
            // null.
            createJobDefaultsData ds = new createJobDefaultsData() { name = name, color = color, defaultjobtext = defaultjobtext, desc = desc };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsEx.createJobDefaultsData>("/CreateJobTypeDefaults", ds, options);
            // Returns the created Activities_Items_Types object that the server sends back,
            // deserialized with the shared options.
            return await responseMessage.Content.ReadFromJsonAsync<Activities_Items_Types>(options);
        }


        public async Task<RenameField> CreateRenameFields(string? ID, string? FieldName, bool isVisible)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {

                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth=128
            };
            // ID and FieldName may be null and are sent as JSON null. isVisible is always sent as
            // true or false.
            renameGetFieldDatas newRec = new renameGetFieldDatas() { ID = ID, FieldName = FieldName, isVisible = isVisible };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsEx.renameGetFieldDatas>("/CreateRenameFields", newRec, options);
            // Returns the RenameField record from the response body, so the caller sees what the
            // server stored.
            return await responseMessage.Content.ReadFromJsonAsync<RenameField>(options);
        }
    }
}
