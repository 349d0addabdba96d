/*
 * Shows a customer's other addresses ("properties") in a checkbox grid. Through a child edit
 * dialog the user can create, edit or delete them. When the server's asset flag is set, it also
 * lists the assets found at the checked addresses. A parent calls setDataForPage with a customer
 * ID; that ID is kept in selCustomer and passed to setDataSources, which loads the address list
 * and the full customer record. The first OnAfterRenderAsync pass loads layouts, the asset flag
 * and the action menu before the grid is allowed to render. Later reloads after saves or deletes
 * reuse the stored selCustomer.
 */
using System.Runtime.CompilerServices;
using Blazored.LocalStorage;
using FluentValidation;
using FluentValidation.Results;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http.Json;
using System.Security.Cryptography;
using Syncfusion.Blazor;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;

/// <summary>
/// Reachable by this route but mostly driven by parent callbacks and cascaded values.
/// BuildRenderTree writes the markup by hand with fixed sequence numbers, so new frames need their
/// own unique numbers placed in order.
/// </summary>
[Route("/CRM/CustomerPages/CustomersPropertiesDetailsPage")]
public class CustomersPropertiesDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// setToken is awaited before each authenticated request that this class sends through
    /// _httpClient, and GetRenamedField calls setTokenNA before its label request.
    /// </summary>
    [Inject] HttpService httpService { get; set; }

    /// <summary>
    /// Created on the first render. DisposeOld, Dispose and DisposeAsync each check it for null, so
    /// disposing before the first render does nothing here.
    /// </summary>
    DotNetObjectReference<CustomersPropertiesDetailsPage> ObjectReference;

    /// <summary>
    /// Starts as an empty Customers so bindings have an object before any load. setDataSources
    /// replaces it with the record from /GetAllCustomerData, and hierarchySet and the edit dialog
    /// work on whichever instance is current at that moment.
    /// </summary>
    public Customers PageData { get; set; } = new Customers();
    [Inject] HttpClient _httpClient { get; set; }

    /// <summary>
    /// Filled by loadActionList on the first render. MoreClick compares the chosen item's Text with
    /// a literal string, so renaming an item needs the same change there.
    /// </summary>
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    private SfAccordion assetslinkedExpander;

    /// <summary>
    /// Static, so every instance of this component in the process shares one list, and
    /// loadJobTypeList appends to it without clearing it first.
    /// </summary>
    private static List<JobTypeL> _acttypes = new List<JobTypeL>();
    public class JobTypeL
    {
        public long? ID { get; set; }
        public string? Text { get; set; }
    }
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }
    public bool Checked { get; set; } = true;
    /// <summary>
    /// Captured only on renders where CanRender is true and GridData is non-null. MoreClick and
    /// SearchAssets read its checked rows, so they depend on the grid having rendered at least
    /// once.
    /// </summary>
    SfGrid<Customers_Addresses> custpropDataGrid;
    /// <summary>
    /// Captured only when the accordion content renders the asset grid. EditAssetClicked shows and
    /// hides its spinner, and the asset column headers read its DataSource to work out the item
    /// type for GetRenamedField.
    /// </summary>
    SfGrid<Assets> assetsDataGrid;
    [Inject] public PermissionsMethodsClient permMethods { get; set; }

    /// <summary>
    /// Cascaded from an ancestor. It is passed on unchanged, under the same name, to the edit page
    /// and to each GetRenamedField call.
    /// </summary>
    [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; } 

    /// <summary>
    /// Captured from the AlertDialog that renders on every pass. EditAssetClicked uses it for the
    /// no-permission message and the retry message.
    /// </summary>
    AlertDialog AlertDialogs;
    [Inject] public NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// Exists only after canrenderprop has made BuildRenderTree include the edit page.
    /// CreateFixedPrice and editProperty set that flag and queue a render before they call
    /// openDialog on this reference.
    /// </summary>
    CustomersPropertiesDetailsEditPage CustomersPropertiesDetailsEditPageDialog { get; set; }

    /// <summary>
    /// Like renameFields, this is cascaded in, passed on to the edit page under the same name, and
    /// used as part of the GetRenamedField cache key.
    /// </summary>
    [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; } 

    /// <summary>
    /// Replaced as a whole by SearchAssets and bound as the asset grid's DataSource.
    /// </summary>
    public ObservableCollection<Assets> AssetGridData { get; set; }

    SfToast ToastObjE;

    private string ToastContent { get; set; } = "Succesfully Saved";

    /// <summary>
    /// Bound as the Content of the toast rendered first in BuildRenderTree; its ToastTopE class is
    /// styled orange-red in the style block at the end of the markup.
    /// </summary>
    string ToastContentE { get; set; } = "You cannot have more than one fixed price with the same job type, please change this item.";

    /// <summary>
    /// Gates the address grid. It becomes true only at the end of the first OnAfterRenderAsync,
    /// after the layout and asset-status requests have returned.
    /// </summary>
    public bool CanRender { get; set; } = false;

    /// <summary>
    /// Matches the id of the containerSpin div that BuildRenderTree writes just before the page
    /// spinner.
    /// </summary>
    private string target { get; set; } = "#containerSpin";

    SfDialog DialogObj;  

    [Inject] public IJSRuntime JsRuntime { get; set; }

    [Parameter] public System.Action<bool> contactCreated { get; set; }

    [Inject] public ILocalStorageService localStorage { get; set; }

    [Parameter]
    public bool isVisExp { get; set; }
    [Parameter]
    public System.Action<bool> additionalDetailsCreated { get; set; }

    /// <summary>
    /// exvisCheckChanged invokes this with the checkbox value and PanelGUID, so the parent can tell
    /// which panel changed.
    /// </summary>
    [Parameter]
    public System.Action<bool, string> expanderChanged { get; set; }

    [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }

    /// <summary>
    /// Null until setDataSources first finishes. While it is null, BuildRenderTree draws a
    /// CubeLoader in place of the grid and the asset section.
    /// </summary>
    public ObservableCollection<Customers_Addresses> GridData { get; set; }
    
    [Parameter]
    public System.Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// Local copy of the cascaded isEditing, refreshed in OnParametersSetAsync. BuildRenderTree
    /// reads this copy to hide the toolbar, grid and assets while editing.
    /// </summary>
    bool _isEditing { get; set; } = false;
    [CascadingParameter(Name = "_isEditing")] bool isEditing { get; set; }

    [Parameter]
    public System.Action<bool> dialogClosed { get; set; }
    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

    EditForm mainForm;

    public Customers pageDataEntity;

    public ValidationMessage<Customers> valMessage;

    [Parameter] public string PanelGUID { get; set; }

    /// <summary>
    /// When a parent passes true, the first render resets it to false and loads the customer given
    /// by selContact through setDataForPage.
    /// </summary>
    [Parameter]
    public bool ExpanderChangedd { get; set; }

    [Parameter]
    public int selContact { get; set; }

    bool _isEnterprise { get; set; } = false;

    bool _isHierarchy { get; set; } = false;
    public bool firstNameField { get; set; } = false;


    // extended details
    public List<Companies_LayoutInfo> currentAssetCompanyLayoutInfo { get; set; }
    SfCheckBox<bool?> expanderCheckbox;
    public bool isVisEx { get; set; }

    // Asset
    public Assets selectedCont { get; set; } = new Assets();

    /// <summary>
    /// Stays true until 1.5 seconds after the first render's requests and menu setup have finished.
    /// </summary>
    public bool notloaded { get; set; } = true;

    public bool CanRenderDetails;

    public string defVal = "";

    /// <summary>
    /// Starts empty; nothing in this class fills it.
    /// </summary>
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    [Parameter]
    public System.Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Forwards the edit page's field-changed notification to the parent, always with true. A
    /// parent has to supply fieldUpdatedCasc, because invoking a null delegate throws.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }


    /// <summary>
    /// Builds an attribute dictionary for splatting onto inputs. It holds disabled=true when the
    /// user lacks the EditCustomers permission and is empty otherwise, which leaves the inputs
    /// enabled.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> newDictionary = new Dictionary<string, object>();

        // Reads permMethods.Permission each time it is called, so the result follows the current
        // permission state.
        if (!permMethods.Permission.EditCustomers)
        {
            newDictionary.Add("disabled", true);
        }

        return newDictionary;
    }

    /// <summary>
    /// Only re-renders; the new checkbox value is not read here.
    /// </summary>
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    private string textVal { get; set; }

    /// <summary>
    /// Marks a named PageData field as changed in the given EditContext and then raises a
    /// validation-state change, so validation messages refresh. A null field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            FieldIdentifier field = new FieldIdentifier(PageData, fieldN);

            if(field.FieldName != null && field.Model != null)
            {
                args.NotifyFieldChanged(field);
                args.NotifyValidationStateChanged();
            }

        }
    }

    /// <summary>
    /// Relays the dialog's close event to the parent through dialogClosed, always with true and
    /// without using the event arguments.
    /// </summary>
    public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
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

    /// <summary>
    /// Runs when the AlertDialog closes and only re-renders.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Flipped by assetexpanderclick on each accordion click. When it is false, the next click
    /// reloads assets.
    /// </summary>
    bool isExpandedasset = false;
    /// <summary>
    /// Set by keypressH when Enter is pressed.
    /// </summary>
    bool avoidSaveOnEnter = false;

    /// <summary>
    /// Only the Enter key changes the flag. Other keys leave it as it is, and nothing in this class
    /// sets it back to false.
    /// </summary>
    public void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    NominalsDDDialog<mibetix.shared.ModelsCore.NominalCodes> nominalCodesDialog;

    SfSpinner SpinnerObj;
    SfSpinner SpinnerObjAc;
    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// Nothing loads here. Data arrives through the first OnAfterRenderAsync and through
    /// setDataForPage.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Runs when an item in the Actions drop-down is chosen. Only the exact text "Delete Property"
    /// acts: the grid's currently checked rows go to deleteLocation. Because deleteLocation is
    /// async void, this handler does not wait for the deletes or the reload.
    /// </summary>
    public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
        if(args.Item.Text == "Delete Property")
        {
            deleteLocation(await custpropDataGrid.GetSelectedRecordsAsync());
        }
    }

    /// <summary>
    /// Set to true by Down when the mouse is pressed on an asset's Edit link.
    /// </summary>
    public bool Clicked = false;
    /// <summary>
    /// Guards EditAssetClicked so a second click while an asset is still loading is ignored.
    /// </summary>
    private bool isOpening = false;

  

    /// <summary>
    /// Toggles the asset section. Opening shows the accordion spinner if it exists, reloads assets
    /// for the checked properties, then hides the spinner. Closing only flips the flag, so the last
    /// results stay in AssetGridData. CanRenderAsset becomes true on the first click and is never
    /// reset here, so the asset grid stays in the tree after that. Returns true on every path.
    /// </summary>
    private async Task<bool> assetexpanderclick()
    {
        if (!isExpandedasset)
        {
            // SpinnerObjAc is captured inside the accordion content, so it can be null before that
            // content has rendered. These checks skip the spinner in that case.
            if(SpinnerObjAc != null)
            {
                await SpinnerObjAc.ShowAsync();
            }
            await SearchAssets(0);
            if (SpinnerObjAc != null)
            {
                await SpinnerObjAc.HideAsync();
            }
            isExpandedasset = true;
        }
        else
        {
            isExpandedasset = false;
        }
        if (!CanRenderAsset)
        {
            CanRenderAsset = true;
        }
        return true;
    }



    int? customersID = null;
    public bool isLookingUp = false;

    public string nameOfString = "";
    /// <summary>
    /// Loads the assets located at the properties checked in the address grid. With no row checked,
    /// it sends no request and sets AssetGridData to an empty collection, so the asset grid
    /// empties. With rows checked, it posts all of them as custAdd with every other filter null and
    /// a cap of 10,000 results, and keeps the asss list from the reply. Re-rendering is left to the
    /// caller.
    /// </summary>
    private async Task SearchAssets(int searchMode)
    {
        List<Assets> entityData = new List<Assets>();

        // Reading the selection requires custpropDataGrid to have been captured, which happens
        // only once CanRender and GridData allow the grid to render.
        List<Customers_Addresses> sel = await custpropDataGrid.GetSelectedRecordsAsync();

        if (sel.Count() > 0)
        {
            var asd = new getAssetsData
            {
                searchText = "",
                hd = null,
                searchMode = searchMode,
                MaxResults = 10000,
                asstyp = null,
                asssubtyp = null,
                onRepairFilter = null,
                onSiteFilter = null,
                onHireFilter = null,
                isVehicleFilter = null,
                isEquipmentFilter = null,
                inWarrantyFilter = null,
                inOtherWarrantyFilter = null,
                updatedDateFilterFrom = null,
                updatedDateFilterTo = null,
                parentCustomerID = null,
                custAdd = sel, 
                pageNumber = null,
            };
            await httpService.setToken();
            // A newly constructed CancellationToken cannot be cancelled, so the request waits for
            // the server's reply however long it takes.
            CancellationToken ct = new CancellationToken();
            // Every request in this class uses these settings: case-sensitive property names, and
            // ReferenceHandler.Preserve, which writes and reads $id/$ref metadata so shared or
            // circular references survive the round trip, with nesting up to 128 levels.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.PostAsJsonAsync("/GetAssets", asd, options, ct);
            getAssetsDataRet ret = await result.Content.ReadFromJsonAsync<getAssetsDataRet>(options);
            entityData = ret.asss;
        }

        // A new collection is assigned instead of editing the old one, so the grid receives a new
        // DataSource reference.
        AssetGridData = new ObservableCollection<Assets>(entityData);
    }

    public bool canrenderass = false;

    public bool CanRenderAsset { get; set; } = false;

    /// <summary>
    /// Deletes each given address in turn by posting it to /DeleteCustomerAddress, waiting for each
    /// reply before sending the next. It then reloads the addresses and the customer for
    /// selCustomer. An empty list sends no delete requests but still reloads.
    /// </summary>
    private async void deleteLocation(List<Customers_Addresses> args)
    {
        foreach (Customers_Addresses arg in args)
        {
            await httpService.setToken();
            CancellationToken cancco = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.PostAsJsonAsync("/DeleteCustomerAddress", arg, options, cancco);
            bool ret = await result.Content.ReadFromJsonAsync<bool>(options);

        }

        // selCustomer is 0 until setDataForPage stores a customer ID.
        await setDataSources(selCustomer);
    }

    /// <summary>
    /// Only records that the mouse went down; the editor opens on the matching mouse-up.
    /// </summary>
    public async void Down(MouseEventArgs args)
    {
        Clicked = true;
    }

    /// <summary>
    /// Opens an asset's editor. It shows the asset grid's spinner, then fetches the full asset by
    /// AssetID into selectedCont. If the user has EditAssets permission, it sets canrenderass,
    /// re-renders, and waits one second on platforms other than Android and iOS. Without the
    /// permission it shows an alert instead. An exception from the fetch or the render shows a
    /// retry alert.
    /// </summary>
    protected async void EditAssetClicked(Assets asset)
    {

        if (!isOpening)
        {
            isOpening = true;
            try
            {
            await assetsDataGrid.ShowSpinnerAsync();
            await httpService.setToken();

            var ct = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // If the template's cast produced a null asset, reading AssetID throws here and the
            // catch below shows the retry alert.
            Assets asss = await _httpClient.GetFromJsonAsync<Assets>("/GetAssetById?id=" + asset.AssetID.ToString(),options, ct);

            selectedCont = asss;

            if (permMethods.Permission.EditAssets)
            {
                canrenderass = true;
                await InvokeAsync(() => StateHasChanged());
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit an asset.");
            }
            }
            catch (Exception)
            {
                AlertDialogs.openDialog("Error", "Please try to open again.");
            }

            // Reached on both the permission and no-permission paths, and after a failed fetch, so
            // the spinner is always hidden and isOpening always reset.
            await assetsDataGrid.HideSpinnerAsync();
            isOpening = false;
        }
    }
    /// <summary>
    /// Only re-renders; the refresh argument is not read.
    /// </summary>
    public async void detailsDialogClosed(bool refresh)
    {
        StateHasChanged();
    }

    public async void detailsAssDialogClosed(Assets refresh)
    {
        StateHasChanged();
    }


    /// <summary>
    /// Holds column labels keyed by type name, value, field name and the identity of the two
    /// cascaded lists. It lives as long as the component does, and nothing in this class removes
    /// entries from it.
    /// </summary>
    private readonly Dictionary<string, string> _renamedFieldCache = new Dictionary<string, string>();

    /// <summary>
    /// Background half of GetRenamedField. It posts the request, overwrites the placeholder stored
    /// under key with the server's label, and re-renders through InvokeAsync so the render runs on
    /// the component's dispatcher. Any exception stays in the Task that GetRenamedField discards.
    /// </summary>
    private async Task LoadRenamedFieldAsync(string key, renameFieldDatas rFD, System.Text.Json.JsonSerializerOptions options, CancellationToken cancco)
    {
        var result = await _httpClient.PostAsJsonAsync("/GetRenamedFieldNA", rFD, options, cancco);
        string ret = await result.Content.ReadFromJsonAsync<string>(options);
        _renamedFieldCache[key] = ret;
        // On this render GetRenamedField finds the key in the cache and returns the server's label
        // without another request.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Asks the server for the display label of a field, using the cascaded renameFields and
    /// regionalVocab and the type's short name. BuildRenderTree is synchronous, so the first call
    /// for a label returns value, loads the label in the background and then re-renders. Later
    /// renders read the stored label without sending another request.
    /// </summary>
    public string GetRenamedField(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string? fieldName)
    {
        // RuntimeHelpers.GetHashCode gives identity hashes. A different list instance with the
        // same contents therefore makes a new key and a new request, while changes made inside the
        // same list instance keep the old label. The value is part of the key, so the Name and
        // Type headers, which both pass fieldName "Name", stay separate entries.
        string key = _type.Name + "|" + value + "|" + fieldName + "|" + RuntimeHelpers.GetHashCode(regionalVocab) + "|" + RuntimeHelpers.GetHashCode(renameFields);
        if (_renamedFieldCache.TryGetValue(key, out string cached))
        {
            return cached;
        }
        // Storing the plain value before the request starts means renders that happen while the
        // request is in flight hit the cache and send no duplicate requests.
        _renamedFieldCache[key] = value;
        httpService.setTokenNA();
        CancellationToken cancco = new CancellationToken();
        renameFieldDatas rFD = new renameFieldDatas
        {
            value = value,
            renameFields = renameFields,
            regionalVocab = regionalVocab,
            fieldName = fieldName,
            typeName = _type.Name
        };
        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // Discarding the Task lets rendering carry on immediately; the label arrives later through
        // LoadRenamedFieldAsync.
        _ = LoadRenamedFieldAsync(key, rFD, options, cancco);
        return value;


    }
    /// <summary>
    /// Passed to the edit page as dialogClosed; closing the dialog only re-renders.
    /// </summary>
    public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Passed to the edit page as additionalDetailsCreated. After a save it reloads addresses and
    /// the customer for selCustomer, refreshes the grid and re-renders.
    /// </summary>
    public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args)
    {
        await setDataSources(selCustomer);
        custpropDataGrid.Refresh();
        StateHasChanged();
    }

    public bool canrenderprop = false;

    /// <summary>
    /// Opens the edit page for a new property. Setting canrenderprop and queuing a render makes
    /// BuildRenderTree include the edit page and capture its reference. Outside Android and iOS it
    /// then waits one second, giving that render time to finish before openDialog is called with
    /// PageData and a null address.
    /// </summary>
    public async void CreateFixedPrice(MouseEventArgs args)
    {
        canrenderprop = true;
        await InvokeAsync(() => StateHasChanged());
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        
        // On Android and iOS there is no wait, so the reference must already be captured, for
        // example because canrenderprop was set by an earlier call.
        CustomersPropertiesDetailsEditPageDialog.openDialog(PageData, null);
    }

    /// <summary>
    /// Runs from the Refresh link above the accordion. It re-queries assets for the currently
    /// checked rows and re-renders.
    /// </summary>
    private async void refreshAssets()
    {
        await SearchAssets(0);
        StateHasChanged();
    }

    /// <summary>
    /// Same steps as CreateFixedPrice, but it passes the clicked row from the Edit column template
    /// to openDialog instead of null.
    /// </summary>
    private async void editProperty(Customers_Addresses args)
    {
        canrenderprop = true;
        await InvokeAsync(() => StateHasChanged());
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        CustomersPropertiesDetailsEditPageDialog.openDialog(PageData, args);
    }

    /// <summary>
    /// Adds the single Delete Property item. It is called only from the first render, so the menu
    /// holds one entry for the life of the component.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Delete Property" });
    }
    /// <summary>
    /// On Android and iOS, and when openInNewTab is true on other platforms, the URL goes through
    /// ScreenSizeJSInterop.openLink with target "_self", using a new interop wrapper each time.
    /// Otherwise NavigationManager navigates within the app.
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
                NavigationManager.NavigateTo(url);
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
    /// Read by deleteLocation and by the edit page's created callback to reload the same customer.
    /// </summary>
    private int selCustomer { get; set; }
    /// <summary>
    /// Entry point for a parent. It stores the ID for later reloads and calls setDataSources unless
    /// PageData is non-null and its Equals reports a match with the integer ID. Returns true once
    /// any load has finished. Exceptions from the load propagate to the caller.
    /// </summary>
    public async Task<bool> setDataForPage(int selectedCustomer) 
    {
        selCustomer = selectedCustomer;
        if (PageData == null || !PageData.Equals(selectedCustomer))
        {

           await setDataSources(selectedCustomer);
        }

        return true;
    }

    /// <summary>
    /// Runs after every parameter update, so _isEditing follows the cascaded isEditing after each
    /// parent render.
    /// </summary>
    protected async override Task OnParametersSetAsync()
    {
        _isEditing = isEditing;

   
    }
    /// <summary>
    /// Fetches the other addresses under the given parent ID, then the full customer record. It
    /// assigns GridData and PageData only after both requests succeed, so if either request throws,
    /// the old grid and record stay in place. It then re-renders and returns true.
    /// </summary>
    public async Task<bool> setDataSources(int selectedContactsid)
    {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        // A null reply body would make the ObservableCollection constructor throw before anything
        // is assigned.
        List<Customers_Addresses> data = await _httpClient.GetFromJsonAsync<List<Customers_Addresses>>("/SearchCustomerOtherAddresses?ParentID=" + selectedContactsid.ToString(), options, cancellationToken);
        ObservableCollection<Customers_Addresses> selectedPBs = new ObservableCollection<Customers_Addresses>(data);

        await httpService.setToken();
        CancellationToken cancco = new CancellationToken();
        var options1 = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };



        Customers asss = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedContactsid.ToString(), options1, cancco);
        // Setting GridData non-null replaces the CubeLoader with the grid area on the next render.
        GridData = selectedPBs;
        PageData = asss;

        StateHasChanged();

        return true;
    }

    /// <summary>
    /// Fetches activity item types and appends each one to the shared static list as a JobTypeL
    /// holding its ID and Name. Repeated calls keep adding to that list.
    /// </summary>
    private async Task loadJobTypeList()
    {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };


        List<Activities_Items_Types> data = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActivityItemTypes", options, cancellationToken);
        foreach (Activities_Items_Types da in data)
        {
            _acttypes.Add(new JobTypeL()
            {
                ID = da.ActivityItemTypeID,
                Text = da.Name
            });
        }

    }

    /// <summary>
    /// Starts hiding DialogObj without awaiting the returned task.
    /// </summary>
    private void OnBtnClicked()
    {
        DialogObj.HideAsync();
    }
    private async void OnClicked()
    {
    }
    /// <summary>
    /// Returns true without loading anything.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        return true;
    }



    /// <summary>
    /// Flips isVisEx on every change event, even when args.Checked is null. The parent's
    /// expanderChanged receives the checkbox value only when one is present. fieldUpdatedCasc and a
    /// re-render follow every time, so the parent must supply both delegates.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc(true);
        StateHasChanged();
    }

    /// <summary>
    /// All loading happens on the first render only, in this order: create the interop reference,
    /// copy isVisExp, load the customer if requested, fetch layouts and the asset flag, set
    /// CanRender, fill the action menu, wait 1.5 seconds, clear notloaded and re-render. CanRender
    /// is set after the awaits, so the address grid does not render until both requests have
    /// returned.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            // Resetting the parameter to false means the load runs once, on this first render.
            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;

                await setDataForPage(selContact);
            }


            await httpService.setToken();
            CancellationToken cancellationToken8 = new CancellationToken();
            var options8 = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The reply is stored in currentAssetCompanyLayoutInfo.
            currentAssetCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=6", options8, cancellationToken8);

            await httpService.setToken();
            CancellationToken cancellationToken9 = new CancellationToken();
            var options0 = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // assstatus is static, so a value fetched by one instance is seen by every other
            // instance. It decides whether the asset Refresh link and accordion render at all.
            assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", options0, cancellationToken9);

           
            CanRender = true;

            await loadActionList();

            // Fixed wait before notloaded turns false and the final re-render runs.
            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();



        }
    }

    public async void setFocused(bool args)
    {

    }

    /// <summary>
    /// Static and shared by all instances; written only by OnAfterRenderAsync.
    /// </summary>
    private static bool assstatus = false;

    bool iserrorShown = false;

    bool selDD = false;

    private int?[] selectVals;
    /// <summary>
    /// Rebuilds PageData.HierarchyCompanyLookup from the chosen hierarchy definition IDs. It shows
    /// the page spinner and waits two seconds. Both branches start from an empty collection, so
    /// passing null clears every link. For each ID it fetches the definition and adds a lookup that
    /// pairs CustomerID with the returned definition ID, fetching one definition at a time. It
    /// skips entries whose definition ID is already present: if IDs {4, 4, 9} return definitions 4,
    /// 4 and 9, the result has two entries.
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
            foreach (int HCLID in args)
            {
                await httpService.setToken();
                CancellationToken cancellationToken6 = new CancellationToken();
                var options1 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                HierarchyDefinitions hdd = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options1, cancellationToken6);
                HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                // StockID and the definition ID are filled only when PageData's runtime type is
                // exactly Customers; for any other type the lookup keeps default values.
                if(PageData.GetType() == typeof(Customers))
                {
                    HCL.StockID = PageData.CustomerID;
                    HCL.CompanyHierarchyDefinitionsID = hdd.HierarchyDefinitionID;
                }
                // The duplicate check compares definition IDs only, so the first entry for a
                // definition is kept.
                if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                {
                    PageData.HierarchyCompanyLookup.Add(HCL);
                }

            }
        }
        // The rebuilt collection exists only on PageData; nothing in this method sends it to the
        // server.
        await SpinnerObj.HideAsync();
    }
    /// <summary>
    /// Disposes only the interop reference and leaves the grid data and menu items in place.
    /// Dispose and DisposeAsync do the same and also clear those two lists.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Draws, in order: the error toast; the edit page, only once canrenderprop is set; the alert
    /// dialog; the page spinner; then the main container, whose toolbar, grid and asset section
    /// appear only when not editing. Each AddComponentReferenceCapture runs on every render that
    /// includes its component, which keeps fields such as custpropDataGrid and SpinnerObj up to
    /// date.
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
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toastBuilder =>
        {
            toastBuilder.OpenComponent<ToastAnimationSettings>(9);
            toastBuilder.AddComponentParameter(10, "ChildContent", (RenderFragment)(animationBuilder =>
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
        builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        // The edit page and its cascaded values stay out of the tree until CreateFixedPrice or
        // editProperty first sets canrenderprop. Nothing resets the flag, so once rendered, the
        // edit page stays rendered.
        if (canrenderprop)
        {
            // Re-cascades both lists under the same names this component received them by, so the
            // edit page can bind them with named cascading parameters in the same way.
            builder.OpenComponent<CascadingValue<List<RenameField>>>(20);
            builder.AddComponentParameter(21, "Value", renameFields);
            builder.AddComponentParameter(22, "Name", "renameFields");
            builder.AddComponentParameter(23, "ChildContent", (RenderFragment)(renameBuilder =>
            {
                renameBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(24);
                renameBuilder.AddComponentParameter(25, "Value", regionalVocab);
                renameBuilder.AddComponentParameter(26, "Name", "regionalVocab");
                renameBuilder.AddComponentParameter(27, "ChildContent", (RenderFragment)(vocabBuilder =>
                {
                    // The edit page reports back through three delegates. Field changes go to the
                    // parent via fieldUpdated, saves reload the data via the created alert, and
                    // closing only re-renders.
                    vocabBuilder.OpenComponent<CustomersPropertiesDetailsEditPage>(28);
                    vocabBuilder.AddComponentParameter(29, "fieldUpdatedCasc", new Action<bool>(fieldUpdated));
                    vocabBuilder.AddComponentParameter(30, "additionalDetailsCreated", new Action<bool>(CustomersFixedPriceDetailsEditPageDialogCreatedAlert));
                    vocabBuilder.AddComponentParameter(31, "dialogClosed", new Action<bool>(CustomersFixedPriceDetailsEditPageDialogClosedAlert));
                    vocabBuilder.AddComponentReferenceCapture(32, value => CustomersPropertiesDetailsEditPageDialog = (CustomersPropertiesDetailsEditPage)value);
                    vocabBuilder.CloseComponent();
                }));
                renameBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<AlertDialog>(33);
        builder.AddComponentParameter(34, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(35, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        // This div is what the target field "#containerSpin" refers to.
        builder.AddMarkupContent(36, "<div id=\"containerSpin\"></div>");

        // The page-level spinner captured as SpinnerObj, which hierarchySet shows and hides around
        // its requests.
        builder.OpenComponent<SfSpinner>(37);
        builder.AddComponentParameter(38, "Size", "80");
        builder.AddComponentParameter(39, "ChildContent", (RenderFragment)(spinnerBuilder =>
        {
            spinnerBuilder.OpenComponent<SpinnerTemplates>(40);
            spinnerBuilder.AddComponentParameter(41, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<CubeLoader>(42);
                templateBuilder.CloseComponent();
            }));
            spinnerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(43, value => SpinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "id", "targetCustomersPropertiesDetailsPage");
        // While _isEditing is true, the container holds nothing but its id attribute.
        if (!_isEditing)
        {
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "row mt-3 ml-1");

            // Actions drop-down whose ItemSelected event goes to MoreClick; its items come from
            // ActionItems.
            builder.OpenElement(49, "div");
            builder.OpenComponent<SfDropDownButton>(50);
            builder.AddComponentParameter(51, "Content", "Actions");
            builder.AddComponentParameter(52, "Items", ActionItems);
            builder.AddComponentParameter(53, "ChildContent", (RenderFragment)(menuBuilder =>
            {
                menuBuilder.OpenComponent<DropDownButtonEvents>(54);
                menuBuilder.AddComponentParameter(55, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, MoreClick));
                menuBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // The Create button calls CreateFixedPrice, which opens the edit page with no address.
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "ml-2");
            builder.OpenComponent<SfButton>(59);
            builder.AddComponentParameter(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateFixedPrice));
            builder.AddComponentParameter(61, "CssClass", "e-success");
            builder.AddComponentParameter(62, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(63, "Create")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(64);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(65, "div");
                builder.AddAttribute(66, "style", "height:calc(100% - 350px);width:100%;");
                builder.AddAttribute(67, "class", "control-section mt-3");
                builder.OpenElement(68, "div");
                builder.AddAttribute(69, "style", "height:100%;");
                builder.AddAttribute(70, "class", "content-wrapper");
                builder.OpenElement(71, "div");
                builder.AddAttribute(72, "style", "height:100%;");
                builder.OpenElement(73, "div");
                builder.AddAttribute(74, "style", "height:100%; min-height:300px; width:100%;");
                // Even after GridData has loaded, the grid waits for CanRender, which is set at
                // the end of the first OnAfterRenderAsync.
                if (CanRender)
                {
                    builder.OpenComponent<SfGrid<Customers_Addresses>>(75);
                    builder.AddComponentParameter(76, "ID", "CustPropertiesDG");
                    builder.AddComponentParameter(77, "AllowPaging", true);
                    builder.AddComponentParameter(78, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                    builder.AddComponentParameter(79, "DataSource", GridData);
                    builder.AddComponentParameter(80, "Width", "100%");
                    builder.AddComponentParameter(81, "AllowFiltering", true);
                    builder.AddComponentParameter(82, "AllowSorting", false);
                    builder.AddComponentParameter(83, "AllowSelection", true);
                    builder.AddComponentParameter(84, "ChildContent", (RenderFragment)(gridBuilder =>
                    {
                        gridBuilder.OpenComponent<GridEvents<Customers_Addresses>>(85);
                        gridBuilder.CloseComponent();

                        // Ten rows per page; filtering uses the menu filter type and sorting is
                        // off.
                        gridBuilder.OpenComponent<GridPageSettings>(87);
                        gridBuilder.AddComponentParameter(88, "PageSize", 10);
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<GridFilterSettings>(90);
                        gridBuilder.AddComponentParameter(91, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        gridBuilder.CloseComponent();

                        // Rows are checked only through the checkbox column, several at a time,
                        // and a plain row click resets the checks to that row. The checked rows
                        // feed both MoreClick's delete and SearchAssets.
                        gridBuilder.OpenComponent<GridSelectionSettings>(93);
                        gridBuilder.AddComponentParameter(94, "CheckboxOnly", true);
                        gridBuilder.AddComponentParameter(95, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                        gridBuilder.AddComponentParameter(96, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<GridColumns>(98);
                        gridBuilder.AddComponentParameter(99, "ChildContent", (RenderFragment)(columnsBuilder =>
                        {
                            columnsBuilder.OpenComponent<GridColumn>(100);
                            columnsBuilder.AddComponentParameter(101, "Field", "AddressID");
                            columnsBuilder.AddComponentParameter(102, "HeaderText", "ID");
                            columnsBuilder.AddComponentParameter(103, "AllowEditing", false);
                            columnsBuilder.AddComponentParameter(104, "Visible", false);
                            columnsBuilder.AddComponentParameter(105, "IsPrimaryKey", true);
                            columnsBuilder.AddComponentParameter(106, "Width", "400");
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(108);
                            columnsBuilder.AddComponentParameter(109, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                            columnsBuilder.AddComponentParameter(110, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            columnsBuilder.AddComponentParameter(111, "AutoFit", false);
                            columnsBuilder.AddComponentParameter(112, "AllowResizing", false);
                            columnsBuilder.AddComponentParameter(113, "MinWidth", "50");
                            columnsBuilder.AddComponentParameter(114, "Width", "50");
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(116);
                            columnsBuilder.AddComponentParameter(117, "HeaderText", "Edit");
                            columnsBuilder.AddComponentParameter(118, "Width", "80");
                            columnsBuilder.AddComponentParameter(119, "MinWidth", "80");
                            // Each row's Edit link casts the row to Customers_Addresses and calls
                            // editProperty on mouse-up.
                            columnsBuilder.AddComponentParameter(120, "Template", (RenderFragment<object>)(context => editBuilder =>
                            {
                                editBuilder.OpenElement(121, "div");
                                editBuilder.OpenComponent<SfButton>(122);
                                editBuilder.AddComponentParameter(123, "CssClass", "e-link");
                                editBuilder.AddComponentParameter(124, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editProperty(context as Customers_Addresses)));
                                editBuilder.AddComponentParameter(125, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(126, "Edit")));
                                editBuilder.CloseComponent();
                                editBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(128);
                            columnsBuilder.AddComponentParameter(129, "Field", "FullAddress");
                            columnsBuilder.AddComponentParameter(130, "HeaderText", "Address");
                            columnsBuilder.AddComponentParameter(131, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                            columnsBuilder.AddComponentParameter(132, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(134);
                            columnsBuilder.AddComponentParameter(135, "Field", "IsDefault");
                            columnsBuilder.AddComponentParameter(136, "HeaderText", "Default");
                            columnsBuilder.AddComponentParameter(137, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                            columnsBuilder.AddComponentParameter(138, "DisplayAsCheckBox", true);
                            columnsBuilder.AddComponentParameter(139, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                            columnsBuilder.CloseComponent();
                        }));
                        gridBuilder.CloseComponent();
                    }));
                    // This capture is what lets MoreClick and SearchAssets read the checked rows.
                    builder.AddComponentReferenceCapture(140, value => custpropDataGrid = (SfGrid<Customers_Addresses>)value);
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The whole asset section, both the Refresh link and the accordion, depends on the
                // static assstatus fetched on the first render.
                if (assstatus)
                {
                    builder.OpenComponent<SfButton>(141);
                    builder.AddComponentParameter(142, "CssClass", "e-link");
                    builder.AddComponentParameter(143, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => refreshAssets()));
                    builder.AddComponentParameter(144, "ChildContent", (RenderFragment)(refreshBuilder => refreshBuilder.AddContent(145, "Refresh")));
                    builder.CloseComponent();

                    builder.OpenComponent<SfAccordion>(146);
                    builder.AddComponentParameter(147, "LoadOnDemand", false);
                    // The handler is attached to the accordion component, and each time it runs it
                    // flips isExpandedasset through assetexpanderclick.
                    builder.AddComponentParameter(148, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await assetexpanderclick()));
                    builder.AddComponentParameter(149, "ChildContent", (RenderFragment)(accordionBuilder =>
                    {
                        accordionBuilder.OpenComponent<AccordionItems>(150);
                        accordionBuilder.AddComponentParameter(151, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            // The loop runs once, so the accordion has a single item.
                            for (int i = 0; i < 1; i++)
                            {
                                itemsBuilder.OpenComponent<AccordionItem>(152);
                                itemsBuilder.AddComponentParameter(153, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                                {
                                    headerBuilder.AddMarkupContent(154, "<div style=\"color: white\">Assets on above selected properties</div>");
                                }));
                                itemsBuilder.AddComponentParameter(155, "ContentTemplate", (RenderFragment)(contentBuilder =>
                                {
                                    contentBuilder.AddMarkupContent(156, "<div id=\"assetsSpin\"></div>");
                                    contentBuilder.OpenComponent<SfSpinner>(157);
                                    contentBuilder.AddComponentParameter(158, "Size", "80");
                                    contentBuilder.AddComponentParameter(159, "Label", "Searching Please Wait...");
                                    contentBuilder.AddComponentParameter(160, "ChildContent", (RenderFragment)(spinnerBuilder =>
                                    {
                                        spinnerBuilder.OpenComponent<SpinnerTemplates>(161);
                                        spinnerBuilder.AddComponentParameter(162, "Template", (RenderFragment)(loaderBuilder =>
                                        {
                                            loaderBuilder.OpenComponent<CubeLoader>(163);
                                            loaderBuilder.CloseComponent();
                                        }));
                                        spinnerBuilder.CloseComponent();
                                    }));
                                    // Captured here inside the accordion content;
                                    // assetexpanderclick checks it for null before use.
                                    contentBuilder.AddComponentReferenceCapture(164, value => SpinnerObjAc = (SfSpinner)value);
                                    contentBuilder.CloseComponent();

                                    // The asset grid appears only after the accordion has been
                                    // clicked once and GetAssetViewP allows viewing assets. Until
                                    // then only the spinner renders inside the item.
                                    if (CanRenderAsset && permMethods.GetAssetViewP())
                                    {
                                        contentBuilder.OpenComponent<SfGrid<Assets>>(165);
                                        contentBuilder.AddComponentParameter(166, "ID", "AppDGLinkedAsset");
                                        contentBuilder.AddComponentParameter(167, "EnableVirtualization", false);
                                        contentBuilder.AddComponentParameter(168, "AllowExcelExport", true);
                                        contentBuilder.AddComponentParameter(169, "PrintMode", Syncfusion.Blazor.Grids.PrintMode.AllPages);
                                        contentBuilder.AddComponentParameter(170, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                                        contentBuilder.AddComponentParameter(171, "AllowResizing", true);
                                        contentBuilder.AddComponentParameter(172, "AllowReordering", false);
                                        contentBuilder.AddComponentParameter(173, "DataSource", AssetGridData);
                                        contentBuilder.AddComponentParameter(174, "Height", "400px");
                                        contentBuilder.AddComponentParameter(175, "AllowSorting", true);
                                        contentBuilder.AddComponentParameter(176, "AllowFiltering", true);
                                        contentBuilder.AddComponentParameter(177, "ShowColumnMenu", true);
                                        contentBuilder.AddComponentParameter(178, "AllowGrouping", false);
                                        contentBuilder.AddComponentParameter(179, "AllowSelection", false);
                                        contentBuilder.AddComponentParameter(180, "EnableHover", true);
                                        contentBuilder.AddComponentParameter(181, "EnableAltRow", true);
                                        contentBuilder.AddComponentParameter(182, "ChildContent", (RenderFragment)(assetGridBuilder =>
                                        {
                                            assetGridBuilder.OpenComponent<GridFilterSettings>(183);
                                            assetGridBuilder.AddComponentParameter(184, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                                            assetGridBuilder.CloseComponent();

                                            assetGridBuilder.OpenComponent<GridSearchSettings>(186);
                                            assetGridBuilder.AddComponentParameter(187, "Operator", Syncfusion.Blazor.Operator.StartsWith);
                                            assetGridBuilder.AddComponentParameter(188, "IgnoreCase", true);
                                            assetGridBuilder.CloseComponent();

                                            assetGridBuilder.OpenComponent<GridColumns>(190);
                                            assetGridBuilder.AddComponentParameter(191, "ChildContent", (RenderFragment)(assetColumnsBuilder =>
                                            {
                                                assetColumnsBuilder.OpenComponent<GridColumn>(192);
                                                assetColumnsBuilder.AddComponentParameter(193, "Field", "AssetID");
                                                assetColumnsBuilder.AddComponentParameter(194, "IsPrimaryKey", true);
                                                assetColumnsBuilder.AddComponentParameter(195, "HeaderText", "ID");
                                                assetColumnsBuilder.AddComponentParameter(196, "Visible", false);
                                                assetColumnsBuilder.AddComponentParameter(197, "Width", "95");
                                                assetColumnsBuilder.CloseComponent();

                                                assetColumnsBuilder.OpenComponent<GridColumn>(199);
                                                assetColumnsBuilder.AddComponentParameter(200, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                                                assetColumnsBuilder.AddComponentParameter(201, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                                assetColumnsBuilder.AddComponentParameter(202, "AutoFit", false);
                                                assetColumnsBuilder.AddComponentParameter(203, "AllowResizing", false);
                                                assetColumnsBuilder.AddComponentParameter(204, "MinWidth", "50");
                                                assetColumnsBuilder.AddComponentParameter(205, "Width", "50");
                                                assetColumnsBuilder.CloseComponent();

                                                assetColumnsBuilder.OpenComponent<GridColumn>(207);
                                                assetColumnsBuilder.AddComponentParameter(208, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                assetColumnsBuilder.AddComponentParameter(209, "HeaderText", "Edit Asset");
                                                assetColumnsBuilder.AddComponentParameter(210, "Width", "100");
                                                assetColumnsBuilder.AddComponentParameter(211, "MinWidth", "100");
                                                assetColumnsBuilder.AddComponentParameter(212, "Template", (RenderFragment<object>)(AssetEdit => assetEditBuilder =>
                                                {
                                                    assetEditBuilder.OpenComponent<SfButton>(213);
                                                    assetEditBuilder.AddComponentParameter(214, "CssClass", "e-link");
                                                    // Mouse-down records Clicked. The editor opens on
                                                    // mouse-up, with the row cast to Assets and passed
                                                    // to EditAssetClicked.
                                                    assetEditBuilder.AddComponentParameter(215, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                                                    assetEditBuilder.AddComponentParameter(216, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditAssetClicked(AssetEdit as Assets)));
                                                    assetEditBuilder.AddComponentParameter(217, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(218, "Edit")));
                                                    assetEditBuilder.CloseComponent();
                                                }));
                                                assetColumnsBuilder.CloseComponent();

                                                assetColumnsBuilder.OpenComponent<GridColumn>(220);
                                                assetColumnsBuilder.AddComponentParameter(221, "Field", "Name");
                                                assetColumnsBuilder.AddComponentParameter(222, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                assetColumnsBuilder.AddComponentParameter(223, "Uid", "NameColumn");
                                                // The item type passed to GetRenamedField comes from
                                                // assetsDataGrid's current DataSource. The header
                                                // first shows "Name", then the server's label once
                                                // LoadRenamedFieldAsync finishes and re-renders.
                                                assetColumnsBuilder.AddComponentParameter(224, "HeaderText", GetRenamedField("Name", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "Name"));
                                                assetColumnsBuilder.AddComponentParameter(225, "Width", "400");
                                                assetColumnsBuilder.CloseComponent();

                                                assetColumnsBuilder.OpenComponent<GridColumn>(227);
                                                assetColumnsBuilder.AddComponentParameter(228, "Field", "SerialNumber");
                                                assetColumnsBuilder.AddComponentParameter(229, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                assetColumnsBuilder.AddComponentParameter(230, "Uid", "SerialColumn");
                                                assetColumnsBuilder.AddComponentParameter(231, "HeaderText", GetRenamedField("Serial", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "SerialNumber"));
                                                assetColumnsBuilder.AddComponentParameter(232, "Width", "400");
                                                assetColumnsBuilder.CloseComponent();

                                                assetColumnsBuilder.OpenComponent<GridColumn>(234);
                                                // Uses the value "Type" with fieldName "Name". The
                                                // value is part of the cache key, so this label does
                                                // not collide with the Name column's label.
                                                assetColumnsBuilder.AddComponentParameter(235, "HeaderText", GetRenamedField("Type", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "Name"));
                                                assetColumnsBuilder.AddComponentParameter(236, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                assetColumnsBuilder.AddComponentParameter(237, "Uid", "TypeColumn");
                                                assetColumnsBuilder.AddComponentParameter(238, "Width", "150");
                                                // Shows the asset type's name only when AssetType is
                                                // set; otherwise the cell stays empty.
                                                assetColumnsBuilder.AddComponentParameter(239, "Template", (RenderFragment<object>)(AssetsName => typeBuilder =>
                                                {
                                                    Assets assetItem = AssetsName as Assets;
                                                    if (assetItem.AssetType != null)
                                                    {
                                                        typeBuilder.OpenElement(240, "div");
                                                        typeBuilder.AddContent(241, assetItem.AssetType.Name);
                                                        typeBuilder.CloseElement();
                                                    }
                                                }));
                                                assetColumnsBuilder.CloseComponent();

                                                assetColumnsBuilder.OpenComponent<GridColumn>(243);
                                                assetColumnsBuilder.AddComponentParameter(244, "Field", "FullAddress");
                                                assetColumnsBuilder.AddComponentParameter(245, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                assetColumnsBuilder.AddComponentParameter(246, "Uid", "AddressColumn");
                                                assetColumnsBuilder.AddComponentParameter(247, "HeaderText", GetRenamedField("Address", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "FullAddress"));
                                                assetColumnsBuilder.AddComponentParameter(248, "Width", "300");
                                                assetColumnsBuilder.CloseComponent();
                                            }));
                                            assetGridBuilder.CloseComponent();
                                        }));
                                        // Captured here; EditAssetClicked and the column headers
                                        // above read this reference.
                                        contentBuilder.AddComponentReferenceCapture(249, value => assetsDataGrid = (SfGrid<Assets>)value);
                                        contentBuilder.CloseComponent();
                                    }
                                }));
                                itemsBuilder.CloseComponent();
                            }
                        }));
                        accordionBuilder.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(250, value => assetslinkedExpander = (SfAccordion)value);
                    builder.CloseComponent();
                }
            }
        }
        builder.CloseElement();

        // Decorative bar drawn after the main container on every render.
        builder.AddMarkupContent(251, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
        // These styles apply to the whole document while the component is rendered: html and body
        // get full height with overflow hidden, and the ToastTop and ToastTopE classes colour the
        // toasts.
        builder.AddMarkupContent(252, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClasspropert {\n        max-width: 850px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
    }

    /// <summary>
    /// Clears the address rows and menu items and disposes the interop reference, the same steps as
    /// Dispose.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        // Once cleared, the Actions drop-down has no items if it renders again.
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Same steps as DisposeAsync: clears GridData when it exists, empties ActionItems and disposes
    /// the interop reference if one was created.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

}
