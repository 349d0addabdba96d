/*
 * Shows a modal dialog for editing a user profile's employment fields: employee number, employment
 * and leaving dates, and pay type. A caller passes a profile to openDialog, which hands it to
 * setDataForPage and setDataSources to become PageData before the dialog opens. The EditForm is
 * bound to PageData, and each field writes its changes back into it. A valid submit sends PageData
 * as JSON in a PUT, shows the error toast if the save did not succeed, calls
 * additionalDetailsCreated and hides the dialog. Until 1.5 seconds after the first render, the
 * dialog shows a skeleton instead of the form.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Notifications;
using Action = System.Action;


namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    /// <summary>
    /// The page can be reached at this route, but most of its inputs arrive as parameters and
    /// cascading values, so they are null or default when no host supplies them.
    /// </summary>
    [Route("/Work/UsersPages/UsersEmploymentPage")]
    public class UsersEmploymentPage : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld. The
        /// null checks there mean disposing before the first render does nothing.
        /// </summary>
        DotNetObjectReference<UsersEmploymentPage> ObjectReference;

        /// <summary>
        /// Set by the render tree's reference capture. Its dialogClosed callback goes to
        /// diagClosedAlert, which only re-renders.
        /// </summary>
        AlertDialog AlertDialogs;

        string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Passed as Content to the only toast in the render tree, so this is the text shown when a
        /// save does not succeed.
        /// </summary>
        string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Null until the first render captures the toast. HandleValidSubmit calls ShowAsync on it,
        /// so a save needs the component to have rendered.
        /// </summary>
        SfToast ToastObjE;
        /// <summary>
        /// Captured from the dialog in BuildRenderTree. openDialog shows it with ShowAsync and
        /// HandleValidSubmit closes it with HideAsync, so both depend on it having rendered.
        /// </summary>
        SfDialog DialogObj;

        /// <summary>
        /// setToken is awaited before every save, ahead of the PUT.
        /// </summary>
        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        /// <summary>
        /// Sends the update with a relative URI, so the request is resolved against this client's
        /// BaseAddress.
        /// </summary>
        [Inject] private HttpClient _httpClient { get; set; }
        EditForm mainForm;

        SfCheckBox<bool?> expanderCheckbox;


        /// <summary>
        /// The model the EditForm is bound to. setDataSources replaces it as a whole, and the
        /// change callback of each field assigns into its properties.
        /// </summary>
        public shared.ModelsAuthCore.ProfileData PageData { get; set; } = new shared.ModelsAuthCore.ProfileData();

        public shared.ModelsAuthCore.ProfileData pageDataEntity;

        /// <summary>
        /// Passed unchanged, together with regionalVocab, to each TextboxField and DatePickerField.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<shared.ModelsCore.RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Copied into isVisEx only on the first render. Later changes to this parameter do not
        /// reach isVisEx.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }


        [CascadingParameter(Name = "configItems")]
        shared.ModelsEx.controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }

        /// <summary>
        /// The cascaded editing flag. OnParametersSetAsync copies it into _isEditing each time
        /// parameters are set.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }


        /// <summary>
        /// Invoked with true after every submit attempt, whether or not the save succeeded. It is
        /// called without a null check, so the host has to supply it.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// Receives the new checkbox state and PanelGUID from exvisCheckChanged. It is called
        /// without a null check.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }


         SfSpinner SpinnerObj;

        /// <summary>
        /// When true, the form renders none of its four inputs, no validation summary and no Save
        /// button.
        /// </summary>
        private bool _isEditing { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        [Inject]       
        public shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }


        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// The dropdown maps Value to ID and Text to Name. Picking "Monthly" therefore stores 1 in
        /// PageData.PayType, and "Hourly" stores 0.
        /// </summary>
        public List<PayT> payTypes = new List<PayT> {
            new PayT(){ ID = 0, Name = "Hourly"},
            new PayT(){ ID = 1, Name = "Monthly"},
        };

        public List<shared.ModelsEx.MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<shared.ModelsEx.MiniHierarchyDefinitions>();

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();


        public bool Checked { get; set; } = true;
        string target { get; set; } = "#containerSpin";


        /// <summary>
        /// Invoked from diaClose each time the dialog raises its Closed event. It is called without
        /// a null check.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        public bool firstNameField { get; set; } = false;

        public bool isVisEx { get; set; } = false;

        /// <summary>
        /// While true, the dialog content renders a Skeleton and returns early. OnAfterRenderAsync
        /// clears it 1.5 seconds after the first render.
        /// </summary>
        public bool notloaded { get; set; } = true;

        private bool selDD;

        private int?[] selectVals;

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        string textVal {get;set;}

        /// <summary>
        /// Passed to each field as blurredPassMS. It builds a FieldIdentifier on PageData for the
        /// reported field name, then raises field-changed and validation-state-changed on the
        /// EditContext. Validators listening to the context, such as the form's FluentValidator,
        /// re-check that field, and message displays refresh. A null name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fieldIden = new FieldIdentifier(PageData, fieldN);
                if (null != fieldIden.FieldName && null != fieldIden.Model)
                {
                    args.NotifyFieldChanged(fieldIden);
                    args.NotifyValidationStateChanged();
                }
            }
        }


        /// <summary>
        /// async void with no await, so it runs synchronously. Its only effect is to relay the
        /// close to the host through dialogClosed.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed(true);
        }

        public string defVal = "";
        public string nameOfString = "";

        public ValidationMessage<shared.ModelsAuthCore.ProfileData> valMessage;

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
        /// Only re-renders once the alert dialog reports it has closed.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// The profile is loaded before ShowAsync so the dialog opens on the new data. Because this
        /// is async void, the caller gets control back at the first await and cannot wait for the
        /// dialog to appear.
        /// </summary>
        public async void openDialog(shared.ModelsAuthCore.ProfileData ro)
        {

            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }   
              



        /// <summary>
        /// The EditForm calls this only after validation passes. It is async void, so the form does
        /// not wait for the save to finish before returning.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            // A default CancellationToken never cancels, so only the HttpClient's own timeout
            // limits the request.
            CancellationToken ctsNKN = new CancellationToken();
            // Property names are matched case-sensitively. ReferenceHandler.Preserve writes $id
            // and $ref metadata, so repeated or cyclic references inside the profile are
            // serialized once, and the same options are used to read the reply.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            bool savedSuccess;
            try
            {
                // The status code is not examined. Only the reply body decides the outcome on the
                // next step.
                var responseMessTran = await _httpClient.PutAsJsonAsync("/UpdateUser", PageData, options, ctsNKN);

                // A body of true counts as saved. A body of false gives false. A body that cannot
                // be read as a JSON boolean throws, and the catch below turns that into false.
                savedSuccess = await responseMessTran.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                savedSuccess = false;
            }

            // An explicit false from the server, or a failed request or unreadable reply, shows
            // the error toast. A success shows nothing here, because the success toast text is
            // never rendered.
            if (!savedSuccess)
            {
                await ToastObjE.ShowAsync();
            }

            // Runs after either toast outcome, so the host hears about every attempt before the
            // dialog closes.
            additionalDetailsCreated.Invoke(true);

            await DialogObj.HideAsync();

            Console.WriteLine("OnValidSubmit");
        }

        bool avoidSaveOnEnter;
        /// <summary>
        /// Only logs. Nothing is sent when validation fails, and the dialog stays open with the
        /// validation summary.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Attached as the form's onkeypress handler. Enter sets avoidSaveOnEnter to true, and
        /// other keys leave it unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Reset to false on the first render if the host passed true.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;


        NominalsDDDialog<shared.ModelsCore.NominalCodes> nominalCodesDialog;
        [Parameter]
        public int selContact { get; set; }

       protected override async Task OnInitializedAsync()
        {
        }

        public bool isLookingUp;

        public bool CanRenderDetails = false;

        private async Task loadActionList()
        {

            StateHasChanged();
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

        /// <summary>
        /// Compares the incoming profile with PageData using !=. When it is the current profile,
        /// nothing is reloaded or re-rendered. It returns true either way.
        /// </summary>
        public async Task<bool> setDataForPage(shared.ModelsAuthCore.ProfileData selectedCustomer)
        {

            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }

            return true;
        }

        /// <summary>
        /// Runs on every parameter update, so a change to the cascaded flag switches the form
        /// between its full and empty layouts on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Dropdown sources are awaited before the model swap. StateHasChanged then passes the new
        /// Model to the EditForm. EditForm builds a fresh EditContext when its Model changes, so
        /// validation messages from the previous profile do not carry over.
        /// </summary>
        public async Task<bool> setDataSources(shared.ModelsAuthCore.ProfileData selectedContacts)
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

        /// <summary>
        /// isVisEx is flipped whatever the new value is, while the host is told only when Checked
        /// has a value. For example, a null (indeterminate) state toggles isVisEx but skips
        /// expanderChanged.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }

        /// <summary>
        /// On the first render only, this creates the object reference, takes isVisExp into
        /// isVisEx, resets ExpanderChangedd and runs loadActionList, which re-renders. It then
        /// waits and clears notloaded.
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
                }

                await loadActionList();

                // Holds the skeleton for 1.5 seconds. A profile opened within that window shows
                // the skeleton until the delay ends, and the StateHasChanged below then renders
                // the form.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        public async void setFocused(bool args)
        {        
        }

        /// <summary>
        /// Disposes only the object reference. It leaves HierarchyDefs and ActionItems untouched,
        /// unlike Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// A hand-written render tree. Each sequence number is a constant tied to its position so
        /// the diff can match frames between renders; numbers may skip values but must not be
        /// computed. The output, in order, is the error toast, the alert dialog, the spinner with
        /// its target div, the edit dialog and a style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", "ToastTopE");
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
            builder.AddAttribute(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddAttribute(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(14);
                    animationBuilder.AddAttribute(15, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(17);
                toastBuilder.AddAttribute(18, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // Fills ToastObjE once the toast component exists, which is why HandleValidSubmit
            // needs a completed render.
            builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(21);
            builder.AddAttribute(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Its id matches the target field's value.
            builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>\n");
            builder.OpenComponent<SfSpinner>(25);
            builder.AddAttribute(26, "Size", "80");
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(28);
                spinnerBuilder.AddAttribute(29, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(30);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(31, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "id", "targetUsersEmploymentPage");
            builder.OpenComponent<SfDialog>(35);
            builder.AddAttribute(36, "ZIndex", 999d);
            builder.AddAttribute(37, "Width", "800px");
            builder.AddAttribute(38, "Height", "100%");
            // The dialog starts hidden and is opened only through ShowAsync in openDialog.
            builder.AddAttribute(39, "Visible", false);
            builder.AddAttribute(40, "IsModal", true);
            builder.AddAttribute(41, "AllowDragging", false);
            builder.AddAttribute(42, "ShowCloseIcon", true);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(44);
                // Routes the dialog's Closed event to diaClose, which passes it on to the host.
                dialogBuilder.AddAttribute(45, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, new Action<Syncfusion.Blazor.Popups.CloseEventArgs>(diaClose)));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(47);
                dialogBuilder.AddAttribute(48, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(49, "<div style=\"text-align: left;font-weight:350;\">Employment Details</div>");
                }));
                dialogBuilder.AddAttribute(50, "Content", (RenderFragment)(contentBuilder =>
                {
                    // Content fragments are evaluated on every render, so this check switches from
                    // the skeleton to the form once notloaded turns false.
                    if (notloaded)
                    {
                        contentBuilder.OpenComponent<Skeleton>(51);
                        contentBuilder.CloseComponent();
                        return;
                    }

                    // Submitting runs validation and then calls HandleValidSubmit or
                    // HandleInValidSubmit. Both are wrapped as EditContext callbacks that ignore
                    // their argument.
                    contentBuilder.OpenComponent<EditForm>(52);
                    contentBuilder.AddAttribute(53, "Model", PageData);
                    contentBuilder.AddAttribute(54, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                    contentBuilder.AddAttribute(55, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                    contentBuilder.AddAttribute(56, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
                    contentBuilder.AddAttribute(57, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        // Attaches the FluentValidation rules to the form's EditContext, so a
                        // submit reaches HandleValidSubmit only when they pass.
                        formBuilder.OpenComponent<FluentValidator>(58);
                        formBuilder.CloseComponent();

                        formBuilder.OpenElement(60, "div");
                        formBuilder.AddAttribute(61, "class", "container-fluid");

                        formBuilder.OpenElement(62, "div");
                        formBuilder.AddAttribute(63, "class", "row mt-3");
                        // Each of the four inputs below has the same guard. In editing mode the
                        // input is left out and permMethods.isAdmin is called in its place.
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<TextboxField>(64);
                            formBuilder.AddAttribute(65, "entityType", PageData.GetType());
                            formBuilder.AddAttribute(66, "isReadOnly", false);
                            formBuilder.AddAttribute(67, "regionalVocab", regionalVocab);
                            formBuilder.AddAttribute(68, "renameFields", renameFields);
                            // nameOfString names the PageData property the field is for.
                            // setMessageStore, passed as blurredPassMS, builds its FieldIdentifier
                            // from whatever name it receives.
                            formBuilder.AddAttribute(69, "nameOfString", "SocialSecurityNumber");
                            formBuilder.AddAttribute(70, "defaultNameOfString", "Employee Number");
                            formBuilder.AddAttribute(71, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                            formBuilder.AddAttribute(72, "CustomTextValue", PageData.SocialSecurityNumber);
                            // Paired with CustomTextValue above to form a two-way binding. Each
                            // change is written straight into PageData, which is the object the
                            // PUT sends.
                            formBuilder.AddAttribute(73, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => { PageData.SocialSecurityNumber = value; }));
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            permMethods.isAdmin();
                        }
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<DatePickerField>(74);
                            formBuilder.AddAttribute(75, "entityType", PageData.GetType());
                            formBuilder.AddAttribute(76, "isReadOnly", false);
                            formBuilder.AddAttribute(77, "regionalVocab", regionalVocab);
                            formBuilder.AddAttribute(78, "renameFields", renameFields);
                            formBuilder.AddAttribute(79, "nameOfString", "DateofEmployment");
                            formBuilder.AddAttribute(80, "defaultNameOfString", "Employment Date");
                            formBuilder.AddAttribute(81, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                            formBuilder.AddAttribute(82, "CustomDateValue", PageData.DateofEmployment);
                            // DateTime? lets the field clear the date, which stores null in
                            // DateofEmployment.
                            formBuilder.AddAttribute(83, "CustomDateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => { PageData.DateofEmployment = value; }));
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            permMethods.isAdmin();
                        }
                        formBuilder.CloseElement();

                        formBuilder.OpenElement(85, "div");
                        formBuilder.AddAttribute(86, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<DatePickerField>(87);
                            formBuilder.AddAttribute(88, "entityType", PageData.GetType());
                            formBuilder.AddAttribute(89, "isReadOnly", false);
                            formBuilder.AddAttribute(90, "regionalVocab", regionalVocab);
                            formBuilder.AddAttribute(91, "renameFields", renameFields);
                            formBuilder.AddAttribute(92, "nameOfString", "DateofLeaving");
                            formBuilder.AddAttribute(93, "defaultNameOfString", "Employment Ended On");
                            formBuilder.AddAttribute(94, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                            formBuilder.AddAttribute(95, "CustomDateValue", PageData.DateofLeaving);
                            // Same binding pattern as the employment date, but writing to
                            // DateofLeaving.
                            formBuilder.AddAttribute(96, "CustomDateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => { PageData.DateofLeaving = value; }));
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            permMethods.isAdmin();
                        }
                        if (!_isEditing)
                        {
                            // TValue is byte? and items are PayT. The selected item's ID is
                            // converted to PageData.PayType, and ValueExpression lets validation
                            // identify that property.
                            formBuilder.OpenComponent<SfDropDownList<byte?, PayT>>(97);
                            formBuilder.AddAttribute(98, "EnableVirtualization", false);
                            formBuilder.AddAttribute(99, "Width", "100%");
                            formBuilder.AddAttribute(100, "Enabled", true);
                            formBuilder.AddAttribute(101, "DataSource", payTypes);
                            formBuilder.AddAttribute(102, "Placeholder", "Pay Type");
                            formBuilder.AddAttribute(103, "Value", PageData.PayType);
                            formBuilder.AddAttribute(104, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => { PageData.PayType = value; }));
                            formBuilder.AddAttribute(105, "ValueExpression", (Expression<Func<byte?>>)(() => PageData.PayType));
                            formBuilder.AddAttribute(106, "ChildContent", (RenderFragment)(dropBuilder =>
                            {
                                // Text shows Name in the list, while Value takes ID as the bound
                                // value.
                                dropBuilder.OpenComponent<DropDownListFieldSettings>(107);
                                dropBuilder.AddAttribute(108, "Text", "Name");
                                dropBuilder.AddAttribute(109, "Value", "ID");
                                dropBuilder.CloseComponent();
                                dropBuilder.OpenComponent<DropDownListEvents<byte?, PayT>>(111);
                                dropBuilder.CloseComponent();
                            }));
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            permMethods.isAdmin();
                        }
                        formBuilder.CloseElement();

                        formBuilder.CloseElement();

                        // The summary and Save button appear only outside editing mode, so in
                        // editing mode the dialog offers no submit button.
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<ValidationSummary>(112);
                            formBuilder.CloseComponent();
                            formBuilder.AddMarkupContent(113, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                        }
                    }));
                    contentBuilder.AddComponentReferenceCapture(114, value => mainForm = (EditForm)value);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                // Places the dialog in the middle of the viewport on both axes.
                dialogBuilder.OpenComponent<DialogPositionData>(116);
                dialogBuilder.AddAttribute(117, "X", "center");
                dialogBuilder.AddAttribute(118, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(119, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Emitted on every render of the component. The rules are global rather than scoped to
            // this component, and ToastTopE gives the error toast its orange-red background.
            builder.AddMarkupContent(121, @"<style>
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

    .DialogClassempAd {
        max-width: 600px;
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
</style>");
        }

        /// <summary>
        /// A plain pair of a nullable ID and a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// The Blazor renderer calls DisposeAsync rather than Dispose on components that implement
        /// both, so this is the path taken on removal. It clears both lists and disposes the object
        /// reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            HierarchyDefs.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// async void with no await, so it runs synchronously. It does the same clean-up as
        /// DisposeAsync when it is called through IDisposable.
        /// </summary>
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
