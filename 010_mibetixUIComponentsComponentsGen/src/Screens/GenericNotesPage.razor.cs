/*
 * Shows the notes attached to one record in a paged grid on desktop, or in a list box on Android
 * and iOS, and builds all of its markup by hand in BuildRenderTree. A parent passes the record to
 * setDataForPage or setDataSources, which store it in PageData and call getNotes. getNotes checks
 * the date range and calls setNotes, which picks a search endpoint from the record's runtime Type,
 * posts the date range, search text and a 1000-row cap, and replaces GridData with the reply. The
 * search text and date range are saved to local storage and read back on first render. Creating
 * and editing go through a NoteCreate dialog that is only added to the tree once renderCreate is
 * set. Deleting posts to a delete endpoint and then reloads, and the user's permissions decide
 * which buttons and columns appear.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Threading.Tasks;
using System.Reflection.PortableExecutable;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components.Forms;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Net.NetworkInformation;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;


namespace mibetix.UIComponents.Components.GenericControls.Screens
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// Generic Notes Panel Page
    /// </summary>
    [Route("/CRM/Contacts/GenericNotesPage")]
    public class GenericNotesPage<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// To Ref object - Java 
        /// </summary>
        private DotNetObjectReference<GenericNotesPage<TItem>>? ObjectReference;

        public string defVal = "";

        /// <summary>
        /// Tool Bar For Spare
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();

        public string nameOfString = "";

        /// <summary>
        /// Current search text
        /// </summary>
        private string searchText = "";

        /// <summary>
        /// Customers and Suppliers
        /// </summary>
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        /// <summary>
        /// To Check if Expander is visible
        /// </summary>
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Cascaged Param
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        /// <summary>
        /// Cascaged Param
        /// </summary>
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Inject Service
        /// </summary>
        [Inject]
        HttpService httpService { get; set; }

        /// <summary>
        /// Inject Service
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Permissions Service
        /// </summary>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        /// <summary>
        /// Notes Dialog Reference
        /// </summary>
        private Dialogs.NoteCreate<TItem> NoteDialog;

        /// <summary>
        /// Notes  Datagrid Reference
        /// </summary>
        private SfGrid<HistoryNotes> notesDataGrid;

        /// <summary>
        /// Notes Mob Datagrid Reference
        /// </summary>
        private SfListBox<string[],HistoryNotes> gridList;

        /// <summary>
        /// Default Dialog Reference
        /// </summary>
        private SfDialog DialogObj;

        /// <summary>
        /// MainForm Reference
        /// </summary>
        private EditForm mainForm;

        /// <summary>
        /// Spinner Reference
        /// </summary>
        private SfSpinner SpinnerObj;

        /// <summary>
        /// To ISVISEX
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }


        /// <summary>
        /// Panel GUID
        /// </summary>
        [Parameter]
        public string? PanelGUID { get; set; }

        /// <summary>
        /// Cascaded Value
        /// </summary>
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        /// <summary>
        /// Cascaded Value
        /// </summary>
        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }

        /// <summary>
        /// Cascaged value - _isEditing
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Expander Changed
        /// </summary>
        [Parameter]
        public Action<bool, string>? expanderChanged { get; set; }

        /// <summary>
        /// To Refresh tab
        /// </summary>
        [Parameter]
        public Action<bool>? tabRefresh { get; set; }


        /// <summary>
        /// Grid Data
        /// </summary>
        public ObservableCollection<HistoryNotes>? GridData { get; set; }

        /// <summary>
        /// Captured reference to the "Tab Visibility" checkbox, which is only rendered while
        /// _isEditing is true.
        /// </summary>
        SfCheckBox<bool?> expanderCheckbox;

        /// <summary>
        /// Captured reference to the search text box in the desktop grid toolbar. It is set again
        /// each time that toolbar template renders.
        /// </summary>
        SfTextBox? searchBox;

        /// <summary>
        /// Is Edit
        /// </summary>
        private bool _isEditing { get; set; }

        /// <summary>
        /// NAvigation Manager
        /// </summary>
        [Inject]
        public NavigationManager? NavigationManager { get; set; }

        /// <summary>
        /// JS Runtime
        /// </summary>
        [Inject]
        public IJSRuntime? JsRuntime { get; set; }

        /// <summary>
        /// Local Storage
        /// </summary>
        [Inject]
        public ILocalStorageService? localStorage { get; set; }

        /// <summary>
        /// Captured reference to the AlertDialog that BuildRenderTree always renders first. Its
        /// dialogClosed callback is wired to diagClosedAlert.
        /// </summary>
        AlertDialog? AlertDialogs;

        /// <summary>
        /// First Name Field
        /// </summary>
        public bool firstNameField { get; set; }

        /// <summary>
        /// Dlg Visibility
        /// </summary>
        private bool DlgVisible = false;

        /// <summary>
        /// isdisab
        /// </summary>
        private bool isdisab = false;

        /// <summary>
        /// on event - alert result
        /// </summary>
        /// <param name="args"></param>
        public async void diagClosedAlert(bool args)
        {
            // Asks Blazor to re-render when the alert dialog reports that it has closed. The
            // method does the same thing whether the flag passed in is true or false.
            this.StateHasChanged();

        }

        /// <summary>
        /// Drop Target-Ref
        /// </summary>
        private ElementReference dropTargetElement;

        /// <summary>
        /// Drop Target-Ref
        /// </summary>
        private ElementReference dropTargetInput;

        /// <summary>
        /// Drag Class
        /// </summary>
        private const string dropTargetDragClass = "droptarget-drag";

        /// <summary>
        /// Base CSS class that both class lists start with. DropClass and IpDropClass join their
        /// lists with spaces, so with only this entry each yields "droptarget", and adding
        /// dropTargetDragClass would yield "droptarget droptarget-drag".
        /// </summary>
        private const string dropTargetClass = "droptarget";

        /// <summary>
        /// Drop Classes
        /// </summary>
        private List<string> _dropClasses = new List<string> { dropTargetClass };

        /// <summary>
        /// Class list for the input drop target, kept separately from _dropClasses so the two
        /// targets can carry different classes. IpDropClass joins it.
        /// </summary>
        private List<string> _ipdropClasses = new List<string> { dropTargetClass };

        /// <summary>
        /// Additive
        /// </summary>
        private bool Additive { get; set; }

        /// <summary>
        /// Drop Class
        /// </summary>
        private string DropClass => string.Join(" ", _dropClasses);

        /// <summary>
        /// Input Drop Class
        /// </summary>
        private string IpDropClass => string.Join(" ", _ipdropClasses);

        /// <summary>
        /// Output
        /// </summary>
        public string Output { get; set; }

        /// <summary>
        /// Change handler
        /// </summary>
        /// <param name="arg"></param>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            // Only forces a re-render; the checkbox change arguments are not read.
            StateHasChanged();
        }

        /// <summary>
        /// butdis
        /// </summary>
        private bool butdis = true;

        /// <summary>
        /// Set back to true by listBoxCreated each time the mobile list box raises its Created
        /// event.
        /// </summary>
        public bool InitialRender = true;

        /// <summary>
        /// One-shot guard for listBoxCreated: the first Created event sets it, and every later one
        /// skips the block it protects.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// On LIstBox Render Event - Mob
        /// </summary>
        public async void listBoxRender()
        {
            // Runs for each item the mobile list box renders, so the flag is cleared as soon as
            // any note row is drawn.
            this.butdis = false;
        }

        /// <summary>
        /// JavaScript interop helper for window size and link opening. OnAfterRenderAsync creates
        /// it on first render, NavigateToUrlAsync replaces it on each call, and DisposeAsync
        /// releases whichever instance is current.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Mouse Down Event - Mob
        /// </summary>
        public async void DownL(MouseEventArgs args)
        {
            // Records that a pointer was pressed on a mobile note row. The mouse-up on the same
            // row then goes to editNoteMob.
            Clicked = true;
        }

        public bool Clicked = false;

        public bool newDisabled = false;

        /// <summary>
        /// On List Box Create Event - Mob
        /// </summary>
        public async void listBoxCreated()
        {
            // Handler for the mobile list box Created event. It hides the loading spinner once the
            // list exists, and on its first run also clears the button flags.
            InitialRender = true;
            butdis = false;
            StateHasChanged();
            // The spinner is part of every render, ahead of the list box, so its captured
            // reference is in place by the time the list box reports that it was created.
            await SpinnerObj.HideAsync();
            if (loaded == false)
            {
                loaded = true;

                newDisabled = false;
                this.butdis = false;
                this.StateHasChanged();

            }
        }


        SfButton? newButton;


        /// <summary>
        /// Set Message - fields
        /// </summary>
        /// <param name="args"></param>
        /// <param name="fieldN"></param>
        public void setMessageStore(EditContext args, string fieldN)
        {
            // Tells an EditContext that one property of PageData has changed, so its validation
            // messages are recomputed. A null field name is skipped without notifying anything;
            // otherwise both the field-changed and the validation-state-changed notifications are
            // raised, in that order.
            if (fieldN != null)
            {
                var fieldIdentifier = new FieldIdentifier(this.PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }

            }
        }

        /// <summary>
        /// Inherited Page Data
        /// </summary>
        public TItem? PageData { get; set; }

        /// <summary>
        /// Is Vis Ex
        /// </summary>
        public bool isVisEx { get; set; }

        /// <summary>
        /// On Notes Created
        /// </summary>
        /// <param name="refresh"></param>
        public async void notesCreated(bool refresh)
        {
            // Reloads the notes for the current PageData and re-renders. Unlike noteCreated, it
            // neither shows the spinner nor refreshes the grid.
            await getNotes();
            this.StateHasChanged();
            
        }

        private async void editNoteMob(HistoryNotes args)
        {
            // Nothing happens while isPressed is true. deleteNote sets that flag and clears it
            // when the delete finishes; it is also cleared here after an edit has been opened.
            if(!isPressed)
            { 
            // Setting renderCreate makes BuildRenderTree add the NoteCreate dialog, and the queued
            // render is what captures NoteDialog. The flag is never cleared, so after the first
            // open the dialog stays in the tree.
            this.renderCreate = true;
               await InvokeAsync(this.StateHasChanged);

                // On desktop there is a one-second wait before NoteDialog is used. On Android and
                // iOS it waits only until the render has captured NoteDialog.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);
                else
                    while (NoteDialog == null)
                        await Task.Yield();

                // The permission check comes after the dialog has been rendered, so a user without
                // EditNotes still gets the dialog mounted but never opened.
                if (this.permMethods.Permission.EditNotes)
                {
                    // Opens the dialog on the chosen note, passing its description, the note
                    // itself and its subject. The final false sets it apart from CreateNote, which
                    // passes true with an empty description and subject.
                    NoteDialog.openDialog<TItem>(PageData, args.Description, args, args.Subject, false);
                }

                // Cleared whether or not the dialog was opened, so a later press on the same row
                // is handled again.
                isPressed = false;
            }
        }

        /// <summary>
        /// Edit handler for the desktop grid's Edit column. It uses the same render-then-open
        /// sequence as editNoteMob, but it has no isPressed guard.
        /// </summary>
        private async void editNote(HistoryNotes args)
        {
            this.renderCreate = true;
            await InvokeAsync(this.StateHasChanged);

            // The grid that holds the Edit button is only rendered when the platform is neither
            // Android nor iOS, so in practice this always waits one second for the dialog render
            // to complete before using NoteDialog.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            // Without EditNotes the Edit column is not rendered at all, but the permission is
            // checked again here before the dialog is opened.
            if (this.permMethods.Permission.EditNotes)
            {
                NoteDialog.openDialog<TItem>(PageData, args.Description, args, args.Subject, false);
            }
        }

        /// <summary>
        /// Set by deleteNote while a delete is in progress and cleared at its end. The mobile
        /// delete button sits inside a list row whose own mouse-up runs editNoteMob, and
        /// editNoteMob only acts while this flag is false.
        /// </summary>
        public bool isPressed = false;

        private bool isPressing = false;

        /// <summary>
        /// Controls whether BuildRenderTree includes the NoteCreate dialog. CreateNote, editNote
        /// and editNoteMob set it to true, and it stays true from then on.
        /// </summary>
        public bool renderCreate = false;

        public bool isLookingUp = false;


        /// <summary>
        /// On Notes Created
        /// </summary>
        /// <param name="refresh"></param>
        public async void noteCreated(bool refresh)
        {
            // Bound to the NoteCreate dialog's noteCreated callback. It shows the overlay spinner,
            // reloads the notes, refreshes the desktop grid and hides the spinner again after a
            // one-second pause.
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            try
            {
                await getNotes();
                // notesDataGrid is only captured when the desktop grid is rendered. On mobile it
                // stays null and only GridData is replaced.
                if (notesDataGrid != null)
                    await notesDataGrid.Refresh();


            }
            catch (Exception ex)
            {
                // On a failed reload the spinner is hidden straight away, and the code after the
                // catch then waits and hides it a second time.
                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();
            }



            // This pause runs on both the success and the failure path, so the spinner stays up
            // for at least about one second after each reload.
            await Task.Delay(1000);

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }


        /// <summary>
        /// Set to true on the first render in OnAfterRenderAsync.
        /// </summary>
        public bool CanRenderDetails = false;

        /// <summary>
        /// Deletes one note by posting it to /DeleteHistoryNote, reads the boolean reply, and
        /// reloads the notes. It is used by the desktop Delete column and by the mobile trash
        /// button.
        /// </summary>
        private async void deleteNote(HistoryNotes args)
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            try
            {
                // Raised before the request so that editNoteMob ignores mouse-ups while the delete
                // runs; the flag is lowered at the very end of the method.
                isPressed = true;
                await httpService.setToken();
                CancellationToken ct;

                // ReferenceHandler.Preserve makes the serializer write and read $id and $ref
                // metadata. MaxDepth 128 allows object graphs twice as deep as the default limit
                // of 64. The same options are used both to send the note and to read the reply.
                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // A token created this way can never be cancelled, so the post runs until it
                // completes or fails.
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<HistoryNotes>($"/DeleteHistoryNote", args, options2, ct);


                // The reload below runs whatever boolean the server returns.
                var s1 = await r1.Content.ReadFromJsonAsync<bool>(options2);



                // Reloading through getNotes only fetches data when both StartValue and EndValue
                // are set; otherwise GridData keeps the deleted row.
                await getNotes();
            }
            catch (Exception ex)
            {

                // A failure anywhere in the request or the reload is caught here; the spinner is
                // hidden and the method carries on to its closing steps.
                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();
            }



            await Task.Delay(1000);

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

            // Cleared only after the one-second pause, so mobile row presses made during that
            // pause are ignored by editNoteMob.
            isPressed = false;
        }

        /// <summary>
        /// Deletes the given notes one at a time, with one post and one full reload per note. For
        /// example, three selected notes give three posts to /DeleteHistoryNote and three calls to
        /// getNotes. An empty list posts nothing and does not reload.
        /// </summary>
        private async void deleteNotes(List<HistoryNotes> args)
        {
            foreach (HistoryNotes rem in args)
            {
                await httpService.setToken();
                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<HistoryNotes>($"/DeleteHistoryNote", rem, options2, ct);


                var s1 = await r1.Content.ReadFromJsonAsync<bool>(options2);
                // The reload sits inside the loop, so GridData is replaced after each deletion
                // rather than once at the end.
                await getNotes();
            }
        }

        private async void gridFailure(FailureEventArgs args)
        {
        }

        public void OnActionBegin(ActionEventArgs<HistoryNotes> args)
        {


        }
        /// <summary>
        /// Key Press handler
        /// </summary>
        /// <param name="args"></param>
        public async void keypressH(KeyboardEventArgs args)
        {
            // Only the Enter key changes the flag; other keys leave it as it is.
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        private bool avoidSaveOnEnter = false;

        private bool selDD = false;

        /// <summary>
        /// When this is true at first render, OnAfterRenderAsync clears it and loads selContact
        /// through setDataForPage. Without it, no notes are fetched until a parent calls
        /// setDataForPage or setDataSources.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;

        /// <summary>
        /// Record that OnAfterRenderAsync passes to setDataForPage when ExpanderChangedd is set.
        /// </summary>
        [Parameter]
        public TItem? selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
          
        }

       
        /// <summary>
        /// Load Action List
        /// </summary>
        private async Task loadActionList()
        {
            // Builds the Actions menu once, on first render. MoreClick matches items by their
            // text, so the "Delete Notes" label here and the one checked in MoreClick must stay
            // identical.
            if (permMethods != null && permMethods.Permission.DeleteNotes)
            {
                ActionItems.Add(new DropDownMenuItem { Text = "Delete Notes" });
            }
        }


        /// <summary>
        /// Action List
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Create Note
        /// </summary>
        /// <param name="args"></param>
        public async void CreateNote(MouseEventArgs args)
        {
            // Shows the spinner, mounts the NoteCreate dialog and, with AddNotes permission, opens
            // it for a new note. On desktop the spinner stays up for about two seconds: one second
            // before the dialog opens and one after.
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            this.renderCreate = true;
            await InvokeAsync(this.StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            if (this.permMethods.Permission.AddNotes)
            {
                // Empty description and subject, no existing note, and true to mark the dialog as
                // creating rather than editing.
                NoteDialog.openDialog<TItem>(PageData, "", null, "", true);
            }

            // This pause runs on every platform before the spinner is hidden, including Android
            // and iOS, which skipped the first delay.
            await Task.Delay(1000);

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

        }

        public async void MoreClick(MenuEventArgs args)
        {
            // The menu item is identified by its display text, as added in loadActionList.
            if (args.Item.Text == "Delete Notes")
            {
                // The Actions button is only rendered on desktop, where the notes appear in the
                // grid, so the selection is read from the grid's checkbox column.
                List<HistoryNotes> myNotes = await notesDataGrid.GetSelectedRecordsAsync();

                if (permMethods.Permission.DeleteNotes)
                {
                    // deleteNotes is async void, so it is started here and not awaited; MoreClick
                    // returns while the deletions are still running.
                    deleteNotes(myNotes);
                }
            }
        }

        /// <summary>
        /// Navigate To URL
        /// </summary>
        /// <param name="url"></param>
        /// <param name="openInNewTab"></param>
        /// <returns></returns>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            // On Android and iOS the link always opens in the same window through JavaScript,
            // whatever openInNewTab says. On desktop, openInNewTab true opens "_blank" through
            // JavaScript, and false uses the NavigationManager without forcing a reload or
            // replacing the history entry.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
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
                    NavigationManager.NavigateTo(url, false, false);
                }
            }
        }


        /// <summary>
        /// On Tab Select
        /// </summary>
        public async void tabSelected()
        {

        }

        /// <summary>
        /// Tab Selected with reload
        /// </summary>
        public async void tabSelectedReload()
        {

        }



        /// <summary>
        /// Set Data For Page
        /// </summary>
        /// <param name="selectedContacts"></param>
        /// <returns></returns>
        public async Task<bool> setDataForPage(TItem selectedContacts)
        {

            // Loads notes only when no record is held yet or when TItem's Equals reports a
            // different record, so passing the same record again sends no request. The method
            // returns true in either case.
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                await setDataSources(selectedContacts);
            }

            return true;

        }

        protected override async Task OnParametersSetAsync()
        {
            // Copies the cascaded editing flag into the private field that BuildRenderTree reads,
            // so that switching the layout into edit mode swaps the notes UI for the visibility
            // checkbox.
            this._isEditing = isEditing;

        }


        /// <summary>
        /// Handler for the toolbar search button. It saves the current search text and reloads the
        /// notes with it.
        /// </summary>
        public async void searchEntity()
        {

            // A text box that has been cleared can report null, and it is turned into an empty
            // string before it is stored and sent.
            if (searchText == null)
            {
                searchText = "";
            }
            // This grid spinner is hidden at the end of setNotes.
            await notesDataGrid.ShowSpinnerAsync();

            // Saved under "searchNotesText", which OnAfterRenderAsync reads back on the next first
            // render.
            await localStorage.SetItemAsync<string>("searchNotesText", searchText);
            await getNotes();
        }

        private DateTime? searchNoteStartValue = null;

        private DateTime? searchNoteEndValue = null;

        public string searchName { get; set; }

        public void Input(InputEventArgs args)
        {
            switch (args.Value)
            {
                case null:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Search Changed
        /// </summary>
        /// <param name="args"></param>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            // Only updates searchText. The search itself runs when the search button calls
            // searchEntity.
            var word = args.Value;

            searchText = args.Value;
        }

        /// <summary>
        /// Handles a completed date-range selection. A range is only saved and reloaded when both
        /// ends are set; a range with only one end updates StartValue and EndValue but neither
        /// stores nor fetches anything.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            this.StartValue = args.StartDate;
            this.EndValue = args.EndDate;

            if (this.StartValue != null)
            {
                if (this.EndValue != null)
                {

                    // Stored under the same keys that OnAfterRenderAsync reads, so the chosen
                    // range is restored on the next visit.
                    await localStorage.SetItemAsync<DateTime?>("searchNoteStartValue", StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchNoteEndValue", EndValue);
                    await getNotes();
                    this.StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Unlike setDataForPage, this always replaces PageData and reloads, even when the record
        /// is unchanged.
        /// </summary>
        public async Task<bool> setDataSources(TItem selectedContacts)
        {

            this.PageData = selectedContacts;
            await getNotes();
            StateHasChanged();
            return true;

        }


        /// <summary>
        /// Load the notes for the current page data
        /// </summary>
        /// <returns></returns>
        public async Task<bool> setNotes()
        {
            // PageData is expected to be a GenericPass whose Type names the owning entity and
            // whose ID holds its key. Each branch below casts ID to the key type of that entity
            // and posts to its own search endpoint.
            var th = PageData as GenericPass;
            if (th.Type == typeof(Customers_Contacts))
            {
                // Contact notes: the ID is cast to int, and the query carries the current date
                // range, the search text and a cap of 1000 rows.
                var s1 = new getContactsNotesModel
                {
                    ParentID = (int)th.ID,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };

                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<getContactsNotesModel>($"/SearchContactNotes", s1, options2, ct);


                var s2 = await r1.Content.ReadFromJsonAsync<List<HistoryNotes>>(options2);
                // A new collection replaces GridData as a whole, so the grid or list receives a
                // new DataSource on the next render instead of having rows added to the old one.
                GridData = new ObservableCollection<HistoryNotes>(s2);
            }
            else if (th.Type == typeof(Stock))
            {
                // Stock notes use a long key and the /SearchStockNotes endpoint; otherwise the
                // request is built the same way as for contacts.
                var s1 = new getStockNotesModel
                {
                    ParentID = (long)th.ID,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };

                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<getStockNotesModel>($"/SearchStockNotes", s1, options2, ct);


                var s2 = await r1.Content.ReadFromJsonAsync<List<HistoryNotes>>(options2);
                GridData = new ObservableCollection<HistoryNotes>(s2);
            }
            else if (th.Type == typeof(Customers))
            {
                // Customer notes use an int key and /SearchCustomerNotes.
                var s1 = new getCustomersNotesModel
                {
                    ParentID = (int)th.ID,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<getCustomersNotesModel>($"/SearchCustomerNotes", s1, options2, ct);


                var s2 = await r1.Content.ReadFromJsonAsync<List<HistoryNotes>>(options2);
                GridData = new ObservableCollection<HistoryNotes>(s2);
            }
            else if (th.Type == typeof(Assets))
            {
                // Asset notes are the only ones keyed by a Guid.
                var s1 = new getAssetsNotesModel
                {
                    ParentID = (Guid)th.ID,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<getAssetsNotesModel>($"/SearchAssetNotes", s1, options2, ct);


                var s2 = await r1.Content.ReadFromJsonAsync<List<HistoryNotes>>(options2);
                GridData = new ObservableCollection<HistoryNotes>(s2);
            }
            else if (th.Type == typeof(Activities_Items))
            {
                // Activity item notes use a long key and are sent to /SearchJobNotes.
                var s1 = new getActivities_ItemsNotesModel
                {
                    ParentID = (long)th.ID,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<getActivities_ItemsNotesModel>($"/SearchJobNotes", s1, options2, ct);


                var s2 = await r1.Content.ReadFromJsonAsync<List<HistoryNotes>>(options2);
                GridData = new ObservableCollection<HistoryNotes>(s2);
            }
            else if (th.Type == typeof(Orders))
            {
                // Order notes use a long key and /SearchOrderNotes.
                var s1 = new getOrdersNotesModel
                {
                    ParentID = (long)th.ID,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<getOrdersNotesModel>($"/SearchOrderNotes", s1, options2, ct);


                var s2 = await r1.Content.ReadFromJsonAsync<List<HistoryNotes>>(options2);
                GridData = new ObservableCollection<HistoryNotes>(s2);
            }
            else if (th.Type == typeof(Sales_Invoices))
            {
                // Sales invoice notes use a long key and /SearchInvoiceNotes.
                var s1 = new getInvoicesNotesModel
                {
                    ParentID = (long)th.ID,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };
                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<getInvoicesNotesModel>($"/SearchInvoiceNotes", s1, options2, ct);


                var s2 = await r1.Content.ReadFromJsonAsync<List<HistoryNotes>>(options2);
                GridData = new ObservableCollection<HistoryNotes>(s2);
            }
            else if (th.Type == typeof(ProfileData))
            {

                // Profile notes need two requests. The profile is first fetched by its int ID, and
                // its Profile.UserID is then used as the ParentID of the user-notes search, so the
                // notes are tied to the user rather than to the profile row.
                await httpService.setToken();

                CancellationToken ct;

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                ct = new CancellationToken();

                var r1 = await _httpClient.PostAsJsonAsync<int>($"/GetProfileDataByIdAsync", (int)th.ID, options2, ct);


                var s3 = await r1.Content.ReadFromJsonAsync<ProfileData>(options2);
                var s1 = new getProfileDataNotesModel
                {
                    ParentID = s3.Profile.UserID.Value,
                    fromDate = this.StartValue,
                    toDate = this.EndValue,
                    MaxResults = 1000,
                    SearchText = searchText
                };

                await httpService.setToken();
                ct = new CancellationToken();

                var options3 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var r2 = await _httpClient.PostAsJsonAsync<getProfileDataNotesModel>($"/SearchUserNotes", s1, options3, ct);


                var s2 = await r2.Content.ReadFromJsonAsync<List<HistoryNotes>>(options3);
                GridData = new ObservableCollection<HistoryNotes>(s2);




            }


            // If the Type matches none of the branches, no request is sent and GridData keeps its
            // previous contents, but the spinner is still hidden and the page re-rendered.
            if (notesDataGrid != null)
                await notesDataGrid.HideSpinnerAsync();

            this.StateHasChanged();

            return true;
        }

        public async Task<bool> setDropdownSources()
        {
            return true;
        }

        /// <summary>
        /// field updated casc
        /// </summary>
        [Parameter]
        public Action<bool>? fieldUpdatedCasc { get; set; }
        /// <summary>
        /// exvis change checked
        /// </summary>
        /// <param name="args"></param>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            // The local flag is flipped rather than copied from args.Checked. The checkbox's
            // reported state goes, together with PanelGUID, to the parent's expanderChanged
            // callback, and fieldUpdatedCasc is then told that a field changed.
            isVisEx = !isVisEx;
            if (args.Checked != null)
                expanderChanged((bool)args.Checked, PanelGUID);

            fieldUpdatedCasc(true);
            this.StateHasChanged();
        }




        /// <summary>
        /// Fetches notes only when both ends of the date range are set; otherwise nothing is
        /// requested and the method still returns true. A start date before the fixed cutoff
        /// becomes one year before now, and an end date before it becomes now. For example, a
        /// StartValue of DateTime.MinValue with a valid EndValue is searched as the last year up to
        /// that end date.
        /// </summary>
        public async Task<bool> getNotes()
        {
            if (this.StartValue != null)
            {
                if (this.EndValue != null)
                {
                    // Dates earlier than this cutoff are treated as unset and replaced below.
                    DateTime checkMin = new DateTime(1755, 08, 01, 0, 0, 0);


                    if (DateTime.Compare(this.StartValue.Value, checkMin) < 0)
                    {
                        this.StartValue = DateTime.Now.AddYears(-1); //starttime
                    }

                    if (DateTime.Compare(this.EndValue.Value, checkMin) < 0)
                    {
                        this.EndValue = DateTime.Now;// endtime
                    }

                    await setNotes();
                }
            }

            return true;
        }
        /// <summary>
        /// First-render setup, in this order: create the .NET object reference and the interop
        /// helper, copy the isVisExp parameter into isVisEx, read the window size, build the
        /// Actions menu, and restore the saved search text and date range. Notes are only loaded
        /// here when ExpanderChangedd asks for it; otherwise GridData stays null and the loader is
        /// shown until a parent supplies a record.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this); //from JS to C#

                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                // The parameter is copied only on the first render; later changes to isVisExp do
                // not reach isVisEx.
                this.isVisEx = isVisExp;

                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                WindowDimensions ss = await JSscreen.getWindowSize();
                this.windowHeight = ss.Height;
                this.windowWidth = ss.Width;
                StateHasChanged();
                await loadActionList();
                this.toolBarForSpare = new List<string>()
                {
                     "Search"
                };
                var v = await localStorage.GetItemAsync<string>("searchNotesText");


                searchText = v;
                // The stored value can come back as the literal text "null", which is treated the
                // same as a missing entry.
                if (searchText == "null")
                {
                    searchText = null;
                }

                if (searchText == null)
                {
                    searchText = "";
                }

                // searchName is the value bound to the search box, so this makes the restored text
                // visible. searchText is what the next query sends.
                searchName = searchText;
                var ss1 = await localStorage.GetItemAsync<DateTime?>("searchNoteStartValue");
                searchNoteStartValue = ss1;

                // Saved dates override the defaults of one year back and one day ahead only when
                // they exist; a missing entry leaves the default in place.
                if (searchNoteStartValue != null)
                {
                    StartValue = searchNoteStartValue;
                }

                ss1 = await localStorage.GetItemAsync<DateTime?>("searchNoteEndValue");
                searchNoteEndValue = ss1;
                if (searchNoteEndValue != null)
                {
                    EndValue = searchNoteEndValue;
                }

                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;

                    // Runs only after the saved search text and dates have been restored, so this
                    // first load uses them.
                    await setDataForPage(selContact);
                }


                StateHasChanged();

            }
        }
        /// <summary>
        /// Releases only the .NET object reference. The interop helper and the collections are left
        /// as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
                ObjectReference?.Dispose();

        }

        /// <summary>
        /// Page layout
        /// </summary>
        /// <param name="builder"></param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The alert dialog and the overlay spinner are rendered on every pass, whatever the
            // editing state or platform.
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The note dialog joins the tree only after renderCreate has been set; its reference
            // is then captured into NoteDialog.
            if (renderCreate)
            {
                builder.OpenComponent<Dialogs.NoteCreate<TItem>>(3);
                builder.AddAttribute(4, "noteCreated", new Action<bool>(noteCreated));
                builder.AddComponentReferenceCapture(5, value => NoteDialog = (Dialogs.NoteCreate<TItem>)value);
                builder.CloseComponent();
            }

            // Full-page overlay spinner with a z-index of 2001 and a CubeLoader template. Its
            // captured reference in SpinnerObj is what the create, edit and delete paths show and
            // hide.
            builder.OpenComponent<SfSpinner>(6);
            builder.AddAttribute(7, "Size", "80");
            builder.AddAttribute(8, "ZIndex", "2001");
            builder.AddAttribute(9, "CssClass", "e-spin-overlay overlaybgn");
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(11);
                spinner.AddAttribute(12, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(13);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "id", "targetNotesPage");

            // In layout-editing mode only the "Tab Visibility" checkbox is shown; the !_isEditing
            // block below holds the whole notes UI, so the two never appear together.
            if (_isEditing)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "row mt-3 ml-2");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(21);
                builder.AddAttribute(22, "Label", "Tab Visibility");
                builder.AddAttribute(23, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddAttribute(24, "Checked", (bool?)isVisEx);
                builder.AddAttribute(25, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(26, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (!_isEditing)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "row mt-3 ml-1");

                // The Actions menu, and with it bulk deletion, is only offered on desktop.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    builder.OpenElement(29, "div");
                    builder.OpenComponent<SfDropDownButton>(30);
                    builder.AddAttribute(31, "Content", "Actions");
                    builder.AddAttribute(32, "Items", ActionItems);
                    builder.AddAttribute(33, "ChildContent", (RenderFragment)(menu =>
                    {
                        menu.OpenComponent<DropDownButtonEvents>(34);
                        menu.AddAttribute(35, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
                        menu.CloseComponent();
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "ml-2");
                // The Create button only appears with AddNotes permission. Its Disabled value
                // comes from isdisab, which starts out false.
                if (permMethods != null && permMethods.Permission.AddNotes)
                {
                    builder.OpenComponent<SfButton>(38);
                    builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateNote));
                    builder.AddAttribute(40, "Disabled", isdisab);
                    builder.AddAttribute(41, "CssClass", "e-success");
                    builder.AddAttribute(42, "ChildContent", (RenderFragment)(button => button.AddContent(43, "Create")));
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "container-fluid mt-3");

                // A null GridData means no load has completed yet and shows the loader. An empty
                // collection renders the grid or list with no rows.
                if (GridData == null)
                {
                    builder.OpenComponent<CubeLoader>(46);
                    builder.CloseComponent();
                }
                else if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    // Desktop grid: 400px high, 10 rows per page, menu-style column filters,
                    // sorting and column resizing turned off.
                    builder.OpenComponent<SfGrid<HistoryNotes>>(47);
                    builder.AddAttribute(48, "ID", "GenericNotesDG");
                    builder.AddAttribute(49, "AllowResizing", false);
                    builder.AddAttribute(50, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                    builder.AddAttribute(51, "DataSource", GridData);
                    builder.AddAttribute(52, "Height", "400px");
                    builder.AddAttribute(53, "AllowPaging", true);
                    builder.AddAttribute(54, "AllowSorting", false);
                    builder.AddAttribute(55, "AllowFiltering", true);
                    builder.AddAttribute(56, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridEvents<HistoryNotes>>(57);
                        grid.AddAttribute(58, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<HistoryNotes>>(this, OnActionBegin));
                        grid.AddAttribute(59, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, gridFailure));
                        grid.CloseComponent();

                        grid.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(60);
                        grid.AddAttribute(61, "ChildContent", (RenderFragment)(toolbar =>
                        {
                            toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(62);
                            toolbar.AddAttribute(63, "ChildContent", (RenderFragment)(items =>
                            {
                                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(64);
                                items.AddAttribute(65, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                items.AddAttribute(66, "Template", (RenderFragment)(picker =>
                                {
                                    picker.OpenComponent<SfDateRangePicker<DateTime?>>(67);
                                    picker.AddAttribute(68, "Placeholder", "Created Date");
                                    picker.AddAttribute(69, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                                    picker.AddAttribute(70, "ShowClearButton", false);
                                    picker.AddAttribute(71, "StrictMode", true);
                                    // The date pickers are two-way bound, so StartValue and
                                    // EndValue change as soon as either end is picked. The fetch
                                    // itself only happens in onChange once the whole range is set.
                                    picker.AddAttribute(72, "StartDate", StartValue);
                                    picker.AddAttribute(73, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartValue = value));
                                    picker.AddAttribute(74, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
                                    picker.AddAttribute(75, "EndDate", EndValue);
                                    picker.AddAttribute(76, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndValue = value));
                                    picker.AddAttribute(77, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
                                    picker.AddAttribute(78, "ChildContent", (RenderFragment)(events =>
                                    {
                                        events.OpenComponent<DateRangePickerEvents<DateTime?>>(79);
                                        events.AddAttribute(80, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                                        events.CloseComponent();
                                    }));
                                    picker.CloseComponent();
                                }));
                                items.CloseComponent();

                                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(81);
                                items.AddAttribute(82, "Width", "120");
                                items.AddAttribute(83, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                items.AddAttribute(84, "Template", (RenderFragment)(search =>
                                {
                                    search.OpenElement(85, "div");
                                    search.AddAttribute(86, "class", "ml-4");
                                    search.AddAttribute(87, "title", "Search using entered text");

                                    search.OpenComponent<SfTextBox>(88);
                                    search.AddAttribute(89, "Placeholder", "Search");
                                    // ValueChange updates searchText, while Value and ValueChanged
                                    // keep searchName in step with the box, so the two hold the
                                    // same text after each change.
                                    search.AddAttribute(90, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
                                    search.AddAttribute(91, "CssClass", "SearchOperationsDDDC");
                                    search.AddAttribute(92, "ShowClearButton", true);
                                    search.AddAttribute(93, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
                                    search.AddAttribute(94, "Value", searchName);
                                    search.AddAttribute(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
                                    search.AddAttribute(96, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                                    search.AddComponentReferenceCapture(97, value => searchBox = (SfTextBox)value);
                                    search.CloseComponent();

                                    search.OpenComponent<SfButton>(98);
                                    // Clicking the magnifier button runs searchEntity, which saves
                                    // the text and reloads.
                                    search.AddAttribute(99, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                                    search.AddAttribute(100, "CssClass", "mb-1 mt-1 e-flat");
                                    search.AddAttribute(101, "IsPrimary", true);
                                    search.AddAttribute(102, "ChildContent", (RenderFragment)(icon =>
                                        icon.AddMarkupContent(103, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
                                    search.CloseComponent();

                                    search.CloseElement();
                                }));
                                items.CloseComponent();
                            }));
                            toolbar.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<GridPageSettings>(104);
                        grid.AddAttribute(105, "PageSize", 10);
                        grid.CloseComponent();

                        grid.OpenComponent<GridFilterSettings>(106);
                        grid.AddAttribute(107, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        grid.CloseComponent();

                        // Rows are selected only through the checkbox column, several at a time,
                        // and a plain row click resets the selection. MoreClick reads this
                        // selection for bulk deletion.
                        grid.OpenComponent<GridSelectionSettings>(108);
                        grid.AddAttribute(109, "CheckboxOnly", true);
                        grid.AddAttribute(110, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                        grid.AddAttribute(111, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                        grid.CloseComponent();

                        grid.OpenComponent<GridColumns>(112);
                        grid.AddAttribute(113, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(114);
                            columns.AddAttribute(115, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                            columns.AddAttribute(116, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            columns.AddAttribute(117, "AutoFit", false);
                            columns.AddAttribute(118, "AllowResizing", false);
                            columns.AddAttribute(119, "MinWidth", "50");
                            columns.AddAttribute(120, "Width", "50");
                            columns.CloseComponent();

                            if (permMethods != null && permMethods.Permission.EditNotes)
                            {
                                columns.OpenComponent<GridColumn>(121);
                                columns.AddAttribute(122, "HeaderText", "Edit");
                                columns.AddAttribute(123, "Width", "100");
                                columns.AddAttribute(124, "MinWidth", "100");
                                columns.AddAttribute(125, "Template", (RenderFragment<object>)(context => cell =>
                                {
                                    cell.OpenElement(126, "div");
                                    cell.OpenComponent<SfButton>(127);
                                    cell.AddAttribute(128, "CssClass", "e-link");
                                    // The grid context is cast to HistoryNotes and handed to
                                    // editNote on mouse-up rather than on click.
                                    cell.AddAttribute(129, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editNote(context as HistoryNotes)));
                                    cell.AddAttribute(130, "ChildContent", (RenderFragment)(label => label.AddContent(131, "Edit")));
                                    cell.CloseComponent();
                                    cell.CloseElement();
                                }));
                                columns.CloseComponent();
                            }

                            if (permMethods != null && permMethods.Permission.DeleteNotes)
                            {
                                columns.OpenComponent<GridColumn>(132);
                                columns.AddAttribute(133, "HeaderText", "Delete");
                                columns.AddAttribute(134, "Width", "100");
                                columns.AddAttribute(135, "MinWidth", "100");
                                columns.AddAttribute(136, "Template", (RenderFragment<object>)(context => cell =>
                                {
                                    cell.OpenElement(137, "div");
                                    cell.OpenComponent<SfButton>(138);
                                    cell.AddAttribute(139, "CssClass", "e-link");
                                    // Deletes only the note in this row, through the same
                                    // deleteNote path that the mobile trash button uses.
                                    cell.AddAttribute(140, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteNote(context as HistoryNotes)));
                                    cell.AddAttribute(141, "ChildContent", (RenderFragment)(label => label.AddContent(142, "Delete")));
                                    cell.CloseComponent();
                                    cell.CloseElement();
                                }));
                                columns.CloseComponent();
                            }

                            // HistoryNoteID is the grid's hidden row key.
                            columns.OpenComponent<GridColumn>(143);
                            columns.AddAttribute(144, "Field", "HistoryNoteID");
                            columns.AddAttribute(145, "HeaderText", "HistoryNoteID");
                            columns.AddAttribute(146, "IsPrimaryKey", true);
                            columns.AddAttribute(147, "Visible", false);
                            columns.AddAttribute(148, "AllowEditing", false);
                            columns.AddAttribute(149, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                            columns.AddAttribute(150, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(151);
                            columns.AddAttribute(152, "Field", "Subject");
                            columns.AddAttribute(153, "HeaderText", "Subject");
                            columns.AddAttribute(154, "AllowEditing", false);
                            columns.AddAttribute(155, "Visible", true);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(156);
                            columns.AddAttribute(157, "Field", "Description");
                            columns.AddAttribute(158, "HeaderText", "Description");
                            columns.AddAttribute(159, "Width", "200");
                            columns.AddAttribute(160, "AllowEditing", false);
                            columns.AddAttribute(161, "Visible", true);
                            columns.AddAttribute(162, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var note = context as HistoryNotes;
                                cell.OpenElement(163, "div");
                                // Removes everything from a "<" up to the next ">" or to the end
                                // of the text, so stored HTML is shown as plain text. For example,
                                // "<p>Call <b>back</b></p>" shows as "Call back", and "a <b" shows
                                // as "a ". A null description shows as empty.
                                cell.AddContent(164, Regex.Replace(note.Description ?? string.Empty, "<[^>]*(>|$)", string.Empty));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(165);
                            columns.AddAttribute(166, "Field", "AddedBy");
                            columns.AddAttribute(167, "HeaderText", "User Name");
                            columns.AddAttribute(168, "Width", "220");
                            columns.AddAttribute(169, "AllowEditing", false);
                            columns.AddAttribute(170, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columns.AddAttribute(171, "Visible", true);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(172);
                            columns.AddAttribute(173, "Field", "DateAdded");
                            columns.AddAttribute(174, "HeaderText", "Date Added");
                            columns.AddAttribute(175, "Width", "120");
                            columns.AddAttribute(176, "Type", Syncfusion.Blazor.Grids.ColumnType.Date);
                            columns.AddAttribute(177, "AllowEditing", false);
                            columns.AddAttribute(178, "Visible", true);
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(179, value => notesDataGrid = (SfGrid<HistoryNotes>)value);
                    builder.CloseComponent();
                }
                else
                {
                    // Mobile list: 60% of the viewport high, no drag and drop, no filtering, items
                    // in the order the server returned them.
                    builder.OpenComponent<SfListBox<string[], HistoryNotes>>(180);
                    builder.AddAttribute(181, "AllowDragAndDrop", false);
                    builder.AddAttribute(182, "DataSource", GridData);
                    builder.AddAttribute(183, "AllowFiltering", false);
                    builder.AddAttribute(184, "CssClass", "e-list-template");
                    builder.AddAttribute(185, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
                    builder.AddAttribute(186, "Height", "60vh");
                    builder.AddAttribute(187, "ChildContent", (RenderFragment)(list =>
                    {
                        list.OpenComponent<ListBoxEvents<string[], HistoryNotes>>(188);
                        // Created runs listBoxCreated, which hides the overlay spinner on mobile.
                        list.AddAttribute(189, "Created", EventCallback.Factory.Create<object>(this, () => listBoxCreated()));
                        list.AddAttribute(190, "OnItemRender", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeItemRenderEventArgs<HistoryNotes>>(this, () => listBoxRender()));
                        list.CloseComponent();

                        list.OpenComponent<ListBoxFieldSettings>(191);
                        // HistoryNoteID serves as both the text and the value field, so each list
                        // entry is identified by its note id.
                        list.AddAttribute(192, "Text", "HistoryNoteID");
                        list.AddAttribute(193, "Value", "HistoryNoteID");
                        list.CloseComponent();

                        list.OpenComponent<ListBoxTemplates<HistoryNotes>>(194);
                        list.AddAttribute(195, "NoRecordsTemplate", (RenderFragment)(empty =>
                        {
                            if (GridData != null)
                            {
                                empty.AddMarkupContent(196,
                                    "<div class=\"mt-4\" style=\"text-align:center\">" +
                                    "<div id=\"nodata\"><h1 style=\"color:white;text-align: center;\">Keep track of Notes!</h1></div>" +
                                    "<div id=\"nodata\" style=\"text-align: center;font-size: medium;\" class=\"mb-3\">Take notes and keep them safe.</div>" +
                                    "</div>");
                            }
                            else
                            {
                                empty.AddMarkupContent(197, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                            }
                        }));
                        list.AddAttribute(198, "ItemTemplate", (RenderFragment<HistoryNotes>)(quotedata => item =>
                        {
                            item.OpenElement(199, "div");
                            item.AddAttribute(200, "class", "e-list-wrapper e-list-multi-line");
                            // Mouse-down sets Clicked, and mouse-up anywhere on the row opens the
                            // edit dialog through editNoteMob.
                            item.AddAttribute(201, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
                            item.AddAttribute(202, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editNoteMob(quotedata)));

                            item.OpenElement(203, "div");
                            item.AddAttribute(204, "class", "row");

                            item.OpenElement(205, "div");
                            item.AddAttribute(206, "class", "col-8");

                            item.OpenElement(207, "span");
                            item.AddAttribute(208, "class", "e-list-item-header");
                            item.OpenElement(209, "span");
                            item.AddAttribute(210, "style", "color:white");
                            item.OpenElement(211, "h5");
                            item.AddAttribute(212, "style", "color: #37b8eb");
                            item.AddContent(213, quotedata.HistoryNoteID.ToString());
                            item.CloseElement();
                            item.CloseElement();
                            item.CloseElement();

                            if (quotedata.Subject != null)
                            {
                                // Subjects longer than 20 characters are cut to their first 20
                                // with no marker. For example, a 25-character subject shows only
                                // its first 20 characters, while a 20-character subject shows in
                                // full.
                                if (quotedata.Subject.Length > 20)
                                {
                                    item.OpenElement(214, "h6");
                                    item.AddContent(215, quotedata.Subject.Substring(0, 20));
                                    item.CloseElement();
                                }
                                else
                                {
                                    item.OpenElement(216, "h6");
                                    item.AddContent(217, quotedata.Subject.ToString());
                                    item.CloseElement();
                                }
                            }
                            else
                            {
                                // A note with no subject shows a fixed placeholder line instead of
                                // an h6 heading.
                                item.AddMarkupContent(218, "<span>No document subject</span>");
                            }

                            item.OpenElement(219, "span");
                            // Formatted with the current culture's short date pattern.
                            item.AddContent(220, quotedata.DateAdded.ToShortDateString());
                            item.CloseElement();

                            item.CloseElement();

                            item.OpenElement(221, "div");
                            item.AddAttribute(222, "class", "col");
                            item.AddAttribute(223, "style", "justify-content: right;text-align: right;");

                            item.OpenComponent<SfButton>(224);
                            item.AddAttribute(225, "CssClass", "e-danger mt-2");
                            item.AddAttribute(226, "IsPrimary", false);
                            // Only click propagation is stopped. The mouse-up that runs deleteNote
                            // here is not covered by this, and the surrounding row also handles
                            // mouse-up with editNoteMob.
                            item.AddEventStopPropagationAttribute(227, "onclick", true);
                            item.AddEventPreventDefaultAttribute(228, "onkeypress", true);
                            item.AddAttribute(229, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteNote(quotedata)));
                            item.AddAttribute(230, "ChildContent", (RenderFragment)(icon =>
                                icon.AddMarkupContent(231, "<i class=\"fa fa-trash\" aria-hidden=\"true\"></i>")));
                            item.CloseComponent();

                            item.CloseElement();
                            item.CloseElement();
                            item.CloseElement();
                        }));
                        list.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(232, value => gridList = (SfListBox<string[], HistoryNotes>)value);
                    builder.CloseComponent();
                }

                builder.CloseElement();
            }

            builder.CloseElement();

            // Decorative bar below the notes area; it is rendered in both editing and normal mode.
            builder.AddMarkupContent(233, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            // Inline style sheet that hides overflow on html and body, gives the spinner overlay
            // (overlaybgn) its translucent background, and sets dialog and table styles.
            builder.AddMarkupContent(234,
                "<style>\n" +
                "    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n" +
                "    .overlaybgn {\n        background-color: #42424255 !important;\n        height: 110%;\n    }\n\n" +
                "    tempInvis {\n        visibility: hidden;\n    }\n\n" +
                "    .DialogClass {\n        max-width: 450px;\n    }\n\n" +
                "    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n" +
                "    #container {\n        height: 365px;\n    }\n\n" +
                "    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n" +
                "    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n" +
                "    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n" +
                "    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n" +
                "    td {\n        padding: 4px;\n    }\n\n" +
                "    .multiline {\n        margin-top: 10px;\n        width: 400px;\n    }\n" +
                "</style>");
        }

        /// <summary>
        /// Release resources asynchronously
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Because the class implements IAsyncDisposable, the Blazor renderer disposes it
            // through this method. It clears the notes and menu items, disposes the current
            // interop helper and releases the object reference.
            if (GridData != null)
                GridData.Clear();

            if (JSscreen != null)
                await JSscreen.DisposeAsync();

            ActionItems.Clear();

            if (this.ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose()
        {
            // Synchronous release of the same state as DisposeAsync, except that the interop
            // helper is not disposed here.
            if (GridData != null)
                GridData.Clear();

            ActionItems.Clear();

            if (this.ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Defaults to one year before the component was constructed; a saved date replaces it on
        /// first render.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);

        /// <summary>
        /// Defaults to one day after construction, so notes added later that same day still fall
        /// inside the range. For example, a component created at 09:00 searches up to 09:00 the
        /// next day.
        /// </summary>
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        /// <summary>
        /// Filled from the interop window-size call on first render, together with windowWidth.
        /// </summary>
        public int windowHeight = 0;

        public int windowWidth = 0;
    }
}
