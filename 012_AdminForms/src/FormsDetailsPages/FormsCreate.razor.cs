/*
 * Runs a modal dialog that creates a custom form record, with its markup written by hand in a
 * render tree. A parent calls openDialog, which shows the dialog and loads a blank
 * CustomFormDetails from /CreateNewCustomForm into PageData. The EditForm binds to PageData, and
 * the form-type dropdown sets the form-kind flags through formtypechange. A valid submit posts
 * PageData to /CreateForm, hides the dialog and passes the server's returned record to
 * contactCreated. After the first render the component fetches profile data and a forms status
 * flag, and that flag decides whether a page-number field is drawn.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsAuthCore;
using RenameField = mibetix.shared.ModelsCore.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Inputs;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;

using System.Net.Http;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsEx.Bing;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;

namespace mibetix.MelbeVik.Pages.AdminForms.FormsDetailsPages
{
    /// <summary>
    /// The dialog starts with Visible false, so opening this route alone shows nothing until
    /// something calls openDialog.
    /// </summary>
    [Route("/Admin/FormsDetailsPages/FormsCreate")]

    public class FormsCreate : ComponentBase, IDisposable, IAsyncDisposable {
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        public IConfiguration configuration { get; set; }
        /// <summary>
        /// Stays null until the first OnAfterRenderAsync creates it, which is why each dispose
        /// method checks for null first.
        /// </summary>
        private DotNetObjectReference<FormsCreate> ObjectReference;
        /// <summary>
        /// Both cascaded lists are handed unchanged to the text and numeric field components,
        /// together with each field's default label text.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }
 

        /// <summary>
        /// The only call site passes true and the record read back from /CreateForm, after a
        /// successful post; a failed post never invokes it.
        /// </summary>
        [Parameter] public Action<bool,CustomFormDetails> contactCreated { get; set; }
        /// <summary>
        /// Although this is a parameter, OnAfterRenderAsync overwrites it on first render with the
        /// profile fetched from /getProfileData.
        /// </summary>
        [Parameter] public ProfileData profileData { get; set; }

        public ProfileData profileData2 { get; set; }
        public bool firstNameField {get;set;}

        /// <summary>
        /// Shows the dialog before the data arrives, so the form first renders with whatever
        /// PageData already holds: an empty CustomFormDetails on the first open, or the previous
        /// record on a later one. The StateHasChanged at the end re-renders with the new record.
        /// Because the method is async void, callers cannot await it or observe when loading
        /// finishes.
        /// </summary>
        public async void openDialog()
        {

            await DialogObj.ShowAsync();
            lookupAddress = "";


            // Every request in this component is preceded by this call.
            await httpService.setToken();
            // ReferenceHandler.Preserve makes the JSON carry $id and $ref metadata, so the server
            // must use the same setting for the object graph to round-trip. MaxDepth 128 allows
            // deeper nesting than the serializer's default of 64.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // GetFromJsonAsync throws on a non-success status code, so the steps after it run only
            // when the fetch succeeds.
            pageDataEntity = await _httpClient.GetFromJsonAsync<CustomFormDetails>("/CreateNewCustomForm", options);

            await setDropDowns(PageData);

            // From here on, pageDataEntity and PageData refer to the same object. EditForm then
            // sees a new Model and builds a fresh EditContext, which drops validation state left
            // from the previous record.
            PageData = pageDataEntity;
            StateHasChanged();
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Reached through EditForm's OnValidSubmit, so it runs only after the EditContext has
        /// validated PageData without errors.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            var optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // The whole PageData is posted, including the form-kind flags that formtypechange set;
            // formType itself is not part of it.
            var resp = await _httpClient.PostAsJsonAsync("/CreateForm", PageData, optionsy);
            // On a failed response the dialog stays open and no callback fires, so the user can
            // correct the form and submit again.
            if (!resp.IsSuccessStatusCode)
                return;

            var d = await resp.Content.ReadFromJsonAsync<CustomFormDetails>(optionsy);

            // The dialog is hidden before the parent is notified, so the parent's handler runs
            // with the dialog already closed.
            await DialogObj.HideAsync();
            contactCreated?.Invoke(true, d);

            Console.WriteLine("OnValidSubmit");
        }


        /// <summary>
        /// Wired to the AlertDialog's dialogClosed parameter; it only triggers a re-render.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Clears all nine form-kind flags and then sets the one that matches the selected ID, so
        /// for values 0 to 8 exactly one flag is true. For null or any other value, all nine stay
        /// false. Example: choosing 1 sets IsCustomJobForm and also ViewFormInJobDetails, which
        /// ticks the "Visible on Job" checkbox on the next render. Switching afterwards to 2 sets
        /// IsCustomInvoiceForm but leaves ViewFormInJobDetails true, because that flag is never
        /// cleared here.
        /// </summary>
        public async void formtypechange(ChangeEventArgs<int?, mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.CustomFormTypes> args)
        {

            PageData.IsCustomQuoteForm = false;
            PageData.IsCustomJobForm = false;
            PageData.IsCustomInvoiceForm = false;
            PageData.IsCustomReceiptForm = false;
            PageData.IsCustomPurchaseForm = false;
            PageData.IsCustomCreditForm = false;
            PageData.IsCustomSalesInvoiceForm = false;
            PageData.IsCustomUserForm = false;
            PageData.IsCustomAssetForm = false;

            // args.Value is an int?, and comparing null with a number is false, so a cleared
            // selection matches none of these branches.
            if (args.Value == 0)
                PageData.IsCustomQuoteForm = true;

            if (args.Value == 1)
            {
                PageData.IsCustomJobForm = true;
                PageData.ViewFormInJobDetails = true;
            }

            if (args.Value == 2)
                PageData.IsCustomInvoiceForm = true;

            if (args.Value == 3)
                PageData.IsCustomReceiptForm = true;

            if (args.Value == 4)
                PageData.IsCustomPurchaseForm = true;

            if (args.Value == 5)
                PageData.IsCustomCreditForm = true;

            if (args.Value == 6)
                PageData.IsCustomSalesInvoiceForm = true;

            if (args.Value == 7)
                PageData.IsCustomUserForm = true;

            if (args.Value == 8)
                PageData.IsCustomAssetForm = true;
          
        }

        /// <summary>
        /// Only logs; the messages the user sees come from the ValidationSummary in the form.
        /// </summary>
        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }


        [CascadingParameter] private System.Threading.Tasks.Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState> authenticationStateTask { get; set; }
        protected override async Task OnInitializedAsync()
        {

        }

        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
        {
            {"class", "tooltip_style"},
            {"autocorrect", "off" },
            {"spellcheck", "false" },
            {"autocomplete", "new-password" },
        };


        /// <summary>
        /// Both fetches happen only on the first render. No StateHasChanged follows them, so a new
        /// formsstatus value changes the markup only at the next render, for example the one
        /// openDialog triggers.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", options);

                await httpService.setToken();
                options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // formsstatus is static, so the value fetched by one instance is also what every
                // other instance of this component reads.
                formsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetFormsStatus", options);
            }
        }

        public async Task setDropDowns(CustomFormDetails d)
        {

        }

        /// <summary>
        /// Handed to the field components as blurredPassMS. Given the name of a PageData property,
        /// it tells the EditContext that this field changed and that validation state changed, so
        /// that field's validation runs and the shown messages refresh. A null name does nothing.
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

        public async void setFocused(bool args)
        {
        }


        public void editSpare1Item(string args)
        {
         
        }

        public void editSpare2Item(string args)
        {
            
        }

        public void editSpare3Item(string args)
        {

        }

        public void editSpare4Item(string args)
        {

        }

        public async void diagClosed(bool args)
        {

            await setDropDowns(PageData);
        
        }

        /// <summary>
        /// Sequence numbers are literal constants in source order, and Blazor's diffing matches
        /// elements by them, so new entries need their own fixed numbers rather than computed ones.
        /// The tree holds the AlertDialog, then a div hosting the SfDialog with the EditForm, then
        /// a style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            // Reference captures run after the component is rendered, so AlertDialogs, mainForm,
            // defaultFormTypeDD and DialogObj are all null before the first render.
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n\n");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "id", "targetFormCreate");
            builder.OpenComponent<SfDialog>(6);
            // Comes from the zindex parameter, which defaults to 998.
            builder.AddComponentParameter(7, "ZIndex", zindex);
            builder.AddComponentParameter(8, "Height", "100%");
            builder.AddComponentParameter(9, "Width", "100%");
            builder.AddComponentParameter(10, "Visible", false);
            builder.AddComponentParameter(11, "IsModal", true);
            builder.AddComponentParameter(12, "ShowCloseIcon", true);
            // Header, Content and position are passed to the dialog as child templates rather than
            // as plain parameters.
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(14);
                dialogBuilder.AddAttribute(15, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(16, "<div style=\"text-align: left;font-weight:350;\">Create Form</div>");
                }));
                dialogBuilder.AddAttribute(17, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<EditForm>(18);
                    // Binding to PageData means openDialog's replacement of the object swaps the
                    // form's model on the next render.
                    contentBuilder.AddComponentParameter(19, "Model", PageData);
                    // HandleValidSubmit takes no parameters, so the EditContext argument is
                    // dropped when the callback fires.
                    contentBuilder.AddComponentParameter(20, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new System.Action(HandleValidSubmit)));
                    contentBuilder.AddComponentParameter(21, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new System.Action(HandleInValidSubmit)));
                    contentBuilder.AddAttribute(22, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        formBuilder.OpenComponent<FluentValidator>(23);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(24, "\n                    ");

                        // The selected value is bound two-way to formType, which starts at 0. The
                        // form-kind flags on PageData change only when the ValueChange event
                        // reaches formtypechange, not from the initial value.
                        formBuilder.OpenComponent<SfDropDownList<int?, CustomFormTypes>>(25);
                        formBuilder.AddComponentParameter(26, "EnableVirtualization", false);
                        formBuilder.AddComponentParameter(27, "Width", "calc(100%)");
                        formBuilder.AddComponentParameter(28, "FloatLabelType", FloatLabelType.Auto);
                        formBuilder.AddComponentParameter(29, "Placeholder", "Type of custom form to create");
                        // The items come from the loaded record, so the list is whatever an empty
                        // CustomFormDetails provides until openDialog has finished fetching.
                        formBuilder.AddComponentParameter(30, "DataSource", PageData.DefaultFormTypes);
                        formBuilder.AddComponentParameter(31, "Value", formType);
                        formBuilder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { formType = value; }));
                        formBuilder.AddComponentParameter(33, "ValueExpression", (Expression<Func<int?>>)(() => formType));
                        formBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(ddBuilder =>
                        {
                            ddBuilder.OpenComponent<DropDownListEvents<int?, CustomFormTypes>>(35);
                            ddBuilder.AddComponentParameter(36, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int?, CustomFormTypes>>(this, new Action<ChangeEventArgs<int?, CustomFormTypes>>(formtypechange)));
                            ddBuilder.CloseComponent();
                            ddBuilder.AddMarkupContent(37, "\n                        ");
                            // Each item's ID becomes the dropdown value and its Text becomes the
                            // label shown to the user.
                            ddBuilder.OpenComponent<DropDownListFieldSettings>(38);
                            ddBuilder.AddComponentParameter(39, "Value", "ID");
                            ddBuilder.AddComponentParameter(40, "Text", "Text");
                            ddBuilder.CloseComponent();
                        }));
                        formBuilder.AddComponentReferenceCapture(41, value => defaultFormTypeDD = (SfDropDownList<int?, CustomFormTypes>)value);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(42, "\n                    ");

                        // Two-way binding to TitleText happens through CustomTextValue and
                        // CustomTextValueChanged. setMessageStore is passed so the field can
                        // request validation of its property.
                        formBuilder.OpenComponent<TextboxField>(43);
                        formBuilder.AddComponentParameter(44, "entityType", PageData.GetType());
                        formBuilder.AddComponentParameter(45, "regionalVocab", regionalVocab);
                        formBuilder.AddComponentParameter(46, "renameFields", renameFields);
                        formBuilder.AddComponentParameter(47, "nameOfString", nameof(PageData.TitleText));
                        formBuilder.AddComponentParameter(48, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        formBuilder.AddComponentParameter(49, "defaultNameOfString", "Title");
                        formBuilder.AddComponentParameter(50, "CustomTextValue", PageData.TitleText);
                        formBuilder.AddComponentParameter(51, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { PageData.TitleText = value; }));
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(52, "\n                    ");

                        // The value is a nullable bool, and formtypechange also writes it when the
                        // job form type is chosen.
                        formBuilder.OpenComponent<SfCheckBox<bool?>>(53);
                        formBuilder.AddComponentParameter(54, "Disabled", false);
                        formBuilder.AddComponentParameter(55, "Label", "Visisble on Job");
                        formBuilder.AddComponentParameter(56, "Checked", PageData.ViewFormInJobDetails);
                        formBuilder.AddComponentParameter(57, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, (bool? value) => { PageData.ViewFormInJobDetails = value; }));
                        formBuilder.AddComponentParameter(58, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.ViewFormInJobDetails));
                        formBuilder.CloseComponent();

                        // Reads the static flag fetched after the first render, so the page-number
                        // field is absent until that fetch has returned and the tree has
                        // re-rendered.
                        if (formsstatus)
                        {
                            formBuilder.OpenComponent<NumericFieldInt>(59);
                            formBuilder.AddComponentParameter(60, "TTContent", "Paging is based on the form and the job type.");
                            formBuilder.AddComponentParameter(61, "entityType", PageData.GetType());
                            formBuilder.AddComponentParameter(62, "isReadOnly", false);
                            formBuilder.AddComponentParameter(63, "regionalVocab", regionalVocab);
                            formBuilder.AddComponentParameter(64, "renameFields", renameFields);
                            formBuilder.AddComponentParameter(65, "nameOfString", nameof(PageData.PrefIndex));
                            formBuilder.AddComponentParameter(66, "defaultNameOfString", "Page Number");
                            formBuilder.AddComponentParameter(67, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                            formBuilder.AddComponentParameter(68, "CustomNumericValue", PageData.PrefIndex);
                            // The lambda writes straight into PageData, so the entered page number
                            // is posted with the rest of the record.
                            formBuilder.AddComponentParameter(69, "CustomNumericValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { PageData.PrefIndex = value; }));
                            formBuilder.CloseComponent();
                        }

                        formBuilder.OpenComponent<ValidationSummary>(70);
                        formBuilder.CloseComponent();
                        // A plain submit button, so clicking it makes EditForm validate and then
                        // call either the valid or the invalid handler.
                        formBuilder.AddMarkupContent(71, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }));
                    contentBuilder.AddComponentReferenceCapture(72, value => mainForm = (EditForm)value);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(73, "\n        ");
                dialogBuilder.OpenComponent<DialogPositionData>(74);
                dialogBuilder.AddComponentParameter(75, "X", "right");
                dialogBuilder.AddComponentParameter(76, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            // openDialog and HandleValidSubmit call methods on DialogObj, so they need this
            // capture to have run.
            builder.AddComponentReferenceCapture(77, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(78, "\n\n");
            // These rules are emitted as a global style element, so they also affect html, body
            // and any #container on the page while this component is shown.
            builder.AddMarkupContent(79, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassConC {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        [Parameter] public double zindex { get; set; } = 998;
        private AlertDialog AlertDialogs;
        protected SfAutoComplete<string, AddressData> AutoCustomerAddress;

        private CustomersCreate custCreateDialog;

        private SfDialog DialogObj;
        private EditForm mainForm;
        public SfDropDownList<int?, CustomFormTypes> defaultFormTypeDD;
        private SpareDDDialog<SpareDropdownValues> SpareDDDialogs;
        DropDownListField<SpareDropdownValues> spareDD1;
        DropDownListField<SpareDropdownValues> spareDD2;
        DropDownListField<SpareDropdownValues> spareDD3;
        DropDownListField<SpareDropdownValues> spareDD4;
        public int? formType = 0;
        public CustomFormDetails pageDataEntity;
        /// <summary>
        /// Starts as a non-null empty record so the first render can read DefaultFormTypes, call
        /// GetType and bind fields before any data has been loaded.
        /// </summary>
        public CustomFormDetails PageData { get; set; } = new CustomFormDetails();
        /// <summary>
        /// Static fields are shared by every instance of this component in the process. Of these,
        /// only formsstatus is read or written in this class.
        /// </summary>
        static bool invstatus = false;
        static bool eststatus = false;
        static bool projstatus = false;
        static bool assstatus = false;
        static bool aistatus = false;
        static bool formsstatus = false;
        static bool psstatus = false;
        static bool tsstatus = false;
        static bool repstatus = false;
        static bool cpstatus = false;
        static bool omstatus = false;
        static bool sostatus = false;
        static bool contstatus = false;

        public string Xvalue = "center";
        public string Yvalue = "center";
        protected string lookupAddress { get; set; }
        public bool Checked { get; set; } = true;
        private List<AddressData> addressLists = new List<AddressData>();

        Type curType;


        #region dispose

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases the same JS interop reference as Dispose. DotNetObjectReference.Dispose is
        /// synchronous, so nothing is awaited here.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #endregion
    }
}
