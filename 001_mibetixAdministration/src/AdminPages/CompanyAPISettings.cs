/*
 * Blazor admin page at /Admin/CompanyAPISettings that loads the company record, shows a switch for
 * the company's API access flag, and posts the whole record back when the form is saved. Loading
 * starts on first render in OnAfterRenderAsync. It fills the action menu, asks the server whether
 * the company is enterprise, and reads an "isConfig" flag from local storage. It then loads
 * activity item types before the company record, waits 1.5 s, and clears notloaded so the form
 * replaces the skeleton. The render tree holds two toasts, an alert dialog and a spinner, and
 * captures each into a field that HandleValidSubmit uses to report the save result. Every HTTP
 * call first awaits httpService.setToken and uses the same JSON options, which preserve object
 * references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages
{
    [Route("/Admin/CompanyAPISettings")]
    public class CompanyAPISettings : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Hand-written render tree: each sequence number is fixed to its call site so the diffing
        /// algorithm can match frames between renders, so new frames need new numbers rather than
        /// renumbering existing ones. The component references captured here are null until the
        /// first render completes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Success toast: its CssClass ToastTop is coloured green in the style block below, and
            // it shows ToastContent for 1500 ms.
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", "ToastTop");
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
            builder.AddAttribute(7, "Content", ToastContent);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddAttribute(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddAttribute(14, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddAttribute(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // Assigns ToastObj once the toast is rendered; HandleValidSubmit null-checks it before
            // showing the success message.
            builder.AddComponentReferenceCapture(17, value => ToastObj = (SfToast)value);
            builder.CloseComponent();

            // Error toast, identical to the success toast except for CssClass ToastTopE
            // (orange-red in the style block) and the text in ToastContentE.
            builder.OpenComponent<SfToast>(18);
            builder.AddAttribute(19, "Title", "Info");
            builder.AddAttribute(20, "CssClass", "ToastTopE");
            builder.AddAttribute(21, "Timeout", 1500);
            builder.AddAttribute(22, "ShowCloseButton", true);
            builder.AddAttribute(23, "ShowProgressBar", true);
            builder.AddAttribute(24, "Icon", "e-meeting");
            builder.AddAttribute(25, "Content", ToastContentE);
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(27);
                toastBuilder.AddAttribute(28, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(29);
                    animationBuilder.AddAttribute(30, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(31);
                    animationBuilder.AddAttribute(32, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(33);
                toastBuilder.AddAttribute(34, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // ToastObjE is the toast HandleValidSubmit shows whenever saved is false.
            builder.AddComponentReferenceCapture(35, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // When the alert dialog closes it calls diagClosedAlert, which only re-renders this
            // page.
            builder.OpenComponent<AlertDialog>(36);
            builder.AddAttribute(37, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(38, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The target property holds the selector "#containerSpin", which matches this div.
            builder.AddMarkupContent(39, "<div id=\"containerSpin\"></div>");

            // Spinner of size 80 using a CubeLoader template. HandleValidSubmit shows it for the
            // length of a save through the SpinnerObj reference.
            builder.OpenComponent<SfSpinner>(40);
            builder.AddAttribute(41, "Size", "80");
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(43);
                spinnerBuilder.AddAttribute(44, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(45);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(46, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // notloaded stays true until the first-render loading in OnAfterRenderAsync and its
            // 1500 ms delay finish. Until then only the skeleton renders, so the form does not
            // exist and mainForm is not captured yet.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(47);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(48, "div");
                builder.AddAttribute(49, "id", "targetCompanyAPISettingsPage");

                builder.OpenComponent<EditForm>(50);
                // The form's model is whatever object PageData holds at render time;
                // setDataSources swaps in the object returned by the server.
                builder.AddAttribute(51, "Model", PageData);
                builder.AddAttribute(52, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(53, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                // keypressH only records that Enter was pressed, by setting avoidSaveOnEnter.
                builder.AddAttribute(54, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                builder.AddAttribute(55, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    // The validation outcome decides which callback runs on submit:
                    // HandleValidSubmit or HandleInValidSubmit.
                    formBuilder.OpenComponent<FluentValidator>(56);
                    formBuilder.CloseComponent();

                    formBuilder.OpenElement(57, "div");
                    formBuilder.AddAttribute(58, "class", "container-fluid");

                    formBuilder.AddMarkupContent(59,
                        "<div class=\"row mt-3\">" +
                        "<div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\">" +
                        "<h5>API Settings</h5>" +
                        "</div>" +
                        "</div>");

                    formBuilder.OpenElement(60, "div");
                    formBuilder.AddAttribute(61, "class", "row mt-3");
                    formBuilder.AddMarkupContent(62,
                        "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\">" +
                        "<div class=\"wizard-title \">Enable API:</div>" +
                        "</div>");

                    formBuilder.OpenElement(63, "div");
                    formBuilder.AddAttribute(64, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
                    // Manual two-way binding: Checked supplies the value, CheckedChanged writes
                    // the toggled value back into PageData.APIEnabled, and CheckedExpression
                    // identifies that field to the edit context.
                    formBuilder.OpenComponent<SfSwitch<bool?>>(65);
                    formBuilder.AddAttribute(66, "Checked", PageData.APIEnabled);
                    formBuilder.AddAttribute(67, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.APIEnabled = value));
                    formBuilder.AddAttribute(68, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.APIEnabled));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();

                    // The docs link shows only when APIEnabled is exactly true (null counts as
                    // off) and PageData.isEnterprise is true. For example, APIEnabled true with
                    // isEnterprise false shows the plan notice instead. This check reads the
                    // model's flag, not the _isEnterprise field loaded from /GetIsEnterprise.
                    if (PageData != null && PageData.APIEnabled == true && PageData.isEnterprise == true)
                    {
                        formBuilder.AddMarkupContent(69,
                            "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\">" +
                            "<div class=\"wizard-title \">The API swagger docs can be accessed at <a target=\"_blank\" href=\"https://api.service.example/swagger/index.html\">https://api.service.example/swagger/index.html</a></div>" +
                            "</div>");
                    }
                    else
                    {
                        formBuilder.AddMarkupContent(70,
                            "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\">" +
                            "<div class=\"wizard-title \">Enterprise plan is required to access the API - support@service.example</div>" +
                            "</div>");
                    }

                    formBuilder.CloseElement();

                    // Close, the validation summary and Save render only while _isEditing is
                    // false. OnParametersSetAsync copies that value from the cascading isEditing
                    // on every parameter update.
                    if (!_isEditing)
                    {
                        formBuilder.OpenComponent<SfButton>(71);
                        formBuilder.AddAttribute(72, "CssClass", "e-warning e-outline mr-2 mt-3");
                        // CloseAlert reports the close to the parent by invoking dialogClosed with
                        // true.
                        formBuilder.AddAttribute(73, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                        formBuilder.AddAttribute(74, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(75, "Close")));
                        formBuilder.CloseComponent();

                        formBuilder.OpenComponent<ValidationSummary>(76);
                        formBuilder.CloseComponent();
                        // A plain submit button, so clicking it runs the EditForm validation and
                        // then one of the two submit handlers.
                        formBuilder.AddMarkupContent(77, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                builder.AddComponentReferenceCapture(78, value => mainForm = (EditForm)value);
                builder.CloseComponent();

                builder.CloseElement();
            }

            // Page-wide styles: ToastTop and ToastTopE give the two toasts their green and
            // orange-red backgrounds, and wizard-title makes the labels white.
            builder.AddMarkupContent(79, @"<style>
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

    td {
        padding: 4px;
    }

    .wizard-title {
        color: white;
    }

    .e-edit-06::before {
        content: '\e7a3';
    }
    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }

    .e-plus::before {
        content: '\e7f9';
    }
</style>");
        }

        /// <summary>
        /// These texts are fixed; the render tree passes them as the Content of the success and
        /// error toasts.
        /// </summary>
        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// Created on first render; Dispose, DisposeAsync and DisposeOld each release it if it is
        /// set.
        /// </summary>
        private DotNetObjectReference<CompanyAPISettings> ObjectReference;
        SfToast? ToastObj;
        SfToast? ToastObjE;

        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }


        /// <summary>
        /// Invoked with a null-conditional call, so a parent that leaves it unset is tolerated.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        [Inject]
        public IJSRuntime JsRuntime { get; set; }




        /// <summary>
        /// Read only once, on first render, where it seeds isVisEx; later changes to this parameter
        /// are not copied.
        /// </summary>
        [Parameter]
        public bool isVisExp {
            get;
            set;
        }
        public SfDropDownList<int, ReduceInvMethods>? reduceonDD;
        public SfDropDownList<int?, TaxCodes>? TaxCodeDD;

        [CascadingParameter(Name = "configItems")] private controlsConfigTemp? ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] string? layoutID { get; set; }
        /// <summary>
        /// Copied into _isEditing in OnParametersSetAsync; the render tree reads the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }

        [Parameter] public Action<bool, string>? expanderChanged{ get; set; }
        [Parameter] public Action<bool>? tabRefresh { get; set; }


        SfButton? editBut;


        /// <summary>
        /// Ignores its argument and only asks for a re-render.
        /// </summary>
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        #region Declaration
        string? textVal { get; set; }




        public ObservableCollection<inheritenceData>? inhData { get; set; }


        #endregion

        #region Initialization
        /// <summary>
        /// Controls whether the Close, validation summary and Save controls are rendered.
        /// </summary>
        bool _isEditing { get; set; }
        /// <summary>
        /// Set once, on first render, from the boolean returned by /GetIsEnterprise.
        /// </summary>
        bool _isEnterprise { get; set; }

        [Inject] public PermissionsMethodsClient? permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Parameter] public Action<bool>? contactCreated { get; set; }

        CompanyChangeLogo? _CompanyChangeLogo;
        [Inject] public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Filled by loadActionList on first render and cleared on disposal.
        /// </summary>
        public List<DropDownMenuItem>? ActionItems = new List<DropDownMenuItem>();
        #endregion

        #region Action Starters
        AlertDialog? AlertDialogs;


        /// <summary>
        /// Makes the edit context re-check one property of PageData: it marks that field as changed
        /// and then raises a validation-state change so messages re-render. fieldN must match a
        /// property name on Companies exactly.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            var fieldIdentifier = new FieldIdentifier(PageData, fieldN);

            args.NotifyFieldChanged(fieldIdentifier);

            args.NotifyValidationStateChanged();

        }





        #region other



        private async void onRowUsersChange(int args)
        {
        }


        DropDownListField<Job_Titles>? jobTitleDD;

        DropDownListField<Regions>? regionDD;

        DropDownListField<Departments>? departmentDD;

        #endregion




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

        #endregion

        /// <summary>
        /// The bool argument is ignored; the method only refreshes the page after the alert dialog
        /// closes.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {



            StateHasChanged();
        }

        /// <summary>
        /// Like diagClosedAlert, it ignores its argument and only re-renders.
        /// </summary>
        public async void diagChangeClosedAlert(bool args)
        {



            StateHasChanged();
        }






        #region actions


        SfDialog? DialogObj;



        /// <summary>
        /// Replaces _actItemTypes with the list from /GetActItemTypes. The options keep property
        /// names case-sensitive, resolve $id/$ref reference metadata, and allow nesting up to 128
        /// levels. A newly constructed CancellationToken can never be cancelled.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, cancellationToken);
        }







        #endregion
        #region ContentData

        #endregion
        /// <summary>
        /// Cleared on disposal and reloaded by setActItemTypes, both at startup and after the
        /// item-type dialogs close.
        /// </summary>
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();

        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();

        #region Closers

        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed?.Invoke(true);

        }




        /// <summary>
        /// Reloads the activity item types after their dialog closes; the bool argument is not
        /// read.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();
        }







        public async void taxcodesDialogClosed(bool args)
        {
        }
        #endregion
        #region action
        #endregion
        /// <summary>
        /// Starts as an empty Companies so the form has a non-null model before loading.
        /// setDataSources and clearDataSource replace it.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();


        EditForm? mainForm;
        SfCheckBox<Boolean>? expanderCheckbox;
        public Boolean Checked { get; set; } = true;
        SfDropDownList<long, CountryListItem>? countryPicker;

        public Companies pageDataEntity;

        public ValidationMessage<Companies>? valMessage;

        SfSpinner? SpinnerObj;

        public bool isLookingUp;
        public bool CanRenderDetails;
        bool selDD;
        int?[] selectVals;
        public bool isConfig;


        /// <summary>
        /// Flow: show the spinner, post PageData, pick a toast from the result, wait 500 ms, then
        /// hide the spinner. This is async void, so exceptions thrown outside the try block are not
        /// returned to the caller.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }






            // Starts false, so an exception at any point inside the try block leads to the error
            // toast.
            bool saved = false;
            try
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();

                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;


                // Uses the same options as the loads; with ReferenceHandler.Preserve the body
                // carries $id/$ref metadata for shared objects.
                var res = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, options, cancellationToken);

                // The response body must be a JSON boolean. False shows the error toast and true
                // shows the success toast. An error status, a body that is not a boolean or a
                // failed request also shows the error toast.
                saved = res.IsSuccessStatusCode && await res.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception ex)
            {
                // Only the message is written to the console, and the flow continues to the error
                // toast.
                Console.WriteLine(ex.Message);
            }

            if (!saved)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {

                if (ToastObj != null)
                {
                    await ToastObj.ShowAsync();
                }
            }

            // Holds the spinner for 500 ms after the toast appears, before hiding it.
            await Task.Delay(500);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }








            Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {



            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Becomes true on the first Enter key press in the form and is not reset anywhere in this
        /// class.
        /// </summary>
        bool avoidSaveOnEnter = false;

        /// <summary>
        /// Compares the key name to "Enter" exactly; other keys leave the flag unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        #region ObjectedParams

        #endregion
        [Parameter] public bool ExpanderChangedd { get; set; }


        /// <summary>
        /// Passed to setDataForPage on first render; clearDataSource replaces it with an empty
        /// Companies.
        /// </summary>
        [Parameter]
        public Companies selContact { get; set; }
        /// <summary>
        /// Does nothing; all loading happens in OnAfterRenderAsync on first render.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {





        }


        #region loaders

        #endregion
        #region GridProps
        #endregion
        public ScreenSizeJSInterop? JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS it always opens the link in the same window through JS and ignores
        /// openInNewTab. Elsewhere, openInNewTab true opens a new tab through JS. For example, a
        /// desktop call with openInNewTab false uses NavigationManager, with neither a forced
        /// reload nor a history replace.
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


        #region setting
        public async void tabSelected()
        {

        }

        /// <summary>
        /// CSS selector for the div added in the render tree.
        /// </summary>
        string target { get; set; } = "#containerSpin";

        #region ControlChanges



        /// <summary>
        /// Row type for countryPicker, which is keyed by the long ID and shows Text.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string? Text { get; set; }



        }

        /// <summary>
        /// Builds a fresh Countries object rather than editing the existing one. It sets "£" for
        /// the UK and "$" for Australia, Canada and the US; any other country leaves the currency
        /// character at its default. args.Value must not be null, because converting a null long?
        /// to long throws InvalidOperationException.
        /// </summary>
        public async void countryValChange(ChangeEventArgs<long?, Countries> args)
        {
            var countryitem = new Countries();

            if (args.Value == (long)CountriesEnum.UK)
            {
                countryitem.CountryCurrencyCharacter = "£";
            }
            if (args.Value == (long)CountriesEnum.Australia)
            {
                countryitem.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                countryitem.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.US)
            {
                countryitem.CountryCurrencyCharacter = "$";
            }


            countryitem.CountryID = (long)args.Value;
            // Replaces the company's country object as a whole, so any other fields of the
            // previous country object are dropped.
            PageData.CompanyCountry = countryitem;

        }








        #endregion
        #region refreshers
        public async void tabSelectedReload()
        {

        }

        #endregion

        #endregion

        #region ComplexActions

        /// <summary>
        /// Gates the skeleton versus the form in BuildRenderTree and is cleared once, at the end of
        /// first-render loading.
        /// </summary>
        public bool notloaded { get; set; } = true;
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// The order matters: lookup lists load before the company record, so by the time PageData
        /// arrives its drop-downs already have sources. Failures in either load propagate to the
        /// caller; on success it returns true.
        /// </summary>
        public async Task<bool> setDataForPage(mibetix.shared.ModelsAuthCore.Companies selectedContacts)
        {
            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();

            return true;
        }

        /// <summary>
        /// Runs on each parameter update, so a new cascading isEditing value shows or hides the
        /// Save controls on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }




        #region getList

        #endregion
        #region setList
        /// <summary>
        /// Replaces PageData with the company returned by /GetAllCompany and re-renders so the form
        /// binds to the new object.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cancellationToken);

            StateHasChanged();

            return true;
        }


        #endregion





        #endregion

        #region startups

        /// <summary>
        /// Loads only the activity item types before returning true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {

            await setActItemTypes();

            return true;
        }





        /// <summary>
        /// Assigns one new empty instance to both selContact and PageData, so until one of them is
        /// reassigned they refer to the same object.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();
            PageData = selContact;

        }

        public bool firstNameField { get; set; }

        public bool isVisEx { get; set; }




        /// <summary>
        /// Flips isVisEx instead of copying args.Checked, so it stays correct only while each
        /// change alternates. It passes args.Checked and a fixed identifier string to
        /// expanderChanged.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;
            expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");

            StateHasChanged();

        }








        /// <summary>
        /// Runs its body only on the first render. Steps: create the object reference, seed
        /// isVisEx, fill the action menu, fetch the enterprise flag, read isConfig, load the page
        /// data, wait 1500 ms, then clear notloaded and re-render.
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

                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();

                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                // Expects a bare JSON boolean in the response body.
                var id = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options, cancellationToken);
                _isEnterprise = id;



                // isConfig keeps its default false unless the local storage key exists.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var id4 = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = id4;
                }

                await setDataForPage(selContact);



                // The form appears at least 1500 ms after the data has loaded.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();

            }
        }


        public async void setFocused(bool args)
        {
        }

        #endregion
        #region SecondaryActionStarters

        /// <summary>
        /// Builds a new ObservableCollection from the response. If the endpoint returns JSON null,
        /// the constructor throws ArgumentNullException.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            List<Job_Titles> temTax = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, cancellationToken);

            _jobTitles = new ObservableCollection<Job_Titles>(temTax);
        }
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();

        /// <summary>
        /// The reload must finish before triggerBinding2, so the drop-down receives the new
        /// collection instance rather than the one just replaced.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }


        /// <summary>
        /// Same pattern as setJobTitles, loading from /GetRegions into a new _regions collection.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            List<Regions> temTax = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, cancellationToken);

            _regions = new ObservableCollection<Regions>(temTax);
        }
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        /// <summary>
        /// Reloads regions, then hands the new collection to regionDD.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }


        /// <summary>
        /// Same pattern as setJobTitles, loading from /GetDepartments into a new _departments
        /// collection.
        /// </summary>
        public async Task setDepartments()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            List<Departments> temTax = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, cancellationToken);

            _departments = new ObservableCollection<Departments>(temTax);
        }
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        /// <summary>
        /// Same effect as acttypesDialogClosed: reloads activity item types and ignores the
        /// argument.
        /// </summary>
        public async void actitemTypeDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        /// <summary>
        /// Reloads departments, then hands the new collection to departmentDD.
        /// </summary>
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }
        #endregion

        #region Complex

        #endregion



        #region DataGrids

        #endregion
        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();

        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();
        #region End

        public string defVal = "";
        public string nameOfString = "";


        #region Script

        #endregion

        /// <summary>
        /// Releases only the object reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Empties every lookup collection and the action list, then releases the object reference.
        /// inhData is the only collection that gets a null check.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _actItemTypes.Clear();
            _taxCodes.Clear();
            if (inhData != null)
            {
                inhData.Clear();
            }
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Performs the same steps as DisposeAsync synchronously; it awaits nothing despite being
        /// declared async.
        /// </summary>
        public async void Dispose()
        {
            ActionItems.Clear();
            _actItemTypes.Clear();
            _taxCodes.Clear();
            if (inhData != null)
            {
                inhData.Clear();
            }
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Appends to ActionItems without clearing it first, so each extra call would add the two
        /// items again; it runs once, on first render.
        /// </summary>
        private async Task loadActionList()
        {




            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });

            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });



            StateHasChanged();
        }
        /// <summary>
        /// Matches menu items by their Text, so this comparison must stay identical to the text
        /// added in loadActionList; other items take no branch here.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {

            if (args.Item.Text == "Change Logo")
            {

                _CompanyChangeLogo.openDialog();

            }



        }
    }
}
