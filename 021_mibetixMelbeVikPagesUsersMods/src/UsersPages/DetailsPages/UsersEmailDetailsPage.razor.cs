/*
 * Shows a modal dialog for changing a user's email / username and sends the change to the server.
 * A caller runs openDialog with the user and profile data, which loads the team list, stores the
 * user as PageData, records the current email and shows the dialog. The form has three text boxes:
 * current, new and confirmation. On a valid submit, HandleValidSubmit checks in turn that the two
 * new values match, that IsValidEmail accepts the address and that /testUnique reports it unique,
 * and only then PUTs to /changeEmail. Problems found before the PUT appear in an AlertDialog and
 * leave the dialog open; after the PUT the parent is notified and the dialog closes, with a red
 * toast when the change failed.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using Accelist.FluentValidation.Blazor;
using System.Threading;
using System.Net.Http.Headers;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Linq.Expressions;
using mibetix.shared.ModelsAuthCore;
using System.Text.RegularExpressions;
using Microsoft.JSInterop.Implementation;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Navigations;
using System.Threading.Tasks;
using Syncfusion.Blazor.Buttons;
using System.Web;
using System.Runtime.InteropServices.JavaScript;
using static System.Net.WebRequestMethods;
using Blazored.LocalStorage;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    /// <summary>
    /// The markup is built by hand in BuildRenderTree. The dialog is rendered hidden, so nothing
    /// shows until a holder of a component reference calls the public openDialog.
    /// </summary>
    [Route("/Work/UsersPages/UsersEmailDetailsPage")]
    public class UsersEmailDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")]

        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]

        private List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; } = false;

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }



        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// Cascaded editing flag; OnParametersSetAsync copies it into _isEditing on every parameter
        /// set, and the render tree reads only that copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]

        private bool isEditing { get; set; } = false;

        /// <summary>
        /// When true, the three text box rows are drawn empty and no validation summary or Save
        /// button appears.
        /// </summary>
        private bool _isEditing { get; set; }
       
        [Parameter]
        public string PanelGUID { get; set; }

        /// <summary>
        /// Invoked after every attempt that reached /changeEmail, whether it succeeded or not, so
        /// the parent can refresh; it is invoked without a null check, so the parent must supply
        /// it.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// Receives the checkbox value together with PanelGUID from exvisCheckChanged, so a parent
        /// holding several panels can tell which one changed.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Created on first render and disposed by DisposeOld, Dispose and DisposeAsync; the null
        /// checks cover disposal before any render has happened.
        /// </summary>
        DotNetObjectReference<UsersEmailDetailsPage> ObjectReference;
        /// <summary>
        /// setTeams replaces this collection as a whole instead of updating it in place, so
        /// anything holding an older instance keeps the old list; teamDialogClosed therefore hands
        /// the new collection to the dropdown again.
        /// </summary>
        public ObservableCollection<Users_Teams> _Teams { get; set; } = new ObservableCollection<Users_Teams>();
        private DropDownListFieldLong<Users_Teams> teamsDropDownListField;

        private string ToastContent { get; set; } = "Email / Username Succesfully Changed";
        /// <summary>
        /// Text of the only toast rendered, the red error toast shown when /changeEmail does not
        /// confirm the change.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Changing Email / Username";

        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }


        /// <summary>
        /// Invoked from diaClose whenever the dialog closes, including the HideAsync after a
        /// submit; there is no null check, so the parent must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// After openDialog this is the caller's own Users object, not a copy, so the New Email
        /// binding writes NewEmail straight into the caller's instance.
        /// </summary>
        public Users PageData { get; set; } = new Users();
        public Users pageDataEntity;
        private SfTextBox passwordTextBox;


        private AlertDialog AlertDialogs;


        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }
         

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        private Syncfusion.Blazor.Notifications.SfToast? ToastObjE;

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();


        public async void setFocusedStockType(bool args)
        {

        }

        private string textVal { get; set; }

        /// <summary>
        /// Tells the given EditContext that the named property of PageData changed and asks it to
        /// re-run validation, so validators react to values set from code and not only typed ones;
        /// a null field name is skipped, since FieldIdentifier rejects it.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {

            if (fieldN != null)
            {
                FieldIdentifier fiEvents = new FieldIdentifier(PageData, fieldN);

                if (fiEvents.FieldName != null && fiEvents.Model != null)
                {
                    args.NotifyFieldChanged(fiEvents);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        public bool Checked { get; set; } = true;

        /// <summary>
        /// The dialog's Closed event, wired in BuildRenderTree, arrives here and is only forwarded
        /// to the parent.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
        }

        private async void onRowUsersChange(int args)
        {

        }


        private SfDialog DialogObj { get; set; }

        EditForm? mainForm;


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

        SfCheckBox<bool?>? expanderCheckbox;

        /// <summary>
        /// Matches the id of the empty div rendered just before the spinner.
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        public ValidationMessage<Users> valMessage;

        SfSpinner SpinnerObj;

        NominalsDDDialog<NominalCodes> nominalCodesDialog;
        TeamDDDialog<Users_Teams> teamDDDialog;
        public string defVal = "";
        public string nameOfString = "";

        /// <summary>
        /// Profile data handed in by openDialog and sent unchanged as the dc member of the change
        /// request.
        /// </summary>
        public ProfileData pdg = new ProfileData();
        /// <summary>
        /// Captured from PageData.Email on each open and sent as OldEmail; the Current Email box is
        /// bound to it, so whatever that box holds at submit time is what gets sent.
        /// </summary>
        public string existingEmail = "";
        public string NewEmailConf = "";
        /// <summary>
        /// Holds the skeleton in place of the form until OnAfterRenderAsync clears it after its
        /// delay.
        /// </summary>
        public bool notloaded { get; set; } = true;
        public bool isLookingUp;


        /// <summary>
        /// Sets renderteam and re-renders, then waits one second so that render can take effect
        /// before the team dialog is opened with 1 and the current team list.
        /// </summary>
        public async void editTeam(string args)
        {
            renderteam = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            teamDDDialog.openDialog(1, _Teams);
            StateHasChanged();
        }

        /// <summary>
        /// Reloads teams from the server after the team dialog closes and rebinds the dropdown,
        /// because setTeams replaces _Teams instead of changing it.
        /// </summary>
        public async void teamDialogClosed(bool args)
        {
            await setTeams();
            teamsDropDownListField.triggerBinding2(_Teams);
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();

        }

        public async void openDialog(Users ro, ProfileData pd)
        {
            await setDataForPage(ro);
            pdg = pd;
            existingEmail = PageData.Email;
            NewEmailConf = "";
            await this.DialogObj.ShowAsync();
        }


        /// <summary>
        /// Fetches the team list from /GetUsersTeams after setToken. The JSON options preserve
        /// references, so any $id/$ref metadata is resolved, and are case-sensitive, so property
        /// names must match exactly. GetFromJsonAsync throws on a non-success status.
        /// </summary>
        public async Task setTeams()
        {
            await httpService.setToken();
            // A new CancellationToken is the same as CancellationToken.None, so the request runs
            // until it completes or fails.
            CancellationToken ct = new CancellationToken();
            var jsonSerializerOptionsx = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<Users_Teams> users_Teams = await _httpClient.GetFromJsonAsync<List<Users_Teams>>("/GetUsersTeams", jsonSerializerOptionsx, ct);

            _Teams = new ObservableCollection<Users_Teams>(users_Teams);
        }

        /// <summary>
        /// Posts PageData.NewEmail, the same value HandleValidSubmit passes in, as a JSON string to
        /// /testUnique after setting the token, and returns the server's answer.
        /// </summary>
        public async Task<bool> BeUniqueEmail(string email)
        {
            await httpService.setToken();

            CancellationToken ct = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync("/testUnique", PageData.NewEmail, options, ct);

            // The response is read as a JSON bool only on a success status; an error status is
            // treated as false.
            return response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
            
        }
        private async void HandleValidSubmit()
        {
            if (NewEmailConf == PageData.NewEmail) { 
            if(IsValidEmail(PageData.NewEmail)){

      
            if(await BeUniqueEmail(PageData.NewEmail)) { 

                    await httpService.setToken();

                    CancellationToken ct = new CancellationToken();

                    var optionsy = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The payload carries the profile data from openDialog, the new address, and
                    // the address captured at open.
                    changeEmailData ced = new changeEmailData();
                    ced.dc = pdg;
                    ced.NewEmail = PageData.NewEmail;
                    ced.OldEmail = existingEmail;

                    var response = await _httpClient.PutAsJsonAsync("/changeEmail", ced, optionsy, ct);

                    // Same rule as the uniqueness check: only a success status with a true body
                    // counts as a completed change.
                    bool emailChanged = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(optionsy);
                    if (emailChanged == false)
                    {
                        // The toast is rendered unconditionally at the top of the tree before the
                        // dialog, so its reference is captured before a submit can happen.
                        await ToastObjE!.ShowAsync();
                    }
                    // Runs after a failure as well as a success, so the parent refreshes and the
                    // dialog hides either way; only the toast tells the two outcomes apart.
                    additionalDetailsCreated.Invoke(true);
                    await DialogObj!.HideAsync();
                    Console.WriteLine("OnValidSubmit");

                }
                else {
                    // Alerts leave the dialog open with the entered values, so the user can
                    // correct them and submit again.
                    AlertDialogs.openDialog("Not Valid", "Email address must be unique");
                }



            }else {

                    AlertDialogs.openDialog("Not Valid", "Must be a valid email address");


                }

        }else
        {
                AlertDialogs.openDialog("No not match", "New Email and Confirm Email do not match");
          
        }
        }

        public bool IsValidEmail(string strIn)
        {
            // Return true if strIn is in valid e-mail format.
            return Regex.IsMatch(strIn,@"^(?("")(""[^""]+?""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");
        }

        /// <summary>
        /// Runs when FluentValidator reports errors; the messages already show through
        /// ValidationMessage and ValidationSummary, so this only logs.
        /// </summary>
        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }

        bool avoidSaveOnEnter;

        /// <summary>
        /// Sets avoidSaveOnEnter when Enter is pressed inside the form.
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

        [Parameter] public Customers? selContact { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }


        protected override async Task OnInitializedAsync()
        {




        }


        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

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
        /// Skips the reload when selectedCustomer already equals PageData under the != comparison;
        /// it returns true in every case.
        /// </summary>
        public async Task<bool> setDataForPage(Users selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }

            return true;
        }

        /// <summary>
        /// The render tree reads the copy, so it sees the cascaded value as of the latest parameter
        /// set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;

        }


        /// <summary>
        /// Teams are loaded before PageData is swapped, so the following re-render has both. A
        /// failed team request throws before PageData changes.
        /// </summary>
        public async Task<bool> setDataSources(Users selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;
            StateHasChanged();
            return true;
        }

        public async Task<bool> setDropdownSources()
        {
            await setTeams();


            return true;
        }

        /// <summary>
        /// isVisEx flips on every change, whatever args holds. The parent is told only when the
        /// checkbox has a definite value; an indeterminate null Checked is skipped.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }

            StateHasChanged();
        }

        /// <summary>
        /// On first render only, this creates the .NET object reference and takes isVisExp as the
        /// starting isVisEx, so later changes to that parameter are not picked up. It also resets
        /// ExpanderChangedd, then clears notloaded after 1.5 s and re-renders, which swaps the
        /// skeleton for the form. A dialog opened within that window shows the skeleton until then.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create<UsersEmailDetailsPage>(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (this.ExpanderChangedd == true)
                {
                    this.ExpanderChangedd = false;
                }


                await loadActionList();
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();





            }
        }

        public async void setFocused(bool args)
        {

        }

        /// <summary>
        /// Disposes the object reference ahead of component disposal without clearing the lists,
        /// unlike Dispose.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }




        public bool CanRenderDetails = false;



        private bool selDD { get; set; } = false;
        private Int32?[] selectVals = new Int32?[] { };



     

        private async void cvalsel()
        {


        }



        private async void custvalchange(long? args)
        {

        }

        private async void onValueChange(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
        }

        /// <summary>
        /// Renders, in order, the error toast, the alert dialog, an empty target div, a spinner,
        /// the hidden modal dialog holding the form, and a style block. Sequence numbers are fixed
        /// literals, so the diff can match frames across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            // With a 1500 ms timeout the toast closes on its own after 1.5 s.
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            // The content is bound to the error text, so this toast serves only failed changes.
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddComponentParameter(14, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddComponentParameter(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, reference => ToastObjE = (SfToast)reference);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(20);
            // When an alert closes, the page re-renders through diagClosedAlert.
            builder.AddComponentParameter(21, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(22, reference => AlertDialogs = (AlertDialog)reference);
            builder.CloseComponent();

            builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>");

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
            builder.AddComponentReferenceCapture(31, reference => SpinnerObj = (SfSpinner)reference);
            builder.CloseComponent();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "id", "targetUserEmailDetailsPage");
            builder.OpenComponent<SfDialog>(35);
            builder.AddComponentParameter(36, "ZIndex", 999d);
            builder.AddComponentParameter(37, "Width", "600px");
            builder.AddComponentParameter(38, "Height", "100%");
            // Starts hidden; openDialog shows it through DialogObj.ShowAsync, and closing it by
            // any means raises Closed, wired below to diaClose.
            builder.AddComponentParameter(39, "Visible", false);
            builder.AddComponentParameter(40, "IsModal", true);
            builder.AddComponentParameter(41, "AllowDragging", false);
            builder.AddComponentParameter(42, "ShowCloseIcon", true);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(44);
                dialogBuilder.AddComponentParameter(45, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(47);
                dialogBuilder.AddAttribute(48, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(49, "<div style=\"text-align: left;font-weight:350;\">Change Email / Username</div>");
                }));
                dialogBuilder.AddAttribute(50, "Content", (RenderFragment)(contentBuilder =>
                {
                    // While notloaded is set, a skeleton stands in, and the early return skips
                    // building the EditForm at all.
                    if (notloaded)
                    {
                        contentBuilder.OpenComponent<Skeleton>(51);
                        contentBuilder.CloseComponent();
                        return;
                    }

                    contentBuilder.OpenComponent<EditForm>(52);
                    // The form validates PageData, so FluentValidator applies the validators for
                    // its type, and OnValidSubmit fires only when they pass.
                    contentBuilder.AddComponentParameter(53, "Model", PageData);
                    contentBuilder.AddComponentParameter(54, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                    contentBuilder.AddComponentParameter(55, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                    contentBuilder.AddComponentParameter(56, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                    contentBuilder.AddAttribute(57, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        formBuilder.OpenComponent<FluentValidator>(58);
                        formBuilder.CloseComponent();

                        formBuilder.OpenElement(60, "div");
                        formBuilder.AddAttribute(61, "class", "container-fluid");

                        formBuilder.OpenElement(62, "div");
                        formBuilder.AddAttribute(63, "class", "row mt-3");
                        // All three rows follow one rule: in editing mode the row is drawn empty
                        // and only permMethods.isAdmin is called.
                        if (!_isEditing)
                        {
                            renderEmailTextBox(formBuilder, "Current Email", existingEmail, value => existingEmail = value, () => existingEmail);
                        }
                        else
                        {
                            permMethods.isAdmin();
                        }
                        formBuilder.CloseElement();

                        formBuilder.OpenElement(75, "div");
                        formBuilder.AddAttribute(76, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            renderEmailTextBox(formBuilder, "New Email", PageData.NewEmail, value => PageData.NewEmail = value, () => PageData.NewEmail);
                            // Shows validator messages for NewEmail under its box; the
                            // ValueExpression passed to renderEmailTextBox gives the box the same
                            // field identity.
                            formBuilder.OpenComponent<ValidationMessage<string>>(87);
                            formBuilder.AddComponentParameter(88, "For", (Expression<Func<string>>)(() => PageData.NewEmail));
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            permMethods.isAdmin();
                        }
                        formBuilder.CloseElement();

                        formBuilder.OpenElement(90, "div");
                        formBuilder.AddAttribute(91, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            renderEmailTextBox(formBuilder, "Confirm New Email", NewEmailConf, value => NewEmailConf = value, () => NewEmailConf);
                        }
                        else
                        {
                            permMethods.isAdmin();
                        }
                        formBuilder.CloseElement();

                        formBuilder.CloseElement();

                        // The summary and the plain HTML submit button exist only outside editing
                        // mode; clicking the button submits the EditForm.
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<ValidationSummary>(102);
                            formBuilder.CloseComponent();
                            formBuilder.AddContent(103, " ");
                            formBuilder.AddMarkupContent(104, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                        }
                    }));
                    contentBuilder.AddComponentReferenceCapture(105, reference => mainForm = (EditForm)reference);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(107);
                dialogBuilder.AddComponentParameter(108, "X", "center");
                dialogBuilder.AddComponentParameter(109, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(110, reference => DialogObj = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(112, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassEmailC {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Renders one two-way bound text box: Value, ValueChanged and ValueExpression together
        /// form the binding, and ValueExpression lets the form locate the field for validation.
        /// Each call sits inside its own row div, so reusing sequence numbers 0–9 does not collide.
        /// passwordTextBox ends up holding the last box rendered.
        /// </summary>
        private void renderEmailTextBox(RenderTreeBuilder builder, string placeholder, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<SfTextBox>(0);
            builder.AddComponentParameter(1, "Type", Syncfusion.Blazor.Inputs.InputType.Text);
            builder.AddComponentParameter(2, "Multiline", false);
            builder.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, onValueChange));
            builder.AddComponentParameter(4, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddComponentParameter(5, "Placeholder", placeholder);
            builder.AddComponentParameter(6, "Value", value);
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddComponentParameter(8, "ValueExpression", valueExpression);
            builder.AddComponentReferenceCapture(9, reference => passwordTextBox = (SfTextBox)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// Clears the two lists and disposes the object reference, the same work DisposeAsync does.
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
        /// Set by editTeam just before it re-renders and opens the team dialog.
        /// </summary>
        public bool renderteam = false;

        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

    }
}
