/*
 * Shows a modal dialog that edits a user's offline mobile settings, held in a ProfileData, and
 * saves them to the server. A caller passes a ProfileData to openDialog. That call makes it the
 * form model through setDataForPage and setDataSources, then shows the dialog. The first render
 * waits 1500 ms and then clears notloaded, which switches the dialog content from a skeleton to
 * the form that BuildFormContent builds. A valid submit PUTs PageData to /UpdateUser, shows the
 * error toast when the result is false, reports back through additionalDetailsCreated and hides
 * the dialog. Closing the dialog reports through dialogClosed.
 */
using System.Dynamic;
using System.Security;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using EditContext = Microsoft.AspNetCore.Components.Forms.EditContext;
using FieldIdentifier = Microsoft.AspNetCore.Components.Forms.FieldIdentifier;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using ValidationMessage = Microsoft.AspNetCore.Components.Forms.ValidationMessage<mibetix.shared.ModelsAuthCore.ProfileData>;
using System.Text.Json;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    [Route("/Work/UsersPages/UsersOfflineMobilePage")]
    public class UsersOfflineMobilePage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Only setToken is used from this service. HandleValidSubmit awaits it before it sends the
        /// save request.
        /// </summary>
        [Inject] HttpService httpService { get; set; }
        /// <summary>
        /// Created on the first render. DisposeOld, Dispose and DisposeAsync each dispose it.
        /// </summary>
        private DotNetObjectReference<UsersOfflineMobilePage> ObjectReference;

        /// <summary>
        /// Sends the save request. The relative "/UpdateUser" URI resolves against this client's
        /// BaseAddress.
        /// </summary>
        [Inject] HttpClient _httpClient { get; set; }
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree. When that alert closes, it calls
        /// diagClosedAlert.
        /// </summary>
        private AlertDialog AlertDialogs;

        /// <summary>
        /// Only ToastContentE is bound to a rendered toast. No success toast is built from this
        /// text.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// Null until the first render assigns it. HandleValidSubmit can use it because the form,
        /// and so a submit, only exists inside the rendered dialog.
        /// </summary>
        private SfToast ToastObjE;

        /// <summary>
        /// Assigned by reference capture during render. openDialog and HandleValidSubmit call it,
        /// so neither can run before the first render has finished.
        /// </summary>
        private SfDialog DialogObj;

        private EditForm mainForm;

        private SfCheckBox<bool?> expanderCheckbox;

        public ProfileData pageDataEntity;
        public ValidationMessage valMessage;

        /// <summary>
        /// The EditForm model and the single store that every field reads and writes through its
        /// valueChanged lambda. setDataSources replaces the whole instance rather than copying
        /// values into it.
        /// </summary>
        public ProfileData PageData { get; set; } = new ProfileData();


        /// <summary>
        /// Passed unchanged to every field so it can resolve its label. regionalVocab at its
        /// declaration is passed the same way.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
        private SfSpinner SpinnerObj;

        private NominalsDDDialog<NominalCodes> nominalCodesDialog;

        private bool selDD;

        private int?[] selectVals;

        [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Read only once: the first render copies it into isVisEx.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }

        private string target { get; set; } = "#containerSpin";
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
        /// <summary>
        /// Copied into _isEditing by OnParametersSetAsync each time parameters are set. The form
        /// therefore follows the cascading value after each parent render.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        /// <summary>
        /// This callback, and the other Action parameters it invokes, are called without null
        /// checks, so the host must supply each one.
        /// </summary>
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// When true, the field helpers render no inputs, and the validation summary and Save
        /// button are left out.
        /// </summary>
        private bool _isEditing { get; set; }
        /// <summary>
        /// Sent back to the parent with the checkbox state through expanderChanged, so the parent
        /// can tell which panel changed.
        /// </summary>
        [Parameter] public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }


        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }

        //MiniHierarchyDefinitions
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        [Parameter] public Action<bool> contactCreated { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; }
        /// <summary>
        /// Set from isVisExp on the first render. After that, exvisCheckChanged flips it.
        /// </summary>
        public bool isVisEx { get; set; }

        public string defVal = "";

        public string nameOfString = "";

        /// <summary>
        /// Stays true until 1500 ms after the first render. While it is true, the dialog content
        /// shows a Skeleton instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();


        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        public bool Checked { get; set; } = true;

        private string textVal { get; set; }

        /// <summary>
        /// Each field receives this as blurredPassMS. It builds a FieldIdentifier on PageData for
        /// the named property, for example "IsFormRequired". It then notifies the edit context, so
        /// validators such as FluentValidator can re-check that field and the summary can redraw. A
        /// null field name does nothing. The identifier assumes the form model is PageData.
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
        /// Wired to the SfDialog Closed event. It fires whether the dialog is hidden by the close
        /// icon or by HandleValidSubmit.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }


        async void onRowUsersChange(int args)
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
        /// Re-renders this component after the alert dialog reports that it closed.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// The new model is set before the dialog is shown, so the dialog never opens on the
        /// previous user's values.
        /// </summary>
        public async void openDialog(ProfileData ro)
        {

            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Wrapped as a plain Action in the EditForm callback, so the form does not wait for this
        /// save to finish.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // Awaited first so the token step has finished before the PUT goes out.
            await httpService.setToken();
            // A default token that is never cancelled. The request is bounded only by the
            // HttpClient Timeout.
            var cancellationToken = new CancellationToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 
            };
            // The request PUTs the whole PageData to /UpdateUser and reads the response body as a
            // bool. Both directions use the same options: ReferenceHandler.Preserve writes and
            // expects $id/$ref metadata, and case-sensitive property names mean the server's JSON
            // names must match exactly. An error status, a failed request or a body that is not a
            // JSON bool counts as a false result.
            bool result;
            try
            {
                var response = await _httpClient.PutAsJsonAsync("/UpdateUser", PageData, optionsy, cancellationToken);
                result = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(optionsy);
            }
            catch (Exception)
            {
                result = false;
            }
            // Only a false result shows a toast. A successful save closes the dialog without a
            // message.
            if (!(result))
            {
                await ToastObjE.ShowAsync();
            }
            // Runs after both success and failure, so the parent is told to refresh and the dialog
            // hides even when the save failed.
            additionalDetailsCreated(true);
            await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Runs when the EditForm finds validation errors. The dialog stays open and
        /// ValidationSummary lists the messages.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        private bool avoidSaveOnEnter;

        /// <summary>
        /// Passed to EditForm as an extra onkeypress attribute, so it runs for key presses inside
        /// the form element. Enter sets avoidSaveOnEnter and nothing else here reads or resets it.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }



        [CascadingParameter] private System.Threading.Tasks.Task<AuthenticationState> authenticationStateTask { get; set; }
        public bool isLookingUp;
        public bool CanRenderDetails;

        /// <summary>
        /// Cleared on the first render when a parent passes true.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; }

        [Parameter] public int selContact { get; set; }


        protected override async System.Threading.Tasks.Task OnInitializedAsync()
        {
        }



        /// <summary>
        /// Only re-renders. The first-render sequence awaits it before the loading delay.
        /// </summary>
        private async System.Threading.Tasks.Task loadActionList()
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
        /// Reloads only when selectedCustomer differs from PageData by the != operator. Passing the
        /// instance already held leaves the form as it is, and the method returns true either way.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> setDataForPage(ProfileData selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }

            return true;
        }

        /// <summary>
        /// Copies the cascading value into the field the builders read. Those builders therefore
        /// use the value set at the latest parameter update.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Waits for the dropdown sources, replaces the model and requests a render. EditForm then
        /// builds a new EditContext, because its Model instance has changed.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> setDataSources(ProfileData selectedContacts)
        {
            await setDropdownSources();

            PageData = selectedContacts;

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Completes with true straight away, so setDataSources goes on at once.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> setDropdownSources()
        { return true; }

        /// <summary>
        /// Flips isVisEx whatever the event value is, instead of copying it. The parent is told
        /// only when Checked is not null: an indeterminate (null) state toggles the local flag but
        /// sends no expanderChanged call.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }

            StateHasChanged();
        }

        /// <summary>
        /// The work runs only on the first render. Later renders pass through without doing
        /// anything.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);


                isVisEx = isVisExp;

                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");

                //if it's changed by user
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }

                await loadActionList();
                // openDialog may already have shown the dialog during this wait. In that case the
                // user sees the skeleton for up to 1.5 seconds.
                await System.Threading.Tasks.Task.Delay(1500);
                notloaded = false;
                // Needed because finishing OnAfterRenderAsync does not trigger a render by itself.
                // Without it, the skeleton would stay until something else re-renders.
                StateHasChanged();

            }


        }

        public async void setFocused(bool args)
        {
        }

        /// <summary>
        /// Disposes the object reference only when one was created.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Renders in this order: the error toast, the alert dialog, an empty spinner container,
        /// the spinner, the wrapped SfDialog and finally the style block. Sequence numbers are
        /// literal constants that Blazor's diff uses to match frames between renders. Numbers 58 to
        /// 209 belong to BuildFormContent and its helpers, so any new frame needs a number not
        /// already used.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            // The toast closes by itself after 1500 ms, with a progress bar showing the time left.
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            // Nested settings give a fade-in on show, a fade-out on hide and a right-side X
            // position.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(14);
                    animationBuilder.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(17);
                toastBuilder.AddComponentParameter(18, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // Fills ToastObjE after the toast renders. HandleValidSubmit uses it to show the
            // error.
            builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(21);
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // An empty div whose id matches the selector text held in target.
            builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>\n");

            builder.OpenComponent<SfSpinner>(25);
            builder.AddComponentParameter(26, "Size", "80");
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
            builder.AddAttribute(34, "id", "targetUsersOfflineMobilePage");
            // Starts hidden. Only openDialog shows it, and HandleValidSubmit or the close icon
            // hides it.
            builder.OpenComponent<SfDialog>(35);
            builder.AddComponentParameter(36, "ZIndex", 999d);
            builder.AddComponentParameter(37, "Width", "800px");
            builder.AddComponentParameter(38, "Height", "100%");
            builder.AddComponentParameter(39, "Visible", false);
            builder.AddComponentParameter(40, "IsModal", true);
            builder.AddComponentParameter(41, "AllowDragging", false);
            builder.AddComponentParameter(42, "ShowCloseIcon", true);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(44);
                // Closing the dialog by any route calls diaClose, which reports true to the
                // parent.
                dialogBuilder.AddComponentParameter(45, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, new Action<CloseEventArgs>(diaClose)));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(47);
                dialogBuilder.AddAttribute(48, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(49, "<div style=\"text-align: left;font-weight:350;\">Offline Mobile Settings</div>");
                }));
                dialogBuilder.AddAttribute(50, "Content", (RenderFragment)(contentBuilder =>
                {
                    // The return leaves the content fragment early, so no EditForm or field is
                    // built while loading.
                    if (notloaded)
                    {
                        contentBuilder.OpenComponent<Skeleton>(51);
                        contentBuilder.CloseComponent();
                        return;
                    }

                    contentBuilder.OpenComponent<EditForm>(52);
                    // PageData is read each time this fragment renders, so replacing it through
                    // setDataSources switches the form to the new instance.
                    contentBuilder.AddComponentParameter(53, "Model", PageData);
                    // The EditContext argument is dropped, because the handlers take no
                    // parameters.
                    contentBuilder.AddComponentParameter(54, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                    contentBuilder.AddComponentParameter(55, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                    contentBuilder.AddComponentParameter(56, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
                    // The EditContext given to ChildContent is not passed on. The fields reach the
                    // edit context through their own blurredPassMS calls instead.
                    contentBuilder.AddAttribute(57, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
                    // Uses 210 because the form content before it takes the numbers from 58 up to
                    // 209.
                    contentBuilder.AddComponentReferenceCapture(210, value => mainForm = (EditForm)value);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(212);
                dialogBuilder.AddComponentParameter(213, "X", "center");
                dialogBuilder.AddComponentParameter(214, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(215, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The style block is emitted on every render. Its html, body and #container rules
            // apply to the whole document while this component is on the page.
            builder.AddMarkupContent(217, PageStyles);
        }

        /// <summary>
        /// FluentValidator is placed first inside the form so it can validate PageData on submit.
        /// Each helper call takes a base sequence and uses base through base+8, so the bases are
        /// spaced at least 9 apart. For example, the first checkbox uses 64 to 72 and the next
        /// starts at 73.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentValidator>(58);
            builder.CloseComponent();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "container-fluid");

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "row mt-3");
            BuildCheckBoxField(builder, 64, "IsAllJobShownOnMobile", "Show all jobs on mobile",
                PageData.IsAllJobShownOnMobile, value => PageData.IsAllJobShownOnMobile = value);
            BuildCheckBoxField(builder, 73, "IsOneJobShowOnMobile", "Show only the next job on the mobile",
                PageData.IsOneJobShowOnMobile, value => PageData.IsOneJobShowOnMobile = value);
            builder.CloseElement();

            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "row mt-3");
            BuildNumericField(builder, 85, "DaysToShowOnMobileDevice", "Days in the future to show jobs on mobile",
                PageData.DaysToShowOnMobileDevice, value => PageData.DaysToShowOnMobileDevice = value);
            BuildNumericField(builder, 94, "PastDaysToShownOnMobile", "Days in past to show jobs on mobile",
                PageData.PastDaysToShownOnMobile, value => PageData.PastDaysToShownOnMobile = value);
            builder.CloseElement();

            builder.OpenElement(104, "div");
            builder.AddAttribute(105, "class", "row mt-3");
            BuildNumericField(builder, 106, "FutureDaysOfInvoicesForMobile", "Future days to show invoices for on mobile",
                PageData.FutureDaysOfInvoicesForMobile, value => PageData.FutureDaysOfInvoicesForMobile = value);
            BuildNumericField(builder, 115, "PastDaysOfInvoicesForMobile", "Past days to show invoices for on mobile",
                PageData.PastDaysOfInvoicesForMobile, value => PageData.PastDaysOfInvoicesForMobile = value);
            builder.CloseElement();

            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "row mt-3");
            BuildNumericField(builder, 127, "FutureDaysForTshOnMob", "Future days to show timesheets for on mobile",
                PageData.FutureDaysForTshOnMob, value => PageData.FutureDaysForTshOnMob = value);
            BuildNumericField(builder, 136, "PastDaysForTshOnMob", "Past days to show timesheets for on mobile",
                PageData.PastDaysForTshOnMob, value => PageData.PastDaysForTshOnMob = value);
            builder.CloseElement();

            builder.OpenElement(146, "div");
            builder.AddAttribute(147, "class", "row mt-3");
            BuildCheckBoxField(builder, 148, "IsAutoSaveOnMobileEnabled", "Auto sync jobs when user is on main menu screen",
                PageData.IsAutoSaveOnMobileEnabled, value => PageData.IsAutoSaveOnMobileEnabled = value);
            // The frequency input appears only when the flag is exactly true, so false or null
            // hides it. Ticking the checkbox writes PageData through its callback, and the
            // callback re-renders this page, so the input appears at once. A hidden frequency
            // keeps its value in PageData and is still sent on save.
            if (PageData.IsAutoSaveOnMobileEnabled == true)
            {
                BuildNumericField(builder, 157, "AutoSaveOnMobileFrequency", "Auto sync frequency in minutes",
                    PageData.AutoSaveOnMobileFrequency, value => PageData.AutoSaveOnMobileFrequency = value);
            }
            builder.CloseElement();

            builder.OpenElement(167, "div");
            builder.AddAttribute(168, "class", "row mt-3");
            BuildCheckBoxField(builder, 169, "IsFormRequired", "Require user forms to be completed before opening jobs",
                PageData.IsFormRequired, value => PageData.IsFormRequired = value);
            BuildCheckBoxField(builder, 178, "DisableNotificationSoundOnMobile", "Disable new job notification sound on mobile",
                PageData.DisableNotificationSoundOnMobile, value => PageData.DisableNotificationSoundOnMobile = value);
            builder.CloseElement();

            builder.OpenElement(188, "div");
            builder.AddAttribute(189, "class", "row mt-3");
            BuildCheckBoxField(builder, 190, "OnlyLoggedUserTsh", "Display Timesheets for logged in / current user only",
                PageData.OnlyLoggedUserTsh, value => PageData.OnlyLoggedUserTsh = value);
            BuildNumericField(builder, 199, "MaxCountOfJobsOnMobile", "Maximum jobs to display on mobile",
                PageData.MaxCountOfJobsOnMobile, value => PageData.MaxCountOfJobsOnMobile = value);
            builder.CloseElement();

            builder.CloseElement();

            // The submit button makes EditForm validate PageData. It then calls HandleValidSubmit
            // or HandleInValidSubmit.
            if (!_isEditing)
            {
                builder.OpenComponent<ValidationSummary>(208);
                builder.CloseComponent();
                builder.AddMarkupContent(209, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }
        }

        /// <summary>
        /// Renders a CheckBoxField bound to one nullable bool of PageData. It passes the current
        /// value in and the setter lambda out, and the field label is resolved from the rename and
        /// vocabulary lists with defaultLabel. In editing mode it renders nothing and only calls
        /// permMethods.isAdmin.
        /// </summary>
        private void BuildCheckBoxField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultLabel, bool? value, Action<bool?> valueChanged)
        {
            if (!_isEditing)
            {
                builder.OpenComponent<CheckBoxField>(sequence);
                builder.AddComponentParameter(sequence + 1, "entityType", PageData.GetType());
                builder.AddComponentParameter(sequence + 2, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(sequence + 3, "renameFields", renameFields);
                builder.AddComponentParameter(sequence + 4, "nameOfString", fieldName);
                builder.AddComponentParameter(sequence + 5, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(sequence + 6, "defaultNameOfString", defaultLabel);
                builder.AddComponentParameter(sequence + 7, "CustomCheckBoxValue", value);
                // Created with this component as receiver, so after the setter updates PageData
                // the page re-renders with the new value.
                builder.AddComponentParameter(sequence + 8, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, valueChanged));
                builder.CloseComponent();
            }
            else
            {
                permMethods.isAdmin();
            }
        }

        /// <summary>
        /// Does the same for a nullable int property, rendering a NumericFieldInt. Within one call
        /// each offset from +1 to +8 is distinct, which keeps the frames apart even though the
        /// parameter order differs from the checkbox helper.
        /// </summary>
        private void BuildNumericField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultLabel, int? value, Action<int?> valueChanged)
        {
            if (!_isEditing)
            {
                builder.OpenComponent<NumericFieldInt>(sequence);
                builder.AddComponentParameter(sequence + 1, "entityType", PageData.GetType());
                builder.AddComponentParameter(sequence + 2, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(sequence + 3, "renameFields", renameFields);
                builder.AddComponentParameter(sequence + 4, "nameOfString", fieldName);
                builder.AddComponentParameter(sequence + 5, "defaultNameOfString", defaultLabel);
                builder.AddComponentParameter(sequence + 6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(sequence + 7, "CustomNumericValue", value);
                builder.AddComponentParameter(sequence + 8, "CustomNumericValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                builder.CloseComponent();
            }
            else
            {
                permMethods.isAdmin();
            }
        }

        /// <summary>
        /// Raw CSS added by BuildRenderTree. ToastTopE colours the error toast, and the html, body
        /// and #container rules set full height with hidden overflow.
        /// </summary>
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

    .DialogClassOffMobAd {
        max-width: 700px;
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

        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Empties HierarchyDefs and ActionItems and disposes the object reference. Dispose below
        /// does the same work.
        /// </summary>
        public async System.Threading.Tasks.ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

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
