/*
 * A Blazor page that lists one customer's fixed-price job-type mappings in a grid, loads them over
 * HTTP, and opens a child edit dialog to create or change them. setDataForPage or openDialog
 * records the customer in selCustomer and calls setDataSources. That method first rebuilds the
 * shared job-type list and then fetches the mappings into GridData. Deleting through the action
 * menu, or a created callback from the child dialog, reloads the grid from selCustomer. The first
 * render creates the .NET object reference and the action menu, and the dispose methods release
 * both.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Authorization;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Notifications;
using MatBlazor;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using System.Net.Http;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;

[Route("/CRM/CustomerPages/SitesFixedPriceDetailsPage")]
public partial class SitesFixedPriceDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on first render in OnAfterRenderAsync and null before that, which is why every
    /// dispose path checks it before disposing.
    /// </summary>
    private DotNetObjectReference<SitesFixedPriceDetailsPage> ObjectReference;

    private string ToastContent { get; set; } = "Succesfully Saved";

    private string ToastContentE { get; set; } = "You cannot have more than one fixed price with the same job type, please change this item.";

    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }


    [CascadingParameter(Name = "renameFields")]
    List<RenameField>? renameFields { get; set; } = null!;

    [CascadingParameter(Name = "regionalVocab")]
    List<RegionalVocab>? regionalVocab { get; set; } = null!;

    private AlertDialog AlertDialogs;

    [CascadingParameter(Name = "spareDropDowns")]
    private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

    [Parameter]
    public bool isVisExp { get; set; }

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }


    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; } = null!;

    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; } = null!;

    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    /// <summary>
    /// setDataSources replaces this collection with a new one on every load instead of editing it
    /// in place. It is null until the first load, so the dispose methods test it before clearing.
    /// </summary>
    public ObservableCollection<Customers_Activities_Items_Types_Mapping> GridData { get; set; }

    /// <summary>
    /// MoreClick reads the selected rows from this grid, and the created callback calls Refresh on
    /// it after reloading.
    /// </summary>
    SfGrid<Customers_Activities_Items_Types_Mapping> fixedDataGrid;
    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    public List<string> toolBarForSpare = new List<string>();
    /// <summary>
    /// loadActionList adds the single "Delete Price" item here, and MoreClick matches on that exact
    /// text, so the two strings must stay identical.
    /// </summary>
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    /// <summary>
    /// Copied from the cascading isEditing value each time parameters are set.
    /// </summary>
    private bool _isEditing { get; set; }

    [Parameter]
    public string PanelGUID { get; set; }

    private bool _isEnterprise { get; set; }

    private bool _isHierarchy { get; set; }

    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    private SfToast ToastObjE;

    /// <summary>
    /// CreateFixedPrice and editPrice open this child dialog. Its created callback is
    /// CustomersFixedPriceDetailsEditPageDialogCreatedAlert.
    /// </summary>
    SitesFixedPriceDetailsEditPage SitesFixedPriceDetailsEditPageDialog { get; set; }

    public bool CanRender { get; set; } = false;

    public bool CanRenderDetails;

    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    [Parameter]
    public Action<bool> contactCreated { get; set; } = null!;
    SfDialog DialogObj;
    [Inject]
    public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

    [Parameter]
    public Action<bool> dialogClosed { get; set; } = null!;

    public bool firstNameField { get; set; } = false;

    public bool isVisEx { get; set; }
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Forwards straight to fieldUpdatedCasc, so the parent must supply that callback or the Invoke
    /// throws.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }

    EditForm mainForm;

    /// <summary>
    /// Builds an attribute dictionary for splatting onto inputs. When EditSites is false it holds
    /// "disabled" = true, which disables the input. Otherwise it stays empty and adds no attribute.
    /// </summary>
    Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> DisabledField = new Dictionary<string, object>();
        if (permMethods.Permission.EditSites == false)
        {
            DisabledField.Add("disabled", true);
        }
        return DisabledField;
    }

    private SfCheckBox<bool?> expanderCheckbox;

    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        this.StateHasChanged();
    }

    public Customers pageDataEntity;

    public Customers PageData { get; set; } = new Customers();

    private string textVal { get; set; }

    public ValidationMessage<Customers> valMessage;

    /// <summary>
    /// Re-runs validation for one property of PageData. It raises a field-changed notification and
    /// then a validation-state change on the given EditContext. A null field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            FieldIdentifier field = new FieldIdentifier(PageData, fieldN);
            if (field.FieldName != null && field.Model != null)
            {
                args.NotifyFieldChanged(field);
                args.NotifyValidationStateChanged();
            }
        }
    }

    /// <summary>
    /// Tells the parent through dialogClosed that the dialog closed; the parent must supply that
    /// callback.
    /// </summary>
    public async void diaClose(CloseEventArgs arsg)
    {
        dialogClosed.Invoke(true);
    }
    SfSpinner SpinnerObj;

    public bool Checked { get; set; } = true;

    private string target { get; set; } = "#containerSpin";

    public string defVal = "";

    public string nameOfString = "";

    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }

    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    private NominalsDDDialog<NominalCodes> nominalCodesDialog;



    private int? customersID;

    /// <summary>
    /// keypressH sets this when Enter is pressed; none of the code here clears it again.
    /// </summary>
    private bool avoidSaveOnEnter = false;


    private async void onRowUsersChange(int args)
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

    public async void diagClosedAlert(bool args)
    {
        this.StateHasChanged();
    }

    /// <summary>
    /// The data must load before PageData is assigned. setDataForPage reloads only when PageData
    /// differs from the argument, so assigning first would make them equal and skip the load.
    /// </summary>
    public async void openDialog(Customers ro)
    {
        await setDataForPage(ro);
        this.PageData = ro;
        await DialogObj.ShowAsync();
    }

    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    /// <summary>
    /// CreateFixedPrice and editPrice set this flag, request a render and wait one second, all
    /// before they call into the child dialog reference.
    /// </summary>
    public bool showfpricecharge = false;

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; }

    public bool isLookingUp = false;

    private bool selDD;

    private int?[] selectVals;

    private bool iserrorShown;

    [Parameter]
    public int selContact { get; set; }

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Acts only on the "Delete Price" item and passes every currently selected row to deletePrice.
    /// </summary>
    public async void MoreClick(MenuEventArgs args)
    {
        if (args.Item.Text == "Delete Price")
        {
            deletePrice(await fixedDataGrid.GetSelectedRecordsAsync());
        }
    }

    /// <summary>
    /// The selected rows are posted as they are and a failed or false result is reported in a toast. The
    /// grid is then reloaded from selCustomer whatever the outcome.
    /// </summary>
    private async void deletePrice(List<Customers_Activities_Items_Types_Mapping> args)
    {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        System.Text.Json.JsonSerializerOptions options = new System.Text
                                               .Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = System.Text.Json.Serialization
                               .ReferenceHandler.Preserve,

            MaxDepth = 128,
        };

        // ReferenceHandler.Preserve writes $id/$ref metadata for shared object references, so the
        // endpoint must read that same format.
        var result = await _httpClient.PostAsJsonAsync(
           "/DeleteCustomerJobTypesMapping", args, options, cancellationToken);
        // p stays false when the status is not a success, so an HTTP error and a false body both
        // lead to the toast below.
        bool p = false;
        if (result.IsSuccessStatusCode)
        {
            p = await result.Content.ReadFromJsonAsync<bool>(
                      options, cancellationToken);
        }
        if (!p && ToastObjE != null)
        {
            await ToastObjE.ShowAsync(new ToastModel { Content = "The price could not be deleted." });
        }

        // Reloads from selCustomer, which setDataForPage must have set earlier.
        await setDataSources(selCustomer);

    }



    public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
    {
        this.StateHasChanged();
    }

    /// <summary>
    /// Reloads the mappings for the stored customer before refreshing the grid, so a newly created
    /// price appears.
    /// </summary>
    public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args)
    {
        await setDataSources(selCustomer);
        fixedDataGrid.Refresh();
        this.StateHasChanged();
    }

    /// <summary>
    /// Passes null as the mapping, where editPrice passes the row being edited.
    /// </summary>
    public async void CreateFixedPrice(MouseEventArgs args)
    {
        showfpricecharge = true;
        await InvokeAsync(() => StateHasChanged());
        await Task.Delay(1000);
        SitesFixedPriceDetailsEditPageDialog.openDialog(PageData, null);
    }

    private async void editPrice(Customers_Activities_Items_Types_Mapping args)
    {
        showfpricecharge = true;
        await InvokeAsync(() => StateHasChanged());
        await Task.Delay(1000);
        SitesFixedPriceDetailsEditPageDialog.openDialog(PageData, args);
    }

    /// <summary>
    /// Appends without clearing, and in this code it runs only on first render, so the menu ends up
    /// with one item.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem()
        {
            Text = "Delete Price"

        });
    }

    public async void tabSelected()
    {

    }

    public async void tabSelectedReload()
    {
    }

    private Customers selCustomer { get; set; }

    /// <summary>
    /// Always stores the customer in selCustomer, but reloads only when it is a different reference
    /// from PageData, and returns true either way. PageData starts as a new Customers(), so the
    /// first call with a real customer always loads.
    /// </summary>
    public async Task<bool> setDataForPage(Customers selectedCustomer)
    {
        selCustomer = selectedCustomer;
        if (PageData != selectedCustomer)
            await setDataSources(selectedCustomer);
        return true;
    }

    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;


    }

    /// <summary>
    /// Rebuilds the job-type list, then fetches the mappings whose ParentID is the customer's
    /// CustomerID. For example, CustomerID 42 requests "/SearchCustomerJobTypes?ParentID=42".
    /// GetFromJsonAsync throws on a non-success status, so on failure GridData keeps its previous
    /// collection.
    /// </summary>
    public async Task<bool> setDataSources(Customers selectedContacts)
    {
        await loadJobTypeList();

        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        System.Text.Json.JsonSerializerOptions options = new System.Text
                                               .Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = System.Text.Json.Serialization
                               .ReferenceHandler.Preserve,

            MaxDepth = 128,
        };
        this.GridData = new ObservableCollection<Customers_Activities_Items_Types_Mapping>(
    await _httpClient.GetFromJsonAsync<List<Customers_Activities_Items_Types_Mapping>>(
                        "/SearchCustomerJobTypes?ParentID=" + selectedContacts.CustomerID.ToString(),
                        options, cancellationToken));

        StateHasChanged();

        return true;
    }

    /// <summary>
    /// Id and display-text pair built from each Activities_Items_Types entry.
    /// </summary>
    public class JobTypeL
    {
        public long? ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Static, so every instance of this page shares one list. loadJobTypeList clears it before
    /// each load, so it holds one copy of every job type.
    /// </summary>
    static List<JobTypeL> _acttypes = new List<JobTypeL>();

    /// <summary>
    /// Called at the start of every setDataSources, including after each create and delete, so the
    /// shared job-type list is rebuilt on every refresh.
    /// </summary>
    private async Task loadJobTypeList()
    {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        System.Text.Json.JsonSerializerOptions options = new System.Text
                                               .Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = System.Text.Json.Serialization
                               .ReferenceHandler.Preserve,

            MaxDepth = 128,
        };

        List<Activities_Items_Types> custD = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>(
    "/GetActivityItemTypes",
                        options, cancellationToken);

        // The clear comes after the fetch, so if the request throws, the previous contents of the
        // shared list are kept.
        _acttypes.Clear();
        foreach (var c in custD)
        {
            _acttypes.Add(new JobTypeL()
            {
                ID = c.ActivityItemTypeID,
                Text = c.Name
            });
        }
    }

    void OnBtnClicked()
    {
        DialogObj.HideAsync();
    }

    private async void OnClicked()
    {
    }

    public async Task<bool> setDropdownSources()
    {
        return true;
    }

    /// <summary>
    /// Flips isVisEx whatever the argument holds. It reports the new checked value together with
    /// PanelGUID to expanderChanged only when that value is not null. For example, checking the box
    /// calls expanderChanged(true, PanelGUID), and then fieldUpdatedCasc always fires.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }

        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();

    }

    /// <summary>
    /// All setup happens only on the first render: the object reference, visibility state, render
    /// flags and the action menu.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        if (firstRender == true)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            // The isVisExp parameter is copied just once, so later parameter changes do not reach
            // isVisEx; after that, only exvisCheckChanged toggles it.
            isVisEx = isVisExp;
            CanRenderDetails = true;

            Console.WriteLine("initcontdetails");

            if (ExpanderChangedd == true)
            {
                ExpanderChangedd = false;

            }

            CanRender = true;
            await loadActionList();
        }
    }

    public async void setFocused(bool args)
    {
    }

    /// <summary>
    /// Rebuilds PageData.HierarchyCompanyLookup from scratch behind the spinner, after a two-second
    /// wait. A null array leaves it as an empty collection. Each id fetches its hierarchy
    /// definition and adds one lookup entry. For example, ids {3, 3} make two requests but add only
    /// one entry.
    /// </summary>
    public async void hierarchySet(int?[] args)
    {
        await SpinnerObj.ShowAsync();
        await Task.Delay(2000);

        if (args == null)
        {
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
        }
        else
        {

            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            foreach (int HCLID in args)
            {


                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                System.Text.Json.JsonSerializerOptions options = new System.Text
                                                       .Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = System.Text.Json.Serialization
                                       .ReferenceHandler.Preserve,

                    MaxDepth = 128,
                };
                var p = await _httpClient.GetFromJsonAsync<
               HierarchyDefinitions>(
                   "/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(),
                 options, cancellationToken);

                HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                // StockID and the definition id are set only when PageData's runtime type is
                // exactly Customers. For any other type, the entry keeps its default values.
                if (PageData.GetType() == typeof(mibetix.shared.ModelsCore.Customers))
                {
                    HCL.StockID = PageData.CustomerID;
                    HCL.CompanyHierarchyDefinitionsID = p.HierarchyDefinitionID;
                }

                // Skips any definition id that is already present, so each definition appears at
                // most once.
                if (PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID) == false)
                {
                    PageData.HierarchyCompanyLookup.Add(HCL);
                }
            }
        }

        await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Releases only the object reference and leaves GridData and ActionItems as they are.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Performs the same cleanup as Dispose: it clears the grid data and action menu and releases
    /// the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {

        if (GridData != null)
        {

            GridData.Clear();
        }

        ActionItems.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }


    public async void Dispose()
    {

        if (GridData != null)
        {

            GridData.Clear();
        }

        ActionItems.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
