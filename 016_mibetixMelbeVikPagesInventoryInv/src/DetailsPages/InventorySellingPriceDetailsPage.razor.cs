/*
 * Shows a modal dialog that creates or edits one selling price of a stock item, saves it through
 * the HTTP API and keeps the stock's default-price link in step. A parent calls openDialog with
 * the stock and either an existing Stock_Prices or null. That call loads the price bands, sets
 * PageData and shows the dialog. HandleValidSubmit then checks that each band is used once, posts
 * or puts the price and puts the stock. The markup is built by hand in BuildRenderTree,
 * BuildDialogContent and BuildFormFields, which read PageData, _bands and the editing flag on
 * every render; results reach the parent only through the Action parameters.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using System.Text.Json;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Microsoft.JSInterop;

using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Popups;
using static System.Net.WebRequestMethods;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Spinner;
using FluentValidation;
using System.Linq;
using Syncfusion.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.SplitButtons;
using Accelist.FluentValidation.Blazor;
using Microsoft.AspNetCore.Components.Web;
using mibetix.UIComponents.Components.GenericControls.RenameField;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;

[Route("/Objects/InventoryPages/InventorySellingPriceDetailsPage")]
public class InventorySellingPriceDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Every request made on _httpClient in this class first awaits setToken on this service.
    /// </summary>
    [Inject] HttpService httpService { get; set; }
    [Inject] HttpClient _httpClient { get; set; }

    //Rename stuff

    [CascadingParameter(Name = "renameFields")]
    List<RenameField> renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    List<RegionalVocab> regionalVocab { get; set; }

    [Parameter]
    public bool isVisExp { get; set; } = false;

    /// <summary>
    /// Cascaded by the host layout. isEditing is copied into _isEditing in OnParametersSetAsync,
    /// and that copy is what the render code reads.
    /// </summary>
    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    /// <summary>
    /// Created once on first render and released by Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    private DotNetObjectReference<InventorySellingPriceDetailsPage> ObjectReference;
    /// <summary>
    /// Invoked with true only after a save has fully succeeded. The parent must supply it, because
    /// invoking a null delegate throws NullReferenceException.
    /// </summary>
    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; }

    /// <summary>
    /// Receives the expander checkbox state together with PanelGUID, so the parent can tell which
    /// panel changed.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// Captured only once canshowpricing has caused the dialog to render, so it stays null until
    /// editBand has run.
    /// </summary>
    PriceBandsDDDialog<PriceBands> priceBandsDDDialog;
    AlertDialog AlertDialogs;
    private string target { get; set; } = "#containerSpin";
    bool _isEditing { get; set; } = false;
    /// <summary>
    /// Captured only while the price-band dropdown is rendered, that is outside editing mode. It
    /// receives refreshed band lists after the band dialog closes.
    /// </summary>
    DropDownListFieldLong<PriceBands> bandsDD;
    /// <summary>
    /// The dialog is rendered with Visible false, so it appears only through ShowAsync in
    /// openDialog and is hidden by HideAsync after a successful save.
    /// </summary>
    SfDialog DialogObjP;
    EditForm mainForm;
    SfCheckBox<bool?> expanderCheckbox;
    public Stock_Prices pageDataEntity;
    SfToast ToastObjE;
    SfSpinner SpinnerObj;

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
    public ILocalStorageService? localStorage { get; set; }
    /// <summary>
    /// The model bound to the EditForm and read by every field. openDialog replaces it with the
    /// price being edited or with a new Stock_Prices for the stock.
    /// </summary>
    public Stock_Prices PageData { get; set; } = new Stock_Prices();
    string ToastContent { get; set; } = "Succesfully Saved";
    string ToastContentE { get; set; } = "Error Saving";
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    public bool Checked { get; set; } = true;
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// The stock passed to openDialog. Its Stock_Prices are searched for duplicate bands, and it is
    /// sent as stk to /CreateStockPrice2.
    /// </summary>
    private Stock curS;
    bool isNew = false;
    /// <summary>
    /// Band of the existing price when the dialog was opened. On edit, the duplicate check runs
    /// only if the band now differs from it. It is cleared after a successful save.
    /// </summary>
    private long? roT;
    /// <summary>
    /// Default flag of the existing price when the dialog was opened. On save it is compared with
    /// the current flag to decide whether the stock's DefaultStockPriceID must change.
    /// </summary>
    private bool? isDE;

    public bool firstNameField { get; set; } = false;

    public bool isVisEx { get; set; } = false;
    /// <summary>
    /// The returned attributes are splatted onto the form's fieldset. In HTML, a disabled fieldset
    /// disables every control inside it, and an empty dictionary leaves the form editable.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> htmlAttributes = new Dictionary<string, object>();

        if (!permMethods.Permission.EditStock)
        {
            htmlAttributes.Add("disabled", true);
        }

        return htmlAttributes;
    }
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Forwards a rename notification from RenameFieldGen to the parent. The argument is ignored
    /// and true is always passed on.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
    }
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }


    private string textVal { get; set; }

    /// <summary>
    /// Fields call this on blur with their property name. NotifyFieldChanged makes the validator
    /// rerun that property's rules, and NotifyValidationStateChanged makes the messages redraw. A
    /// null name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var field2 = new FieldIdentifier(PageData, fieldN);
            if (field2.FieldName != null && field2.Model != null)
            {
                args.NotifyFieldChanged(field2);
                args.NotifyValidationStateChanged();
            }
        }
    }
    /// <summary>
    /// Runs on the SfDialog Closed event and tells the parent through dialogClosed, which must
    /// therefore be set.
    /// </summary>
    public async void diaClose(CloseEventArgs arsg)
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



    /// <summary>
    /// Resolves the navigation object from PageData.PriceBandIDRef rather than from args.
    /// FirstOrDefault leaves it null when the id is not in _bands.
    /// </summary>
    public async void VChange(long? args)
    {
        PageData.PriceBandIDRefNavigation = _bands.FirstOrDefault(x => x.PriceBandID == PageData.PriceBandIDRef);
        StateHasChanged();
    }

    public bool canshowpricing = false;

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// curS and the original band and default flag are captured before PageData is replaced.
    /// Dropdown sources are loaded in both branches before the dialog is shown, so the first render
    /// already has the bands. The dialog must have rendered once so that DialogObjP is captured.
    /// Being async void, the call cannot be awaited by the parent.
    /// </summary>
    public async void openDialog(Stock s,Stock_Prices ro)
    {
        curS = s;
        if(ro != null)
        {
            roT = ro.PriceBandIDRef;
            isDE = ro.IsDefaultStockPrice;
        }
        
       if (ro != null)
        {
            isNew = false;
            await setDataForPage(ro);
        }
        else
        {
            // A new price starts as not default, so saving leaves the stock's DefaultStockPriceID
            // alone unless the checkbox is ticked.
            isNew = true;
            await setDropdownSources();
            PageData = new Stock_Prices();
            PageData.StockID = s.StockID;
            PageData.Stock = s;
            
            PageData.IsDefaultStockPrice = false;
        }
        await DialogObjP.ShowAsync();
    }

    /// <summary>
    /// Steps run in a fixed order: the duplicate-band check, then the required-band check, then the
    /// price request, then the stock request. Any failure returns early and leaves the dialog open
    /// with PageData as entered.
    /// </summary>
    private async void HandleValidSubmit()
    {
        if (isNew)
        {
            // Example: if the stock already has prices for bands 1 and 2, a new price for band 2
            // is rejected here.
            if (PageData != null && curS.Stock_Prices.Any(sp => sp.PriceBandIDRef == PageData.PriceBandIDRef))
            {
                AlertDialogs.openDialog("Error", "Only one price per price band is allowed.");
                return;
            }
        }
        else
        {
            // Example: if a band-1 price is edited and left on band 1, the check is skipped. If it
            // is switched to 2 while a band-2 price exists, it is rejected. ReferenceEquals skips
            // the list entry that is the same instance as PageData.
            if(PageData.PriceBandIDRef != roT)
            {
                if (PageData != null && curS.Stock_Prices.Any(sp => !ReferenceEquals(sp, PageData) && sp.PriceBandIDRef == PageData.PriceBandIDRef))
                {
                    AlertDialogs.openDialog("Error", "Only one price per price band is allowed.");
                    return;
                }
            }

        }

        // Runs after the duplicate checks, so a missing band is reported only when no duplicate
        // was found first.
        if(PageData.PriceBandIDRef == null)
        {
            AlertDialogs.openDialog("Error", "Price Band is required.");
            return;
        }
        if (isNew)
        {
            await httpService.setToken();
            // One body carries both the stock and the new price. ReferenceHandler.Preserve writes
            // $id/$ref metadata, so object cycles between a stock and its prices are serialized as
            // references rather than followed until MaxDepth.
            var x = await _httpClient.PostAsJsonAsync("/CreateStockPrice2",
                new addPriceData
                {
                    stk = curS,
                    stkpr = PageData
                }
                , new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                    ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                    ,
                    MaxDepth = 128
                });
            // The response is read with the same Preserve options. An id of -1 is treated as a
            // failed create.
            long id = await x.Content.ReadFromJsonAsync<long>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
                ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                MaxDepth = 128
            });
            if (id == -1)
            {
                await ToastObjE.ShowAsync();
                return;
            }

            // Only an explicit true links the new price as the stock's default. False or null
            // leaves DefaultStockPriceID untouched.
            if(PageData.IsDefaultStockPrice != null)
            {
                if(PageData.IsDefaultStockPrice == true)
                {
                    PageData.Stock.DefaultStockPriceID = id;
                }
            }

            // In the create branch the stock is always put back after the price is created,
            // whether or not its default changed.
            await httpService.setToken();
            var y = await _httpClient.PutAsJsonAsync("/UpdateStock"
              , PageData.Stock
              , new JsonSerializerOptions
              {
                  PropertyNameCaseInsensitive = false
                  ,
                  ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                  ,
                  MaxDepth = 128
              }
              );
            var result = await y.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
                ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                MaxDepth = 128
            });
            if (result == false)
            {
                await ToastObjE.ShowAsync();
                return;
            }
        }
        else
        {
            await httpService.setToken();
            // Edit path: the changed price is put first, and its bool result decides whether the
            // stock is updated as well.
            var x = await _httpClient.PutAsJsonAsync("/UpdateStockPrice"
               , PageData
               , new JsonSerializerOptions
               {
                   PropertyNameCaseInsensitive = false
                   ,
                   ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                   ,
                   MaxDepth = 128
               }
               );
            var result = await x.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
                ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                MaxDepth = 128
            });
            if (result == false)
            {
                await ToastObjE.ShowAsync();
                return;
            }

            // Example: isDE true and the flag now false clears DefaultStockPriceID to null. isDE
            // null or false and the flag now true points it at this price's StockPriceID. An
            // unchanged flag leaves the stock's value as it was.
            if(isDE != PageData.IsDefaultStockPrice)
            {
                if(PageData.IsDefaultStockPrice == true)
                {
                    PageData.Stock.DefaultStockPriceID = PageData.StockPriceID;
                }
                else
                {
                    PageData.Stock.DefaultStockPriceID = null;
                }
            }

            await httpService.setToken();
            // The stock is put in every successful edit, even when the default link did not
            // change.
            var y = await _httpClient.PutAsJsonAsync("/UpdateStock"
               , PageData.Stock
               , new JsonSerializerOptions
               {
                   PropertyNameCaseInsensitive = false
                   ,
                   ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                   ,
                   MaxDepth = 128
               }
               );
            var result2 = await y.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
                ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                MaxDepth = 128
            });
            if (result2 == false)
            {
                await ToastObjE.ShowAsync();
                return;
            }
        }
        

        // Reached only when every request succeeded. The parent is notified, the remembered band
        // is cleared and the dialog is hidden.
        additionalDetailsCreated(true);
        roT = null;
        await DialogObjP.HideAsync();
        Console.WriteLine("OnValidSubmit");
    }

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    bool avoidSaveOnEnter = false;
    /// <summary>
    /// Attached to the form element, because EditForm passes unmatched parameters such as
    /// onkeypress through to the form it renders.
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
    [Parameter]
    public bool ExpanderChangedd { get; set; }

    [Parameter]
    public long selContact { get; set; } = 0;
    protected override async Task OnInitializedAsync()
    {
    }

    private async Task loadActionList()
    {
        StateHasChanged();
    }

    /// <summary>
    /// setPriceBands replaces _bands with a new collection, so that new instance is handed to the
    /// dropdown explicitly before the re-render.
    /// </summary>
    public async void priceBandsDialogClosed(bool args)
    {
        await setPriceBands();
        bandsDD.triggerBinding2(_bands);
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


    public ValidationMessage<Stock_Prices> valMessage;
    /// <summary>
    /// Loads the bands and then assigns PageData through setDataSources. It always returns true.
    /// </summary>
    public async Task<bool> setDataForPage(Stock_Prices selectedInventory)
    {
        await setDataSources(selectedInventory);
        return true;
    }

    /// <summary>
    /// Copies the cascaded editing flag each time parameters are set, so switching layout edit mode
    /// swaps the inputs for rename controls on the next render.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }


    /// <summary>
    /// Bands are awaited before PageData is assigned, so the following render can look up the
    /// chosen band's markup setting.
    /// </summary>
    public async Task<bool> setDataSources(Stock_Prices selectedContacts)
    {
        await setDropdownSources();
        PageData = selectedContacts;

        StateHasChanged();
        return true;
    }

    public async Task<bool> setDropdownSources()
    {
        await setPriceBands();
        return true;
    }
    /// <summary>
    /// isVisEx is toggled on every change, but the parent is notified only when the checkbox
    /// reports a non-null state.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;

        if (args.Checked != null)
        {
            expanderChanged(args.Checked.Value,PanelGUID);
        }
        StateHasChanged();
    }

    /// <summary>
    /// Runs its body on the first render only. The skeleton shown by BuildDialogContent stays up
    /// for at least 1500 ms, and then notloaded is cleared. StateHasChanged is needed because
    /// changes made after a render are not drawn automatically.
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
            await Task.Delay(1500);
            notloaded = false;


            StateHasChanged();
        }

    }

    public async void setFocused(bool args)
    {
    }
    bool selDD = false;

    public bool isLookingUp = false;

    public bool CanRenderDetails = false;


    int?[] selectVals;

    /// <summary>
    /// Two-step open: setting canshowpricing and rendering makes PriceBandsDDDialog exist and
    /// captures its reference. The 1000 ms wait gives that render time to finish before openDialog
    /// is called on it.
    /// </summary>
    public async void editBand(string args)
    {
        canshowpricing = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        priceBandsDDDialog.openDialog(_bands);

        StateHasChanged();
    }

    /// <summary>
    /// Does the same reload and rebinding as priceBandsDialogClosed, but without requesting a
    /// render.
    /// </summary>
    public async void stockcategoryDialogClosed(bool args)
    {
        await setPriceBands();
        bandsDD.triggerBinding2(_bands);
    }

    /// <summary>
    /// Fetches all price bands with the same Preserve options used elsewhere and wraps them in a
    /// new ObservableCollection. A new CancellationToken is the none token, so this request is
    /// never cancelled from here.
    /// </summary>
    public async Task setPriceBands()
    {
        await httpService.setToken();
        CancellationToken ct = new CancellationToken();
        var rtemp = await _httpClient.GetFromJsonAsync<List<PriceBands>>("/GetPriceBands",
        new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false
            ,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
            ,
            MaxDepth = 128
        }
        ,ct);
        _bands =
          new ObservableCollection<PriceBands>(rtemp);
    }

    /// <summary>
    /// Releases the interop reference without clearing ActionItems.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public string defVal = "";
    public string nameOfString = "";

    public bool notloaded { get; set; } = true;

    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Sequence numbers are fixed literals tied to source position, so the renderer's diff can
    /// match frames between renders even when the conditional blocks are skipped.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The error toast, captured as ToastObjE, is shown whenever a create or update request
        // reports failure.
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
                animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                animationBuilder.AddComponentParameter(14, "Effect", ToastEffect.FadeOut);
                animationBuilder.CloseComponent();
            }));
            toastBuilder.CloseComponent();
            toastBuilder.OpenComponent<ToastPosition>(15);
            toastBuilder.AddComponentParameter(16, "X", "Right");
            toastBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(17, r => ToastObjE = (SfToast)r);
        builder.CloseComponent();

        // The band-editing dialog is rendered only after editBand has set canshowpricing, and it
        // stays rendered from then on.
        if (canshowpricing)
        {
            builder.OpenComponent<PriceBandsDDDialog<PriceBands>>(18);
            builder.AddComponentParameter(19, "dialogClosed", new Action<bool>(priceBandsDialogClosed));
            builder.AddComponentReferenceCapture(20, r => priceBandsDDDialog = (PriceBandsDDDialog<PriceBands>)r);
            builder.CloseComponent();
        }

        // Captured as AlertDialogs, it shows the duplicate-band and required-band errors raised in
        // HandleValidSubmit.
        builder.OpenComponent<AlertDialog>(21);
        builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(23, r => AlertDialogs = (AlertDialog)r);
        builder.CloseComponent();

        builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>");
        builder.OpenComponent<SfSpinner>(25);
        builder.AddComponentParameter(26, "Size", "80");
        builder.AddComponentParameter(27, "ChildContent", (RenderFragment)(spinnerBuilder =>
        {
            spinnerBuilder.OpenComponent<SpinnerTemplates>(28);
            spinnerBuilder.AddComponentParameter(29, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<CubeLoader>(30);
                templateBuilder.CloseComponent();
            }));
            spinnerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(31, r => SpinnerObj = (SfSpinner)r);
        builder.CloseComponent();

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "id", "targetInventorySellingPriceDetailsPage");
        // The modal that holds the form. Width and height are fixed here, and the dialog is
        // centred through DialogPositionData.
        builder.OpenComponent<SfDialog>(34);
        builder.AddComponentParameter(35, "ZIndex", 999d);
        builder.AddComponentParameter(36, "Width", "600px");
        builder.AddComponentParameter(37, "Height", "100%");
        builder.AddComponentParameter(38, "Visible", false);
        builder.AddComponentParameter(39, "IsModal", true);
        builder.AddComponentParameter(40, "ShowCloseIcon", true);
        builder.AddComponentParameter(41, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogEvents>(42);
            dialogBuilder.AddComponentParameter(43, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
            dialogBuilder.CloseComponent();
            dialogBuilder.OpenComponent<DialogTemplates>(44);
            dialogBuilder.AddComponentParameter(45, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddMarkupContent(46, "<div style=\"text-align: left;font-weight:350;\">Edit Inventory Price</div>");
            }));
            // The method group is converted to a RenderFragment, so the content is rebuilt from
            // the current PageData, notloaded and _bands whenever the dialog re-renders.
            dialogBuilder.AddComponentParameter(47, "Content", (RenderFragment)BuildDialogContent);
            dialogBuilder.CloseComponent();
            dialogBuilder.OpenComponent<DialogPositionData>(48);
            dialogBuilder.AddComponentParameter(49, "X", "center");
            dialogBuilder.AddComponentParameter(50, "Y", "center");
            dialogBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(51, r => DialogObjP = (SfDialog)r);
        builder.CloseComponent();
        builder.CloseElement();

        // These style rules are emitted as a global style element, so they apply to the whole
        // page, not just this dialog.
        builder.AddMarkupContent(52, @"<style>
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

        .DialogClassSP {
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
    /// Shows a skeleton until OnAfterRenderAsync has cleared notloaded. After that it renders the
    /// EditForm bound to PageData, with the FluentValidator inside the form fields.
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
        builder.AddComponentParameter(2, "Model", PageData);
        builder.AddComponentParameter(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
        builder.AddComponentParameter(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
        builder.AddComponentParameter(5, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
        // The EditContext passed to the child content is not used. The fields get it through their
        // own blur callbacks into setMessageStore.
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormFields(formBuilder)));
        builder.AddComponentReferenceCapture(7, r => mainForm = (EditForm)r);
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the band dropdown, the price or markup fields and the default checkbox. In editing
    /// mode each of them is replaced by a rename control, but only for admins.
    /// </summary>
    private void BuildFormFields(RenderTreeBuilder builder)
    {
        // Example: with bands {3: UseMarkup true, 4: UseMarkup null} and PriceBandIDRef 4,
        // bandWithoutMarkup is true, because any value other than true counts as no markup. With 3
        // it is false.
        bool bandSelected = PageData.PriceBandIDRef.HasValue && _bands.Count > 0;
        bool bandWithoutMarkup = bandSelected && _bands.Any(x => x.PriceBandID == PageData.PriceBandIDRef && x.UseMarkup != true);

        builder.OpenElement(0, "fieldset");
        builder.AddMultipleAttributes(1, DisableFormFunction());
        builder.OpenComponent<FluentValidator>(2);
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "container-fluid");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row mt-3");
        if (!_isEditing)
        {
            builder.OpenComponent<DropDownListFieldLong<PriceBands>>(7);
            builder.AddComponentParameter(8, "entityType", PageData.GetType());
            builder.AddComponentParameter(9, "Disabled", permMethods.Permission.EditStock);
            builder.AddComponentParameter(10, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(11, "renameFields", renameFields);
            builder.AddComponentParameter(12, "editCalled", new Action<string>(editBand));
            builder.AddComponentParameter(13, "nameOfString", "PriceBandIDRef");
            builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<long?>(this, VChange));
            builder.AddComponentParameter(15, "DataSource", _bands);
            builder.AddComponentParameter(16, "itemText", "BandName");
            builder.AddComponentParameter(17, "itemValue", "PriceBandID");
            builder.AddComponentParameter(18, "focussedPassMS", new Action<bool>(setFocusedStockCat));
            builder.AddComponentParameter(19, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(20, "defaultNameOfString", "Price Band");
            builder.AddComponentParameter(21, "CustomDropDownValue", PageData.PriceBandIDRef);
            // Two-way binding: the dropdown writes the chosen id straight into PageData, and
            // VChange then resolves the matching band object.
            builder.AddComponentParameter(22, "CustomDropDownValueChanged", EventCallback.Factory.Create<long?>(this, value => PageData.PriceBandIDRef = value));
            builder.AddComponentReferenceCapture(23, r => bandsDD = (DropDownListFieldLong<PriceBands>)r);
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            AddRenameField(builder, 24, "Price Band", "PriceBandIDRef");
        }

        // The price input appears only for a band without markup when the price's own UseMarkup is
        // exactly false. A null UseMarkup, a markup band or no band selected all show the
        // explanatory text instead.
        if (bandWithoutMarkup && PageData.UseMarkup == false)
        {
            if (!_isEditing)
            {
                builder.OpenComponent<NumericFieldCurrency>(25);
                builder.AddComponentParameter(26, "entityType", PageData.GetType());
                builder.AddComponentParameter(27, "Disabled", permMethods.Permission.EditStock);
                builder.AddComponentParameter(28, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(29, "renameFields", renameFields);
                builder.AddComponentParameter(30, "nameOfString", "SellingPrice");
                builder.AddComponentParameter(31, "defaultNameOfString", "Price");
                builder.AddComponentParameter(32, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(33, "CustomNumericValue", PageData.SellingPrice);
                builder.AddComponentParameter(34, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => PageData.SellingPrice = value));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                AddRenameField(builder, 35, "Price", "SellingPrice");
            }
        }
        else
        {
            builder.AddMarkupContent(36, "<div>Selected price band has markup, therefore sales price will equal the cost price plus the markup.</div>");
        }
        builder.CloseElement();

        // The markup percentage and the UseMarkup checkbox appear only for bands without markup.
        // Ticking the checkbox hides the price input on the next render.
        if (bandWithoutMarkup)
        {
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "row mt-3");
            if (!_isEditing)
            {
                builder.OpenComponent<NumericFieldDecimal>(39);
                builder.AddComponentParameter(40, "entityType", PageData.GetType());
                builder.AddComponentParameter(41, "Disabled", permMethods.Permission.EditStock);
                builder.AddComponentParameter(42, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(43, "renameFields", renameFields);
                builder.AddComponentParameter(44, "nameOfString", "JobMarkup");
                builder.AddComponentParameter(45, "defaultNameOfString", "Price Markup %");
                builder.AddComponentParameter(46, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(47, "CustomNumericValue", PageData.JobMarkup);
                builder.AddComponentParameter(48, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => PageData.JobMarkup = value));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                AddRenameField(builder, 49, "Price Markup %", "JobMarkup");
            }

            if (!_isEditing)
            {
                builder.OpenComponent<CheckBoxField>(50);
                builder.AddComponentParameter(51, "entityType", PageData.GetType());
                builder.AddComponentParameter(52, "Disabled", permMethods.Permission.EditStock);
                builder.AddComponentParameter(53, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(54, "renameFields", renameFields);
                builder.AddComponentParameter(55, "nameOfString", "UseMarkup");
                builder.AddComponentParameter(56, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(57, "defaultNameOfString", "Use Stock Price Markup");
                builder.AddComponentParameter(58, "CustomCheckBoxValue", PageData.UseMarkup);
                builder.AddComponentParameter(59, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.UseMarkup = value));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                AddRenameField(builder, 60, "Use Stock Price Markup", "UseMarkup");
            }
            builder.CloseElement();
        }

        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "row mt-3");
        if (!_isEditing)
        {
            builder.OpenComponent<CheckBoxField>(63);
            builder.AddComponentParameter(64, "entityType", PageData.GetType());
            builder.AddComponentParameter(65, "Disabled", permMethods.Permission.EditStock);
            builder.AddComponentParameter(66, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(67, "renameFields", renameFields);
            builder.AddComponentParameter(68, "nameOfString", "IsDefaultStockPrice");
            builder.AddComponentParameter(69, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(70, "defaultNameOfString", "Default");
            builder.AddComponentParameter(71, "CustomCheckBoxValue", PageData.IsDefaultStockPrice);
            builder.AddComponentParameter(72, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.IsDefaultStockPrice = value));
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            AddRenameField(builder, 73, "Default", "IsDefaultStockPrice");
        }
        builder.CloseElement();

        builder.CloseElement();

        // The validation summary and the submit button appear only outside editing mode.
        // Submitting runs validation first and reaches HandleValidSubmit only when the model is
        // valid.
        if (!_isEditing)
        {
            builder.OpenComponent<ValidationSummary>(74);
            builder.CloseComponent();
            builder.AddMarkupContent(75, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
        }
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives the inner frames their own sequence space. The fixed numbers 0 to 8 can
    /// therefore repeat on every call, while each caller passes its own distinct sequence.
    /// </summary>
    private void AddRenameField(RenderTreeBuilder builder, int sequence, string defaultValue, string fieldName)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-md");
        builder.OpenComponent<RenameFieldGen>(2);
        builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
        builder.AddComponentParameter(4, "entityType", PageData.GetType());
        builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
        builder.AddComponentParameter(6, "renameFields", renameFields);
        builder.AddComponentParameter(7, "defaultValue", defaultValue);
        builder.AddComponentParameter(8, "nameOfString", fieldName);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }


    #region Dispose

    /// <summary>
    /// Source for the band dropdown and the markup lookups in BuildFormFields. It starts empty and
    /// is replaced as a whole by setPriceBands.
    /// </summary>
    public ObservableCollection<PriceBands> _bands { get; set; } = new ObservableCollection<PriceBands>();

    /// <summary>
    /// Clears the action items and releases the interop reference created on first render.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Does the same cleanup as DisposeAsync.
    /// </summary>
    public async void Dispose()
    {
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }
    #endregion
}
