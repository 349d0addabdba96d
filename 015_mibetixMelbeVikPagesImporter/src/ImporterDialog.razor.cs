/*
 * Previews imported records of one of four kinds (contacts, customers, assets or stock) in a paged
 * dialog, then saves them in bulk through HTTP endpoints. A caller passes a list to openDialog,
 * which keeps it in pageData, fills the grid collection for that kind with one page of maxResults
 * rows, and shows the dialog. The paging methods move currentPage and rebuild that page, and
 * OnOKClick posts the rows of the shown page, first resolving references by their external IDs.
 * For stock, it also creates any price list, categories and units it needs, then uploads each
 * created item's image, data sheet and instructions documents with thumbnails. Every outcome is
 * reported through the dialogClosed callback as one message string.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using System.Net;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsCore;
using ColumnType = Syncfusion.Blazor.Grids.ColumnType;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace mibetix.MelbeVik.Pages.Importer
{
    [Route("/Imports/ImporterDialog")]
    public partial class ImporterDialog<TItem>: IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and disposed by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<ImporterDialog<TItem>> ObjectReference;

        /// <summary>
        /// Holds only the contact rows of the page being shown, rebuilt by getContactsData on each
        /// page change; OnOKClick posts exactly these rows.
        /// </summary>
        public ObservableCollection<Customers_Contacts> GridData { get; set; }
        /// <summary>
        /// Holds only the customer rows of the page being shown; getCustomersData builds it and
        /// OnOKClick posts it for every supported scs value.
        /// </summary>
        public ObservableCollection<Customers> GridDataC { get; set; }
        /// <summary>
        /// Holds only the asset rows of the page being shown; OnOKClick resolves their owner and
        /// client references before posting.
        /// </summary>
        public ObservableCollection<Assets> GridDataA { get; set; }
        /// <summary>
        /// Holds only the stock rows of the page being shown; OnOKClick adds default price,
        /// warehouse and category data to them before posting.
        /// </summary>
        public ObservableCollection<Stock> GridDataS { get; set; }

        /// <summary>
        /// Set to true only at the end of the first-render setup, after permissions and the toolbar
        /// are ready.
        /// </summary>
        public bool CanRender { get; set; }

        /// <summary>
        /// Progress value: progUpdates sets it from a decimal, and the bulk customer and stock
        /// saves reset it to 1 before posting.
        /// </summary>
        private double pointerValue = 1;

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }
        [Parameter]
        public Action<string> dialogClosed { get; set; }

        /// <summary>
        /// Optional loading dialog; every use checks it for null before closing it.
        /// </summary>
        DataLoadingDialog LoadingDialogs;
        
        [Parameter]
        public string selectedVals { get; set; } 
        
        /// <summary>
        /// Holds the full list given to openDialog; its runtime type selects the entity kind in the
        /// paging methods and in OnOKClick.
        /// </summary>
        public object pageData { get; set; }

        SfDialog DialogObj;

        SfSpinner SpinnerObj;

        private SfGrid<mibetix.shared.ModelsCore.Customers_Contacts> ccDataGrid;

        private SfGrid<mibetix.shared.ModelsCore.Customers> ccDataGridC;

        private SfGrid<mibetix.shared.ModelsCore.Assets> ccDataGridA;

        private SfGrid<mibetix.shared.ModelsCore.Stock> ccDataGridS;

        /// <summary>
        /// Page size: each page holds at most this many rows, and the page count is the row count
        /// divided by it, rounded up.
        /// </summary>
        private int maxResults = 20;

        [Inject]
        public mibetix.shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// Primary dialog button; its handler is OnOKClick.
        /// </summary>
        public DialogButton OkBtn = new DialogButton { Content = "Save", IsPrimary = true };

        public DialogButton CancelBtn = new DialogButton { Content = "Cancel" };

        /// <summary>
        /// Horizontal dialog position, initially centred; OnChangeHandler overwrites it.
        /// </summary>
        public string Xvalue = "center";
        
        /// <summary>
        /// Vertical dialog position, initially centred; OnChangeHandler overwrites it.
        /// </summary>
        public string Yvalue = "center";

        private int ddParentID { get; set; }

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Passed to the price list creation request when a stock import makes a new price list.
        /// </summary>
        public bool? isInventory { get; set; } = false;

        /// <summary>
        /// Only when this is true does OnOKClick process stock rows at all; for any other value the
        /// stock branch posts nothing.
        /// </summary>
        public bool? isPriceList { get; set; } = false;

        /// <summary>
        /// Selects how imported customers are flagged: 0 sets IsCustomer only, 1 sets IsCustomer
        /// and IsSite, 2 sets neither; other values post nothing.
        /// </summary>
        public int scs { get; set; }

        /// <summary>
        /// Existing price list ID. When null, a stock import creates a new list and posts the stock
        /// as new items; when set, it reuses this list and posts the stock as updates.
        /// </summary>
        public int? plid { get; set; }

        /// <summary>
        /// Name sent with the request that creates a new price list.
        /// </summary>
        public string pName { get; set; }
        
        /// <summary>
        /// Second name field sent with the price list creation request.
        /// </summary>
        public string pFName { get; set; }

        /// <summary>
        /// Builds new options on every call and uses them for every JSON request and response in
        /// this file, so both sides must agree on the settings.
        /// </summary>
        private static JsonSerializerOptions jsonOptions()
        {
            var options = new JsonSerializerOptions();
            // Property names must match in exact case when reading responses.
            options.PropertyNameCaseInsensitive = false;
            // Preserve writes and expects $id/$ref metadata, so shared or cyclic object references
            // survive a round trip instead of being duplicated or failing.
            options.ReferenceHandler = ReferenceHandler.Preserve;
            // Allows object graphs up to 128 levels deep before serialization throws.
            options.MaxDepth = 128;
            return options;
        }

        /// <summary>
        /// Renumbers every contact, then cuts out the page selected by currentPage and rebuilds the
        /// page list. The numbering mutates the same objects held by pageData, so it is repeated on
        /// every page change with the same results.
        /// </summary>
        public async Task<bool> getContactsData(List<Customers_Contacts> args)
        {
            // Marks a page rebuild in progress; it is cleared at the end of the method.
            butdis = true;
            // A fresh list is built each time so page numbers from an earlier, larger list do not
            // remain.
            pages = new List<int>();
            args.GetType();
            var list = args;
            // IDs run from 0 to count-1 in list order across the whole import, not per page.
            var counter = 0;
            foreach (var p in list)
            {
                p.ContactID = counter;
                counter++;
            }
            // Example: 45 contacts with maxResults 20 give a page count of 3.
            var count = list.Count();
            // Page n skips 20*(n-1) rows: page 2 of 45 shows rows 21 to 40, and page 3 shows rows
            // 41 to 45.
            var results = list.Skip(maxResults * (currentPage - 1)).Take(maxResults);
            // The decimal cast keeps the fraction, so 45/20 gives 2.25 rather than the integer
            // result 2.
            decimal division = (decimal)count / maxResults;
            // ToPositiveInfinity rounds up to whole pages, so 2.25 becomes 3 and an exact 2.00
            // stays 2; an empty list gives 0 pages and no page buttons.
            noPages = decimal.Round(division, 0, System.MidpointRounding.ToPositiveInfinity);
            // Fills pages with 1..noPages, so 3 pages give [1, 2, 3].
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }
            // Replaces the collection rather than clearing it, so the grid binding sees a new
            // instance with only the current page's rows.
            GridData = new ObservableCollection<Customers_Contacts>(results);
            butdis = false;
            return true;
        }

        decimal totalCount = 0;

        decimal noPages = 0;

        /// <summary>
        /// Applies the same renumber, slice and page-count steps as getContactsData to customers,
        /// writing CustomerID values 0..count-1 and filling GridDataC.
        /// </summary>
        public async Task<bool> getCustomersData(List<Customers> args)
        {
            butdis = true;
            pages = new List<int>();
            var list = args;

            var counter = 0;
            // CustomerID follows list order across the whole import, so a customer keeps the same
            // number on every page.
            foreach (var p in list)
            {
                p.CustomerID = counter;
                counter++;
            }


            // Example: 20 customers give exactly 1 page, and 21 customers give 2.
            var count = list.Count();
            var results = list.Skip(maxResults * (currentPage - 1)).Take(maxResults);
            decimal division = (decimal)count / maxResults;
            noPages = decimal.Round(division, 0, System.MidpointRounding.ToPositiveInfinity);
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            // Only this page's rows reach the grid; the rest stay in pageData.
            GridDataC = new ObservableCollection<Customers>(results);
            butdis = false;
            return true;
        }

        /// <summary>
        /// Pages assets like the other loaders, except that each asset receives an ID instead of a
        /// running number.
        /// </summary>
        public async Task<bool> getAssetsData(List<Assets> args)
        {
            butdis = true;
            pages = new List<int>();
            var list = args;

            // One Guid is generated before the loop, so every asset in the list receives the same
            // AssetID value.
            var id = Guid.NewGuid();
            foreach (var p in list)
            {
                p.AssetID = id;
            }


            var count = list.Count();
            var results = list.Skip(maxResults * (currentPage - 1)).Take(maxResults);
            decimal division = (decimal)count / maxResults;
            noPages = decimal.Round(division, 0, System.MidpointRounding.ToPositiveInfinity);
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            // The page count uses the same round-up rule, so 41 assets give 3 pages.
            GridDataA = new ObservableCollection<Assets>(results);
            butdis = false;
            return true;
        }

        /// <summary>
        /// Pages stock like the other loaders, writing StockID values 0..count-1 in list order
        /// before slicing out the current page.
        /// </summary>
        public async Task<bool> getStockData(List<Stock> args)
        {
            butdis = true;
            pages = new List<int>();
            var list = args;

            var counter = 0;
            foreach (var p in list)
            {
                p.StockID = counter;
                counter++;
            }


            var count = list.Count();
            var results = list.Skip(maxResults * (currentPage - 1)).Take(maxResults);
            decimal division = (decimal)count / maxResults;
            noPages = decimal.Round(division, 0, System.MidpointRounding.ToPositiveInfinity);
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            // Only the rows of this page later get price, warehouse and category data in
            // OnOKClick.
            GridDataS = new ObservableCollection<Stock>(results);
            butdis = false;
            return true;
        }


        /// <summary>
        /// Entry point for callers. It stores the import options, keeps the list, builds the first
        /// page for whichever of the four list types args is, and then shows the dialog.
        /// currentPage is not reset here, so a reused instance starts on whatever page it last
        /// showed.
        /// </summary>
        public async void openDialog(TItem args, int? _scs, int? _plid = null,bool? _isPriceList = null, string _pName = null, string _pFName = null, bool _isInventory = false)
        {
            // These values are read later by OnOKClick, so they must be set before the dialog can
            // be confirmed.
            isPriceList = _isPriceList;
            isInventory = _isInventory;
            isInventory = _isInventory;
            plid = _plid;
            pName = _pName;
            pFName = _pFName;


            // pageData keeps the complete list; every later page change slices it again.
            pageData = args;
            // GetType throws if args is null, so a list must be passed.
            var tt = args.GetType();
            // A null _scs leaves the previous scs value, which starts at 0.
            if (_scs != null)
            {
                scs=_scs.Value;
            }

            // Exact type comparisons: only List<T> of these four model types match, and a subclass
            // or another collection type builds no page.
            if (tt == typeof(List<Customers_Contacts>))
            {
                await getContactsData(pageData as List<Customers_Contacts>);
            }

            if (tt == typeof(List<Customers>))
            {
                await getCustomersData(pageData as List<Customers>);
            }
            if (tt == typeof(List<Assets>))
            {
                await getAssetsData(pageData as List<Assets>);
            }
            if (tt == typeof(List<Stock>))
            {
                await getStockData(pageData as List<Stock>);
            }

            // Renders the freshly built page before the dialog opens.
            StateHasChanged();
            await this.DialogObj.ShowAsync();
        }

        /// <summary>
        /// Empty; all setup runs after the first render instead.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Runs only once, on the first render. It loads or refreshes the cached permissions and
        /// then picks the grid toolbar buttons from them.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The cached permissions are stored in browser local storage under the key
                // "perms".
                var perms = await localStorage.GetItemAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("perms");
                await httpService.setToken();
                // The last-update time is compared with the cached copy to decide whether the
                // cache is stale.
                var tS = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", jsonOptions());
                // A missing cache or any difference in the timestamp, including one of them being
                // null, triggers a fresh download.
                if ((perms == null) || (tS != perms.LastUpdated))
                {
                    await httpService.setToken();
                    // Fresh permissions are fetched, cached locally, and applied to permMethods,
                    // so later reads of permMethods.Permission use this data.
                    var dt = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("/getInitialPermissions", jsonOptions());
                    await localStorage.SetItemAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("perms", dt);
                    await permMethods.setInitialPermissions(dt);
                }
                else
                {
                    await httpService.setToken();
                    // On a cache hit, the cached permissions are posted back to the backend; the
                    // returned bool is read and discarded.
                    await (await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("/setInitialPermissions", perms, jsonOptions())).Content.ReadFromJsonAsync<bool>(jsonOptions());
                }

                // The two flags give four toolbar sets: Edit and Add are each included only when
                // allowed, and Delete, Cancel and Update are always present.
                if (permMethods.Permission.EditContacts)
                {
                    if (permMethods.Permission.AddContacts)
                    {
                        toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                    }
                }
                else
                {
                    if (permMethods.Permission.AddContacts)
                    {
                        toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                    }
                }

                // The reference is kept so the dispose methods can release it.
                ObjectReference = DotNetObjectReference.Create(this);
                
                // Set last, so anything gated on CanRender waits until permissions and the toolbar
                // exist.
                CanRender = true;
            }
        }
        
        
        /// <summary>
        /// Starts true and is cleared by each page loader once its page is built.
        /// </summary>
        private bool butdis = true;
        
        /// <summary>
        /// One-based page number shared by all four entity kinds.
        /// </summary>
        private int currentPage = 1;

        /// <summary>
        /// Page numbers 1..noPages, rebuilt by each loader.
        /// </summary>
        public List<int> pages= new List<int>();

        /// <summary>
        /// Splits the handler's value text on a space and uses the first and second parts as the
        /// horizontal and vertical position.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        
        
        
        
        /// <summary>
        /// Jumps to PageN and rebuilds that page for the current entity kind. It is async void, so
        /// callers cannot await the rebuild, and an exception in a loader is not returned to them.
        /// </summary>
        public async void pageClick(int PageN)
        {
            // The page number is used as given; the loader skips maxResults*(PageN-1) rows.
            currentPage = PageN;
            // pageData must have been set by openDialog first, or GetType throws.
            var tt = pageData.GetType();
            if (tt == typeof(List<Customers_Contacts>))
            {
                await getContactsData(pageData as List<Customers_Contacts>);
            }
            if (tt == typeof(List<Customers>))
            {
                await getCustomersData(pageData as List<Customers>);
            }
            if (tt == typeof(List<Assets>))
            {
                await getAssetsData(pageData as List<Assets>);
            }
            if (tt == typeof(List<Stock>))
            {
                await getStockData(pageData as List<Stock>);
            }
        }
        
        
        /// <summary>
        /// Returns to page 1 and rebuilds it for the entity kind held in pageData.
        /// </summary>
        private async void MoveFirst()
        {
            currentPage = 1;
            var tt = pageData.GetType();
            if (tt == typeof(List<Customers_Contacts>))
            {
                await getContactsData(pageData as List<Customers_Contacts>);
            }
            if (tt == typeof(List<Customers>))
            {
                await getCustomersData(pageData as List<Customers>);
            }
            if (tt == typeof(List<Assets>))
            {
                await getAssetsData(pageData as List<Assets>);
            }
            if (tt == typeof(List<Stock>))
            {
                await getStockData(pageData as List<Stock>);
            }
        }
        
        /// <summary>
        /// Moves one page back and rebuilds; the new page number is used as is.
        /// </summary>
        private async void MoveBack()
        {
            currentPage = currentPage - 1;
            var tt = pageData.GetType();
            if (tt == typeof(List<Customers_Contacts>))
            {
                await getContactsData(pageData as List<Customers_Contacts>);
            }
            if (tt == typeof(List<Customers>))
            {
                await getCustomersData(pageData as List<Customers>);
            }
            if (tt == typeof(List<Assets>))
            {
                await getAssetsData(pageData as List<Assets>);
            }
            if (tt == typeof(List<Stock>))
            {
                await getStockData(pageData as List<Stock>);
            }
        }
        
        /// <summary>
        /// Moves one page forward and rebuilds; the new page number is used as is.
        /// </summary>
        private async void MoveNext()
        {
            currentPage = currentPage + 1;
            var tt = pageData.GetType();
            if (tt == typeof(List<Customers_Contacts>))
            {
                await getContactsData(pageData as List<Customers_Contacts>);
            }
            if (tt == typeof(List<Customers>))
            {
                await getCustomersData(pageData as List<Customers>);
            }
            if (tt == typeof(List<Assets>))
            {
                await getAssetsData(pageData as List<Assets>);
            }
            if (tt == typeof(List<Stock>))
            {
                await getStockData(pageData as List<Stock>);
            }
        }
        
        /// <summary>
        /// Jumps to the last page counted by the most recent rebuild.
        /// </summary>
        private async void MoveLast()
        {
            // noPages is already a whole number after the round-up, so with 3 pages the conversion
            // gives 3.
            currentPage = Convert.ToInt32(noPages);
            var tt = pageData.GetType();
            if (tt == typeof(List<Customers_Contacts>))
            {
                await getContactsData(pageData as List<Customers_Contacts>);
            }
            if (tt == typeof(List<Customers>))
            {
                await getCustomersData(pageData as List<Customers>);
            }
            if (tt == typeof(List<Assets>))
            {
                await getAssetsData(pageData as List<Assets>);
            }
            if (tt == typeof(List<Stock>))
            {
                await getStockData(pageData as List<Stock>);
            }
        }
        
        
        /// <summary>
        /// Grid failure handler with an empty body, so grid errors are not reported here.
        /// </summary>
        private async void gridFailure(FailureEventArgs args)
        {
        }

        





        /// <summary>
        /// One overload per grid row type, each with an empty body, so grid actions proceed without
        /// changes.
        /// </summary>
        public void OnActionBegin(ActionEventArgs<mibetix.shared.ModelsCore.Customers_Contacts> args)
        {
        }
        public void OnActionBegin(ActionEventArgs<mibetix.shared.ModelsCore.Customers> args)
        {
        }
        public void OnActionBegin(ActionEventArgs<mibetix.shared.ModelsCore.Assets> args)
        {
        }
        public void OnActionBegin(ActionEventArgs<mibetix.shared.ModelsCore.Stock> args)
        {
        }
        
        /// <summary>
        /// Closes the loading dialog when one exists and re-renders; the bool argument is not read.
        /// </summary>
        public async void diagClosedLoad(bool args)
        {
            if (LoadingDialogs != null)
            {
                LoadingDialogs.closeDialog();
            }
            StateHasChanged();
        }

        /// <summary>
        /// Converts the decimal progress value to the double field; it does not re-render.
        /// </summary>
        public void progUpdates(decimal a)
        {
            pointerValue = Convert.ToDouble(a);
        }
        
        /// <summary>
        /// Saves the shown page for the entity kind held in pageData. Each branch posts to its bulk
        /// endpoint and passes the reply text, with a newline added, to dialogClosed. The spinner
        /// is shown first and hidden at the end, but an exception in any await skips the hide, and
        /// because the method is async void the exception is not returned to the caller.
        /// </summary>
        private async void OnOKClick()
        {
            // Used as the MaxLevel of every stock warehouse row created below.
            var bulkMaxStockSetting = 10000;
            
            await SpinnerObj.ShowAsync();

            var tt = pageData.GetType();

            string Outputs;
        
            // Only the rows in GridData, meaning the page currently shown, are prepared and
            // posted.
            if (tt == typeof(List<Customers_Contacts>))
            {
                // Marks each contact active, stamps it, and resolves its parent customer when an
                // external ID is given.
                foreach (var c in GridData)
                {
                    c.Active = true;
                    var ts = DateTimeProvider.Now;
                    c.LastUpdated = ts;
                    // IsNullOrEmpty already covers the empty string, so only non-empty IDs trigger
                    // a lookup.
                    if (!String.IsNullOrEmpty(c.ParentCustomerYourID) && (c.ParentCustomerYourID != ""))
                    {
                        await httpService.setToken();
                        // One request per contact; the returned int becomes CustomerID and
                        // replaces the running number given by getContactsData.
                        var refID = await _httpClient.GetFromJsonAsync<int>("/GetContactByIdAsync?yourID=" + c.ParentCustomerYourID.ToString(), jsonOptions());
                        c.CustomerID = refID;
                    }
                }
                
            
                // Wraps the page's contacts in the request body type that the bulk endpoint
                // expects.
                var bcd = new builkCreateContactsData { 
                    cl= GridData.ToList() 
                };
            
                await httpService.setToken();
                // The reply is read as plain text and becomes the message handed to dialogClosed.
                var retMessage = await (await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.builkCreateContactsData>("/BulkCreateContacts", bcd, jsonOptions())).Content.ReadAsStringAsync();
                string fullText = Environment.NewLine;
                Outputs= retMessage + fullText;
                await DialogObj.HideAsync();
                // Throws if no dialogClosed callback was supplied.
                dialogClosed(Outputs);
            }

            // Customers are posted in one of three flag combinations chosen by scs; each branch
            // sends scs along with the list.
            if (tt == typeof(List<Customers>))
            {
                // Plain customers: active, not a site, with no parent lookup.
                if (scs == 0)
                {
                    pointerValue = 1;
                    foreach (var c in GridDataC)
                    {
                        c.Active = true;
                        c.IsCustomer = true;
                        c.IsSite = false;
                        var ts = DateTimeProvider.Now;
                        c.LastUpdated = ts;
                       
                    }


                    var bcd = new builkCreateCustData
                    {
                        cl = GridDataC.ToList(),
                        scs = scs
                    }; 
                
                    await httpService.setToken();
                    var retMessage = await (await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.builkCreateCustData>("/BulkCreateCustomers", bcd, jsonOptions())).Content.ReadAsStringAsync();
                    string fullText = Environment.NewLine;
                    Outputs= retMessage + fullText;
                    await DialogObj.HideAsync();
                    // This branch also closes the optional loading dialog before reporting.
                    if (LoadingDialogs != null)
                    {
                        LoadingDialogs.closeDialog();
                    }
                    dialogClosed(Outputs);
                }
                // Sites: flagged as both customer and site, and each row with a ParentSiteYourID
                // gets its ParentSiteID from the lookup.
                if (scs == 1)
                {
                    foreach (var c in GridDataC)
                    {
                        c.Active = true;
                        c.IsCustomer = true;
                        c.IsSite = true;
                        // Example: a row whose ParentSiteYourID is non-empty costs one lookup
                        // request before the bulk post; rows without it keep ParentSiteID
                        // unchanged.
                        if (!String.IsNullOrEmpty(c.ParentSiteYourID) && (c.ParentSiteYourID != ""))
                        {
                            await httpService.setToken();
                            var refID = await _httpClient.GetFromJsonAsync<int>("/GetCustomerFromYourID?yourID=" + c.ParentSiteYourID.ToString(), jsonOptions());
                            c.ParentSiteID = refID;
                        }
                        var ts = DateTimeProvider.Now;
                        c.LastUpdated = ts;
                    }

                    var bcd = new builkCreateCustData
                    {
                        cl = GridDataC.ToList(),
                        scs = scs
                    };
                
                    await httpService.setToken();
                    var retMessage = await (await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.builkCreateCustData>("/BulkCreateCustomers", bcd, jsonOptions())).Content.ReadAsStringAsync();
                    string fullText = Environment.NewLine;
                    Outputs= retMessage + fullText;
                    await DialogObj.HideAsync();
                    dialogClosed(Outputs);
                }
                // Neither customer nor site: only the active flag and timestamp are set.
                if (scs == 2)
                {
                    
                    foreach (var c in GridDataC)
                    {
                        c.Active = true;
                        c.IsCustomer = false;
                        c.IsSite = false;
                        var ts = DateTimeProvider.Now;
                        c.LastUpdated = ts;
                    }
            
                    var bcd = new builkCreateCustData
                    {
                        cl = GridDataC.ToList(),
                        scs = scs
                    };
                
                    await httpService.setToken();
                    var retMessage = await (await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.builkCreateCustData>("/BulkCreateCustomers", bcd, jsonOptions())).Content.ReadAsStringAsync();
                    string fullText = Environment.NewLine;
                    Outputs= retMessage + fullText;
                    await DialogObj.HideAsync();
                    dialogClosed(Outputs);
                }
            }
            // Assets: each row can resolve up to two customer references from external IDs before
            // the bulk post.
            if (tt == typeof(List<Assets>))
            {
                foreach (var c in GridDataA)
                {
                    c.Active = true;
                    var ts = DateTimeProvider.Now;
                    c.LastUpdatedDate = ts;
                    // The owner's external ID is turned into BelongsToCref through the customer
                    // lookup.
                    if (!String.IsNullOrEmpty(c.BelongsToYourID) && (c.BelongsToYourID != ""))
                    {
                        await httpService.setToken();
                        var refID = await _httpClient.GetFromJsonAsync<int>("/GetCustFromYourID?yourID=" + c.BelongsToYourID.ToString(), jsonOptions());
                        c.BelongsToCref = refID;
                    }
                    // The current client's external ID goes through the same lookup and fills
                    // CurrentClientCref; one asset can therefore cost two requests.
                    if (!String.IsNullOrEmpty(c.CurrentClientYourID) && (c.CurrentClientYourID != ""))
                    {
                        await httpService.setToken();
                        var refID = await _httpClient.GetFromJsonAsync<int>("/GetCustFromYourID?yourID=" + c.CurrentClientYourID.ToString(), jsonOptions());
                        c.CurrentClientCref = refID;
                    }

                }

                // Posts all assets on the page, including those without references.
                var bcd = new builkCreateAssetData
                {
                    cl = GridDataA.ToList()
                };
            
                await httpService.setToken();
                var retMessage= await(await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.builkCreateAssetData>("/BulkCreateAssets", bcd, jsonOptions())).Content.ReadAsStringAsync();
                string fullText = Environment.NewLine;
                 Outputs= retMessage + fullText;
                 await DialogObj.HideAsync();
                 dialogClosed(Outputs);
            }
            // Stock import runs in a fixed order: price list, builder categories, list categories
            // with subcategories, units of measure, then per-item defaults and lookups, then the
            // bulk save and document uploads.
            if (tt == typeof(List<Stock>))
            {
                // Stays null unless isPriceList is true, in which case every saved row is linked
                // to it.
                int? priceListID;
                priceListID = null;
                // With isPriceList false or null, nothing in this branch runs and no message is
                // sent to dialogClosed.
                if (isPriceList == true)
                {
                    // No existing list: a new one is created and its int ID read from the reply.
                    if (plid == null)
                    {
                        // isInventory.Value throws if isInventory is null; openDialog always sets
                        // it from a non-nullable bool.
                        var std = new stockPriceCreateData()
                        {
                            isInventory =isInventory.Value,
                            name = pName,
                            FName = pFName
                        };
                        await httpService.setToken();
                        priceListID=await(await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.stockPriceCreateData>("/CreatePriceList", std, jsonOptions())).Content.ReadFromJsonAsync<int>(jsonOptions());
                    }
                    else 
                    { 
                        // Reuses the price list given by the caller.
                        priceListID = plid; 
                    }

                    //check for Builder  Categories
                    var builderCats = GridDataS.Select(o => o.BuildersCategory).Distinct();
                    // One category per distinct BuildersCategory on the page; a null value still
                    // produces one entry with a null Name.
                    var cats = new List<StockCategory>();
                    foreach (var c in builderCats)
                    {
                        var cat = new StockCategory();
                        cat.Name = c;
                        
                        cats.Add(cat);
                        
                    }

                    // Assumed successful unless the category post replies false; it gates the
                    // per-item save below.
                    var retMessage = true;
                    // The post is skipped when the page has no rows, since Distinct on an empty
                    // page gives no names.
                    if (cats.Count() > 0)
                    {
                        var bcd = new builkCreateStockCatData
                        {
                            cl = cats.ToList()
                        };
                
                        await httpService.setToken();
                        retMessage= await (await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.builkCreateStockCatData>("/BulkCreateStockCats", bcd, jsonOptions())).Content.ReadFromJsonAsync<bool>(jsonOptions());
                        
                    }
                    //check for List cats and subs
                    var listCats = GridDataS.Select(o => o.ListCategory).Distinct();
                    // Distinct list categories, each carrying its own distinct subcategories; null
                    // or empty names are not sent.
                    var scs2 = new List<StockListCategory>();
                    // Used as StockCategoryID on each list category; every entry sent here gets
                    // the value 0.
                    var counter = 0;
                    foreach (var lc in listCats)
                    {
                        // Example: rows (A, x), (A, y), (B, null) give category A with
                        // subcategories x and y, and category B with none.
                        var cat = lc;
                        var stockListCategory = new StockListCategory();
                        stockListCategory.Name = cat;
                        stockListCategory.StockCategoryID = counter;
                        // An empty or null list category is built but not added, so its
                        // subcategories are not sent.
                        if ((cat != null) && (cat != ""))
                        {
                            scs2.Add(stockListCategory);
                        }
                        
                        var stockListSubCategorys=new List<StockListSubCategory>();
                        // Subcategories are collected only from rows belonging to this list
                        // category.
                        var subListCats = GridDataS.Where(x => x.ListCategory == cat).Select(o => o.SubListCategory).Distinct();
                        foreach (var ls in subListCats)
                        {
                            var ss = new StockListSubCategory();
                            ss.Name = ls;
                            if ((ls!=null)&&(ls!="")){
                                stockListSubCategorys.Add(ss);
                            }
                        }

                        // Attaches the subcategories so the whole tree is posted in one request.
                        stockListCategory.StockListSubCategory = stockListSubCategorys;
                        counter = counter++;
                    }
                    // Assumed successful when there is nothing to post; both this and retMessage
                    // must be true for the stock save to run.
                    var retMessage2 = true;
                    if (scs2.Count() > 0)
                    {
                        await httpService.setToken();
                        // The categories go out as a plain list, not wrapped in a request type.
                        retMessage2 = await (await _httpClient.PostAsJsonAsync("/BulkCreateStockListandSubsCats", scs2.ToList(), jsonOptions())).Content.ReadFromJsonAsync<bool>(jsonOptions());
                        
                    }

                    //check for units of measure
                    var uoms = GridDataS.Select(o => o.UnitOfMeasureString).Distinct();
                    // One unit per distinct UnitOfMeasureString, including a null name when a row
                    // has none.
                    var uns = new List<UnitOfMeasure>();
                    foreach (var u in uoms)
                    {
                        var unit = new UnitOfMeasure();
                        unit.Name = u;
                        
                        uns.Add(unit);
                    }

                    if (uns.Count() > 0)
                    {
                        await httpService.setToken();
                        // The reply bool is read but does not gate the save, unlike the two
                        // category posts.
                        await (await _httpClient.PostAsJsonAsync("/BulkCreateStockUOMS", uns.ToList(), jsonOptions())).Content.ReadFromJsonAsync<bool>(jsonOptions());
                        
                    }
                    
                    // When either category post replies false, no stock is saved and dialogClosed
                    // is not called, so the dialog stays open.
                    if (retMessage == true && retMessage2 == true)
                    {
                        // Sets defaults on each row, builds one default price and one warehouse
                        // row, and resolves names to IDs, one request per name.
                        foreach (var s in GridDataS)
                        {
                            s.InActive = false;
                            var ts = DateTimeProvider.Now;
                            // Imported stock starts with a zero average cost and with buying and
                            // selling allowed.
                            s.AverageCost = 0;
                            s.LastUpdated = ts;
                            s.BuyingAllowed = true;
                            s.SellingAllowed = true;
                            //Price List
                            
                            if (priceListID != null)
                            {
                                // Links the row to the new or reused price list.
                                s.StockPriceListID = priceListID;
                            }
                            //Prices
                            var priceList = new List<Stock_Prices>();
                            // Exactly one price is attached, and it replaces any existing
                            // Stock_Prices list.
                            var price = new Stock_Prices();
                            // A margin of null or 0 means a fixed price from tempPrice; otherwise
                            // the margin is stored as a markup. Example: margin 0 with tempPrice
                            // 12.5 gives Price 12.5 and UseMarkup false, while margin 20 gives
                            // JobMarkup 20 and UseMarkup true.
                            if (s.ItemMargin == null || s.ItemMargin == 0)
                            {
                                // With no margin and no tempPrice, the price keeps its default
                                // values.
                                if (s.tempPrice != null)
                                {
                                    price.UseMarkup = false;
                                    price.Price = s.tempPrice.Value;
                                }
                            }
                            else
                            {
                                // The markup branch does not set Price.
                                price.UseMarkup = true;
                                price.JobMarkup = s.ItemMargin.Value;
                            }

                            
                            // Band 1, tax-exclusive and marked as the default price for the item.
                            price.PriceBandIDRef = 1;
                            price.LastUpdated = ts;
                            price.IncludesTax = false;
                            price.isDefaultStockPrice =true;
                            priceList.Add(price);
                            s.Stock_Prices = priceList;
                            
                            //Warehouse
                            var warehouseBinItems = new List<Warehouse_BinItems>();
                            // Exactly one warehouse row is attached, replacing any existing list.
                            var warehouse = new Warehouse_BinItems();
                            // Quantity comes from tempQuan when given; otherwise it keeps its
                            // default.
                            if (s.tempQuan != null)
                            {
                                warehouse.Quantity = s.tempQuan;
                            }

                            // Stock is always placed in bin 1 of warehouse 1.
                            warehouse.BinID = 1;
                            warehouse.WarehouseID = 1;
                            // MaxLevel is the fixed 10000 declared at the top of the method.
                            warehouse.MaxLevel = bulkMaxStockSetting;
                            // MinLevel is copied only when the row has an overall minimum.
                            if (s.OverallMinimumLevel != null)
                            {
                                warehouse.MinLevel = s.OverallMinimumLevel.Value;
                            }
                            warehouseBinItems.Add(warehouse);
                            s.Warehouse_BinItems = warehouseBinItems;

                            //Categories
                            if (s.UnitOfMeasureString != null)
                            {
                                // The unit was posted earlier, so looking it up by name here
                                // should find it; a null reply would throw when reading MeasureID.
                                await httpService.setToken();
                                mibetix.shared.ModelsCore.UnitOfMeasure um1 =
                                    await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.UnitOfMeasure>(
                                        "/GetUnitsOfMeasureByName?name=" + s.UnitOfMeasureString.ToString(), jsonOptions());
                                s.DimensionMeasure = um1.MeasureID;
                            }
                                
                            // Resolves the builder category by name and stores both its ID and the
                            // name.
                            if (s.BuildersCategory != null)
                            {
                                await httpService.setToken();
                                mibetix.shared.ModelsCore.StockCategory sc =
                                    await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.StockCategory>(
                                        "/GetCategoryByName?name=" + s.BuildersCategory.ToString(), jsonOptions());
                                s.StockCategoryID = sc.StockCategoryID;
                                s.StockCategory = s.BuildersCategory;
                            }

                            // Resolves the list category by name and stores its ID; the
                            // ListCategory text is written back unchanged.
                            if (s.ListCategory!=null)
                            {
                                await httpService.setToken();
                                mibetix.shared.ModelsCore.StockListCategory sc =
                                    await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.StockListCategory>(
                                        "/GetCategoryListByName?name=" + s.ListCategory.ToString(), jsonOptions());
                                s.StockListCategoryID = sc.StockCategoryID;
                                s.ListCategory = s.ListCategory;
                            }

                            // Resolves the subcategory by name; its ID is read from the reply's
                            // StockCategoryID property.
                            if (s.SubListCategory != null)
                            {
                                await httpService.setToken();
                                mibetix.shared.ModelsCore.StockListSubCategory sc =
                                    await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.StockListSubCategory>(
                                        "/GetCategorySubListByName?name=" + s.SubListCategory.ToString(), jsonOptions());
                                s.StockListSubCategoryID = sc.StockCategoryID;
                                s.SubListCategory = s.SubListCategory;
                            }

                            // The supplier lookup sends the stored external-ID text as a name; the
                            // int reply becomes DefaultSupplierID.
                            if (s.DefaultSupplierYourID != null)
                            {
                                await httpService.setToken();
                                int custID = await _httpClient.GetFromJsonAsync<int>(
                                    "/GetCustomerByNameS?name=" + s.DefaultSupplierYourID.ToString(), jsonOptions());
                                s.DefaultSupplierID = custID;
                            }
                            
                            // The first alternative supplier is resolved the same way into
                            // AltSup1.
                            if (s.DefaultAltSupplierYourID1 != null)
                            {
                                await httpService.setToken();
                                int custID = await _httpClient.GetFromJsonAsync<int>(
                                    "/GetCustomerByNameS?name=" + s.DefaultAltSupplierYourID1.ToString(), jsonOptions());
                                s.AltSup1 = custID;
                            }
                            
                            // The second alternative supplier is resolved the same way into
                            // AltSup2.
                            if (s.DefaultAltSupplierYourID2 != null)
                            {
                                await httpService.setToken();
                                int custID = await _httpClient.GetFromJsonAsync<int>(
                                    "/GetCustomerByNameS?name=" + s.DefaultAltSupplierYourID2.ToString(), jsonOptions());
                                s.AltSup2 = custID;
                            }
                            
                        }

                        // The choice between update and create follows the caller's plid, not the
                        // price list ID resolved above.
                        if (plid != null)
                        {
                            pointerValue = 1;
                            await httpService.setToken();
                            // Existing price list: the prepared rows are posted as updates and the
                            // reply's name text becomes the message.
                            var ldd =
                            await(await _httpClient.PostAsJsonAsync<List<mibetix.shared.ModelsCore.Stock>>(
                                "/BulkUpdateStocks",
                                GridDataS.ToList(), jsonOptions())).Content.ReadFromJsonAsync<builkUpdateStocksDataRet>(jsonOptions());

                            string fullText = Environment.NewLine;
                            // Throws if the reply body deserializes to null.
                            Outputs = ldd.name+ fullText;
                            await DialogObj.HideAsync();
                            if (LoadingDialogs != null)
                            {
                                LoadingDialogs.closeDialog();
                            }
                            dialogClosed(Outputs);
                        }
                        else
                        {
                            // New price list: the rows are created, then documents for the created
                            // items are uploaded in three passes.
                            pointerValue = 1;
                            await httpService.setToken();
                            // The reply lists the created items in stks; the document passes read
                            // their URIs from it.
                            mibetix.shared.ModelsCore.builkCreateStocksDataRet retMessage7 =
                                await (await _httpClient.PostAsJsonAsync<List<mibetix.shared.ModelsCore.Stock>>(
                                        "/BulkCreateStocks",
                                        GridDataS.ToList(), jsonOptions())).Content
                                    .ReadFromJsonAsync<mibetix.shared.ModelsCore.builkCreateStocksDataRet>(jsonOptions());

                            // The three passes run one after another: images, then data sheets,
                            // then instructions. Each swallows its own per-item errors.
                            await processDocsImage(retMessage7);

                            await processDocsDataSheet(retMessage7);
                            
                            await processDocsInstructions(retMessage7);
                            
                            string fullText = Environment.NewLine;
                            // The message comes from the create reply, not from the document
                            // uploads.
                            Outputs = retMessage7.name + fullText;
                            await DialogObj.HideAsync();
                            if (LoadingDialogs != null)
                            {
                                LoadingDialogs.closeDialog();
                            }
                            dialogClosed(Outputs);
                        }
                    }

                }
            }
            
            // Reached after every branch that completes without throwing, including those that
            // posted nothing.
            await SpinnerObj.HideAsync();
        }


        /// <summary>
        /// For each created item, downloads the file at ImageUri, registers a document record, then
        /// uploads the file and a quarter-size JPEG thumbnail named after the new document ID. Any
        /// exception for an item, including an invalid or missing URI or a failed download, is
        /// caught and the loop moves on to the next item. It always returns true.
        /// </summary>
        private async Task<bool> processDocsImage(mibetix.shared.ModelsCore.builkCreateStocksDataRet retMessage3)
        {
            // Items are processed strictly one at a time; each costs several requests.
            foreach (var s in retMessage3.stks)
            {
                try
                {
                    // A new client per item, disposed at the end of the item.
                    using (var client = new WebClient())
                    {
                        // documentUri throws for a null, relative or non-HTTP(S) value, so that
                        // item is skipped by the catch.
                        using (var imagedataStream = await client.OpenReadTaskAsync(documentUri(s.ImageUri)))
                        {
                            // Copied into memory so the bytes can be read three times: for the
                            // size, the thumbnail and the upload.
                            var MS = new MemoryStream();
                            imagedataStream.CopyTo(MS);
                            // Rewinds after the copy so later readers start at the first byte.
                            MS.Seek(0, SeekOrigin.Begin);


                            var b2c_sid = Guid.NewGuid();
                            // The extension includes the dot, for example ".png", and is reused in
                            // the stored file name.
                            string ext = Path.GetExtension(s.ImageUri).ToString();
                            await httpService.setToken();
                            // Current storage use is sent with the document record.
                            long containerSize =
                                await _httpClient.GetFromJsonAsync<long>("/getContainerSize", jsonOptions());
                            string fileName = System.IO.Path.GetFileName(new System.Uri(s.ImageUri).LocalPath);
                            var entityName = "";
                            // Boxed so a single chain of type tests can pick the ID property for
                            // whichever model type the item is.
                            object ara = s;
                            // Fixed to false, so the ProjectID alternatives below are not taken
                            // here.
                            bool? isActImp = false;
                            // Each test is independent; only the one matching the item's runtime
                            // type sets entityName, and a type matching none leaves it empty.
                            if (ara is Customers)
                            {
                                entityName = ((Customers)ara).CustomerID.ToString();
                            }

                            if (ara is Activities)
                            {
                                entityName = ((Activities)ara).ActivityID.ToString();
                            }

                            if (ara is Activities_Items)
                            {
                                entityName = ((Activities_Items)ara).ActivityItemID.ToString();
                                if (isActImp == true)
                                {
                                    entityName = ((Activities_Items)ara).Activity.ProjectID.ToString();
                                }
                            }

                            if (ara is Stock)
                            {
                                entityName = ((Stock)ara).StockID.ToString();
                            }

                            if (ara is Warehouse_Bin_TraceableItems)
                            {
                                entityName = ((Warehouse_Bin_TraceableItems)ara).WhBinTraceableItemId.ToString();
                            }

                            if (ara is Invoices)
                            {
                                entityName = ((Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Orders)
                            {
                                entityName = ((Orders)ara).OrderID.ToString();
                                if (isActImp == true)
                                {
                                    entityName = ((Orders)ara).ProjectID.ToString();
                                }
                            }

                            if (ara is PurchaseOrders)
                            {
                                entityName = ((PurchaseOrders)ara).PurchaseOrderID.ToString();
                            }

                            if (ara is Assets)
                            {
                                entityName = ((Assets)ara).AssetID.ToString();
                            }

                            if (ara is Assets_Parts)
                            {
                                entityName = ((Assets_Parts)ara).AssetPartID.ToString();
                            }

                            if (ara is ServiceLevelAgreements)
                            {
                                entityName = ((ServiceLevelAgreements)ara).SLAId.ToString();
                            }

                            if (ara is Customers_Contracts)
                            {
                                entityName = ((Customers_Contracts)ara).CustomerContractID.ToString();
                            }

                            if (ara is Customers_Contacts)
                            {
                                entityName = ((Customers_Contacts)ara).ContactID.ToString();
                            }

                            if (ara is Projects)
                            {
                                entityName = ((Projects)ara).ProjectID.ToString();
                            }

                            if (ara is Sales_Invoices)
                            {
                                entityName = ((Sales_Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Purchase_Invoices)
                            {
                                entityName = ((Purchase_Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Credit_Notes)
                            {
                                entityName = ((Credit_Notes)ara).CreditNoteID.ToString();
                            }

                            if (ara is mibetix.shared.ModelsAuthCore.ProfileData)
                            {
                                entityName = ((mibetix.shared.ModelsAuthCore.ProfileData)ara).Profile.UserID.ToString();
                            }

                            if (ara is JobRequests)
                            {
                                entityName = ((JobRequests)ara).RequestID.ToString();
                            }
                            


                            // Registers the document against the entity type name and ID; isImage
                            // is true only in this image pass.
                            var args = new mibetix.shared.ModelsEx.addDocAzureRetData()
                            {
                                fileSize = MS.Length,
                                baseEntity = ara.GetType().Name,
                                name = fileName,
                                description = fileName,
                                ext = ext,
                                totalContainerSize = containerSize,
                                isImage = true,
                                isProject = false,
                                isPlan = false,
                                isImportPriceList=true,
                                entityID = entityName
                            };

                            await httpService.setToken();
                            // The reply's data field is used below as the stored file's name.
                            var result =
                                await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", args, jsonOptions())).Content
                                    .ReadFromJsonAsync<mibetix.shared.ModelsEx.addDocAzureRetRetData>(jsonOptions());
                              
                            // A data value of -1 skips both uploads for this item.
                            if (result.data != -1)
                            {
                                var b = false;
                                var c = false;
                                                                  
                                // Rewinds before ResizeImage reads the whole stream.
                                MS.Seek(0, SeekOrigin.Begin);
                            
                                // If the bytes are not a decodable image, the load throws and the
                                // catch moves on to the next item, so neither upload runs for it.
                                var thumStr = ResizeImage(MS);
                                // ResizeImage read MS to its end, so it is rewound again before
                                // the full-size upload.
                                MS.Seek(0, SeekOrigin.Begin);
                                         
                                
                                // The original file goes up first; its result b decides whether
                                // the subscription check runs.
                                using (var formData = new MultipartFormDataContent())
                                {
                                    var fileContent = new StreamContent(MS);

                                    // The stored name is the new document ID plus the original
                                    // extension, for example "523.png".
                                    formData.Add(fileContent, fileName, result.data.ToString() + ext);

                                    await httpService.setToken();
                                    // The reply is a bool saying whether the full-size upload
                                    // succeeded.
                                    b = await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData))
                                        .Content
                                        .ReadFromJsonAsync<bool>(jsonOptions());
                                    
                                    
                                    
                                    // The thumbnail stream is left at its end by the encoder, so
                                    // it must be rewound before upload.
                                    thumStr.Seek(0, SeekOrigin.Begin);
                                    using (var formData2 = new MultipartFormDataContent())
                                    {
                                        var fileContent2 = new StreamContent(thumStr);

                                        formData2.Add(fileContent2, fileName, result.data.ToString() + ext);

                                        await httpService.setToken();
                                        // Thumbnail uploaded under the same name; its result c is
                                        // not checked.
                                        c = await (await _httpClient.PostAsync("/UploadFileToStorageThumbAPIImage", formData2))
                                            .Content
                                            .ReadFromJsonAsync<bool>(jsonOptions());
                                        thumStr.Close();
                                        // Only after a successful full-size upload is the company
                                        // fetched and the storage subscription checked.
                                        if (b)
                                        {
                                            await httpService.setToken();
                                            var company =
                                                await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", jsonOptions());
                                            // Fire-and-forget: the check runs on the thread pool,
                                            // and any exception in it is not observed here.
                                            _ = Task.Run(() => checkSubscription(company));
                                            // Waits one second before the next item; this does not
                                            // wait for the check to finish.
                                            await Task.Delay(1000);
                                        }
                                    }
                                  
                                }
                            }

                            // Closes the in-memory copy; the download stream is disposed by its
                            // using block.
                            MS.Close();
                            continue;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Returns true even when some or all items failed.
            return true;
        }
        
        /// <summary>
        /// Same steps as processDocsImage for each item's datasheetUri, except that the document
        /// record is registered with isImage false.
        /// </summary>
        private async Task<bool> processDocsDataSheet(mibetix.shared.ModelsCore.builkCreateStocksDataRet retMessage3)
        {
            foreach (var s in retMessage3.stks)
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        // Items without a valid HTTP(S) data sheet address throw here and are
                        // skipped.
                        using (var imagedataStream = await client.OpenReadTaskAsync(documentUri(s.datasheetUri)))
                        {
                            var MS = new MemoryStream();
                            imagedataStream.CopyTo(MS);
                            MS.Seek(0, SeekOrigin.Begin);


                            var b2c_sid = Guid.NewGuid();
                            string ext = Path.GetExtension(s.datasheetUri).ToString();
                            await httpService.setToken();
                            long containerSize =
                                await _httpClient.GetFromJsonAsync<long>("/getContainerSize", jsonOptions());
                            string fileName = System.IO.Path.GetFileName(new System.Uri(s.datasheetUri).LocalPath);
                            var entityName = "";
                            // Entity ID selection follows the same type chain as the image pass.
                            object ara = s;
                            bool? isActImp = false;
                            if (ara is Customers)
                            {
                                entityName = ((Customers)ara).CustomerID.ToString();
                            }

                            if (ara is Activities)
                            {
                                entityName = ((Activities)ara).ActivityID.ToString();
                            }

                            if (ara is Activities_Items)
                            {
                                entityName = ((Activities_Items)ara).ActivityItemID.ToString();
                                if (isActImp == true)
                                {
                                    entityName = ((Activities_Items)ara).Activity.ProjectID.ToString();
                                }
                            }

                            if (ara is Stock)
                            {
                                entityName = ((Stock)ara).StockID.ToString();
                            }

                            if (ara is Warehouse_Bin_TraceableItems)
                            {
                                entityName = ((Warehouse_Bin_TraceableItems)ara).WhBinTraceableItemId.ToString();
                            }

                            if (ara is Invoices)
                            {
                                entityName = ((Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Orders)
                            {
                                entityName = ((Orders)ara).OrderID.ToString();
                                if (isActImp == true)
                                {
                                    entityName = ((Orders)ara).ProjectID.ToString();
                                }
                            }

                            if (ara is PurchaseOrders)
                            {
                                entityName = ((PurchaseOrders)ara).PurchaseOrderID.ToString();
                            }

                            if (ara is Assets)
                            {
                                entityName = ((Assets)ara).AssetID.ToString();
                            }

                            if (ara is Assets_Parts)
                            {
                                entityName = ((Assets_Parts)ara).AssetPartID.ToString();
                            }

                            if (ara is ServiceLevelAgreements)
                            {
                                entityName = ((ServiceLevelAgreements)ara).SLAId.ToString();
                            }

                            if (ara is Customers_Contracts)
                            {
                                entityName = ((Customers_Contracts)ara).CustomerContractID.ToString();
                            }

                            if (ara is Customers_Contacts)
                            {
                                entityName = ((Customers_Contacts)ara).ContactID.ToString();
                            }

                            if (ara is Projects)
                            {
                                entityName = ((Projects)ara).ProjectID.ToString();
                            }

                            if (ara is Sales_Invoices)
                            {
                                entityName = ((Sales_Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Purchase_Invoices)
                            {
                                entityName = ((Purchase_Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Credit_Notes)
                            {
                                entityName = ((Credit_Notes)ara).CreditNoteID.ToString();
                            }

                            if (ara is mibetix.shared.ModelsAuthCore.ProfileData)
                            {
                                entityName = ((mibetix.shared.ModelsAuthCore.ProfileData)ara).Profile.UserID.ToString();
                            }

                            if (ara is JobRequests)
                            {
                                entityName = ((JobRequests)ara).RequestID.ToString();
                            }
                            


                            // Same record as the image pass except isImage is false.
                            var args = new mibetix.shared.ModelsEx.addDocAzureRetData()
                            {
                                fileSize = MS.Length,
                                baseEntity = ara.GetType().Name,
                                name = fileName,
                                description = fileName,
                                ext = ext,
                                totalContainerSize = containerSize,
                                isImage = false,
                                isProject = false,
                                isPlan = false,
                                isImportPriceList=true,
                                entityID = entityName
                            };

                            await httpService.setToken();
                            var result =
                                await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", args, jsonOptions())).Content
                                    .ReadFromJsonAsync<mibetix.shared.ModelsEx.addDocAzureRetRetData>(jsonOptions());
                              
                            if (result.data != -1)
                            {
                                var b = false;
                                var c = false;
                                                                  
                                MS.Seek(0, SeekOrigin.Begin);
                            
                                // The data sheet bytes still go through the image loader; content
                                // that cannot be decoded as an image throws and skips both uploads
                                // for this item.
                                var thumStr = ResizeImage(MS);
                                MS.Seek(0, SeekOrigin.Begin);
                                         
                                
                                using (var formData = new MultipartFormDataContent())
                                {
                                    var fileContent = new StreamContent(MS);

                                    formData.Add(fileContent, fileName, result.data.ToString() + ext);

                                    await httpService.setToken();
                                    // The data sheet is sent to the same upload endpoint as
                                    // images, named with the new document ID and its extension.
                                    b = await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData))
                                        .Content
                                        .ReadFromJsonAsync<bool>(jsonOptions());
                                    
                                    
                                    
                                    thumStr.Seek(0, SeekOrigin.Begin);
                                    using (var formData2 = new MultipartFormDataContent())
                                    {
                                        var fileContent2 = new StreamContent(thumStr);

                                        formData2.Add(fileContent2, fileName, result.data.ToString() + ext);

                                        await httpService.setToken();
                                        c = await (await _httpClient.PostAsync("/UploadFileToStorageThumbAPIImage", formData2))
                                            .Content
                                            .ReadFromJsonAsync<bool>(jsonOptions());
                                        thumStr.Close();
                                        if (b)
                                        {
                                            await httpService.setToken();
                                            var company =
                                                await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", jsonOptions());
                                            // Same fire-and-forget subscription check and
                                            // one-second pause as the image pass.
                                            _ = Task.Run(() => checkSubscription(company));
                                            await Task.Delay(1000);
                                        }
                                    }
                                  
                                }
                            }

                            MS.Close();
                            continue;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return true;
        }
        
        /// <summary>
        /// Same steps as processDocsImage for each item's instructionsUri, registering the record
        /// with isImage false.
        /// </summary>
        private async Task<bool> processDocsInstructions(mibetix.shared.ModelsCore.builkCreateStocksDataRet retMessage3)
        {
            foreach (var s in retMessage3.stks)
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        // Items without a valid HTTP(S) instructions address throw here and are
                        // skipped.
                        using (var imagedataStream = await client.OpenReadTaskAsync(documentUri(s.instructionsUri)))
                        {
                            var MS = new MemoryStream();
                            imagedataStream.CopyTo(MS);
                            MS.Seek(0, SeekOrigin.Begin);


                            var b2c_sid = Guid.NewGuid();
                            string ext = Path.GetExtension(s.instructionsUri).ToString();
                            await httpService.setToken();
                            long containerSize =
                                await _httpClient.GetFromJsonAsync<long>("/getContainerSize", jsonOptions());
                            string fileName = System.IO.Path.GetFileName(new System.Uri(s.instructionsUri).LocalPath);
                            var entityName = "";
                            // Entity ID selection follows the same type chain as the other two
                            // passes.
                            object ara = s;
                            bool? isActImp = false;
                            if (ara is Customers)
                            {
                                entityName = ((Customers)ara).CustomerID.ToString();
                            }

                            if (ara is Activities)
                            {
                                entityName = ((Activities)ara).ActivityID.ToString();
                            }

                            if (ara is Activities_Items)
                            {
                                entityName = ((Activities_Items)ara).ActivityItemID.ToString();
                                if (isActImp == true)
                                {
                                    entityName = ((Activities_Items)ara).Activity.ProjectID.ToString();
                                }
                            }

                            if (ara is Stock)
                            {
                                entityName = ((Stock)ara).StockID.ToString();
                            }

                            if (ara is Warehouse_Bin_TraceableItems)
                            {
                                entityName = ((Warehouse_Bin_TraceableItems)ara).WhBinTraceableItemId.ToString();
                            }

                            if (ara is Invoices)
                            {
                                entityName = ((Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Orders)
                            {
                                entityName = ((Orders)ara).OrderID.ToString();
                                if (isActImp == true)
                                {
                                    entityName = ((Orders)ara).ProjectID.ToString();
                                }
                            }

                            if (ara is PurchaseOrders)
                            {
                                entityName = ((PurchaseOrders)ara).PurchaseOrderID.ToString();
                            }

                            if (ara is Assets)
                            {
                                entityName = ((Assets)ara).AssetID.ToString();
                            }

                            if (ara is Assets_Parts)
                            {
                                entityName = ((Assets_Parts)ara).AssetPartID.ToString();
                            }

                            if (ara is ServiceLevelAgreements)
                            {
                                entityName = ((ServiceLevelAgreements)ara).SLAId.ToString();
                            }

                            if (ara is Customers_Contracts)
                            {
                                entityName = ((Customers_Contracts)ara).CustomerContractID.ToString();
                            }

                            if (ara is Customers_Contacts)
                            {
                                entityName = ((Customers_Contacts)ara).ContactID.ToString();
                            }

                            if (ara is Projects)
                            {
                                entityName = ((Projects)ara).ProjectID.ToString();
                            }

                            if (ara is Sales_Invoices)
                            {
                                entityName = ((Sales_Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Purchase_Invoices)
                            {
                                entityName = ((Purchase_Invoices)ara).InvoiceID.ToString();
                            }

                            if (ara is Credit_Notes)
                            {
                                entityName = ((Credit_Notes)ara).CreditNoteID.ToString();
                            }

                            if (ara is mibetix.shared.ModelsAuthCore.ProfileData)
                            {
                                entityName = ((mibetix.shared.ModelsAuthCore.ProfileData)ara).Profile.UserID.ToString();
                            }

                            if (ara is JobRequests)
                            {
                                entityName = ((JobRequests)ara).RequestID.ToString();
                            }
                            


                            // Same record as the data sheet pass, built from the instructions
                            // file.
                            var args = new mibetix.shared.ModelsEx.addDocAzureRetData()
                            {
                                fileSize = MS.Length,
                                baseEntity = ara.GetType().Name,
                                name = fileName,
                                description = fileName,
                                ext = ext,
                                totalContainerSize = containerSize,
                                isImage = false,
                                isProject = false,
                                isPlan = false,
                                isImportPriceList=true,
                                entityID = entityName
                            };

                            await httpService.setToken();
                            var result =
                                await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", args, jsonOptions())).Content
                                    .ReadFromJsonAsync<mibetix.shared.ModelsEx.addDocAzureRetRetData>(jsonOptions());
                              
                            if (result.data != -1)
                            {
                                var b = false;
                                var c = false;
                                                                  
                                MS.Seek(0, SeekOrigin.Begin);
                            
                                // Instruction files also go through the image loader; undecodable
                                // content skips both uploads for this item.
                                var thumStr = ResizeImage(MS);
                                MS.Seek(0, SeekOrigin.Begin);
                                         
                                
                                using (var formData = new MultipartFormDataContent())
                                {
                                    var fileContent = new StreamContent(MS);

                                    formData.Add(fileContent, fileName, result.data.ToString() + ext);

                                    await httpService.setToken();
                                    b = await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData))
                                        .Content
                                        .ReadFromJsonAsync<bool>(jsonOptions());
                                    
                                    
                                    
                                    thumStr.Seek(0, SeekOrigin.Begin);
                                    using (var formData2 = new MultipartFormDataContent())
                                    {
                                        var fileContent2 = new StreamContent(thumStr);

                                        formData2.Add(fileContent2, fileName, result.data.ToString() + ext);

                                        await httpService.setToken();
                                        c = await (await _httpClient.PostAsync("/UploadFileToStorageThumbAPIImage", formData2))
                                            .Content
                                            .ReadFromJsonAsync<bool>(jsonOptions());
                                        thumStr.Close();
                                        if (b)
                                        {
                                            await httpService.setToken();
                                            var company =
                                                await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", jsonOptions());
                                            // Same fire-and-forget subscription check and
                                            // one-second pause as the other passes.
                                            _ = Task.Run(() => checkSubscription(company));
                                            await Task.Delay(1000);
                                        }
                                    }
                                  
                                }
                            }

                            MS.Close();
                            continue;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return true;
        }
        
         /// <summary>
         /// Updates the storage add-on unless the company is still within its trial. It runs when
         /// SubscriptionStatus is not 0, or when the trial end plus the leeway days has passed.
         /// </summary>
         private async Task checkSubscription(mibetix.shared.ModelsAuthCore.Companies company)
        {
            // Example: status 0 with a trial ending in 3 days means no update; status 0 with a
            // trial whose end plus leeway has passed means the update runs.
            if (!((company.SubscriptionStatus == 0 &&
                   company.TrialEndDate.AddDays(mibetix.shared.ModelsEx.trialInfoData.additionalLeeWay) >
                   DateTime.Now)))
            {
                // The add-on is computed first, with its own requests, and sent along with the
                // company's catalog code.
                var args = new mibetix.shared.ModelsEx.UpdateStorageSubscriptionAddonData { accountCode = company.CompanyCatalog, newAddon = await UpdateSubscriptionAddonStorage() };
                await httpService.setToken();
                // The returned subscription is read but not used.
                var dd = await (await _httpClient.PutAsJsonAsync("/UpdateStorageSubscriptionAddon", args, jsonOptions()))
                    .Content.ReadFromJsonAsync<mibetix.shared.ModelsEx.MYSSubscription>(jsonOptions());
            }
        }
        
        /// <summary>
        /// Builds the storage add-on for the company's current plan: the add-on code depends on the
        /// plan code suffix, the price on the country, and the quantity on the storage used.
        /// Returns null when the company has no subscription.
        /// </summary>
        private async Task<mibetix.shared.ModelsEx.MYSPlanAddOn> UpdateSubscriptionAddonStorage()
        {
            await httpService.setToken();
            var company = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", jsonOptions());
            await httpService.setToken();
            // A null subscription skips everything and leads to the null return at the end.
            var subscription = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsEx.MYSSubscription>("/GetSubscriptionForCompany", jsonOptions());
            if (subscription != null)
            {
                // Case-insensitive test: plan codes ending in "-AN" or "-an" use the "-an" add-on
                // code.
                var s =subscription.Plan.PlanCode.ToUpperInvariant().EndsWith("-AN");
                // Country ID selects both the currency symbol and the price currency below.
                var Cid = company.CompanyCountry.CountryID;

                float? amount;
                // Every switch branch overwrites this default.
                string currencyText="GBP";
                if (s == false)
                {
                    await httpService.setToken();
                    var financials = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>("/GetAddonsList", jsonOptions());
                    // Finds the add-on by exact code; a missing add-on gives null and the first
                    // tier read below then throws.
                    var forData = financials.FirstOrDefault(x => x.Code == "uk-mys-stor");

                    // IDs 1 to 4 map to AUD, CAD, USD and GBP; any other ID uses GBP.
                    switch (Cid)
                    {
                        case 1://Australia
                            currencyText = "$";
                            // The first tier's unit amount is multiplied by 100 to give cents, so
                            // 2.50 becomes 250.
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD")
                                .UnitAmount*100;
                            break;
                        case 2://canada
                            currencyText = "$";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD")
                                .UnitAmount*100;
                            break;
                        case 3://USA
                            currencyText = "$";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD")
                                .UnitAmount*100;
                            break;
                        case 4://UK
                            currencyText = "£";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP")
                                .UnitAmount*100;
                            break;
                        default://UK
                            currencyText = "£";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP")
                                .UnitAmount*100;
                            break;
                    }
                    await httpService.setToken();
                    // Total container size in bytes.
                    var totUsedStor = await _httpClient.GetFromJsonAsync<long>("/getContainerSize", jsonOptions());
                    // Divides by 1000 three times to give decimal gigabytes, so 2,600,000,000
                    // bytes gives 2.6.
                    var totNewStor = ((totUsedStor / 1000.00) / 1000.00) / 1000.00;
                    // Convert.ToInt32 rounds to the nearest whole number, with halves going to the
                    // even neighbour: 2.6 gives 3 and 2.5 gives 2.
                    return new mibetix.shared.ModelsEx.MYSPlanAddOn
                    {
                        AmountCents = amount,
                        Currency = currencyText,
                        AddonCode = "uk-mys-stor",
                        AddonName = "Document Storage",
                        DefaultQuantity = Convert.ToInt32(totNewStor)
                    };
                }
                else
                {
                    await httpService.setToken();
                    var financials = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>("/GetAddonsList", jsonOptions());
                    // Plans ending in "-AN" look up the "uk-mys-stor-an" add-on instead; the
                    // country and size logic is the same.
                    var forData = financials.FirstOrDefault(x => x.Code == "uk-mys-stor-an");
                    switch (Cid)
                    {
                        case 1://Australia
                            currencyText = "$";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD")
                                .UnitAmount*100;
                            break;
                        case 2://canada
                            currencyText = "$";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD")
                                .UnitAmount*100;
                            break;
                        case 3://USA
                            currencyText = "$";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD")
                                .UnitAmount*100;
                            break;
                        case 4://UK
                            currencyText = "£";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP")
                                .UnitAmount*100;
                            break;
                        default://UK
                            currencyText = "£";
                            amount = (float?)forData.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP")
                                .UnitAmount*100;
                            break;
                    }
                    await httpService.setToken();
                    var totUsedStor = await _httpClient.GetFromJsonAsync<long>("/getContainerSize", jsonOptions());
                    var totNewStor = ((totUsedStor / 1000.00) / 1000.00) / 1000.00;
                    return new mibetix.shared.ModelsEx.MYSPlanAddOn
                    {
                        AmountCents = amount,
                        Currency = currencyText,
                        AddonCode = "uk-mys-stor-an",
                        AddonName = "Document Storage",
                        DefaultQuantity = Convert.ToInt32(totNewStor)
                    };
                }
            }
            else
            {
                // No subscription means no add-on is built.
                return null;
            }
        }
        
        /// <summary>
        /// Parses the address and accepts only http and https schemes; a relative address or a null
        /// value throws from the Uri constructor, and any other scheme throws an ArgumentException.
        /// </summary>
        private static Uri documentUri(string value)
        {
            var uri = new Uri(value);
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                throw new ArgumentException("Only http and https addresses can be imported.", nameof(value));
            }
            return uri;
        }

        /// <summary>
        /// Decodes an image of any format the library recognises and returns a JPEG at a quarter of
        /// the original width and height. The returned stream is left positioned after the JPEG
        /// bytes, so callers must rewind it before reading.
        /// </summary>
        public static System.IO.MemoryStream ResizeImage(System.IO.Stream imgArray, int width = 0)
        {
            var MS = new System.IO.MemoryStream();
          
            // Reads from the input's current position, which is why callers rewind their streams
            // first; undecodable data throws.
            using (var image = SixLabors.ImageSharp.Image.Load(imgArray, out IImageFormat format))
            {
              
                // Resize image
               var resizeOptions = new SixLabors.ImageSharp.Processing.ResizeOptions();
               
               // Original dimensions, read before the image is changed.
               double maxWidth = image.Width;
               double maxHeight = image.Height;
                 
                // Example: 1200x800 becomes 300x200; 1001 pixels wide gives 250.25, which rounds
                // to 250. The crop rectangle equals the new size, so the whole resized image is
                // kept.
                image.Mutate(i => i
                    .Resize(Convert.ToInt32(maxWidth / 4), Convert.ToInt32(maxHeight / 4))
                    .Crop(new SixLabors.ImageSharp.Rectangle(0, 0, Convert.ToInt32(maxWidth / 4), Convert.ToInt32(maxHeight / 4))));
               
                // Quality 60 keeps thumbnails small; the output is always JPEG whatever the input
                // format.
                JpegEncoder encoder = new JpegEncoder();
                encoder.Quality = 60;
                image.SaveAsJpeg(MS, encoder);

                // The image is disposed when the using block exits; the returned stream is
                // separate and stays open.
                return MS;
            }
        }
        
        
        
        /// <summary>
        /// Starts hiding the dialog without awaiting it and reports a fixed cancellation message
        /// through dialogClosed right away.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();

            dialogClosed("User cancelled import");
        }

        #region "Authentication"

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Releases only the JS interop reference; the grid collections are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears the four page collections and the toolbar, then releases the JS interop
        /// reference. Null checks allow disposal before any page has been built or before the first
        /// render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }

            if (GridDataC != null)
            {
                GridDataC.Clear();
            }

            if (GridDataA != null)
            {
                GridDataA.Clear();
            }

            if (GridDataS != null)
            {
                GridDataS.Clear();
            }

            // toolBarForSpare is initialised at construction and only ever replaced with new
            // lists, so Clear here has a list to act on.
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Performs the same clean-up as DisposeAsync, for callers that dispose synchronously; the
        /// release is safe to repeat.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }

            if (GridDataC != null)
            {
                GridDataC.Clear();
            }

            if (GridDataA != null)
            {
                GridDataA.Clear();
            }

            if (GridDataS != null)
            {
                GridDataS.Clear();
            }

            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion

    }
}
