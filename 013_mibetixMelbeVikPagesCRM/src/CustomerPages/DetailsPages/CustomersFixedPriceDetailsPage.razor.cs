/*
 * A Blazor page component that lists a customer's fixed-price job type mappings in a grid and lets
 * the user create, edit or delete them. setDataForPage records the selected customer, and for a
 * new customer object it calls setDataSources, which first refills the shared job type name list
 * and then fetches the customer's mappings into GridData. Create and edit set canshowfixed,
 * re-render and, off mobile, wait before opening the edit dialog; that dialog's created callback
 * reloads the grid. Deleting posts the grid's selected rows and reloads for selCustomer, so
 * setDataForPage must have run first. hierarchySet rebuilds PageData's hierarchy links from the
 * chosen IDs.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;
[Route("/CRM/CustomerPages/CustomersFixedPriceDetailsPage")]
public partial class CustomersFixedPriceDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on first render in OnAfterRenderAsync and disposed by DisposeOld, Dispose and
    /// DisposeAsync.
    /// </summary>
    DotNetObjectReference<CustomersFixedPriceDetailsPage> ObjectReference;
    /// <summary>
    /// Its selected records are what MoreClick sends to deletePrice, and it is refreshed after the
    /// edit dialog reports a new price.
    /// </summary>
    SfGrid<Customers_Activities_Items_Types_Mapping> fixedDataGrid;

    GenericEditListDialog<Job_Titles> jobTitlesDialog;
    GenericEditListDialog<Regions> regionTitlesDialog;
    GenericEditListDialog<Departments> departmentTitlesDialog;

    GenericEditListDialog<StockCategory> stockcategoryDialog;
    AlertDialog AlertDialogs;
    mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<StockCategory> invCatDD;
    mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<Regions> regionDD;
    mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<Departments> departmentDD;

    /// <summary>
    /// Shows the delete failure message; deletePrice uses it only when it is not null.
    /// </summary>
    SfToast ToastObjE;
    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentE { get; set; } = "You cannot have more than one fixed price with the same job type, please change this item.";
    SfDialog DialogObj;
    EditForm mainForm;
    public List<string> toolBarForSpare = new List<string>();
    [Inject]
    HttpService httpService { get; set; }

    [Inject]
    HttpClient _httpClient { get; set; }

    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }

    [CascadingParameter(Name = "spareDropDowns")]
    private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

    [Parameter]
    public bool isVisExp { get; set; } = false;
    SfCheckBox<bool?> expanderCheckbox;
    public Customers pageDataEntity;

    /// <summary>
    /// Replaced by openDialog after the grid data loads; passed to the edit dialog and changed in
    /// place by hierarchySet.
    /// </summary>
    public Customers PageData { get; set; } = new Customers();

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    public ValidationMessage<Customers> valMessage;

    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
    SfSpinner SpinnerObj;

    NominalsDDDialog<NominalCodes> nominalCodesDialog;

    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; }
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
    /// <summary>
    /// Null until the first setDataSources call, then replaced as a whole on each reload rather
    /// than merged.
    /// </summary>
    public ObservableCollection<Customers_Activities_Items_Types_Mapping> GridData { get; set; }

    private int? customersID;
    /// <summary>
    /// keypressH sets this when the key pressed is Enter.
    /// </summary>
    private bool avoidSaveOnEnter = false;


    /// <summary>
    /// Lookup row for the grid's job type names: ID holds an ActivityItemTypeID and Text its name.
    /// </summary>
    public class JobTypeL
    {
        public long? ID { get; set; }
        public string Text { get; set; }
    }

    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Set to true by CreateFixedPrice and editPrice before the edit dialog is opened.
    /// </summary>
    public bool canshowfixed = false;
    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// Copied from the cascading isEditing value each time parameters are set.
    /// </summary>
    private bool _isEditing { get; set; }

    [Parameter]
    public string PanelGUID { get; set; }

    private bool _isEnterprise { get; set; } = false;

    private bool _isHierarchy { get; set; } = false;

    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    [Inject] public NavigationManager NavigationManager { get; set; }

    CustomersFixedPriceDetailsEditPage CustomersFixedPriceDetailsEditPageDialog { get; set; }
    public bool CanRender { get; set; } = false;

    public bool CanRenderDetails;

    public bool Checked { get; set; } = true;

    private string target { get; set; } = "#containerSpin";

    public string defVal = "";
    public string nameOfString = "";

    private bool selDD;
    private int?[] selectVals;
    private bool iserrorShown;

    /// <summary>
    /// Stays true until 1500 ms after the first render.
    /// </summary>
    public bool notloaded { get; set; } = true;

    [Inject] public IJSRuntime JsRuntime { get; set; }

    [Parameter]
    public Action<bool> contactCreated { get; set; }


    [Inject]
    public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    public bool firstNameField { get; set; } = false;



    public bool isVisEx { get; set; }

    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Ignores arg and always passes true up; fieldUpdatedCasc is invoked without a null check, so
    /// the parent must supply it.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }


    /// <summary>
    /// Builds an attribute dictionary for splatting onto inputs: empty normally, or holding
    /// disabled=true only when the EditCustomers permission is false.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> d = new Dictionary<string, object>();

        if (permMethods.Permission.EditCustomers == false) d.Add("disabled", true);

        return d;

    }

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    string textVal { get; set; }
    /// <summary>
    /// Builds a FieldIdentifier for the named property on PageData, tells the EditContext the field
    /// changed and re-runs validation; a null fieldN does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {


            FieldIdentifier f = new FieldIdentifier(PageData, fieldN);

            if (f.FieldName != null)
            {
                if (f.Model != null)
                {
                    args.NotifyFieldChanged(f);
                    args.NotifyValidationStateChanged();
                }

            }
        }
    }



    /// <summary>
    /// Forwards the close to the parent's dialogClosed callback, always with true.
    /// </summary>
    public async void diaClose(CloseEventArgs arsg)
    {
        dialogClosed.Invoke(true);
    }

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


    public bool isLookingUp;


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
    /// setDataForPage runs before PageData is assigned, so it compares the old PageData with ro (by
    /// reference, unless Customers overloads !=); opening the same customer object twice skips the
    /// second fetch.
    /// </summary>
    public async void openDialog(Customers ro)

    {

        await setDataForPage(ro);
        PageData = ro;

        await DialogObj.ShowAsync();

    }

    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; } = false;

    [Parameter] public int selContact { get; set; }



    protected override async Task OnInitializedAsync()
    {

    }



    public async void MoreClick(MenuEventArgs args)
    {
        // The text must match exactly; "Delete Price" is the only item loadActionList adds.
        if(args.Item.Text== "Delete Price")
        {
            deletePrice(await fixedDataGrid.GetSelectedRecordsAsync());
        }
    }

    /// <summary>
    /// Sends the rows as given; an empty selection still produces a POST and a reload.
    /// </summary>
    private async void deletePrice(List<Customers_Activities_Items_Types_Mapping> args)
    {
        await httpService.setToken();
        // A default CancellationToken can never be cancelled.
        CancellationToken cts = new CancellationToken();

        // Preserve reference handling writes $id/$ref metadata into the request, and the same
        // options are used to read the reply.
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        };


        // All selected rows go in one POST. A failed or false reply is reported in a toast, and
        // the grid is reloaded for selCustomer whatever the result.
        HttpResponseMessage httpCSE = await _httpClient.PostAsJsonAsync<List<Customers_Activities_Items_Types_Mapping>>("/DeleteCustomerJobTypesMapping", args, options, cts);
      // The body is read only on a success status; p is true only when the server answers true.
      bool p = httpCSE.IsSuccessStatusCode && await httpCSE.Content.ReadFromJsonAsync<bool>(options);
      if (!p && ToastObjE != null)
      {
          await ToastObjE.ShowAsync(new ToastModel { Content = "The price could not be deleted." });
      }

        // Reloads for selCustomer, which stays null until setDataForPage has run.
        await setDataSources(selCustomer);
    }

    public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Reloads GridData for the current customer, then refreshes the grid so it redraws the new
    /// collection.
    /// </summary>
    public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args)
    {
        await setDataSources(selCustomer);
        fixedDataGrid.Refresh();

        StateHasChanged();
    }

    /// <summary>
    /// Re-renders with canshowfixed set, waits 1000 ms on non-mobile platforms, then opens the edit
    /// dialog with null where editPrice passes a row.
    /// </summary>
    public async void CreateFixedPrice(MouseEventArgs args)
    {
        //setup variable to prevent the tab refreshing page
        canshowfixed = true;
        await InvokeAsync(StateHasChanged);

        if (OperatingSystem.IsAndroid() != true && OperatingSystem.IsIOS() != true)
        {
            await Task.Delay(1000);
        }
        //then show the dialog
        CustomersFixedPriceDetailsEditPageDialog.openDialog(PageData, null);
        

    }
    /// <summary>
    /// Same sequence as CreateFixedPrice, but the dialog is opened with the chosen mapping row.
    /// </summary>
    private async void editPrice(Customers_Activities_Items_Types_Mapping args)
    {
        //setup variable to prevent the tab refreshing page
        canshowfixed = true;
        await InvokeAsync(StateHasChanged);

        if (OperatingSystem.IsAndroid() != true && OperatingSystem.IsIOS() != true)
        {
            await Task.Delay(1000);
        }
        //then show the dialog
        CustomersFixedPriceDetailsEditPageDialog.openDialog(PageData, args);
    }



    /// <summary>
    /// Filled on first render by loadActionList and cleared on dispose.
    /// </summary>
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    /// <summary>
    /// Appends without clearing, so each call would add another "Delete Price"; OnAfterRenderAsync
    /// calls it only on the first render.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Delete Price" });
    }

    public ScreenSizeJSInterop JSscreen { get; set; }
    /// <summary>
    /// On Android or iOS the link always opens in the same window through JS, whatever openInNewTab
    /// says; elsewhere it opens a new tab through JS, or navigates in-app without a forced reload
    /// and without replacing the history entry.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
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
                await JSscreen.openLink(url, "_blank");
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

    Customers selCustomer { get; set; }
    /// <summary>
    /// selCustomer is updated on every call, even when the fetch is skipped; the result is always
    /// true.
    /// </summary>
    public async Task<bool> setDataForPage(Customers selectedCustomer)
    {
        selCustomer = selectedCustomer;
        if (PageData != selectedCustomer)
        {
            await setDataSources(selectedCustomer);

        }
        return true;
    }




    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }



    /// <summary>
    /// Where we setup the sources required for the page. Typically a singular page worth of results. No need to setup Grids.
    /// </summary>
    /// <param name="selectedContacts"></param>
    /// <returns></returns>
    public async Task<bool> setDataSources(Customers selectedContacts)
    {

        // Loaded first so the job type names are in place before GridData changes and the grid
        // redraws.
        await loadJobTypeList();

        await httpService.setToken();
        CancellationToken cts = new CancellationToken();

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        };


        // The query uses CustomerID from the argument; if the response body is null, the
        // ObservableCollection constructor throws ArgumentNullException.
        ObservableCollection<Customers_Activities_Items_Types_Mapping> tmpLis = new ObservableCollection<Customers_Activities_Items_Types_Mapping>(await _httpClient.GetFromJsonAsync<List<Customers_Activities_Items_Types_Mapping>>("/SearchCustomerJobTypes?ParentID=" + selectedContacts.CustomerID.ToString(), options, cts));

        
        GridData = tmpLis;
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Static, so one list is shared by every instance of this page in the process; each load
    /// clears and refills it.
    /// </summary>
    static List<JobTypeL> _acttypes = new List<JobTypeL>();

    private async Task loadJobTypeList()
    {

            await httpService.setToken();
            CancellationToken cts = new CancellationToken();

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        };


        List<Activities_Items_Types> activityItems = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActivityItemTypes", options, cts);
        // Cleared before refilling, so repeated loads do not duplicate names.
        _acttypes.Clear();
        foreach (Activities_Items_Types c in activityItems)
        {
            // The ID, widened to long, matches JobTypeL.ID to the grid's ForeignKeyField="ID". Each row's
            // ActivityItemTypeID is matched against it to show the job type name.
            _acttypes.Add(new JobTypeL() { ID = c.ActivityItemTypeID, Text = c.Name});

        }


    }

    private void OnBtnClicked()

    {
        // HideAsync is not awaited, so the method returns before the dialog has closed.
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
    /// isVisEx is flipped whatever value arrives; the parent's expanderChanged is told only when
    /// Checked has a value, while fieldUpdatedCasc is always called.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;

        if (args.Checked.HasValue)
        {

            expanderChanged.Invoke(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();
    }

    /// <summary>
    /// All work happens on the first render only: create the JS reference, copy the expander state,
    /// build the action menu, then after 1500 ms clear notloaded and re-render.
    /// </summary>
    protected async override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            isVisEx = isVisExp;
            CanRenderDetails = true;

            Console.WriteLine("initcontdetails");

            if (ExpanderChangedd)
            {
                // Only a local reset; the parent can set this parameter again on its next render.
                ExpanderChangedd = false;

            }

            CanRender = true;

            await loadActionList();
            await Task.Delay(1500);
            notloaded = false;


            StateHasChanged();
        }
    }

    public async void setFocused(bool args)
    {

    }

    /// <summary>
    /// This is to set the data for the page when hierarchy changes are made.
    /// </summary>
    /// <param name="args"></param>
    public async void hierarchySet(int?[]? args)
    {


        // The spinner stays up while one request is made per selected ID, and is hidden at the
        // end.
        await SpinnerObj.ShowAsync();
        if (OperatingSystem.IsAndroid() != true && OperatingSystem.IsIOS() != true)
        {
            //wait some time to prevent the collection being modified...
            await Task.Delay(2000);
        }

        // A null selection leaves PageData with an empty lookup collection.
        if (args == null)
        {
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
        }
        else
        {
            // The collection is rebuilt from scratch, so links no longer selected are dropped.
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            // Each element must have a value, since the loop converts int? to int.
            foreach (int HCLID in args)
            {
                await httpService.setToken();
                CancellationToken cts = new CancellationToken();

                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                HierarchyDefinitions HCLItem = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, cts);

                HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

                // Exact type check; a subclass of Customers would leave StockID and the definition
                // ID unset.
                if (PageData.GetType() == typeof(Customers))
                {
                    // The customer's ID is stored in StockID.
                    HCL.StockID = PageData.CustomerID;
                    HCL.CompanyHierarchyDefinitionsID = HCLItem.HierarchyDefinitionID;
                }




                // Duplicate IDs are kept once; for example, args {5, 5} leaves one entry for
                // definition 5.
                if (PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID) == false)
                {
                    PageData.HierarchyCompanyLookup.Add(HCL);
                }
            }
        }


        await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Disposes only the JS object reference; GridData and ActionItems are left as they are.
    /// </summary>
    public async void DisposeOld()
    {


        //Dispose the reference when the .NET call is no longer needed.
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Same steps as Dispose: empty the grid collection and action menu, then release the JS
    /// reference.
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

    /// <summary>
    /// Synchronous path of the cleanup in DisposeAsync; GridData may still be null if no customer
    /// was ever loaded.
    /// </summary>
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
