/*
 * Edits one customer's labour cost rates, charge rates and descriptions in a modal Syncfusion
 * dialog and saves them with a PUT to /UpdateCustomerChargeRates. After the first render it
 * fetches which time categories are visible from /GetTimeChargeVis, turns each visible one into a
 * dropdown entry, and only then swaps the skeleton placeholder for the form. A parent calls
 * openDialog with a Customers object, which becomes PageData. The dropdown's selected Ref string
 * chooses which three CustomerChargeRate properties the form renders and writes back. A successful
 * save reports through chargeDetailsCreated and hides the dialog; any close reports through
 * dialogClosed.
 */
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{
    /// <summary>
    /// Routable at this path, but the component is also driven by a parent through its Action
    /// parameters and openDialog; the dialog stays hidden until openDialog runs.
    /// </summary>
    [Route("/CRM/SitePages/SitesChargeRatesDetailsPage")]
    public class SitesChargeRatesDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setToken is awaited on this service before each _httpClient request, both in
        /// OnAfterRenderAsync and in HandleValidSubmit.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Created on first render and disposed by Dispose, DisposeAsync and DisposeOld; the
        /// null-conditional calls there cover a component disposed before it ever rendered.
        /// </summary>
        private DotNetObjectReference<SitesChargeRatesDetailsPage> ObjectReference;

        private AlertDialog AlertDialogs;

        /// <summary>
        /// Holds the Ref string of the selected dropdown item, not its ID or Text, because the
        /// dropdown maps Value to Ref; BuildFormContent switches on it, and while it is null or
        /// unmatched no rate rows render.
        /// </summary>
        public string sfTypeVal { get; set; }
        private SfDropDownList<string, MiniTimesheetRef> tsTypePicker;

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        #region Export and Expander
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }
        #endregion


        /// <summary>
        /// Local copy of the cascading isEditing, refreshed in OnParametersSetAsync; when true the
        /// form hides the rate inputs, the validation summary and the Save button.
        /// </summary>
        bool _isEditing
        {
            get;
            set;
        }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        [Parameter]
        public String PanelGUID { get; set; }

        /// <summary>
        /// Invoked with true after the server confirms a save; it is called without a null check,
        /// so a parent that lets the user save must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> chargeDetailsCreated { get; set; }

        /// <summary>
        /// Receives the new checkbox state together with PanelGUID, so the parent can tell which
        /// panel's expander changed.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        string ToastContent { get; set; } = "Succesfully Saved";
        bool _isEnterprise = false;
        bool _isHierarchy = false;
        /// <summary>
        /// Body text of the error toast that HandleValidSubmit shows when a save fails.
        /// </summary>
        string ToastContentE { get; set; } = "Error Saving";

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        private SfToast ToastObjE;
        private SfDialog DialogObj;

        /// <summary>
        /// Starts as an empty Customers so the EditForm has a model before openDialog runs;
        /// setDataSources then assigns the caller's object, and the input callbacks write into
        /// PageData.CustomerChargeRate.
        /// </summary>
        public Customers PageData { get; set; }= new Customers();
        private EditForm mainForm;

        public Customers pageDataEntity;

        private SfSpinner SpinnerObj;

        private NominalsDDDialog<NominalCodes> nominalCodesDialog;

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        SfCheckBox<Nullable<bool>> expanderCheckbox;
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; }
         
        public ValidationMessage<mibetix.shared.ModelsCore.Customers> valMessage;

        public bool isVisEx { get; set; }

        /// <summary>
        /// Builds the extra attributes for the form's fieldset: an empty dictionary when the user
        /// has EditSites permission, otherwise disabled=true, which in HTML disables every form
        /// control inside the fieldset. It is called on every render, so a permission change shows
        /// on the next render.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();

            if (!permMethods.Permission.EditSites)
            {
                attributes.Add("disabled", true);
            }

            return attributes;
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }

        private string textVal { get; set; }

     
        /// <summary>
        /// Passed to each input as blurredPassMS; it marks the named PageData property as changed
        /// on the given EditContext and raises the validation-state-changed event, so the validator
        /// and messages refresh when a field loses focus. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var editContext = args;
                var ffidC = new FieldIdentifier(PageData, fieldN);
                editContext.NotifyFieldChanged(ffidC);
                editContext.NotifyValidationStateChanged();
            }
        }

        /// <summary>
        /// Bound to the dialog's Closed event, so it runs on every close path, including after a
        /// successful save hides the dialog; the parent must supply dialogClosed.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }


        bool avoidSaveOnEnter = false;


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
        /// Re-renders once the alert dialog reports that it has closed.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }


        /// <summary>
        /// Entry point for a parent: loads the customer into PageData first and only then shows the
        /// dialog, so it never opens on the previous customer's data. DialogObj is captured during
        /// rendering, so the component must have rendered before this is called.
        /// </summary>
        public async void openDialog(Customers ro)
        {
            await setDataForPage(ro);


            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Form Valid Submission
        /// </summary>
        private async void HandleValidSubmit()
        {
            // Token is refreshed before the request, in the same way as in OnAfterRenderAsync.
            await httpService.setToken();
            var CancellationToken = default(System.Threading.CancellationToken);
            // Preserve reference handling writes $id/$ref metadata for the charge-rate object
            // graph; the same options are reused to read the boolean reply.
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // Only the CustomerChargeRate part of the customer is sent, not the whole Customers
            // object.
            var contObject = await _httpClient.PutAsJsonAsync("/UpdateCustomerChargeRates", PageData.CustomerChargeRate, optionsy, CancellationToken);
            // A save counts as failed on a non-success status or when the body deserialises to
            // false; either way the error toast shows and the dialog stays open with the edits in
            // place. Because of short-circuiting, the body is read only for a success status.
            if (!contObject.IsSuccessStatusCode || !await contObject.Content.ReadFromJsonAsync<bool>(optionsy))
            {
                 await ToastObjE.ShowAsync();
                 return;
            }

            // The parent is told before the dialog hides; hiding then fires the Closed event, so
            // dialogClosed follows chargeDetailsCreated.
            chargeDetailsCreated(true);
            await DialogObj.HideAsync();

            Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Attached to the form's keypress; it only records that Enter was pressed by setting
        /// avoidSaveOnEnter.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        #region Export and expander components

        /// <summary>
        /// This is used to recieve data from a cascading parameter
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public int selContact { get; set; }

        protected async override Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Static, so one list is shared by every instance of this component; buildTimeSheetPivot
        /// clears and refills it, and the Dispose and DisposeAsync of any instance also clear it.
        /// </summary>
        public static List<MiniTimesheetRef> timeSheetRefs = new List<MiniTimesheetRef>();
        private string target = "#containerSpin";

        public class HierarchySelectTemp
        {
            public Nullable<int> HierarchyDefinitionID { get; set; }
            public String Name { get; set; }

        }

        private bool selDD;
        private Nullable<int>[] selectVals;

        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();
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


        public bool CanRenderDetails;
         

        /// <summary>
        /// Uses a reference comparison: passing the object already held in PageData skips
        /// reloading, while any other object, even one with equal values, goes through
        /// setDataSources. Always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Customers selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }
            return true;
        }


        public string defVal = "";
        public string nameOfString = "";

        private string TSTempDescItem;
        private decimal? TSTempCostItem;
        private decimal? TSTempPriceItem;

        /// <summary>
        /// Rebuilds the dropdown entries from companies_TimeChargeVis, adding one entry per enabled
        /// flag in a fixed order that is not ID order (Idle Time with ID 8 comes before 1.25x Time
        /// with ID 6). The flags are read through .Value, so the GET in OnAfterRenderAsync must
        /// have completed first. For example, with only NormalTimeVis and TravelTimeVis true, the
        /// list holds Normal Time (Ref ActualDuration) and then Travel Time (Ref TravelTime).
        /// </summary>
        public async Task<bool> buildTimeSheetPivot()
        {

            // Cleared first so that a repeated call does not duplicate entries.
            timeSheetRefs.Clear();


            if (companies_TimeChargeVis.NormalTimeVis.Value)
            {

                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 1;
                mttr.Text = "Normal Time";
                mttr.Ref = "ActualDuration";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.OvertimeVis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 2;
                mttr.Text = "Overtime";
                mttr.Ref = "Overtime";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.DoubleTimeVis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 3;
                mttr.Text = "Double Time";
                mttr.Ref = "DoubleTime";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.TravelTimeVis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 4;
                mttr.Text = "Travel Time";
                mttr.Ref = "TravelTime";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.BreakTimeVis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 5;
                mttr.Text = "Break Time";
                mttr.Ref = "BreakTime";
                timeSheetRefs.Add(mttr);
            }

            // Idle Time is offered under the Ref Time1_75, so choosing it edits ChargeCost1_75,
            // ChargeRate1_75 and ChargeCostDescription1_75 in BuildFormContent.
            if (companies_TimeChargeVis.IdleTimeVis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 8;
                mttr.Text = "Idle Time";
                mttr.Ref = "Time1_75";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.Time125Vis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 6;
                mttr.Text = "1.25x Time";
                mttr.Ref = "Time1_25";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.Time15Vis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 7;
                mttr.Text = "1.5x Time";
                mttr.Ref = "Time1_5";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.Time2Vis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 9;
                mttr.Text = "2.0x Time";
                mttr.Ref = "Time2_0";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.Time225Vis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 10;
                mttr.Text = "2.25x Time";
                mttr.Ref = "Time2_25";
                timeSheetRefs.Add(mttr);
            }

            if (companies_TimeChargeVis.time25Vis.Value)
            {
                MiniTimesheetRef mttr = new MiniTimesheetRef();
                mttr.ID = 11;
                mttr.Text = "2.5x Time";
                mttr.Ref = "Time2_5";
                timeSheetRefs.Add(mttr);
            }

            return true;
        }


        /// <summary>
        /// Runs on every parameter update, so a change in the cascading edit mode reaches
        /// _isEditing before the next render.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Null until the GET in OnAfterRenderAsync completes; buildTimeSheetPivot depends on it.
        /// </summary>
        Companies_TimeChargeVis companies_TimeChargeVis;    

        /// <summary>
        /// Runs on a dropdown value change; whichever type is chosen, it copies the normal labour
        /// description into TSTempDescItem. The selection itself reaches sfTypeVal through
        /// ValueChanged, not through this handler.
        /// </summary>
        private async void tsTypeChange(ChangeEventArgs<string, MiniTimesheetRef> args)
        {
            TSTempDescItem = PageData.CustomerChargeRate.NormalLabourChargeDescription;

        }

        /// <summary>
        /// Awaits setDropdownSources, then assigns the customer and re-renders so the form binds to
        /// it. Always returns true.
        /// </summary>
        public async Task<bool> setDataSources(Customers selectedContacts)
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


        public bool Checked { get; set; } = true;

        /// <summary>
        /// Flips isVisEx on every change, whatever the checkbox state; the parent is told only when
        /// Checked is non-null, so an indeterminate state toggles local state without notifying the
        /// parent.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<Nullable<bool>> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }

            StateHasChanged();
        }

        public bool isLookingUp;

        /// <summary>
        /// True until first-render loading finishes; while true the dialog shows a Skeleton instead
        /// of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// All loading happens on the first render only, in a fixed order: token, visibility flags,
        /// dropdown entries, a 1500 ms pause, then notloaded is cleared and a re-render shows the
        /// form. The fetch must finish before buildTimeSheetPivot, which reads the flags. Later
        /// renders skip this block, so the flags and entries are not fetched again for this
        /// instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this);


                // Expander visibility starts from the isVisExp parameter.
                isVisEx = isVisExp;
                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }

                await httpService.setToken();



                var oreturnValue = default(System.Threading.CancellationToken);
                System.Text.Json.JsonSerializerOptions option = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


                // GetFromJsonAsync throws on a non-success status; the rest of this block then
                // does not run, so notloaded stays true and the dialog keeps showing the skeleton.
                companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", option, oreturnValue);

                await buildTimeSheetPivot();

                await loadActionList();

                // Fixed 1500 ms pause before the form is revealed, however quickly the fetch
                // finished.
                await Task.Delay(1500);

                notloaded = false;
                StateHasChanged();
            }
        }

        public async void setFocused(bool args)
        {
            
        }

        /// <summary>
        /// Disposes only the object reference and leaves the lists as they are.
        /// </summary>
        public async void DisposeOld()
        {
            this.ObjectReference?.Dispose();
        }

        /// <summary>
        /// Clears the instance lists and the shared static timeSheetRefs, then releases the object
        /// reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            timeSheetRefs.Clear();
            ActionItems.Clear();
            this.ObjectReference?.Dispose();
        }

        /// <summary>
        /// Same steps as DisposeAsync; the list clears can safely run more than once.
        /// </summary>
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            timeSheetRefs.Clear();
            ActionItems.Clear();
            this.ObjectReference?.Dispose();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Renders, in order, the error toast, an alert dialog, the spinner's target div and the
        /// spinner, the modal charge-rate dialog inside a wrapper div, and the page stylesheet.
        /// Each reference capture fills its field (ToastObjE, AlertDialogs, SpinnerObj, DialogObj)
        /// only during rendering, so those fields are null until the first render. Sequence numbers
        /// are constant literals, and each nested fragment gets its own builder starting again at
        /// zero.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Error toast: coloured by ToastTopE in PageStyle, hidden until HandleValidSubmit
            // calls ShowAsync, and closing itself after 1500 ms.
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(0);
                toastBuilder.AddComponentParameter(1, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(0);
                    animationBuilder.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(2);
                    animationBuilder.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(2);
                toastBuilder.AddComponentParameter(3, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(13, "<div id=\"containerSpin\"></div>");

            builder.OpenComponent<SfSpinner>(14);
            builder.AddComponentParameter(15, "Size", "80");
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(0);
                spinnerBuilder.AddComponentParameter(1, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(0);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "id", "targetSitesChargeRatesDetailsPage");
            // Starts hidden because Visible is false; openDialog and HandleValidSubmit show and
            // hide it through DialogObj rather than through a bound Visible value.
            builder.OpenComponent<SfDialog>(20);
            builder.AddComponentParameter(21, "ZIndex", 999d);
            builder.AddComponentParameter(22, "Width", "600px");
            builder.AddComponentParameter(23, "Height", "100%");
            builder.AddComponentParameter(24, "Visible", false);
            builder.AddComponentParameter(25, "IsModal", true);
            builder.AddComponentParameter(26, "AllowDragging", false);
            builder.AddComponentParameter(27, "ShowCloseIcon", true);
            builder.AddComponentParameter(28, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(0);
                // The Closed event fires on every close path and forwards to diaClose.
                dialogBuilder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(2);
                dialogBuilder.AddComponentParameter(3, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Labour Charge Rates</div>");
                }));
                // Content is a method group, so it runs again on every dialog render; this lets
                // the switch from skeleton to form take effect once notloaded changes.
                dialogBuilder.AddComponentParameter(4, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(5);
                dialogBuilder.AddComponentParameter(6, "X", "center");
                dialogBuilder.AddComponentParameter(7, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(29, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The stylesheet is appended as raw markup after the dialog.
            builder.AddMarkupContent(30, PageStyle);
        }

        /// <summary>
        /// Shows a Skeleton until notloaded is cleared; after that it renders an EditForm bound to
        /// PageData, whose valid-submit, invalid-submit and keypress handlers live on this
        /// component.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder contentBuilder)
        {
            if (notloaded)
            {
                contentBuilder.OpenComponent<Skeleton>(0);
                contentBuilder.CloseComponent();
                return;
            }

            contentBuilder.OpenComponent<EditForm>(1);
            contentBuilder.AddComponentParameter(2, "Model", PageData);
            contentBuilder.AddComponentParameter(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            contentBuilder.AddComponentParameter(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            contentBuilder.AddComponentParameter(5, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            // The EditContext supplied by the form is ignored; BuildFormContent reads PageData and
            // the component's fields directly.
            contentBuilder.AddComponentParameter(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            contentBuilder.AddComponentReferenceCapture(7, value => mainForm = (EditForm)value);
            contentBuilder.CloseComponent();
        }

        /// <summary>
        /// Lays out a fieldset, disabled when the permission is missing, that holds the
        /// FluentValidator, the type dropdown, the rate rows for the selected type and, outside
        /// edit mode, the validation summary and the Save button. The dropdown's Value field is
        /// Ref, so picking Overtime sets sfTypeVal to "Overtime" and the switch renders the
        /// OutOfHours cost, charge and description fields.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder formBuilder)
        {
            formBuilder.OpenElement(0, "fieldset");
            formBuilder.AddMultipleAttributes(1, DisableFormFunction());

            formBuilder.OpenComponent<FluentValidator>(2);
            formBuilder.CloseComponent();

            formBuilder.OpenElement(3, "div");
            formBuilder.AddAttribute(4, "class", "container-fluid");
            formBuilder.AddMarkupContent(5, "<div style=\"text-align: left;\">Set the cost and selling rates for this customer.</div>");

            formBuilder.OpenElement(6, "div");
            formBuilder.AddAttribute(7, "class", "row mt-3");
            // Two-way binding through Value, ValueChanged and ValueExpression; ValueChanged stores
            // the Ref in sfTypeVal, and because the callback targets this component it re-renders,
            // so the rows change as soon as a type is picked.
            formBuilder.OpenComponent<SfDropDownList<string, MiniTimesheetRef>>(8);
            formBuilder.AddComponentParameter(9, "EnableVirtualization", false);
            formBuilder.AddComponentParameter(10, "FloatLabelType", FloatLabelType.Auto);
            formBuilder.AddComponentParameter(11, "Placeholder", "Type");
            formBuilder.AddComponentParameter(12, "DataSource", timeSheetRefs);
            formBuilder.AddComponentParameter(13, "Value", sfTypeVal);
            formBuilder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => sfTypeVal = value));
            formBuilder.AddComponentParameter(15, "ValueExpression", (Expression<Func<string>>)(() => sfTypeVal));
            formBuilder.AddComponentParameter(16, "ChildContent", (RenderFragment)(dropDownBuilder =>
            {
                dropDownBuilder.OpenComponent<DropDownListEvents<string, MiniTimesheetRef>>(0);
                dropDownBuilder.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, MiniTimesheetRef>>(this, tsTypeChange));
                dropDownBuilder.CloseComponent();
                dropDownBuilder.OpenComponent<DropDownListFieldSettings>(2);
                dropDownBuilder.AddComponentParameter(3, "Value", "Ref");
                dropDownBuilder.AddComponentParameter(4, "Text", "Text");
                dropDownBuilder.CloseComponent();
            }));
            formBuilder.AddComponentReferenceCapture(17, value => tsTypePicker = (SfDropDownList<string, MiniTimesheetRef>)value);
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            // The region gives AddRateRows its own sequence-number space, so its literal numbers
            // starting at 0 cannot collide with the numbers used in this method.
            formBuilder.OpenRegion(18);
            // Each case passes the current value and a setter for one cost, one charge and one
            // description property of CustomerChargeRate; DoubleTime edits the Callout fields and
            // Overtime the OutOfHours fields. A value that matches no case renders nothing here.
            switch (sfTypeVal)
            {
                case "ActualDuration":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.NormalLabourChargeCost, value => PageData.CustomerChargeRate.NormalLabourChargeCost = value,
                        PageData.CustomerChargeRate.NormalLabourCharge, value => PageData.CustomerChargeRate.NormalLabourCharge = value,
                        PageData.CustomerChargeRate.NormalLabourChargeDescription, value => PageData.CustomerChargeRate.NormalLabourChargeDescription = value);
                    break;
                case "Overtime":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.OutOfHoursLabourChargeCost, value => PageData.CustomerChargeRate.OutOfHoursLabourChargeCost = value,
                        PageData.CustomerChargeRate.OutOfHoursLabourCharge, value => PageData.CustomerChargeRate.OutOfHoursLabourCharge = value,
                        PageData.CustomerChargeRate.OutOfHoursLabourChargeDescription, value => PageData.CustomerChargeRate.OutOfHoursLabourChargeDescription = value);
                    break;
                case "DoubleTime":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.CalloutChargeCost, value => PageData.CustomerChargeRate.CalloutChargeCost = value,
                        PageData.CustomerChargeRate.CalloutCharge, value => PageData.CustomerChargeRate.CalloutCharge = value,
                        PageData.CustomerChargeRate.CalloutChargeDescription, value => PageData.CustomerChargeRate.CalloutChargeDescription = value);
                    break;
                case "TravelTime":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.TravelChargeCost, value => PageData.CustomerChargeRate.TravelChargeCost = value,
                        PageData.CustomerChargeRate.TravelCharge, value => PageData.CustomerChargeRate.TravelCharge = value,
                        PageData.CustomerChargeRate.TravelChargeDescription, value => PageData.CustomerChargeRate.TravelChargeDescription = value);
                    break;
                case "BreakTime":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.BreakChargeCost, value => PageData.CustomerChargeRate.BreakChargeCost = value,
                        PageData.CustomerChargeRate.BreakChargeRate, value => PageData.CustomerChargeRate.BreakChargeRate = value,
                        PageData.CustomerChargeRate.BreakChargeDescription, value => PageData.CustomerChargeRate.BreakChargeDescription = value);
                    break;
                case "Time1_25":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.ChargeCost1_25, value => PageData.CustomerChargeRate.ChargeCost1_25 = value,
                        PageData.CustomerChargeRate.ChargeRate1_25, value => PageData.CustomerChargeRate.ChargeRate1_25 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription1_25, value => PageData.CustomerChargeRate.ChargeCostDescription1_25 = value);
                    break;
                case "Time1_5":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.ChargeCost1_5, value => PageData.CustomerChargeRate.ChargeCost1_5 = value,
                        PageData.CustomerChargeRate.ChargeRate1_5, value => PageData.CustomerChargeRate.ChargeRate1_5 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription1_5, value => PageData.CustomerChargeRate.ChargeCostDescription1_5 = value);
                    break;
                case "Time1_75":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.ChargeCost1_75, value => PageData.CustomerChargeRate.ChargeCost1_75 = value,
                        PageData.CustomerChargeRate.ChargeRate1_75, value => PageData.CustomerChargeRate.ChargeRate1_75 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription1_75, value => PageData.CustomerChargeRate.ChargeCostDescription1_75 = value);
                    break;
                case "Time2_0":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.ChargeCost2_0, value => PageData.CustomerChargeRate.ChargeCost2_0 = value,
                        PageData.CustomerChargeRate.ChargeRate2_0, value => PageData.CustomerChargeRate.ChargeRate2_0 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription2_0, value => PageData.CustomerChargeRate.ChargeCostDescription2_0 = value);
                    break;
                case "Time2_25":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.ChargeCost2_25, value => PageData.CustomerChargeRate.ChargeCost2_25 = value,
                        PageData.CustomerChargeRate.ChargeRate2_25, value => PageData.CustomerChargeRate.ChargeRate2_25 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription2_25, value => PageData.CustomerChargeRate.ChargeCostDescription2_25 = value);
                    break;
                case "Time2_5":
                    AddRateRows(formBuilder,
                        PageData.CustomerChargeRate.ChargeCost2_5, value => PageData.CustomerChargeRate.ChargeCost2_5 = value,
                        PageData.CustomerChargeRate.ChargeRate2_5, value => PageData.CustomerChargeRate.ChargeRate2_5 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription2_5, value => PageData.CustomerChargeRate.ChargeCostDescription2_5 = value);
                    break;
            }
            formBuilder.CloseRegion();

            // The Save button is plain markup with type=submit, so pressing it submits the
            // EditForm, which validates and then calls HandleValidSubmit or HandleInValidSubmit.
            if (!_isEditing)
            {
                formBuilder.OpenComponent<ValidationSummary>(19);
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(20, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }

            formBuilder.CloseElement();
            formBuilder.CloseElement();
        }

        /// <summary>
        /// Renders two rows: the cost and charge numeric inputs, then the description textbox. In
        /// edit mode the row divs are still emitted but left empty. Each setter is wrapped in an
        /// EventCallback bound to this component, so a change writes into
        /// PageData.CustomerChargeRate and triggers a re-render.
        /// </summary>
        private void AddRateRows(RenderTreeBuilder builder,
            decimal? cost, Action<decimal?> costChanged,
            decimal? charge, Action<decimal?> chargeChanged,
            string description, Action<string> descriptionChanged)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3");
            if (!_isEditing)
            {
                // Each numeric field sits in its own region because AddNumericField always uses
                // sequence numbers 0 to 9, and two calls in one sequence space would clash.
                builder.OpenRegion(2);
                AddNumericField(builder, "Cost Rate", cost, costChanged);
                builder.CloseRegion();

                builder.OpenRegion(3);
                AddNumericField(builder, "Charge Rate", charge, chargeChanged);
                builder.CloseRegion();
            }
            builder.CloseElement();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mt-3");
            if (!_isEditing)
            {
                builder.OpenComponent<TextboxField>(6);
                builder.AddComponentParameter(7, "entityType", PageData.GetType());
                builder.AddComponentParameter(8, "isReadOnly", false);
                builder.AddComponentParameter(9, "Disabled", permMethods.Permission.EditSites);
                builder.AddComponentParameter(10, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(11, "renameFields", renameFields);
                builder.AddComponentParameter(12, "defaultNameOfString", "Description");
                // Shares the blur callback setMessageStore with the numeric fields, so the
                // description is validated when it loses focus in the same way.
                builder.AddComponentParameter(13, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(14, "CustomTextValue", description);
                builder.AddComponentParameter(15, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, descriptionChanged));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one decimal input labelled by the given default text; its current value comes from
        /// the caller and each change flows back through valueChanged. It receives the same
        /// permission flag, vocabulary and rename lists as the description box.
        /// </summary>
        private void AddNumericField(RenderTreeBuilder builder, string label, decimal? value, Action<decimal?> valueChanged)
        {
            builder.OpenComponent<NumericFieldDecimal>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "Disabled", permMethods.Permission.EditSites);
            builder.AddComponentParameter(3, "isReadOnly", false);
            builder.AddComponentParameter(4, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(5, "renameFields", renameFields);
            builder.AddComponentParameter(6, "defaultNameOfString", label);
            builder.AddComponentParameter(7, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(8, "CustomNumericValue", value);
            builder.AddComponentParameter(9, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, valueChanged));
            builder.CloseComponent();
        }

        /// <summary>
        /// Injected as markup at the end of BuildRenderTree; its selectors are not scoped to this
        /// component, so while it is rendered they apply to the whole page, including hidden
        /// overflow on html and body.
        /// </summary>
        private const string PageStyle = @"<style>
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

    .DialogClassSiteChargeR {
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


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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
</style>";

        #endregion
    }




}
