/*
 * Loads and shows the history notes (calls) for the record held in PageData, which is cast to
 * GenericPass: its Type picks the server search endpoint and its ID supplies the parent key. On
 * the first render the component restores the saved search text and date range from local storage
 * and reads the window size. If ExpanderChangedd is set, it then runs setDataForPage,
 * setDataSources, getNotes and setNotes in turn, and setNotes posts a search model and replaces
 * GridData. The search box, the date range picker and the create, edit and delete handlers all
 * finish by calling getNotes again, so PageData, StartValue, EndValue and searchText are the
 * shared state that every reload reads. Create and edit set renderCreate and re-render, wait one
 * second except on Android and iOS, and then open the CallsCreate dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;
using Syncfusion.XlsIO;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Security.Policy;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Lists;
using System.Net.Mail;


namespace mibetix.UIComponents.Components.GenericControls.Screens
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    [Route("/CRM/Contacts/GenericCallsPage")]

    public partial class GenericCallsPage<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /*CALLING OBJECT REFERENCE TO POSSIBLY DISPOSE */
        DotNetObjectReference<GenericCallsPage<TItem>> ObjectReference;
        /// <summary>
        /// Dialog reference used by CreateNote, editNote and editNoteMob. Each of them sets
        /// renderCreate and re-renders before calling openDialog on it.
        /// </summary>
        private CallsCreate<TItem> CallDialog;
        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// The default range runs from one year ago to tomorrow. The first render replaces either
        /// end with a value saved in local storage when one exists, and getNotes replaces a start
        /// earlier than its 1755 cutoff.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        /// <summary>
        /// Filled once by loadActionList with the single item "Delete Calls". MoreClick matches the
        /// clicked item by that exact text, so the two strings must stay identical.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
       /// <summary>
       /// setToken is awaited before every request in this component, so the HttpClient calls that
       /// follow are made after it completes.
       /// </summary>
       [Inject] private HttpService httpService { get; set; }
       [Inject] private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }



        [Parameter]
        public bool isVisExp { get; set; }
        [Parameter]
        public string? PanelGUID { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter()]
        public Action<bool, string>? expanderChanged { get; set; }

        [Parameter()]
        public Action<bool>? tabRefresh { get; set; }

        /// <summary>
        /// Replaced with a new collection on each successful search in setNotes rather than updated
        /// in place; Dispose and DisposeAsync clear it.
        /// </summary>
        public ObservableCollection<HistoryNotes> GridData { get; set; }


        /// <summary>
        /// Copy of the cascading isEditing value, refreshed in OnParametersSetAsync each time
        /// parameters arrive.
        /// </summary>
        private bool _isEditing { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }


        public bool Checked { get; set; } = true;
        public bool firstNameField { get; set; } = false;
        public TItem PageData { get; set; }
        public bool isVisEx { get; set; }
        public string searchName { get; set; }
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        private bool Additive { get; set; }
        /// <summary>
        /// Joins the class list with spaces, e.g. ["droptarget"] gives "droptarget", and adding
        /// dropTargetDragClass gives "droptarget droptarget-drag".
        /// </summary>
        private string DropClass
        {
            get { return string.Join(" ", _dropClasses); }
        }
        private string IpDropClass
        {
            get { return string.Join(" ", _ipdropClasses); }
        }

        private const string dropTargetDragClass = "droptarget-drag";
        private const string dropTargetClass = "droptarget";
        private ElementReference dropTargetElement;
        private ElementReference dropTargetInput;

        SfListBox<string[], HistoryNotes> gridList;
        /// <summary>
        /// Both class lists start with the base drop-target class; the @ prefix only marks a
        /// verbatim identifier and does not change the value.
        /// </summary>
        private List<string> _dropClasses = new List<string> {  @dropTargetClass };
        private List<string> _ipdropClasses = new List<string> { @dropTargetClass };
        private SfGrid<HistoryNotes> callsDataGrid;
        public string Output { get; set; }
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        private SfTextBox searchBox;
        private AlertDialog AlertDialogs;

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            StateHasChanged();
        }

        bool butdis = true;

        /// <summary>
        /// Enables the buttons gated by butdis once the list box has rendered.
        /// </summary>
        public async void listBoxRender()
        {
            butdis = false;
        }


        public async void DownL(MouseEventArgs args)
        {
            Clicked = true;
        }
        /// <summary>
        /// Hides the spinner and enables the buttons. The loaded flag makes the inner block run
        /// only on the first call, which also clears newDisabled.
        /// </summary>
        public async void listBoxCreated()
        {
            InitialRender = true;
            butdis = false;
            StateHasChanged();
            await SpinnerObj.HideAsync();
            if (!loaded)
            {
                loaded = true;
                newDisabled = false;


                butdis = false;


                StateHasChanged();


            }
        }

        /// <summary>
        /// Builds a FieldIdentifier on PageData for the named field and notifies the edit context,
        /// so validation for that field runs again; a null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier = new(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();

        }


        /// <summary>
        /// Callback for the dialog: reloads the notes with the current filters, then re-renders.
        /// </summary>
        public async void notesCreated(bool refresh)
        {
            await getNotes();

            StateHasChanged();

        }


        /// <summary>
        /// Set to true by deleteNote. editNoteMob does nothing while it is true and clears it at
        /// the end in either case, so one edit press after a delete press is skipped.
        /// </summary>
        public bool isPressed = false;

        /// <summary>
        /// Acts only when PageData describes a Customers record: it fetches that customer, renders
        /// the dialog, and opens it with the note's description, the note itself and the customer's
        /// phone. For other types it only resets isPressed.
        /// </summary>
        private async void editNoteMob(HistoryNotes args)
        {
            if (isPressed == false)
            {

                GenericPass PageDataObj = (GenericPass)(object)PageData;


                if (PageDataObj.Type == typeof(Customers))
                {

                    await httpService.setToken();
                    CancellationToken ct = new CancellationToken();
                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The ID is unboxed as int, so for customers GenericPass.ID must hold a boxed
                    // int; any other boxed type throws InvalidCastException here.
                    Customers cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerForListById?id=" + ((int)PageDataObj.ID).ToString(), options, ct);


                    // renderCreate must be true, and a render must complete, before CallDialog can
                    // be used, so the flag is set and StateHasChanged runs before openDialog.
                    renderCreate = true;

                    await InvokeAsync(StateHasChanged);


                    // Outside Android and iOS the dialog opens only after a fixed 1000 ms wait
                    // that follows the render.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    CallDialog.openDialog<Customers>(cust, args.Description, args, cust.Phone);
                }
            }

            isPressed = false;
        }

        public bool CanRenderDetails = false;
        /// <summary>
        /// Same steps as editNoteMob but without the isPressed check, so it always fetches the
        /// customer and opens the dialog when the type is Customers.
        /// </summary>
        private async void editNote(HistoryNotes args)
        {
            GenericPass PageDataObj = (GenericPass)(object)PageData;


            if (PageDataObj.Type == typeof(Customers))
            {
                await httpService.setToken();
                CancellationToken ct = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                Customers cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerForListById?id=" + ((int)PageDataObj.ID).ToString(), options, ct);


            renderCreate = true;

            await InvokeAsync(StateHasChanged);


            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            CallDialog.openDialog<Customers>(cust, args.Description, args, cust.Phone);
                }
        }

        
        bool loaded = false;
        public bool Clicked = false;
        public bool newDisabled = false;
        private SfSpinner SpinnerObj;
        SfButton newButton;
        /// <summary>
        /// Reloads the notes and then refreshes the grid, but only if the grid reference has been
        /// set by a render.
        /// </summary>
        public async void noteCreated(bool refresh)
        {
            await getNotes();
            if(callsDataGrid !=null)
            callsDataGrid.Refresh();
        }



        bool isdisab = true;

        bool DlgVisible = false;

        /// <summary>
        /// Posts the note to /DeleteHistoryNote and reads the boolean reply, which decides nothing
        /// further, then reloads the list.
        /// </summary>
        private async void deleteNote(HistoryNotes args)
        {
            isPressed = true;


            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            JsonSerializerOptions s_options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/DeleteHistoryNote", args, s_options, ct);
            bool b = await responseMessage?.Content.ReadFromJsonAsync<bool>(s_options);
        
            await getNotes();
        }

        /// <summary>
        /// Sends one delete request per note and reloads after each one, all in sequence: three
        /// selected notes give three deletes and three reloads.
        /// </summary>
        private async void deleteNotes(List<HistoryNotes> args)
        {
            foreach (var rem in args)
            {
                await httpService.setToken();
                CancellationToken ct = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/DeleteHistoryNote", rem, options, ct);
                bool b = await responseMessage?.Content.ReadFromJsonAsync<bool>(options);
                await getNotes();
            }

        }






        /// <summary>
        /// Grid failure handler with an empty body; failures raised by the grid are not acted on
        /// here.
        /// </summary>
        private async void gridFailure(FailureEventArgs args)
        {
        }


        public void OnActionBegin(ActionEventArgs<HistoryNotes> args)
        {
        }


        public bool renderCreate = false;
        private bool isPressing = false;
        private bool avoidSaveOnEnter = false;
        private bool selDD = false;

        public bool isLookingUp = false;


        /// <summary>
        /// Only the Enter key sets avoidSaveOnEnter; other keys leave it unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// When this is true at the first render, it is cleared and selContact is loaded through
        /// setDataForPage after the saved filters are restored.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public TItem selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }


        /// <summary>
        /// Runs once from the first render; a second call would add a duplicate "Delete Calls"
        /// item.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete Calls" });
        }

   

        /// <summary>
        /// Opens the dialog for a new note using PageData itself, with an empty description, no
        /// existing note and an empty phone.
        /// </summary>
        public async void CreateNote(MouseEventArgs args)
        {
            
            renderCreate = true;

            await InvokeAsync(StateHasChanged);

            if(!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            { 
            await Task.Delay(1000);
            }
            // The generic argument is TItem here, while the edit paths pass Customers, so the
            // dialog receives whatever record type the page holds.
            CallDialog.openDialog<TItem>(PageData, "", null,"");
        }




        /// <summary>
        /// Collects the selected grid rows and passes them to deleteNotes without awaiting it, so
        /// this handler returns before the deletes finish.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Delete Calls")
            {
                List<HistoryNotes> removes = await callsDataGrid.GetSelectedRecordsAsync();
                deleteNotes(removes);
            }
        }
        public ScreenSizeJSInterop JSscreen { get; set; }
        public async System.Threading.Tasks.Task NavigateToUrlAsync(string url, bool openInNewTab)
        {

            // On Android and iOS, links always open through JS interop in the same view. On
            // desktop, openInNewTab goes through JS interop with "_blank". Otherwise the
            // Blazor NavigationManager navigates without a forced reload.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                // Each link on a mobile platform creates a new interop object and stores it in
                // JSscreen, the field that DisposeAsync disposes.
                JSscreen = new ScreenSizeJSInterop(JsRuntime);

                await JSscreen.openLink(url, "_self");
            }
            else
            {
                if (openInNewTab)
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);

                    await JSscreen.openLink(url, "_blank");
                }
                else
                {
                    // Passes false for forceLoad and false for replace, so the navigation stays
                    // inside the app and adds a history entry.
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
        /// Reloads only when no record is loaded yet or the new one is not Equal to the current
        /// one; calling it again with the same record sends no request. It returns true in every
        /// case.
        /// </summary>
        public async Task<bool> setDataForPage(TItem selectedContacts)
        {
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                await setDataSources(selectedContacts);
            }





            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }




      

        public bool InitialRender = true;


        /// <summary>
        /// Turns a null search text into an empty string, shows the grid spinner, saves the text
        /// under "searchCallHistoryText", then reloads. setNotes hides the spinner again at its
        /// end.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }

            if (callsDataGrid != null)
            {
                await callsDataGrid.ShowSpinnerAsync();
            }

            await localStorage.SetItemAsync<string>("searchCallHistoryText", searchText);
          
            await getNotes();
        }
        /// <summary>
        /// Hold the dates read back from local storage on the first render; they are copied into
        /// StartValue and EndValue only when not null.
        /// </summary>
        DateTime? searchNoteStartValue = null;
        DateTime? searchNoteEndValue = null;

        public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
        }
        private string searchText = "";
        /// <summary>
        /// Only records the typed text; no search runs until searchEntity is called.
        /// </summary>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            searchText = args.Value;

        }

        public int windowHeight = 0;
        public int windowWidth = 0;


        /// <summary>
        /// Stores both ends of the picked range, but saves them and reloads only when both are
        /// non-null. Clearing one end updates the field without touching storage or the grid.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync<DateTime?>("searchCallHistoryStartValue", StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchCallHistoryEndValue", EndValue);
                    await getNotes();
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// PageData is assigned before getNotes because setNotes reads the record type and ID from
        /// it.
        /// </summary>
        public async Task<bool> setDataSources(TItem selectedContacts)
        {
            PageData = selectedContacts;
            await getNotes();

            StateHasChanged();



            return true;
        }


        /// <summary>
        /// Casts PageData to GenericPass, so TItem values must be GenericPass instances or the cast
        /// throws. It chooses one of six record types; each branch builds a search model with
        /// ParentID, the date range, the search text and a cap of 1000 results, posts it to that
        /// type's endpoint, and wraps the reply in a new GridData.
        /// </summary>
        public async Task<bool> setNotes()
        {
            GenericPass PageDataObj = (GenericPass)(object)PageData;

            // Contact histories unbox the ID as int and post to /SearchContactHistory.
            if (PageDataObj.Type == typeof(Customers_Contacts))
            {

                getContactsNotesModel args = new getContactsNotesModel()
                {
                    ParentID = (int)PageDataObj.ID,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/SearchContactHistory", args, options, ct);
            List<HistoryNotes> CScomments = await responseMessage?.Content.ReadFromJsonAsync<List<HistoryNotes>>(options);
                GridData = new ObservableCollection<HistoryNotes>(CScomments);

            }
            else if (PageDataObj.Type == typeof(Stock))
            {

                // Stock histories unbox the ID as long; a boxed int in ID would throw here.
                getStockNotesModel args = new getStockNotesModel()
                {
                    ParentID = (long)PageDataObj.ID,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/SearchStockHistory", args, options, ct);
            List<HistoryNotes> CScomments = await responseMessage?.Content.ReadFromJsonAsync<List<HistoryNotes>>(options);
                GridData = new ObservableCollection<HistoryNotes>(CScomments);
            }
            else if (PageDataObj.Type == typeof(Customers))
            {

                // Customers use an int parent ID, the same as contacts, but post to
                // /SearchCustomerHistory.
                getCustomersNotesModel args = new getCustomersNotesModel()
                {
                    ParentID = (int)PageDataObj.ID,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/SearchCustomerHistory", args, options, ct);
            List<HistoryNotes> CScomments = await responseMessage?.Content.ReadFromJsonAsync<List<HistoryNotes>>(options);
                GridData = new ObservableCollection<HistoryNotes>(CScomments);
            }
            else if (PageDataObj.Type == typeof(Assets))
            {

                // Asset histories use a Guid parent ID, so ID must hold a boxed Guid for this
                // type.
                getAssetsNotesModel args = new getAssetsNotesModel()
                {
                    ParentID = (Guid)PageDataObj.ID,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/SearchAssetHistory", args, options, ct);
            List<HistoryNotes> CScomments = await responseMessage?.Content.ReadFromJsonAsync<List<HistoryNotes>>(options);
                GridData = new ObservableCollection<HistoryNotes>(CScomments);
            }
            else if (PageDataObj.Type == typeof(Activities_Items))
            {

                // Activities_Items records unbox the ID as long and post to /SearchJobHistory.
                getActivities_ItemsNotesModel args = new getActivities_ItemsNotesModel()
                {
                    ParentID = (long)PageDataObj.ID,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/SearchJobHistory", args, options, ct);
            List<HistoryNotes> CScomments = await responseMessage?.Content.ReadFromJsonAsync<List<HistoryNotes>>(options);
                GridData = new ObservableCollection<HistoryNotes>(CScomments);
            }
            else if (PageDataObj.Type == typeof(Orders))
            {

                // Orders unbox the ID as long and post to /SearchOrderHistory.
                getOrdersNotesModel args = new getOrdersNotesModel()
                {
                    ParentID = (long)PageDataObj.ID,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/SearchOrderHistory", args, options, ct);
            List<HistoryNotes> CScomments = await responseMessage?.Content.ReadFromJsonAsync<List<HistoryNotes>>(options);
                GridData = new ObservableCollection<HistoryNotes>(CScomments);
            }

            // For a type that none of the branches matches, GridData keeps its previous contents,
            // but the spinner is still hidden and the page re-renders.
            if (callsDataGrid != null)
            {
                await callsDataGrid.HideSpinnerAsync();
            }

            StateHasChanged();

            return true;
        }

       
        /// <summary>
        /// Does no work and returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
           
            return true;
        }
        [Parameter]
        public Action<bool>? fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Flips isVisEx whatever the checkbox value is. It calls expanderChanged with the checked
        /// value and PanelGUID only when the value is not null, then always calls fieldUpdatedCasc.
        /// Both delegates are called directly, so the parent must supply them or a
        /// NullReferenceException is thrown.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }

        /// <summary>
        /// Searches only when both dates are set. An end earlier than the cutoff becomes now and
        /// such a start becomes one year ago; e.g. a start equal to DateTime.MinValue compares
        /// below 1 Aug 1755, so it is replaced before setNotes runs.
        /// </summary>
        public async Task<bool> getNotes()
        {
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    // Dates before this cutoff are treated as the picker's min or max value, per
                    // the comment below, rather than as a real choice.
                    DateTime sqlMinDateTime = new DateTime(1755, 8, 01, 0, 00, 00, 00);

                    /*BECAUSE THE DATEPICKER CHOOSES MIN MAX VALUE */
                    int result = DateTime.Compare((DateTime)StartValue, sqlMinDateTime);
                    if (result < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }
                    result = DateTime.Compare((DateTime)EndValue, sqlMinDateTime);
                    if (result < 0)
                    {
                        EndValue = DateTime.Now;
                    }
                    await setNotes();
                }
            }
            return true;
        }
        /// <summary>
        /// All setup happens once, on the first render: it reads the window size, builds the action
        /// list, restores the saved search text and dates, and only then loads data when
        /// ExpanderChangedd is set.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;

                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                // Creates the interop object used for the window size; later mobile links replace
                // it, and DisposeAsync disposes whichever one is stored.
                JSscreen = new ScreenSizeJSInterop(JsRuntime);

                WindowDimensions windowDimensions = await JSscreen.getWindowSize();

                windowHeight = windowDimensions.Height;
                windowWidth = windowDimensions.Width;

                StateHasChanged();

                await loadActionList();

                toolBarForSpare = new List<string>{

                "Search"
                };

                // A stored value may be the literal text "null". It is turned into null and then
                // into an empty string, so "null" ends up as "".
                string? narval = await localStorage.GetItemAsync<string>("searchCallHistoryText");

               
                searchText = narval;
                if(searchText == "null")
                {
                    searchText = null;
                }

                if (searchText == null)
                {
                    searchText = "";
                }

                searchName = searchText;

                // Saved dates override the default range only when present; a missing key leaves
                // the defaults unchanged.
                var searcc = await localStorage.GetItemAsync<DateTime?>("searchCallHistoryStartValue");


               searchNoteStartValue = searcc;

                if (searchNoteStartValue != null)
                {
                    StartValue = searchNoteStartValue;
                }

                searcc = await localStorage.GetItemAsync<DateTime?>("searchCallHistoryEndValue");


                searchNoteEndValue = searcc;

                if (searchNoteEndValue != null)
                {
                    EndValue = searchNoteEndValue;
                }

                // Runs after the filters are restored, so the first search uses the saved text and
                // date range.
                if (ExpanderChangedd){
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                

                StateHasChanged();
            }


        }


        /// <summary>
        /// Disposes only the .NET object reference; it leaves GridData, ActionItems and the interop
        /// object unchanged.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }


        /// <summary>
        /// Clears the grid data and the action list, disposes the interop object if one was
        /// created, and releases the .NET object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Synchronous counterpart of DisposeAsync: it clears the same collections and releases the
        /// object reference but does not dispose JSscreen.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }


            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }
    }

}
