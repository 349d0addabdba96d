/*
 * Shows the records linked to one customer record held in PageData: contracts, contacts, sites,
 * assets and invoices, each in its own expandable section with a grid. A section fetches its rows
 * only on its first expand, by posting a search filtered by PageData.CustomerID, and a per-section
 * flag keeps later expands from fetching again. PageData must therefore be loaded through
 * setDataForPage or setDataSources before any section is expanded. The first render can load the
 * customer given by selContact, and then fetches layout lists and an asset status flag. Other
 * handlers choose the default contact, rebuild hierarchy links, save PageData through
 * /UpdateCustomer, open edit dialogs only when the user has permission, and cache renamed grid
 * headers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Customers = mibetix.shared.ModelsCore.Customers;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using System.Text.Json;
using Microsoft.AspNetCore.Http.Features;
using System.IO;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using System.Runtime;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using NominalCodes = mibetix.shared.ModelsCore.NominalCodes;
 
namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;

[Route("/CRM/SitePages/SitesLinkedItemsPage")]
public partial class SitesLinkedItemsPage : ComponentBase, IAsyncDisposable,IDisposable
{
    /// <summary>
    /// Created during the first render and disposed by Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    private DotNetObjectReference<SitesLinkedItemsPage> ObjectReference;
    /// <summary>
    /// Static, so the value fetched from /GetAssetsStatus is shared by every instance of this page
    /// in the process, and each instance's first render overwrites it.
    /// </summary>
    private static bool assstatus;
    private AlertDialog AlertDialogs;
    private SfGrid<Customers_Contracts> contractsDataGrid;
    private SfGrid<MiniCustomerContactSearch> contactsDataGrid;
    private SfGrid<Customers> sitesDataGrid;
    private SfGrid<Assets> assetsDataGrid;
    private SfGrid<InvoiceSimplified> invoicesDataGrid;
    private SfDialog DialogObj;
    private SfCheckBox<bool?> expanderCheckbox;
    private SfAccordion invoiceslinkedExpander;
    public Customers pageDataEntity;
    private SfAccordion contractslinkedExpander;
    private SfAccordion contactslinkedExpander;
    private SfAccordion siteslinkedExpander;
    private SfAccordion assetslinkedExpander;
    private NominalsDDDialog<NominalCodes> nominalCodesDialog;

    /// <summary>
    /// Item model for the single-entry accordion lists near the end of the class; those
    /// initializers set only accId and accName, so customerID stays 0.
    /// </summary>
    public class AccordionData
    {
        public int accId { get; set; }
        public string accName { get; set; }
        public long customerID {  get; set; } 
    }
    #region vars
    public bool isLookingUp;
    /// <summary>
    /// Becomes true only at the end of the first render, after the layout lists and asset status
    /// have been fetched.
    /// </summary>
    public bool CanRenderDetails = false;
    private SfToast ToastObjE;
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }
    [CascadingParameter(Name = "spareDropDowns")]
    private IEnumerable < SpareDropdownValues> _spareDropDownValues { get; set; }
    [Parameter]
    public bool isVisExp { get; set; }
    [Inject] private HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }
    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; }
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }
    /// <summary>
    /// Copied from the cascading isEditing value each time parameters are set.
    /// </summary>
    private bool _isEditing { get; set; }
    [Parameter]
    public string PanelGUID { get; set; }
    private bool _isEnterprise { get; set; }
    private bool _isHierarchy { get; set; } = false;
    /// <summary>
    /// keypressH sets this to true when the Enter key is pressed.
    /// </summary>
    private bool avoidSaveOnEnter { get; set; }

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    private bool selDD { get; set; }
    [Parameter]
    public bool ExpanderChangedd { get; set; }
    [Parameter]
    public int selContact { get; set; }
    public bool Clicked = false;

    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions> { };
    private int?[] selectVals { get; set; }
    /// <summary>
    /// Filled by EditSiteClicked with the full record of the clicked site row before its details
    /// dialog opens.
    /// </summary>
    public Customers selectedCont { get; set; } = new Customers();
    public ScreenSizeJSInterop JSscreen { get; set; }
    CustomersDetails CustomersDetailsDialog;
    ContactsDetails ContactsDetailsDialog;

    /// <summary>
    /// Guard shared by all five Edit*Clicked handlers. They are async void, so without it a second
    /// click during their awaits would start a second fetch or dialog; while one runs, edit clicks
    /// on every grid are ignored.
    /// </summary>
    bool isOpening = false;
    /// <summary>
    /// Each Search* method replaces these collections with new instances instead of changing them
    /// in place; the dispose methods clear them.
    /// </summary>
    public ObservableCollection<Customers_Contracts> ContractsGridData { get; set; }
    public ObservableCollection<MiniCustomerContactSearch> ContactsGridData { get; set; }
    public ObservableCollection<Customers> SitesGridData { get; set; }
    public ObservableCollection<Assets> AssetGridData { get; set; }
    public ObservableCollection<InvoiceSimplified> InvoicesGridData { get; set; }
    [Inject]
    public NavigationManager NavigationManager { get; set; }

    // grids
    private List<string> Tool { get; set; } = new List<string>() { "Search" };
    [Inject] public IJSRuntime JsRuntime { get; set; }
    /// <summary>
    /// Each flag is set to true by its section's expander handler and is not cleared anywhere in
    /// this class.
    /// </summary>
    public bool CanRenderContract { get; set; } = false;
    public bool CanRenderContact { get; set; } = false;
    public bool CanRenderInvoice { get; set; } = false;
    public bool CanRenderCustomer { get; set; } = false;
    public bool CanRenderAsset { get; set; } = false;
    /// <summary>
    /// Chooses which endpoint SearchAssets queries; null is treated the same as false.
    /// </summary>
    private bool? isAllAssetsSites { get; set; } = false;

    [Parameter]
    public Action<bool> contactCreated { get; set; }

    [Inject]
    public ILocalStorageService localStorage { get; set; }

    /// <summary>
    /// The first expand shows the spinner, loads the contracts and then sets isExpandedcontract, so
    /// later expands reuse the loaded rows. The flag is set only after SearchContracts returns, so
    /// if the load throws, the next expand tries again. The method always returns true.
    /// </summary>
    private async Task<bool> contractexpanderclick()
    {
        if (!isExpandedcontract)
        {
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.ShowAsync();
            }
            await SearchContracts(0);
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.HideAsync();
            }
            isExpandedcontract = true;
        }
        if (!CanRenderContract)
        {
            CanRenderContract = true;
        }
        return true;
    }
    /// <summary>
    /// Same load-once pattern as contractexpanderclick, for contacts through SearchContacts.
    /// </summary>
    private async Task<bool> contactexpanderclick()
    {
        if (!isExpandedcontact)
        {
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.ShowAsync();
            }
            await SearchContacts(0);
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.HideAsync();
            }
            isExpandedcontact = true;
        }
        if (!CanRenderContact)
        {
            CanRenderContact = true;
        }
        return true;
    }
    /// <summary>
    /// Same load-once pattern as contractexpanderclick, for child sites through SearchSites.
    /// </summary>
    private async Task<bool> siteexpanderclick()
    {
        if (!isExpandedsite)
        {
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.ShowAsync();
            }
            await SearchSites(0);
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.HideAsync();
            }
            isExpandedsite = true;
        }
        if (!CanRenderCustomer)
        {
            CanRenderCustomer = true;
        }
        return true;
    }
    /// <summary>
    /// Same load-once pattern as contractexpanderclick, for assets. allAssetSiteschecked reloads
    /// assets without checking this flag.
    /// </summary>
    private async Task<bool> assetexpanderclick()
    {
        if (!isExpandedasset)
        {
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.ShowAsync();
            }
            await SearchAssets(0);
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.HideAsync();
            }
            isExpandedasset = true;
        }
        if (!CanRenderAsset)
        {
            CanRenderAsset = true;
        }
        return true;
    }



    /// <summary>
    /// Same load-once pattern as contractexpanderclick, for invoices through SearchInvoices.
    /// </summary>
    private async Task<bool> invoicesexpanderclick()
    {
        if (!isExpandedinvoice)
        {
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.ShowAsync();
            }
            await SearchInvoices(0);
            if (SpinnerObjAc is not null)
            {
                await SpinnerObjAc.HideAsync();
            }
            isExpandedinvoice = true;
        }
        if (!CanRenderInvoice)
        {
            CanRenderInvoice = true;
        }
        return true;
    }
    /// <summary>
    /// Requests up to 10000 invoices with parentCustomerID set to the current customer, with no
    /// text, date or region filter and with totals on. It replaces InvoicesGridData with the
    /// invoices list from the reply.
    /// </summary>
    private async Task SearchInvoices(int searchMode)
    {
        salesInvoiceGetData argss = new shared.ModelsCore.salesInvoiceGetData()
        {
            searchText = "",
            hd = null,
            searchMode = searchMode,
            MaxResults = 10000,
            from = null,
            to = null,
            showTotals = true,
            regions = null,
            parentCustomerID = PageData.CustomerID,
            pageNumber = null
        };




        await httpService.setToken();
        // Property names are case-sensitive, and ReferenceHandler.Preserve writes and reads
        // $id/$ref metadata so that shared or cyclic object graphs round-trip. The same options
        // are used to write the request and read the reply, and every request in this class builds
        // an identical set.
        var optionss = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        salesInvoiceGetDataRet? inv = await (await _httpClient.PostAsJsonAsync("/GetInvoices", argss, optionss)).Content.ReadFromJsonAsync<salesInvoiceGetDataRet>(optionss);

        InvoicesGridData = new ObservableCollection<InvoiceSimplified>(inv.invoices);
    }
    /// <summary>
    /// Both the customer and site flags are set. siteParentID is this page's CustomerID and
    /// customerParentID is left null, with no other filter and a cap of 10000 rows. The customers
    /// list from the reply becomes SitesGridData.
    /// </summary>
    private async Task SearchSites(int searchMode)
    {
        setCustomerSearchData argsd = new shared.ModelsCore.setCustomerSearchData()
        {
            searchText = "",
            hd = null,
            searchMode = searchMode,
            letterNumFilter = null,
            isCustomer = true,
            isSite = true,

            MaxResults = 10000,
            isWithoutContractsFilter = false,
            enableHasContract = false,
            isGroupFilter = false,
            profile = null,
            regions = null,
            stages = null,
            leadSources = null,
            leadStatus = null,
            potentialStatus = null,
            custType = null,
            lastUpdatedDateFrom = null,

            lastUpdatedDateTo = null,
            isRecents = false,
            customerParentID = null,
            siteParentID = PageData.CustomerID,
            groups = null,
            pageNumber = null
        };

        await httpService.setToken();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        setCustomerSearchDataRet result = await (await _httpClient.PostAsJsonAsync("/GetCustSiteSuppSimpleModels", argsd, options)).Content.ReadFromJsonAsync<setCustomerSearchDataRet>(options);
        SitesGridData = new ObservableCollection<Customers>(result.customers);

    }

    /// <summary>
    /// Checkbox change handler. It ignores args and reruns SearchAssets, which reads
    /// isAllAssetsSites, so that field must already hold the new state. StateHasChanged is called
    /// at the end because the grid data is replaced after the event's own render.
    /// </summary>
    public async void allAssetSiteschecked(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        if (SpinnerObjAc is not null)
        {
            await SpinnerObjAc.ShowAsync();
        }
        await SearchAssets(0);
        if (SpinnerObjAc is not null)
        {
            await SpinnerObjAc.HideAsync();
        }
        StateHasChanged();
    }

    /// <summary>
    /// With isAllAssetsSites true, it posts ParentID to /SearchOtherSiteAssets and takes the reply
    /// as a plain List&lt;Assets&gt;. With false or null, it posts an unfiltered asset search with
    /// parentCustomerID to /GetAssets and takes the reply's asss list. Both branches cap results at
    /// 10000 and overwrite the empty starting list.
    /// </summary>
    private async Task SearchAssets(int searchMode)
    {
        List<Assets> Assetss = new List<Assets>();
        if (isAllAssetsSites.HasValue && isAllAssetsSites.Value)
        {
            searchOtherSiteAssetsData sda = new searchOtherSiteAssetsData()
            {
                ParentID = PageData.CustomerID,
                fromDate = null,
                toDate = null,
                MaxResults = 10000,
                SearchText = ""
            };


            await httpService.setToken();
            var optionssas = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            Assetss = await (await _httpClient.PostAsJsonAsync("/SearchOtherSiteAssets", sda, optionssas)).Content.ReadFromJsonAsync<List<Assets>>(optionssas);
        }
        else
        {
            getAssetsData asd = new shared.ModelsCore.getAssetsData()
            {
                searchText = "",
                hd = null,
                searchMode = searchMode,
                MaxResults = 10000,
                asstyp = null,
                asssubtyp = null,
                onRepairFilter = null,
                onSiteFilter = null,
                onHireFilter = null,
                isVehicleFilter = null,
                isEquipmentFilter = null,
                inWarrantyFilter = null,
                inOtherWarrantyFilter = null,
                updatedDateFilterFrom = null,
                updatedDateFilterTo = null,
                parentCustomerID = PageData.CustomerID,
                custAdd = null,
                pageNumber = null
            };

            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            Assetss = (await (await _httpClient.PostAsJsonAsync("/GetAssets", asd, options)).Content.ReadFromJsonAsync<getAssetsDataRet>(options)).asss;
        }

        AssetGridData = new ObservableCollection<Assets>(Assetss);
    }
    /// <summary>
    /// Requests up to 10000 contacts whose parentCustomerID is the current customer, with empty
    /// search text and letter filter. The contacts list from the reply becomes ContactsGridData.
    /// </summary>
    private async Task SearchContacts(int searchMode)
    {
        List<MiniCustomerContactSearch> ContactsGridDatas = new List<MiniCustomerContactSearch>();
        getContactsModel argsC = new shared.ModelsCore.getContactsModel()
        {
            searchText = "",
            HierarchyVal = null,
            searchMode = searchMode,
            letterNumFilter = "",
            MaxResults = 10000,
            parentCustomerID = PageData.CustomerID,
            pageNumber = null
        };


        await httpService.setToken();
        var optionss = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        ContactsGridDatas = (await (await _httpClient.PostAsJsonAsync("/GetContactsAPIMini", argsC, optionss)).Content.ReadFromJsonAsync<getContactsMiniModelRet>(optionss)).contacts;

        ContactsGridData = new ObservableCollection<MiniCustomerContactSearch>(ContactsGridDatas);
    }

    /// <summary>
    /// Requests up to 10000 contracts for the current customer, with every date, type and expiry
    /// filter null and parentAssetID null. The contrs list from the reply becomes
    /// ContractsGridData.
    /// </summary>
    private async Task SearchContracts(int searchMode)
    {
        getContractsData argss = new shared.ModelsCore.getContractsData()
        {
            searchText = "",
            hd = null,
            searchMode = searchMode,
            MaxResults = 10000,
            startDateFrom = null,
            startDateTo = null,
            endDateFrom = null,
            endDateTo = null,
            nextBillFrom = null,
            nextBillTo = null,
            lastBillFrom = null,
            lastBillTo = null,
            contypes = null,
            c = null,
            actty = null,
            searchExpiring = null,
            searchNotStarted = null,

            parentCustomerID = PageData.CustomerID,
            parentAssetID = null,
            pageNumber = null
        };

        await httpService.setToken();
        var optionss = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        getContractsDataRet result = await (await _httpClient.PostAsJsonAsync("/GetContracts", argss, optionss)).Content.ReadFromJsonAsync<getContractsDataRet>(optionss);

        ContractsGridData = new ObservableCollection<Customers_Contracts>(result.contrs);


    }


    /// <summary>
    /// Returns an attribute dictionary: empty when the user has EditSites permission, otherwise a
    /// single "disabled" entry set to true.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> nv = new Dictionary<string, object>();

        if (!permMethods.Permission.EditSites)
        {
            nv.Add("disabled", true);
        }

        return nv;
    }
    /// <summary>
    /// args is the contact ID chosen as the default. The contacts are fetched again instead of read
    /// from ContactsGridData, and then PageData is saved through /UpdateCustomer.
    /// </summary>
    public async void checkChange(int args)
    {
        

        getContactsModel argsd = new shared.ModelsCore.getContactsModel()
        {
            searchText = "",
            HierarchyVal = null,
            searchMode = 0,
            letterNumFilter = "",
            MaxResults = 10000,
            parentCustomerID = PageData.CustomerID,
            pageNumber = null
        };


        await httpService.setToken();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        var contactss = await (await _httpClient.PostAsJsonAsync("/GetContactsAPIMini", argsd, options)).Content.ReadFromJsonAsync<getContactsMiniModelRet>(options);


        // Cleared first, so the ID stays null unless a fetched contact matches. Example: with args
        // 42 and contacts 17, 42 and 58, only 42 is flagged and DefaultCustomerContactsID becomes
        // 42. With args 99, none match and it stays null.
        PageData.DefaultCustomerContactsID = null;
        // The isDefaultCustomerContacts flags change only on this local list. The update request
        // carries PageData, and the change it contains is DefaultCustomerContactsID.
        foreach (var con in contactss.contacts)
        {
            if (con.ContactID != args)
            {
                con.isDefaultCustomerContacts = false;
            }
            else
            {
                con.isDefaultCustomerContacts = true;
                PageData.DefaultCustomerContactsID = args;
            }
        }
        await httpService.setToken();
        var optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        var c = await (await _httpClient.PutAsJsonAsync($"/UpdateCustomer", PageData, optionsy)).Content.ReadFromJsonAsync<bool>(optionsy);

        StateHasChanged();

    }


    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");

    }
    /// <summary>
    /// Marks avoidSaveOnEnter when Enter is pressed; other keys leave it unchanged.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }



    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    protected override async Task OnInitializedAsync()
    {
    }



    /// <summary>
    /// Called last in the first render, so the page re-renders with CanRenderDetails and the
    /// fetched layout lists in place.
    /// </summary>
    private async Task loadActionList()
    {
        StateHasChanged();


    }
    public async void MoreClick(MenuEventArgs args)
    {
    }
    /// <summary>
    /// On Android or iOS, the JS helper always opens the URL with "_self". Elsewhere, openInNewTab
    /// true also goes through the JS helper with "_self", and false uses NavigationManager with
    /// forceLoad and replace both false, which adds a history entry without a full reload.
    /// </summary>
    public async System.Threading.Tasks.Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");
        }
        else
        {
            if (openInNewTab == true)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else
            {
                NavigationManager.NavigateTo(url, false, false);
            }
        }
    }
    public async void tabSelected()
    {
    }

    public async void tabSelectedReload()
    {
    }
    /// <summary>
    /// Synchronous: blocks on .Result for both the POST to /GetRenamedFieldVisAPINA and the read,
    /// and returns the bool from the reply. The type's Name is sent, not its full name.
    /// </summary>
    public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
    {
        httpService.setTokenNA();
        renameFieldData sig = new renameFieldData()
        {
            value = value,
            renameFields = renameFields,
            fieldName = fieldName,
            typeName = _type.Name
        };
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        HttpResponseMessage responseJ = _httpClient.PostAsJsonAsync($"/GetRenamedFieldVisAPINA", sig, options).Result;
        return responseJ.Content.ReadFromJsonAsync<bool>(options).Result;
    }
    /// <summary>
    /// Header cache for GetRenamedField, keyed by type name, default label and field name joined
    /// with "|". It lives as long as this component instance.
    /// </summary>
    private readonly Dictionary<string, string> renamedHeaders = new Dictionary<string, string>();

    /// <summary>
    /// Grid headers in the markup call this with the grid's item type on every grid render. The
    /// first call for a label returns value, loads the label in the background and re-renders;
    /// later renders read the stored label without another request.
    /// </summary>
    public string GetRenamedField(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
    {
        // Example: type Assets, value "Serial" and field "SerialNo" give the key
        // "Assets|Serial|SerialNo".
        string key = _type.Name + "|" + value + "|" + fieldName;
        if (renamedHeaders.TryGetValue(key, out string header))
        {
            return header;
        }
        // The default label is stored before the request starts, so renders made while it is
        // pending find the key and don't send a duplicate request.
        renamedHeaders[key] = value;
        renameFieldDatas sig = new renameFieldDatas()
        {
            value = value,
            renameFields = renameFields,
            regionalVocab = regionalVocab,
            fieldName = fieldName,
            typeName = _type.Name
        };
        // Not awaited, so the header can be returned during render; failures inside
        // LoadRenamedFieldAsync are not seen by this caller.
        _ = LoadRenamedFieldAsync(key, sig);
        return value;
    }

    private async Task LoadRenamedFieldAsync(string key, renameFieldDatas sig)
    {
        httpService.setTokenNA();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
        HttpResponseMessage responseJ = await _httpClient.PostAsJsonAsync($"/GetRenamedFieldNA", sig, options);
        // Replaces the placeholder with the server's label. The next render reads it from the
        // cache, so "Serial" can become whatever label the server returns.
        renamedHeaders[key] = await responseJ.Content.ReadFromJsonAsync<string>(options);
        // Goes through InvokeAsync because this continuation can resume outside the renderer's
        // synchronization context.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Only records that a mouse-down happened, in Clicked.
    /// </summary>
    public async void Down(MouseEventArgs args)
    {
        Clicked = true;
    }

    /// <summary>
    /// Loads the full customer record by ID and always returns true. Unless Customers defines its
    /// own != operator, this compares references, and a freshly deserialized object is never the
    /// same reference as the current PageData.
    /// </summary>
    public async Task<bool> setDataForPage(int selectedCustomerid)
    {
        await httpService.setToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        Customers selectedContacts = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedCustomerid, options);
        if (PageData != selectedContacts)
        {
            await setDataSources(selectedContacts);
        }
        return true;
    }

    /// <summary>
    /// Shows the sites grid spinner, fetches the full record of the clicked site into selectedCont,
    /// and opens CustomersDetailsDialog with its ID and full name when the user has EditSites
    /// permission; otherwise it shows an alert. The spinner is hidden and the guard released at the
    /// end.
    /// </summary>
    protected async void EditSiteClicked(Customers customer)
    {
        if (!isOpening)
        {
            isOpening = true;
            await sitesDataGrid.ShowSpinnerAsync();


            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            selectedCont = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + customer.CustomerID, options);


            if (permMethods.Permission.EditSites)
            {
                await CustomersDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
            }

            await sitesDataGrid.HideSpinnerAsync();
            isOpening = false;

        }
    }

    /// <summary>
    /// Re-renders only; neither argument is read.
    /// </summary>
    public async void detailsDialogClosed(int refresh, bool b)
    {

        StateHasChanged();
    }
    /// <summary>
    /// Shows the assets grid spinner and, when the user lacks EditAssets permission, the
    /// no-permission alert.
    /// </summary>
    protected async void EditAssetClicked(Assets asset)
    {
        if (!isOpening)
        {
            isOpening = true;
            await assetsDataGrid.ShowSpinnerAsync();
            if (!permMethods.Permission.EditAssets)
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit an asset.");
            }
            await assetsDataGrid.HideSpinnerAsync();


            isOpening = false;

        }
    }

    /// <summary>
    /// With EditContacts permission, it sets CanRenderContactDetails and re-renders before calling
    /// openDialog on ContactsDetailsDialog. On non-mobile platforms, a one-second pause runs
    /// between that re-render and the call.
    /// </summary>
    protected async void EditContactClicked(MiniCustomerContactSearch customer)
    {
        if (!isOpening)
        {
            isOpening = true;
            await contactsDataGrid.ShowSpinnerAsync();
            if (permMethods.Permission.EditContacts)
            {

                CanRenderContactDetails = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                await ContactsDetailsDialog.openDialog(customer.ContactID, customer.Fullname);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
            }
            await contactsDataGrid.HideSpinnerAsync();


            isOpening = false;

        }
    }
    /// <summary>
    /// Shows the no-permission alert when the user lacks EditContracts permission; the spinner
    /// shown and hidden here is the sites grid's.
    /// </summary>
    protected async void EditContractClicked(Customers_Contracts customer)
    {
        if (!isOpening)
        {



            isOpening = true;
            await sitesDataGrid.ShowSpinnerAsync();

            if (!permMethods.Permission.EditContracts)
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contract.");
            }

            await sitesDataGrid.HideSpinnerAsync();


            isOpening = false;

        }
    }
    /// <summary>
    /// Shows the invoices grid spinner and, when the user lacks EditInvoices permission, the
    /// no-permission alert.
    /// </summary>
    protected async void EditInvoiceClicked(InvoiceSimplified customer)
    {
        if (!isOpening)
        {
            isOpening = true;
            await invoicesDataGrid.ShowSpinnerAsync();
            if (!permMethods.Permission.EditInvoices)
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a invoice.");
            }
            await invoicesDataGrid.HideSpinnerAsync();


            isOpening = false;

        }
    }
    /// <summary>
    /// Keeps a private copy of the cascading edit flag each time the parent supplies parameters.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;

    }

    /// <summary>
    /// Awaits setDropdownSources, which returns true at once here, then replaces PageData and
    /// re-renders. The sections' load flags are left as they are.
    /// </summary>
    public async Task<bool> setDataSources(Customers selectedContacts)
    {
        await setDropdownSources();
        PageData = selectedContacts;


        StateHasChanged();
        return true;
    }




    /// <summary>
    /// exvisCheckChanged calls this directly with true on every change, so the parent must supply
    /// it.
    /// </summary>
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Flips isVisEx whatever args holds. The checked value is passed to expanderChanged only when
    /// it is not null, and fieldUpdatedCasc is always called. Example: Checked null flips isVisEx
    /// and calls only fieldUpdatedCasc.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked.HasValue)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }

        fieldUpdatedCasc(true);
        StateHasChanged();
    }
    void onRowUsersChange(int args)
    {

    }
    /// <summary>
    /// Layout lists fetched during the first render, for panel IDs 5 and 1.
    /// </summary>
    public List<Companies_LayoutInfo> currentContactCompanyLayoutInfo { get; set; }
    public List<Companies_LayoutInfo> currentCustomerCompanyLayoutInfo { get; set; }
    /// <summary>
    /// The first render runs its steps in order, each awaited: copy isVisExp into isVisEx,
    /// optionally load the customer from selContact, fetch the two layout lists, fetch the asset
    /// status, then enable CanRenderDetails and re-render through loadActionList.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            isVisEx = isVisExp;


            Console.WriteLine("initcontdetails");


            if (ExpanderChangedd == true)
            {
                // Cleared before the load; the first-render block runs once per instance, so the
                // load happens at most once.
                ExpanderChangedd = false;

                await setDataForPage(selContact);
            }

            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", options);

            await httpService.setToken();

            options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            currentCustomerCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=1", options);

            await httpService.setToken();

            options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", options);

            ObjectReference = DotNetObjectReference.Create(this);
            CanRenderDetails = true;
            await loadActionList();
        }
    }

    public string defVal = "";
    public string nameOfString = "";

    /// <summary>
    /// Each accordion list holds a single item with accId 1 and the section's display name.
    /// </summary>
    List<SitesLinkedItemsPage.AccordionData> AccordionItemsSites = new List<SitesLinkedItemsPage.AccordionData>() { new SitesLinkedItemsPage.AccordionData() { accId = 1, accName = "Sites"} };


    List<SitesLinkedItemsPage.AccordionData> AccordionItemsAssets = new List<SitesLinkedItemsPage.AccordionData>() { new SitesLinkedItemsPage.AccordionData() { accId = 1, accName = "Assets"} };
    List<SitesLinkedItemsPage.AccordionData> AccordionItemsContacts = new List<SitesLinkedItemsPage.AccordionData>() { new SitesLinkedItemsPage.AccordionData() { accId = 1, accName = "Contacts"} };
    List<SitesLinkedItemsPage.AccordionData> AccordionItemsContracts = new List<SitesLinkedItemsPage.AccordionData>() { new SitesLinkedItemsPage.AccordionData() { accId = 1, accName = "Contracts"} };


    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    public bool Checked { get; set; } = true;
    public async void setFocused(bool args)
    {
    }

    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string? Name { get; set; }
    }
    private string target { get; set; } = "#containerSpin";
    /// <summary>
    /// Reports the closed dialog to the parent by calling dialogClosed(true) directly.
    /// </summary>
    public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
    {
        dialogClosed(true);

    }

    /// <summary>
    /// Rebuilds PageData.HierarchyCompanyLookup from the selected definition IDs. The spinner is
    /// shown first, followed by a two-second pause on non-mobile platforms. Null args leave an
    /// empty collection. Nothing is saved here; HandleValidSubmit sends PageData later.
    /// </summary>
    public async void hierarchySet(int?[] args)
    {
        await SpinnerObj.ShowAsync();
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) 
        {
            await Task.Delay(2000);
        }
        if (args is null)
        {
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
        }
        else
        {
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();

            // One definition is fetched per ID. Duplicates are skipped by definition ID, so args
            // [3, 3, 7] give two entries.
            foreach (int HCLID in args)
            {


                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                var hd = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID), options);
                HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                // Exact type check: a PageData whose runtime type derives from Customers fails it,
                // and the added entry keeps its default IDs.
                if (PageData.GetType() == typeof(Customers))
                {
                    HCL.StockID = PageData.CustomerID;
                    HCL.CompanyHierarchyDefinitionsID = hd.HierarchyDefinitionID;
                }
                if (PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID) == false)
                {
                    PageData.HierarchyCompanyLookup.Add(HCL);
                }


            }

        }
        await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Returns true immediately; setDataSources awaits it before replacing PageData.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        return true;

    }
    public bool firstNameField { get; set; }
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



    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }



    /// <summary>
    /// Puts PageData to /UpdateCustomer and reads a bool. False shows the error toast. Whatever the
    /// result, the parent is then told through additionalDetailsCreated(true) and DialogObj is
    /// hidden.
    /// </summary>
    private async void HandleValidSubmit()
    {
        await httpService.setToken();

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var c = await (await _httpClient.PutAsJsonAsync($"/UpdateCustomer", PageData, options)).Content.ReadFromJsonAsync<bool>(options);
        if (!c)
            await ToastObjE.ShowAsync();


        additionalDetailsCreated(true);
        await DialogObj.HideAsync();
        Console.WriteLine("OnValidSubmit");
    }

    

    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// Starts as an empty Customers and is replaced by setDataSources. Every search and update in
    /// this class reads it, so expanding a section before it is loaded queries with the empty
    /// record's CustomerID.
    /// </summary>
    public Customers PageData { get; set; } = new Customers();

    public async void DisposeOld()
    {
        if(ObjectReference is not null){ ObjectReference?.Dispose(); }
    }
    private EditForm mainForm;
    public ValidationMessage<Customers> valMessage;
    /// <summary>
    /// Builds a FieldIdentifier for the named PageData property and raises field-changed and
    /// validation-state-changed on the EditContext, so validation for that field runs again and the
    /// messages refresh. A null field name does nothing, and the FieldIdentifier constructor would
    /// throw on one.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN is not null)
        {
            FieldIdentifier fileIdentifier = new FieldIdentifier(PageData, fieldN);
            if (fileIdentifier.FieldName != null && fileIdentifier.Model != null)
            {
                args.NotifyFieldChanged(in fileIdentifier);
                args.NotifyValidationStateChanged();
            }
        }
    }

    /// <summary>
    /// Invoked with true by diaClose.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }
  

    /// <summary>
    /// Load-once flag for the invoices section, set by invoicesexpanderclick.
    /// </summary>
    bool isExpandedinvoice = false;
    #endregion

    /// <summary>
    /// Load-once flags for the other four sections, each set only after that section's search
    /// finishes.
    /// </summary>
    private bool isExpandedcontract { get; set; } = false;
    private bool isExpandedcontact { get; set; } = false;
    private bool isExpandedsite { get; set; } = false;
    private bool isExpandedasset { get; set; } = false;
    private bool isExpandedLodaed = false;
    #region Permissions
    /// <summary>
    /// Its Permission flags gate the form attributes and each edit handler.
    /// </summary>
    [Inject] public PermissionsMethodsClient permMethods { get; set; }

    #endregion


    /// <summary>
    /// Spinner that hierarchySet shows while it rebuilds the hierarchy links.
    /// </summary>
    private SfSpinner SpinnerObj;

    /// <summary>
    /// Set to true by EditContactClicked before the contact dialog opens.
    /// </summary>
    public bool CanRenderContactDetails = false;

    public bool isVisEx { get; set; }


    /// <summary>
    /// The section handlers check this for null before showing or hiding it, so data still loads
    /// when no spinner reference is held.
    /// </summary>
    SfSpinner? SpinnerObjAc;

   
    private string textVal { get; set; }

    /// <summary>
    /// Clears every grid collection that has been loaded, clears ActionItems and disposes the JS
    /// object reference. Dispose does the same steps.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (ContractsGridData != null)
        {
            ContractsGridData.Clear();
        }
        if (ContactsGridData != null)
        {
            ContactsGridData.Clear();
        }
        if (SitesGridData != null)
        {
            SitesGridData.Clear();
        }
        if (AssetGridData != null)
        {
            AssetGridData.Clear();
        }
        if (InvoicesGridData != null)
        {
            InvoicesGridData.Clear();
        }
        ActionItems.Clear();
        if (ObjectReference is not null) { ObjectReference?.Dispose(); }

    }


    /// <summary>
    /// Same clearing and disposal as DisposeAsync, for callers that use the synchronous interface.
    /// </summary>
    public async void Dispose()
    {
        if (ContractsGridData != null)
        {
            ContractsGridData.Clear();
        }
        if (ContactsGridData != null)
        {
            ContactsGridData.Clear();
        }
        if (SitesGridData != null)
        {
            SitesGridData.Clear();
        }
        if (AssetGridData != null)
        {
            AssetGridData.Clear();
        }
        if (InvoicesGridData != null)
        {
            InvoicesGridData.Clear();
        }
        ActionItems.Clear();
        if (ObjectReference is not null) { ObjectReference?.Dispose(); }
    }
}
