/*
 * Shows a modal dialog for laying out a custom form: a toolbox list of field types beside two
 * lists holding the form's left-column and right-column fields, all three draggable. openDialog
 * takes a form ID, fetches that form's details, then loads both column lists from the server, and
 * only then shows the dialog. setDataSources does the same loading for a form the caller already
 * holds, without showing anything. The toolbox list is filled after the first render and again by
 * searchEntity. The render tree is built by hand from PageData, the Designer lists and the editing
 * flag, and every HTTP request first awaits httpService.setToken.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;


using mibetix.shared;

using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;


using Microsoft.JSInterop;
using System.Data;
using System.Net.Mail;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Calendars;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using Syncfusion.Blazor.SplitButtons;
using System.Drawing;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using static System.Net.WebRequestMethods;
using System.Net.Http.Json;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using Newtonsoft.Json;
namespace mibetix.UIComponents.Components.GenericControls.Screens
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// The component can be reached at this route, and it is also used as a child component that
    /// takes parameters and cascading values.
    /// </summary>
    [Route("/CRM/Contacts/GenericFormsPage")]
    public class GenericFormsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<GenericFormsPage> ObjectReference;

        private SfGrid<HistoryNotes> callsDataGrid;
        /// <summary>
        /// Set by the reference captures in BuildListBox when the dialog content renders. They stay
        /// null until then, because the lists are rendered only while _isEditing is false.
        /// </summary>
        private SfListBox<string[], MergeFieldData> toolBox;
        private SfListBox<string[], MergeFieldData> toolBoxLeft;
        private SfListBox<string[], MergeFieldData> toolBoxRight;
        /// <summary>
        /// Captured in BuildRenderTree. openDialog calls ShowAsync on it, so the component must
        /// have rendered once before openDialog runs.
        /// </summary>
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        private SfTextBox searchBox;
        private AlertDialog AlertDialogs;
        private bool DlgVisible;
        private bool isdisab;
        private ElementReference dropTargetElement;
        private ElementReference dropTargetInput;
        private const string dropTargetDragClass = "droptarget-drag";
        private const string dropTargetClass = "droptarget";
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private bool isPressing;
        private bool IsData;
        private bool IsAdvanced;
        private DateTime? searchNoteStartValue;
        private DateTime? searchNoteEndValue;
        [Parameter]
        public string margin { get; set; } = "DDialogClassForm";
        /// <summary>
        /// Reset to a single Search entry in the first-render branch of OnAfterRenderAsync.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// setToken is awaited before each request this class makes with _httpClient, so the two
        /// injected services are always used as a pair.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// The default range runs from one year before the component instance is created to one day
        /// after it. onChange replaces both ends from a date-range picker.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
  

        /// <summary>
        /// Copied into isVisEx once, on first render. Later changes to this parameter do not reach
        /// isVisEx.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }
        /// <summary>
        /// Sent to expanderChanged together with the checkbox state in exvisCheckChanged.
        /// </summary>
        [Parameter]
        public string PanelGUID { get; set; }

        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }

        /// <summary>
        /// Cascaded editing flag. OnParametersSetAsync copies it into _isEditing, which
        /// BuildDialogContent checks to leave out the Actions button and all three lists while
        /// editing.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Called by exvisCheckChanged with the checkbox value and PanelGUID whenever the checkbox
        /// reports a non-null value.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }

        public ObservableCollection<HistoryNotes> GridData { get; set; }
        private bool _isEditing { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }
      
                public bool firstNameField  { get; set; } = false;
        /// <summary>
        /// The form being laid out. openDialog and setDataSources set it, and setLeftColumn and
        /// setRightColumn read its FormID, so it must be assigned before either column loads.
        /// BuildDialogHeader renders nothing while it is null.
        /// </summary>
        public CustomFormDetails PageData { get; set; }
      

        public bool isVisEx { get; set; }

        /// <summary>
        /// Invoked with true from diaClosed when the dialog raises its Closed event, but only if a
        /// handler was supplied.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }

        private bool Additive { get; set; } = false;
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Joins the class list with spaces. For example, ["droptarget", "droptarget-drag"] becomes
        /// "droptarget droptarget-drag".
        /// </summary>
        private string DropClass => string.Join(" ", _dropClasses);
        private string IpDropClass => string.Join(" ", _ipdropClasses);
        private List<string> _dropClasses = new List<string> { "droptarget" };
        private List<string> _ipdropClasses = new List<string> { "droptarget" };
        /// <summary>
        /// Sent as IsInput in the toolbox query alongside IsData and IsAdvanced, which both start
        /// false. bool.ToString yields "True" or "False", so the first request carries
        /// IsData=False&amp;IsInput=True&amp;IsAdvanced=False.
        /// </summary>
        private bool IsInput = true;

        /// <summary>
        /// Builds a FieldIdentifier for the named property of PageData and reports that field as
        /// changed to the EditContext. It then raises a validation-state change, so validators and
        /// messages rerun for that one field. A null field name does nothing.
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
        /// <summary>
        /// Wired to the AlertDialog's dialogClosed parameter in BuildRenderTree. It only triggers a
        /// re-render.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Registered as the SfDialog Closed callback through DialogEvents in BuildRenderTree. It
        /// forwards the close to the parent's dialogClosed action.
        /// </summary>
        public async void diaClosed(CloseEventArgs args)
        {
            if (dialogClosed != null)
            {
                dialogClosed(true);
            }
        }

        public async void notesCreated(bool refresh)
        {
            StateHasChanged();
        }
        public async void noteCreated(bool refresh)
        {
            callsDataGrid.Refresh();

        }

        /// <summary>
        /// The order of steps matters here. The token is set before the fetch. PageData is assigned
        /// before the column loads, because they build their URLs from PageData.FormID.
        /// StateHasChanged runs before ShowAsync, so the header and lists are current when the
        /// dialog appears. Guid.ToString uses the hyphenated 36-character form in the query string.
        /// </summary>
        public async Task openDialog(Guid cc)
        {

            await httpService.setToken();
            
            // PropertyNameCaseInsensitive false requires the JSON property names to match
            // CustomFormDetails' casing exactly. ReferenceHandler.Preserve reads $id and $ref
            // metadata, so objects shared in the payload come back as shared references. MaxDepth
            // 128 doubles the serializer's default nesting limit of 64. Every request below
            // repeats these options.
            CustomFormDetails pageData = await _httpClient.GetFromJsonAsync<CustomFormDetails>("/GetCustomFormAsync?formID=" + cc.ToString(), new JsonSerializerOptions {  PropertyNameCaseInsensitive = false, ReferenceHandler =System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });


            PageData = pageData;
            await getLeftColumn("");
            await getrightColumn("");
            StateHasChanged();
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Posts the notes to /DeleteHistoryNote one at a time, setting the token and awaiting each
        /// reply before sending the next. The bool in each reply is read and then discarded.
        /// Because the method is async void, callers cannot await it or learn when the deletions
        /// finish.
        /// </summary>
        private async void deleteNotes(List<HistoryNotes> args)
        {
            foreach (var rem in args)
            {

                await httpService.setToken();
                await (await _httpClient.PostAsJsonAsync<HistoryNotes>("/DeleteHistoryNote", rem, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            }
        }
        private async void gridFailure(FailureEventArgs args)
        {
        }
        public void OnActionBegin(ActionEventArgs<HistoryNotes> args)
        {
        }


        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// KeyboardEventArgs.Key is "Enter" for the Enter key. The flag is only ever set to true,
        /// and no method here clears it.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [Parameter]
        public bool ExpanderChangedd { get; set; }


        [Parameter]
        public CustomFormDetails  selContact { get; set; }
        /// <summary>
        /// Data loading is done in OnAfterRenderAsync instead, so the first render happens with
        /// empty lists.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            StateHasChanged();
        }


        /// <summary>
        /// Appends the two Actions menu entries rather than replacing them. It is called only from
        /// the first-render branch, so the entries are added once.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Properties" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Associations" });
        }


        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Tells the two menu entries apart by their Text. That text must match the labels added in
        /// loadActionList exactly.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {

            bool isProperties = args.Item.Text == "Properties";
            bool isAssociations = args.Item.Text == "Associations";
        }

        public ScreenSizeJSInterop? JSscreen { get; set; }

        /// <summary>
        /// On Android or iOS the link opens in the current tab through JS interop whatever
        /// openInNewTab says. Elsewhere, openInNewTab true opens "_blank" through JS. Otherwise the
        /// method uses Blazor client-side navigation with forceLoad and replace both false, which
        /// adds a history entry.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(@url, "_self");
            }
            else if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(@url, "_blank");
            }
            else
            {
                NavigationManager.NavigateTo(@url, false, false);
            }
        }

        public async void tabSelected()
        {

        }
        public async void tabSelectedReload()
        {

        }
        /// <summary>
        /// Reloads only when no form is held yet or the given form is not Equals to the current
        /// one. Passing the same instance twice therefore loads once. It always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(CustomFormDetails selectedContacts)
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


        /// <summary>
        /// A null search is turned into an empty one. The text is saved under searchFormText, the
        /// key the first-render branch reads back, and the toolbox is then requeried with it. The
        /// grid spinner is shown only if the grid exists.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            if (callsDataGrid != null) { await callsDataGrid.ShowSpinnerAsync(); }
            await localStorage.SetItemAsync("searchFormText", searchText);
            await getToolbox(searchText);
        }

        public void Input(InputEventArgs args)
        {
            string val = args.Value;
        }

        /// <summary>
        /// Only stores the text. The toolbox is requeried later, when searchEntity runs.
        /// </summary>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            string val = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// Both ends are stored even when one is null. The component re-renders only once both
        /// dates are set, so a half-picked range does not redraw.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            this.StartValue = args.StartDate;
            this.EndValue = args.EndDate;
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    StateHasChanged();
                }
            }
        }

        #region DataSources
        /// <summary>
        /// Same loading as openDialog but for a form the caller already holds, and without showing
        /// the dialog. The left column loads before the right, and the method always returns true.
        /// </summary>
        public async Task<bool> setDataSources(CustomFormDetails selectedContacts)
        {
            PageData = selectedContacts;
            await getLeftColumn("");
            await getrightColumn("");
                        StateHasChanged();
            return true;
        }
        /// <summary>
        /// Each loader replaces these lists outright rather than adding to them, and BuildListBox
        /// passes them as DataSource to the three list boxes.
        /// </summary>
        public List<MergeFieldData> DesignerToolbox = new List<MergeFieldData>();
        public List<MergeFieldData> DesignerLeft = new List<MergeFieldData>();
        public List<MergeFieldData> DesignerRight = new List<MergeFieldData>();
        /// <summary>
        /// Each Toolbox_Items row becomes a MergeFieldData: ItemDescription becomes Text, and
        /// ToolboxItemID and ItemTypeID become the Id and Type strings. For example, an empty
        /// search with the default flags requests
        /// /GetToolboxItems?searchText=&amp;IsData=False&amp;IsInput=True&amp;IsAdvanced=False.
        /// </summary>
        public async Task<bool> setToolbox(string searchText)
        {
            await httpService.setToken();
            List<Toolbox_Items> TempSource = await _httpClient.GetFromJsonAsync<List<Toolbox_Items>>("/GetToolboxItems?searchText=" + searchText + "&IsData=" + IsData.ToString() + "&IsInput=" + IsInput.ToString() + "&IsAdvanced=" + IsAdvanced.ToString(), new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            List<MergeFieldData> Toolitem = new List<MergeFieldData>();
            foreach (var item in TempSource)
            {
                Toolitem.Add(new MergeFieldData { Text = item.ItemDescription, Id = item.ToolboxItemID.ToString(), Type = item.ItemTypeID.ToString() });
            }
            DesignerToolbox = Toolitem;

                        StateHasChanged();
            return true;

        }
        /// <summary>
        /// The request depends only on PageData.FormID. Each field becomes a MergeFieldData, with
        /// FieldContentForMobileOrdering as Text, FieldID as Id and CustomFieldType as Type.
        /// </summary>
        public async Task<bool> setLeftColumn(string searchText)
        {
            await httpService.setToken();
            List<CustomFieldDetails> TempSource = await _httpClient.GetFromJsonAsync<List<CustomFieldDetails>>("/GetCustomFormFieldsLeftAsync?formID=" + PageData.FormID.ToString(), new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            List<MergeFieldData> Toolitem = new List<MergeFieldData>();
            foreach (var item in TempSource)
            {
                Toolitem.Add(new MergeFieldData { Text = item.FieldContentForMobileOrdering, Id = item.FieldID.ToString(), Type = item.CustomFieldType.ToString()});
            }
            DesignerLeft = Toolitem;

                        StateHasChanged();
            return true;

        }
        /// <summary>
        /// Mirrors setLeftColumn against the right-column endpoint and fills DesignerRight.
        /// </summary>
        public async Task<bool> setRightColumn(string searchText)
        {
            await httpService.setToken();
            List<CustomFieldDetails> TempSource = await _httpClient.GetFromJsonAsync<List<CustomFieldDetails>>("/GetCustomFormFieldsRightAsync?formID=" + PageData.FormID.ToString(), new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            List<MergeFieldData> Toolitem = new List<MergeFieldData>();
            foreach (var item in TempSource)
            {
                Toolitem.Add(new MergeFieldData { Text = item.FieldContentForMobileOrdering, Id = item.FieldID.ToString(), Type = item.CustomFieldType.ToString()});
            }
            DesignerRight = Toolitem;

                        StateHasChanged();
            return true;

        }
        /// <summary>
        /// Event triggers when dragged item is dropped (either reordered in listbox or dropped in other control supporting drop).
        /// </summary>
        protected async Task onDropped(DropEventArgs<MergeFieldData> args)
        {
            // Round-tripping through Newtonsoft.Json creates new MergeFieldData objects apart from
            // the list box's own items. The lookups compare items with ==, so what counts as a
            // match depends on MergeFieldData. Only the first dropped item is examined.
            ObservableCollection<MergeFieldData> dataSource1 = JsonConvert.DeserializeObject<ObservableCollection<MergeFieldData>>(JsonConvert.SerializeObject(toolBoxLeft.GetDataList()));
            ObservableCollection<MergeFieldData> draggedItems = JsonConvert.DeserializeObject<ObservableCollection<MergeFieldData>>(JsonConvert.SerializeObject(args.Items));
            var lastIndex = dataSource1.IndexOf(dataSource1.Where(X => X == draggedItems[0]).FirstOrDefault());
            var dataSource = DesignerLeft.Where(i => i == draggedItems[0]).FirstOrDefault();
        }
        /// <summary>
        /// Wired to the Toolbox list in BuildDialogContent, while onDropped serves both column
        /// lists. It does the same copying against toolBox and DesignerToolbox.
        /// </summary>
        protected async Task onDroppedTB(DropEventArgs<MergeFieldData> args)
        {
            ObservableCollection<MergeFieldData> dataSource1 = JsonConvert.DeserializeObject<ObservableCollection<MergeFieldData>>(JsonConvert.SerializeObject(toolBox.GetDataList()));
            ObservableCollection<MergeFieldData> draggedItems = JsonConvert.DeserializeObject<ObservableCollection<MergeFieldData>>(JsonConvert.SerializeObject(args.Items));
            var lastIndex = dataSource1.IndexOf(dataSource1.Where(X => X == draggedItems[0]).FirstOrDefault());
            var dataSource = DesignerToolbox.Where(i => i == draggedItems[0]).FirstOrDefault();
        }

        public string defVal = "";
        public string nameOfString = "";
        #endregion
        #region  Static DataSources
        public async Task<bool> setDropdownSources()
        {
            return true;
        }
        #endregion

        #region Checkchanged

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public bool Checked { get; set; } = true;


        /// <summary>
        /// Called with true after every change of the expander checkbox.
        /// </summary>
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// isVisEx is toggled rather than copied from args.Checked. For example, with isVisEx false
        /// and the box checked, isVisEx becomes true, then expanderChanged(true, PanelGUID) and
        /// fieldUpdatedCasc(true) run, then a re-render. A null Checked value skips expanderChanged
        /// but still calls fieldUpdatedCasc.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Nullable<bool>> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null) { expanderChanged((bool)args.Checked, PanelGUID); }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        #endregion
        #region ApiCalls
        /// <summary>
        /// These wrappers await the matching set loader, pass searchText through unchanged, and
        /// always return true.
        /// </summary>
        public async Task<bool> getToolbox(string searchText)
        {
            await setToolbox(searchText);
            return true;
        }
        public async Task<bool> getLeftColumn(string searchText)
        {
            await setLeftColumn(searchText);
            return true;
        }public async Task<bool> getrightColumn(string searchText)
        {
            await setRightColumn(searchText);
            return true;
        }
        #endregion
        /// <summary>
        /// The setup waits for the first render because local storage goes through JS interop,
        /// which is only available once the component has rendered. Later renders skip this block.
        /// The toolbox load ends with StateHasChanged, which renders the filled list.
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
                toolBarForSpare = new List<string>() { "Search" };
                string searchTextLocal = await localStorage.GetItemAsync<string>("searchFormText");
                searchText = searchTextLocal;
                    // A stored literal string "null" is treated the same as no stored value.
                    if (searchText == "null"){ searchText = null; }
                searchText = null;
                if (searchText == null)
                {
                    searchText = "";
                }
                // searchName is set from searchText only here. Afterwards searchEntity works on
                // searchText directly.
                searchName = searchText;
                await getToolbox(searchName);
            }
        }

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// The sequence numbers are fixed literals for each call site, so Blazor's diff can match
        /// frames between renders. The SfDialog is declared with Visible false and appears only
        /// when openDialog calls ShowAsync. The two reference captures fill AlertDialogs and
        /// DialogObj once rendering completes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(3);
            builder.AddAttribute(4, "ZIndex", zindex);
            builder.AddAttribute(5, "CssClass", margin);
            builder.AddAttribute(6, "Visible", false);
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "ShowCloseIcon", true);
            // The dialog's child content wires the Closed event to diaClosed. It supplies the
            // header and body through BuildDialogHeader and BuildDialogContent, and pins the
            // dialog to the top-right.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(0);
                dialogBuilder.AddAttribute(1, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClosed));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogTemplates>(2);
                dialogBuilder.AddAttribute(3, "Header", (RenderFragment)BuildDialogHeader);
                dialogBuilder.AddAttribute(4, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogPositionData>(5);
                dialogBuilder.AddAttribute(6, "X", "right");
                dialogBuilder.AddAttribute(7, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(10, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            // The stylesheet is emitted as raw markup after the dialog on every render, which
            // applies the list layout and item glyph rules.
            builder.AddMarkupContent(11, pageStyle);
        }

        /// <summary>
        /// For a form titled Inspection, the header reads "Form - Inspection".
        /// </summary>
        private void BuildDialogHeader(RenderTreeBuilder builder)
        {
            if (PageData != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "style", "text-align: left;");
                builder.AddContent(2, "Form - ");
                builder.AddContent(3, PageData.TitleText);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// The outer div with id targetFormsPage is always emitted. Everything inside it appears
        /// only while _isEditing is false.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetFormsPage");
            if (!_isEditing)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "row mt-3 ml-1");
                builder.OpenElement(4, "div");
                builder.OpenComponent<SfDropDownButton>(5);
                builder.AddAttribute(6, "Content", "Actions");
                builder.AddAttribute(7, "Items", ActionItems);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.OpenComponent<DropDownButtonEvents>(0);
                    buttonBuilder.AddAttribute(1, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
                    buttonBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "container-fluid mt-3");
                // Each call gets its own outer sequence number and opens a region, so the helper's
                // internal numbering can restart at zero without clashing.
                BuildListBox(builder, 11, "listbox1", "Toolbox", DesignerToolbox, true, "Text", "Id", onDroppedTB, value => toolBox = value);
                BuildListBox(builder, 12, "listbox2", "Left Column", DesignerLeft, false, "FieldContentForMobileOrdering", "FieldID", onDropped, value => toolBoxLeft = value);
                BuildListBox(builder, 13, "listbox3", "Right Column", DesignerRight, false, "FieldContentForMobileOrdering", "FieldID", onDropped, value => toolBoxRight = value);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// The region scopes this helper's sequence numbers to one call. isToolbox adds the filter
        /// settings, with filtering itself switched off. Every list allows drag and drop at a
        /// height of 700px. The capture delegate stores the rendered SfListBox in whichever field
        /// the caller chose.
        /// </summary>
        private void BuildListBox(RenderTreeBuilder builder, int sequence, string wrapperClass, string title, List<MergeFieldData> dataSource, bool isToolbox, string textField, string valueField, Func<DropEventArgs<MergeFieldData>, Task> dropped, Action<SfListBox<string[], MergeFieldData>> capture)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", wrapperClass);
            builder.OpenElement(2, "h4");
            builder.AddContent(3, title);
            builder.CloseElement();
            builder.OpenComponent<SfListBox<string[], MergeFieldData>>(4);
            builder.AddAttribute(5, "DataSource", dataSource);
            if (isToolbox)
            {
                builder.AddAttribute(6, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                builder.AddAttribute(7, "AllowFiltering", false);
                builder.AddAttribute(8, "FilterBarPlaceholder", "Search Toolbox");
            }
            builder.AddAttribute(9, "AllowDragAndDrop", true);
            builder.AddAttribute(10, "Height", "700px");
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(listBuilder =>
            {
                listBuilder.OpenComponent<ListBoxFieldSettings>(0);
                listBuilder.AddAttribute(1, "Text", textField);
                listBuilder.AddAttribute(2, "Value", valueField);
                listBuilder.CloseComponent();
                listBuilder.OpenComponent<ListBoxEvents<string[], MergeFieldData>>(3);
                listBuilder.AddAttribute(4, "Dropped", EventCallback.Factory.Create<DropEventArgs<MergeFieldData>>(this, dropped));
                listBuilder.CloseComponent();
                listBuilder.OpenComponent<ListBoxTemplates<MergeFieldData>>(5);
                listBuilder.AddAttribute(6, "ItemTemplate", (RenderFragment<MergeFieldData>)BuildListItem);
                listBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(12, value => capture((SfListBox<string[], MergeFieldData>)value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each item gets an empty span whose class is the item's Text, so a pageStyle rule named
        /// after that text can draw a glyph, followed by the Text itself. For example, Text
        /// "TextBox" renders &lt;span class="TextBox"&gt;&lt;/span&gt;&lt;span
        /// class="description"&gt;TextBox&lt;/span&gt;. Text containing spaces becomes several
        /// class names.
        /// </summary>
        private RenderFragment BuildListItem(MergeFieldData item) => itemBuilder =>
        {
            itemBuilder.OpenElement(0, "div");
            itemBuilder.AddAttribute(1, "class", "list-wrapper");
            itemBuilder.OpenElement(2, "span");
            itemBuilder.AddAttribute(3, "class", item.Text);
            itemBuilder.CloseElement();
            itemBuilder.OpenElement(4, "span");
            itemBuilder.AddAttribute(5, "class", "description");
            itemBuilder.AddContent(6, item.Text);
            itemBuilder.CloseElement();
            itemBuilder.CloseElement();
        };

        /// <summary>
        /// The listbox1 to listbox3 rules float the three lists side by side at 32% width each. The
        /// rules named after item texts pair with the class spans from BuildListItem.
        /// </summary>
        private const string pageStyle = @"<style>

            html,
            body,
            #container {
                height: 100%;
                overflow: hidden;
                width: 100%;
            }

    .listbox1 {
        width: 32%;
        float: left;
    }

    .listbox2 {
        width: 32%;
        float: left;
    }

    .listbox3 {
        width: 32%;
        float: left;
    }

            tempInvis {
                visibility: hidden;
            }

            .DialogClass {
                max-width: 450px;
            }

    .DDialogClassForm {
        margin-left: 1px;
        margin-right: 2px;
        /*top: 2px !important;*/
        /* width: calc(100% - 250px) !important;*/
        height: 100%;
        max-height:none !important;
    }





    .DDialogClassFormSub {
        margin-left: 10px;
        width: calc(100% - 40px) !important;
        margin-right: 10px;
        margin-top: 10px;
        top: 10px !important;
        /* width: calc(100% - 250px) !important;*/
        height: 100%;
        max-height:none !important;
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

    .TextBox::before {
        content: '\f031';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Checkbox::before {
        content: '\f14a';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Date & Time::before {
        content: '\f783';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Time::before {
        content: '\f017';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Date::before {
        content: '\f784';
        font-family: 'Font Awesome 5 Pro';
        font-weight: 900;
    }

    .Image_Capture::before {
        content: '\f030';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Drawing::before {
        content: '\f14b';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Signature::before {
        content: '\f5b7';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Selection::before {
        content: '\f150';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }





    .Numeric::before {
        content: '\f887';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

    .Duration::before {
        content: '\f2f2';
        font-family: 'Font Awesome 6 Pro';
        font-weight: 900;
    }

   /* .TextBox:before {
        font-family: FontAwesome;
        top: 0;
        left: -5px;
        padding-right: 10px;
        content: ""\f34e"";
    }
*/
    

   /* .typescript {
        background-image: url('./images/typescript.svg')
    }

    .angular {
        background-image: url('./images/angular.svg');
    }

    .vue {
        background-image: url('./images/vue.svg');
    }

    .react {
        background-image: url('./images/react.svg');
    }*/




             .multiline{
        margin-top: 10px;
        width: 400px;

    }
</style>";

        /// <summary>
        /// When a component implements both IAsyncDisposable and IDisposable, Blazor calls
        /// DisposeAsync, so this method is the clean-up path the framework uses. It clears GridData
        /// if it exists, clears the action list, and disposes the object reference created on first
        /// render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null) { GridData.Clear(); }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Performs the same clean-up as DisposeAsync for callers that dispose through IDisposable.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null) { GridData.Clear(); }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Passed to the dialog's ZIndex attribute on every render.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 998;
        /// <summary>
        /// Written by searchChanged, saved and searched by searchEntity, and set in the
        /// first-render branch.
        /// </summary>
        private string searchText = "";
        public string searchName { get; set; }
        public string Output { get; set; }
    }
}
