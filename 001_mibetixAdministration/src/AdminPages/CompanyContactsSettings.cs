/*
 * Renders an admin settings page for the company record, where the default phone and default email
 * contact methods are picked and saved. On first render the page copies its visibility parameter,
 * builds its action menu and reads an enterprise flag from the server. It then restores an
 * optional isConfig flag from browser local storage, loads the dropdown lists and the company
 * record over HTTP, waits 1.5 seconds and swaps the skeleton placeholder for an EditForm bound to
 * PageData. A valid submit posts PageData to the server and reports the outcome in a success or
 * error toast, with a spinner shown meanwhile. Disposal empties the held collections and releases
 * the .NET object reference created on first render.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;

using Blazored.LocalStorage;

using AccelistBlazorValidation = Accelist.FluentValidation.Blazor;

using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

using mibetix.Global;
using System.Net.Http.Json;
using SixLabors.ImageSharp;
using Image = SixLabors.ImageSharp.Image;
using System.IO;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;

using Microsoft.JSInterop;
using RenameField = mibetix.shared.ModelsCore.RenameField;


namespace mibetix.Administration.AdminPages
{
    [Route("/Admin/CompanyContactsSettings")]
    public class CompanyContactsSettings : ComponentBase, IDisposable, IAsyncDisposable
    {
        private const string PageStyles = @"<style>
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
    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }
    td {
        padding: 4px;
    }

    .wizard-title {
        color: white;
    }

    .e-edit-06::before {
        content: '\e7a3';
    }


    .e-plus::before {
        content: '\e7f9';
    }
</style>";

        /// <summary>
        /// Builds the markup by hand with fixed sequence numbers, so Blazor can diff the tree from
        /// one render to the next. A new element must get numbers that no other call here uses. The
        /// alert dialog, both toasts and the spinner are rendered every time, so their captured
        /// references stay valid while the page switches between the skeleton and the form.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The alert dialog calls diagClosedAlert when it closes, and that handler only
            // re-renders. Its reference is captured into AlertDialogs.
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", diagClosedAlert);
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The success toast takes its text from ToastContent and uses the ToastTop class,
            // which PageStyles colours green. HandleValidSubmit shows it through the ToastObj
            // reference captured below.
            builder.OpenComponent<SfToast>(3);
            builder.AddAttribute(4, "Title", "Info");
            builder.AddAttribute(5, "CssClass", "ToastTop");
            builder.AddAttribute(6, "Timeout", 1500);
            builder.AddAttribute(7, "ShowCloseButton", true);
            builder.AddAttribute(8, "ShowProgressBar", true);
            builder.AddAttribute(9, "Icon", "e-meeting");
            builder.AddAttribute(10, "Content", ToastContent);
            // Both toasts fade in and out and sit at the right edge. The nested RenderFragments
            // exist because the Syncfusion settings components must be children of the toast.
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(toastContent =>
            {
                toastContent.OpenComponent<ToastAnimationSettings>(12);
                toastContent.AddAttribute(13, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(14);
                    animation.AddAttribute(15, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(16);
                    animation.AddAttribute(17, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toastContent.CloseComponent();
                toastContent.OpenComponent<ToastPosition>(18);
                toastContent.AddAttribute(19, "X", "Right");
                toastContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, value => ToastObj = (SfToast)value);
            builder.CloseComponent();

            // The error toast takes its text from ToastContentE and uses the ToastTopE class,
            // which PageStyles colours orange-red. HandleValidSubmit shows it through ToastObjE
            // whenever the save does not confirm success.
            builder.OpenComponent<SfToast>(21);
            builder.AddAttribute(22, "Title", "Info");
            builder.AddAttribute(23, "CssClass", "ToastTopE");
            builder.AddAttribute(24, "Timeout", 1500);
            builder.AddAttribute(25, "ShowCloseButton", true);
            builder.AddAttribute(26, "ShowProgressBar", true);
            builder.AddAttribute(27, "Icon", "e-meeting");
            builder.AddAttribute(28, "Content", ToastContentE);
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(toastContent =>
            {
                toastContent.OpenComponent<ToastAnimationSettings>(30);
                toastContent.AddAttribute(31, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(32);
                    animation.AddAttribute(33, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(34);
                    animation.AddAttribute(35, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toastContent.CloseComponent();
                toastContent.OpenComponent<ToastPosition>(36);
                toastContent.AddAttribute(37, "X", "Right");
                toastContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(38, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // This placeholder div carries the id that the target field holds as a selector.
            builder.AddMarkupContent(39, "<div id=\"containerSpin\"></div>");

            // Shows an 80-pixel spinner drawn with the CubeLoader template. HandleValidSubmit
            // shows it while a save is running and hides it afterwards, checking for a null
            // reference each time.
            builder.OpenComponent<SfSpinner>(40);
            builder.AddAttribute(41, "Size", "80");
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(spinnerContent =>
            {
                spinnerContent.OpenComponent<SpinnerTemplates>(43);
                spinnerContent.AddAttribute(44, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(45);
                    template.CloseComponent();
                }));
                spinnerContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(46, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // notloaded starts true and is cleared only at the end of the first-render load in
            // OnAfterRenderAsync. Until then only a Skeleton is drawn, so the form is never built
            // over the empty Companies that PageData holds at construction.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(47);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(48, "div");
                builder.AddAttribute(49, "id", "targetCompanyContactsSettings");

                // The form is bound to whatever object PageData holds at render time. Because
                // setDataSources and clearDataSource replace PageData with a new instance, the
                // EditForm receives a new model and builds a fresh EditContext for it. Any
                // validation messages tied to the old model are then dropped.
                builder.OpenComponent<EditForm>(50);
                builder.AddAttribute(51, "Model", PageData);
                builder.AddAttribute(52, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(53, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                // Key presses inside the form go to keypressH, which only records that Enter was
                // pressed by setting avoidSaveOnEnter.
                builder.AddAttribute(54, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                builder.AddAttribute(55, "ChildContent", (RenderFragment<EditContext>)(context => formContent =>
                {
                    // FluentValidator validates the model when the form is submitted. A passing
                    // result goes to HandleValidSubmit and a failing one goes to
                    // HandleInValidSubmit.
                    formContent.OpenComponent<FluentValidator>(56);
                    formContent.CloseComponent();

                    formContent.OpenElement(57, "div");
                    formContent.AddAttribute(58, "class", "container-fluid");

                    formContent.AddMarkupContent(59, "<div class=\"row mt-3\"><div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\"><h5>Contacts Settings</h5></div></div>");

                    formContent.OpenElement(60, "div");
                    formContent.AddAttribute(61, "class", "row mt-3");

                    formContent.OpenElement(62, "div");
                    formContent.AddAttribute(63, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");

                    // The default-phone picker binds two ways to PageData.DefaultPhone through
                    // Value, ValueChanged and ValueExpression. ValueExpression tells the
                    // EditContext which field the control edits, so validation messages attach to
                    // DefaultPhone.
                    formContent.OpenComponent<SfDropDownList<int?, DefaultContactsPhoneMethods>>(64);
                    formContent.AddAttribute(65, "EnableVirtualization", false);
                    formContent.AddAttribute(66, "Width", "calc(100%)");
                    formContent.AddAttribute(67, "ID", "PHonecontdd");
                    formContent.AddAttribute(68, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    formContent.AddAttribute(69, "Placeholder", "Contacts default phone type");
                    formContent.AddAttribute(70, "DataSource", _defaultContactPhoneMethods);
                    formContent.AddAttribute(71, "Value", PageData.DefaultPhone);
                    formContent.AddAttribute(72, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { PageData.DefaultPhone = value; }));
                    formContent.AddAttribute(73, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => PageData.DefaultPhone));
                    formContent.AddAttribute(74, "ChildContent", (RenderFragment)(phoneDropDown =>
                    {
                        phoneDropDown.OpenComponent<DropDownListEvents<int?, DefaultContactsPhoneMethods>>(75);
                        // On top of the binding, contactphonemethchange turns a cleared selection
                        // into -1.
                        phoneDropDown.AddAttribute(76, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, DefaultContactsPhoneMethods>>(this, contactphonemethchange));
                        phoneDropDown.CloseComponent();
                        // Each list item shows its Text property, and its ID property becomes the
                        // bound int? value.
                        phoneDropDown.OpenComponent<DropDownListFieldSettings>(77);
                        phoneDropDown.AddAttribute(78, "Value", "ID");
                        phoneDropDown.AddAttribute(79, "Text", "Text");
                        phoneDropDown.CloseComponent();
                    }));
                    formContent.AddComponentReferenceCapture(80, value => defaultContactPhoneDD = (SfDropDownList<int?, DefaultContactsPhoneMethods>)value);
                    formContent.CloseComponent();

                    formContent.CloseElement();

                    formContent.OpenElement(81, "div");
                    formContent.AddAttribute(82, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");

                    // Works like the phone picker, but binds PageData.DefaultEmail to the
                    // email-method list. On a cleared selection, contactemailmethchange stores -1.
                    formContent.OpenComponent<SfDropDownList<int?, DefaultContactsEmailMethods>>(83);
                    formContent.AddAttribute(84, "EnableVirtualization", false);
                    formContent.AddAttribute(85, "Width", "calc(100%)");
                    formContent.AddAttribute(86, "ID", "defcontdd");
                    formContent.AddAttribute(87, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    formContent.AddAttribute(88, "Placeholder", "Contacts default email type");
                    formContent.AddAttribute(89, "DataSource", _defaultContactEmailMethods);
                    formContent.AddAttribute(90, "Value", PageData.DefaultEmail);
                    formContent.AddAttribute(91, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { PageData.DefaultEmail = value; }));
                    formContent.AddAttribute(92, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => PageData.DefaultEmail));
                    formContent.AddAttribute(93, "ChildContent", (RenderFragment)(emailDropDown =>
                    {
                        emailDropDown.OpenComponent<DropDownListEvents<int?, DefaultContactsEmailMethods>>(94);
                        emailDropDown.AddAttribute(95, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, DefaultContactsEmailMethods>>(this, contactemailmethchange));
                        emailDropDown.CloseComponent();
                        emailDropDown.OpenComponent<DropDownListFieldSettings>(96);
                        emailDropDown.AddAttribute(97, "Value", "ID");
                        emailDropDown.AddAttribute(98, "Text", "Text");
                        emailDropDown.CloseComponent();
                    }));
                    formContent.AddComponentReferenceCapture(99, value => defaultContactEmailDD = (SfDropDownList<int?, DefaultContactsEmailMethods>)value);
                    formContent.CloseComponent();

                    formContent.CloseElement();

                    formContent.CloseElement();

                    formContent.CloseElement();

                    // The Close button, the validation summary and the Save button appear only
                    // when the cascading _isEditing value is false. OnParametersSetAsync copies
                    // that value into _isEditing before each render.
                    if (!_isEditing)
                    {
                        formContent.OpenComponent<SfButton>(100);
                        formContent.AddAttribute(101, "CssClass", "e-warning e-outline mr-2 mt-3");
                        // Close only calls the parent's dialogClosed callback with true. It does
                        // not save anything.
                        formContent.AddAttribute(102, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                        formContent.AddAttribute(103, "ChildContent", (RenderFragment)(button => button.AddContent(104, "Close")));
                        formContent.CloseComponent();
                        formContent.OpenComponent<ValidationSummary>(105);
                        formContent.CloseComponent();
                        // A plain submit button is enough here, because a type="submit" button
                        // inside the EditForm triggers validation and then the matching submit
                        // callback.
                        formContent.AddMarkupContent(106, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                builder.AddComponentReferenceCapture(107, value => mainForm = (EditForm)value);
                builder.CloseComponent();

                builder.CloseElement();
            }

            // The page styles are written as a raw style block after the content on every render.
            builder.AddMarkupContent(108, PageStyles);
        }

        /// <summary>
        /// Cascading values supplied by an enclosing layout, matched by name.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// These are the fixed messages shown by the success toast and the error toast.
        /// </summary>
        private string? ToastContent { get; set; } = "Succesfully Saved";
        private string? ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// Created on first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<CompanyContactsSettings>? ObjectReference;

        public bool Checked { get; set; } = true;

        [Parameter]
        public bool isVisExp { get; set; }

        private SfToast? ToastObj;
        private SfToast? ToastObjE;

        private AlertDialog AlertDialogs;

        private EditForm mainForm;

        private Syncfusion.Blazor.Popups.SfDialog DialogObj;

        private SfCheckBox<bool> expanderCheckbox;

        private SfDropDownList<long, CountryListItem> countryPicker;

        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;

        /// <summary>
        /// The class holds three separate kinds of company object: pageDataEntity, the selContact
        /// parameter and PageData. The form edits only PageData.
        /// </summary>
        public Companies pageDataEntity;

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new();

        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new();

        public SfDropDownList<int?, DefaultContactsPhoneMethods> defaultContactPhoneDD;
        public SfDropDownList<int?, DefaultContactsEmailMethods> defaultContactEmailDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;

        private SfButton editBut;

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// This value arrives from the cascade and is copied into _isEditing on each parameter set.
        /// The render code reads the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        bool _isEditing { get; set; }

        bool _isEnterprise { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        /// <summary>
        /// Callbacks supplied by a hosting component. Only dialogClosed is invoked with a null
        /// check.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; } = default!;

        [Parameter]
        public Action<bool, string> expanderChanged { get; set; } = default!;

        [Parameter]
        public Action<bool> tabRefresh { get; set; } = default!;

        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();

        /// <summary>
        /// These two collections feed the default-phone and default-email dropdowns. They are
        /// replaced with new instances on each load rather than filled in place.
        /// </summary>
        public ObservableCollection<DefaultContactsPhoneMethods> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<DefaultContactsPhoneMethods>();
        public ObservableCollection<DefaultContactsEmailMethods> _defaultContactEmailMethods { get; set; } = new ObservableCollection<DefaultContactsEmailMethods>();

        /// <summary>
        /// This is the company being edited. It starts empty, is replaced by the server copy in
        /// setDataSources, and is sent whole to /SaveCompany.
        /// </summary>
        public Companies PageData { get; set; } = new();

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; } = default!;

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        public bool firstNameField { get; set; }

        public bool isVisEx { get; set; }

        public string defVal = "";

        public string nameOfString = "";

        /// <summary>
        /// A CSS selector for the containerSpin div rendered above the spinner.
        /// </summary>
        string? target { get; set; } = "#containerSpin";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        string textVal { get; set; }

        /// <summary>
        /// Forces validation to re-run for one property of PageData. For example, passing
        /// "DefaultPhone" builds a FieldIdentifier for PageData.DefaultPhone. The method then tells
        /// the EditContext that this field changed and that the validation state changed, so
        /// validators and message displays refresh. A null field name does nothing. The args
        /// context should belong to the current PageData, or the identifier will not match its
        /// fields.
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




        private async void onRowUsersChange(int args)
        {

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

        /// <summary>
        /// dialogClosed is supplied by a parent. On the route no parent supplies it, so it is
        /// called only when set.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {

            dialogClosed?.Invoke(true);
        }

        public async void setFocusedDefaultPhone(bool args)
        {

        }

        public async void setFocusedDefaultEmail(bool args)
        {

        }

        /// <summary>
        /// Re-renders after the alert dialog closes, so any state it changed is shown.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void diagChangeClosedAlert(bool args)
        {
            StateHasChanged();

        }

        /// <summary>
        /// Loads the nominal code list after refreshing the auth token. The options expect
        /// reference-preserving JSON, with $id and $ref metadata, matched by exact property-name
        /// case and nested up to 128 levels. The result replaces _nominalCodes with a new
        /// collection, so anything still holding the old instance keeps the old items.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var nominalNames = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", opts);

            _nominalCodes = new ObservableCollection<NominalCodes>(nominalNames);

        }

        /// <summary>
        /// Follows the same pattern as setNominals, but loads the short tax-code list into a new
        /// _taxCodes collection.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var Names = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesMini", opts);

            _taxCodes = new ObservableCollection<MiniTaxCodes>(Names);

        }

        /// <summary>
        /// The bound value is already kept by ValueChanged. This handler only acts on a cleared
        /// selection, storing -1 in DefaultPhone instead of leaving null.
        /// </summary>
        public async void contactphonemethchange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, DefaultContactsPhoneMethods> args)
        {
            if (args.Value == null)
            {
                PageData.DefaultPhone = -1;
            }
        }

        /// <summary>
        /// Works like the phone handler: a cleared email selection stores -1 in DefaultEmail.
        /// </summary>
        public async void contactemailmethchange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, DefaultContactsEmailMethods> args)
        {
            if (args.Value == null)
            {
                PageData.DefaultEmail = -1;
            }
        }

        #region nominals
        /***********************************Nominals******************************** */

        public async void nominalsDialogClosed(bool args)
        {
            // Reloads the nominal codes when the nominals dialog closes.
            await setNominals();
        }

        #endregion

        /// <summary>
        /// Reloads the tax codes when the tax-code dialog closes, so the list picks up any edits
        /// made there.
        /// </summary>
        public async void taxcodesDialogClosed(bool args)
        {
            await setTaxCodes();
        }

        bool avoidSaveOnEnter = false;

        /// <summary>
        /// Saves PageData and reports the outcome. The spinner shows first, the token is refreshed,
        /// and the company is posted with the same reference-preserving options used for loading.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj is not null) {  await SpinnerObj.ShowAsync(); }

            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // redFlag becomes true only when the server replies with a success status and a body
            // that reads as true. A 200 reply whose body is false, a non-success status, or any
            // exception from the request or the parsing leaves it false, and the error toast is
            // shown.
            var redFlag = false;
            try
            {
                var responseState = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, opts);
                if (responseState.IsSuccessStatusCode)
                {
                    redFlag = await responseState.Content.ReadFromJsonAsync<bool>(opts);
                }
            }
            catch (Exception) { redFlag = false; }

            if (!redFlag)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {
                if (ToastObj is not null) { await ToastObj.ShowAsync(); }
            }

            // The half-second pause keeps the spinner up briefly after the toast appears before it
            // is hidden.
            await Task.Delay(500);

            if (SpinnerObj is not null) { await SpinnerObj.HideAsync(); }

            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Runs when FluentValidator rejects the model. It only writes a console line, and the
        /// ValidationSummary shows the messages.
        /// </summary>
        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }


        //Handle key-press event
        public async void keypressH(KeyboardEventArgs args)
        {
            // Compares only the key name "Enter". No other key changes the flag.
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public Companies selContact { get; set; }


        /// <summary>
        /// Left without a body. All loading happens in OnAfterRenderAsync, after the first render
        /// has shown the skeleton.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {






        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Adds the two action menu entries and re-renders. Each call appends again, so the list
        /// holds two entries only because OnAfterRenderAsync calls this once, on first render.
        /// </summary>
        private async Task loadActionList()
        {




            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });

            StateHasChanged();
        }


        /// <summary>
        /// On Android or iOS the URL always opens in the current window through the JS helper,
        /// whatever openInNewTab says. Elsewhere, openInNewTab opens a "_blank" window through the
        /// same helper. Otherwise NavigationManager navigates in place, without a forced page
        /// reload and without replacing the history entry.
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


        /// <summary>
        /// Builds a new Countries object for the chosen country and assigns it as
        /// PageData.CompanyCountry. For the UK the currency character is set to "£". For Australia,
        /// Canada and the US it is "$", and for other countries it keeps the type's default. Only
        /// CountryID and the currency character are set, and args.Value must not be null because
        /// its .Value is read.
        /// </summary>
        public async void countryValChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Countries> args)
        {

            var c = new Countries();

            if (args.Value == (long)CountriesEnum.UK) { c.CountryCurrencyCharacter = "£"; }
            if (args.Value == (long)CountriesEnum.Australia) { c.CountryCurrencyCharacter = "$"; }
            if (args.Value == (long)CountriesEnum.Canada) { c.CountryCurrencyCharacter = "$"; }
            if (args.Value == (long)CountriesEnum.US) { c.CountryCurrencyCharacter = "$"; }


            c.CountryID = args.Value.Value;

            this.PageData.CompanyCountry = c;
        }

        public async void tabSelectedReload()
        {

        }

        /// <summary>
        /// Clears CustomersSuppliers, loads every dropdown source, and then fetches the company
        /// record. The dropdown lists are therefore filled before PageData changes.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {

            CustomersSuppliers.Clear();

            await setDropdownSources();
            await setDataSources();

            return true;
        }


        /// <summary>
        /// Copies the cascading edit flag into the local field that the render code reads.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }


        /// <summary>
        /// this we want to call on initialisation
        /// </summary>
        /// <returns></returns>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", opts);

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Loads the four lists one after another, each with its own token refresh: phone methods,
        /// email methods, nominal codes, then tax codes. Any request that throws stops the
        /// remaining loads.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setDefaultContactPhoneMethods();
            await setDefaultContactEmailMethods();
            await setNominals();
            await setTaxCodes();
            return true;
        }

        /// <summary>
        /// Points selContact and PageData at the same new empty Companies. An edit through either
        /// one changes both.
        /// </summary>
        public void clearDataSource()
        {


            selContact = new Companies();

            PageData = selContact;



        }

        /// <summary>
        /// Flips isVisEx without reading args.Checked, then passes the checked state and a fixed
        /// identifier string to expanderChanged. A parent must supply expanderChanged before this
        /// handler runs.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)

        {

            isVisEx = !isVisEx;

            expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");

            StateHasChanged();
        }


        private SfSpinner SpinnerObj;

        bool selDD = false;

        private int?[] selectVals;

        public bool isLookingUp = false;

        public bool CanRenderDetails;

        public bool isConfig;

        public ValidationMessage<Companies>? valMessage;

        /// <summary>
        /// Does all loading after the first render, so the skeleton is visible while it runs. Later
        /// renders skip this block entirely.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {



            if (firstRender == true)
            {

                ObjectReference = DotNetObjectReference.Create(this);




                isVisEx = isVisExp;




                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");

                await loadActionList();


                await httpService.setToken();


                var opts = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                bool ExistIsEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", opts);

                _isEnterprise = ExistIsEnterprise;

                // isConfig is read from local storage only if the key exists. Otherwise it keeps
                // its default of false.
                var keyExists = await localStorage.ContainKeyAsync("isConfig");

                if (keyExists == true)
                {
                    var restored = await localStorage.GetItemAsync<bool>("isConfig");

                    isConfig = restored; ;

                }

                // The dropdown lists and the company are loaded before notloaded is cleared. This
                // way the form appears with its data sources and model already in place.
                await setDataForPage(selContact);


                // Delay for 1500 milliseconds (1.5 seconds)
                await Task.Delay(1500);

                // The 1.5-second wait above keeps the skeleton visible. Clearing notloaded and
                // calling StateHasChanged then swaps the skeleton for the form.
                notloaded = false;

                StateHasChanged();


            }
        }

        public async void setFocused(bool args)
        {

        }

        #region jobtitles
        /***********************************JobTitles******************************** */

        public async Task setJobTitles()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var jobTitles = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", opts);

            _jobTitles = new ObservableCollection<Job_Titles>(jobTitles);

        }

        /// <summary>
        /// After the job-title dialog closes, the list is reloaded and the new collection is handed
        /// to the dropdown field through triggerBinding2.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();

            jobTitleDD.triggerBinding2(this._jobTitles);
        }

        #endregion;

        #region regions


        /// <summary>
        /// Loads the regions into a new _regions collection.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var regions = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", opts);

            _regions = new ObservableCollection<Regions>(regions);

        }

        /// <summary>
        /// Reloads the regions and hands the new collection to regionDD.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {

            await setRegions();
            regionDD.triggerBinding2(this._regions);
        }

        #endregion;


        #region Departments

        /// <summary>
        /// Loads the departments into a new _departments collection.
        /// </summary>
        public async Task setDepartments()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var departments = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", opts);

            _departments = new ObservableCollection<Departments>(departments);

        }

        /// <summary>
        /// Reloads the departments and hands the new collection to departmentDD.
        /// </summary>
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(this._departments);
        }

        #endregion

        /// <summary>
        /// Fills the source for the default-phone dropdown from /GetDefaultContactPhones.
        /// </summary>
        public async Task setDefaultContactPhoneMethods()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var contPhoneMethods = await _httpClient.GetFromJsonAsync<List<DefaultContactsPhoneMethods>>("/GetDefaultContactPhones", opts);

            _defaultContactPhoneMethods = new ObservableCollection<DefaultContactsPhoneMethods>(contPhoneMethods);
        }

        /// <summary>
        /// Fills the source for the default-email dropdown from /GetDefaultContactEmails.
        /// </summary>
        public async Task setDefaultContactEmailMethods()
        {
            await httpService.setToken();

            var opts = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var contEmailMethods = await _httpClient.GetFromJsonAsync<List<DefaultContactsEmailMethods>>("/GetDefaultContactEmails", opts);

            _defaultContactEmailMethods = new ObservableCollection<DefaultContactsEmailMethods>(contEmailMethods);
        }

        /// <summary>
        /// Releases only the .NET object reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Empties every held collection and releases the object reference created on first render.
        /// Dispose below does the same steps, so either disposal path leaves the component in the
        /// same state.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();

            _taxCodes.Clear();

            _jobTitles.Clear();

            _regions.Clear();

            _departments.Clear();

            _defaultContactPhoneMethods.Clear();

            _defaultContactEmailMethods.Clear();

            CustomersSuppliers.Clear();

            HierarchyDefs.Clear();

            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }

        }


        public async void Dispose()
        {
            ActionItems.Clear();

            _taxCodes.Clear();

            _jobTitles.Clear();

            _regions.Clear();

            _departments.Clear();

            _defaultContactPhoneMethods.Clear();

            _defaultContactEmailMethods.Clear();

            CustomersSuppliers.Clear();

            HierarchyDefs.Clear();


            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }


        }

        /// <summary>
        /// Item type for countryPicker. ID is the long value the picker binds, and Text is what it
        /// shows.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// True until the first-render load finishes. While true, BuildRenderTree draws only the
        /// Skeleton.
        /// </summary>
        public bool notloaded { get; set; } = true;



    }
}
