/*
 * A Blazor component that shows an asset's location history in a grid inside a dialog, deletes
 * selected history rows and opens child dialogs to add or edit a movement or record an uninstall.
 * openDialog goes through setDataForPage to setDataSources, which reloads activity item types and
 * then fetches the asset's history into GridData. After a delete, or when a child dialog reports a
 * creation, setDataSources runs again with selCustomer, the asset last passed to setDataForPage.
 * hierarchySet rebuilds PageData's company hierarchy lookups one definition at a time. Both
 * dispose methods clear the collections and release the DotNetObjectReference made on first
 * render.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
 using Convert = System.Convert;
using Blazored.LocalStorage;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Spinner;
using System.Net.Http;
using System.Net.Http.Json;
using Syncfusion.Blazor.Lists;
namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages;

public partial class AssetsMovementDetailsPage : IDisposable, IAsyncDisposable
{
    /// <summary>
    /// MoreClick reads this grid's selected rows for deletion, and
    /// CustomersFixedPriceDetailsEditPageDialogCreatedAlert calls Refresh on it after a reload.
    /// </summary>
    private SfGrid<mibetix.shared.ModelsCore.Assets_LocationHistory> fixedDataGrid;

    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;

    private SfToast ToastObjE;

    /// <summary>
    /// openDialog shows this dialog and OnBtnClicked hides it.
    /// </summary>
    private SfDialog DialogObj;

    private EditForm mainForm;

    private SfCheckBox<bool?> expanderCheckbox;

    public mibetix.shared.ModelsCore.Assets pageDataEntity;

    public ValidationMessage<mibetix.shared.ModelsCore.Assets> valMessage;

    private SfSpinner SpinnerObj;

    /// <summary>
    /// CreateMovement and editPrice set this to true before they use the movement dialog, and
    /// nothing in this class sets it back to false.
    /// </summary>
    public bool rendermove;

    /// <summary>
    /// UninstallMovement sets this to true before it uses the uninstall dialog, and it is never
    /// cleared here.
    /// </summary>
    public bool renderunin;

    public bool isLookingUp;

    private bool selDD;

    private int?[] selectVals;

    private bool iserrorShown;

    public string defVal = "";

    public string nameOfString = "";

    [CascadingParameter(Name = "renameFields")]
    private List<RenameField>? renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    private List<mibetix.shared.ModelsAuthCore.RegionalVocab>? regionalVocab { get; set; }

    [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }

    [Parameter]
    public bool isVisExp { get; set; }

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private String layoutID { get; set; }

    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; }

    [Parameter]
    public Action<bool,String> expanderChanged { get; set; }
    /// <summary>
    /// This is null until the first setDataSources call, and each reload replaces it with a new
    /// collection instead of changing the old one.
    /// </summary>
    public ObservableCollection<mibetix.shared.ModelsCore.Assets_LocationHistory> GridData { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    private bool _isEditing { get; set; } = false;

    [Parameter]
    public string PanelGUID { get; set; }

    private bool _isEnterprise { get; set; } = false;

    private bool _isHierarchy { get; set; } = false;
    [Inject] public PermissionsMethodsClient permMethods { get; set; }

    [Inject] public NavigationManager NavigationManager { get; set; }

    private string ToastContent { get; set; } = "Succesfully Saved";

    private string ToastContentE { get; set; } = "You cannot have more than one fixed price with the same job type, please change this item.";
   

    /// <summary>
    /// openDialog assigns the displayed asset here only after its history has loaded. The create,
    /// uninstall and edit handlers pass this object to the child dialogs.
    /// </summary>
    public mibetix.shared.ModelsCore.Assets PageData { get; set; } = new mibetix.shared.ModelsCore.Assets();

    public List<string> toolBarForSpare = new List<string>();

    /// <summary>
    /// The MoreClick menu reads these entries. loadActionList fills the list on first render and
    /// the dispose methods clear it.
    /// </summary>
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

   
    
    AssetsMovementDetailsEditPage AssetsMovementDetailsEditPageDialog { get; set; }
    
    AssetsUninstallDetailsEditPage AssetsUninstallDetailsEditPageDialog { get; set; }

    public bool CanRender { get; set; } = false;

    [Inject] public IJSRuntime JsRuntime { get; set; }

    [Parameter]
    public Action<bool> contactCreated { get; set; }

    [Inject] public ILocalStorageService localStorage { get; set; }

    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    public bool Checked { get; set; } = true;

    #region UI EXPANDER

    //~ UI EXPANDER


    public bool firstNameField { get; set; } = false;

    /// <summary>
    /// They should be the same. AND THE CASCADED ONE SHOUD BE SET WITH IT
    /// </summary>
    public bool isVisEx { get; set; } = false;

    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Calls fieldUpdatedCasc with true whatever arg holds, so a parent that supplies no
    /// fieldUpdatedCasc delegate causes a NullReferenceException here.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
    }
    #endregion

    

    /// <summary>
    /// Returns an empty attribute dictionary for users who have the EditAssets permission, and {
    /// "disabled": true } for all other users.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> newVal = new Dictionary<string, object>();

        if (!(permMethods.Permission.EditAssets ))
        {
            newVal.Add("disabled", true);
        }

        return newVal;

    }

    #region checkbox detection
    // arg is the bool

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    private string textVal { get; set; } = "";

    #endregion checkbox detection

    #region Validation
    ///START------------- Validation Module  -------------------///
    ///Summary:
    ///This Module manage all the validation

    public void setMessageStore(EditContext args, String fieldN)
    {
        // A null field name does nothing. Otherwise a FieldIdentifier is built on PageData for
        // that property name, and the EditContext is told that the field changed and that
        // validation state changed.
        if (fieldN != null)
        {
            FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, fieldN);
            if (fieldIdentifier.FieldName != null)
            {
                if (fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }
    }

    ///END------------- Validation Module  -------------------///
    #endregion



    #region Initialization Modules
    ///START------------- INITIALIZATION MODULE-------------------///
    ///Summary:
    ///Load initial things for the page

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }


    /// <summary>
    ///     if it is set to true it's just notifies this component that it has been set manualky
    /// </summary>
    [Parameter]
    public bool ExpanderChangedd { get; set; } = false;


    public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
    {

        // dialogClosed is invoked directly, so the parent must supply it.
        dialogClosed.Invoke(true);
    }

    string target { get; set; } = "#containerSpin";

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
        StateHasChanged();
    }


    public async void openDialog(mibetix.shared.ModelsCore.Assets ro)
    {
        // This must run before PageData is assigned. setDataForPage fetches only when PageData is
        // not the given asset, so assigning first would skip loading the history.
        await setDataForPage(ro);
        PageData = ro;
       

        await DialogObj.ShowAsync();
    }


    [Parameter]
    //for selected contacts
    public mibetix.shared.ModelsCore.Customers selContact { get; set; }


    bool avoidSaveOnEnter = false;
    public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            // This is set on Enter and is never reset or read in this class.
            avoidSaveOnEnter = true;
        }

    }


    //*------------Load Page------------*//

    protected override async Task OnInitializedAsync()
    {
    }



    public async void MoreClick(MenuEventArgs args)
    {
        // The match is on the menu text, so it must equal the text that loadActionList adds
        // exactly.
        if (args.Item.Text == "Delete Movement History")
        {
            // deletePrice returns void and is not awaited, so MoreClick finishes before the delete
            // and the reload complete.
            deletePrice(await this.fixedDataGrid.GetSelectedRecordsAsync());

        }

    }

    int? customersID;

    /// <summary>
    /// Sends the selected rows as a PUT body to /DeleteLocationHistory, reads a bool reply and then
    /// reloads the grid. The bool is not checked, so the reload runs whatever the server answers.
    /// </summary>
    private async void deletePrice(List<mibetix.shared.ModelsCore.Assets_LocationHistory> args)
    {
        await httpService.setToken();
        // A CancellationToken built with its default constructor can never be cancelled, so the
        // request runs until it ends.
        CancellationToken cancellationToken = new CancellationToken();
        // ReferenceHandler.Preserve adds $id/$ref metadata to the JSON it writes and reads it back
        // from replies. The same options are built in every request method here.
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var httpResponse = await this._httpClient.PutAsJsonAsync("/DeleteLocationHistory", args, options, cancellationToken);
        var responseContent = await httpResponse.Content.ReadFromJsonAsync<bool>(options: options);

      
        // selCustomer is the asset last given to setDataForPage, so this refreshes that asset's
        // history.
        await setDataSources(selCustomer);

    }

    public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
    {

        StateHasChanged();
    }


    public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args)
    {

       
        // Runs after a child dialog reports a creation: it reloads the history, refreshes the grid
        // and then re-renders.
        await setDataSources(selCustomer);
        fixedDataGrid.Refresh();
        StateHasChanged();

    }

     /// <summary>
     /// Sets rendermove and re-renders first. On platforms other than Android and iOS it then waits
     /// one second before opening the movement dialog. The null second argument asks for a new
     /// movement, while editPrice passes an existing row.
     /// </summary>
     public async void CreateMovement(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        this.rendermove = true;

        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            
            await Task.Delay(1000);
        }
        this.AssetsMovementDetailsEditPageDialog.openDialog(this.PageData, null);
    }

    /// <summary>
    /// Follows the same order as CreateMovement, but uses renderunin and the uninstall dialog.
    /// </summary>
    public async void UninstallMovement(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        this.renderunin = true;

        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            
            await Task.Delay(1000);
        }
        this.AssetsUninstallDetailsEditPageDialog.openDialog(this.PageData, null);
    }

     /// <summary>
     /// Follows the same order as CreateMovement, but passes the chosen history row so that the
     /// movement dialog edits that row.
     /// </summary>
     private async void editPrice(mibetix.shared.ModelsCore.Assets_LocationHistory args)
    {
        this.rendermove = true;

        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            
            await Task.Delay(1000);
        }
        this.AssetsMovementDetailsEditPageDialog.openDialog(this.PageData, args);
    }


    private async Task loadActionList()
    {
        // Each call adds one more entry. It is called only from the first render, so each instance
        // gets one entry.
        this.ActionItems.Add( new DropDownMenuItem() { Text = "Delete Movement History"} );
        
    }

    public async void tabSelected()
    {
        
    }


    public async void tabSelectedReload()
    {
       
    }


    mibetix.shared.ModelsCore.Assets? selCustomer { get; set; }
    public async Task<bool> setDataForPage(mibetix.shared.ModelsCore.Assets selectedCustomer)
    {
        // The asset is stored before the check, so later reloads use it even when no fetch happens
        // here.
        selCustomer = selectedCustomer;
        // The history is fetched only when PageData is not the given asset, and the method returns
        // true either way. For example, passing the object already held in PageData keeps the
        // current GridData.
        if (this.PageData != selectedCustomer)
        {
            await setDataSources(selectedCustomer);
        }

        return true;

    }
    /// <summary>
    /// Starts when the other one is updated
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // Copies the cascaded isEditing value into the private _isEditing property each time
        // parameters are set.
        _isEditing = isEditing;

    }



    public async Task<bool> setDataSources(mibetix.shared.ModelsCore.Assets selectedContacts)
    {
        // Job types are reloaded on every history reload, before the history request.
        await loadJobTypeList();



        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // Posts only the asset's AssetID as the JSON body.
        var httpResponse = await this._httpClient.PostAsJsonAsync("/SearchAssetLocationHistoryBasic",  selectedContacts.AssetID, options, cancellationToken);
        var responseContent = await httpResponse.Content.ReadFromJsonAsync<List<mibetix.shared.ModelsCore.Assets_LocationHistory>>(options: options);

        // If the reply body is JSON null, the ObservableCollection constructor throws
        // ArgumentNullException.
        GridData = new ObservableCollection<mibetix.shared.ModelsCore.Assets_LocationHistory>(responseContent);
        StateHasChanged();
        return true;
    }



    /// <summary>
    /// This list belongs to this instance of the page. loadJobTypeList clears it before adding,
    /// so each reload holds a single set of types.
    /// </summary>
    private List<JobTypeL> _acttypes = new List<JobTypeL>();
    /// <summary>
    /// Fetches all activity item types and maps each one to a JobTypeL, with ActivityItemTypeID as
    /// ID and Name as Text.
    /// </summary>
    private async Task loadJobTypeList()
    {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };


        var responseContent =
       await this._httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.Activities_Items_Types>>("/GetActivityItemTypes",  options, cancellationToken);
               _acttypes.Clear();
               foreach (var jt in responseContent)
        {
            _acttypes.Add(new JobTypeL()
            {
                ID = jt.ActivityItemTypeID,
                    Text = jt.Name
            });
        }

    }

    /// <summary>
    /// A plain ID and text pair built from activity item types.
    /// </summary>
    public class JobTypeL
    {
        public long? ID
        {
            get;
            set;
        }
        public string? Text
        {
            get;
            set;
        }
    }

    private void OnBtnClicked()
    {

         // HideAsync is started but not awaited, so this method returns before the dialog has
         // closed.
         this.DialogObj.HideAsync();
    }

    private async void OnClicked()
    {

    }

    public async Task<bool> setDropdownSources()
    {
        return true;
    }
    #region Expander

    /// <summary>
    /// Activated on checking the expander checkbox to show the dialog box for it
    /// </summary>

    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        
        // isVisEx is flipped on every change event instead of being set from args.Checked. It
        // starts from isVisExp on first render.
        isVisEx = !isVisEx;



        // The parent is told about the change, with PanelGUID, only when the checkbox value is not
        // null. fieldUpdatedCasc is then called in every case.
        if (args.Checked.HasValue)
        {
            expanderChanged(args.Checked.Value,PanelGUID);
        }

        fieldUpdatedCasc(true);

        StateHasChanged();

    }
    #endregion
    #region Get NavBar Height

    #region OnAfterRender

    DotNetObjectReference<AssetsMovementDetailsPage> ObjectReference;

    bool CanRenderDetails = false;

    /// <summary>
    /// Does work only on the first render. It creates the object reference, copies isVisExp into
    /// isVisEx, sets the render flags, clears ExpanderChangedd and loads the menu. Later renders do
    /// nothing.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            this.ObjectReference = DotNetObjectReference.Create(this);

            isVisEx = isVisExp;
            this.CanRenderDetails = true;
            Console.WriteLine("initcontdetails");

            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;
            }

            this.CanRender = true;
            await loadActionList();

        }
    }
    #endregion

    #endregion

    #endregion

    public async void setFocused(bool args)
    {
    }

    /// <summary>
    /// called when there is a hierarchy set change
    /// </summary>
    /// <param name="args">the parameters for the company or enterprise lookups</param>
    public async void hierarchySet(int?[] args)
    {
        // The spinner is shown before the lookup is rebuilt. On platforms other than Android and
        // iOS there is also a two-second wait first.
        await SpinnerObj.ShowAsync();
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(2000);
        }

        // A null array leaves PageData with an empty lookup collection.
        if (args == null)
        {
            this.PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
       }
        else
        {
            // The lookup is replaced, not merged, so only the IDs in args survive this call.
            this.PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();

            // Each element is converted from int? to int, so a null element throws
            // InvalidOperationException. Each ID costs one request to /GetHierarchyDefinitionById.
            foreach (int HCLID in args)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var responseContent =
                await this._httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" +
                Convert.ToInt32(HCLID).ToString(),  options, cancellationToken);
                mibetix.shared.ModelsCore.HierarchyCompanyLookup HCL = new mibetix.shared.ModelsCore.HierarchyCompanyLookup();

                // The IDs are copied only when PageData's runtime type is exactly Assets. For a
                // derived type the lookup is added with default ID values.
                if (this.PageData.GetType() == typeof(mibetix.shared.ModelsCore.Assets))
                {
                    HCL.AssetID = this.PageData.AssetID;
                    HCL.CompanyHierarchyDefinitionsID = responseContent.HierarchyDefinitionID;
                }


                // Two IDs that resolve to the same HierarchyDefinitionID add only one lookup,
                // because the second one matches the first entry.
                if (!this.PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    this.PageData.HierarchyCompanyLookup.Add(HCL);





            }
        }

        await SpinnerObj.HideAsync();
    }


    #region Hierarchy


    /// <summary>
    /// The dispose methods clear this list, and nothing in this class fills it.
    /// </summary>
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    #endregion

    #region Loaders

    /// <summary>
    /// A plain pair of a hierarchy definition ID and its name.
    /// </summary>
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }

        public string Name { get; set; }
    }


    #endregion

    /// <summary>
    /// Releases only the object reference and leaves the collections as they are.
    /// </summary>
    public async void DisposeOld()
    {
        if (this.ObjectReference != null)
        {
            this.ObjectReference?.Dispose();
        }
    }




    #region Dispose

    /// <summary>
    /// Does the same work as Dispose: it empties GridData when that is not null, clears both lists
    /// and releases the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (this.GridData != null)
        {
            this.GridData.Clear();

        }

        this.HierarchyDefs.Clear();
        this.ActionItems.Clear();

        if (this.ObjectReference != null)
        {

            this.ObjectReference?.Dispose();
        }


    }

    /// <summary>
    /// Disposes the object once it is ended;
    /// </summary>
    public async void Dispose()
    {
        if (this.GridData != null)
        {
            this.GridData.Clear();

        }

        this.HierarchyDefs.Clear();
        this.ActionItems.Clear();
        if (this.ObjectReference != null)
        {

            this.ObjectReference?.Dispose();
        }
    }

    #endregion



}
