/*
 * Renders and saves a supplier record's spare custom fields: text, date, date-time, time, numeric,
 * dropdown and checkbox values, all bound to PageData. A parent loads a record through
 * setDataForPage, which calls setDataSources; that loads the four supplier dropdown lists through
 * setDropdownSources and setDropDowns, then fetches the record with a GET. A skeleton placeholder
 * shows until about 1.5 seconds after the first render, and then the EditForm is built in code by
 * RenderSpareFieldsForm and its per-cell helpers. A valid submit PUTs PageData back and shows an
 * error toast when the save fails. When the cascaded editing flag is set, inputs are swapped for
 * rename controls for admins, and a tab-visibility checkbox reports to the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages
{
    /// <summary>
    /// Routable at this path, but most of its inputs arrive as parameters or cascading values from
    /// a hosting page. Both Dispose and DisposeAsync run the same cleanup.
    /// </summary>
    [Route("/Purchasing/SupplierPages/SuppliersSpareFieldsPage")]
    public class SuppliersSpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and released by Dispose, DisposeAsync
        /// or DisposeOld. It stays null before the first render, which is why every release checks
        /// it first.
        /// </summary>
        private DotNetObjectReference<SuppliersSpareFieldsPage> ObjectReference;

        private AlertDialog? AlertDialogs;
        private SfDialog? DialogObj;
        /// <summary>
        /// Both the record being edited and the EditForm model. setDataSources and clearDataSource
        /// replace the whole instance instead of changing its fields, so the form rebuilds against
        /// the new object.
        /// </summary>
        public Customers PageData { get; set; } = new();
        public Customers pageDataEntity;
        private EditForm? mainForm { get; set; }
        public ValidationMessage<Customers> valMessage = default!;
        /// <summary>
        /// Filled once by loadActionList during the first render and cleared on disposal.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        [Inject]
        private HttpService httpService { get; set; } = null!;
        [Inject]
        private HttpClient _httpClient { get; set; } = null!;
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; } = null!;
        [CascadingParameter(Name = "regionalVocab")]
        private List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; } = null!;
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; } = null!;
        /// <summary>
        /// Cascaded by the host. The component only receives it and does not read it.
        /// </summary>
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; } = null!;
		/// <summary>
		/// Cascaded editing flag. OnParametersSetAsync copies it into the private _isEditing
		/// property, and all render decisions read that copy.
		/// </summary>
		[CascadingParameter(Name = "_isEditing")]
		private bool isEditing { get; set; }
		[Parameter]
        public Action<bool, string> expanderChanged { get; set; } = null!;
        public bool Checked { get; set; } = true;
        [Parameter]
        public Action<bool> tabRefresh { get; set; } = null!;
		
		/// <summary>
		/// Local copy of the cascaded isEditing value. When it is true, the cells show rename
		/// controls instead of inputs, the tab-visibility checkbox appears and the Save button is
		/// hidden.
		/// </summary>
		private bool _isEditing
		{
			get; set;
		}
		[Inject]
		public PermissionsMethodsClient permMethods { get; set; } = default!;
		[Inject]
		public NavigationManager NavigationManager { get; set; } = null!;

		[Parameter]
		public string PanelGUID { get; set; } = null!;
		[Inject]
		public IJSRuntime JsRuntime { get; set; } = null!;

		[Parameter]
        public Action<bool> contactCreated { get; set; } = null!;
        /// <summary>
        /// Starts as the cascaded set of dropdown values, but setDropDowns overwrites it with the
        /// full list it fetches. Disposal sets it to null.
        /// </summary>
        [CascadingParameter(Name = "spareDropDowns")]
        private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; } = null!;
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; } = null!;
        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }
        /// <summary>
        /// Parent callback. fieldUpdated and exvisCheckChanged always call it with true.
        /// </summary>
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; } = null!;
        /// <summary>
        /// Passed to each RenameFieldGen as its updatedField callback. It ignores arg and always
        /// forwards true to the parent.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }
        /// <summary>
        /// Only forces a re-render. The change arguments are not read.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }
		/// <summary>
		/// Builds the attribute set that is spread onto the form's fieldset. Without the
		/// EditSuppliers permission it adds disabled=true, and a disabled fieldset disables every
		/// control nested inside it in HTML. With the permission it returns an empty dictionary, so
		/// no attribute is written.
		/// </summary>
		private Dictionary<string, object> DisableFormFunction()
		{
			Dictionary<string, object> attributes = new Dictionary<string, object>();
			if (!permMethods.Permission.EditSuppliers)
			{
				attributes.Add("disabled", true);
			}
			return attributes;
		}
		/// <summary>
		/// Passed to every field as blurredPassMS. It builds a FieldIdentifier for the named
		/// property on the current PageData and notifies the EditContext, so FluentValidator
		/// re-validates that field and the messages refresh. A null field name does nothing.
		/// </summary>
		public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {

                var fieldIdentifer = new FieldIdentifier(PageData, fieldN);
                if ((fieldIdentifer.FieldName != null) && (fieldIdentifer.Model != null))
                {
                    args.NotifyFieldChanged(fieldIdentifer);
                    args.NotifyValidationStateChanged();
                }
            };
        }
        public async void setFocusedJobTitles(bool args)
        {

        }
        public async void setFocusedRegions(bool args)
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
        /// EditForm calls this only after validation passes. The token is set before the request so
        /// the PUT carries it. The same Preserve options are used to write the body and read the
        /// reply, so the reference metadata is written and read consistently.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await this.httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cancellationToken);
            // Because of the short-circuit, the body is read only on a success status. A 500
            // response gives false without touching the body, and a 200 whose body is false also
            // counts as a failure.
            var result = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(optionsy);
	        if (!result)
	        {
		        // ToastObjE is captured in BuildRenderTree. This toast shows ToastContentE with
		        // the orange-red ToastTopE style.
		        await ToastObjE.ShowAsync();
	        }
            Console.WriteLine("OnValidSubmit");
        }
        /// <summary>
        /// dialogClosed callback of the AlertDialog. It only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            this.StateHasChanged();
        }
        /// <summary>
        /// EditForm calls this when validation fails. The ValidationSummary under the Save button
        /// shows the messages.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        bool avoidSaveOnEnter = false;
        /// <summary>
        /// Attached as the form's onkeypress handler. Enter sets avoidSaveOnEnter to true, and
        /// other keys leave the flag as it is.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        public bool isLookingUp = false;
        [CascadingParameter] private Task<AuthenticationState>? authenticationStateTask { get; set; }
        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// Runs once from the first render, so this path adds the single menu entry only one time
        /// per component instance.
        /// </summary>
        private async Task loadActionList()
        {

            ActionItems.Add(new DropDownMenuItem() { Text = "Copy Company Address" });
        }
        public ScreenSizeJSInterop JSscreen { get; set; } = null!;
        /// <summary>
        /// On Android and iOS the link always opens in the same window through the JS helper,
        /// whatever openInNewTab says. Elsewhere a new tab goes through the JS helper with
        /// "_blank", and same-tab navigation uses NavigationManager so the app navigates
        /// internally.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
	        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
	        {
		        JSscreen = new(JsRuntime);
		        await JSscreen.openLink(url, "_self");
	        }
	        else
	        {
		        if (openInNewTab)
		        {
			        JSscreen = new(JsRuntime);
			        await JSscreen.openLink(url, "_blank");
		        }
		        else
		        {
			        NavigationManager!.NavigateTo(url);
		        }
	        }
        }
        /// <summary>
        /// When the parent sets this to true, the first render loads the record for selContact and
        /// resets the flag.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public int selContact { get; set; }

        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {
        }
		public bool CanRenderDetails = false;
		bool selDD = false;
		/// <summary>
		/// Skips the requests when the selected ID matches the loaded record. For example, with
		/// PageData.CustomerID at 42, a call with 42 does nothing and a call with 17 reloads both
		/// the dropdowns and the record. It returns true in either case.
		/// </summary>
		public async Task<bool> setDataForPage(int selectedContacts)
        {
            // after row has been selected
            if (PageData.CustomerID != selectedContacts)
            {
                await setDataSources(selectedContacts);
            }

            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
            // Keeps the private copy in step with the cascaded value each time parameters are set.
            _isEditing = this.isEditing; 
        }
        /// <summary>
        /// Loads the dropdown lists before the record, so the options exist by the time the new
        /// PageData renders. setDropDowns does not read its argument, so passing the old PageData
        /// through setDropdownSources does no harm.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await setDropdownSources();
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions optionsx = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The supplier ID goes in as the query value c. GetFromJsonAsync throws on a
            // non-success status, so PageData is replaced only when a body is returned.
            var result = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedContactsid.ToString(), optionsx, cancellationToken);
            PageData = result;
            // Needed because the method is called from outside the component's own event flow, for
            // example by the parent.
            StateHasChanged();
            return true;
        }
        public async Task<bool> setDropdownSources()
        {
            await setDropDowns(PageData);
            return true;
        }
        /// <summary>
        /// Replaces the record with a new empty instance but does not re-render. The next render
        /// shows blank fields.
        /// </summary>
        public void clearDataSource() 
        {
            Customers temp = new Customers();
            PageData = temp;
        }
        /// <summary>
        /// Flips the local isVisEx instead of reading the event value. The parent is told only when
        /// the new state is not null, so an indeterminate state skips expanderChanged.
        /// fieldUpdatedCasc is still called and the component still re-renders.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            this.isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }
            fieldUpdatedCasc(true);
            this.StateHasChanged();
        }

        public async void setFocused(bool args)
        {

        }
        /// <summary>
        /// Captured from the checkbox rendered in edit mode. It stays null while the component is
        /// not editing.
        /// </summary>
        private SfCheckBox<bool?>? expanderCheckbox;
        private SfToast? ToastObjE = null!;
        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Content of the error toast shown when a save fails.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";

		/// <summary>
		/// The first render does all one-time setup. It creates the JS object reference and seeds
		/// isVisEx from isVisExp. When the parent requested it, it loads data for selContact and
		/// then adds the action menu entry. It waits 1500 ms before clearing notloaded, so the
		/// skeleton shows for at least that long plus any load time, and then it re-renders to show
		/// the form.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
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
                    await setDataForPage(selContact);
                }

                await loadActionList();

                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
                }

        }

        /// <summary>
        /// Wired only as the editCalled callback of SpareDropDown1, which opens the item editor for
        /// the SupplierSpare1 list with its current items. The string argument is not read. Closing
        /// the dialog runs diagClosed.
        /// </summary>
        public void editSpare1Item(string args)
        {
            this.SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare1, SpareDropdownListItems1);
            
        }
        public void editSpare2Item(string args)
        {
            this.SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare2, SpareDropdownListItems2);

        }
        public void editSpare3Item(string args)
        {
            this.SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare3, SpareDropdownListItems3);

        }
        public void editSpare4Item(string args)
        {
            this.SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare4, SpareDropdownListItems4);
        }

        /// <summary>
        /// dialogClosed callback of SpareDDDialog. It refetches all spare values after an edit and
        /// refills each of the four int-ID lists. Each list is refilled in place, so the collection
        /// bound as DataSource stays the same instance, and then it is pushed to its dropdown with
        /// triggerBinding2. The spareDD references are captured when the dropdowns render, and
        /// those dropdowns are also the only place this dialog's edit callbacks are wired.
        /// </summary>
        public async void diagClosed(bool args)
        {
            await setDropDowns(PageData);
            TSpareDropdownListItems1.Clear();
            foreach (var item in SpareDropdownListItems1)
            {
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            spareDD1.triggerBinding2(TSpareDropdownListItems1);
            TSpareDropdownListItems2.Clear();
            foreach (var item in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            spareDD2.triggerBinding2(TSpareDropdownListItems2);
            TSpareDropdownListItems3.Clear();
            foreach (var item in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            spareDD3.triggerBinding2(TSpareDropdownListItems3);
            TSpareDropdownListItems4.Clear();
            foreach (var item in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            spareDD4.triggerBinding2(TSpareDropdownListItems4);

        }
        /// <summary>
        /// Controls whether the skeleton or the form renders. OnAfterRenderAsync clears it after
        /// the first-render delay.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Copies of the fetched values with the ID converted through Convert.ToInt32, used as the
        /// dropdown data sources. They are created once and only cleared and refilled, never
        /// reassigned.
        /// </summary>
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new();
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Captured from the render tree on every render. editSpareNItem opens this dialog.
        /// </summary>
        SpareDDDialog<SpareDropdownValues>? SpareDDDialogs;
        /// <summary>
        /// Set through the setReference callback in RenderSpareDropDown. They stay null until the
        /// form renders outside edit mode.
        /// </summary>
        private DropDownListField<SpareDropdownValuesT>? spareDD1;
        private DropDownListField<SpareDropdownValuesT>? spareDD2;
        private DropDownListField<SpareDropdownValuesT>? spareDD3;
        private DropDownListField<SpareDropdownValuesT>? spareDD4;
        /// <summary>
        /// Unconverted values for each supplier list, passed to the item dialog. They stay null
        /// until setDropDowns gets a non-null response.
        /// </summary>
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }
        /// <summary>
        /// Fetches every spare dropdown value in one request, then splits the values by ParentID
        /// into the four supplier lists. For example, a value whose ParentID equals
        /// (int)SupplierSpare2 goes into list 2, and values with any other ParentID are dropped. On
        /// a null response every list keeps its previous contents. The argument d is not read.
        /// </summary>
        public async Task setDropDowns(mibetix.shared.ModelsCore.Customers d)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions optionsx = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            this._spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", optionsx, cancellationToken);
            if (_spareDropDownValues != null)
            {
                // ToList takes a snapshot before the ObservableCollection is built. The matching T
                // list is then cleared and rebuilt so the bound instance keeps the same identity.
                SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare1).ToList());
                TSpareDropdownListItems1.Clear();
                foreach (var item in SpareDropdownListItems1)
                {
                    TSpareDropdownListItems1.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
                SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare2).ToList());
                TSpareDropdownListItems2.Clear();
                foreach (var item in SpareDropdownListItems2)
                {
                    TSpareDropdownListItems2.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
                SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare3).ToList());
                TSpareDropdownListItems3.Clear();
                foreach (var item in SpareDropdownListItems3)
                {
                    TSpareDropdownListItems3.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
                SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SupplierSpare4).ToList());
                TSpareDropdownListItems4.Clear();
                foreach (var item in SpareDropdownListItems4)
                {
                    TSpareDropdownListItems4.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = System.Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
            }
        }

        /// <summary>
        /// Releases only the JS object reference. The lists stay as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Hand-written render tree. Sequence numbers are fixed per source position so the diff can
        /// match frames between renders, and each conditional branch uses its own numbers. The
        /// toast and both dialogs render unconditionally, so their references are captured on every
        /// render, including the first.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            // The error toast closes after 1500 ms. It has a close button and a progress bar,
            // fades in and out, and sits on the right.
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", new RenderFragment(toastContent =>
            {
                toastContent.OpenComponent<ToastAnimationSettings>(0);
                toastContent.AddComponentParameter(1, "ChildContent", new RenderFragment(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(0);
                    animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(2);
                    animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toastContent.CloseComponent();
                toastContent.OpenComponent<ToastPosition>(2);
                toastContent.AddComponentParameter(3, "X", "Right");
                toastContent.CloseComponent();
            }));
            // Captures the toast instance used by HandleValidSubmit.
            builder.AddComponentReferenceCapture(9, toast => ToastObjE = (SfToast)toast);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            // The AlertDialog reference is captured in AlertDialogs, and its close only triggers a
            // re-render.
            builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, dialog => AlertDialogs = (AlertDialog)dialog);
            builder.CloseComponent();

            builder.OpenComponent<SpareDDDialog<SpareDropdownValues>>(13);
            // Closing the spare item dialog reloads the dropdown lists through diagClosed.
            builder.AddComponentParameter(14, "dialogClosed", new Action<bool>(diagClosed));
            builder.AddComponentReferenceCapture(15, dialog => SpareDDDialogs = (SpareDDDialog<SpareDropdownValues>)dialog);
            builder.CloseComponent();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "id", "targetSpareFieldsPage");
            // The tab-visibility checkbox appears only in edit mode. It shows isVisEx and reports
            // changes through exvisCheckChanged.
            if (_isEditing)
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "row mt-3 ml-2");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(22);
                builder.AddComponentParameter(23, "Label", "Tab Visibility");
                builder.AddComponentParameter(24, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddComponentParameter(25, "Checked", isVisEx);
                builder.AddComponentParameter(26, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(27, checkBox => expanderCheckbox = (SfCheckBox<bool?>)checkBox);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            // While notloaded is true, a Skeleton placeholder renders in place of the form, so no
            // field or dropdown references exist yet.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(28);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EditForm>(29);
                builder.AddComponentParameter(30, "Model", PageData);
                builder.AddComponentParameter(31, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddComponentParameter(32, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                builder.AddComponentParameter(33, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                // The EditContext argument is ignored. The form body comes from
                // RenderSpareFieldsForm, which works from PageData directly.
                builder.AddComponentParameter(34, "ChildContent", new RenderFragment<EditContext>(context => RenderSpareFieldsForm));
                builder.AddComponentReferenceCapture(35, form => mainForm = (EditForm)form);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(36, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            // Page-wide CSS. ToastTopE gives the error toast its orange-red background.
            builder.AddMarkupContent(37, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Lays the fields out two per row inside a fieldset that the permission check may disable.
        /// FluentValidator attaches validation to the enclosing EditContext. Numbering restarts at
        /// 0 because this is a separate render fragment. The order of rows is text, date,
        /// date-time, time, numeric, dropdown and then checkbox fields.
        /// </summary>
        private void RenderSpareFieldsForm(RenderTreeBuilder form)
        {
            form.OpenElement(0, "fieldset");
            form.AddMultipleAttributes(1, DisableFormFunction());
            form.OpenComponent<FluentValidator>(2);
            form.CloseComponent();
            form.OpenElement(3, "div");
            form.AddAttribute(4, "class", "container-fluid");

            form.OpenElement(5, "div");
            form.AddAttribute(6, "class", "row mt-3");
            // Each value field gets its component type, its value-parameter name, the current
            // PageData value and a setter lambda, so edits are written straight back to PageData.
            RenderSpareCell(form, 7, "Spare1", "Spare1", field => RenderSpareField<TextboxField, string>(field, "Spare1", "Spare1", "CustomTextValue", PageData.Spare1, value => PageData.Spare1 = value));
            RenderSpareCell(form, 8, "Spare2", "Spare2", field => RenderSpareField<TextboxField, string>(field, "Spare2", "Spare2", "CustomTextValue", PageData.Spare2, value => PageData.Spare2 = value));
            form.CloseElement();

            form.OpenElement(9, "div");
            form.AddAttribute(10, "class", "row mt-3");
            RenderSpareCell(form, 11, "Spare3", "Spare3", field => RenderSpareField<TextboxField, string>(field, "Spare3", "Spare3", "CustomTextValue", PageData.Spare3, value => PageData.Spare3 = value));
            RenderSpareCell(form, 12, "Spare4", "Spare4", field => RenderSpareField<TextboxField, string>(field, "Spare4", "Spare4", "CustomTextValue", PageData.Spare4, value => PageData.Spare4 = value));
            form.CloseElement();

            form.OpenElement(13, "div");
            form.AddAttribute(14, "class", "row mt-3");
            RenderSpareCell(form, 15, "Spare5", "Spare5", field => RenderSpareField<TextboxField, string>(field, "Spare5", "Spare5", "CustomTextValue", PageData.Spare5, value => PageData.Spare5 = value));
            RenderSpareCell(form, 16, "Spare6", "Spare6", field => RenderSpareField<TextboxField, string>(field, "Spare6", "Spare6", "CustomTextValue", PageData.Spare6, value => PageData.Spare6 = value));
            form.CloseElement();

            form.OpenElement(17, "div");
            form.AddAttribute(18, "class", "row mt-3");
            RenderSpareCell(form, 19, "SpareDate1", "SpareDate1", field => RenderSpareField<DatePickerField, DateTime?>(field, "SpareDate1", "SpareDate1", "CustomDateValue", PageData.SpareDate1, value => PageData.SpareDate1 = value));
            RenderSpareCell(form, 20, "SpareDate2", "SpareDate2", field => RenderSpareField<DatePickerField, DateTime?>(field, "SpareDate2", "SpareDate2", "CustomDateValue", PageData.SpareDate2, value => PageData.SpareDate2 = value));
            form.CloseElement();

            form.OpenElement(21, "div");
            form.AddAttribute(22, "class", "row mt-3");
            RenderSpareCell(form, 23, "SpareDatetime1", "SpareDatetime1", field => RenderSpareField<DateTimePickerField, DateTime?>(field, "SpareDatetime1", "SpareDateTime1", "CustomDateTimeValue", PageData.SpareDatetime1, value => PageData.SpareDatetime1 = value));
            RenderSpareCell(form, 24, "SpareDatetime2", "SpareDatetime2", field => RenderSpareField<DateTimePickerField, DateTime?>(field, "SpareDatetime2", "SpareDateTime2", "CustomDateTimeValue", PageData.SpareDatetime2, value => PageData.SpareDatetime2 = value));
            form.CloseElement();

            form.OpenElement(25, "div");
            form.AddAttribute(26, "class", "row mt-3");
            RenderSpareCell(form, 27, "SpareTime1", "SpareTime1", field => RenderSpareField<TimePickerField, DateTime?>(field, "SpareTime1", "SpareTime1", "CustomTimeValue", PageData.SpareTime1, value => PageData.SpareTime1 = value));
            RenderSpareCell(form, 28, "SpareTime2", "SpareTime2", field => RenderSpareField<TimePickerField, DateTime?>(field, "SpareTime2", "SpareTime2", "CustomTimeValue", PageData.SpareTime2, value => PageData.SpareTime2 = value));
            form.CloseElement();

            form.OpenElement(29, "div");
            form.AddAttribute(30, "class", "row mt-3");
            RenderSpareCell(form, 31, "SpareNum1", "SpareNum1", field => RenderSpareField<NumericField, long?>(field, "SpareNum1", "SpareNum1", "CustomNumericValue", PageData.SpareNum1, value => PageData.SpareNum1 = value));
            RenderSpareCell(form, 32, "SpareNum2", "SpareNum2", field => RenderSpareField<NumericField, long?>(field, "SpareNum2", "SpareNum2", "CustomNumericValue", PageData.SpareNum2, value => PageData.SpareNum2 = value));
            form.CloseElement();

            form.OpenElement(33, "div");
            form.AddAttribute(34, "class", "row mt-3");
            RenderSpareCell(form, 35, "SpareNum3", "SpareNum3", field => RenderSpareField<NumericField, long?>(field, "SpareNum3", "SpareNum3", "CustomNumericValue", PageData.SpareNum3, value => PageData.SpareNum3 = value));
            RenderSpareCell(form, 36, "SpareNum4", "SpareNum4", field => RenderSpareField<NumericField, long?>(field, "SpareNum4", "SpareNum4", "CustomNumericValue", PageData.SpareNum4, value => PageData.SpareNum4 = value));
            form.CloseElement();

            form.OpenElement(37, "div");
            form.AddAttribute(38, "class", "row mt-3");
            // Each dropdown cell also passes its list, its edit-dialog opener and a lambda that
            // stores the component reference in the matching spareDD field for diagClosed.
            RenderSpareCell(form, 39, "SpareDropDown1", "SpareDropDown1", field => RenderSpareDropDown(field, "SpareDropDown1", TSpareDropdownListItems1, editSpare1Item, PageData.SpareDropDown1, value => PageData.SpareDropDown1 = value, reference => spareDD1 = reference));
            RenderSpareCell(form, 40, "SpareDropDown2", "SpareDropDown2", field => RenderSpareDropDown(field, "SpareDropDown2", TSpareDropdownListItems2, editSpare2Item, PageData.SpareDropDown2, value => PageData.SpareDropDown2 = value, reference => spareDD2 = reference));
            form.CloseElement();

            form.OpenElement(41, "div");
            form.AddAttribute(42, "class", "row mt-3");
            RenderSpareCell(form, 43, "SpareDropDown3", "SpareDropDown3", field => RenderSpareDropDown(field, "SpareDropDown3", TSpareDropdownListItems3, editSpare3Item, PageData.SpareDropDown3, value => PageData.SpareDropDown3 = value, reference => spareDD3 = reference));
            RenderSpareCell(form, 44, "SpareDropDown4", "SpareDropDown4", field => RenderSpareDropDown(field, "SpareDropDown4", TSpareDropdownListItems4, editSpare4Item, PageData.SpareDropDown4, value => PageData.SpareDropDown4 = value, reference => spareDD4 = reference));
            form.CloseElement();

            form.OpenElement(45, "div");
            form.AddAttribute(46, "class", "row mt-3");
            RenderSpareCell(form, 47, "SpareBool1", "SpareBool1", field => RenderSpareField<CheckBoxField, bool?>(field, "SpareBool1", "SpareBool1", "CustomCheckBoxValue", PageData.SpareBool1, value => PageData.SpareBool1 = value));
            RenderSpareCell(form, 48, "SpareBool2", "SpareBool1", field => RenderSpareField<CheckBoxField, bool?>(field, "SpareBool2", "SpareBool2", "CustomCheckBoxValue", PageData.SpareBool2, value => PageData.SpareBool2 = value));
            form.CloseElement();

            form.OpenElement(49, "div");
            form.AddAttribute(50, "class", "row mt-3");
            RenderSpareCell(form, 51, "SpareBool3", "SpareBool3", field => RenderSpareField<CheckBoxField, bool?>(field, "SpareBool3", "SpareBool3", "CustomCheckBoxValue", PageData.SpareBool3, value => PageData.SpareBool3 = value));
            RenderSpareCell(form, 52, "SpareBool4", "SpareBool4", field => RenderSpareField<CheckBoxField, bool?>(field, "SpareBool4", "SpareBool4", "CustomCheckBoxValue", PageData.SpareBool4, value => PageData.SpareBool4 = value));
            form.CloseElement();

            form.CloseElement();
            // The Save button and ValidationSummary are shown only outside edit mode. The submit
            // button makes EditForm validate and then call HandleValidSubmit or
            // HandleInValidSubmit. Android and iOS get a different container class.
            if (!_isEditing)
            {
                form.OpenElement(53, "div");
                form.AddAttribute(54, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                form.AddMarkupContent(55, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                form.OpenComponent<ValidationSummary>(56);
                form.CloseComponent();
                form.CloseElement();
            }
            form.CloseElement();
        }

        /// <summary>
        /// OpenRegion gives each cell its own sequence-number space, so the helpers can number from
        /// 0 without clashing. Outside edit mode the cell renders its field. In edit mode an admin
        /// gets a rename control, and anyone else gets an empty cell.
        /// </summary>
        private void RenderSpareCell(RenderTreeBuilder builder, int sequence, string fieldName, string renameDefaultValue, RenderFragment field)
        {
            builder.OpenRegion(sequence);
            if (!_isEditing)
            {
                field(builder);
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, renameDefaultValue, fieldName);
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a two-way binding by name: valueName is the value parameter, and valueName plus
        /// "Changed" is its callback. For example, Spare1 gets CustomTextValue set to
        /// PageData.Spare1 and CustomTextValueChanged set to a callback that assigns
        /// PageData.Spare1. entityTypeOverride marks the field as belonging to Suppliers.
        /// </summary>
        private void RenderSpareField<TField, TValue>(RenderTreeBuilder builder, string fieldName, string defaultName, string valueName, TValue value, Action<TValue> setValue) where TField : IComponent
        {
            builder.OpenComponent<TField>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "entityTypeOverride", "Suppliers");
            builder.AddComponentParameter(3, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(4, "Disabled", permMethods.Permission.EditSuppliers);
            builder.AddComponentParameter(5, "renameFields", renameFields);
            builder.AddComponentParameter(6, "nameOfString", fieldName);
            builder.AddComponentParameter(7, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(8, "defaultNameOfString", defaultName);
            builder.AddComponentParameter(9, valueName, value);
            // Because the EventCallback is created with this as the receiver, the component
            // re-renders after each value is written back.
            builder.AddComponentParameter(10, valueName + "Changed", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.CloseComponent();
        }

        /// <summary>
        /// The selected value is a nullable int ID matched against SpareDropdownValueID, and the
        /// Value property is shown as the text. showClear lets the user reset the choice to null.
        /// The captured component is handed to setReference so diagClosed can rebind it later.
        /// </summary>
        private void RenderSpareDropDown(RenderTreeBuilder builder, string fieldName, ObservableCollection<SpareDropdownValuesT> dataSource, Action<string> editCalled, int? value, Action<int?> setValue, Action<DropDownListField<SpareDropdownValuesT>> setReference)
        {
            builder.OpenComponent<DropDownListField<SpareDropdownValuesT>>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "showClear", true);
            builder.AddComponentParameter(3, "entityTypeOverride", "Suppliers");
            builder.AddComponentParameter(4, "Disabled", permMethods.Permission.EditSuppliers);
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "nameOfString", fieldName);
            builder.AddComponentParameter(8, "DataSource", dataSource);
            builder.AddComponentParameter(9, "itemText", "Value");
            builder.AddComponentParameter(10, "itemValue", "SpareDropdownValueID");
            builder.AddComponentParameter(11, "focussedPassMS", new Action<bool>(setFocused));
            builder.AddComponentParameter(12, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(13, "editCalled", editCalled);
            builder.AddComponentParameter(14, "defaultNameOfString", fieldName);
            builder.AddComponentParameter(15, "CustomDropDownValue", value);
            builder.AddComponentParameter(16, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentReferenceCapture(17, reference => setReference((DropDownListField<SpareDropdownValuesT>)reference));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each rename control sits in its own col-md column and is told about the entity type,
        /// vocabulary and current renames. It reports changes through fieldUpdated.
        /// </summary>
        private void RenderRenameField(RenderTreeBuilder builder, string defaultValue, string fieldName)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(2);
            builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(4, "entityType", PageData.GetType());
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "defaultValue", defaultValue);
            builder.AddComponentParameter(8, "nameOfString", fieldName);
            builder.AddComponentParameter(9, "overrideName", "Suppliers");
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Clears the lists, drops the dropdown values and releases the JS reference if one was
        /// created. It does the same work as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();

            _spareDropDownValues = null!;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous counterpart of DisposeAsync with the same cleanup steps.
        /// </summary>
        public async void Dispose()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();

            _spareDropDownValues = null!;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
