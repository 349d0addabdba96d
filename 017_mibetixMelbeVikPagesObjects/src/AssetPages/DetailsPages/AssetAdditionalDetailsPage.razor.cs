/*
 * Backs a Blazor dialog that edits an asset's skillset links and hierarchy links. openDialog loads
 * every skillset from /GetSkillsets and resolves each of the asset's existing mappings into
 * selectVals. It then assigns the asset to PageData through setDataForPage and shows DialogObj.
 * Later selections arrive through skillsSet and hierarchySet, which rebuild PageData's
 * collections. HandleValidSubmit PUTs PageData back, notifies the parent and hides the dialog.
 * Each request on _httpClient is preceded by httpService.setToken(), and the Action parameters are
 * invoked without null checks, so a parent must supply every callback this component calls.
 */
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
#pragma warning restore BL0005 // Component parameter should not be set outside of its component.

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages;

[Route("/Objects/AssetPages/AssetAdditionalDetailsPage")]
public partial class AssetAdditionalDetailsPage : IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Used here only for setToken(), which is awaited before every request made through
    /// _httpClient.
    /// </summary>
    [Inject]
    private HttpService httpService { get; set; } = default!;

    [Inject]
    private HttpClient _httpClient { get; set; } = default!;

    /// <summary>
    /// Cascading values are matched by name, so an ancestor must cascade a value under exactly this
    /// name for it to be filled.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; } = default!;

    [CascadingParameter(Name = "regionalVocab")]
    private List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; } = default!;

    [Parameter]
    public bool isVisExp { get; set; } = false;

    /// <summary>
    /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
    /// </summary>
    private DotNetObjectReference<AssetAdditionalDetailsPage>? ObjectReference;

    private GenericEditListDialog<mibetix.shared.ModelsCore.StockCategory> stockcategoryDialog = default!;

    private AlertDialog AlertDialogs = default!;

    private DropDownListField<mibetix.shared.ModelsCore.StockCategory> invCatDD = default!;

    private SfToast ToastObjE = default!;

    private SfDialog DialogObj = default!;

    private EditForm mainForm = default!;

    private SfCheckBox<bool?> expanderCheckbox = default!;

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; } = default!;

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; } = default!;

    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; } = default!;

    private string ToastContent { get; set; } = "Succesfully Saved";

    private string ToastContentE { get; set; } = "Error Saving";

    public Assets PageData { get; set; } = new Assets();

    public Assets pageDataEntity;

    public ValidationMessage<Assets> valMessage;

    private SfSpinner SpinnerObj = default!;

    private bool avoidSaveOnEnter = false;

    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    public bool isLookingUp = false;

    /// <summary>
    /// Invoked with true after every submit, including when the server answers false.
    /// </summary>
    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; } = default!;

    [Parameter]
    public Action<bool, string> expanderChanged { get; set; } = default!;

    [Parameter]
    public Action<bool> tabRefresh { get; set; } = default!;

    private bool _isEditing { get; set; } = default!;

    [Parameter]
    public string PanelGUID { get; set; } = default!;

    private bool _isEnterprise { get; set; }

    private bool _isHierarchy { get; set; }

    [Inject] public PermissionsMethodsClient permMethods { get; set; } = default!;

    [Inject] public NavigationManager NavigationManager { get; set; } = default!;

    [Inject] public IJSRuntime JsRuntime { get; set; } = default!;

    /// <summary>
    /// Set to true on the first render.
    /// </summary>
    public bool CanRenderDetails = false;

    [Parameter]
    public Action<bool> contactCreated { get; set; } = default!;

    [Inject]
    public ILocalStorageService localStorage { get; set; } = default!;

    [Parameter]
    public Action<bool> dialogClosed { get; set; } = default!;

    public bool firstNameField { get; set; } = false;

    public bool isVisEx { get; set; } = false;

    private bool selDD = false;

    /// <summary>
    /// Skillset IDs taken from the asset's existing mappings when the dialog opens; null when the
    /// asset has no mappings.
    /// </summary>
    private int?[]? selectVals;

    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; } = default!;

    /// <summary>
    /// Ignores arg and always forwards true to the parent's fieldUpdatedCasc.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }

    /// <summary>
    /// Returns an empty attribute set when the user may edit assets; otherwise it returns a set
    /// holding disabled=true.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> editFormAttributes = new();
        if (!permMethods.Permission.EditAssets)
        {
            editFormAttributes.Add("disabled", true);
        }

        return editFormAttributes;
    }

    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    private string textVal { get; set; } = default!;

    /// <summary>
    /// Builds a FieldIdentifier for the named property of PageData and raises both field-changed
    /// and validation-state-changed on the given EditContext. Validation messages for that field
    /// are then re-evaluated. A null field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            FieldIdentifier Irow = new FieldIdentifier(PageData, fieldN);
            if (Irow.FieldName != null && Irow.Model != null)
            {
                args.NotifyFieldChanged(Irow);
                args.NotifyValidationStateChanged();
            }
        }


    }
    /// <summary>
    /// Forwards the dialog's close event to the parent as dialogClosed(true).
    /// </summary>
    public async void diaClose(CloseEventArgs arsg)
    {
        dialogClosed.Invoke(true);
    }

    private async void onRowUsersChange(int args)
    {

    }

    public string defVal = "";

    public string nameOfString = "";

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

    public bool Checked { get; set; } = true;

    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    /// <summary>
    /// Loads the skillset choices and the asset's current selections before showing the dialog, so
    /// it opens already populated.
    /// </summary>
    public async void openDialog(Assets ro
        )
    {
        // Cleared first so that reopening the dialog does not append a second copy of the skillset
        // list.
        this.SkillDefs.Clear();

        await httpService.setToken();

        CancellationToken cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        List<Users_Skillsets>? Untemp
= await _httpClient.GetFromJsonAsync<List<Users_Skillsets>?>("/GetSkillsets", options, cancellationToken);
        foreach (Users_Skillsets una in Untemp)
        {
            SkillDefs.Add(una);
        }

        // The null and empty checks route an asset without mappings to the else branch, where
        // selectVals becomes null.
        if (ro is not null
&& ro.Assets_Skillsets_Mapping is not null
&& ro.Assets_Skillsets_Mapping.Count > 0)
        {
            List<int?> selectValsT = new List<int?>();

            // Each mapping's skillset is fetched separately by SkillsetID and stored on the
            // mapping's Skillset property.
            foreach (Assets_Skillsets_Mapping eta in ro.Assets_Skillsets_Mapping)
            {
                await httpService.setToken();

                CancellationToken cancellationToken2 = new CancellationToken();
                JsonSerializerOptions options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                Assets_Skillsets_Mapping etaTemp = eta;
                etaTemp.Skillset = await _httpClient.GetFromJsonAsync<Users_Skillsets?>("/GetSkillsetsAsync2?skillsetID=" + eta.SkillsetID, options2, cancellationToken2);


                // The ID collected is the one on the fetched skillset, not the mapping's own
                // SkillsetID field.
                var eln = eta.Skillset.SkillsetID;
                selectValsT.Add(eln);

            }

            // For example, mappings pointing to skillsets 3 and 7 give selectVals = [3, 7].
            selectVals = selectValsT.ToArray();
        }
        else
        {
            selectVals = null;
        }

        // PageData is assigned before ShowAsync, so the dialog's first render already shows this
        // asset.
        await setDataForPage(ro);
        await DialogObj.ShowAsync();

    }

    /// <summary>
    /// Shows the spinner if it exists, PUTs the whole PageData including its rebuilt mapping
    /// collections, reports the outcome, then hides the spinner and the dialog.
    /// </summary>
    private async void HandleValidSubmit()
    {
        if(SpinnerObj is not null)
        {
            await SpinnerObj.ShowAsync();
        }
        

        await httpService.setToken();

        CancellationToken cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        var response = await _httpClient.PutAsJsonAsync<Assets>("/UpdateAssetAndSkillsetsToGCM", PageData, options, cancellationToken);

        var responseJsonContent2 = response.Content;
        // The endpoint's body is read as a bool; false shows the error toast. The steps after this
        // still run, so the parent is notified and the dialog closes either way.
        bool responseContent = await responseJsonContent2.ReadFromJsonAsync<bool>(options, default);
        if (!responseContent)
        {
            await ToastObjE.ShowAsync();
        }

        additionalDetailsCreated.Invoke(true);

        if (SpinnerObj is not null)
        {
            await SpinnerObj.HideAsync();
        }

        await DialogObj.HideAsync();

        Console.WriteLine("OnValidSubmit");

    }

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");

    }

    /// <summary>
    /// Only the Enter key changes state here, setting avoidSaveOnEnter to true.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {

        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }

    }

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; } = default!;

    protected override async Task OnInitializedAsync()
    {
    }

    public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();

    [Parameter]
    public bool ExpanderChangedd { get; set; } = default!;

    [Parameter]
    public Guid selContact { get; set; } = default!;

    /// <summary>
    /// Replaces the whole mapping collection rather than editing it, so a skillset that is
    /// deselected simply disappears. For example, args [2, 5] on asset 10 yields the mappings (10,
    /// 2) and (10, 5), and null yields an empty collection.
    /// </summary>
    public async void skillsSet(int?[] args)
    {
        if (args == null)
        {
            PageData.Assets_Skillsets_Mapping = new Collection<Assets_Skillsets_Mapping>();
        }
        else
        {
            PageData.Assets_Skillsets_Mapping = new Collection<Assets_Skillsets_Mapping>();

            // Each element is converted from int? to int, so the array is expected to contain no
            // null entries.
            foreach (int HCLID in args)
            {
                var test = new Assets_Skillsets_Mapping();
                test.AssetID = PageData.AssetID;
                test.SkillsetID = HCLID;
                PageData.Assets_Skillsets_Mapping.Add(test);
            }
        }


    }

    private async Task loadActionList()
    {


        StateHasChanged();
    }

    /// <summary>
    /// Reloads the nominal codes once the nominals dialog reports that it has closed.
    /// </summary>
    public async void nominalsDialogClosed(bool args)
    {
        await setNominals();


    }

    public async void MoreClick(MenuEventArgs args)
    {
    }

    public async void tabSelected()
    {
    }
    public async void tabSelectedReload()
    {
    }


    /// <summary>
    /// Reloads only when a different asset instance is passed; passing the current PageData again
    /// does nothing. It returns true in both cases.
    /// </summary>
    public async Task<bool> setDataForPage(Assets selectedInventory)
    {
        if (PageData != selectedInventory)
        {
            await setDataSources(selectedInventory);

        }
        return true;

    }

    public ObservableCollection<NominalCodes> _nominalCodes { get; set; }
        = new ObservableCollection<NominalCodes>();

    public ObservableCollection<StockCategory> _cats { get; set; }
        = new ObservableCollection<StockCategory>();

    /// <summary>
    /// Replaces _nominalCodes with a new collection instead of filling the old one, so a holder of
    /// the previous instance does not see the new codes.
    /// </summary>
    public async Task setNominals()
    {
        await httpService.setToken();

        CancellationToken cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        var type = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options, cancellationToken);
        _nominalCodes = new ObservableCollection<NominalCodes>(type);
    }

    /// <summary>
    /// Copies the cascaded editing flag into the private field each time parameters are set.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// Awaits setDropdownSources, which returns true at once here, then swaps in the asset and
    /// requests a re-render.
    /// </summary>
    public async Task<bool> setDataSources(Assets selectedContacts)
    {
        await setDropdownSources();
        PageData = selectedContacts;
        StateHasChanged();
        return true;

    }

    public async Task<bool> setDropdownSources()
    {
        return true;

    }

    /// <summary>
    /// Toggles isVisEx whatever the event carries. It forwards the checked value with PanelGUID
    /// only when that value is not null, then always signals fieldUpdatedCasc and re-renders.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged.Invoke((bool)args.Checked, PanelGUID);

        }
        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();
    }

    /// <summary>
    /// One-time setup on the first render: creates the JS object reference, copies isVisExp,
    /// enables the details, resets the expander flag and loads actions. After a 1500 ms delay it
    /// clears notloaded and re-renders.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference
