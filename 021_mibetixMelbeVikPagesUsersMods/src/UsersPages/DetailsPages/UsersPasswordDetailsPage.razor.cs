/*
 * A Blazor component, built by hand in BuildRenderTree, that shows a modal dialog where a user
 * changes their password. A caller runs openDialog, which loads the teams list and the user into
 * PageData, clears the three password inputs and shows the dialog. Until 1.5 seconds after the
 * first render, the dialog shows a skeleton instead of the form. On a valid submit,
 * HandleValidSubmit checks that the confirmation matches and meets PasswordAuth's rules, then
 * posts to /ResetUserPassword. It shows an error toast when the server returns false, notifies the
 * parent and hides the dialog.
 */
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.

using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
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
using System.Linq;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    /// <summary>
    /// Routable at this path, and also opened as a child dialog through openDialog.
    /// </summary>
    [Route("/Work/UsersPages/UsersPasswordDetailsPage")]
    public class UsersPasswordDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<UsersPasswordDetailsPage>? ObjectReference;

        /// <summary>
        /// Set to true by keypressH when Enter is pressed inside the form.
        /// </summary>
        private bool avoidSaveOnEnter = false;

        [Inject]
        private HttpService httpService { get; set; } = default!;

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField>? renameFields { get; set; }
        private DropDownListFieldLong<Users_Teams> teamsDropDownListField = default!;
        private SfTextBox passwordTextBox = default!;

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; } = default!;

        [Parameter]
        public bool isVisExp { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; } = default!;

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; } = default!;
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; } = default!;

        /// <summary>
        /// Copied into _isEditing in OnParametersSetAsync. While true, the password text boxes and
        /// the Save button are not rendered.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; } = default!;

        /// <summary>
        /// Invoked with true after every submit that passes the local checks, whether the server
        /// accepted the change or not. The parent must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        /// <summary>
        /// Called from exvisCheckChanged with the checkbox value and this panel's PanelGUID.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        private bool _isEditing { get; set; }
        [Parameter]
        public string PanelGUID { get; set; } = default!;
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; } = default!;
        /// <summary>
        /// Cleared to false on the first render if the parent passed true.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; } = default!;
        /// <summary>
        /// Captured from the render tree and shown when the reset call does not return true.
        /// </summary>
        private SfToast ToastObjE = default!;

        /// <summary>
        /// Captured from the render tree and used for the mismatch and password-rule messages.
        /// </summary>
        private AlertDialog AlertDialogs = default!;

        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        [Parameter]
        public Customers selContact { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        private SfSpinner SpinnerObj = default!;
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Emptied on disposal.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Invoked with true from diaClose whenever the dialog's Closed event fires.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        public bool Checked { get; set; } = true;
        protected override async Task OnInitializedAsync()
        {
        }

        private async Task loadActionList()
        {
            // Only queues a re-render. It is awaited once during the first-render setup.
            StateHasChanged();
        }
        private string target { get; set; } = "#containerSpin";
        public Users PageData { get; set; } = new Users();
        public bool firstNameField { get; set; }

        private string ToastContent { get; set; } = "Password Succesfully Changed";
        /// <summary>
        /// Passed as the Content of the rendered toast.
        /// </summary>
        private string ToastContentE { get; set; } = "Existing password is incorrect";

        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Bound to the Existing Password box and cleared on each openDialog.
        /// </summary>
        public string existingPW = "";
        /// <summary>
        /// Bound to the Confirm New Password box and compared with PageData.NewPassword on submit.
        /// </summary>
        public string NewPasswordConf = "";
        /// <summary>
        /// True until 1.5 seconds after the first render. While true, RenderDialogContent draws a
        /// Skeleton instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;

        private Syncfusion.Blazor.Buttons.SfCheckBox<Nullable<bool>> expanderCheckbox = default!;
        public Users pageDataEntity;
        public ValidationMessage<Users> valMessage;

        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
        }
        public bool isVisEx { get; set; }

        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        public async void setFocusedStockType(bool args)
        {
        }

        private string textVal { get; set; }

        /// <summary>
        /// Tells the edit context that a PageData property named fieldN changed and asks it to
        /// revalidate. A null fieldN does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var g = new FieldIdentifier(PageData, fieldN);
                if (g.FieldName != null && g.Model != null)
                {
                    args.NotifyFieldChanged(g);
                    args.NotifyValidationStateChanged();
                }
            }

        }

        /// <summary>
        /// Wired to the dialog's Closed event in RenderDialogChildren.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed(true);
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

        private async void cvalsel()
        {
        }

        private async void custvalchange(long? args)
        {
        }

        private async void onValueChange(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            var t = args.Value;
        }

        public async void setFocused(bool args)
        {
        }

        /// <summary>
        /// Set to true by editTeam before the team dialog is opened.
        /// </summary>
        public bool renderteam = false;

        /// <summary>
        /// Queues a re-render with renderteam set, waits a fixed second, then opens teamDDDialog
        /// with id 1 and the current _Teams.
        /// </summary>
        public async void editTeam(string args)
        {
            renderteam = true; await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            teamDDDialog.openDialog(1, _Teams);
            StateHasChanged();
        }

        private TeamDDDialog<Users_Teams> teamDDDialog = default!;

        /// <summary>
        /// Reloads the teams from the server, then hands the new collection to the dropdown field.
        /// The dropdown needs it explicitly because setTeams replaces _Teams with a new instance.
        /// </summary>
        public async void teamDialogClosed(bool args)
        {
            await setTeams();
            teamsDropDownListField.triggerBinding2(_Teams);
        }

        private NominalsDDDialog<NominalCodes> nominalCodesDialog = default!;

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// The order matters here. setDataForPage may replace PageData, so NewPassword is cleared
        /// only afterwards, on the object the form will bind. Clearing it first would leave the new
        /// user's NewPassword value in the box.
        /// </summary>
        public async void openDialog(Users ro)
        {
            await setDataForPage(ro);
            existingPW = "";
            NewPasswordConf = "";
            PageData.NewPassword = "";
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Sets the auth token through httpService, then GETs /GetUsersTeams. The JSON is read with
        /// reference preservation, so $id/$ref metadata is honoured. Property names are
        /// case-sensitive and nesting is allowed up to 128 levels.
        /// </summary>
        public async Task setTeams()
        {
            await httpService.setToken();
            // A new CancellationToken() can never be cancelled, so the request runs to completion
            // or failure.
            CancellationToken cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            var data = await _httpClient.GetFromJsonAsync<List<Users_Teams>>("/GetUsersTeams", options, cancellationToken);
            // Replaces the collection instance rather than filling the old one, so holders of the
            // previous instance do not see the new teams.
            _Teams = new System.Collections.ObjectModel.ObservableCollection<Users_Teams>(data);
        }

        /// <summary>
        /// Runs only after the EditForm's validation has passed. It checks the confirmation match
        /// first, then the PasswordAuth rules, and only then calls the server. Example: "Secret1"
        /// typed twice passes both checks and is posted. "Secret1" against "Secret2" shows the
        /// mismatch alert and sends nothing.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (NewPasswordConf == PageData.NewPassword)
            {
                // The confirmation is tested because it equals PageData.NewPassword at this point.
                var t = PasswordAuth(NewPasswordConf);
                if (t == true)
                {
                    // The server receives the current password as typed, the new password and the
                    // username of the loaded user.
                    var resetUserPassword = new resetUserPasswordData
                    {
                        currPwd = existingPW,
                        newPwd = PageData.NewPassword,
                        profileUserName = PageData.Username
                    };

                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = ReferenceHandler.Preserve;
                    options.MaxDepth = 128;

                    var response = await _httpClient.PostAsJsonAsync("/ResetUserPassword", resetUserPassword, options, cancellationToken);
                    // Short-circuits, so the body is read as a bool only on a success status code.
                    // Any non-success status counts as false.
                    var responseData = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
                    // false means the server rejected the current password or the request did not
                    // succeed. The error toast is
                    // shown, but the flow below still notifies the parent and hides the dialog, so
                    // the user sees the toast after the dialog closes.
                    if (responseData == false)
                    {
                        await ToastObjE.ShowAsync();
                    }
                    // Reached for both accepted and rejected responses.
                    additionalDetailsCreated(true);
                    await DialogObj.HideAsync();

                    Console.WriteLine("OnValidSubmit");
                }
                else
                {
                    // "Greater than 6" matches the Length > 6 test, so at least 7 characters are
                    // needed.
                    AlertDialogs.openDialog("Validation", "Must be greater than 6 characters, contain 1 upper case character and 1 number");
                }
            }
            else
            {
                AlertDialogs.openDialog("No not match", "Your passwords do not match");
            }
        }

        /// <summary>
        /// Returns true only when all three tests hold: more than 6 characters, at least one
        /// char.IsUpper and at least one char.IsDigit. Examples: "Secret12" gives true with 8
        /// chars, 'S' and '1'. "secret12" gives false because it has no upper case. "Abc123" gives
        /// false because it has only 6 chars. An empty string gives false.
        /// </summary>
        private bool PasswordAuth(string newPass)
        {
            if (newPass.Length > 6)
            {
                if (newPass.Any(char.IsUpper))
                {
                    if (newPass.Any(char.IsDigit))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called when the EditForm's validation fails. It only logs.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        /// <summary>
        /// Wired to the form's keypress. Only the Enter key sets the flag, and other keys leave it
        /// unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// Holds a nullable hierarchy definition id and a name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Emptied on disposal.
        /// </summary>
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new();

        private Syncfusion.Blazor.Popups.SfDialog DialogObj = default!;


        /// <summary>
        /// Replaced wholesale by setTeams and passed to the team dialog and dropdown.
        /// </summary>
        public ObservableCollection<Users_Teams> _Teams { get; set; } = new ObservableCollection<Users_Teams>();

        private Microsoft.AspNetCore.Components.Forms.EditForm mainForm = default!;

        public bool isLookingUp = false;

        /// <summary>
        /// Releases the interop reference created on the first render, if there is one.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void setFocusedDefault(bool args)
        {
        }

        public async void setFocusedDefaultBrowser(bool args)
        {
        }


        /// <summary>
        /// Skips reloading when the same Users instance is passed again. Otherwise it reloads the
        /// dropdown sources and the page data. It always returns true.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> setDataForPage(Users selectedCustomer)
        {
            if (ReferenceEquals(PageData, selectedCustomer) == false)
            {
                await setDataSources(selectedCustomer);
            }
            return true;
        }

        /// <summary>
        /// Mirrors the cascaded isEditing into the field that the render methods read.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// The teams are loaded before PageData is assigned, so if setTeams throws, PageData keeps
        /// the previous user.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> setDataSources(Users selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;


            StateHasChanged();
            return true;
        }

        public async System.Threading.Tasks.Task<bool> setDropdownSources()
        {
            await setTeams();
            return true;
        }

        bool selDD = false;
        public bool CanRenderDetails = false;
        Nullable<int>[] selectVals;

        /// <summary>
        /// Flips isVisEx on every call whatever the checkbox value is. The parent is notified only
        /// when the checkbox reports a non-null value.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<Nullable<bool>> args)
        {
            isVisEx = isVisEx == false ? true : false;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }

        /// <summary>
        /// The first-render setup creates the interop reference, copies isVisExp and enables
        /// details. After a fixed 1.5 second delay it clears notloaded and re-renders, which swaps
        /// the skeleton for the form.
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
                await Task.Delay(1500); notloaded = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Renders, in order, the error toast, the alert dialog, the spinner and its container, the
        /// password dialog inside a wrapper div, and a style block. The sequence numbers must stay
        /// constant at each call site, because Blazor's diff matches frames by them.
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
            builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderToastSettings);
            // The reference is assigned after rendering, so ToastObjE is unset until the first
            // render has run.
            builder.AddComponentReferenceCapture(9, component => ToastObjE = (SfToast)component);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            // Closing the alert dialog re-renders this component through diagClosedAlert.
            builder.AddAttribute(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, component => AlertDialogs = (AlertDialog)component);
            builder.CloseComponent();

            // This id matches the default value of the target field.
            builder.AddMarkupContent(13, "<div id=\"containerSpin\"></div>");
            builder.OpenComponent<SfSpinner>(14);
            builder.AddAttribute(15, "Size", "80");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddAttribute(1, "Template", (RenderFragment)(loader =>
                {
                    loader.OpenComponent<CubeLoader>(0);
                    loader.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, component => SpinnerObj = (SfSpinner)component);
            builder.CloseComponent();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "id", "targetUserPassDetailsPage");
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(20);
            builder.AddAttribute(21, "ZIndex", 999d);
            builder.AddAttribute(22, "Width", "600px");
            builder.AddAttribute(23, "Height", "100%");
            // The dialog starts hidden and is shown only through DialogObj.ShowAsync in
            // openDialog.
            builder.AddAttribute(24, "Visible", false);
            builder.AddAttribute(25, "IsModal", true);
            builder.AddAttribute(26, "AllowDragging", false);
            builder.AddAttribute(27, "ShowCloseIcon", true);
            builder.AddAttribute(28, "ChildContent", (RenderFragment)RenderDialogChildren);
            builder.AddComponentReferenceCapture(29, component => DialogObj = (Syncfusion.Blazor.Popups.SfDialog)component);
            builder.CloseComponent();
            builder.CloseElement();

            // Styles the toast colours, dialog width, table borders and dialog padding for the
            // page.
            builder.AddMarkupContent(30, @"<style>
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

    .DialogClassPassC {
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
</style>");
        }

        /// <summary>
        /// Configures the toast to fade in and out and to sit on the right. Sequence numbers start
        /// at 0 again because this is a separate fragment.
        /// </summary>
        private void RenderToastSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ToastAnimationSettings>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(0);
                animation.AddAttribute(1, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(2);
                animation.AddAttribute(3, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<ToastPosition>(2);
            builder.AddAttribute(3, "X", "Right");
            builder.CloseComponent();
        }

        /// <summary>
        /// Routes the dialog's Closed event to diaClose and sets the "Change Password" header. It
        /// also supplies the form as the dialog content and centres the dialog on both axes.
        /// </summary>
        private void RenderDialogChildren(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(0);
            builder.AddAttribute(1, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(2);
            builder.AddAttribute(3, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Change Password</div>")));
            builder.AddAttribute(4, "Content", (RenderFragment)RenderDialogContent);
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(5);
            builder.AddAttribute(6, "X", "center");
            builder.AddAttribute(7, "Y", "center");
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the EditForm with PageData as its model, so validators and ValidationMessage work
        /// against PageData. The onkeypress attribute is not an EditForm parameter, so EditForm
        /// passes it on to the rendered form element.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<EditForm>(1);
            builder.AddAttribute(2, "Model", PageData);
            builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddAttribute(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddAttribute(5, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            // The EditContext argument is ignored, and the same field fragment is rendered for any
            // context.
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormFields));
            builder.AddComponentReferenceCapture(7, component => mainForm = (EditForm)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// The FluentValidator is placed first inside the form so it attaches to the form's
        /// EditContext. Each password row sits in its own region because RenderPasswordRow reuses
        /// sequence numbers 0 to 13 on every call. The region gives each call a separate numbering
        /// space.
        /// </summary>
        private void RenderFormFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid");

            builder.OpenRegion(3);
            RenderPasswordRow(builder, "Existing Password", existingPW, value => existingPW = value, () => existingPW, false);
            builder.CloseRegion();

            builder.OpenRegion(4);
            // Only this row shows a validation message, because NewPassword is the only one of the
            // three values that lives on the model.
            RenderPasswordRow(builder, "New Password", PageData.NewPassword, value => PageData.NewPassword = value, () => PageData.NewPassword, true);
            builder.CloseRegion();

            builder.AddMarkupContent(5, "<div class=\"row mt-3\"><label style=\"color:white\">Must contain 1 upper case character and 1 number</label></div>");

            builder.OpenRegion(6);
            RenderPasswordRow(builder, "Confirm New Password", NewPasswordConf, value => NewPasswordConf = value, () => NewPasswordConf, false);
            builder.CloseRegion();

            builder.CloseElement();

            // The Save button submits the EditForm and is rendered only when not editing.
            if (!_isEditing)
            {
                builder.AddMarkupContent(7, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }
        }

        /// <summary>
        /// Renders one password row. When not editing, it draws a masked SfTextBox two-way bound
        /// through setValue and valueExpression, plus an optional validation message. When editing,
        /// the row is empty and permMethods.isAdmin() is called.
        /// </summary>
        private void RenderPasswordRow(RenderTreeBuilder builder, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression, bool showValidation)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3");
            if (!_isEditing)
            {
                builder.OpenComponent<SfTextBox>(2);
                builder.AddAttribute(3, "Type", Syncfusion.Blazor.Inputs.InputType.Password);
                builder.AddAttribute(4, "Multiline", false);
                builder.AddAttribute(5, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, onValueChange));
                builder.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(7, "Placeholder", placeholder);
                builder.AddAttribute(8, "Value", value);
                // The callback is created against this component, so each keystroke change
                // re-renders it and the new value flows back through value.
                builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                // Lets the text box and ValidationMessage identify which field the row edits.
                builder.AddAttribute(10, "ValueExpression", valueExpression);
                // Every row assigns this field, so after a render it refers to the last row drawn,
                // the Confirm New Password box.
                builder.AddComponentReferenceCapture(11, component => passwordTextBox = (SfTextBox)component);
                builder.CloseComponent();

                if (showValidation)
                {
                    builder.OpenComponent<ValidationMessage<string>>(12);
                    builder.AddAttribute(13, "For", valueExpression);
                    builder.CloseComponent();
                }
            }
            else
            {
                permMethods.isAdmin();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Empties the lists and releases the interop reference.
        /// </summary>
        public void Dispose()
        {
            HierarchyDefs.Clear();

            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same cleanup as Dispose, so either disposal path leaves the component in the
        /// same state.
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
    }
}
