/*
 * A Blazor component that shows a modal dialog for adding or editing one alternate-supplier row
 * (Stock_Supplier) of a stock item. A parent calls openDialog with the stock and either an
 * existing row or null. That sets isNew, loads PageData and shows the SfDialog, whose EditForm
 * binds to PageData. On valid submit, HandleValidSubmit checks supplier uniqueness against the
 * stock's existing rows and sends the row and then the stock to the server. It then reports
 * success through additionalDetailsCreated and hides the dialog. The first render fetches profile
 * data and clears notloaded, which replaces the skeleton with the supplier dropdown; a nested
 * customer-create dialog can also supply a new supplier through custCreated.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop.Infrastructure;
using System.Net.WebSockets;
using System.Security.Claims;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Notifications;
using ModelsCore = mibetix.shared.ModelsCore;
using ModelsEx = mibetix.shared.ModelsEx;
using ModelsAuthCore = mibetix.shared.ModelsAuthCore;
namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    /// <summary>
    /// Routable page path, though the component is also driven as a dialog through openDialog by
    /// whoever holds a reference to it.
    /// </summary>
    [Route("/Objects/InventoryPages/InventoryAlternateSuppliersDetailsPage")]
    public class InventoryAlternateSuppliersDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The model bound to the EditForm. openDialog replaces it on every open. In edit mode it
        /// is the same object the caller passed in, not a copy, so form edits change that object
        /// directly.
        /// </summary>
        public ModelsCore.Stock_Supplier PageData { get; set; } = new();

        public ModelsCore.Stock_Supplier pageDataEntity;
        public ValidationMessage<ModelsCore.Stock_Supplier> valMessage;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;

        private DotNetObjectReference<InventoryAlternateSuppliersDetailsPage> ObjectReference;
        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// These two cascaded lists are handed to the supplier dropdown and re-cascaded under the
        /// same names to the nested CustomersCreate component.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] List<ModelsCore.RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] List<ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Null until the first render's /getProfileData request completes; passed on to
        /// CustomersCreate.
        /// </summary>
        public ModelsAuthCore.ProfileData profileData { get; set; }


        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }

        /// <summary>
        /// The cascaded editing flag is copied into _isEditing in OnParametersSetAsync. When true,
        /// the supplier dropdown, validation summary and Save button are not rendered.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        private bool _isEditing { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }

        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }


        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Builds the attribute set spread onto the form's fieldset. Without EditStock permission
        /// it holds disabled=true, which makes the browser disable every control inside the
        /// fieldset. With the permission it stays empty, so no attribute is added.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> disable = new();
            if (permMethods.Permission.EditStock == false)
            {
                disable.Add("disabled", true);
            }
            return disable;
        }
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        StockDropDownListField stocksDropDownListField { get; set; }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        [Inject] public IJSRuntime JsRuntime { get; set; }
        public bool firstNameField { get; set; }

        private string textVal { get; set; }

        public bool isVisEx { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Passed to the supplier dropdown as blurredPassMS. It marks the named PageData field as
        /// changed so the EditContext re-runs field validation, then raises a validation-state
        /// change so messages re-render. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string? fieldN)
        {
            if (fieldN is not null)
            {
                var fi = new FieldIdentifier(PageData, fieldN);
                if (fi.FieldName != null && fi.Model != null)
                {
                    args.NotifyFieldChanged(fi);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        bool avoidSaveOnEnter;
        public bool isLookingUp;
        /// <summary>
        /// Wired to the dialog's Closed event, so any close, including the close icon and the hide
        /// after a save, reports back through dialogClosed. The parent must supply that delegate,
        /// because it is invoked without a null check.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }
        /// <summary>
        /// Receives the dropdown's CValueChanged value and stores it as the selected supplier; the
        /// two-way CustomCustDropValueChanged binding also writes the same field.
        /// </summary>
        private async void onRowUsersChange(int args)
        {
            PageData.SupplierID = args;
        }

        /// <summary>
        /// Set to true on first render.
        /// </summary>
        public bool CanRenderDetails = false;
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
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }




        private AlertDialog AlertDialogs;


        private SfDialog DialogObjP;
        /// <summary>
        /// The stock whose alternate suppliers are being edited. HandleValidSubmit reads its
        /// Stock_Supplier list for the uniqueness checks.
        /// </summary>
        ModelsCore.Stock curS;

        bool isNew;

        /// <summary>
        /// Supplier id the edited row had when the dialog opened. HandleValidSubmit compares
        /// against it so an unchanged supplier skips the duplicate check. It is cleared after a
        /// successful save.
        /// </summary>
        long? roT;

        bool? isDE;
        /// <summary>
        /// Chooses the dialog header text only; whether the row is created or updated is decided by
        /// isNew.
        /// </summary>
        bool isAd = false;
        /// <summary>
        /// Entry point used by the parent: a non-null row means edit, null means add. The model is
        /// prepared before ShowAsync so the form first renders with the right data.
        /// </summary>
        public async void openDialog(ModelsCore.Stock s, ModelsCore.Stock_Supplier ro, bool _isAd)
        {
            isAd = _isAd;
            curS = s;

            // roT is only set for an existing row. A new row leaves it untouched, which is
            // harmless because only the edit path reads it.
            if (ro != null)
            {
                roT = ro.SupplierID;
            }
            if (ro is not null)
            {
                isNew = false;
                await setDataForPage(ro);
            }
            else
            {
                isNew = true;
                await setDropdownSources();
                // A new row gets both StockID and the Stock reference. The Stock reference is
                // needed because the save later sends PageData.Stock to /UpdateStockAlts.
                PageData = new ModelsCore.Stock_Supplier { StockID = s.StockID, Stock = s };
            }
            await DialogObjP.ShowAsync();


        }

        bool selDD = false;

        private async void onRowFilterInvChange(long? args)
        {
        }
        /// <summary>
        /// Handles keypress on the form element and records an Enter press in avoidSaveOnEnter.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }

        }

        int?[] selectVals;

        /// <summary>
        /// Runs only after EditForm validation passes. The order is: uniqueness check,
        /// required-supplier check, then the server calls. Each failure returns early with the
        /// dialog still open and PageData unchanged.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (isNew)
            {
                if (PageData != null)
                {
                    // A new row may not reuse any supplier already on the stock. For example, with
                    // existing rows for suppliers 5 and 8, choosing 5 shows the alert. A null
                    // SupplierID usually passes here and is caught by the null check below.
                    if (curS.Stock_Supplier.Any(sp => sp.SupplierID == PageData.SupplierID))
                    {
                        AlertDialogs.openDialog("Alert", "Suppliers must be unique.");
                        return;
                    }
                }
            }
            else
            {

                // An edited row is only checked when its supplier changed since opening. The row
                // itself is excluded by reference so it never counts as its own duplicate. For
                // example, a row opened with 5 and changed to 8 is rejected if another row has 8;
                // left at 5, the check is skipped.
                if ((PageData.SupplierID != roT) && (PageData != null))
                {
                    if (curS.Stock_Supplier.Any(sp => sp != PageData && sp.SupplierID == PageData.SupplierID))
                    {
                        AlertDialogs.openDialog("Alert", "Suppliers must be unique.");
                        return;
                    }

                }
            }
            if (PageData.SupplierID == null)
            {
                AlertDialogs.openDialog("Alert", "Supplier must be selected.");
                return;
            }
            if (isNew)
            {
                // The create request carries both the new row and its parent stock in one body.
                ModelsCore.addAltSupData altd = new ModelsCore.addAltSupData { stksup = PageData, stk = curS };
                // The token is refreshed before each request, so every call below is preceded by
                // setToken.
                await httpService.setToken();

                // ReferenceHandler.Preserve writes $id/$ref metadata. Objects reachable more than
                // once, such as the stock referenced both by the row and as stk, are then emitted
                // once and referenced afterwards. MaxDepth raises the nesting limit above the
                // default of 64. The response is read with the same options.
                var jsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var newPageAltS = await _httpClient.PostAsJsonAsync<ModelsCore.addAltSupData>("/CreateAlternateSupplier", altd, jsonOptions);
                // The server answers with a number. -1 signals failure and shows the error toast;
                // any other value is treated as success.
                long test = await newPageAltS.Content.ReadFromJsonAsync<long>(jsonOptions);
                if (test == -1)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }

                await httpService.setToken();
                // After the row is created, the stock reached through PageData.Stock is sent so
                // its alternate-supplier data is updated as well. A false reply stops before the
                // success path.
                var putUStock = await _httpClient.PutAsJsonAsync<ModelsCore.Stock>("/UpdateStockAlts", PageData.Stock, jsonOptions);

                if (await putUStock.Content.ReadFromJsonAsync<bool>(jsonOptions) == false)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }

            }
            else
            {
                // The edit path updates the row itself first. Only if the server returns true does
                // it go on to update the stock.
                await httpService.setToken();
                var jsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var newPageContact = await _httpClient.PutAsJsonAsync<ModelsCore.Stock_Supplier>("/UpdateAlternateSupplier", PageData, jsonOptions);
                if (await newPageContact.Content.ReadFromJsonAsync<bool>(jsonOptions) == false)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }

                await httpService.setToken();
                var putUStock = await _httpClient.PutAsJsonAsync<ModelsCore.Stock>("/UpdateStockAlts", PageData.Stock, jsonOptions);

                if (await putUStock.Content.ReadFromJsonAsync<bool>(jsonOptions) == false)
                {
                    await ToastObjE.ShowAsync();
                    return;
                }
            }
            // Success path: notify the parent so it can refresh, clear roT for the next open, then
            // close the dialog. The parent must supply additionalDetailsCreated, because it is
            // invoked without a null check.
            additionalDetailsCreated(true);
            roT = null;
            await DialogObjP.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }
        /// <summary>
        /// Invalid submits only log. The EditForm's ValidationSummary and field messages show the
        /// errors.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public long selContact { get; set; }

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
        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {
        }
        /// <summary>
        /// Edit-mode loader used by openDialog; it always reports true once setDataSources
        /// finishes.
        /// </summary>
        public async Task<bool> setDataForPage(ModelsCore.Stock_Supplier selectedInventory)
        {
            await setDataSources(selectedInventory);
            return true;
        }
        /// <summary>
        /// Copies the cascaded editing flag on every parameter update so rendering follows the
        /// latest value.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Static, so one list is shared by every instance of this component. Disposing any
        /// instance clears it for all of them.
        /// </summary>
        static List<ModelsEx.MiniCustomer> _suppliers = new List<ModelsEx.MiniCustomer>();

        /// <summary>
        /// Dropdown createPressed callback: value 0 opens the customer-create dialog, and other
        /// values are ignored.
        /// </summary>
        private async void createCalled(int args)
        {
            if (args == 0)
            {
                openCreateCust();
            }
        }
        CustomersCreate custCreateDialog { get; set; }
        public bool canshowcreate;
        /// <summary>
        /// First sets canshowcreate and re-renders so BuildRenderTree emits CustomersCreate and
        /// captures custCreateDialog. The one-second wait gives that render time to finish; before
        /// it, custCreateDialog is still null and openDialog would fail.
        /// </summary>
        public async void openCreateCust()
        {
            canshowcreate = true;
            await InvokeAsync(StateHasChanged);

            await Task.Delay(1000);
            custCreateDialog.openDialog();
            StateHasChanged();
        }
        /// <summary>
        /// Callback from CustomersCreate. Setting both the id and the Supplier object makes the
        /// dropdown's BrowseDescription show the new customer's name. A null customer only
        /// re-renders.
        /// </summary>
        public async void custCreated(bool refresh, ModelsCore.Customers? customer)
        {
            if (customer is not null)
            {
                PageData.SupplierID = customer.CustomerID;
                PageData.Supplier = customer;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Value 0 opens the inventory-create dialog; the name argument is not used.
        /// </summary>
        private async void createCalledMan(int args, string name)
        {
            if (args == 0)
            {
                openCreateStockMan();
            }
        }
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        public void openCreateStockMan()
        {

            invCreateDialog.openDialog(null, true);

            StateHasChanged();
        }
        /// <summary>
        /// Loads the edit row by reference after the dropdown sources, then re-renders so the form
        /// shows it.
        /// </summary>
        public async Task<bool> setDataSources(ModelsCore.Stock_Supplier selectedContacts)
        {

            await setDropdownSources();
            PageData = selectedContacts;

            StateHasChanged();
            return true;
        }

        public bool Checked { get; set; } = true;

        public async Task<bool> setDropdownSources()
        {



            return true;
        }

        string target { get; set; } = "#containerSpin";
        /// <summary>
        /// isVisEx is toggled on every change, whatever the checkbox value. The parent is told the
        /// new checked state with this panel's PanelGUID only when the value is not null
        /// (indeterminate).
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {

            isVisEx = !isVisEx;
            if (args.Checked is not null)
            {
                expanderChanged(args.Checked.Value, PanelGUID);

            }
            StateHasChanged();
        }
        SfSpinner SpinnerObj;

        public async void stockCreated(bool refresh, ModelsCore.Stock stock)
        {

        }
        InventoryCreate? invCreateDialog;
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Runs once on first render. It creates the JS interop reference, copies isVisExp, and
        /// fetches profile data. After a fixed 1.5-second delay it clears notloaded so the form
        /// replaces its skeleton. If the profile request fails, GetFromJsonAsync throws and
        /// notloaded stays true.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create<InventoryAlternateSuppliersDetailsPage>(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                // Resets the expander-changed parameter locally. A later parameter update from the
                // parent can set it again.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }
                await httpService.setToken();
                var jsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", jsonOptions);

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
        /// Releases the interop reference if one was created on first render.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Captured on render and used by HandleValidSubmit for every server-side failure.
        /// </summary>
        SfToast ToastObjE;

        /// <summary>
        /// Render order: error toast, the optional customer-create dialog wrapped in cascading
        /// values, the alert dialog, the spinner target and spinner, then the dialog holding the
        /// form, and finally a style block. The fixed sequence numbers let the renderer diff each
        /// region across renders.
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
            // The toast always shows ToastContentE, the error text, with the orange-red ToastTopE
            // style defined below.
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddComponentParameter(10, "ChildContent", (RenderFragment)(animationBuilder =>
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
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The customer-create dialog only exists once openCreateCust has set canshowcreate, so
            // custCreateDialog stays null until then.
            if (canshowcreate)
            {
                builder.OpenComponent<CascadingValue<List<ModelsCore.RenameField>>>(18);
                builder.AddComponentParameter(19, "Value", renameFields);
                builder.AddComponentParameter(20, "Name", "renameFields");
                builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(renameBuilder =>
                {
                    renameBuilder.OpenComponent<CascadingValue<List<ModelsAuthCore.RegionalVocab>>>(22);
                    renameBuilder.AddComponentParameter(23, "Value", regionalVocab);
                    renameBuilder.AddComponentParameter(24, "Name", "regionalVocab");
                    renameBuilder.AddComponentParameter(25, "ChildContent", (RenderFragment)(vocabBuilder =>
                    {
                        vocabBuilder.OpenComponent<CustomersCreate>(26);
                        vocabBuilder.AddComponentParameter(27, "profileData", profileData);
                        vocabBuilder.AddComponentParameter(28, "contactCreated", new Action<bool, ModelsCore.Customers>(custCreated));
                        vocabBuilder.AddComponentReferenceCapture(29, value => custCreateDialog = (CustomersCreate)value);
                        vocabBuilder.CloseComponent();
                    }));
                    renameBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(30);
            builder.AddComponentParameter(31, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(32, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // This element's id matches the default value of the target property.
            builder.AddMarkupContent(33, "<div id=\"containerSpin\"></div>\n");

            builder.OpenComponent<SfSpinner>(34);
            builder.AddComponentParameter(35, "Size", "80");
            builder.AddComponentParameter(36, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(37);
                spinnerBuilder.AddComponentParameter(38, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(39);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(40, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "id", "targetInventoryAlternatesDetailsPage");
            builder.OpenComponent<SfDialog>(43);
            builder.AddComponentParameter(44, "ZIndex", 999d);
            builder.AddComponentParameter(45, "Width", "600px");
            builder.AddComponentParameter(46, "Height", "100%");
            // Starts hidden. It becomes visible only through ShowAsync in openDialog and is hidden
            // again by HideAsync after a successful save.
            builder.AddComponentParameter(47, "Visible", false);
            builder.AddComponentParameter(48, "IsModal", true);
            builder.AddComponentParameter(49, "ShowCloseIcon", true);
            builder.AddComponentParameter(50, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(51);
                dialogBuilder.AddComponentParameter(52, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(53);
                dialogBuilder.AddComponentParameter(54, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(55, "div");
                    headerBuilder.AddAttribute(56, "style", "text-align: left;font-weight:350;");
                    // The header follows isAd as passed to openDialog.
                    headerBuilder.AddContent(57, isAd ? "Add Alternate Supplier" : "Edit Alternate Supplier");
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddComponentParameter(58, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<EditForm>(59);
                    // Because openDialog replaces PageData, the EditForm gets a new model object
                    // on each open and builds a fresh EditContext for it.
                    contentBuilder.AddComponentParameter(60, "Model", PageData);
                    contentBuilder.AddComponentParameter(61, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                    contentBuilder.AddComponentParameter(62, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                    // EditForm does not declare onkeypress, so it lands in its captured extra
                    // attributes and is applied to the form element, routing key presses to
                    // keypressH.
                    contentBuilder.AddComponentParameter(63, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                    contentBuilder.AddComponentParameter(64, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        formBuilder.OpenElement(65, "fieldset");
                        // Spreading the permission dictionary here disables the whole form, Save
                        // button included, for users without EditStock.
                        formBuilder.AddMultipleAttributes(66, DisableFormFunction());
                        formBuilder.OpenComponent<FluentValidator>(67);
                        formBuilder.CloseComponent();
                        // The skeleton shows until the first-render loading finishes.
                        if (notloaded)
                        {
                            formBuilder.OpenComponent<Skeleton>(68);
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            formBuilder.OpenElement(69, "div");
                            formBuilder.AddAttribute(70, "class", "container-fluid");
                            formBuilder.OpenElement(71, "div");
                            formBuilder.AddAttribute(72, "class", "row mt-3");
                            if (!_isEditing)
                            {
                                formBuilder.OpenComponent<CustSupDropDownListField>(73);
                                // The dropdown's description text is the current supplier's name,
                                // or empty when no Supplier object is attached.
                                formBuilder.AddComponentParameter(74, "BrowseDescription", PageData.Supplier != null ? PageData.Supplier.CustomerName : "");
                                formBuilder.AddComponentParameter(75, "jobType", 0);
                                formBuilder.AddComponentParameter(76, "createPressed", new Action<int>(createCalled));
                                formBuilder.AddComponentParameter(77, "Disabled", permMethods.Permission.EditStock);
                                formBuilder.AddComponentParameter(78, "canCreate", permMethods.GetSupplierNewP());
                                formBuilder.AddComponentParameter(79, "searchT", (mibetix.shared.ModelsEx.MiniEntities.searchType?)mibetix.shared.ModelsEx.MiniEntities.searchType.Supplier);
                                formBuilder.AddComponentParameter(80, "entityType", PageData.GetType());
                                formBuilder.AddComponentParameter(81, "regionalVocab", regionalVocab);
                                formBuilder.AddComponentParameter(82, "CValueChanged", new Action<int>(onRowUsersChange));
                                formBuilder.AddComponentParameter(83, "renameFields", renameFields);
                                formBuilder.AddComponentParameter(84, "nameOfString", "DefaultSupplierID");
                                formBuilder.AddComponentParameter(85, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                                formBuilder.AddComponentParameter(86, "defaultNameOfString", "Supplier");
                                formBuilder.AddComponentParameter(87, "pageData", PageData);
                                formBuilder.AddComponentParameter(88, "CustomCustDropValue", PageData.SupplierID);
                                // Two-way binding for the supplier id: the dropdown receives the
                                // current SupplierID and writes changes straight back into
                                // PageData.
                                formBuilder.AddComponentParameter(89, "CustomCustDropValueChanged", EventCallback.Factory.Create<int?>(this, value =>
                                {
                                    PageData.SupplierID = value;
                                }));
                                formBuilder.CloseComponent();
                            }
                            formBuilder.CloseElement();
                            formBuilder.CloseElement();
                        }
                        // Hidden in editing mode. The Save button is a submit button, so clicking
                        // it runs EditForm validation and then HandleValidSubmit or
                        // HandleInValidSubmit.
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<ValidationSummary>(90);
                            formBuilder.CloseComponent();
                            formBuilder.AddMarkupContent(91, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                        }
                        formBuilder.CloseElement();
                    }));
                    contentBuilder.AddComponentReferenceCapture(92, value => mainForm = (EditForm)value);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(93);
                dialogBuilder.AddComponentParameter(94, "X", "center");
                dialogBuilder.AddComponentParameter(95, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // openDialog and HandleValidSubmit use this captured reference to show and hide the
            // dialog, so neither works before the first render.
            builder.AddComponentReferenceCapture(96, value => DialogObjP = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Unscoped style block: its rules apply to the whole page, including the ToastTopE
            // colour used by the error toast.
            builder.AddMarkupContent(97, @"<style>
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

    DialogClassALSTP {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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
</style>");
        }

        /// <summary>
        /// Clears the instance's menu items and the shared static supplier list, then releases the
        /// interop reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _suppliers.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Performs the same cleanup as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            ActionItems.Clear();
            _suppliers.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Starts true so the form shows a skeleton until OnAfterRenderAsync finishes its
        /// first-render loading.
        /// </summary>
        public bool notloaded { get; set; } = true;
    }
}