= DotNetObjectReference.Create<AssetAdditionalDetailsPage>(this);

            // isVisExp is read only here, so later changes to that parameter are not copied into
            // isVisEx.
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");

            if (this.ExpanderChangedd)
            {
                this.ExpanderChangedd = false;
            }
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
    /// Ignores args and opens the category dialog with the value 1 and the current _cats.
    /// </summary>
    public void editCategory(string args)
    {
        stockcategoryDialog.openDialog(1, _cats);
        StateHasChanged();
    }

    /// <summary>
    /// setCategories assigns a new _cats, so that new collection is handed to the dropdown
    /// explicitly.
    /// </summary>
    public async void stockcategoryDialogClosed(bool args)
    {
        await setCategories();
        invCatDD.triggerBinding2(_cats);
    }

    /// <summary>
    /// Rebuilds PageData.HierarchyCompanyLookup from the selected hierarchy definition IDs. The
    /// spinner is shown first, with a 2000 ms pause before the rebuild, and hidden at the end.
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
            PageData.HierarchyCompanyLookup
    = new Collection<HierarchyCompanyLookup>();

            foreach (int HCLID in args)
            {
                await httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                // Each selected ID is resolved on the server one at a time; the link stores the
                // returned definition's HierarchyDefinitionID.
                var HCLT = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID), options, cancellationToken);
                HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

                // The exact-type test passes only for an Assets instance, not a subclass; for a
                // subclass the link keeps its default IDs.
                if (PageData.GetType() == typeof(Assets))
                {
                    HCL.AssetID = PageData.AssetID;
                    HCL.CompanyHierarchyDefinitionsID
            = HCLT.HierarchyDefinitionID;

                }

                // Duplicate definition IDs are skipped, so args [4, 4] produce a single link.
                if (!PageData.HierarchyCompanyLookup
            .Any(x => x.CompanyHierarchyDefinitionsID
            == HCL.CompanyHierarchyDefinitionsID))
                {

                    PageData.HierarchyCompanyLookup.Add(HCL);
                }


            }
        }
        await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Fetches all stock categories and replaces _cats with a new collection built from them.
    /// </summary>
    public async Task setCategories()
    {
        await httpService.setToken();

        CancellationToken cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        var typeTax = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options, cancellationToken);
        _cats = new ObservableCollection<StockCategory>(typeTax);
    }

    private string target { get; set; } = "#containerSpin";

    /// <summary>
    /// Stays true until 1500 ms after the first render.
    /// </summary>
    public bool notloaded { get; set; } = true;

    /// <summary>
    /// Clears the cached collections and releases the JS object reference; Dispose below performs
    /// the same steps.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        HierarchyDefs.Clear();
        _nominalCodes.Clear();
        _cats.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public void Dispose()
    {
        HierarchyDefs.Clear();
        _nominalCodes.Clear();
        _cats.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Releases only the JS object reference and leaves the collections untouched.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Holds a hierarchy definition ID paired with its display name.
    /// </summary>
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }

        public string Name { get; set; } = default!;
    }
}
