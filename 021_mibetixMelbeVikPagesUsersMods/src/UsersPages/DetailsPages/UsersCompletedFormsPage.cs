/*
 * Shows a user's generated forms in a paged grid, lets the user search them by text, and opens any
 * row's form as a PDF. It also keeps the list of forms that can still be added to the user. On
 * first render it restores the search text and date range from browser local storage. It then
 * loads the user's profile by the id in selContact, fills GridData through getTasks and setDocs,
 * and builds FormDefs with setForms. Every server call first runs httpService.setToken and uses
 * JSON options that preserve references, and most actions end by reloading the grid.
 * BuildRenderTree builds the markup by hand and captures the grid, toast, alert and PDF dialog
 * references the handlers use, so those references are null until the first render has finished.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using mibetix.shared;
using Blazored.LocalStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using System.Linq.Expressions;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Task = System.Threading.Tasks.Task; 
using System.Text.Json;
using System.Text.Json.Serialization;
using Action = System.Action;
using System.Net.Http;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Calendars;
using Tewr.Blazor.FileReader;
using mibetix.MelbeVik.TimeSheetCard;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages

{
    /// <summary>
    /// The page can be reached at this route, and it also takes parameters such as selContact,
    /// PanelGUID and the expander callbacks when a parent hosts it.
    /// </summary>
    [Route("/Work/UsersPages/UsersCompletedFormsPage")]

    public class UsersCompletedFormsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Clears the two lists and releases the .NET object reference made on first render.
        /// DisposeAsync and DisposeOld release the same reference, and the null check keeps this
        /// harmless if no render has happened yet.
        /// </summary>
        public void Dispose()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        /// <summary>
        /// Created in OnAfterRenderAsync on the first render only. It stays null if the component
        /// is disposed before that render.
        /// </summary>
        private DotNetObjectReference<UsersCompletedFormsPage>? ObjectReference = null;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null during the first render
        /// pass. setDocs checks it for null before hiding the spinner, while viewForm, searchEntity
        /// and MoreClick use it directly.
        /// </summary>
        private SfGrid<CustomForms_Asset_User_Association> tasksDataGrid;
        private SfTextBox searchBox;
        /// <summary>
        /// Captured from the error toast in BuildRenderTree. OnSaveClick shows it when the server
        /// reports that the save failed.
        /// </summary>
        private SfToast ToastObjE;


        #region Injected Components / Parameters
        /// <summary>
        /// setToken is awaited before every HTTP request this component makes, including each pass
        /// of the per-item loops.
        /// </summary>
        [Inject] HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }

        [Parameter] public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }

        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; } = false;
        /// <summary>
        /// Invoked by exvisCheckChanged with the new checked state and PanelGUID, so the parent can
        /// tell which panel's expander changed.
        /// </summary>
        [Parameter] public Action<bool, string>? expanderChanged { get; set; }
        [Parameter] public Action<bool>? tabRefresh { get; set; }

        /// <summary>
        /// Passed back through expanderChanged to identify this panel to the parent.
        /// </summary>
        [Parameter] public string PanelGUID { get; set; }
        #endregion

        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// Bound as the grid's DataSource. setDocs replaces the whole collection on each load
        /// rather than editing it, and setForms reads it to filter out forms the user already has.
        /// </summary>
        public ObservableCollection <CustomForms_Asset_User_Association> GridData { get; set; }
        bool _isEditing { get; set; }


        [Inject]
        private IFileReaderService fileReaderService { get; set; }
        [Inject]
        private TSPopup tpop { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; }


        /// <summary>
        /// Filled by setDataSources from the user lookup. setDocs, setForms and addForms read
        /// PageData.Profile.UserID or send the whole object, so they need it to be loaded first.
        /// </summary>
        public ProfileData PageData { get; set; }

        public bool isVisEx { get; set; }
        public string searchName { get; set; }

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Emptied on dispose together with ActionItems.
        /// </summary>
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Does nothing when fieldN is null. Otherwise it builds a FieldIdentifier for that
        /// property on PageData and raises field-changed before validation-state-changed. In that
        /// order, validators tied to the field run first, and then any listeners redraw their
        /// messages.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fi = new FieldIdentifier(PageData, fieldN);
                if (fi.FieldName != null && fi.Model != null)
                {
                    args.NotifyFieldChanged(fi);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        /// <summary>
        /// Wraps PageData and a copy of customFormUserAssociation into one payload and PUTs it.
        /// Only an explicit false reply from the server shows the error toast; a true reply shows
        /// nothing.
        /// </summary>
        private async void OnSaveClick()
        {
            updateUserandForms args = new updateUserandForms { user = PageData, listForms = customFormUserAssociation.ToList() };
            await httpService.setToken();
            // With ReferenceHandler.Preserve, the serializer writes and expects $id/$ref metadata.
            // That is why both the request body and the reply are handled with this same options
            // object, and each request in this file builds the same set.
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // The reply body is read as a bool, so anything other than a JSON true or false raises
            // an exception from ReadFromJsonAsync.
            bool saved = await (await _httpClient.PutAsJsonAsync("/saveColumnVisibilitySiteListAPI", args, options)).Content.ReadFromJsonAsync<bool>(options);
            if (saved == false)
            {
                await ToastObjE.ShowAsync();
            }
        }
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Reloads the grid data, then calls Refresh so the grid redraws against the new GridData
        /// collection.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            await getTasks();
            tasksDataGrid.Refresh();
        }

        public async void dClosed(bool args)
        {
        }
        private SfDialog DialogObj;
        private Syncfusion.Blazor.Buttons.SfCheckBox<bool?> expanderCheckbox;
        public ValidationMessage<Customers_Contacts> valMessage;
        public string Output { get; set; }

        /// <summary>
        /// Marks one to-do item complete on the server and then reloads the grid. The bool reply is
        /// read but not acted on.
        /// </summary>
        private async void completeRem(ToDoListItems args)
        {
            await httpService.setToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await (await _httpClient.PutAsJsonAsync("/CompleteTask", args, optionsy)).Content.ReadFromJsonAsync<bool>(optionsy);
            await getTasks();
        }
        private async void startRem(ToDoListItems args)
        {
            await httpService.setToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await (await _httpClient.PutAsJsonAsync("/StartTask", args, optionsy)).Content.ReadFromJsonAsync<bool>(optionsy);
            await getTasks();
        }
        /// <summary>
        /// Sends one PUT per item and reloads the grid after each, so three items cost three
        /// requests and three reloads. Items are handled strictly in list order, and an empty list
        /// sends nothing.
        /// </summary>
        private async void completeRems(List<ToDoListItems> args)
        {
            foreach(ToDoListItems rem in args)
            {
                await httpService.setToken();
                JsonSerializerOptions optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await (await _httpClient.PutAsJsonAsync("/CompleteTask", rem, optionsy)).Content.ReadFromJsonAsync<bool>(optionsy);
                await getTasks();
            }

        }
        /// <summary>
        /// Same per-item pattern as completeRems, but against the start endpoint: one PUT and one
        /// grid reload for each item, in list order.
        /// </summary>
        private async void startRems(List<ToDoListItems> args)
        {
            foreach (ToDoListItems rem in args)
            {
                await httpService.setToken();
                JsonSerializerOptions optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await (await _httpClient.PutAsJsonAsync("/StartTask", rem, optionsy)).Content.ReadFromJsonAsync<bool>(optionsy);
                await getTasks();
            }
        }
        public async void diagClosedPDF(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Null bytes are ignored silently. The bytes become a base64 PDF data URI, so a 3-byte
        /// payload turns into 4 base64 characters after the prefix, and the dialog opens with it.
        /// </summary>
        private async void openPDF(byte[] args, string title)
        {
            if (args != null)
            {
                try
                {
                    // The prefix tells the browser the content is a PDF, so the PDF dialog can
                    // show the string directly without another request.
                    string hrefDownload = "data:application/pdf;base64," + Convert.ToBase64String(args);
                    // Setting renderPDF and rendering first makes BuildRenderTree add the
                    // PDFDialog and capture pdfDialog. The one-second wait gives that render time
                    // to finish before openDialog is called on the captured reference.
                    renderPDF = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(1000);
                    pdfDialog.openDialog(hrefDownload, title);
                }
                catch (Exception ex)
                {
                    // Any failure in building the URI, rendering or opening the dialog shows this
                    // alert instead. AlertDialogs comes from the reference capture at the top of
                    // BuildRenderTree.
                    AlertDialogs.openDialog("Unable to download the invoice pdf", "Download Invoice");
                }
            }
        }
        /// <summary>
        /// Deletes items one at a time, reloading the grid after each delete, so the grid shrinks
        /// step by step. An empty list makes no calls.
        /// </summary>
        private async void deleteRems(List<ToDoListItems> args)
        {
            foreach (ToDoListItems rem in args)
            {
                await httpService.setToken();
                JsonSerializerOptions optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await (await _httpClient.PutAsJsonAsync("/DeleteTask", rem, optionsy)).Content.ReadFromJsonAsync<bool>(optionsy);
                await getTasks();
            }
        }
        private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
        {
        }
        public void OnActionBegin(ActionEventArgs<CustomForms_Asset_User_Association> args)
        {
             
        }

        /// <summary>
        /// Controls whether BuildRenderTree adds the PDFDialog component; openPDF sets it to true.
        /// </summary>
        public bool renderPDF = false;
        PDFDialog pdfDialog;

        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Only the Enter key changes state here; it raises avoidSaveOnEnter.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        bool avoidSaveOnEnter = false;
        public bool Clicked = false;
        public bool isLookingUp = false;
        private bool DlgVisible;
        private bool isPressing;

        #region Test Management
        [Parameter] public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// Id of the user whose forms are shown. OnAfterRenderAsync passes it to setDataForPage on
        /// the first render.
        /// </summary>
        [Parameter] public int selContact { get; set; }
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        private AlertDialog AlertDialogs;



        /// <summary>
        /// Nothing loads here; all data loading waits for the first render, because it needs local
        /// storage and the captured grid.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
        }
        private async Task loadActionList()
        {

        }


        #endregion

        public bool CanRenderDetails = false;


        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Opens the timesheet dialog held by the injected TSPopup for the given to-do item's id,
        /// with null as the first argument.
        /// </summary>
        public async void ClockClicked(ToDoListItems asset)
        {
            tpop._timesheetsCard.openDialog(null, asset.ToDoListItemId);
        }

        /// <summary>
        /// Shows the grid spinner first. Then, only when the row has a Form, it posts that form's
        /// FormID, reads the PDF bytes from the reply and hands them to openPDF. openPDF is async
        /// void, so the spinner is hidden while the dialog may still be opening.
        /// </summary>
        private async void viewForm(CustomForms_Asset_User_Association args)
        {
            await tasksDataGrid.ShowSpinnerAsync();
            if (args.Form != null)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                byte[] pdfBytes = await (await _httpClient.PostAsJsonAsync("/DownloadJobsheetUserEmail", args.Form.FormID, options)).Content.ReadFromJsonAsync<byte[]>(options);
                openPDF(pdfBytes, args.Form.TitleText);
                await tasksDataGrid.HideSpinnerAsync();
            }
            StateHasChanged();
        }

        /// <summary>
        /// Deletes the association on the server, then reloads the grid before the available-forms
        /// list. The order matters because setForms filters against GridData, so the deleted form
        /// can only come back into FormDefs once the grid no longer holds it.
        /// </summary>
        private async void deleteFormAss(CustomFormUserAssociation args)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await (await _httpClient.PostAsJsonAsync("/DeleteUserAndForms", args, options)).Content.ReadFromJsonAsync<bool>(options);
            await getTasks();
            await setForms();
            StateHasChanged();
        }
        /// <summary>
        /// Forms the user can still be given: the server's available list minus any FormID already
        /// in GridData. setForms rebuilds it.
        /// </summary>
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();

        /// <summary>
        /// Sent as listForms by OnSaveClick.
        /// </summary>
        private List<CustomFormUserAssociation> customFormUserAssociation = new List<CustomFormUserAssociation>();
        /// <summary>
        /// Does nothing while selectVals is null. Otherwise it casts selectVals to Guid, sends it
        /// with PageData, and reloads the grid and then FormDefs, so the newly added form moves
        /// from the add list into the grid.
        /// </summary>
        public async void addForms(MouseEventArgs args)
        {
            if (selectVals != null)
            {
                await httpService.setToken();
                updateUserandAddForms hh = new updateUserandAddForms { a = PageData,frm = (Guid)selectVals };
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await (await _httpClient.PostAsJsonAsync("/UpdateAndAddUserForm", hh, options)).Content.ReadFromJsonAsync<bool>(options);

                await getTasks();
                await setForms();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Fetches the forms available to PageData's user. It reads GridData directly, so it must
        /// run after setDocs has filled the grid.
        /// </summary>
        public async Task setForms()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<MiniForm> mxam = await (await _httpClient.PostAsJsonAsync<Guid?>("/SelectAllAvailableUserFormsToAdd", PageData.Profile.UserID, options)).Content.ReadFromJsonAsync<List<MiniForm>>(options);

            // Both loops walk ToList copies, so removing from mxam inside the inner loop does not
            // break enumeration. Example: available A, B, C with B already in the grid leaves
            // FormDefs as A, C, and each match removes one item.
            foreach (CustomForms_Asset_User_Association fr in GridData.ToList())
            {
                foreach (MiniForm frm in mxam.ToList())
                {
                   if (fr.FormID == frm.FormID)
                   {
                       mxam.Remove(frm);
                   }
                }
            }
            FormDefs = mxam;
        }
        /// <summary>
        /// Reacts only to the menu item whose text is exactly "Print Forms"; every other item does
        /// nothing. The selected records are fetched but their result is not kept.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Print Forms")
            {
               await tasksDataGrid.GetSelectedRecordsAsync();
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
        /// Calls setDataSources, which loads the user and the grid, whenever PageData is null or
        /// PageData.Equals returns false for the given id. It always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedContacts)
        {
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                await setDataSources(selectedContacts);
            }
            return true;
        }
        /// <summary>
        /// Copies the cascaded editing flag into _isEditing each time the parent supplies
        /// parameters.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        public string defVal = "";
        public string nameOfString = "";

        private string? searchText = "";

        /// <summary>
        /// A null search text is saved as an empty string. The spinner is shown here and hidden by
        /// setDocs once the reload finishes. The text is stored under the same local-storage key
        /// that OnAfterRenderAsync reads back on the next visit.
        /// </summary>
        public async void searchEntity()
        {
            if(searchText == null)
            {
                searchText= "";
            }
            await tasksDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync<string>("searchAssetFormsText", searchText);
            await getTasks();
        }


        public void Input(InputEventArgs args)
        {
            string date = args.Value;
        }
        /// <summary>
        /// Only records the text; nothing is fetched until searchEntity runs from the search
        /// button.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            string date = args.Value;

            searchText = args.Value;
        }
        /// <summary>
        /// Both picked dates are copied in even when one is null. Storage and reload happen only
        /// when both are set, so clearing one end leaves the stored range unchanged, and getTasks
        /// then skips fetching until both ends are set again.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync<DateTime?>("searchAssetFormsStartValue", StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchAssetFormsEndValue", EndValue);
                    await getTasks();
                    StateHasChanged();
                }
            }
        }
        public async void formsSet(Guid?[] args)
        {
        }


        /// <summary>
        /// Builds the lookup URL by appending the id, for example 42 gives "/GetUserByID?id=42". It
        /// replaces PageData, then reloads the grid for that user.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            ProfileData PageDatas = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" + selectedContactsid, options);
            PageData = PageDatas;
            await getTasks();
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Returns false and leaves GridData as it was when the profile has no UserID. The search
        /// text is escaped for the query string, so "a b&amp;c" is sent as "a%20b%26c", and a null
        /// text is sent as empty. The user id goes in the POST body.
        /// </summary>
        public async Task<bool> setDocs()
        {
            if (PageData.Profile.UserID != null)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                List<CustomForms_Asset_User_Association> ft = await (await _httpClient.PostAsJsonAsync<Guid>("/SearchAllGeneratedUserForms?searchText=" + Uri.EscapeDataString(searchText ?? ""), (Guid)PageData.Profile.UserID, options)).Content.ReadFromJsonAsync<List<CustomForms_Asset_User_Association>>(options);
                GridData = new ObservableCollection<CustomForms_Asset_User_Association>(ft);
                if(tasksDataGrid != null)
                {
                    await tasksDataGrid.HideSpinnerAsync();
                }
                StateHasChanged();
                return true;
            }
            return false;
        }

        public async Task<bool>  setDropdownSources()
        {
            return true;
        }
        /// <summary>
        /// Flips isVisEx on every call, whatever the checkbox reports, but forwards to
        /// expanderChanged only when Checked has a value.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Together with EndValue, the default range runs from one year ago to one day ahead of the
        /// moment the component is created.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);

        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);


        /// <summary>
        /// Fetches only when both range ends are set. Any end earlier than the fixed threshold is
        /// reset first: the start to one year ago, the end to now. setDocs does not send the dates,
        /// so the range only decides whether the fetch happens. It always returns true.
        /// </summary>
        public async Task<bool> getTasks()
        {
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    var thd = new DateTime(1755, 08, 1, 0, 0, 0);
                    if (DateTime.Compare((DateTime)StartValue, thd) < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }
                    if (DateTime.Compare((DateTime)EndValue, thd) < 0)
                    {
                        EndValue = DateTime.Now;
                    }

                    await setDocs();
                }
            }
            return true;
        }


        bool selDD = false;

        bool isdisab = false;
        /// <summary>
        /// On the first render only, it creates the object reference, restores saved search state,
        /// loads the user and grid, and then builds FormDefs. Later renders do nothing here.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;

                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }

                await loadActionList();

                toolBarForSpare = new List<string> { "Search" };
                string searchTextStored = await localStorage.GetItemAsync<string?>("searchAssetFormsText");
                searchText = searchTextStored;
                // Local storage can hold the literal text "null"; it is treated the same as a
                // missing value, so the search starts empty.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName =searchText;
                DateTime? searchTaskStartValues = await localStorage.GetItemAsync<DateTime?>("searchAssetFormsStartValue");
                searchTaskStartValue = searchTaskStartValues;
                // A saved start or end date overrides the default only when it is present, so a
                // missing key keeps the one-year default range.
                if (searchTaskStartValue != null)
                {
                    StartValue = searchTaskStartValue;
                }
                DateTime? searchTaskEndValues = await localStorage.GetItemAsync<DateTime?>("searchAssetFormsEndValue");
                searchTaskEndValue = searchTaskEndValues;
                if (searchTaskEndValue != null)
                {
                    EndValue = searchTaskEndValue;
                }
                await setDataForPage(selContact);
            }
            // Runs after setDataForPage, so PageData is loaded before getTasks fills GridData.
            // setForms comes last because it filters against that grid data.
            if (firstRender)
            {
                await getTasks();
                await setForms();
            }
        }

        private Guid?[]? selectUserVals;
        /// <summary>
        /// Form id that addForms will send; addForms does nothing while it is null.
        /// </summary>
        private Guid? selectVals = null;
        private DateTime? searchTaskStartValue = null;
        private DateTime? searchTaskEndValue = null;


        #region Documents Stuff

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// The numeric literals are Blazor sequence numbers. They stay fixed and in increasing
        /// order so the render diff can match elements between renders, which means a reordered or
        /// duplicated number would confuse that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            // The alert dialog reports a close through diagClosedAlert, which only re-renders the
            // page.
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "targetAssetsFormsPage");

            builder.OpenComponent<SfToast>(5);
            builder.AddComponentParameter(6, "Title", "Info");
            builder.AddComponentParameter(7, "CssClass", "ToastTopE");
            // The error toast closes itself after 1500 ms. It shows ToastContentE, and ToastTopE
            // in the style block gives it its orange-red background.
            builder.AddComponentParameter(8, "Timeout", 1500);
            builder.AddComponentParameter(9, "ShowCloseButton", true);
            builder.AddComponentParameter(10, "ShowProgressBar", true);
            builder.AddComponentParameter(11, "Icon", "e-meeting");
            builder.AddComponentParameter(12, "Content", ToastContentE);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(14);
                toastBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(16);
                    animationBuilder.AddComponentParameter(17, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(18);
                    animationBuilder.AddComponentParameter(19, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(20);
                toastBuilder.AddComponentParameter(21, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(22, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.AddMarkupContent(23, "<div class=\"row mt-3 ml-1\"></div>");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "container-fluid mt-3");
            builder.OpenComponent<SfGrid<CustomForms_Asset_User_Association>>(26);
            builder.AddComponentParameter(27, "ID", "CompletedUserFormsDG");
            builder.AddComponentParameter(28, "AllowTextWrap", false);
            builder.AddComponentParameter(29, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
            // The grid reads GridData as it stands at each render, so setDocs assigning a new
            // collection and calling StateHasChanged is what makes new rows appear.
            builder.AddComponentParameter(30, "DataSource", GridData);
            builder.AddComponentParameter(31, "Height", "400px");
            builder.AddComponentParameter(32, "AllowPaging", true);
            builder.AddComponentParameter(33, "AllowFiltering", false);
            builder.AddComponentParameter(34, "AllowSelection", true);
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEditSettings>(36);
                gridBuilder.AddComponentParameter(37, "AllowAdding", false);
                gridBuilder.AddComponentParameter(38, "AllowEditing", true);
                gridBuilder.AddComponentParameter(39, "AllowDeleting", false);
                gridBuilder.AddComponentParameter(40, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridEvents<CustomForms_Asset_User_Association>>(41);
                // Grid action and failure events are routed to OnActionBegin and gridFailure.
                gridBuilder.AddComponentParameter(42, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<CustomForms_Asset_User_Association>>(this, OnActionBegin));
                gridBuilder.AddComponentParameter(43, "OnActionFailure", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FailureEventArgs>(this, gridFailure));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(44);
                gridBuilder.AddAttribute(45, "ChildContent", (RenderFragment)(toolbarBuilder =>
                {
                    toolbarBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(46);
                    toolbarBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(itemsBuilder =>
                    {
                        itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(48);
                        itemsBuilder.AddComponentParameter(49, "Width", "120");
                        itemsBuilder.AddComponentParameter(50, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                        itemsBuilder.AddAttribute(51, "Template", (RenderFragment)(templateBuilder =>
                        {
                            templateBuilder.OpenElement(52, "div");
                            templateBuilder.AddAttribute(53, "class", "ml-4");
                            templateBuilder.AddAttribute(54, "title", "Search using entered text");

                            templateBuilder.OpenComponent<SfTextBox>(55);
                            templateBuilder.AddComponentParameter(56, "Placeholder", "Search");
                            // ValueChange feeds searchChanged, which sets searchText. searchName
                            // is bound two-way only for the box's shown value, and starts from the
                            // text restored from local storage.
                            templateBuilder.AddComponentParameter(57, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                            templateBuilder.AddComponentParameter(58, "CssClass", "SearchOperationsDDDC");
                            templateBuilder.AddComponentParameter(59, "ShowClearButton", true);
                            templateBuilder.AddComponentParameter(60, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
                            templateBuilder.AddComponentParameter(61, "Value", searchName);
                            templateBuilder.AddComponentParameter(62, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { searchName = value; }));
                            templateBuilder.AddComponentParameter(63, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                            templateBuilder.AddComponentReferenceCapture(64, value => searchBox = (SfTextBox)value);
                            templateBuilder.CloseComponent();

                            templateBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(65);
                            // The search button runs searchEntity, which saves the text and
                            // reloads the grid.
                            templateBuilder.AddComponentParameter(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                            templateBuilder.AddComponentParameter(67, "CssClass", "mb-1 mt-1 e-flat");
                            templateBuilder.AddComponentParameter(68, "IsPrimary", true);
                            templateBuilder.AddAttribute(69, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.AddMarkupContent(70, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                            }));
                            templateBuilder.CloseComponent();

                            templateBuilder.CloseElement();
                        }));
                        itemsBuilder.CloseComponent();
                    }));
                    toolbarBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridPageSettings>(71);
                // Ten rows per page, so 25 forms span three pages.
                gridBuilder.AddComponentParameter(72, "PageSize", 10);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridFilterSettings>(73);
                gridBuilder.AddComponentParameter(74, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridSelectionSettings>(75);
                // Multiple rows can be selected, and a plain row click resets the checkbox
                // selection.
                gridBuilder.AddComponentParameter(76, "CheckboxOnly", true);
                gridBuilder.AddComponentParameter(77, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                gridBuilder.AddComponentParameter(78, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(79);
                gridBuilder.AddAttribute(80, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(81);
                    columnsBuilder.AddComponentParameter(82, "HeaderText", "Edit");
                    columnsBuilder.AddComponentParameter(83, "Width", "80");
                    columnsBuilder.AddComponentParameter(84, "MinWidth", "80");
                    columnsBuilder.AddAttribute(85, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        cellBuilder.OpenElement(86, "div");
                        cellBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(87);
                        cellBuilder.AddComponentParameter(88, "CssClass", "e-link");
                        // Each row's View button passes that row's association to viewForm on
                        // mouse up.
                        cellBuilder.AddComponentParameter(89, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => viewForm(context as CustomForms_Asset_User_Association)));
                        cellBuilder.AddAttribute(90, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(91, "View");
                        }));
                        cellBuilder.CloseComponent();
                        cellBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(92);
                    columnsBuilder.AddComponentParameter(93, "Field", "FormID");
                    columnsBuilder.AddComponentParameter(94, "HeaderText", "FormID");
                    // The hidden FormID column is the grid's primary key, so the grid identifies
                    // rows by FormID.
                    columnsBuilder.AddComponentParameter(95, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(96, "Visible", false);
                    columnsBuilder.AddComponentParameter(97, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(98, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                    columnsBuilder.AddComponentParameter(99, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(100);
                    columnsBuilder.AddComponentParameter(101, "HeaderText", "Form Name");
                    columnsBuilder.AddComponentParameter(102, "Width", "80");
                    columnsBuilder.AddComponentParameter(103, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(104, "MinWidth", "300");
                    columnsBuilder.AddAttribute(105, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        CustomForms_Asset_User_Association d = context as CustomForms_Asset_User_Association;
                        cellBuilder.OpenElement(106, "div");
                        // Reads the title from the row's Form without a null check. The Created
                        // Date and Complete Date columns below check only their date values.
                        cellBuilder.AddContent(107, d.Form.TitleText.ToString());
                        cellBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(108);
                    columnsBuilder.AddComponentParameter(109, "HeaderText", "User Name");
                    columnsBuilder.AddComponentParameter(110, "Width", "80");
                    columnsBuilder.AddComponentParameter(111, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(112, "MinWidth", "300");
                    columnsBuilder.AddAttribute(113, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        CustomForms_Asset_User_Association d = context as CustomForms_Asset_User_Association;
                        cellBuilder.OpenElement(114, "div");
                        cellBuilder.AddContent(115, d.AssetUserAssociation.UserName);
                        cellBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(116);
                    columnsBuilder.AddComponentParameter(117, "HeaderText", "Created Date");
                    columnsBuilder.AddComponentParameter(118, "Width", "80");
                    columnsBuilder.AddComponentParameter(119, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(120, "MinWidth", "100");
                    columnsBuilder.AddAttribute(121, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        CustomForms_Asset_User_Association d = context as CustomForms_Asset_User_Association;
                        cellBuilder.OpenElement(122, "div");
                        if (d.Form.CreatedDate != null)
                        {
                            // The hh and tt specifiers give a 12-hour clock, so 14:05 is shown as
                            // "02:05 PM". When the date is null the cell is left empty.
                            cellBuilder.AddContent(123, d.Form.CreatedDate.Value.ToString("MM/dd/yyyy hh:mm tt"));
                        }
                        cellBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(124);
                    columnsBuilder.AddComponentParameter(125, "HeaderText", "Complete Date");
                    columnsBuilder.AddComponentParameter(126, "Width", "80");
                    columnsBuilder.AddComponentParameter(127, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(128, "MinWidth", "100");
                    columnsBuilder.AddAttribute(129, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        CustomForms_Asset_User_Association d = context as CustomForms_Asset_User_Association;
                        cellBuilder.OpenElement(130, "div");
                        if (d.Form.CompletingDate != null)
                        {
                            cellBuilder.AddContent(131, d.Form.CompletingDate.Value.ToString("MM/dd/yyyy hh:mm tt"));
                        }
                        cellBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            // Captures the grid so the handlers can show and hide its spinner and call Refresh.
            builder.AddComponentReferenceCapture(132, value => tasksDataGrid = (SfGrid<CustomForms_Asset_User_Association>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(133, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            builder.AddMarkupContent(134, "<style>            html,\n            body,\n            #container {\n                height: 100%;\n                overflow: hidden;\n                width: 100%;\n            }\n\n\n            tempInvis {\n                visibility: hidden;\n            }\n\n            .DialogClass {\n                max-width: 450px;\n            }\n\n            #defaultDialog table,\n            #defaultDialog th,\n            #defaultDialog td {\n                border: 1px solid #D8D8D8;\n                border-collapse: collapse;\n            }\n\n            #container {\n                height: 365px;\n            }\n\n            #defaultDialog .e-dialog .e-footer-content {\n                padding: 0px 10px 10px;\n            }\n\n        .ToastTop {\n            background-color: forestgreen !important;\n        }\n\n        .ToastTopE {\n            background-color: orangered !important;\n        }\n\n            #target {\n                min-height: 450px;\n                height: 100%;\n            }\n\n            .e-dialog .e-dlgcontent {\n                padding: 10px 16px 10px;\n            }\n\n            .e-radio + label .e-label {\n                line-height: 18px;\n            }\n\n            td {\n                padding: 4px;\n            }\n\n             .multiline{\n        margin-top: 10px;\n        width: 400px;\n\n    }\n    </style>");

            // Built once openPDF sets renderPDF; openPDF then opens it with the form's PDF.
            if (renderPDF)
            {
                builder.OpenComponent<PDFDialog>(135);
                // When the PDF dialog closes, diagClosedPDF re-renders the page; renderPDF itself
                // is left unchanged.
                builder.AddComponentParameter(136, "dialogClosed", new Action<bool>(diagClosedPDF));
                builder.AddComponentReferenceCapture(137, value => pdfDialog = (PDFDialog)value);
                builder.CloseComponent();
            }
        }


        /// <summary>
        /// Performs the same cleanup as Dispose, clearing both lists and releasing the object
        /// reference when one was created.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

    }
    #endregion
}
