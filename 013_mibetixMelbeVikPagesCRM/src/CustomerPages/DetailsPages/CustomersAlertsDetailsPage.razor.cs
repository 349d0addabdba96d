/*
 * Shows a modal dialog for editing four per-customer alert thresholds and saves the customer with
 * a PUT request. A host calls openDialog with a customer. That call goes through setDataForPage
 * and setDataSources, which assign PageData and re-render before the dialog opens. Until the first
 * render plus a 1500 ms delay has passed, the dialog body is a skeleton; after that it is an
 * EditForm bound to PageData. A valid submit sends PageData to /UpdateCustomer, shows the error
 * toast on failure, notifies the host and hides the dialog. When the cascaded editing flag is on,
 * admins see field-rename controls in place of the numeric inputs. hierarchySet rebuilds the
 * customer's hierarchy lookups by fetching each chosen definition.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsCore;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.RenameField;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;

/// <summary>
/// The component can be opened at this route, and it also takes parameters and callbacks from a
/// hosting component.
/// </summary>
[Route("/CRM/CustomerPages/CustomersAlertsDetailsPage")]
public class CustomersAlertsDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render and released by DisposeOld, Dispose and DisposeAsync.
    /// </summary>
    private DotNetObjectReference<CustomersAlertsDetailsPage> ObjectReference;

    #region HttpClient and Service

    /// <summary>
    /// setToken on this service is awaited before each request, and the request itself goes out
    /// through _httpClient.
    /// </summary>
    [Inject] private HttpService httpService { get; set; }

    [Inject] private HttpClient _httpClient { get; set; }

    #endregion HttpClient and Service

    #region Cascading Values

    /// <summary>
    /// These two cascaded lists are passed unchanged to every field control built in
    /// BuildAlertField.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }

    [CascadingParameter(Name = "spareDropDowns")]
    private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
    /// <summary>
    /// Copied into isVisEx only on the first render, so later changes to this parameter do not
    /// reach isVisEx.
    /// </summary>
    [Parameter] public bool isVisExp { get; set; }



    #endregion Cascading Values

    private GenericEditListDialog<Job_Titles> jobTitlesDialog;
    private GenericEditListDialog<Regions> regionTitlesDialog;
    private GenericEditListDialog<Departments> departmentTitlesDialog;
    private GenericEditListDialog<StockCategory> stockcategoryDialog;
    private AlertDialog AlertDialogs;

    private DropDownListField<StockCategory> invCatDD;
    private DropDownListField<Regions> regionDD;
    private DropDownListField<Departments> departmentDD;

    /// <summary>
    /// Captured by the reference capture in BuildRenderTree, so it is null until the first render;
    /// it is shown only when a save fails.
    /// </summary>
    private SfToast? ToastObjE;
    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// Captured during rendering; openDialog and HandleValidSubmit call it, so they need the
    /// component to have rendered at least once.
    /// </summary>
    private SfDialog DialogObj;

    private EditForm? mainForm;

    private SfCheckBox<bool?>? expanderCheckbox;

    public mibetix.shared.ModelsCore.Customers pageDataEntity;

    public ValidationMessage<mibetix.shared.ModelsCore.Customers> valMessage;
    [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
    /// <summary>
    /// The EditForm model. setDataSources replaces it by reference, so form edits write straight
    /// into the customer object passed to openDialog.
    /// </summary>
    public mibetix.shared.ModelsCore.Customers PageData { get; set; } = new mibetix.shared.ModelsCore.Customers();

    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    private SfSpinner SpinnerObj;

    private NominalsDDDialog<NominalCodes>? nominalCodesDialog;
    public bool Checked { get; set; } = true;
    private bool avoidSaveOnEnter;

    private bool selDD;
    private int?[] selectVals;

    [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }

    /// <summary>
    /// The cascaded value is copied into _isEditing in OnParametersSetAsync, and rendering reads
    /// that copy.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
    private bool _isEditing { get; set; }

    private string target { get; set; } = "#containerSpin";

    #region Parameters

    /// <summary>
    /// Sent back with expanderChanged so the host can tell which panel changed.
    /// </summary>
    [Parameter] public string PanelGUID { get; set; }
    [Parameter] public Action<bool>? additionalDetailsCreated { get; set; }
    [Parameter] public Action<bool, string>? expanderChanged { get; set; }

    [Parameter] public Action<bool>? tabRefresh { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; }

    [Parameter] public int selContact { get; set; } = 0;

    #endregion Parameters

    public string defVal = "";
    public string nameOfString = "";

    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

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

    private bool _isEnterprise { get; set; } = false;
    private bool _isHierarchy { get; set; } = false;

    [Inject] public mibetix.shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }
    [Parameter] public Action<bool>? contactCreated { get; set; }
    [Inject] public ILocalStorageService localStorage { get; set; }
    public ScreenSizeJSInterop? JSscreen { get; set; }
    /// <summary>
    /// On Android or iOS the link always opens in the same window through JS interop, even when
    /// openInNewTab is true. Elsewhere a new tab also goes through JS with "_blank". Otherwise
    /// NavigationManager routes inside the app without a full reload.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            // en mobile platform
            this.JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await this.JSscreen.openLink(url, "_self");
        }
        else if (openInNewTab)
        {
            // If you need open in a new tab
            this.JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await this.JSscreen.openLink(url, "_blank");
        }
        else
        {
            // If you want to leave the current page
            NavigationManager.NavigateTo(url, forceLoad: false); // Normal
        }


    }

    [Parameter] public Action<bool>? dialogClosed { get; set; }


    public async void tabSelected()
    {


    }

    public async void tabSelectedReload()
    {

    }
    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
    /// <summary>
    /// The != check means passing the same instance again skips reloading, which keeps whatever is
    /// typed in the fields. The result is always true.
    /// </summary>
    public async Task<bool> setDataForPage(mibetix.shared.ModelsCore.Customers selectedCustomer)
    {
        // do not reset the tabs so as to keep the data in the input fields

        if (PageData != selectedCustomer)
        {
            await setDataSources(selectedCustomer);
        }


        return true;
    }

    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// Awaits setDropdownSources first, which returns true with no other work. It then swaps the
    /// form model and asks for a re-render so the dialog shows the new customer.
    /// </summary>
    public async Task<bool> setDataSources(mibetix.shared.ModelsCore.Customers selectedContacts)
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
    /// isVisEx is toggled whatever the event carries, while expanderChanged fires only when Checked
    /// has a value. Both expanderChanged and fieldUpdatedCasc are invoked directly, so the host
    /// must supply them.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged.Invoke(args.Checked.Value, PanelGUID);
        }

        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();
    }



    public bool firstNameField { get; set; } = false;

    public bool isLookingUp = false;

    public bool isVisEx { get; set; }

    public bool CanRenderDetails;

    public bool notloaded { get; set; } = true;

    /// <summary>
    /// Only the first render does work here. The awaited delay means the form replaces the skeleton
    /// no sooner than about 1.5 seconds after the component first appears. Later renders skip this
    /// block entirely.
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

            // loadActionList only calls StateHasChanged, so this produces an extra render before
            // the delay.
            await loadActionList();

            await Task.Delay(1500);


            // BuildDialogContent reads this flag. The StateHasChanged that follows is needed,
            // because nothing else would re-render once the delay ends.
            notloaded = false;

            StateHasChanged();
        }
    }

    public async void setFocused(bool args)
    {
    }

    /// <summary>
    /// Wired to RenameFieldGen's updatedField. The host always receives true, whatever value
    /// arrives here.
    /// </summary>
    public async void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);

    }

    /// <summary>
    /// The dictionary is spread onto the fieldset. Without the EditCustomers permission it carries
    /// disabled=true, and a disabled fieldset disables every form control inside it, the Save
    /// button included. With the permission the dictionary stays empty and no attribute is written.
    /// </summary>
    Dictionary<string, object> DisableFormFunction()
    {
        var attributes = new Dictionary<string, object>();
        if (permMethods.Permission.EditCustomers == false)
        {
            attributes.Add("disabled", true);
        }

        return attributes;
    }

    async void OnChangeHandler(ChangeArgs<bool> arg)
    {


        this.StateHasChanged();
    }

    private string textVal { get; set; }

    /// <summary>
    /// Passed to each NumericFieldInt as blurredPassMS. On blur it marks the named PageData
    /// property as changed, so validators re-check that field, then raises the validation-state
    /// event so messages re-render. The null guard matters because FieldIdentifier rejects a null
    /// field name.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var field3 = new FieldIdentifier(PageData, fieldN);
            if (field3.FieldName != null && field3.Model != null)
            {
                args.NotifyFieldChanged(field3);
                args.NotifyValidationStateChanged();
            }
        }
    }

    /// <summary>
    /// Raised by the dialog's Closed event. The host must supply dialogClosed, because it is
    /// invoked directly.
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

    //Alert

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    //Open Customer Dialog
    public async void openDialog(mibetix.shared.ModelsCore.Customers ro)
    {
        await setDataForPage(ro);

        await DialogObj.ShowAsync();
    }

    private async void HandleValidSubmit()
    {

        await httpService.setToken();
        CancellationToken ttt = new CancellationToken();

        // Preserve writes $id and $ref metadata, so reference cycles in the customer graph
        // serialize instead of throwing. The same options are used below to read the reply.
        var optionsy = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var result = await _httpClient.PutAsJsonAsync<mibetix.shared.ModelsCore.Customers>($"/UpdateCustomer", PageData, optionsy, ttt);
        // The server answers with a bare bool. An error status or an explicit false shows the error toast.
        if (!result.IsSuccessStatusCode || await result.Content.ReadFromJsonAsync<bool>(optionsy) == false)
        {
            await this.ToastObjE.ShowAsync();
        }

        // This runs after both outcomes, so the host is notified and the dialog closes even when
        // the error toast was shown.
        additionalDetailsCreated.Invoke(true);
        await DialogObj.HideAsync();


        Console.WriteLine("OnValidSubmit");
    }

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    /// <summary>
    /// Attached to the form's onkeypress. Only the Enter key sets the flag; no other key changes
    /// it.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    public async void setFocusedSaveInv(bool args)
    {
    }

    /// <summary>
    /// Shows the spinner and waits two seconds, then replaces HierarchyCompanyLookup with a new
    /// empty collection, whether args is null or not. Each id in args is then fetched in turn and
    /// added at most once. For example, args {3, 3, 5} makes three GET requests and leaves two
    /// lookups, for definitions 3 and 5. Every element must be non-null, because the cast to int
    /// throws on null.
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
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            foreach (int? i in args)
            {
                int HCLID = (int)i;

                await httpService.setToken();
                CancellationToken ttt = new CancellationToken();

                var optionsy = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                mibetix.shared.ModelsCore.HierarchyDefinitions HCLD =
                    await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.HierarchyDefinitions>(
                        "/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID), optionsy, ttt);

                HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

                // Ids are copied only when PageData's runtime type is exactly Customers; a derived
                // type leaves the lookup at its default values.
                if (PageData.GetType() == typeof(mibetix.shared.ModelsCore.Customers))
                {
                    HCL.StockID = PageData.CustomerID;
                    HCL.CompanyHierarchyDefinitionsID = HCLD.HierarchyDefinitionID;
                }

                // The duplicate check compares definition ids, so repeated ids in args do not
                // produce repeated lookups.
                if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                {
                    PageData.HierarchyCompanyLookup.Add(HCL);
                }


            }
        }


        await this.SpinnerObj.HideAsync();
    }


    /// <summary>
    /// Releases the reference the same way the disposal methods do, but does not clear the lists.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Renders the error toast, the alert dialog, an empty container div, the spinner, the wrapped
    /// SfDialog and finally the style block. Sequence numbers are fixed literals so the diff can
    /// match frames across renders, and each nested RenderFragment starts its own numbering at 0.
    /// The reference captures fill the component fields after rendering.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfToast>(0);
        builder.AddAttribute(1, "Title", "Info");
        builder.AddAttribute(2, "CssClass", "ToastTopE");
        // The toast closes itself after 1500 ms.
        builder.AddAttribute(3, "Timeout", 1500);
        builder.AddAttribute(4, "ShowCloseButton", true);
        builder.AddAttribute(5, "ShowProgressBar", true);
        builder.AddAttribute(6, "Icon", "e-meeting");
        // The content is always the error text, so this toast serves only the failed-save path.
        builder.AddAttribute(7, "Content", ToastContentE);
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
        builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        builder.OpenComponent<AlertDialog>(10);
        builder.AddAttribute(11, "dialogClosed", diagClosedAlert);
        builder.AddComponentReferenceCapture(12, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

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
        builder.AddAttribute(19, "id", "targetCustomersAlertsDetailsPage");
        builder.OpenComponent<SfDialog>(20);
        builder.AddAttribute(21, "ZIndex", 999d);
        builder.AddAttribute(22, "Width", "800px");
        builder.AddAttribute(23, "Height", "100%");
        // The dialog starts hidden and is opened only through ShowAsync in openDialog.
        builder.AddAttribute(24, "Visible", false);
        builder.AddAttribute(25, "IsModal", true);
        builder.AddAttribute(26, "AllowDragging", false);
        builder.AddAttribute(27, "ShowCloseIcon", true);
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogEvents>(0);
            dialogBuilder.AddAttribute(1, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogTemplates>(2);
            dialogBuilder.AddAttribute(3, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Alerts</div>");
            }));
            // The method group is turned into a RenderFragment, so every dialog render calls
            // BuildDialogContent again and picks up the current notloaded and PageData.
            dialogBuilder.AddAttribute(4, "Content", (RenderFragment)BuildDialogContent);
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogPositionData>(5);
            dialogBuilder.AddAttribute(6, "X", "center");
            dialogBuilder.AddAttribute(7, "Y", "center");
            dialogBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(29, value => DialogObj = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();

        // A plain style element applies to the whole document. Its rules, such as hiding overflow
        // on html and body, affect more than this dialog.
        builder.AddMarkupContent(30, PageStyles);
    }

    /// <summary>
    /// Shows a Skeleton until the first-render delay clears notloaded. After that it builds an
    /// EditForm over PageData. When setDataSources swaps in a new model, EditForm creates a fresh
    /// EditContext, so earlier validation state is dropped.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder builder)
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
        builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenElement(0, "fieldset");
            formBuilder.AddMultipleAttributes(1, DisableFormFunction());
            // FluentValidator sits inside the form, so it receives the EditContext that EditForm
            // cascades.
            formBuilder.OpenComponent<FluentValidator>(2);
            formBuilder.CloseComponent();

            formBuilder.OpenElement(3, "div");
            formBuilder.AddAttribute(4, "class", "container-fluid");

            formBuilder.OpenElement(5, "div");
            formBuilder.AddAttribute(6, "class", "row mt-3");
            // Each BuildAlertField call takes one sequence number in this builder. The region it
            // opens lets all four calls reuse the same inner numbers.
            BuildAlertField(formBuilder, 7, "BeforeDueMinsAlert", "Alert Before Job Due (mins)",
                "Alert this number of minutes before a job is due. To configure who receives this alert to please configure using admin - alerts.",
                PageData.BeforeDueMinsAlert, value => PageData.BeforeDueMinsAlert = value);
            BuildAlertField(formBuilder, 8, "BeforeServiceDateExpireDaysAlert", "Alert Before Contract Expires (mins)",
                "Alert this number of minutes before a customers contract expires. To configure who receives this alert to please configure using admin - alerts.",
                PageData.BeforeServiceDateExpireDaysAlert, value => PageData.BeforeServiceDateExpireDaysAlert = value);
            formBuilder.CloseElement();

            formBuilder.OpenElement(9, "div");
            formBuilder.AddAttribute(10, "class", "row mt-3");
            BuildAlertField(formBuilder, 11, "BeforeAssetExpireWarrentlyEndDaysAlert", "Alert Before Asset Main Warranty Expires (mins)",
                "Alert this number of minutes before a customers asset main warranty expires. Any assets associated with this customer will trigger a warranty alert. To configure who receives this alert to please configure using admin - alerts.",
                PageData.BeforeAssetExpireWarrentlyEndDaysAlert, value => PageData.BeforeAssetExpireWarrentlyEndDaysAlert = value);
            BuildAlertField(formBuilder, 12, "BeforeAssetExpireOtherWarrentlyEndDaysAlert", "Alert Before Asset Other Warranty Expires (mins)",
                "Alert this number of minutes before a customers asset other warranty expires. Any assets associated with this customer will trigger a warranty alert. To configure who receives this alert to please configure using admin - alerts.",
                PageData.BeforeAssetExpireOtherWarrentlyEndDaysAlert, value => PageData.BeforeAssetExpireOtherWarrentlyEndDaysAlert = value);
            formBuilder.CloseElement();

            formBuilder.CloseElement();

            // In editing mode there is no submit button or summary, so the form cannot be saved
            // from the dialog.
            if (!_isEditing)
            {
                formBuilder.OpenComponent<ValidationSummary>(13);
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(14, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }

            formBuilder.CloseElement();
        }));
        // Captured for later use; the field is null until the form has rendered.
        builder.AddComponentReferenceCapture(7, value => mainForm = (EditForm)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Outside editing mode it renders a NumericFieldInt. The control's change callback runs
    /// valueChanged, which writes into the matching PageData property, and the EventCallback then
    /// re-renders this component. In editing mode only admins get a RenameFieldGen for the field,
    /// and other users get nothing inside the region. The two branches use separate sequence
    /// ranges, 0 to 11 and 12 to 20, so the diff never mistakes one for the other.
    /// </summary>
    private void BuildAlertField(RenderTreeBuilder builder, int sequence, string fieldName, string label, string tooltip, int? value, Action<int?> valueChanged)
    {
        builder.OpenRegion(sequence);
        if (!_isEditing)
        {
            builder.OpenComponent<NumericFieldInt>(0);
            builder.AddAttribute(1, "Disabled", permMethods.Permission.EditCustomers);
            builder.AddAttribute(2, "TTContent", tooltip);
            builder.AddAttribute(3, "entityType", PageData.GetType());
            builder.AddAttribute(4, "isReadOnly", false);
            builder.AddAttribute(5, "regionalVocab", regionalVocab);
            builder.AddAttribute(6, "renameFields", renameFields);
            builder.AddAttribute(7, "nameOfString", fieldName);
            builder.AddAttribute(8, "defaultNameOfString", label);
            builder.AddAttribute(9, "blurredPassMS", setMessageStore);
            builder.AddAttribute(10, "CustomNumericValue", value);
            builder.AddAttribute(11, "CustomNumericValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(14);
            builder.AddAttribute(15, "updatedField", fieldUpdated);
            builder.AddAttribute(16, "entityType", PageData.GetType());
            builder.AddAttribute(17, "regionalVocab", regionalVocab);
            builder.AddAttribute(18, "renameFields", renameFields);
            builder.AddAttribute(19, "defaultValue", label);
            builder.AddAttribute(20, "nameOfString", fieldName);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// ToastTopE gives the error toast its orangered background, matching the CssClass set on the
    /// toast in BuildRenderTree.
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

    .DialogClassCustalert {
        max-width: 800px;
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

    /// <summary>
    /// Clears both lists and releases the interop reference; Dispose does the same work
    /// synchronously.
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
    /// Invoked directly by exvisCheckChanged and fieldUpdated, so the host must set it before
    /// either can run.
    /// </summary>
    [Parameter] public Action<bool>? fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Pairs a nullable hierarchy definition id with a display name.
    /// </summary>
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }
}
