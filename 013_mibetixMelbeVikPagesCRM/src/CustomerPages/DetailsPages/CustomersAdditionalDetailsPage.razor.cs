/*
 * A Blazor component that shows a modal dialog for editing a customer's secondary details and
 * saves them back to the server. On first render it loads the company users and regions over HTTP,
 * waits, then clears notloaded so the skeleton is swapped for the form. A caller passes a
 * Customers object to openDialog, which binds it as PageData before the dialog is shown.
 * Submitting a valid form PUTs PageData, shows an error toast on failure, tells the parent through
 * additionalDetailsCreated and hides the dialog. When the cascaded editing flag is on, each
 * field's input is replaced by a rename control, and only admins get that control. The whole
 * render tree is built by hand in BuildRenderTree and BuildFormFields.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameFieldGen = mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{
    [Route("/CRM/CustomerPages/CustomersAdditionalDetailsPage")]
    public class CustomersAdditionalDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and released by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<CustomersAdditionalDetailsPage> ObjectReference;
        private AlertDialog AlertDialogs { get; set; }
        /// <summary>
        /// Captured from the region dropdown (sequence 266), so it is only assigned while the form
        /// renders in non-editing mode; regionsDialogClosed pushes reloaded regions into it.
        /// </summary>
        private DropDownListField<Regions> regionDD { get; set; }
        /// <summary>
        /// Captured from the top-level toast in BuildRenderTree; HandleValidSubmit shows it, with
        /// ToastContentE as its text, when the save fails.
        /// </summary>
        private SfToast ToastObjE;
        /// <summary>
        /// Captured from the SfDialog. openDialog shows it and HandleValidSubmit hides it; it
        /// starts with Visible set to false.
        /// </summary>
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public Customers pageDataEntity;
        public ValidationMessage<Customers> valMessage;
        /// <summary>
        /// Captured inside the dialog content, so it stays null until that content has rendered;
        /// HandleValidSubmit checks for null before showing or hiding it.
        /// </summary>
        private SfSpinner SpinnerObj;
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;
        /// <summary>
        /// Gates the region list dialog in BuildRenderTree. editRegion is the only code that sets
        /// it, and it only ever sets it to true, so once opened the dialog stays in the render
        /// tree.
        /// </summary>
        public bool rendertitles;
        private GenericEditListDialog<Regions> regionTitlesDialog;
        private bool avoidSaveOnEnter;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;

        /// <summary>
        /// setToken is awaited on this service before each request made through _httpClient in this
        /// class.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Both cascaded lists are handed unchanged to every field and rename control, which use
        /// them to resolve label text.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Copied into isVisEx once, on first render; later changes to this parameter are not read
        /// again.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; } = false;
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; } = null!;
        /// <summary>
        /// Mirrored into _isEditing in OnParametersSetAsync each time parameters arrive.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }


        /// <summary>
        /// Invoked with true after every submit attempt, whether the save succeeded or not.
        /// </summary>
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        /// <summary>
        /// Receives the expander checkbox state together with PanelGUID so the parent can tell
        /// which panel changed.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// Chooses between input fields (false) and admin-only rename controls (true) in
        /// BuildFormFields.
        /// </summary>
        private bool _isEditing { get; set; } = false;
        [Parameter] public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; } = false;
        private bool _isHierarchy { get; set; } = false;
        /// <summary>
        /// Permission.EditCustomers feeds both the fieldset's disabled attribute and each field's
        /// Disabled parameter; isAdmin decides whether rename controls appear in editing mode.
        /// </summary>
        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Parameter] public Action<bool> contactCreated { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Raised by diaClose when the SfDialog fires its Closed event.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; }

        /// <summary>
        /// Raised by fieldUpdated, for rename controls, and by exvisCheckChanged.
        /// </summary>
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Passed to each RenameFieldGen as updatedField. The incoming flag is ignored, and true is
        /// always forwarded to the parent.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }


        /// <summary>
        /// Builds the attribute set that BuildFormFields spreads onto the fieldset. For example,
        /// EditCustomers false gives {"disabled": true}, and the browser then disables every form
        /// control inside the fieldset; EditCustomers true gives an empty dictionary, which adds no
        /// attributes.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> temp = new Dictionary<string, object>();
            if (!permMethods.Permission.EditCustomers)
            {
                temp.Add("disabled", true);
            }
            return temp;
        }


        private string textVal { get; set; }

        /// <summary>
        /// Fields call this on blur with their EditContext and bound property name. The identifier
        /// is built against PageData rather than args.Model, and the change and validation
        /// notifications make FluentValidator re-check that property and refresh its messages. A
        /// null name does nothing.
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
        /// Called by the region dropdown's edit action. Setting rendertitles and re-rendering adds
        /// the GenericEditListDialog to the tree, and regionTitlesDialog is only assigned once that
        /// render has run. The one-second wait applies to every platform except Android and iOS.
        /// The dialog is then opened with the current _regions.
        /// </summary>
        public async void editRegion(string args)
        {
            rendertitles = true;
            await InvokeAsync(() => { StateHasChanged(); });
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            regionTitlesDialog.openDialog(1, _regions);
            StateHasChanged();
        }

        //RegionDialogs
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }


        //CollectionDataSetters

        public async Task setUsers()
        {
            await httpService.setToken();

            // A default CancellationToken can never be cancelled, so these requests run until the
            // HttpClient's own timeout.
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            getProfileDataSimpleData badLoggerTT = new getProfileDataSimpleData
            {
                searcharg = "",
                HierarchyVal = null,
                teamID = null,
            };
            var result2 = await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", badLoggerTT, options, cancellationToken);
            var result5 = await result2.Content.ReadFromJsonAsync<List<MiniUser>>(options);

            UsersL = result5!;
        }

        /// <summary>
        /// GETs the full region list and wraps it in a new ObservableCollection, so code holding
        /// the old _regions instance keeps the old items.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();

            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.GetFromJsonAsync<List<Regions>>(
                 "/GetRegions", options, cancellationToken);

            _regions = new ObservableCollection<Regions>(result!);
        }
        //CollectionDataSetters


        //Failed Comunication
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed(true);
        }
        //Failed Comunication

        //SearchUsers

        private async void onRowUsersChange(int args)
        {
        }




        public async void setFocusedJobTitles(bool args)
        {
        }

        //DropDown Methods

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
        //DropDown Methods

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }


        /// <summary>
        /// Awaits setDataForPage before showing the dialog, so the dialog opens already bound to
        /// the given customer.
        /// </summary>
        public async void openDialog(Customers ro)
        {
            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Runs when the EditForm validates successfully. It shows the spinner if captured,
        /// refreshes the token, and PUTs PageData with the same Preserve options used for reads.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await httpService.setToken();

            var cancellationToken = new CancellationToken();
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var resultyy = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cancellationToken);
            // The endpoint is expected to reply with a bare JSON boolean on a success status.
            var resultEy = resultyy.IsSuccessStatusCode && await resultyy.Content.ReadFromJsonAsync<bool>(optionsy);
            // For example, a 500 status short-circuits without reading the body, and a 200 whose
            // body is false also lands here; both show the error toast.
            if (!resultEy)
            {
                await ToastObjE.ShowAsync();
            }

            // The parent is notified and the dialog is hidden on both success and failure, so a
            // failed save closes the dialog after showing the toast.
            additionalDetailsCreated(true);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            await DialogObj.HideAsync();

            Console.WriteLine("OnValidSubmit");


        }


        /// <summary>
        /// Runs when FluentValidation finds errors; the ValidationSummary in the form already shows
        /// them, and this handler only logs.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Wired to the EditForm's onkeypress; only the Enter key changes state.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; } = null!;
        /// <summary>
        /// Reset to false on first render if the parent passed true.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; } = false;

        [Parameter] public int selContact { get; set; }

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
        /// On Android and iOS, and on other platforms when openInNewTab is set, the link goes
        /// through ScreenSizeJSInterop.openLink; both of those calls pass "_self". Otherwise
        /// NavigationManager navigates client-side, without a forced reload, and adds a history
        /// entry.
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
                    await JSscreen.openLink(url, "_self");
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

        /// <summary>
        /// The comparison is by reference. Passing the object already held as PageData skips the
        /// rebind, and the method returns true in every case.
        /// </summary>
        public async Task<bool> setDataForPage(Customers selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }
            return true;
        }
        /// <summary>
        /// Runs on every parameter update, so _isEditing follows the cascaded isEditing value.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Assigns the caller's object itself, so field edits write straight into it. The new Model
        /// makes EditForm build a fresh EditContext on the next render.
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

        /// <summary>
        /// isVisEx is toggled on every call, whatever the new state. A null Checked (indeterminate)
        /// skips expanderChanged, but fieldUpdatedCasc still fires.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        /// <summary>
        /// Only the first render does work here. Because this runs after that render, the skeleton
        /// is always what appears first.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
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
                // Emptying the lists before the fetches means the dropdowns never show stale
                // entries while the requests are in flight.
                UsersL.Clear();
                _regions.Clear();
                await setUsers();
                await setRegions();
                // After both lists load, the form stays behind the skeleton for another 1.5
                // seconds before notloaded flips and the EditForm renders.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        private async void custvalchange(Guid? args)
        {
        }

        private async void contvalchange(long? args)
        {
        }

        private async void cvalsel()
        {
        }

        public async void setFocused(bool args)
        {

        }

        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected hierarchy definition IDs
        /// behind the spinner after a two-second wait; null clears it to an empty collection. Each
        /// ID is fetched from the server one request at a time.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {
            await SpinnerObj.ShowAsync();
            await Task.Delay(2000);
            if (args == null)
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();

            }
            else
            {
                // The collection is replaced rather than appended to, so duplicates are only
                // filtered within a single call.
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                foreach (long HCLID in args)
                {
                    await httpService.setToken();

                    var cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    var resultT = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>(
                    "/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, cancellationToken);
                    var HCL = new HierarchyCompanyLookup();
                    // The IDs are copied only when PageData's runtime type is exactly Customers;
                    // for any other type the entry keeps default values.
                    if (PageData.GetType() == typeof(Customers))
                    {
                        HCL.StockID = PageData.CustomerID;
                        HCL.CompanyHierarchyDefinitionsID = resultT!.HierarchyDefinitionID;
                    }

                    // Skips an entry whose definition ID is already present. For example, args [3,
                    // 3] adds one lookup for definition 3.
                    if (!PageData!.HierarchyCompanyLookup!.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }
            }
            await SpinnerObj.HideAsync();

        }

        /// <summary>
        /// Releases the JS object reference if one was created on first render.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer's diff can match frames
        /// across renders; each conditional branch has its own range. The order of output is: the
        /// error toast, the optional region dialog, the alert dialog, then a wrapper div holding
        /// the modal SfDialog, with the style block last.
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
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(9);
                toast.AddAttribute(10, "ChildContent", (RenderFragment)(animations =>
                {
                    animations.OpenComponent<ToastShowAnimationSettings>(11);
                    animations.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animations.CloseComponent();
                    animations.OpenComponent<ToastHideAnimationSettings>(14);
                    animations.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                    animations.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(17);
                toast.AddComponentParameter(18, "X", "Right");
                toast.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, reference => ToastObjE = (SfToast)reference);
            builder.CloseComponent();

            // Present only after editRegion has set rendertitles; regionTitlesDialog is captured
            // from here.
            if (rendertitles)
            {
                builder.OpenComponent<GenericEditListDialog<Regions>>(20);
                builder.AddComponentParameter(21, "dialogClosed", new Action<bool>(regionsDialogClosed));
                builder.AddComponentReferenceCapture(22, reference => regionTitlesDialog = (GenericEditListDialog<Regions>)reference);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(23);
            builder.AddComponentParameter(24, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(25, reference => AlertDialogs = (AlertDialog)reference);
            builder.CloseComponent();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "id", "targetCustomersAdditionalDetailsPage");
            builder.OpenComponent<SfDialog>(29);
            builder.AddComponentParameter(30, "ZIndex", 999d);
            builder.AddComponentParameter(31, "Width", "600px");
            builder.AddComponentParameter(32, "Height", "100%");
            builder.AddComponentParameter(33, "Visible", false);
            builder.AddComponentParameter(34, "IsModal", true);
            builder.AddComponentParameter(35, "AllowDragging", false);
            builder.AddComponentParameter(36, "ShowCloseIcon", true);
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogEvents>(38);
                dialog.AddComponentParameter(39, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogTemplates>(41);
                dialog.AddAttribute(42, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(43, "<div style=\"text-align: left;font-weight:350;\">Misc Details</div>");
                }));
                dialog.AddAttribute(44, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<SfSpinner>(45);
                    content.AddComponentParameter(46, "Size", "80");
                    content.AddComponentParameter(47, "CssClass", "e-spin-overlay  overlaybg");
                    content.AddComponentParameter(48, "ZIndex", "1500");
                    content.AddAttribute(49, "ChildContent", (RenderFragment)(spinner =>
                    {
                        spinner.OpenComponent<SpinnerTemplates>(50);
                        spinner.AddAttribute(51, "Template", (RenderFragment)(template =>
                        {
                            template.OpenComponent<CubeLoader>(52);
                            template.CloseComponent();
                        }));
                        spinner.CloseComponent();
                    }));
                    content.AddComponentReferenceCapture(53, reference => SpinnerObj = (SfSpinner)reference);
                    content.CloseComponent();

                    // Until OnAfterRenderAsync clears notloaded, a Skeleton stands in for the
                    // form, so no field reads PageData before the lists have loaded.
                    if (notloaded)
                    {
                        content.OpenComponent<Skeleton>(54);
                        content.CloseComponent();
                    }
                    else
                    {
                        content.OpenComponent<EditForm>(55);
                        content.AddComponentParameter(56, "Model", PageData);
                        content.AddComponentParameter(57, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                        content.AddComponentParameter(58, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                        content.AddComponentParameter(59, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                        // The EditContext argument is not used; BuildFormFields writes into the
                        // builder that the fragment provides.
                        content.AddAttribute(60, "ChildContent", (RenderFragment<EditContext>)(context => fields => BuildFormFields(fields)));
                        content.AddComponentReferenceCapture(301, reference => mainForm = (EditForm)reference);
                        content.CloseComponent();
                    }
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogPositionData>(303);
                dialog.AddComponentParameter(304, "X", "center");
                dialog.AddComponentParameter(305, "Y", "center");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(306, reference => DialogObj = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(308, PageStyle);
        }

        /// <summary>
        /// Lays out rows of up to two fields inside a fieldset that carries the permission-based
        /// disabled attribute and a FluentValidator. In non-editing mode each field binds one
        /// PageData property through its Custom…Value and Custom…ValueChanged pair. In editing mode
        /// admins get a RenameFieldGen for the same property, and other users get nothing.
        /// </summary>
        private void BuildFormFields(RenderTreeBuilder fields)
        {
            fields.OpenElement(61, "fieldset");
            fields.AddMultipleAttributes(62, DisableFormFunction());
            fields.OpenComponent<FluentValidator>(63);
            fields.CloseComponent();

            fields.OpenElement(65, "div");
            fields.AddAttribute(66, "class", "container-fluid");

            fields.OpenElement(67, "div");
            fields.AddAttribute(68, "class", "row mt-3");
            if (!_isEditing)
            {
                fields.OpenComponent<DatePickerField>(69);
                fields.AddComponentParameter(70, "entityType", PageData.GetType());
                fields.AddComponentParameter(71, "isReadOnly", true);
                fields.AddComponentParameter(72, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(73, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(74, "renameFields", renameFields);
                fields.AddComponentParameter(75, "nameOfString", "DateAdded");
                fields.AddComponentParameter(76, "defaultNameOfString", "Date Created");
                fields.AddComponentParameter(77, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(78, "CustomDateValue", PageData.DateAdded);
                fields.AddComponentParameter(79, "CustomDateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => PageData.DateAdded = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                // RenameFieldGen takes nine sequence numbers: starting at 80 it uses 80–88, which
                // is why the next field starts at 89. Each later base number leaves the same gap.
                RenderRenameField(fields, 80, "Date Created", "DateAdded");
            }
            if (!_isEditing)
            {
                fields.OpenComponent<DatePickerField>(89);
                fields.AddComponentParameter(90, "entityType", PageData.GetType());
                fields.AddComponentParameter(91, "isReadOnly", true);
                fields.AddComponentParameter(92, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(93, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(94, "renameFields", renameFields);
                fields.AddComponentParameter(95, "nameOfString", "LastUpdated");
                fields.AddComponentParameter(96, "defaultNameOfString", "Modified Date");
                fields.AddComponentParameter(97, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(98, "CustomDateValue", PageData.LastUpdated);
                fields.AddComponentParameter(99, "CustomDateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => PageData.LastUpdated = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 100, "Modified Date", "LastUpdated");
            }
            fields.CloseElement();

            fields.OpenElement(110, "div");
            fields.AddAttribute(111, "class", "row mt-3");
            if (!_isEditing)
            {
                fields.OpenComponent<TextboxField>(112);
                fields.AddComponentParameter(113, "entityType", PageData.GetType());
                fields.AddComponentParameter(114, "isReadOnly", true);
                fields.AddComponentParameter(115, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(116, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(117, "renameFields", renameFields);
                fields.AddComponentParameter(118, "nameOfString", "LastupdatedBy");
                fields.AddComponentParameter(119, "defaultNameOfString", "Last Modified By");
                fields.AddComponentParameter(120, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(121, "CustomTextValue", PageData.LastupdatedBy);
                fields.AddComponentParameter(122, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.LastupdatedBy = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 123, "Last Modified By", "LastupdatedBy");
            }
            // DisallowMobile has no input in non-editing mode; only admins in editing mode see its
            // rename control.
            if (_isEditing && permMethods.isAdmin())
            {
                RenderRenameField(fields, 132, "Disallow Mobile", "DisallowMobile");
            }
            fields.CloseElement();

            fields.OpenElement(142, "div");
            fields.AddAttribute(143, "class", "row mt-3");
            if (!_isEditing)
            {
                fields.OpenComponent<TextboxField>(144);
                fields.AddComponentParameter(145, "entityType", PageData.GetType());
                fields.AddComponentParameter(146, "isReadOnly", false);
                fields.AddComponentParameter(147, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(148, "isMultiLine", true);
                fields.AddComponentParameter(149, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(150, "renameFields", renameFields);
                fields.AddComponentParameter(151, "nameOfString", "Notes");
                fields.AddComponentParameter(152, "defaultNameOfString", "Notes");
                fields.AddComponentParameter(153, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(154, "CustomTextValue", PageData.Notes);
                fields.AddComponentParameter(155, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.Notes = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 156, "Notes", "Notes");
            }
            fields.CloseElement();

            fields.OpenElement(166, "div");
            fields.AddAttribute(167, "class", "row mt-3");
            if (!_isEditing)
            {
                fields.OpenComponent<TextboxField>(168);
                fields.AddComponentParameter(169, "entityType", PageData.GetType());
                fields.AddComponentParameter(170, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(171, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(172, "renameFields", renameFields);
                fields.AddComponentParameter(173, "nameOfString", "Website");
                fields.AddComponentParameter(174, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(175, "defaultNameOfString", "Website");
                fields.AddComponentParameter(176, "CustomTextValue", PageData.Website);
                fields.AddComponentParameter(177, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.Website = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 178, "Website", "Website");
            }
            if (!_isEditing)
            {
                fields.OpenComponent<TextboxField>(187);
                fields.AddComponentParameter(188, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(189, "entityType", PageData.GetType());
                fields.AddComponentParameter(190, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(191, "renameFields", renameFields);
                fields.AddComponentParameter(192, "nameOfString", "Fax");
                fields.AddComponentParameter(193, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(194, "defaultNameOfString", "Fax");
                fields.AddComponentParameter(195, "CustomTextValue", PageData.Fax);
                fields.AddComponentParameter(196, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.Fax = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 197, "Fax", "Fax");
            }
            fields.CloseElement();

            fields.OpenElement(207, "div");
            fields.AddAttribute(208, "class", "row mt-3");
            if (!_isEditing)
            {
                fields.OpenComponent<TextboxField>(209);
                fields.AddComponentParameter(210, "entityType", PageData.GetType());
                fields.AddComponentParameter(211, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(212, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(213, "renameFields", renameFields);
                fields.AddComponentParameter(214, "nameOfString", "AltEmail");
                fields.AddComponentParameter(215, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(216, "defaultNameOfString", "Other Email");
                fields.AddComponentParameter(217, "CustomTextValue", PageData.AltEmail);
                fields.AddComponentParameter(218, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.AltEmail = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 219, "Other Email", "AltEmail");
            }
            if (!_isEditing)
            {
                fields.OpenComponent<TextboxField>(228);
                fields.AddComponentParameter(229, "Disabled", permMethods.Permission.EditCustomers);
                // Tooltip text shown beside the Other Phone input.
                fields.AddComponentParameter(230, "TTContent", "This phone number is user to send SMS message alerts to customer if enabled and if main phone isn't specified. (Do not enter country code)");
                fields.AddComponentParameter(231, "entityType", PageData.GetType());
                fields.AddComponentParameter(232, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(233, "renameFields", renameFields);
                fields.AddComponentParameter(234, "nameOfString", "AltPhone");
                fields.AddComponentParameter(235, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(236, "defaultNameOfString", "Other Phone");
                fields.AddComponentParameter(237, "CustomTextValue", PageData.AltPhone);
                fields.AddComponentParameter(238, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.AltPhone = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 239, "Other Phone", "AltPhone");
            }
            fields.CloseElement();

            fields.OpenElement(249, "div");
            fields.AddAttribute(250, "class", "row mt-3");
            if (!_isEditing)
            {
                fields.OpenComponent<DropDownListField<Regions>>(251);
                fields.AddComponentParameter(252, "entityType", PageData.GetType());
                fields.AddComponentParameter(253, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(254, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(255, "renameFields", renameFields);
                fields.AddComponentParameter(256, "nameOfString", "RegionID");
                // Bound to the current _regions instance; after setRegions swaps the collection,
                // regionsDialogClosed or the next render supplies the new one.
                fields.AddComponentParameter(257, "DataSource", _regions);
                fields.AddComponentParameter(258, "itemText", "Name");
                fields.AddComponentParameter(259, "itemValue", "RegionID");
                fields.AddComponentParameter(260, "focussedPassMS", new Action<bool>(setFocusedRegions));
                fields.AddComponentParameter(261, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                // The dropdown's edit action opens the region list dialog through editRegion.
                fields.AddComponentParameter(262, "editCalled", new Action<string>(editRegion));
                fields.AddComponentParameter(263, "defaultNameOfString", "Region");
                fields.AddComponentParameter(264, "CustomDropDownValue", PageData.RegionID);
                fields.AddComponentParameter(265, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.RegionID = value));
                fields.AddComponentReferenceCapture(266, reference => regionDD = (DropDownListField<Regions>)reference);
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 267, "Region", "RegionID");
            }
            if (!_isEditing)
            {
                fields.OpenComponent<UsersDropDownListFieldUseID>(276);
                fields.AddComponentParameter(277, "entityType", PageData.GetType());
                fields.AddComponentParameter(278, "Disabled", permMethods.Permission.EditCustomers);
                fields.AddComponentParameter(279, "regionalVocab", regionalVocab);
                fields.AddComponentParameter(280, "renameFields", renameFields);
                fields.AddComponentParameter(281, "nameOfString", "UserID");
                fields.AddComponentParameter(282, "CValueSelect", new Action(cvalsel));
                fields.AddComponentParameter(283, "CValueChanged", new Action<Guid?>(custvalchange));
                fields.AddComponentParameter(284, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fields.AddComponentParameter(285, "defaultNameOfString", "Assigned User");
                // The user dropdown gets the whole PageData object as well as the UserID value and
                // the UsersL list.
                fields.AddComponentParameter(286, "pageData", PageData);
                fields.AddComponentParameter(287, "DataSource", UsersL);
                fields.AddComponentParameter(288, "CustomUValue", PageData.UserID);
                fields.AddComponentParameter(289, "CustomUValueChanged", EventCallback.Factory.Create<Guid?>(this, value => PageData.UserID = value));
                fields.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(fields, 290, "User", "UserID");
            }
            fields.CloseElement();

            fields.CloseElement();

            // The Save button is a plain submit button, so the EditForm validates and then routes
            // to HandleValidSubmit or HandleInValidSubmit. In editing mode there is neither a
            // summary nor a Save button.
            if (!_isEditing)
            {
                fields.OpenComponent<ValidationSummary>(299);
                fields.CloseComponent();
                fields.AddMarkupContent(300, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }
            fields.CloseElement();
        }

        /// <summary>
        /// Uses sequence through sequence + 8, so each caller must leave nine numbers free after
        /// its base.
        /// </summary>
        private void RenderRenameField(RenderTreeBuilder builder, int sequence, string defaultValue, string fieldName)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(sequence + 2);
            builder.AddComponentParameter(sequence + 3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(sequence + 4, "entityType", PageData.GetType());
            builder.AddComponentParameter(sequence + 5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(sequence + 6, "renameFields", renameFields);
            builder.AddComponentParameter(sequence + 7, "defaultValue", defaultValue);
            builder.AddComponentParameter(sequence + 8, "nameOfString", fieldName);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Emitted as raw markup at the end of BuildRenderTree. A style element in the page applies
        /// to the whole document, not just this component, for as long as the component is
        /// rendered. ToastTopE is the error toast's class, and overlaybg is the spinner's.
        /// </summary>
        private const string PageStyle = @"<style>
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

    .DialogClassCustAd {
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

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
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

        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Text of the error toast shown by HandleValidSubmit.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";





        /// <summary>
        /// Starts as an empty Customers so anything that binds before openDialog has a model.
        /// setDataSources replaces it with the caller's object by reference.
        /// </summary>
        public Customers? PageData { get; set; } = new Customers();
        public bool Checked { get; set; } = true;



        private string target { get; set; } = "#containerSpin";


        public string defVal = "";

        public string nameOfString = "";


        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();


        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        /// <summary>
        /// Filled by setUsers and passed as DataSource to the user dropdown.
        /// </summary>
        public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
        /// <summary>
        /// Filled by setRegions, and replaced with a new instance on each call.
        /// </summary>
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();


        /// <summary>
        /// Starts true so the Skeleton renders; OnAfterRenderAsync sets it to false once after
        /// loading.
        /// </summary>
        public bool notloaded { get; set; } = true;

        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; } = null!;

        }
        /// <summary>
        /// Clears the shared lists and releases the JS reference, the same steps as Dispose, so
        /// either path leaves the component in the same state.
        /// </summary>
        public async System.Threading.Tasks.ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            UsersL.Clear();
            _regions.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Same steps as DisposeAsync, for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            UsersL.Clear();
            _regions.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
