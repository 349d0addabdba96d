/*
 * Shows a dialog for adding or editing one alternate item of a stock item, backed by server
 * endpoints. openDialog records the current stock and, when editing, the alternate's ID. It then
 * fills the stock dropdown source through a search request, binds either the passed alternate or a
 * new one, and shows the dialog. On valid submit the form rejects an item already listed as an
 * alternate and requires a chosen item. It then creates or updates the alternate and sends the
 * parent stock to a second endpoint, and any failure reply shows the error toast and keeps the
 * dialog open. First render creates a JS object reference and loads profile data, and disposal
 * releases that reference and empties the lists.
 */
using Syncfusion.Blazor.Buttons;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components.Forms;
using FileInfo = Syncfusion.Blazor.Inputs.FileInfo;
using Syncfusion.Blazor.Grids;
using Blazored.LocalStorage;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using System.Threading;
using System.IO.Compression;
using Syncfusion.Blazor;
using Microsoft.AspNetCore.Components.Web;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    [Route("/Objects/InventoryPages/InventoryAlternatesDetailsPage")]
    public partial class InventoryAlternatesDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and released by DisposeOld, Dispose and DisposeAsync; each
        /// checks it for null first, so disposing before the first render does nothing to it.
        /// </summary>
        private DotNetObjectReference<InventoryAlternatesDetailsPage> ObjectReference;

        /// <summary>
        /// The alternate bound to the form; when editing, setDataSources assigns the caller's
        /// object itself, so form edits change that same object.
        /// </summary>
        public Stock_Alternates PageData { get; set; } = new Stock_Alternates();
        public Stock_Alternates pageDataEntity;
        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        public ProfileData? profileData { get; set; }
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        [Parameter]
        public bool isVisExp { get; set; }
        /// <summary>
        /// Create-stock dialog component, opened by openCreateStockMan.
        /// </summary>
        InventoryCreate invCreateDialog;
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp? ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string? layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> loadedcomp { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// Local copy of the cascaded isEditing value, refreshed every time parameters are set.
        /// </summary>
        bool _isEditing { get; set; }
        [Parameter]
        public string? PanelGUID { get; set; }

        private AlertDialog AlertDialogs;
        bool _isEnterprise { get; set; }
        bool _isHierarchy { get; set; }
        bool? isDE = null;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        private StockDropDownListField stocksDropDownListField { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        private SfDialog? DialogObjP;

        EditForm mainForm;
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        SfCheckBox<bool?> expanderCheckbox;
        public ValidationMessage<Stock_Alternates>? valMessage;
        public bool firstNameField { get; set; } = false;
        SfToast ToastObjE;
        public bool isVisEx { get; set; } = false;

        /// <summary>
        /// Set by openDialog: true when no existing alternate was passed. HandleValidSubmit uses it
        /// to pick both the uniqueness check and the create or update requests.
        /// </summary>
        private bool isNew = false;
        SfSpinner SpinnerObj;
        /// <summary>
        /// The stock whose alternates are edited, set by openDialog. loadStocksList sends nothing
        /// while it is null, and HandleValidSubmit checks new choices against its
        /// Stock_AlternatesParentStock list.
        /// </summary>
        Stock curS;
        /// <summary>
        /// AlternateStockID of the alternate opened for editing, or null. A new-record open leaves
        /// it unchanged; only a successful save clears it.
        /// </summary>
        long? roT = null;
        private bool avoidSaveOnEnter;
        public bool isLookingUp;
        public bool CanRenderDetails;
        /// <summary>
        /// Returns an attribute set for form inputs: it contains disabled = true only when the user
        /// lacks the EditStock permission, and is empty otherwise, so the inputs stay enabled.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var htmlAttribute = new Dictionary<string, object>();
            if (!permMethods.Permission.EditStock)
            {
                htmlAttribute.Add("disabled", true);
            }
            return htmlAttribute;
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }

        private string textVal { get; set; }

        /// <summary>
        /// Makes the EditContext re-validate one named property of PageData by raising both the
        /// field-changed and validation-state-changed notifications; a null field name does
        /// nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                {
                    var fieldIdentifier = new FieldIdentifier(PageData, fieldN);

                    if ((fieldIdentifier.FieldName != null) && (fieldIdentifier.Model != null))
                    {
                        args.NotifyFieldChanged(fieldIdentifier);
                        args.NotifyValidationStateChanged();
                    }
                }
            }
        }

        public async void openBrowse()
        {

        }






        /// <summary>
        /// Posts a stock search with empty text, an optional category filter and a cap of 10000
        /// results, passing the current stock's ID as curStockforaltID. The reply replaces _stocks;
        /// with no current stock nothing is sent and _stocks keeps its earlier content.
        /// </summary>
        async Task loadStocksList(int? catID = null)
        {
            if (curS != null)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);

                getStockSimpleSearch gmmSM = new getStockSimpleSearch();
                gmmSM.catID = catID;
                gmmSM.catlistPID = null;
                gmmSM.catlistPSubID = null;
                gmmSM.curStockforaltID = curS.StockID;
                gmmSM.MaxResults = 10000;
                gmmSM.priceListID = null;
                gmmSM.searchText = "";
                gmmSM.supID = null;
                // Preserve writes and reads $id/$ref metadata, so shared and cyclic references
                // survive the round trip; the reply is read with the same options, so both sides
                // must use that format. Property names must match case exactly.
                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await _httpClient.PostAsJsonAsync("/SimpleStocksSearchMini", gmmSM, options, cancellationToken);
                // _stocks belongs to this instance, so each page keeps and clears its own list.
                _stocks = await response.Content.ReadFromJsonAsync<List<MiniStock>>(options);
            }
        }
        /// <summary>
        /// Tells the parent the dialog closed; the parent must supply dialogClosed, since invoking
        /// a null delegate throws.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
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
        /// <summary>
        /// Re-renders once the alert dialog closes.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Passing an existing alternate (say AlternateStockID 42) sets roT to 42, clears isNew and
        /// binds it after the dropdown loads. Passing null starts a new record whose ParentStockID
        /// and Stock come from s. Either way the dropdown source is loaded before the dialog is
        /// shown, and the parent's loadedcomp callback runs afterwards.
        /// </summary>
        public async void openDialog(Stock s, Stock_Alternates ro)
        {
            curS = s;
            if (ro != null)
                roT = ro.AlternateStockID;

            if (ro != null)
            {
                isNew = false;
                await this.setDataForPage(ro);
            }
            else
            {
                isNew = true;
                await setDropdownSources();
                PageData = new Stock_Alternates();
                PageData.ParentStockID = s.StockID;
                PageData.Stock = s;
            }
            await DialogObjP.ShowAsync();
            loadedcomp(true);
            StateHasChanged();
        }

        private async void onRowFilterInvChange(long? args, MiniBrowseStock ministock)
        {
        }

        /// <summary>
        /// Order matters: the uniqueness check, then the required-item check, then the alternate
        /// request, then the stock request. The parent is notified and the dialog hidden only after
        /// both requests succeed; any failure returns early with the dialog still open.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (isNew)
            {
                // Rejects a new alternate whose chosen item already appears in the current stock's
                // alternates list. Example: with existing alternate StockIDs 5 and 9, choosing 9
                // shows the error and nothing is sent.
                if (PageData != null && curS.Stock_AlternatesParentStock.Any(sp => sp.StockID == PageData.StockID))
                {
                    AlertDialogs.openDialog("Error", "Alternatives must be unique.");
                    return;
                }
            }
            else
            {
                // When editing, PageData is normally the same object whose ID was saved in roT, so
                // the IDs match and the check is skipped. This keeps the record from clashing with
                // its own entry in the list; the check runs only when the bound record's ID
                // differs from roT.
                if (PageData.AlternateStockID != roT)
                    if (PageData != null && curS.Stock_AlternatesParentStock.Any(sp => sp.StockID == PageData.StockID))
                    {
                        AlertDialogs.openDialog("Error", "Alternatives must be unique.");
                        return;
                    }
            }

            // Runs after the uniqueness check, so a missing item is reported only when that check
            // passed.
            if (PageData.StockID == null)
            {
                AlertDialogs.openDialog("Error", "Inventory item must be selected for every alternate added.");
                return;
            }
            if (isNew) //create instead update
            {
                // Create request: the new alternate travels together with the current stock in one
                // payload.
                var altd = new addAlternateData();
                altd.stkalt = PageData;
                altd.stk = curS;
                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken = new CancellationToken();
                HttpResponseMessage? responseMessage = await _httpClient.PostAsJsonAsync($"/CreateAlternate", altd, new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                }, cancellationToken);
                // The create endpoint replies with a number; -1 means failure and stops here,
                // before the stock update is sent.
                long ressAddNewAlt = await responseMessage.Content.ReadFromJsonAsync<long>(new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                if (ressAddNewAlt == -1)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }
                //update stock!
                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken2 = new CancellationToken();
                // For a new record PageData.Stock is the stock passed to openDialog, so this sends
                // the parent stock with its alternates.
                HttpResponseMessage? responseMessage2 = await _httpClient.PutAsJsonAsync($"/UpdateStockAlts", PageData.Stock, new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                }, cancellationToken2);
                bool resSaveStock = await responseMessage2.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // Anything but true shows the error toast and returns before the parent is
                // notified or roT is cleared.
                if (resSaveStock != true)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }
            }
            else
            {
                //update alternate
                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken = new CancellationToken();
                // Update path: the bound alternate itself is sent, and the reply must be true
                // before the stock request is made.
                HttpResponseMessage? responseMessage = await _httpClient.PutAsJsonAsync($"/UpdateAlternate", PageData, new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                }, cancellationToken);
                bool resSaveAlt = await responseMessage.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                if (resSaveAlt != true)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }
                //update stock!
                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken2 = new CancellationToken();
                // Same stock request as the create path, using whatever Stock the edited alternate
                // carries.
                HttpResponseMessage? responseMessage2 = await _httpClient.PutAsJsonAsync($"/UpdateStockAlts", PageData.Stock, new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                }, cancellationToken2);
                bool resSaveStock = await responseMessage2.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                if (resSaveStock != true)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }
            }
            // Success: the parent is told details changed, roT is cleared so a later open starts
            // without the old ID, then the dialog closes.
            additionalDetailsCreated(true);
            roT = null;
            await DialogObjP.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        /// <summary>
        /// Only the Enter key sets the flag; other keys leave it as it was.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        [CascadingParameter]
        private Task<AuthenticationState>? authenticationStateTask { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;
        [Parameter]
        public long selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }

        private async Task loadActionList()
        {
            StateHasChanged();
        }

        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
         
        }

        public async void tabSelected()
        {

        }
        public async void tabSelectedReload()
        {

        }

        /// <summary>
        /// Binds an existing alternate by way of setDataSources; always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Stock_Alternates selectedInventory)
        {
            await setDataSources(selectedInventory);
            return true;
        }

        /// <summary>
        /// Keeps _isEditing in step with the cascaded value on every parameter update.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// A returned item ID of 0 opens the create-stock dialog; any other ID is ignored.
        /// </summary>
        private async void createCalledMan(ReturnNewItem args)
        {
            if (args.itemID == 0)
                openCreateStockMan();
        }

        //simple stock create modal

        public void openCreateStockMan()
        {
            // Opens the create dialog with every argument null except the second, which is true.
            this.invCreateDialog.openDialog(null, true, null, null, null, null, null, null);
            StateHasChanged();
        }



        /// <summary>
        /// Loads the dropdown options before binding the alternate, so the selected item has
        /// options to match once the form re-renders. Always returns true.
        /// </summary>
        public async Task<bool> setDataSources(Stock_Alternates selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;
            this.StateHasChanged();

            return true;
        }
        /// <summary>
        /// Loads the stock list without a category filter; always returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await loadStocksList();


            return true;
        }
        /// <summary>
        /// Toggles isVisEx whatever the new value is. The parent is told about the checked value
        /// and PanelGUID only when the checkbox reports a definite value, not null.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                this.expanderChanged(args.Checked.Value, PanelGUID);
            }
            this.StateHasChanged();
        }

        public async void stockCreated(bool refresh, Stock stock)
        {

        }
        /// <summary>
        /// The work runs only on the first render: it creates the JS reference, copies the
        /// visibility parameter, and loads profile data with the same JSON options as the other
        /// requests.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }
                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                }, cancellationToken);
                await loadActionList();

                // notloaded stays true for at least 1.5 seconds after the profile and action list
                // are loaded, and is then cleared with a re-render.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        public async void setFocused(bool args)
        {

        }

        /// <summary>
        /// Releases only the JS reference; unlike Dispose it leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public bool Checked { get; set; } = true;

        string target { get; set; } = "#containerSpin";
        public string defVal = "";
        public string nameOfString = "";

        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();
        /// <summary>
        /// Dropdown source filled by loadStocksList; both dispose paths clear it.
        /// </summary>
        private List<MiniStock> _stocks = new List<MiniStock>();
        /// <summary>
        /// Starts true and is cleared only at the end of the first-render work.
        /// </summary>
        public bool notloaded { get; set; } = true;
        bool selDD = false;
        int?[] selectVals;
        /// <summary>
        /// Async and sync disposal do the same work, so either path releases the JS reference and
        /// empties this instance's lists.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _stocks.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            ActionItems.Clear();
            _stocks.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
    }

}
