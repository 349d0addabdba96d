/*
 * Blazor component that shows a modal dialog for creating or editing one to-do task tied to an
 * asset, with its render tree built by hand in C# rather than from markup. A parent calls
 * openDialog, which loads the asset, decides between new and existing, fills PageData and shows
 * the dialog. The form fields write straight into PageData through change callbacks.
 * HandleValidSubmit then posts a new item or puts an updated one, shows an error toast on a false
 * reply, notifies the parent and hides the dialog. The cascading isEditing flag switches each
 * field between its editor and, for admins, a label-rename control.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameFieldGen = mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{

    /// <summary>
    /// Routable component with no Razor markup. BuildRenderTree below supplies all of its UI, and
    /// the parent drives it through openDialog and the Action parameters.
    /// </summary>
    [Route("/Objects/AssetPages/AssetsTasksEditPage")]
    public class AssetsTasksEditPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once on the first render and released by Dispose, DisposeAsync or DisposeOld. It
        /// is null until the first render completes.
        /// </summary>
        DotNetObjectReference<AssetsTasksEditPage> ObjectReference;
        private AlertDialog AlertDialogs { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Passed as the Content of the error toast, so it is the text shown when the server
        /// answers false to a save.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Model bound to the EditForm. openDialog and setDataSources replace the instance, while
        /// the field change callbacks write into whichever instance is current. Replacing it gives
        /// the form a new model on the next render.
        /// </summary>
        public ToDoListItems PageData { get; set; } = new ToDoListItems();
        private SfToast ToastObjE;

        [Parameter]
        public bool isVisExp { get; set; }
        /// <summary>
        /// Set by openDialog: true when no existing item was passed. HandleValidSubmit uses it to
        /// choose POST /AddToDoItem or PUT /UpdateToDoItem.
        /// </summary>
        bool isNew;
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        private DropDownListField<StockCategory> invCatDD { get; set; }
        private SfDialog DialogObj { get; set; }
        private EditForm mainForm { get; set; }
        private SfCheckBox<bool?> expanderCheckbox;
        public ToDoListItems pageDataEntity;
        public ValidationMessage<ToDoListItems> valMessage;
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        /// <summary>
        /// Local copy of the cascading isEditing value, refreshed in OnParametersSetAsync. When
        /// true, RenderField shows rename controls instead of editors and RenderFormFields omits
        /// the Save button.
        /// </summary>
        bool _isEditing { get; set; } = false;
        public bool Checked { get; set; } = true;
        private string target { get; set; } = "#containerSpin";
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        bool _isEnterprise { get; set; }
        bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public ToDoListItems selContact { get; set; }

        /// <summary>
        /// Fired by the dialog's Closed event. It tells the parent the dialog closed, so the
        /// dialogClosed parameter must be supplied or Invoke throws.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
        }

        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }

        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();
        public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// While true, RenderFormFields draws a Skeleton instead of the fields. OnAfterRenderAsync
        /// clears it about 1.5 seconds after the first render.
        /// </summary>
        public bool notloaded { get; set; } = true;
        int?[] selectVals;
        public bool isLookingUp;
        bool selDD = false;
        private Assets curS { get; set; }
        public bool CanRenderDetails = false;
        /// <summary>
        /// Holds the id of the item passed to openDialog. It is left unchanged when openDialog is
        /// called for a new item.
        /// </summary>
        int? roT;
        public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();
        /// <summary>
        /// Set to true by keypressH when Enter is pressed inside the form.
        /// </summary>
        bool avoidSaveOnEnter = false;


        /// <summary>
        /// Returns attributes that RenderFormFields spreads onto the wrapping fieldset. Without
        /// EditAssets permission it holds disabled=true, and an HTML disabled fieldset disables
        /// every form control inside it. With permission the dictionary is empty and no attribute
        /// is added.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object>_DisableFormFunction = new Dictionary<string, object>();
            if (!permMethods.Permission.EditAssets)
            {
                _DisableFormFunction.Add("disabled", true);
            }
            return _DisableFormFunction;
        }
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Passed to each RenameFieldGen as updatedField. It forwards to the parent's
        /// fieldUpdatedCasc, which must therefore be set when rename mode is used.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }

        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        string textVal { get; set; }
        /// <summary>
        /// Passed to each field editor as blurredPassMS. It builds a FieldIdentifier for the named
        /// property of PageData and tells the EditContext that the field changed, then that
        /// validation state changed, so the validator reruns for that field. A null field name does
        /// nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier1 = new FieldIdentifier(PageData, fieldN);
                if ((fieldIdentifier1.FieldName != null) && (fieldIdentifier1.Model != null))
                {
                    args.NotifyFieldChanged(in fieldIdentifier1);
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


        private SfSpinner SpinnerObj { get; set; }
        private NominalsDDDialog<NominalCodes> nominalCodesDialog { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Reloads the nominal code list after the nominal codes dialog closes. Being async void,
        /// any failure in setNominals is not seen by the caller.
        /// </summary>
        public async void nominalsDialogClosed(bool args)
        {
            await setNominals();
        }

        private async void custvalchange(Guid? args)
        {
        }

        private async void contvalchange(long? args)
        {
        }

        public async void MoreClick(MenuEventArgs args)
        {

        }


        /// <summary>
        /// Loads the selected item into the form. When the item has a UserId, it fetches that user
        /// by id string and then, if the user's first profile has profile data, fetches the first
        /// profile data record by its id. Finally it hands the item to setDataSources unless
        /// PageData already compares equal with !=. It always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(ToDoListItems selectedInventory)
        {
            UsersL.Clear();
            if (selectedInventory != null)
            {
                if (selectedInventory.UserId != null)
                {
                    await httpService.setToken();
                    getUserStringData gettt = new getUserStringData();
                    gettt.userid = selectedInventory.UserId.ToString();
                    // A default CancellationToken never signals, so these requests cannot be
                    // cancelled.
                    CancellationToken cts = new CancellationToken();
                    // Preserve makes the serializer write and expect $id/$ref metadata on both the
                    // request body and the reply. With case-insensitivity off, reply property
                    // names must match the model's casing exactly.
                    JsonSerializerOptions Deserializeoptions01 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    // The inner await sends the POST and yields the response, and the outer await
                    // deserializes its body into Users.
                    Users? ff = await (await _httpClient.PostAsJsonAsync("/GetUsersForIDStringAsync", gettt, Deserializeoptions01, cts))
                                                                      .Content.ReadFromJsonAsync<Users>(Deserializeoptions01);
                    if (ff != null)
                    {
                        await httpService.setToken();
                        CancellationToken ct = new CancellationToken();
                        JsonSerializerOptions Deserializeoptions00 = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };

                        // Each ?. stops at a null, so a user with no profiles or no profile data
                        // skips the second request.
                        var firstProfileData = ff.Profiles?.FirstOrDefault()?.ProfileData?.FirstOrDefault();
                        if (firstProfileData != null)
                        {
                            var dd = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", firstProfileData.ProfileDataID, Deserializeoptions00, ct))
                                                                          .Content.ReadFromJsonAsync<ProfileData>(Deserializeoptions00);
                        }
                    }
                }
            }
            // For a new selection this sets PageData and re-renders. When the same object is
            // passed again, nothing is reassigned.
            if (PageData != selectedInventory)
            {
                await setDataSources(selectedInventory);
            }
            return true;
        }
        /// <summary>
        /// Fetches the nominal codes and replaces _nominalCodes with a new collection, not the
        /// existing one mutated. A null reply makes the ObservableCollection constructor throw
        /// ArgumentNullException.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            JsonSerializerOptions Deserializeoptions01 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var tt = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", Deserializeoptions01, cts);
            _nominalCodes = new ObservableCollection<NominalCodes>(tt);
        }
        /// <summary>
        /// Copies the cascading isEditing value on every parameter update, so the render helpers
        /// read _isEditing instead.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Runs setDropdownSources, then makes the given item the form model and asks for a
        /// re-render. It always returns true.
        /// </summary>
        public async Task<bool> setDataSources(ToDoListItems selectedContacts)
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

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Flips isVisEx on every change and reports the new checked state with PanelGUID to the
        /// parent through expanderChanged. A null Checked value skips the report but still flips
        /// the flag.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
                expanderChanged((bool)args.Checked, PanelGUID);
            StateHasChanged();
        }


        private async Task loadActionList()
        {
            StateHasChanged();
        }

        /// <summary>
        /// Runs its body only on the first render. It creates the object reference, copies the
        /// isVisExp parameter into isVisEx, enables details and clears ExpanderChangedd, then waits
        /// before revealing the form.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }
                await loadActionList();
                // Keeps the Skeleton on screen for 1.5 seconds. The later notloaded = false and
                // StateHasChanged then swap in the real fields.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }

        }


        public async void setFocused(bool args)
        {
        }

        /// <summary>
        /// Opens the stock category dialog in mode 1 with the current _cats list. The string
        /// argument is not used.
        /// </summary>
        public void editCategory(string args)
        {
            stockcategoryDialog.openDialog(1, _cats);
            StateHasChanged();
        }

        private GenericEditListDialog<StockCategory> stockcategoryDialog { get; set; }

        /// <summary>
        /// After the category dialog closes, reloads categories from the server and pushes the new
        /// collection into the category dropdown through triggerBinding2.
        /// </summary>
        public async void stockcategoryDialogClosed(bool args)
        {
            await setCategories();
            invCatDD.triggerBinding2(_cats);
        }

        /// <summary>
        /// Same pattern as setNominals. It GETs the stock categories and replaces _cats with a new
        /// ObservableCollection built from the reply.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            JsonSerializerOptions Deserializeoptions01 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var tt = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", Deserializeoptions01, cts);
            _cats = new ObservableCollection<StockCategory>(tt);
        }
        /// <summary>
        /// Empties the four lists and releases the JS object reference if the first render created
        /// it.
        /// </summary>
        public void Dispose()
        {
            _nominalCodes.Clear();
            _cats.Clear();
            UsersL.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same cleanup as Dispose and completes synchronously, since nothing in it is
        /// awaited.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _nominalCodes.Clear();
            _cats.Clear();
            UsersL.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Releases only the object reference and leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds, in order: the error toast, the alert dialog, the spinner target div, the
        /// spinner, the hidden task dialog and a style block. Sequence numbers 0 to 30 are fixed
        /// per call site, which lets the diff algorithm match frames between renders.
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
            // Each RenderFragment gets its own builder, so sequence numbers inside it restart at 0
            // without clashing with the outer ones.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(0);
                toastBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(0);
                    animationBuilder.AddAttribute(1, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(2);
                    animationBuilder.AddAttribute(3, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(2);
                toastBuilder.AddAttribute(3, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // Captures the toast instance so HandleValidSubmit can call ShowAsync on it. The field
            // stays null until the first render.
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddAttribute(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Empty div whose id matches the target field's value.
            builder.AddMarkupContent(13, "<div id=\"containerSpin\"></div>");

            builder.OpenComponent<SfSpinner>(14);
            builder.AddAttribute(15, "Size", "80");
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
            builder.AddAttribute(19, "id", "targetAssetAdditionalDetailsPage");
            builder.OpenComponent<SfDialog>(20);
            builder.AddAttribute(21, "ZIndex", 999d);
            builder.AddAttribute(22, "Width", "600px");
            builder.AddAttribute(23, "Height", "100%");
            // The dialog starts hidden. openDialog shows it with ShowAsync and HandleValidSubmit
            // hides it with HideAsync, both through the reference captured into DialogObj.
            builder.AddAttribute(24, "Visible", false);
            builder.AddAttribute(25, "IsModal", true);
            builder.AddAttribute(26, "AllowDragging", false);
            builder.AddAttribute(27, "ShowCloseIcon", true);
            builder.AddAttribute(28, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(0);
                // Routes the dialog's Closed event to diaClose through an EventCallback bound to
                // this component, so the component re-renders after the handler.
                dialogBuilder.AddAttribute(1, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, new Action<CloseEventArgs>(diaClose)));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogTemplates>(2);
                dialogBuilder.AddAttribute(3, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Task Details</div>");
                }));
                // RenderTaskForm is wrapped as the dialog body, so the form is rebuilt whenever
                // the dialog content renders.
                dialogBuilder.AddAttribute(4, "Content", new RenderFragment(RenderTaskForm));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogPositionData>(5);
                dialogBuilder.AddAttribute(6, "X", "center");
                dialogBuilder.AddAttribute(7, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(29, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Inline styles, including the ToastTopE class that gives the error toast its
            // orange-red background.
            builder.AddMarkupContent(30, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassAssAddD {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Puts an EditForm over PageData. A valid submit saves, an invalid one only logs, and key
        /// presses go to keypressH.
        /// </summary>
        private void RenderTaskForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            builder.AddAttribute(1, "Model", PageData);
            builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
            builder.AddAttribute(3, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
            builder.AddAttribute(4, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
            // The EditContext passed to ChildContent is not used; the fields are rendered from
            // PageData directly.
            builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => RenderFormFields(formBuilder)));
            builder.AddComponentReferenceCapture(6, value => mainForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the form body inside a fieldset, which may be disabled by permission, with a
        /// FluentValidator first. While notloaded is true it shows only a Skeleton. Otherwise it
        /// shows three Bootstrap rows of two fields each, and outside edit mode it adds a
        /// validation summary and a submit button.
        /// </summary>
        private void RenderFormFields(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "fieldset");
            builder.AddMultipleAttributes(1, DisableFormFunction());
            builder.OpenComponent<FluentValidator>(2);
            builder.CloseComponent();
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(3);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "container-fluid");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "row mt-3");
                // Example: the region opened at sequence 8 lets the TextboxField inside reuse
                // sequence 10, and lets AddFieldParameters reuse 11 to 17, while the Description
                // field at region 9 uses the same numbers.
                RenderField(builder, 8, "Name", "Name", fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<TextboxField>(10);
                    AddFieldParameters(fieldBuilder, "Name", "Name");
                    fieldBuilder.AddAttribute(20, "CustomTextValue", PageData.Name);
                    fieldBuilder.AddAttribute(21, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => { PageData.Name = value; }));
                    fieldBuilder.CloseComponent();
                });
                RenderField(builder, 9, "Description", "Description", fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<TextboxField>(10);
                    AddFieldParameters(fieldBuilder, "Description", "Description");
                    fieldBuilder.AddAttribute(18, "isMultiLine", true);
                    fieldBuilder.AddAttribute(20, "CustomTextValue", PageData.Description);
                    fieldBuilder.AddAttribute(21, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => { PageData.Description = value; }));
                    fieldBuilder.CloseComponent();
                });
                builder.CloseElement();

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row mt-3");
                RenderField(builder, 12, "EstimatedTime", "Estimated Start Date", fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<DateTimePickerField>(10);
                    AddFieldParameters(fieldBuilder, "EstimatedTime", "Estimated Start Date");
                    fieldBuilder.AddAttribute(20, "CustomDateTimeValue", PageData.EstimatedTime);
                    fieldBuilder.AddAttribute(21, "CustomDateTimeValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => { PageData.EstimatedTime = value; }));
                    fieldBuilder.CloseComponent();
                });
                RenderField(builder, 13, "Comments", "Comments", fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<TextboxField>(10);
                    AddFieldParameters(fieldBuilder, "Comments", "Comments");
                    fieldBuilder.AddAttribute(18, "isMultiLine", true);
                    fieldBuilder.AddAttribute(20, "CustomTextValue", PageData.Comments);
                    fieldBuilder.AddAttribute(21, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => { PageData.Comments = value; }));
                    fieldBuilder.CloseComponent();
                });
                builder.CloseElement();

                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "row mt-3");
                RenderField(builder, 16, "IsComplete", "Is Complete", fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<CheckBoxField>(10);
                    AddFieldParameters(fieldBuilder, "IsComplete", "Is Complete");
                    fieldBuilder.AddAttribute(20, "CustomCheckBoxValue", PageData.IsComplete);
                    fieldBuilder.AddAttribute(21, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, value => { PageData.IsComplete = value; }));
                    fieldBuilder.CloseComponent();
                });
                RenderField(builder, 17, "UserId", "User", fieldBuilder =>
                {
                    // User picker bound by id. It receives PageData itself plus the current
                    // UserId, and writes a new selection back into PageData.UserId.
                    fieldBuilder.OpenComponent<UsersDropDownListFieldUseID>(10);
                    AddFieldParameters(fieldBuilder, "UserId", "User");
                    fieldBuilder.AddAttribute(18, "CValueSelect", new Action(cvalsel));
                    fieldBuilder.AddAttribute(19, "CValueChanged", new Action<Guid?>(custvalchange));
                    fieldBuilder.AddAttribute(20, "pageData", PageData);
                    fieldBuilder.AddAttribute(21, "CustomUValue", PageData.UserId);
                    fieldBuilder.AddAttribute(22, "CustomUValueChanged", EventCallback.Factory.Create<Guid?>(this, value => { PageData.UserId = value; }));
                    fieldBuilder.CloseComponent();
                });
                builder.CloseElement();

                builder.CloseElement();

                // The summary and the Save button appear only outside edit mode, so a form in
                // rename mode cannot be submitted from here.
                if (!_isEditing)
                {
                    builder.OpenComponent<ValidationSummary>(18);
                    builder.CloseComponent();
                    builder.AddMarkupContent(19, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Chooses what each field slot shows. Outside edit mode it renders the editor; in edit
        /// mode admins see a RenameFieldGen for the field's label; non-admins in edit mode get an
        /// empty region.
        /// </summary>
        private void RenderField(RenderTreeBuilder builder, int sequence, string fieldName, string label, Action<RenderTreeBuilder> renderEditor)
        {
            // A region starts a new sequence-number scope. This is why every field can use the
            // same internal numbers 0 to 22 without the renderer mixing up their frames.
            builder.OpenRegion(sequence);
            if (!_isEditing)
            {
                renderEditor(builder);
            }
            else if (permMethods.isAdmin())
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "col-md");
                builder.OpenComponent<RenameFieldGen>(2);
                builder.AddAttribute(3, "updatedField", new Action<bool>(fieldUpdated));
                builder.AddAttribute(4, "entityType", PageData.GetType());
                builder.AddAttribute(5, "regionalVocab", regionalVocab);
                builder.AddAttribute(6, "renameFields", renameFields);
                builder.AddAttribute(7, "defaultValue", label);
                builder.AddAttribute(8, "nameOfString", fieldName);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds the attributes every field editor shares at sequences 11 to 17. Callers must open
        /// the component at 10 and put their own attributes at 18 or higher to keep sequences
        /// ascending.
        /// </summary>
        private void AddFieldParameters(RenderTreeBuilder builder, string fieldName, string label)
        {
            builder.AddAttribute(11, "entityType", PageData.GetType());
            builder.AddAttribute(12, "Disabled", permMethods.Permission.EditAssets);
            builder.AddAttribute(13, "regionalVocab", regionalVocab);
            builder.AddAttribute(14, "renameFields", renameFields);
            builder.AddAttribute(15, "nameOfString", fieldName);
            builder.AddAttribute(16, "defaultNameOfString", label);
            // Gives each editor the form's setMessageStore callback so it can report its field to
            // the EditContext.
            builder.AddAttribute(17, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
        }

        /// <summary>
        /// Entry point for the parent. It clears SkillDefs, fetches the asset by id into curS, then
        /// loads the given item for editing or, when ro is null, starts a new item with only
        /// AssetID set, and finally shows the dialog. Being async void, the caller cannot await it
        /// or see its exceptions.
        /// </summary>
        public async void openDialog(Assets s, ToDoListItems? ro)
        {
            SkillDefs.Clear();
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            JsonSerializerOptions Deserializeoptions01 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The asset id is posted as a bare Guid? body, and the reply is read as Assets.
            Assets? x = await (await _httpClient.PostAsJsonAsync<Guid?>("/GetAssetByIdMov", s.AssetID, Deserializeoptions01, cts))
                                                          .Content.ReadFromJsonAsync<Assets>(Deserializeoptions01);
            curS = x;
            // Records the id of an existing item before it is loaded.
            if (ro != null) { roT = ro.ToDoListItemId; }
            if (ro != null)
            {
                isNew = false;
                await setDataForPage(ro);
            }
            else
            {
                // A new item gets only AssetID here. Every other field starts at its default until
                // the user fills it in.
                isNew = true;
                await setDropdownSources();
                ToDoListItems tt = new ToDoListItems();
                tt.AssetID = s.AssetID;
                PageData = tt;
            }
            // The dialog is shown only after the data is loaded, so the form first renders with
            // the chosen PageData.
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Method invokes when Form is submitted and validated.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // New items are POSTed and existing ones PUT. Both endpoints answer with a bool that
            // means success.
            if (isNew == true)
            {
                await httpService.setToken();
                CancellationToken cts = new CancellationToken();
                JsonSerializerOptions Deserializeoptions01 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var added = await (await _httpClient.PostAsJsonAsync<ToDoListItems>("/AddToDoItem", PageData, Deserializeoptions01, cts))
                                                              .Content.ReadFromJsonAsync<bool>(Deserializeoptions01);
                // A false reply shows the error toast. The dialog still closes below and the
                // parent is still notified.
                if (!added)
                {
                    await ToastObjE.ShowAsync();
                }
            }
            else
            {
                await httpService.setToken();
                CancellationToken cts = new CancellationToken();
                JsonSerializerOptions Deserializeoptions01 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var added = await (await _httpClient.PutAsJsonAsync<ToDoListItems>("/UpdateToDoItem", PageData, Deserializeoptions01, cts))
                                                              .Content.ReadFromJsonAsync<bool>(Deserializeoptions01);
                if (!added)
                {
                    await ToastObjE.ShowAsync();
                }
            }
            // Tells the parent a save was attempted, whatever the server answered. The parent must
            // supply additionalDetailsCreated, or this line throws.
            additionalDetailsCreated(true);
            await DialogObj.HideAsync();

            Console.WriteLine("OnValidSubmit");
        }
        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Wired to the form's onkeypress. Only the Enter key sets avoidSaveOnEnter; every other
        /// key leaves it unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        private async void cvalsel()
        {

        }

        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Small holder pairing an optional hierarchy definition id with a name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

    }

}
