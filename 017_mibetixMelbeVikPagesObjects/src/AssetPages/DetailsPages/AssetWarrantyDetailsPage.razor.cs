/*
 * Shows an asset's warranty details in a Syncfusion dialog and saves them to the server. A parent
 * calls openDialog with an Assets record, which setDataForPage loads into PageData before the
 * dialog opens. A valid submit PUTs PageData to /UpdateAsset, then notifies the parent through
 * additionalDetailsCreated and hides the dialog. Nominal codes, stock categories and hierarchy
 * links are fetched again when their child dialogs close or the hierarchy selection changes, and
 * each request first refreshes the token through httpService. Callback parameters carry field
 * edits, expander state and dialog closing back to the parent.
 */
namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    using Accelist.FluentValidation.Blazor;
    using global::Syncfusion.Blazor.Buttons;
    using global::Syncfusion.Blazor.Data;
    using global::Syncfusion.Blazor.DropDowns;
    using global::Syncfusion.Blazor.Grids;
    using global::Syncfusion.Blazor.Navigations;
    using global::Syncfusion.Blazor.Notifications;
    using global::Syncfusion.Blazor.Popups;
    using global::Syncfusion.Blazor.Spinner;
    using global::Syncfusion.Blazor.SplitButtons;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Net.Http.Json;
    using System.Text.Json;
    using mibetix.shared.ModelsAuthCore;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;
    using mibetix.UIComponents.Components.GenericControls.Dialogs;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using RenameField = mibetix.shared.ModelsCore.RenameField;

    [Route("/Objects/AssetPages/AssetWarrantyDetailsPage")]
    public partial class AssetWarrantyDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created only on first render and disposed by DisposeOld, DisposeAsync and Dispose; the
        /// null check skips disposal when no first render has happened.
        /// </summary>
        private DotNetObjectReference<AssetWarrantyDetailsPage> ObjectReference;
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        private AlertDialog AlertDialogs;
        private GenericEditListDialog<StockCategory> stockcategoryDialog;
        private DropDownListField<StockCategory> invCatDD;

        private SfToast ToastObjE;
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public Assets pageDataEntity;
        /// <summary>
        /// The model the form edits; setDataSources assigns the caller's object here, so form edits
        /// change that same object.
        /// </summary>
        public Assets PageData { get; set; } = new Assets();
        public ValidationMessage<Assets> valMessage;
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        private SfSpinner SpinnerObj;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        public bool Checked { get; set; } = true;

        private NominalsDDDialog<NominalCodes> nominalCodesDialog;

        /// <summary>
        /// Set to true by keypressH when Enter is pressed.
        /// </summary>
        private bool avoidSaveOnEnter = false;

        public bool isLookingUp;

        public bool CanRenderDetails;

        private bool selDD;

        private int?[] selectVals;

        /// <summary>
        /// Starts true and is cleared on first render only after a 1.5 second delay.
        /// </summary>
        public bool notloaded { get; set; } = true;

        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        [Parameter]
        public required Action<bool> additionalDetailsCreated { get; set; }

        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public required Action<bool> tabRefresh { get; set; }

        private bool _isEditing { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }

        private bool _isEnterprise { get; set; }

        private bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public required NavigationManager NavigationManager { get; set; }

        [Inject]
        public required IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public required Action<bool> contactCreated { get; set; }

        [Inject]
        public required Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        [Parameter]
        public required Action<bool> dialogClosed { get; set; }

        public bool firstNameField { get; set; }

        public bool isVisEx { get; set; }

        private string target { get; set; } = "#containerSpin";

        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();
        public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// /////////// DISABLE FORM FUNCTION //////////
        /// DEPEDENDENCES = PERMS
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> DisableFormFunction()
        {
            // Without the EditAssets permission the dictionary holds "disabled" = true; with it
            // the dictionary is returned empty.
            var formFieldParameters = new Dictionary<string, object>();

            if (!permMethods.Permission.EditAssets)
            {
                formFieldParameters.Add("disabled", true);
            }
            return formFieldParameters;
        }

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        public void fieldUpdated(bool arg)
        {
            // Always passes true to the parent, whatever value arg has.
            fieldUpdatedCasc.Invoke(true);
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        // Required on each relevant page for the rename fields to be remove the trailing white space that exist on required field labels.
        //Also validates against the Validation Message
        private string textVal { get; set; }

        /// <summary>
        /// Builds a FieldIdentifier for the named property on PageData and tells the EditContext
        /// that the field changed and the validation state changed, so validation runs again and
        /// its messages refresh; a null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fieldIdentifier = new FieldIdentifier(PageData, fieldN);

                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        //Page Specific Functions
        public async void diaClose(CloseEventArgs arsg)
        {
            // Tells the parent the dialog closed, passing true.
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

        public async void openDialog(Assets ro)
        {
            // Data is loaded before ShowAsync so the dialog opens on the new record rather than
            // the previous one.
            await setDataForPage(ro);

            await DialogObj.ShowAsync();
        }

        //HandleValidSubmit is used when Form is submitted
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            // A default token never signals cancellation, so the request runs until the server
            // answers or the client fails.
            CancellationToken cs = new CancellationToken();
            // Preserve makes the serializer write and read $id/$ref metadata so repeated or cyclic
            // references survive, and property names must match case exactly; the same options
            // appear on every request in this component.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var res = await _httpClient.PutAsJsonAsync("/UpdateAsset", PageData, options, cs);
            // The toast shows when the server answers with an error status or the body parses to
            // false. The details callback and the dialog hide below run in either case, so the
            // dialog closes after every save that gets an error status or a bool body.
            if (!res.IsSuccessStatusCode || await res.Content.ReadFromJsonAsync<bool>(options) == false)
                await ToastObjE.ShowAsync();
            additionalDetailsCreated.Invoke(true);
            await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }

        //HandleInValidSubmit is used when Form submission fails validation
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        public async void keypressH(KeyboardEventArgs args)
        {
            // Only the Enter key sets the flag; other keys leave it unchanged.
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public Guid selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        private async Task loadActionList()
        {
            StateHasChanged();
        }

        public async void nominalsDialogClosed(bool args)
        {
            // Reloads the nominal code list once the nominal codes dialog closes, so changes made
            // there appear here.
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

        public async Task<bool> setDataForPage(Assets selectedInventory)
        {
            // Passing the object already held skips the reload; true is returned in both cases.
            if (PageData != selectedInventory)
            {
                await setDataSources(selectedInventory);
            }

            return (true);
        }

        public async Task setNominals()
        {
            await httpService.setToken();
            CancellationToken cs = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // Any failure status makes GetFromJsonAsync throw, so nothing below runs in that case.
            var res = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options, cs);
            // Replaces the collection instead of changing it in place, so anything still holding
            // the old instance keeps the old items.
            _nominalCodes = new ObservableCollection<NominalCodes>(res);
        }

        protected override async Task OnParametersSetAsync()
        {
            // Copies the cascading editing flag each time parameters are set, so the private copy
            // follows the parent.
            _isEditing = isEditing;
        }

        public async Task<bool> setDataSources(Assets selectedContacts)
        {
            // Dropdown sources are loaded before PageData is replaced, so the re-render after the
            // assignment finds them ready.
            await setDropdownSources();

            PageData = selectedContacts;
            StateHasChanged();
            return (true);
        }

        public async Task<bool> setDropdownSources()
        {
            //Nothing on this page for now
            return true;
        }

        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            // The local flag is toggled on every change, but the parent hears about it only when
            // the checkbox has a definite value; a null (indeterminate) state skips
            // expanderChanged and still raises fieldUpdatedCasc.
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }

            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // All of this block runs once, on the first render only.
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }

                await loadActionList();
                // Rendering waits 1.5 seconds after the action list loads before notloaded is
                // cleared and the page renders again.
                await Task.Delay(1500);
                notloaded = false;

                StateHasChanged();
            }
        }

        public async void setFocused(bool args)
        {
        }

        public void editCategory(string args)
        {
            // Opens the category editor on the list currently held in _cats.
            stockcategoryDialog.openDialog(1, _cats);
            StateHasChanged();
        }

        public async void stockcategoryDialogClosed(bool args)
        {
            // setCategories assigns a new collection to _cats, so the dropdown is handed the new
            // instance explicitly; otherwise it would keep showing the old one.
            await setCategories();
            invCatDD.triggerBinding2(_cats);
        }

        public async Task setCategories()
        {
            await httpService.setToken();
            CancellationToken cs = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var res = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options, cs);
            _cats = new ObservableCollection<StockCategory>(res);
        }

        /// <summary>
        /// Releases only the JS object reference and leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async ValueTask DisposeAsync()
        {
            // DisposeAsync and Dispose do the same work: empty the four lists and release the JS
            // object reference.
            HierarchyDefs.Clear();
            _cats.Clear();
            _nominalCodes.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            HierarchyDefs.Clear();
            _cats.Clear();
            _nominalCodes.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void hierarchySet(int?[] args)
        {
            // The spinner stays visible for the two second wait and every lookup request, and
            // hides only after the links are rebuilt.
            await SpinnerObj.ShowAsync();

            await Task.Delay(2000);
            // A null selection leaves the asset with no hierarchy links; any other selection also
            // starts from an empty collection and is rebuilt from the server.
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
                    CancellationToken cs = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // One request per selected ID, each refreshing the token and fetching that
                    // hierarchy definition by id.
                    var res = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, cs);

                    var HCL = new HierarchyCompanyLookup();
                    // The asset and definition IDs are filled in only when the runtime type is
                    // exactly Assets; any other type adds a lookup with default IDs.
                    if (PageData.GetType() == typeof(Assets))
                    {
                        HCL.AssetID = PageData.AssetID;
                        HCL.CompanyHierarchyDefinitionsID = res.HierarchyDefinitionID;
                    }

                    // Skips definitions already linked, so a selection of {3, 7, 3} makes three
                    // requests but leaves two entries.
                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }
            }

            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Holds a nullable hierarchy definition ID together with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }

            public string Name { get; set; }
        }
    }
}
