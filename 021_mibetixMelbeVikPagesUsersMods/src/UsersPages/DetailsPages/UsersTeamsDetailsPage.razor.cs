/*
 * Shows a modal dialog for editing a user's team membership: a team-leader checkbox and a team
 * dropdown, both bound to a ProfileData. A caller passes a ProfileData to openDialog. That loads
 * the team list from /GetUsersTeams, assigns PageData and then shows the dialog. A valid submit
 * PUTs PageData to /UpdateUser, shows an error toast if the save is not confirmed, tells the
 * parent through additionalDetailsCreated and hides the dialog. The render tree is built by hand.
 * The dialog body stays a skeleton until the first render finishes, and when the cascaded editing
 * flag is set, admins see rename-field controls in place of the inputs. The dropdown's edit action
 * creates a TeamDDDialog on demand, and closing that dialog reloads the teams and rebinds the
 * dropdown.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    /// <summary>
    /// The route makes this reachable as a page, but the dialog is created with Visible false, so
    /// nothing shows until openDialog is called on this instance.
    /// </summary>
    [Route("/Work/UsersPages/UsersTeamsDetailsPage")]
    public class UsersTeamsDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setToken is awaited before each request this component sends through _httpClient, in
        /// both setTeams and HandleValidSubmit.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Data source for both the team dropdown and TeamDDDialog. setTeams replaces the whole
        /// collection rather than changing it, so any child holding the old instance must be handed
        /// the new one, which teamDialogClosed does through triggerBinding2.
        /// </summary>
        public ObservableCollection<Users_Teams> _Teams { get; set; } = new ObservableCollection<Users_Teams>();

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Copied into _isEditing by OnParametersSetAsync. When true, the form drops the checkbox,
        /// dropdown and save button, and admins get RenameFieldGen controls in their place.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Invoked after every submit that passes validation, whatever the save result, and called
        /// without a null check, so the parent has to supply it.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// Receives the checked state and this panel's PanelGUID from exvisCheckChanged.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        private bool _isEditing { get; set; } = false;

        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<UsersTeamsDetailsPage> ObjectReference;

        [Parameter]
        public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; } = false;
        private bool _isHierarchy { get; set; } = false;

        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        /// <summary>
        /// Captured from the render tree; shown with ToastContentE when openDialog fails or when a
        /// save is not confirmed by the server.
        /// </summary>
        private SfToast? ToastObjE;

        [Inject]
        public Blazored.LocalStorage.ILocalStorageService? localStorage { get; set; }
        /// <summary>
        /// Called by diaClose whenever the dialog raises its Closed event; it is invoked without a
        /// null check.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// Assigned only when the form renders the dropdown, which happens while _isEditing is
        /// false and notloaded is false.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListFieldLong<mibetix.shared.ModelsCore.Users_Teams> teamsDropDownListField;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;

        /// <summary>
        /// Passed as updatedField to both RenameFieldGen controls; forwards to the parent through
        /// fieldUpdatedCasc, always with true, whatever arg holds.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }

        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;

        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        public bool firstNameField { get; set; } = false;

        public bool isVisEx { get; set; } = false;

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }


        /// <summary>
        /// Only forces a re-render; it reads nothing from the change arguments.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        public async void setFocusedStockType(bool args)
        {
        }
        private string textVal { get; set; }

        /// <summary>
        /// Passed to the team dropdown as blurredPassMS. When the field loses focus it names the
        /// PageData property, for example "TeamID", and tells the form's EditContext that this
        /// field changed. Validators hooked to that context, such as FluentValidator, then re-check
        /// the field and the validation messages refresh. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                // The null check above is needed because FieldIdentifier's constructor throws on a
                // null field name.
                FieldIdentifier fIdent = new FieldIdentifier(PageData, fieldN);

                if (fIdent.FieldName != null && fIdent.Model != null)
                {
                    args.NotifyFieldChanged(fIdent);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Wired to the dialog's Closed event, so the parent is notified whenever the dialog
        /// reports it has closed.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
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
        /// <summary>
        /// Stays false until the first editTeam call; once true, TeamDDDialog remains in the render
        /// tree for the rest of the component's life.
        /// </summary>
        public bool renderteam;

        /// <summary>
        /// Switches renderteam on and re-renders, so BuildRenderTree creates the TeamDDDialog and
        /// captures it into teamDDDialog. It then waits one second before calling openDialog on
        /// that reference with 1 and the current _Teams. Without the render first, teamDDDialog
        /// would still be null on the first call.
        /// </summary>
        public async void editTeam(string args)
        {
            renderteam = true;
            await InvokeAsync(new Action(StateHasChanged));
            await Task.Delay(1000);
            teamDDDialog.openDialog(1, _Teams);
            StateHasChanged();
        }

        /// <summary>
        /// Reloads the teams from the server, then pushes the new collection into the dropdown.
        /// This is needed because setTeams swaps _Teams for a new instance that the dropdown does
        /// not hold yet.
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

        /// <summary>
        /// Entry point for the parent. Data is loaded before ShowAsync, so the dialog opens already
        /// bound to the given profile. If loading or showing throws, the error toast appears
        /// instead, and the dialog stays hidden when the failure happens during loading.
        /// </summary>
        public async void openDialog(ProfileData ro)
        {
            try
            {
                await setDataForPage(ro);
                await DialogObj.ShowAsync();
            }
            catch (Exception)
            {
                await ToastObjE.ShowAsync();
            }
        }

        /// <summary>
        /// Fetches all teams and replaces _Teams. The options turn on reference preservation, so
        /// $id/$ref metadata in the response is resolved. Property names must match in case
        /// exactly, and nesting deeper than 128 levels is rejected. A failing status makes
        /// GetFromJsonAsync throw, and a null body makes the ObservableCollection constructor
        /// throw; both propagate to the caller.
        /// </summary>
        public async Task setTeams()
        {
            await httpService.setToken();
            // A default CancellationToken can never be cancelled, so the request runs until it
            // completes or the HttpClient times out.
            CancellationToken token = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                // Allow reading and writing reference preservation
                // metadata for circular object graphs.
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<Users_Teams> smartObjects = await _httpClient.GetFromJsonAsync<List<Users_Teams>>("/GetUsersTeams", options, token);
            _Teams = new ObservableCollection<Users_Teams>(smartObjects); 
            _Teams = new ObservableCollection<Users_Teams>(smartObjects);
        }

        /// <summary>
        /// Runs only when the EditForm's validation passes. It PUTs PageData to /UpdateUser using
        /// the same reference-preserving options that setTeams uses to read.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                // Allow reading and writing reference preservation
                // metadata for circular object graphs.
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage response = await _httpClient.PutAsJsonAsync("/UpdateUser", PageData, optionsy, token);

            // The save counts as done only if the status is a success code and the body reads as
            // true. The && skips reading the body when the status fails. For example, a 200
            // response whose body is false gives created == false, and the toast is shown.
            bool created = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(optionsy);
            if (created == false)
            {
                await ToastObjE.ShowAsync();
            }

            // Runs whether or not the save succeeded, so the parent is notified and the dialog
            // closes in both cases.
            additionalDetailsCreated.Invoke(true);
            await DialogObj.HideAsync();

            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Only logs; the ValidationSummary inside the form shows what failed.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// Wired to the form's onkeypress. It records in avoidSaveOnEnter that Enter was pressed
        /// and sets nothing else.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter") avoidSaveOnEnter = true;
        }

        [CascadingParameter]
        private Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState> authenticationStateTask { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public Customers selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }


        /// <summary>
        /// Only re-renders; awaited once during the first render.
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
        /// When the given profile is the one already shown, by ProfileData's != comparison, it
        /// skips reloading and keeps the current data. Otherwise it refreshes the teams and swaps
        /// PageData. It always returns true, so failures surface only as exceptions.
        /// </summary>
        public async Task<bool> setDataForPage(ProfileData selectedCustomer)
        {

            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);

            }
            return true;
        }
        /// <summary>
        /// Runs on every parameter update, so a new cascaded isEditing value switches the form
        /// layout on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = Convert.ToBoolean(isEditing);
        }
        /// <summary>
        /// The teams load before PageData is swapped, so the render triggered here already has the
        /// matching dropdown source. If setTeams throws, PageData keeps its previous value.
        /// </summary>
        public async Task<bool> setDataSources(ProfileData selectedContacts)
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
        /// isVisEx is flipped on every call. The parent is told only when Checked is not null; for
        /// example, true gives expanderChanged(true, PanelGUID), while the indeterminate state only
        /// flips the local flag.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged.Invoke((bool)args?.Checked, PanelGUID);
            }


            StateHasChanged();
        }

        private bool selDD = false;
        private Nullable<int>[] selectVals;

        /// <summary>
        /// Work here runs only on the first render. It creates the object reference, copies
        /// isVisExp and marks details renderable. After loadActionList it waits 1.5 seconds before
        /// clearing notloaded, which swaps the dialog body from Skeleton to the edit form. A dialog
        /// opened inside that window first shows the skeleton.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd == true)
                {
                    // This only changes the local copy of a parameter; the next time the parent
                    // re-renders, it supplies its own value again.
                    ExpanderChangedd = false;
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

        public bool isLookingUp = false;
        private string target { get; set; } = "#containerSpin";

        public bool CanRenderDetails = false;

        /// <summary>
        /// Releases the object reference in the same way as the dispose methods, without clearing
        /// the lists.
        /// </summary>
        public async void DisposeOld()
        {


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the markup by hand, in this order: error toast, optional team dialog, alert
        /// dialog, spinner container, spinner, the modal editing dialog, then a style block.
        /// Sequence numbers must stay fixed for each call site so the renderer can diff renders.
        /// Gaps between them are harmless, but reusing a number at a different position breaks the
        /// diffing.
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
            // Reference captures must follow a component's attributes and come before
            // CloseComponent. That position is what fills ToastObjE after the render.
            builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The team dialog exists only after editTeam has set renderteam; teamDDDialog stays
            // null until then.
            if (renderteam)
            {
                builder.OpenComponent<TeamDDDialog<Users_Teams>>(20);
                builder.AddAttribute(21, "dialogClosed", new Action<bool>(teamDialogClosed));
                builder.AddComponentReferenceCapture(22, value => teamDDDialog = (TeamDDDialog<Users_Teams>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(23);
            builder.AddAttribute(24, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(25, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(26, "<div id=\"containerSpin\"></div>\n");

            builder.OpenComponent<SfSpinner>(27);
            builder.AddAttribute(28, "Size", "80");
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(30);
                spinnerBuilder.AddAttribute(31, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(32);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(33, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "id", "targetSuppliersAdditionalDetailsPage");
            builder.OpenComponent<SfDialog>(37);
            builder.AddAttribute(38, "ZIndex", 999d);
            builder.AddAttribute(39, "Width", "600px");
            builder.AddAttribute(40, "Height", "100%");
            builder.AddAttribute(41, "Visible", false);
            builder.AddAttribute(42, "IsModal", true);
            builder.AddAttribute(43, "AllowDragging", false);
            builder.AddAttribute(44, "ShowCloseIcon", true);
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(46);
                dialogBuilder.AddAttribute(47, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(49);
                dialogBuilder.AddAttribute(50, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(51, "<div style=\"text-align: left;font-weight:350;\">Team Details</div>");
                }));
                dialogBuilder.AddAttribute(52, "Content", (RenderFragment)(contentBuilder =>
                {
                    // While notloaded is true, only a skeleton is drawn, so no form is built from
                    // PageData until the first render's delay has passed.
                    if (notloaded)
                    {
                        contentBuilder.OpenComponent<Skeleton>(53);
                        contentBuilder.CloseComponent();
                    }
                    else
                    {
                        // The form is bound to PageData. When setDataSources assigns a different
                        // object, EditForm builds a new EditContext, which drops earlier
                        // validation state.
                        contentBuilder.OpenComponent<EditForm>(54);
                        contentBuilder.AddAttribute(55, "Model", PageData);
                        contentBuilder.AddAttribute(56, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                        contentBuilder.AddAttribute(57, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                        contentBuilder.AddAttribute(58, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                        contentBuilder.AddAttribute(59, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                        {
                            formBuilder.OpenComponent<FluentValidator>(60);
                            formBuilder.CloseComponent();

                            formBuilder.OpenElement(62, "div");
                            formBuilder.AddAttribute(63, "class", "container-fluid");

                            formBuilder.OpenElement(64, "div");
                            formBuilder.AddAttribute(65, "class", "row mt-3");
                            // Outside edit mode this row holds the team-leader checkbox.
                            // CheckedExpression gives the checkbox a field identity inside the
                            // form's EditContext. In edit mode an admin gets a rename control for
                            // the field named "DateAdded", defaulting to "Date Created", and a
                            // non-admin gets an empty row.
                            if (!_isEditing)
                            {
                                formBuilder.OpenComponent<SfCheckBox<bool?>>(66);
                                formBuilder.AddAttribute(67, "Label", "Team Leader");
                                formBuilder.AddAttribute(68, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.Before);
                                formBuilder.AddAttribute(69, "Checked", PageData.IsTeamLeader);
                                formBuilder.AddAttribute(70, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.IsTeamLeader = value));
                                formBuilder.AddAttribute(71, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.IsTeamLeader));
                                formBuilder.CloseComponent();
                            }
                            else if (permMethods.isAdmin())
                            {
                                formBuilder.OpenElement(72, "div");
                                formBuilder.AddAttribute(73, "class", "col-md");
                                formBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(74);
                                formBuilder.AddAttribute(75, "updatedField", new Action<bool>(fieldUpdated));
                                formBuilder.AddAttribute(76, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(77, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(78, "renameFields", renameFields);
                                formBuilder.AddAttribute(79, "defaultValue", "Date Created");
                                formBuilder.AddAttribute(80, "nameOfString", "DateAdded");
                                formBuilder.CloseComponent();
                                formBuilder.CloseElement();
                            }
                            formBuilder.CloseElement();

                            formBuilder.OpenElement(82, "div");
                            formBuilder.AddAttribute(83, "class", "row mt-3");
                            // Outside edit mode the dropdown binds PageData.TeamID and shows
                            // TeamName for each team. Its edit action calls editTeam, and a blur
                            // calls setMessageStore for "TeamID".
                            if (!_isEditing)
                            {
                                formBuilder.OpenComponent<DropDownListFieldLong<Users_Teams>>(84);
                                formBuilder.AddAttribute(85, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(86, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(87, "renameFields", renameFields);
                                formBuilder.AddAttribute(88, "editCalled", new Action<string>(editTeam));
                                formBuilder.AddAttribute(89, "nameOfString", "TeamID");
                                formBuilder.AddAttribute(90, "DataSource", _Teams);
                                formBuilder.AddAttribute(91, "itemText", "TeamName");
                                formBuilder.AddAttribute(92, "itemValue", "TeamID");
                                formBuilder.AddAttribute(93, "focussedPassMS", new Action<bool>(setFocusedStockType));
                                formBuilder.AddAttribute(94, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                                formBuilder.AddAttribute(95, "defaultNameOfString", "Team");
                                formBuilder.AddAttribute(96, "CustomDropDownValue", PageData.TeamID);
                                formBuilder.AddAttribute(97, "CustomDropDownValueChanged", EventCallback.Factory.Create<long?>(this, value => PageData.TeamID = value));
                                formBuilder.AddComponentReferenceCapture(98, value => teamsDropDownListField = (DropDownListFieldLong<Users_Teams>)value);
                                formBuilder.CloseComponent();
                            }
                            else if (permMethods.isAdmin())
                            {
                                formBuilder.OpenElement(99, "div");
                                formBuilder.AddAttribute(100, "class", "col-md");
                                formBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(101);
                                formBuilder.AddAttribute(102, "updatedField", new Action<bool>(fieldUpdated));
                                formBuilder.AddAttribute(103, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(104, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(105, "renameFields", renameFields);
                                formBuilder.AddAttribute(106, "defaultValue", "Modified Date");
                                formBuilder.AddAttribute(107, "nameOfString", "LastUpdated");
                                formBuilder.CloseComponent();
                                formBuilder.CloseElement();
                            }
                            formBuilder.CloseElement();

                            formBuilder.CloseElement();

                            // The validation summary and submit button exist only outside edit
                            // mode, so HandleValidSubmit can only run then.
                            if (!_isEditing)
                            {
                                formBuilder.OpenComponent<ValidationSummary>(108);
                                formBuilder.CloseComponent();
                                formBuilder.AddMarkupContent(109, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                            }
                        }));
                        contentBuilder.AddComponentReferenceCapture(110, value => mainForm = (EditForm)value);
                        contentBuilder.CloseComponent();
                    }
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(112);
                dialogBuilder.AddAttribute(113, "X", "center");
                dialogBuilder.AddAttribute(114, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(115, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Includes the ToastTopE rule that gives the error toast its colour through the
            // CssClass set above.
            builder.AddMarkupContent(117, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassSupAd {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// PageData starts as an empty ProfileData, so the form can read its properties before
        /// openDialog supplies real data.
        /// </summary>
        SfSpinner SpinnerObj; public ProfileData PageData { get; set; } = new ProfileData();

        public ProfileData pageDataEntity;

        public string defVal = "";
        public string nameOfString = "";
        public ValidationMessage<ProfileData> valMessage;
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        public class HierarchySelectTemp
        {
            public Nullable<int> HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Clears the local lists and releases the object reference.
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
        /// <summary>
        /// Does the same clean-up as Dispose, so either method leaves the component in the same
        /// state.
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

        public bool Checked { get; set; } = true;

        mibetix.UIComponents.Components.GenericControls.Dialogs.NominalsDDDialog<mibetix.shared.ModelsCore.NominalCodes> nominalCodesDialog;

        /// <summary>
        /// Filled by the reference capture once renderteam has put TeamDDDialog into the render
        /// tree.
        /// </summary>
        mibetix.UIComponents.Components.GenericControls.Dialogs.TeamDDDialog<Users_Teams> teamDDDialog;
    }
}
