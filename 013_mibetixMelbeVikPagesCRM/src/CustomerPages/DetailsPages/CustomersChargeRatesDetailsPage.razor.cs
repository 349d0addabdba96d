/*
 * Edits one customer's labour charge rates in a modal dialog, and builds all its markup by hand in
 * BuildRenderTree. On first render it fetches the company's time-charge visibility flags and turns
 * the enabled ones into the shared timeSheetRefs list of time types. It then swaps the dialog's
 * skeleton for the form. Callers load a customer and show the dialog through openDialog. Picking a
 * type in the dropdown sets sfTypeVal, which chooses the cost, charge and description properties
 * of PageData.CustomerChargeRate that the form binds. A valid submit PUTs CustomerChargeRate; on
 * success it raises chargeDetailsCreated and hides the dialog, and the dialog's close raises
 * dialogClosed.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;



namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{

    /// <summary>
    /// The page is routable, yet its dialog starts hidden, so until openDialog runs it shows only
    /// the toast, the alert, the spinner and the style block.
    /// </summary>
    [Route("/CRM/CustomerPages/CustomersChargeRatesDetailsPage")]
    public class CustomersChargeRatesDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {


        [Inject]
        HttpService httpService { get; set; }

        /// <summary>
        /// Both requests use relative paths, which resolve against this injected client's
        /// BaseAddress.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }


        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// This is the only toast text that gets rendered; it fills the orange error toast that
        /// HandleValidSubmit shows.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Both vocab lists are only handed through to each numeric and text field component.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }

        /// <summary>
        /// This is cascaded under the name _isEditing and copied into the private _isEditing in
        /// OnParametersSetAsync; the render code reads only the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }

        /// <summary>
        /// Raised with true after a successful save. It is invoked without a null check, so a
        /// parent that lets the user save must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> chargeDetailsCreated { get; set; }

        /// <summary>
        /// Receives the checkbox's new checked state together with PanelGUID, from
        /// exvisCheckChanged.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }


        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        private DotNetObjectReference<CustomersChargeRatesDetailsPage>? ObjectReference;

        /// <summary>
        /// When true, BuildChargeRateForm and BuildRateFields leave out the rate fields, the
        /// validation summary and the Save button, so only the type dropdown shows.
        /// </summary>
        private bool _isEditing { get; set; } = false;


        [Parameter]
        public string PanelGUID { get; set; }

        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        [Inject] public PermissionsMethodsClient permMethods { get; set; }


        [Inject]
        public NavigationManager NavigationManager { get; set; }


        SfDropDownList<string, MiniTimesheetRef> tsTypePicker;

        /// <summary>
        /// Holds the Ref of the chosen MiniTimesheetRef, such as "Overtime". The dropdown writes it
        /// and the switch in BuildChargeRateForm reads it; while it is null no case matches and no
        /// rate fields render.
        /// </summary>
        public string sfTypeVal { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }


        private AlertDialog AlertDialogs;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render
        /// has run.
        /// </summary>
        private SfToast ToastObjE;

        /// <summary>
        /// Captured during render. openDialog and HandleValidSubmit both call it, so neither may
        /// run before the component has rendered once.
        /// </summary>
        SfDialog DialogObj;
        EditForm mainForm;


        SfCheckBox<bool?> expanderCheckbox;



        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Wired to the dialog's Closed event. dialogClosed is invoked without a null check, so
        /// closing the dialog throws if no handler was given.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {

            dialogClosed(true);
        }


        [Parameter]
        public Action<bool>? dialogClosed { get; set; }

        private async void onRowUsersChange(int args)
        {

        }


        /// <summary>
        /// The customer being edited and the EditForm's model. It starts as an empty Customers and
        /// is replaced by setDataSources.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();

        public Customers pageDataEntity;

        public ValidationMessage<Customers> valMessage;

        public bool firstNameField { get; set; }

        public bool isVisEx { get; set; }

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


        [Parameter] public bool ExpanderChangedd { get; set; }

        [Parameter] public int selContact { get; set; }

        public async void setFocusedDefaultPhone(bool args)
        {

        }
        public async void setFocusedDefaultEmail(bool args)
        {

        }

        /// <summary>
        /// Passed to AlertDialog as its close handler, so the page re-renders once the alert goes
        /// away.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        SfSpinner SpinnerObj;

        private NominalsDDDialog<NominalCodes> nominalCodesDialog;


        /// <summary>
        /// Builds the attribute set that is splatted onto the form's fieldset: disabled=true when
        /// the user lacks EditCustomers permission, otherwise an empty dictionary that adds
        /// nothing. A disabled fieldset disables the native form controls inside it.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();

            if (!permMethods.Permission.EditCustomers)
            {
                attributes.Add("disabled", true);
            }

            return attributes;
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }


        protected override async Task OnInitializedAsync()
        {

        }

        private async Task loadActionList()
        {

            StateHasChanged();

        }


        public async void MoreClick(MenuEventArgs args)
        {

        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android or iOS the link always opens in the current window through JS interop,
        /// whatever openInNewTab says. Elsewhere a new tab goes through the same interop with
        /// "_blank". Same-tab navigation uses NavigationManager with neither a forced reload nor a
        /// replaced history entry.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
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

        public async void tabSelected()
        {

        }

        public async void tabSelectedReload()
        {

        }

        private string textVal { get; set; }


        /// <summary>
        /// Saves only PageData.CustomerChargeRate, not the rest of the customer. It is async void
        /// wrapped in an Action, so the EditForm's submit handler returns before the PUT completes.
        /// </summary>
        private async void HandleValidSubmit()
        {

            await httpService.setToken();

            // A default CancellationToken can never be cancelled, so the request runs until the
            // HttpClient's own timeout.
            CancellationToken cancellationToken = new CancellationToken();

            // Preserve adds $id metadata to every serialized object and $ref for repeated ones, so
            // the endpoint has to accept that shape. Case-sensitive names mean the bool reply is
            // read with exact property casing too.
            System.Text.Json.JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions
            {

                PropertyNameCaseInsensitive = false,

                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };



            var responseMsg = await _httpClient.PutAsJsonAsync("/UpdateCustomerChargeRates", PageData.CustomerChargeRate, options: optionsy, cancellationToken: cancellationToken);


            // An error status or a false body shows the orange error toast. A success body that
            // is not a bool throws here instead.
            if (!responseMsg.IsSuccessStatusCode || !await responseMsg.Content.ReadFromJsonAsync<bool>(optionsy))
            {
                // On failure the dialog stays open and the user's edits remain in PageData, so the
                // save can be tried again.
                await ToastObjE.ShowAsync();
                return;
            }


            // This callback and the dialog close run only after a successful save.
            chargeDetailsCreated(true);

            await DialogObj.HideAsync();




            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Invalid submits only log to the console. Messages reach the user through the
        /// ValidationSummary, which renders only when not editing.
        /// </summary>
        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        bool avoidSaveOnEnter = false;

        /// <summary>
        /// Handles keypress events on the form element. Only the Enter key sets avoidSaveOnEnter,
        /// and nothing in this class sets it back to false.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {

                avoidSaveOnEnter = true;

            }
        }



        public string nameOfString = "";
        /// <summary>
        /// Given to each field component as blurredPassMS. It marks fieldN on PageData as changed
        /// and then raises a validation-state change, so FluentValidator rechecks that field and
        /// the messages refresh. A null fieldN is skipped because FieldIdentifier rejects a null
        /// name. The identifier pairs the name with PageData, the Customers object, as its model.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier field1 = new FieldIdentifier(PageData, fieldN);

                if (field1.FieldName != null && field1.Model != null)
                {
                    args.NotifyFieldChanged(field1);
                    args.NotifyValidationStateChanged();
                }
            }
        }


        public string defVal = "";



        /// <summary>
        /// Loads the customer before showing the dialog, so the dialog opens on the new data.
        /// Because the method is async void, callers can't await it and its exceptions never reach
        /// them.
        /// </summary>
        public async void openDialog(Customers ro)
        {

            await setDataForPage(ro);

            await DialogObj.ShowAsync();

        }

        /// <summary>
        /// Reloads only when != finds selectedCustomer different from PageData; passing the same
        /// instance keeps the current edits. The method always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Customers selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }

            return true;
        }


        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();


        /// <summary>
        /// Static, so every instance of this component shares one list, and each
        /// buildTimeSheetPivot call and each dispose clears it for all of them. It is the
        /// dropdown's DataSource.
        /// </summary>
        public static List<MiniTimesheetRef> timeSheetRefs = new List<MiniTimesheetRef>();

        /// <summary>
        /// True until first-render loading ends. While it is true, BuildDialogContent renders a
        /// Skeleton instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;

        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Matches the id of the empty div that BuildRenderTree renders.
        /// </summary>
        private string target { get; set; } = "#containerSpin";

        /// <summary>
        /// Fetched once on first render and null before that. buildTimeSheetPivot reads it without
        /// a check.
        /// </summary>
        private mibetix.shared.ModelsAuthCore.Companies_TimeChargeVis companies_TimeChargeVis;

        /// <summary>
        /// Rebuilds the dropdown's types from the visibility flags, adding one entry per true flag
        /// in code order rather than ID order. Each flag is read with .Value, so a null flag throws
        /// InvalidOperationException. Example: with only NormalTimeVis and Time15Vis true, the list
        /// is {1, "Normal Time", "ActualDuration"} followed by {7, "1.5x Time", "Time1_5"}. The
        /// method always returns true.
        /// </summary>
        public async Task<bool> buildTimeSheetPivot()
        {


            timeSheetRefs.Clear();


            // Each Ref must equal a case label in BuildChargeRateForm, because the dropdown stores
            // Ref in sfTypeVal and the switch matches on it.
            if (companies_TimeChargeVis.NormalTimeVis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 1;
                M3.Text = "Normal Time";
                M3.Ref = "ActualDuration";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.OvertimeVis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 2;
                M3.Text = "Overtime";
                M3.Ref = "Overtime";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.DoubleTimeVis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 3;
                M3.Text = "Double Time";
                M3.Ref = "DoubleTime";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.TravelTimeVis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 4;
                M3.Text = "Travel Time";
                M3.Ref = "TravelTime";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.BreakTimeVis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 5;
                M3.Text = "Break Time";
                M3.Ref = "BreakTime";
                timeSheetRefs.Add(M3);
            }

            // Idle Time carries Ref "Time1_75", so choosing it edits ChargeCost1_75,
            // ChargeRate1_75 and ChargeCostDescription1_75. It is added before the 1.25x entry
            // even though its ID is 8.
            if (companies_TimeChargeVis.IdleTimeVis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 8;
                M3.Text = "Idle Time";
                M3.Ref = "Time1_75";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.Time125Vis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 6;
                M3.Text = "1.25x Time";
                M3.Ref = "Time1_25";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.Time15Vis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 7;
                M3.Text = "1.5x Time";
                M3.Ref = "Time1_5";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.Time2Vis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 9;
                M3.Text = "2.0x Time";
                M3.Ref = "Time2_0";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.Time225Vis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 10;
                M3.Text = "2.25x Time";
                M3.Ref = "Time2_25";
                timeSheetRefs.Add(M3);
            }

            if (companies_TimeChargeVis.time25Vis.Value)
            {
                MiniTimesheetRef M3 = new MiniTimesheetRef();
                M3.ID = 11;
                M3.Text = "2.5x Time";
                M3.Ref = "Time2_5";
                timeSheetRefs.Add(M3);
            }



            return true;
        }

        /// <summary>
        /// Copies the cascaded flag on every parameter set, so a change in the cascading value
        /// reaches the render code.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Runs setDropdownSources first, then swaps in the customer and re-renders.
        /// setDropdownSources returns at once, so the swap follows directly.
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

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;

        /// <summary>
        /// isVisEx flips on every change, whatever the argument holds, while expanderChanged is
        /// raised only when Checked has a value. Example: a null Checked flips isVisEx but raises
        /// nothing.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;


            if (args.Checked.HasValue)
            {

                expanderChanged(args.Checked.Value, PanelGUID);
            }


            StateHasChanged();
        }


        /// <summary>
        /// Loading waits for the first render, so the skeleton is on screen in the meantime. Later
        /// renders skip this block, which keeps the StateHasChanged at its end from looping.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);


                // Takes the initial expander state from isVisExp only once; later changes to that
                // parameter are not copied.
                isVisEx = isVisExp;

                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");

                if (ExpanderChangedd)
                {

                    ExpanderChangedd = false;

                }

                await httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken();

                System.Text.Json.JsonSerializerOptions optionsx = new System.Text.Json.JsonSerializerOptions
                {

                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // Uses the same Preserve, case-sensitive options as the save. A null body leaves
                // companies_TimeChargeVis null, and buildTimeSheetPivot then throws on it.
                companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", optionsx, cancellationToken);

                // Must come after the fetch, since the list is built from the flags it returns.
                await buildTimeSheetPivot();

                await loadActionList();


                // The skeleton stays for the whole fetch plus another 1.5 seconds before the form
                // appears.
                await Task.Delay(1500);

                notloaded = false;

                // Needed because changes made in OnAfterRenderAsync don't trigger a render by
                // themselves. This render replaces the skeleton with the form.
                StateHasChanged();

            }

        }

        public bool CanRenderDetails = false;



        /// <summary>
        /// Runs from the dropdown's ValueChange event, alongside ValueChanged setting sfTypeVal. It
        /// copies NormalLabourChargeDescription into TSTempDescItem whichever type was chosen, and
        /// needs PageData.CustomerChargeRate to be non-null.
        /// </summary>
        private async void tsTypeChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, MiniTimesheetRef> args)
        {

            TSTempDescItem = PageData.CustomerChargeRate.NormalLabourChargeDescription;


        }


        string? TSTempDescItem = null;
        decimal? TSTempCostItem = null;
        decimal? TSTempPriceItem = null;

        public async void setFocused(bool args)
        {

        }

        private bool selDD = false;



        public bool isLookingUp;

        private int?[] selectVals;


        /// <summary>
        /// Disposes the interop reference without clearing the lists, unlike Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        /// <summary>
        /// Renders, in order: the error toast, the alert dialog, the empty containerSpin div, the
        /// spinner, the hidden modal dialog inside its own div, and a style block. Sequence numbers
        /// are fixed literals, and each child fragment numbers its frames from 0 on its own
        /// builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(0);
                toastBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(animationBuilder =>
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

            builder.AddMarkupContent(13, "<div id=\"containerSpin\"></div>\n");

            builder.OpenComponent<SfSpinner>(14);
            builder.AddComponentParameter(15, "Size", "80");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(0);
                spinnerBuilder.AddAttribute(1, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(0);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "id", "targetCustomersChargeRatesDetailsPage");
            builder.OpenComponent<SfDialog>(20);
            builder.AddComponentParameter(21, "ZIndex", 999d);
            builder.AddComponentParameter(22, "Width", "600px");
            builder.AddComponentParameter(23, "Height", "100%");
            // The dialog starts hidden; openDialog shows it with ShowAsync.
            builder.AddComponentParameter(24, "Visible", false);
            builder.AddComponentParameter(25, "IsModal", true);
            builder.AddComponentParameter(26, "AllowDragging", false);
            builder.AddComponentParameter(27, "ShowCloseIcon", true);
            builder.AddAttribute(28, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(0);
                // The Closed event goes to diaClose, which raises dialogClosed.
                dialogBuilder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, new Action<Syncfusion.Blazor.Popups.CloseEventArgs>(diaClose)));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(2);
                dialogBuilder.AddAttribute(3, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Labour Charge Rates</div>");
                }));
                // The content is rebuilt by BuildDialogContent on each dialog render, so it
                // follows notloaded and the current PageData.
                dialogBuilder.AddAttribute(4, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(5);
                dialogBuilder.AddComponentParameter(6, "X", "center");
                dialogBuilder.AddComponentParameter(7, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(29, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(30, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassChargeR {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Shows a Skeleton until loading ends, then an EditForm over PageData whose child content
        /// is BuildChargeRateForm. Swapping in a different PageData instance gives EditForm a fresh
        /// EditContext, so the validation state from the previous customer is dropped.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<EditForm>(1);
            builder.AddComponentParameter(2, "Model", PageData);
            builder.AddComponentParameter(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
            builder.AddComponentParameter(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
            builder.AddComponentParameter(5, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildChargeRateForm(formBuilder)));
            builder.AddComponentReferenceCapture(7, value => mainForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a fieldset holding FluentValidator, the type dropdown and the fields for the
        /// chosen type. When not editing, it also adds the validation summary and the Save button.
        /// The dropdown shows Text and stores Ref, so sfTypeVal holds a Ref string from
        /// timeSheetRefs once a type is picked.
        /// </summary>
        private void BuildChargeRateForm(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "fieldset");
            builder.AddMultipleAttributes(1, DisableFormFunction());

            builder.OpenComponent<FluentValidator>(2);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container-fluid");
            builder.AddMarkupContent(5, "<div style=\"text-align: left;\">Set the cost and selling rates for this customer.</div>\n");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row mt-3");
            builder.OpenComponent<SfDropDownList<string, MiniTimesheetRef>>(8);
            builder.AddComponentParameter(9, "EnableVirtualization", false);
            builder.AddComponentParameter(10, "Enabled", permMethods.Permission.EditCustomers);
            builder.AddComponentParameter(11, "FloatLabelType", FloatLabelType.Auto);
            builder.AddComponentParameter(12, "Placeholder", "Type");
            builder.AddComponentParameter(13, "DataSource", timeSheetRefs);
            builder.AddComponentParameter(14, "Value", sfTypeVal);
            // Created with this component as receiver, so after sfTypeVal changes the component
            // re-renders and the switch below shows the new type's fields.
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => sfTypeVal = value)));
            builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => sfTypeVal));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(dropDownBuilder =>
            {
                dropDownBuilder.OpenComponent<DropDownListEvents<string, MiniTimesheetRef>>(0);
                dropDownBuilder.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, MiniTimesheetRef>>(this, new Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, MiniTimesheetRef>>(tsTypeChange)));
                dropDownBuilder.CloseComponent();
                dropDownBuilder.OpenComponent<DropDownListFieldSettings>(2);
                dropDownBuilder.AddComponentParameter(3, "Value", "Ref");
                dropDownBuilder.AddComponentParameter(4, "Text", "Text");
                dropDownBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(18, value => tsTypePicker = (SfDropDownList<string, MiniTimesheetRef>)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Each case passes its own region sequence from 19 to 29, so changing types replaces
            // the old fields instead of reusing them. Example: choosing "1.5x Time" sets sfTypeVal
            // to "Time1_5" and renders region 25, bound to ChargeCost1_5, ChargeRate1_5 and
            // ChargeCostDescription1_5. Every case dereferences PageData.CustomerChargeRate, which
            // must be non-null.
            switch (sfTypeVal)
            {
                case "ActualDuration":
                    BuildRateFields(builder, 19,
                        PageData.CustomerChargeRate.NormalLabourChargeCost, value => PageData.CustomerChargeRate.NormalLabourChargeCost = value,
                        PageData.CustomerChargeRate.NormalLabourCharge, value => PageData.CustomerChargeRate.NormalLabourCharge = value,
                        PageData.CustomerChargeRate.NormalLabourChargeDescription, value => PageData.CustomerChargeRate.NormalLabourChargeDescription = value);
                    break;
                // The Overtime type edits the OutOfHours properties.
                case "Overtime":
                    BuildRateFields(builder, 20,
                        PageData.CustomerChargeRate.OutOfHoursLabourChargeCost, value => PageData.CustomerChargeRate.OutOfHoursLabourChargeCost = value,
                        PageData.CustomerChargeRate.OutOfHoursLabourCharge, value => PageData.CustomerChargeRate.OutOfHoursLabourCharge = value,
                        PageData.CustomerChargeRate.OutOfHoursLabourChargeDescription, value => PageData.CustomerChargeRate.OutOfHoursLabourChargeDescription = value);
                    break;
                // The DoubleTime type edits the Callout properties.
                case "DoubleTime":
                    BuildRateFields(builder, 21,
                        PageData.CustomerChargeRate.CalloutChargeCost, value => PageData.CustomerChargeRate.CalloutChargeCost = value,
                        PageData.CustomerChargeRate.CalloutCharge, value => PageData.CustomerChargeRate.CalloutCharge = value,
                        PageData.CustomerChargeRate.CalloutChargeDescription, value => PageData.CustomerChargeRate.CalloutChargeDescription = value);
                    break;
                case "TravelTime":
                    BuildRateFields(builder, 22,
                        PageData.CustomerChargeRate.TravelChargeCost, value => PageData.CustomerChargeRate.TravelChargeCost = value,
                        PageData.CustomerChargeRate.TravelCharge, value => PageData.CustomerChargeRate.TravelCharge = value,
                        PageData.CustomerChargeRate.TravelChargeDescription, value => PageData.CustomerChargeRate.TravelChargeDescription = value);
                    break;
                // For break time the charge property is BreakChargeRate.
                case "BreakTime":
                    BuildRateFields(builder, 23,
                        PageData.CustomerChargeRate.BreakChargeCost, value => PageData.CustomerChargeRate.BreakChargeCost = value,
                        PageData.CustomerChargeRate.BreakChargeRate, value => PageData.CustomerChargeRate.BreakChargeRate = value,
                        PageData.CustomerChargeRate.BreakChargeDescription, value => PageData.CustomerChargeRate.BreakChargeDescription = value);
                    break;
                case "Time1_25":
                    BuildRateFields(builder, 24,
                        PageData.CustomerChargeRate.ChargeCost1_25, value => PageData.CustomerChargeRate.ChargeCost1_25 = value,
                        PageData.CustomerChargeRate.ChargeRate1_25, value => PageData.CustomerChargeRate.ChargeRate1_25 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription1_25, value => PageData.CustomerChargeRate.ChargeCostDescription1_25 = value);
                    break;
                case "Time1_5":
                    BuildRateFields(builder, 25,
                        PageData.CustomerChargeRate.ChargeCost1_5, value => PageData.CustomerChargeRate.ChargeCost1_5 = value,
                        PageData.CustomerChargeRate.ChargeRate1_5, value => PageData.CustomerChargeRate.ChargeRate1_5 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription1_5, value => PageData.CustomerChargeRate.ChargeCostDescription1_5 = value);
                    break;
                case "Time1_75":
                    BuildRateFields(builder, 26,
                        PageData.CustomerChargeRate.ChargeCost1_75, value => PageData.CustomerChargeRate.ChargeCost1_75 = value,
                        PageData.CustomerChargeRate.ChargeRate1_75, value => PageData.CustomerChargeRate.ChargeRate1_75 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription1_75, value => PageData.CustomerChargeRate.ChargeCostDescription1_75 = value);
                    break;
                case "Time2_0":
                    BuildRateFields(builder, 27,
                        PageData.CustomerChargeRate.ChargeCost2_0, value => PageData.CustomerChargeRate.ChargeCost2_0 = value,
                        PageData.CustomerChargeRate.ChargeRate2_0, value => PageData.CustomerChargeRate.ChargeRate2_0 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription2_0, value => PageData.CustomerChargeRate.ChargeCostDescription2_0 = value);
                    break;
                case "Time2_25":
                    BuildRateFields(builder, 28,
                        PageData.CustomerChargeRate.ChargeCost2_25, value => PageData.CustomerChargeRate.ChargeCost2_25 = value,
                        PageData.CustomerChargeRate.ChargeRate2_25, value => PageData.CustomerChargeRate.ChargeRate2_25 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription2_25, value => PageData.CustomerChargeRate.ChargeCostDescription2_25 = value);
                    break;
                case "Time2_5":
                    BuildRateFields(builder, 29,
                        PageData.CustomerChargeRate.ChargeCost2_5, value => PageData.CustomerChargeRate.ChargeCost2_5 = value,
                        PageData.CustomerChargeRate.ChargeRate2_5, value => PageData.CustomerChargeRate.ChargeRate2_5 = value,
                        PageData.CustomerChargeRate.ChargeCostDescription2_5, value => PageData.CustomerChargeRate.ChargeCostDescription2_5 = value);
                    break;
            }

            // Sequences 30 and 31 come after every region number above, which keeps the order of
            // frames fixed.
            if (!_isEditing)
            {
                builder.OpenComponent<ValidationSummary>(30);
                builder.CloseComponent();
                builder.AddMarkupContent(31, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the cost and charge inputs in one row and the description in another, all inside
        /// a region so that its own numbering starts at 0. Current values are passed in, and edits
        /// come back through the setter lambdas, which write to whichever
        /// PageData.CustomerChargeRate is current when they run. When _isEditing is true, only the
        /// two empty rows remain.
        /// </summary>
        private void BuildRateFields(RenderTreeBuilder builder, int sequence,
            decimal? costValue, Action<decimal?> setCost,
            decimal? chargeValue, Action<decimal?> setCharge,
            string descriptionValue, Action<string> setDescription)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3");
            if (!_isEditing)
            {
                BuildNumericField(builder, 2, "Cost Rate", costValue, setCost);
            }
            if (!_isEditing)
            {
                BuildNumericField(builder, 3, "Charge Rate", chargeValue, setCharge);
            }
            builder.CloseElement();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mt-3");
            if (!_isEditing)
            {
                // Description edits are written back through setDescription, and the
                // EventCallback's receiver re-renders this component afterwards.
                builder.OpenComponent<TextboxField>(6);
                builder.AddComponentParameter(7, "entityType", PageData.GetType());
                builder.AddComponentParameter(8, "isReadOnly", false);
                builder.AddComponentParameter(9, "Disabled", permMethods.Permission.EditCustomers);
                builder.AddComponentParameter(10, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(11, "renameFields", renameFields);
                builder.AddComponentParameter(12, "defaultNameOfString", "Description");
                builder.AddComponentParameter(13, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(14, "CustomTextValue", descriptionValue);
                builder.AddComponentParameter(15, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, setDescription));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps one NumericFieldDecimal in its own region, so the caller's sequence (2 or 3)
        /// places it while its inner numbers restart at 0. label becomes defaultNameOfString, for
        /// example "Cost Rate".
        /// </summary>
        private void BuildNumericField(RenderTreeBuilder builder, int sequence, string label, decimal? value, Action<decimal?> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<NumericFieldDecimal>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "isReadOnly", false);
            builder.AddComponentParameter(3, "Disabled", permMethods.Permission.EditCustomers);
            builder.AddComponentParameter(4, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(5, "renameFields", renameFields);
            builder.AddComponentParameter(6, "defaultNameOfString", label);
            builder.AddComponentParameter(7, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(8, "CustomNumericValue", value);
            builder.AddComponentParameter(9, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }


        /// <summary>
        /// Clears the lists and releases the DotNetObjectReference. Because timeSheetRefs is
        /// static, any other live instance loses its dropdown entries too.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            timeSheetRefs.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same work as DisposeAsync; it is declared async void but has nothing to await.
        /// </summary>
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            timeSheetRefs.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


    }
}
