/*
 * Shows one asset's linked custom forms and a searchable, paged grid of its completed forms, with
 * a Save button and a per-row View that downloads the form as a PDF. On first render,
 * OnAfterRenderAsync restores the search text and date range from local storage. When
 * ExpanderChangedd is set, it then calls setDataForPage, which loads the asset into PageData,
 * fills GridData through setDataSources, getTasks and setDocs, and loads the form options and each
 * associated form. The multi-select writes its choice back into PageData through formsSet, and
 * OnSaveClick sends the whole PageData back. Every request first awaits httpService.setToken and
 * uses the same reference-preserving serializer options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.MelbeVik.TimeSheetCard;
using Microsoft.AspNetCore.Http;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http;
using Blazored.LocalStorage;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Text.Json.Serialization;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    /// <summary>
    /// Besides this route, the component reads cascading values and parameters from a hosting page;
    /// when nothing cascades them they keep their defaults (null lists, false flags).
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/CRM/Contacts/AssetsFormsPage")]
    public class AssetsFormsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once on the first render; every dispose path disposes it if it was set.
        /// </summary>
        DotNetObjectReference<AssetsFormsPage> ObjectReference;
        AssetsTasksEditPage assetsTasksEditPage;
        /// <summary>
        /// Set to a single "Search" entry during the first render.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        /// <summary>
        /// Options for the forms multi-select. setDataForPage clears and refills this same
        /// instance, so the list bound as DataSource keeps its identity.
        /// </summary>
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();

        /// <summary>
        /// Defaults to one year before the component was created; a stored value from local storage
        /// replaces it on first render.
        /// </summary>
        public DateTime? StartValue { get; set; } = new DateTime?(DateTime.Now.AddYears(-1));

        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }

        /// <summary>
        /// Defaults to one day after creation. As with StartValue, it decides whether getTasks
        /// fetches at all; setDocs' request does not carry the range.
        /// </summary>
        public DateTime? EndValue { get; set; } = new DateTime?(DateTime.Now.AddDays(1));

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }

        /// <summary>
        /// Copied into _isEditing on every parameter set, and the render tree reads only the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }

        /// <summary>
        /// Null until the first setDocs completes; while null, a CubeLoader is rendered in place of
        /// the grid, so tasksDataGrid is not captured yet.
        /// </summary>
        public ObservableCollection<Activities_Items_CustomFormDetailsNID> GridData { get; set; }

        /// <summary>
        /// Called by exvisCheckChanged with the checkbox's new value and PanelGUID whenever the
        /// checkbox reports a non-null state.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// In edit mode the tab-visibility checkbox is rendered and the Save button is not; outside
        /// edit mode it is the reverse.
        /// </summary>
        bool _isEditing { get; set; }
        [Inject] private Tewr.Blazor.FileReader.IFileReaderService fileReaderService { get; set; }
        [Inject] private TSPopup tpop { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        public string nameOfString = "";
        public bool firstNameField { get; set; } = false;
        /// <summary>
        /// The asset being shown. setDataSources replaces it, formsSet rewrites its association
        /// collection, and OnSaveClick serializes the whole object.
        /// </summary>
        public Assets PageData { get; set; }

        /// <summary>
        /// Passed back unchanged through expanderChanged so the host can tell which panel changed.
        /// </summary>
        [Parameter] public string PanelGUID { get; set; }
        /// <summary>
        /// Takes the isVisExp parameter on first render and is then flipped by each checkbox
        /// change.
        /// </summary>
        public bool isVisEx { get; set; }

        /// <summary>
        /// Bound as the search box's Value and two-way updated from it; it is restored from local
        /// storage together with searchText.
        /// </summary>
        public string searchName { get; set; } = "";

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        public string Output { get; set; }

        /// <summary>
        /// Set to true on first render.
        /// </summary>
        public bool CanRenderDetails;


        /// <summary>
        /// Returns an attribute dictionary holding "disabled" = true when the EditAssets permission
        /// is false, and an empty dictionary otherwise.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var tempReturn = new Dictionary<string, object>();
            if (permMethods.Permission.EditAssets == false)
            {
                tempReturn.Add("disabled", true);
            }
            return tempReturn;
        }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Handed to the multi-select as blurredPassMS. For a non-null field name it tells the
        /// EditContext that this field of PageData changed and asks validators to re-run. A null
        /// name does nothing. PageData must be set here, because FieldIdentifier needs a model.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        /// <summary>
        /// Sends the whole PageData with PUT and reads the response body as a single bool. A false
        /// reply shows the error toast; a true reply shows nothing.
        /// </summary>
        private async void OnSaveClick()
        {
            DateTime localDate = DateTimeProvider.Now;

            await httpService.setToken();
            // Preserve writes $id/$ref metadata, so objects that PageData references more than
            // once are written once, and the reply is read with the same settings. Property names
            // are matched case-sensitively.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var resp = await _httpClient.PutAsJsonAsync("/UpdateAssetAndFormsToGCM", PageData, options);
            var keyNext = await resp.Content.ReadFromJsonAsync<bool>(options);
            if (keyNext == false)
            {
                await ToastObjE.ShowAsync();
            }
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Refetches the grid rows and then refreshes the grid. tasksDataGrid is only captured once
        /// GridData is non-null, so this expects the grid to be rendered already.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            await getTasks();
            tasksDataGrid.Refresh();
        }

        public async void dClosed(bool args)
        {

        }


        #region Coding Expander

        /// <summary>
        /// Checked only on the first render. When it is true it is cleared and
        /// setDataForPage(selContact) loads the data, so later changes to it have no effect.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// The id posted to /GetAssetWithDetails by the first-render load.
        /// </summary>
        [Parameter]
        public Guid selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }

        #endregion Coding Expander

        #region Standard Elements

        private async Task loadActionList()
        {
            return;
        }
        #endregion Standard Elements

        /// <summary>
        /// Shows the grid spinner, asks the server for the PDF of the clicked row's form for this
        /// asset, and passes the bytes and the row's title to openPDF.
        /// </summary>
        private async void viewForm(Activities_Items_CustomFormDetailsNID args)
        {

            await tasksDataGrid.ShowSpinnerAsync();
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // The body pairs the current asset's id with the row's FormID.
            var resp = await _httpClient.PostAsJsonAsync("/DownloadJobsheetAssetEmail2", new downloadJobAssetFormData() { assetIDs = PageData.AssetID, FormIDs = args.FormID }, options);
            var keyNext = await resp.Content.ReadFromJsonAsync<byte[]>(options);
            // openPDF is not awaited. It returns at its first await, so the spinner hides and the
            // page re-renders while openPDF is still waiting to open the dialog.
            openPDF(keyNext, args.TitleText);
            await tasksDataGrid.HideSpinnerAsync();
            StateHasChanged();
        }


        public async void diagClosedPDF(bool args)
        {
            StateHasChanged();
        }



        /// <summary>
        /// Once set by openPDF, nothing here sets it back, so the PDF dialog stays in the tree and
        /// later views reuse it.
        /// </summary>
        public bool renderPDF = false;
        /// <summary>
        /// Captured only while renderPDF is true, which is why openPDF re-renders before using it.
        /// </summary>
        PDFDialog pdfDialog;


        /// <summary>
        /// A null byte array means nothing is shown. Otherwise the bytes are base64-encoded into a
        /// data URL, the page re-renders with renderPDF set, and the dialog that builds opens with it.
        /// </summary>
        private async void openPDF(byte[] args, string title)
        {
            if (args != null)
            {
                try
                {
                    var imageSrc = "data:application/pdf;base64," + $"{Convert.ToBase64String(args)}";
                    renderPDF = true;
                    // InvokeAsync runs the re-render on the renderer's dispatcher. That render
                    // builds the PDFDialog and assigns pdfDialog.
                    await InvokeAsync(StateHasChanged);
                    // The fixed one-second wait is the only thing separating the render from the
                    // use of pdfDialog below.
                    await Task.Delay(1000);
                    pdfDialog.openDialog(imageSrc, title);
                }
                catch (Exception e) { AlertDialogs.openDialog("Unable to download the invoice pdf", "Download Invoice"); }
            }
        }
        private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
        {
        }

        public void OnActionBegin(ActionEventArgs<Activities_Items_CustomFormDetailsNID> args)
        {
        }

        /// <summary>
        /// Only the Enter key changes state, setting avoidSaveOnEnter; nothing here resets it.
        /// </summary>
        public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
            return;
        }

        private bool avoidSaveOnEnter = false;

        bool isPressing = false;
        public bool Clicked = false;
        public bool isLookingUp = false;


        public async void Down(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            Clicked = true;
        }


        /// <summary>
        /// Opens the injected TSPopup's timesheet dialog for the given item id, with null as its
        /// first argument.
        /// </summary>
        public async void ClockClicked(ToDoListItems asset)
        {
            tpop._timesheetsCard.openDialog(null, asset.ToDoListItemId);
        }

        public async void CreateTask(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            // Opens the task edit dialog for the current asset with no existing task.
            assetsTasksEditPage.openDialog(PageData, null);
        }
        private async void editTask(Activities_Items_CustomFormDetailsNID args)
        {
        }

        /// <summary>
        /// Acts only when the menu item's text is exactly "Print Forms". It reads the grid's
        /// checked rows and shows, then immediately hides, the spinner.
        /// </summary>
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (args.Item.Text == "Print Forms")
            {
                var selectedForms = await tasksDataGrid.GetSelectedRecordsAsync();
                await tasksDataGrid.ShowSpinnerAsync();
                await tasksDataGrid.HideSpinnerAsync();
            }
        }
        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Posts the id to fetch the asset with its details, then rebuilds everything only when the
        /// result differs from PageData. It sets PageData and the grid rows, reloads the form
        /// options, and loads the full definition of each associated form so the multi-select can
        /// preselect them. Always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Guid selectedContactsid)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var resp5 = await _httpClient.PostAsJsonAsync("/GetAssetWithDetails", selectedContactsid, options);
            var selectedContacts = await resp5.Content.ReadFromJsonAsync<Assets>(options);
            // The reply is a freshly deserialized object, so the rebuild is skipped only when
            // Assets.Equals treats it as equal to the current PageData.
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                // Runs before the forms load, so PageData and GridData are already replaced when
                // the association loop below reads PageData.
                await setDataSources(selectedContacts);
                FormDefs.Clear();

                //do forms setup!
                await httpService.setToken();
                options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // The body is an empty JSON string.
                var respF2 = await _httpClient.PostAsJsonAsync("/GetCustomFormsMini", "", options);
                var forms = await respF2.Content.ReadFromJsonAsync<List<MiniForm>>(options);
                // Adds into the existing FormDefs list rather than assigning a new one.
                forms.ForEach(e => FormDefs.Add(e));
                if (PageData != null && PageData.Asset_CustomForm_Association != null && PageData.Asset_CustomForm_Association.Count > 0)
                {
                    var selectValsT = new List<Guid?>();
                    // One GET per association, awaited one after another. Each one stores the full
                    // form on its association, so those definitions travel with PageData on a
                    // later save.
                    foreach (var HCL in PageData.Asset_CustomForm_Association)
                    {
                        await httpService.setToken();
                        var formOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                        HCL.Form = await _httpClient.GetFromJsonAsync<CustomFormDetails>("/GetCustomFormAsync?formID=" + HCL.FormID.ToString(), formOptions);
                        // The preselected id comes from the loaded form's FormID, not from the
                        // association's own FormID.
                        Guid temp = HCL.Form.FormID;
                        selectValsT.Add(temp);
                    }
                    // Feeds the multi-select's SyncValue; null (below) means nothing is
                    // preselected.
                    selectVals = selectValsT.ToArray();
                }
                else
                {
                    selectVals = null;
                }
            }
            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            // Copies the cascading edit flag into the field that BuildRenderTree reads.
            _isEditing = isEditing;
        }
        bool selDD = false;

        #region tab items
        /// <summary>
        /// Triggered by the toolbar's search button, which only exists once the grid is rendered.
        /// It turns a null text into "", stores the text for the next visit, and refetches; setDocs
        /// hides the spinner when rows arrive.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            await tasksDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync("searchAssetFormsText", searchText);
            await getTasks();
        }
        public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            var s = args.Value;
        }
        /// <summary>
        /// Fires when the search box commits a value. It only records the text; nothing is fetched
        /// until searchEntity runs.
        /// </summary>
        void searchChanged(ChangedEventArgs args)
        {
            var s = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// Takes the picked range and, only when both ends are set, stores both in local storage
        /// and refetches. A half-cleared range updates the fields but triggers no fetch.
        /// </summary>
        private async void onChange(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync("searchAssetFormsStartValue", StartValue);
                    await localStorage.SetItemAsync("searchAssetFormsEndValue", EndValue);
                    await getTasks();
                    StateHasChanged();
                }
            }
        }


        #endregion tab items

        /// <summary>
        /// Two-way bound to the multi-select's SyncValue; setDataForPage fills it from the loaded
        /// associations.
        /// </summary>
        private Guid?[] selectVals;
        private Guid?[] selectUserVals;

        /// <summary>
        /// Always replaces PageData's association collection with a new one. Null yields an empty
        /// collection; otherwise each id becomes an association carrying PageData.AssetID. For
        /// example, two ids give two associations. Previously loaded Form objects are dropped, and
        /// each element must be non-null because the loop converts Guid? to Guid.
        /// </summary>
        public async void formsSet(Guid?[] args)
        {
            if (args == null)
            {
                PageData.Asset_CustomForm_Association = new System.Collections.ObjectModel.Collection<Asset_CustomForm_Association>();
                return;
            }
            else
            {
                PageData.Asset_CustomForm_Association = new System.Collections.ObjectModel.Collection<Asset_CustomForm_Association>();
                foreach (Guid item in args)
                {
                    var temp = new Asset_CustomForm_Association();
                    temp.AssetID = PageData.AssetID;
                    temp.FormID = item;
                    PageData.Asset_CustomForm_Association.Add(temp);
                }
            }
        }

        /// <summary>
        /// Hold the dates read from local storage on first render; they replace the defaults only
        /// when present.
        /// </summary>
        DateTime? searchTaskStartValue;
        DateTime? searchTaskEndValue;

        /// <summary>
        /// Replaces PageData, refetches the grid rows for it, and re-renders. Always returns true.
        /// </summary>
        public async Task<bool> setDataSources(Assets selectedContacts)
        {
            PageData = selectedContacts;
            await getTasks();
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Posts the asset id and the current search text, then replaces GridData with a new
        /// collection built from the reply. A JSON null reply would make that constructor throw.
        /// The spinner is hidden only when the grid has been captured, because on the first load a
        /// CubeLoader is still showing instead.
        /// </summary>
        public async Task<bool> setDocs()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // Needs PageData to be set.
            searchAllAssetCustomformsData info = new searchAllAssetCustomformsData() { ParentEntity = PageData.AssetID, SearchText = searchText };

            var resp = await _httpClient.PostAsJsonAsync("/SearchAllAssetCustomForms", info, options);
            var task = await resp.Content.ReadFromJsonAsync<List<Activities_Items_CustomFormDetailsNID>>(options);
            GridData = new ObservableCollection<Activities_Items_CustomFormDetailsNID>(task);
            if (tasksDataGrid != null)
                await tasksDataGrid.HideSpinnerAsync();
            StateHasChanged();
            return true;
        }
        public async Task<bool> setDropdownSources()
        {
            return true;
        }

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Flips isVisEx itself instead of reading the new value from args. It reports to
        /// expanderChanged only for a non-null state, but always calls fieldUpdatedCasc, so that
        /// parameter must be supplied.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        /// <summary>
        /// Fetches only when both range ends are set. An end earlier than the limit date is
        /// replaced: a start becomes one year before now and an end becomes now. For example, a
        /// start before the limit with a valid end keeps the end and moves the start to a year ago.
        /// Always returns true.
        /// </summary>
        public async Task<bool> getTasks()
        {
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    var limit = new DateTime(1755, 08, 01, 0, 0, 0);
                    if (DateTime.Compare(StartValue.Value, limit) < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }
                    if (DateTime.Compare(EndValue.Value, limit) < 0)
                    {
                        EndValue = DateTime.Now;
                    }
                    await setDocs();
                }
            }
            return true;
        }

        /// <summary>
        /// Everything here runs once, after the first render has already drawn the skeleton. The
        /// final StateHasChanged is what swaps the skeleton for the real content.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                await loadActionList();
                toolBarForSpare = new List<string> { "Search" };
                // The stored search text is restored into both searchText, which is sent to the
                // server, and searchName, which is shown in the box.
                var s2 = await localStorage.GetItemAsync<string>("searchAssetFormsText");
                searchText = s2;
                // The literal text "null" is treated as no stored value.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;
                var s3 = await localStorage.GetItemAsync<DateTime?>("searchAssetFormsStartValue");
                searchTaskStartValue = s3;
                if (searchTaskStartValue != null)
                {
                    StartValue = searchTaskStartValue;
                }
                var s4 = await localStorage.GetItemAsync<DateTime?>("searchAssetFormsEndValue");
                searchTaskEndValue = s4;
                if (searchTaskEndValue != null)
                {
                    EndValue = searchTaskEndValue;
                }
                // The data load happens only on this path. Without it PageData stays null, so no
                // multi-select is shown and GridData stays null.
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                // A fixed 1.5 s wait before notloaded clears, taken whether or not data was
                // loaded.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Disposes the object reference if one was created, without clearing the lists as the
        /// other dispose methods do.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #region Base Classes and methods

        bool isdisab = false;

        #endregion Base Classes and methods

        /// <summary>
        /// While true, BuildRenderTree draws only the skeleton, the alert dialog, the toast and the
        /// trailing markup.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Clears both lists and disposes the object reference if it was created.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same work as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }



        #region Base Classes and methods

        /// <summary>
        /// Captured during render; OnSaveClick shows it only when the save reply is false.
        /// </summary>
        SfToast ToastObjE;
        /// <summary>
        /// Used as the toast's Content, so the toast always carries the error text.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";

        private string ToastContent { get; set; } = "Succesfully Saved";

        public string defVal = "";


        #region Error Handling
        public bool Checked { get; set; } = true;

        #endregion Error Handling
        #endregion Base Classes and methods

        /// <summary>
        /// Captured during every render; openPDF uses it to report a failure to build or open the
        /// PDF.
        /// </summary>
        AlertDialog AlertDialogs;
        private bool DlgVisible = false;

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();


        SfCheckBox<bool?> expanderCheckbox;


        /// <summary>
        /// Captured only while GridData is non-null.
        /// </summary>
        SfGrid<Activities_Items_CustomFormDetailsNID> tasksDataGrid;

        SfTextBox searchBox;

        /// <summary>
        /// Sent as SearchText by setDocs and saved to local storage by searchEntity; searchChanged
        /// keeps it current.
        /// </summary>
        string searchText = "";


        Syncfusion.Blazor.Popups.SfDialog DialogObj;


        public ValidationMessage<Customers_Contacts> valMessage;

        /// <summary>
        /// Each sequence number is a fixed constant per call site, because Blazor's diffing matches
        /// output across renders by those numbers. Add new ones instead of renumbering by position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Rendered on every pass, so AlertDialogs is available even while the skeleton shows.
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, r => AlertDialogs = (AlertDialog)r);
            builder.CloseComponent();

            // Also always rendered. It appears only when OnSaveClick calls ShowAsync.
            builder.OpenComponent<SfToast>(3);
            builder.AddAttribute(4, "Title", "Info");
            builder.AddAttribute(5, "CssClass", "ToastTopE");
            builder.AddAttribute(6, "Timeout", 1500);
            builder.AddAttribute(7, "ShowCloseButton", true);
            builder.AddAttribute(8, "ShowProgressBar", true);
            builder.AddAttribute(9, "Icon", "e-meeting");
            builder.AddAttribute(10, "Content", ToastContentE);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(12);
                toast.AddAttribute(13, "ChildContent", (RenderFragment)(anim =>
                {
                    anim.OpenComponent<ToastShowAnimationSettings>(14);
                    anim.AddAttribute(15, "Effect", ToastEffect.FadeIn);
                    anim.CloseComponent();
                    anim.OpenComponent<ToastHideAnimationSettings>(16);
                    anim.AddAttribute(17, "Effect", ToastEffect.FadeOut);
                    anim.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(18);
                toast.AddAttribute(19, "X", "Right");
                toast.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, r => ToastObjE = (SfToast)r);
            builder.CloseComponent();

            // The skeleton stays until OnAfterRenderAsync clears notloaded after its delay.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(21);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "id", "targetAssetsFormsPage");
                // Only edit mode shows the tab-visibility checkbox; its ValueChange toggles
                // isVisEx and notifies the host.
                if (_isEditing)
                {
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "row mt-3 ml-2");
                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "col-md");
                    builder.OpenComponent<SfCheckBox<bool?>>(28);
                    builder.AddAttribute(29, "Label", "Tab Visibility");
                    builder.AddAttribute(30, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                    builder.AddAttribute(31, "Checked", (bool?)isVisEx);
                    builder.AddAttribute(32, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                    builder.AddComponentReferenceCapture(33, r => expanderCheckbox = (SfCheckBox<bool?>)r);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.AddMarkupContent(34, "<div class=\"row mt-3 ml-1\"></div>");

                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "container-fluid mt-3");
                // The forms picker appears only once an asset has been loaded.
                if (PageData != null)
                {
                    builder.OpenElement(37, "div");
                    builder.AddAttribute(38, "class", "row mt-3");
                    builder.OpenComponent<FormsMultiSelectField<Guid?[]>>(39);
                    builder.AddAttribute(40, "entityType", PageData.GetType());
                    builder.AddAttribute(41, "nameOfString", nameof(PageData.Asset_CustomForm_Association));
                    // Called by the picker with the chosen ids to rebuild PageData's associations.
                    builder.AddAttribute(42, "formsSet", new Action<Guid?[]>(formsSet));
                    builder.AddAttribute(43, "DataSource", FormDefs);
                    builder.AddAttribute(44, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    builder.AddAttribute(45, "defaultNameOfString", "Forms");
                    builder.AddAttribute(46, "pageData", PageData);
                    // Two-way binding: SyncValueChanged writes the picker's value back into
                    // selectVals, separately from formsSet.
                    builder.AddAttribute(47, "SyncValue", selectVals);
                    builder.AddAttribute(48, "SyncValueChanged", EventCallback.Factory.Create<Guid?[]>(this, value => selectVals = value));
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                // Until the first setDocs completes, a CubeLoader replaces the grid, and with it
                // the toolbar and the Save button.
                if (GridData == null)
                {
                    builder.OpenComponent<CubeLoader>(49);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<SfGrid<Activities_Items_CustomFormDetailsNID>>(50);
                    builder.AddAttribute(51, "ID", "CompletedFormsDG");
                    builder.AddAttribute(52, "AllowTextWrap", false);
                    builder.AddAttribute(53, "GridLines", Syncfusion.Blazor.Grids.GridLine.None);
                    builder.AddAttribute(54, "DataSource", GridData);
                    builder.AddAttribute(55, "Height", "400px");
                    // Ten rows per page, as set by GridPageSettings below.
                    builder.AddAttribute(56, "AllowPaging", true);
                    builder.AddAttribute(57, "AllowFiltering", false);
                    builder.AddAttribute(58, "AllowSelection", true);
                    builder.AddAttribute(59, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridEditSettings>(60);
                        grid.AddAttribute(61, "AllowAdding", false);
                        grid.AddAttribute(62, "AllowEditing", true);
                        grid.AddAttribute(63, "AllowDeleting", false);
                        grid.AddAttribute(64, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
                        grid.CloseComponent();

                        grid.OpenComponent<GridEvents<Activities_Items_CustomFormDetailsNID>>(65);
                        grid.AddAttribute(66, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<Activities_Items_CustomFormDetailsNID>>(this, OnActionBegin));
                        grid.AddAttribute(67, "OnActionFailure", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FailureEventArgs>(this, gridFailure));
                        grid.CloseComponent();

                        grid.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(68);
                        grid.AddAttribute(69, "ChildContent", (RenderFragment)(toolbar =>
                        {
                            toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(70);
                            toolbar.AddAttribute(71, "ChildContent", (RenderFragment)(items =>
                            {
                                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(72);
                                items.AddAttribute(73, "Width", "120");
                                items.AddAttribute(74, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                items.AddAttribute(75, "title", "Search using entered text");
                                items.AddAttribute(76, "Template", (RenderFragment)(template =>
                                {
                                    template.OpenElement(77, "div");
                                    template.AddAttribute(78, "class", "ml-4");
                                    template.OpenComponent<SfTextBox>(79);
                                    template.AddAttribute(80, "Placeholder", "Search");
                                    template.AddAttribute(81, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                                    template.AddAttribute(82, "CssClass", "SearchOperationsDDDC");
                                    template.AddAttribute(83, "ShowClearButton", true);
                                    template.AddAttribute(84, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
                                    template.AddAttribute(85, "Value", searchName);
                                    template.AddAttribute(86, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
                                    template.AddAttribute(87, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => searchName));
                                    template.AddComponentReferenceCapture(88, r => searchBox = (SfTextBox)r);
                                    template.CloseComponent();
                                    template.OpenComponent<SfButton>(89);
                                    template.AddAttribute(90, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, searchEntity));
                                    template.AddAttribute(91, "CssClass", "mb-1 mt-1 e-flat");
                                    template.AddAttribute(92, "IsPrimary", true);
                                    template.AddAttribute(93, "ChildContent", (RenderFragment)(icon =>
                                    {
                                        icon.AddMarkupContent(94, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                                    }));
                                    template.CloseComponent();
                                    template.CloseElement();
                                }));
                                items.CloseComponent();
                            }));
                            toolbar.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<GridPageSettings>(95);
                        grid.AddAttribute(96, "PageSize", 10);
                        grid.CloseComponent();

                        grid.OpenComponent<GridFilterSettings>(97);
                        grid.AddAttribute(98, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        grid.CloseComponent();

                        // Rows are checked only through the checkbox column, and several can be
                        // checked; MoreClick reads these checked rows.
                        grid.OpenComponent<GridSelectionSettings>(99);
                        grid.AddAttribute(100, "CheckboxOnly", true);
                        grid.AddAttribute(101, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                        grid.AddAttribute(102, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                        grid.CloseComponent();

                        grid.OpenComponent<GridColumns>(103);
                        grid.AddAttribute(104, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(105);
                            columns.AddAttribute(106, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                            columns.AddAttribute(107, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            columns.AddAttribute(108, "AutoFit", false);
                            columns.AddAttribute(109, "AllowResizing", false);
                            columns.AddAttribute(110, "MinWidth", "50");
                            columns.AddAttribute(111, "Width", "50");
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(112);
                            columns.AddAttribute(113, "HeaderText", "Edit");
                            columns.AddAttribute(114, "Width", "80");
                            columns.AddAttribute(115, "MinWidth", "80");
                            // The cell context is cast to the row type and passed to editTask on
                            // mouseup.
                            columns.AddAttribute(116, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                cell.OpenElement(117, "div");
                                cell.OpenComponent<SfButton>(118);
                                cell.AddAttribute(119, "CssClass", "e-link");
                                cell.AddAttribute(120, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => editTask(context as Activities_Items_CustomFormDetailsNID)));
                                cell.AddAttribute(121, "ChildContent", (RenderFragment)(text => text.AddContent(122, "Edit")));
                                cell.CloseComponent();
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(123);
                            columns.AddAttribute(124, "HeaderText", "View");
                            columns.AddAttribute(125, "Width", "80");
                            columns.AddAttribute(126, "AllowEditing", false);
                            columns.AddAttribute(127, "MinWidth", "100");
                            // Passes the row to viewForm on mouseup, which downloads and shows
                            // that form's PDF.
                            columns.AddAttribute(128, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                cell.OpenElement(129, "div");
                                cell.OpenComponent<SfButton>(130);
                                cell.AddAttribute(131, "CssClass", "e-link");
                                cell.AddAttribute(132, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => viewForm(context as Activities_Items_CustomFormDetailsNID)));
                                cell.AddAttribute(133, "ChildContent", (RenderFragment)(text => text.AddContent(134, "View")));
                                cell.CloseComponent();
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            // The hidden FormID column is the grid's primary key, which the grid
                            // uses to identify rows.
                            columns.OpenComponent<GridColumn>(135);
                            columns.AddAttribute(136, "Field", "FormID");
                            columns.AddAttribute(137, "HeaderText", "FormID");
                            columns.AddAttribute(138, "IsPrimaryKey", true);
                            columns.AddAttribute(139, "Visible", false);
                            columns.AddAttribute(140, "AllowEditing", false);
                            columns.AddAttribute(141, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                            columns.AddAttribute(142, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(143);
                            columns.AddAttribute(144, "Field", "TitleText");
                            columns.AddAttribute(145, "HeaderText", "Form Name");
                            columns.AddAttribute(146, "AllowEditing", false);
                            columns.AddAttribute(147, "Width", "400");
                            columns.AddAttribute(148, "Visible", true);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(149);
                            columns.AddAttribute(150, "HeaderText", "Job Name");
                            columns.AddAttribute(151, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columns.AddAttribute(152, "Width", "400");
                            // Writes the activity item's name only when the row has one; otherwise
                            // the cell stays empty.
                            columns.AddAttribute(153, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var form = context as Activities_Items_CustomFormDetailsNID;
                                if (form.ActivityItem != null)
                                {
                                    cell.OpenElement(154, "div");
                                    cell.AddContent(155, form.ActivityItem.ActivityItemName);
                                    cell.CloseElement();
                                }
                            }));
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(156, r => tasksDataGrid = (SfGrid<Activities_Items_CustomFormDetailsNID>)r);
                    builder.CloseComponent();

                    // Shown only outside edit mode, and only once the grid exists. isdisab stays
                    // false, so the button starts enabled.
                    if (!_isEditing)
                    {
                        builder.OpenComponent<SfButton>(157);
                        builder.AddAttribute(158, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnSaveClick));
                        builder.AddAttribute(159, "Disabled", isdisab);
                        builder.AddAttribute(160, "CssClass", "e-success");
                        builder.AddAttribute(161, "ChildContent", (RenderFragment)(text => text.AddContent(162, "Save")));
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            // The spacer and the style block are emitted on every render, whether or not the
            // content is loaded.
            builder.AddMarkupContent(163, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
            builder.AddMarkupContent(164, @"<style>
            html,
            body,
            #container {
                height: 100%;
                overflow: hidden;
                width: 100%;
            }

            tempInvis {
                visibility: hidden;
            }

            .DialogClass {
                max-width: 450px;
            }

            #defaultDialog table,
            #defaultDialog th,
            #defaultDialog td {
                border: 1px solid #D8D8D8;
                border-collapse: collapse;
            }

            #container {
                height: 365px;
            }

            #defaultDialog .e-dialog .e-footer-content {
                padding: 0px 10px 10px;
            }

            #target {
                min-height: 450px;
                height: 100%;
            }

            .e-dialog .e-dlgcontent {
                padding: 10px 16px 10px;
            }

            .e-radio + label .e-label {
                line-height: 18px;
            }

            td {
                padding: 4px;
            }

            .multiline {
                margin-top: 10px;
                width: 400px;
            }
</style>");

            // Built once openPDF sets renderPDF; openPDF then opens it with the form's PDF.
            if (renderPDF)
            {
                // diagClosedPDF only re-renders when the dialog closes; renderPDF stays set.
                builder.OpenComponent<PDFDialog>(165);
                builder.AddAttribute(166, "dialogClosed", new Action<bool>(diagClosedPDF));
                builder.AddComponentReferenceCapture(167, r => pdfDialog = (PDFDialog)r);
                builder.CloseComponent();
            }
        }
    }
}
