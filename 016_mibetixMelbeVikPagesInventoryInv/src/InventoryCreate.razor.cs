/*
 * Shows a modal product-creation dialog, fills it with a stock template and reference lists from
 * the server, and posts the finished item back. On first render the component fetches company
 * details, guide popups and a set of feature flags, then swaps a skeleton for the form. A parent
 * then calls openDialog, which opens the dialog and loads the template, units and categories. It
 * also trims the offered stock types by feature flag and subscription, and applies any preset
 * values the caller passed. Saving runs through the EditForm into HandleValidSubmit, which posts
 * to /CreateStock and hands the returned Stock to contactCreated. Units and categories can be
 * edited in child dialogs, after which their lists are reloaded and pushed back into the
 * dropdowns.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    /// <summary>
    /// Makes the component reachable at this path as well as usable as a child dialog inside
    /// another page.
    /// </summary>
    [Route("/Objects/InventoryPages/InventoryCreate")]
    public class InventoryCreate : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Private members

        /// <summary>
        /// Created on the first render and released by both dispose paths; it is null until that
        /// first render, hence the null checks there.
        /// </summary>
        DotNetObjectReference<InventoryCreate>? ObjectReference = null;
        #region UIElements
        /// <summary>
        /// Captured from the first overlay spinner in the dialog body. HandleValidSubmit shows it
        /// while the save request runs and checks for null, because the reference only exists once
        /// the dialog content has rendered.
        /// </summary>
        SfSpinner? SpinnerObj;
        SfSpinner? SpinnerObjS;
        UIComponents.Components.GenericControls.TextBox.DropDownListFieldNN<StockTypeL>? invTitleDD;


        /// <summary>
        /// Captured only when the company's industry is builder, because the category dropdown is
        /// rendered only then; stockcategoryDialogClosed uses it to push a reloaded category list
        /// into the dropdown.
        /// </summary>
        UIComponents.Components.GenericControls.TextBox.DropDownListField<StockCategory>? invCatDD;




        UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<StockCategory> stockcategoryDialog = default!;


        /// <summary>
        /// Captured from the units dropdown. unitsDialogClosed hands it the freshly loaded
        /// _Measures, because setUnits replaces the collection instance rather than refilling it.
        /// </summary>
        UIComponents.Components.GenericControls.TextBox.DropDownListField<MiniUOM>? invUnits;
        /// <summary>
        /// The outer SfDialog, rendered with Visible false; openDialog shows it and a successful
        /// save hides it.
        /// </summary>
        Syncfusion.Blazor.Popups.SfDialog? DialogObj;
        EditForm? mainForm;
        Type? curType;
        /// <summary>
        /// Assigned only by the reference capture in BuildRenderTree, and that capture runs only
        /// once canRenderUnits is true, so the field is null before editStatus has run.
        /// </summary>
        private UnitsDDDialog<UnitOfMeasure> unitsDDDialog;

        #endregion
        #endregion

        /// <summary>
        /// Holds the template stock returned by /CreateNewStockItem; openDialog then points
        /// PageData at the same object, so edits through the form land here too.
        /// </summary>
        public Stock pageDataEntity;
        public string Xvalue;
        public string Yvalue;

        /// <summary>
        /// Each request in this class is preceded by a call to httpService.setToken, including the
        /// ones made one after another in OnAfterRenderAsync.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Both cascaded lists are passed unchanged to each field component in the form, together
        /// with the entity type and the property name.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Data source of the units dropdown. It starts empty and setUnits replaces it with a new
        /// collection on each load.
        /// </summary>
        public ObservableCollection<MiniUOM> _Measures { get; set; } = new();

        #region Parameters
        /// <summary>
        /// Invoked after a save with true and the Stock the server returned.
        /// </summary>
        [Parameter]
        public Action<bool, Stock> contactCreated { get; set; }
        [Parameter]
        public ProfileData profileData { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Inject]
        GuideMethodsLogProductCreate gm { get; set; }

        /// <summary>
        /// Stacking order for the dialog. Guide popups receive one more than this as text, e.g. a
        /// zindex of 1000 gives the guides "1001".
        /// </summary>
        [Parameter]
        public double zindex { get; set; }
        public bool firstNameField { get; set; } = true;
        /// <summary>
        /// Starts as an empty Stock so the EditForm has a model before openDialog replaces it with
        /// the server template; every field binding writes into whichever object PageData holds at
        /// the time.
        /// </summary>
        public Stock PageData { get; set; } = new Stock();
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Raised by diaClosed, which is wired to the SfDialog Closed event.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Raised as the last step of both Dispose and DisposeAsync.
        /// </summary>
        [Parameter]
        public Action<bool> dialogDisposed { get; set; }

        #endregion
        /// <summary>
        /// Declared async void, so the caller cannot await it: control returns at the first await
        /// and the dialog is visible before the template and lists arrive. The optional arguments
        /// preset the form: OrderCatID picks a category by name, initialStockT the stock type,
        /// searchname the name, code and description, units the measure, and cost and price the two
        /// prices.
        /// </summary>
        public async void openDialog(string? OrderCatID = null, bool? isMini = false, int? initialStockT = null, string searchname = null, int? units = null, decimal? cost = null, decimal? price = null, decimal? margin=null)
        {


            // isMini must not be passed as null explicitly, because .Value is read directly; its
            // default of false covers callers that omit it.
            isMinis = isMini.Value;
            // Shown first, so the dialog appears while the requests below are still pending and
            // the form shows whatever PageData held before.
            await DialogObj.ShowAsync();
            // Empties the collections the dropdowns are currently bound to, so entries from a
            // previous opening do not stay visible while the reload is pending; setDropDowns then
            // replaces both with new collections.
            _Measures.Clear();

            _cats.Clear();
            await httpService.setToken();
            // The server builds the new item, including its StockTypesCollection. Preserve
            // reference handling lets the reader resolve $id and $ref metadata in the payload, and
            // every request in this class uses these same serializer options.
            pageDataEntity = await _httpClient.GetFromJsonAsync<Stock>("/CreateNewStockItem", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            // Units and categories must be loaded before the OrderCatID lookup further down,
            // because that lookup searches _cats.
            await setDropDowns(PageData);
            PageData = pageDataEntity;

            if (cost != null)
            {
                PageData.Cost = cost;
            }
            // The category is reset to 0 here and set again only if OrderCatID matches a loaded
            // category.
            PageData.StockCategoryID = 0;

            // DimensionMeasure takes the units argument when one is given and 0 otherwise; that
            // value is what the units dropdown shows as selected.
            if (units != null)
            {
                PageData.DimensionMeasure = units;
            }
            else
            {
                PageData.DimensionMeasure = 0;
            }
            // The selling price is held in TsellingPrice, not on Stock. It resets to 0 when no
            // price is given, so a reopened dialog does not keep the previous price.
            if (price != null)
            {
                TsellingPrice = price;
            }
            else
            {
                TsellingPrice = 0;
            }


            // The stock types offered come from the template. ID 4 is dropped while aistatus is
            // false; aistatus is static and set in OnAfterRenderAsync, so it reads false until
            // some instance has loaded it. When no item has the ID, FirstOrDefault yields null and
            // Remove leaves the collection as it was.
            _stockTypes = PageData.StockTypesCollection;
            if(aistatus==false)
            {
                _stockTypes.Remove(_stockTypes.FirstOrDefault(x=>x.ID==4));
            }


            await httpService.setToken();
            // The company record decides two things: subscription status 0 drops stock type 3
            // here, and an industry of builder shows the category dropdown in BuildRenderTree.
            company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            if (company != null && company.SubscriptionStatus == 0)
            {
                _stockTypes.Remove(_stockTypes.FirstOrDefault(x => x.ID == 3));
            }

            // Applied after the filtering above, so a caller can still preset a stock type that
            // was removed from the list.
            if (initialStockT != null)
            {
                PageData.StockType = initialStockT.Value;
            }
            // Takes the first category whose Name contains the text, compared case-sensitively;
            // e.g. "Tile" matches "Floor Tiles" but not "floor tiles". Categories with a null Name
            // are skipped, and an empty OrderCatID skips the lookup.
            if (OrderCatID != null && OrderCatID != "")
            {
                var reccat = _cats.Where(x => x.Name != null && x.Name.Contains(OrderCatID)).FirstOrDefault();
                if (reccat != null)
                {
                    PageData.StockCategoryID = reccat.StockCategoryID;
                }

            }
            // A search text seeds name, code and description at once. An empty string is not null,
            // so it still overwrites all three.
            if (searchname != null)
            {

                PageData.StockName = searchname;
                PageData.StockCode = searchname;
                PageData.StockDescription = searchname;
            }
            // Re-renders so the form binds to the newly assigned PageData and shows the trimmed
            // stock type list.
            StateHasChanged();
        }
        public async void createD()
        {

        }
        /// <summary>
        /// Runs on the units dropdown's edit action. The units dialog only exists in the render
        /// tree once canRenderUnits is true, so the flag is set and a render requested before the
        /// dialog is used. Outside Android and iOS a one-second wait follows before openDialog is
        /// called on the captured unitsDDDialog with the current _Measures.
        /// </summary>
        public async void editStatus(string args)
        {
            canRenderUnits = true;
            await InvokeAsync(StateHasChanged);
            if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
            {
                await Task.Delay(1000);
            }
            unitsDDDialog.openDialog(1, _Measures);
            StateHasChanged();

        }
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Each guide popup calls this with its argument when it opens. A new ScreenSizeJSInterop
        /// is created on every call, and JSscreen keeps the latest one, which DisposeAsync
        /// releases.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);

        }
        /// <summary>
        /// Replaces _Measures with a new collection rather than refilling it, so a dropdown holding
        /// the old instance keeps the old items until it is handed the new one, as
        /// unitsDialogClosed does.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();

            var mycars = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            _Measures = new ObservableCollection<MiniUOM>(mycars);


        }
        /// <summary>
        /// After the units dialog closes, reloads the list from the server and pushes it into the
        /// dropdown through triggerBinding2.
        /// </summary>
        public async void unitsDialogClosed(bool args)
        {
            await setUnits();
            invUnits.triggerBinding2(_Measures);
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            StateHasChanged();
        }

        public async void diagClosedAlert(bool args)
        {

        }
        //save item click
        private async void HandleValidSubmit()
        {

            // Reached through the EditForm's OnValidSubmit, so the FluentValidator has already
            // passed the model. The spinner covers the dialog body while saving, and the null
            // checks allow for a spinner that has not been captured yet.
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // On Android and iOS an empty or null product name is rejected with an alert, and the
            // spinner is hidden again before returning. On other platforms this check is skipped.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                if (PageData.StockName == null || PageData.StockName == "")
                {
                    AlertDialogs.openDialog("Name Required", "Product Name is required.");
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    return;
                }
            }


            // In compact mode the reference and description fields are not rendered, so both are
            // filled from the name before sending.
            if (isMinis)
            {
                PageData.StockCode = PageData.StockName;
                PageData.StockDescription = PageData.StockName;
            }
            //convert to 'createStocksModel' with number fields
            createStocksModel createstockM = new createStocksModel();
            // The request wraps the Stock together with selling price, quantity and margin, which
            // the form keeps in separate nullable fields. GetValueOrDefault turns an empty field
            // into 0: a blank quantity sends 0, and a quantity of 12 sends 12m, since a long
            // converts to decimal without loss.
            createstockM.c = PageData;
            createstockM.sellingPrice = System.Convert.ToDecimal(TsellingPrice.GetValueOrDefault());
            createstockM.quan = System.Convert.ToDecimal(Tquantity.GetValueOrDefault());
            createstockM.margin = System.Convert.ToDecimal(Tmargin.GetValueOrDefault());


            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // The server answers with the saved Stock, and that deserialized copy is what the
            // parent receives.
            HttpResponseMessage responsed = await _httpClient.PostAsJsonAsync("/CreateStock", createstockM, options);
            Stock returnedStock = await responsed.Content.ReadFromJsonAsync<Stock>(options);




            // The dialog is hidden before the parent is told, and the spinner is hidden last; the
            // parent gets true together with the server's copy of the item.
            await DialogObj.HideAsync();
            contactCreated(true, returnedStock);
            Console.WriteLine("OnValidSubmit");
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

        }
        /// <summary>
        /// Only logs; the validation messages themselves appear in the form's ValidationSummary.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");

        }
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Bound to the arrow button beside the reference field; copies the reference into the
        /// product name.
        /// </summary>
        public async void copyrefd()
        {

            PageData.StockName = PageData.StockCode;
        }
        /// <summary>
        /// Bound to the arrow button beside the name field; copies the name into the description.
        /// </summary>
        public async void copyrefdn()
        {

            PageData.StockDescription = PageData.StockName;

        }
        public async void setFocusedStockType(bool args)
        {



        }
        /// <summary>
        /// True until OnAfterRenderAsync finishes its first-render loads. While it is true, the
        /// dialog body shows a Skeleton instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Does its work only on the first render, issuing the requests one after another rather
        /// than in parallel.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                await httpService.setToken();
                compDetailsData detailsComp = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                // Empties the guide service's lists, then replaces guidesLocal with the popups for
                // this company's catalog and the product-create guide set.
                gm.guidesLocal.Clear();
                gm.guides.Clear();
                gm.guidesLocal = await gm.getAllGuidePopups(detailsComp.CompanyCatalog.ToString(), "GuideLogProductCreate");
                await httpService.setToken();
                // The flags are stored in static fields, so each load overwrites the values seen
                // by every instance of this component in the same process.
                invstatus = await _httpClient.GetFromJsonAsync<bool>("/GetInvoicingStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await httpService.setToken();
                eststatus = await _httpClient.GetFromJsonAsync<bool>("/GetEstimatesStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await httpService.setToken();
                projstatus = await _httpClient.GetFromJsonAsync<bool>("/GetProjectsStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await httpService.setToken();
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });


                await httpService.setToken();


                // aistatus feeds both openDialog, which drops stock type 4 while it is false, and
                // BuildRenderTree, which shows the margin field only while it is false.
                aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                await httpService.setToken();
                psstatus = await _httpClient.GetFromJsonAsync<bool>("/GetPSStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                await httpService.setToken();
                tsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetTSStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                await httpService.setToken();
                sostatus = await _httpClient.GetFromJsonAsync<bool>("/GetSOStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });




                // The form replaces the skeleton only after a further 1.5 second wait.
                // StateHasChanged is needed because a change made in OnAfterRenderAsync does not
                // trigger a render on its own.
                await Task.Delay(1500);
                notloaded = false;

                StateHasChanged();
            }
        }

        #region Stock Dropdown


        /// <summary>
        /// Category list for the builder dropdown and for the OrderCatID lookup; setCategories
        /// swaps in a new instance on each load.
        /// </summary>
        public ObservableCollection<StockCategory> _cats { get; set; } = new();
        /// <summary>
        /// Null until openDialog assigns the template's stock types after filtering them by feature
        /// flag and subscription.
        /// </summary>
        public ObservableCollection<StockTypeL> _stockTypes { get; set; }
        /// <summary>
        /// Static fields, so every instance of this component shares the values last loaded by any
        /// of them.
        /// </summary>
        private static bool invstatus;
        private static bool eststatus;
        private static bool projstatus;
        private static bool assstatus;
        private static bool aistatus;
        private static bool formsstatus;

        private static bool psstatus;
        private static bool tsstatus;
        private static bool repstatus;
        private static bool cpstatus;
        private static bool omstatus;
        private static bool sostatus;
        private static bool contstatus;
        /// <summary>
        /// Compact mode, set by openDialog. It hides the reference field, the description, the copy
        /// buttons and the margin field, and on save the name is copied into code and description.
        /// </summary>
        public bool isMinis { get; set; } = false;
        public Companies company { get; set; }
        /// <summary>
        /// Once true, the units dialog stays in the render tree, since nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool canRenderUnits { get; set; }


        /// <summary>
        /// Captured from the AlertDialog in the render tree; used by the mobile name check in
        /// HandleValidSubmit.
        /// </summary>
        AlertDialog AlertDialogs;
        /// <summary>
        /// Selling price, margin and quantity live outside Stock and are sent beside it in
        /// createStocksModel. The selling price field is shown only while the margin is null or 0.
        /// </summary>
        private decimal? Tmargin = null; private decimal? TsellingPrice = null;
        private long? Tquantity = null;
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }
    /// <summary>
    /// Loads units and then categories, one after the other, replacing both dropdown collections.
    /// </summary>
    public async Task setDropDowns(Stock d)
    {

        await setUnits();
        await setCategories();


    }
    #region Messagestores
    /// <summary>
    /// Passed to each field as blurredPassMS. The field hands back its EditContext and a property
    /// name, and this method marks that property of PageData as changed and raises the
    /// validation-state event, so listeners on the context re-check that one field. A null name is
    /// ignored.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {

        if (fieldN != null)
        {
            var field = new FieldIdentifier(PageData, fieldN);
            if (field.FieldName != null && field.Model != null)
            {
                args.NotifyFieldChanged(field);
                args.NotifyValidationStateChanged();

            }
        }
    }
    #endregion
    public async void setFocused(bool args)
    {


    }
    public void editSpare1Item(string args)
    {


    }
    public void editSpare2Item(string args)
    {


    }
    public void editSpare3Item(string args)
    {


    }
    public void editSpare4Item(string args)
    {


    }
    /// <summary>
    /// Replaces _cats with a new collection from the server. A dropdown holding the old instance
    /// needs the new one handed over, as stockcategoryDialogClosed does.
    /// </summary>
    public async Task setCategories()
    {

        await httpService.setToken();
        var mycars = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        _cats = new ObservableCollection<StockCategory>(mycars);

    }
    /// <summary>
    /// Edit action of the builder category dropdown; opens the category dialog with the current
    /// list and re-renders.
    /// </summary>
    public void editCategory(string args)
    {
        stockcategoryDialog.openDialog(1, _cats);
        StateHasChanged();

    }
    /// <summary>
    /// Reloads the categories after the category dialog closes and hands the new collection to the
    /// category dropdown.
    /// </summary>
    public async void stockcategoryDialogClosed(bool args)
    {
        await setCategories();

        invCatDD.triggerBinding2(_cats);
    }
    /// <summary>
    /// Reloads both units and categories.
    /// </summary>
    public async void diagClosed(bool args)
    {
        await setDropDowns(PageData);
    }

    /// <summary>
    /// Wired to the SfDialog Closed event; it tells the parent only when dialogClosed has been set.
    /// </summary>
    public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
    {
        if (dialogClosed != null)
            dialogClosed(true);
    }

    #endregion
    #region Disposable

    /// <summary>
    /// One reference per guide popup, numbered like the id each one is rendered with. Popups inside
    /// conditional blocks stay null if their block has never rendered, so disposal checks each one.
    /// </summary>
    UIComponents.Components.GenericControls.TextBox.GuideNotificationProductCreate? guideNot1;
    UIComponents.Components.GenericControls.TextBox.GuideNotificationProductCreate? guideNot2;
    UIComponents.Components.GenericControls.TextBox.GuideNotificationProductCreate? guideNot3;
    UIComponents.Components.GenericControls.TextBox.GuideNotificationProductCreate? guideNot4;
    UIComponents.Components.GenericControls.TextBox.GuideNotificationProductCreate? guideNot5;
    UIComponents.Components.GenericControls.TextBox.GuideNotificationProductCreate? guideNot6;
    /// <summary>
    /// Releases the object reference only.
    /// </summary>
    public async void DisposeOld()
    {

        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }
    /// <summary>
    /// Clears the stock type list, releases each captured guide popup, the latest JS interop helper
    /// and the object reference, then notifies the parent through dialogDisposed.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        _stockTypes.Clear();
        if (guideNot1 != null)
            await guideNot1.DisposeAsync();
        if (guideNot2 != null)
            await guideNot2.DisposeAsync();
        if (guideNot3 != null)
            await guideNot3.DisposeAsync();
        if (guideNot4 != null)
            await guideNot4.DisposeAsync();
        if (guideNot5 != null)
            await guideNot5.DisposeAsync();
        if (guideNot6 != null)
            await guideNot6.DisposeAsync();



        if (JSscreen != null)
            await JSscreen.DisposeAsync();

        if (ObjectReference != null)
            ObjectReference?.Dispose();

        if (dialogDisposed != null)
            dialogDisposed(true);
    }
    /// <summary>
    /// Synchronous counterpart of DisposeAsync with the same steps, except that JSscreen is not
    /// released here.
    /// </summary>
    public async void Dispose()
    {
        _stockTypes.Clear();
        if (guideNot1 != null)
            guideNot1.Dispose();
        if (guideNot2 != null)
            guideNot2.Dispose();
        if (guideNot3 != null)
            guideNot3.Dispose();
        if (guideNot4 != null)
            guideNot4.Dispose();
        if (guideNot5 != null)
            guideNot5.Dispose();
        if (guideNot6 != null)
            guideNot6.Dispose();


        if (ObjectReference != null)
            ObjectReference?.Dispose();

        if (dialogDisposed != null)
            dialogDisposed(true);
    }

    #endregion

    #region Layout
    /// <summary>
    /// Sequence numbers are fixed literals so the diff can match frames across renders, including
    /// frames inside if-blocks; a newly added frame needs a new unique number rather than a
    /// renumbering of the others.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The units dialog sits outside the main dialog and appears in the tree only after
        // editStatus sets canRenderUnits.
        if (canRenderUnits)
        {
            builder.OpenComponent<UnitsDDDialog<UnitOfMeasure>>(0);
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(unitsDialogClosed));
            builder.AddComponentReferenceCapture(2, value => unitsDDDialog = (UnitsDDDialog<UnitOfMeasure>)value);
            builder.CloseComponent();
        }
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "id", "targetInventoryCreate");
        // Alert used by the mobile name check; its close callback is diagClosedAlert.
        builder.OpenComponent<AlertDialog>(5);
        builder.AddComponentParameter(6, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(7, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();
        builder.AddMarkupContent(8, "\n\n\n    ");
        // Starts hidden and modal, 450px wide and 98% high. openDialog shows it and a successful
        // save hides it.
        builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(9);
        builder.AddComponentParameter(10, "ZIndex", zindex);
        builder.AddComponentParameter(11, "Height", "98%");
        builder.AddComponentParameter(12, "Width", "450px");
        builder.AddComponentParameter(13, "CssClass", "DDialogClassInveCreate");
        builder.AddComponentParameter(14, "Visible", false);
        builder.AddComponentParameter(15, "IsModal", true);
        builder.AddComponentParameter(16, "ShowCloseIcon", true);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(dialog =>
        {
            dialog.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(18);
            // Closed forwards to diaClosed, which notifies the parent; Created goes to createD.
            dialog.AddComponentParameter(19, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, new Action<Syncfusion.Blazor.Popups.CloseEventArgs>(diaClosed)));
            dialog.AddComponentParameter(20, "Created", EventCallback.Factory.Create<object>(this, new Action(createD)));
            dialog.CloseComponent();
            dialog.AddMarkupContent(21, "\n        ");
            dialog.OpenComponent<Syncfusion.Blazor.Popups.DialogAnimationSettings>(22);
            dialog.AddComponentParameter(23, "Effect", Syncfusion.Blazor.Popups.DialogEffect.SlideRight);
            dialog.AddComponentParameter(24, "Duration", 400d);
            dialog.CloseComponent();
            dialog.AddMarkupContent(25, "\n\n\n        ");
            dialog.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(26);
            dialog.AddAttribute(27, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(28, "<div style=\"text-align: left;font-weight:350;\">Create Product</div>");
            }));
            dialog.AddAttribute(29, "Content", (RenderFragment)(content =>
            {
                // Two overlay spinners with the same cube loader are rendered here; the first is
                // captured as SpinnerObj and is the one the save shows and hides.
                content.OpenComponent<SfSpinner>(30);
                content.AddComponentParameter(31, "Size", "80");
                content.AddComponentParameter(32, "ZIndex", "1500");
                content.AddComponentParameter(33, "CssClass", "e-spin-overlay");
                content.AddAttribute(34, "ChildContent", (RenderFragment)(spinner =>
                {
                    spinner.OpenComponent<SpinnerTemplates>(35);
                    spinner.AddAttribute(36, "Template", (RenderFragment)(loader =>
                    {
                        loader.OpenComponent<CubeLoader>(37);
                        loader.CloseComponent();
                    }));
                    spinner.CloseComponent();
                }));
                content.AddComponentReferenceCapture(38, value => SpinnerObj = (SfSpinner)value);
                content.CloseComponent();
                content.AddMarkupContent(39, "\n\n                ");
                content.OpenComponent<SfSpinner>(40);
                content.AddComponentParameter(41, "Size", "80");
                content.AddComponentParameter(42, "ZIndex", "1500");
                content.AddComponentParameter(43, "CssClass", "e-spin-overlay overlaybg");
                content.AddAttribute(44, "ChildContent", (RenderFragment)(spinner =>
                {
                    spinner.OpenComponent<SpinnerTemplates>(45);
                    spinner.AddAttribute(46, "Template", (RenderFragment)(loader =>
                    {
                        loader.OpenComponent<CubeLoader>(47);
                        loader.CloseComponent();
                    }));
                    spinner.CloseComponent();
                }));
                content.AddComponentReferenceCapture(48, value => SpinnerObjS = (SfSpinner)value);
                content.CloseComponent();
                // Until the first-render loads finish, a Skeleton stands in for the form, and the
                // return skips everything after it in this fragment.
                if (notloaded)
                {
                    content.OpenComponent<Skeleton>(49);
                    content.CloseComponent();
                    return;
                }
                // Model is whatever PageData holds during this render. OnValidSubmit runs
                // HandleValidSubmit, and OnInvalidSubmit only logs.
                content.OpenComponent<EditForm>(50);
                content.AddComponentParameter(51, "Model", PageData);
                content.AddComponentParameter(52, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                content.AddComponentParameter(53, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                content.AddAttribute(54, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    // Guide popups get one more than the dialog's zindex, passed as text, e.g.
                    // 1000 gives "1001".
                    string guideZIndex = (zindex + 1).ToString();

                    // Attaches validation to the form's EditContext, which setMessageStore
                    // notifies when a field is blurred.
                    form.OpenComponent<FluentValidator>(55);
                    form.CloseComponent();
                    // Reference row with a copy-down button; skipped in compact mode.
                    if (!isMinis)
                    {
                        form.OpenElement(56, "div");
                        form.AddAttribute(57, "class", "row");
                        form.OpenElement(58, "div");
                        form.AddAttribute(59, "class", "col");
                        form.AddAttribute(60, "id", "refproductc");
                        // Each field gets the entity type and property name plus a two-way
                        // binding: the value parameter carries the current value, and the Changed
                        // callback writes edits back into PageData.
                        form.OpenComponent<TextboxField>(61);
                        form.AddComponentParameter(62, "entityType", PageData.GetType());
                        form.AddComponentParameter(63, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(64, "renameFields", renameFields);
                        form.AddComponentParameter(65, "nameOfString", "StockCode");
                        form.AddComponentParameter(66, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        form.AddComponentParameter(67, "defaultNameOfString", "Reference");
                        form.AddComponentParameter(68, "CustomTextValue", PageData.StockCode);
                        form.AddComponentParameter(69, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.StockCode = value));
                        form.CloseComponent();
                        form.CloseElement();
                        form.AddMarkupContent(70, "\n\n\n                                ");
                        form.OpenElement(71, "div");
                        form.AddAttribute(72, "class", "col-4");
                        form.AddAttribute(73, "style", "padding-top: 20px;");
                        form.OpenComponent<SfButton>(74);
                        form.AddComponentParameter(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => copyrefd()));
                        // Keypresses on the button have their default prevented, and type button
                        // keeps a click from submitting the form.
                        form.AddEventPreventDefaultAttribute(76, "onkeypress", true);
                        form.AddComponentParameter(77, "type", "button");
                        form.AddComponentParameter(78, "CssClass", "e-success e-outline");
                        form.AddAttribute(79, "ChildContent", (RenderFragment)(icon =>
                        {
                            icon.AddMarkupContent(80, "<i class=\"fas fa-solid fa-arrow-down\"></i>");
                        }));
                        form.CloseComponent();
                        form.CloseElement();
                        form.CloseElement();
                    }
                    form.AddMarkupContent(81, "<div class=\"row mb-1\"><div style=\"color:white;text-decoration: underline;font-size: medium;font-weight: 200;\" class=\"mt-3 ml-3\"><i class=\"fa fa-asterisk mr-1 mt-1\" aria-hidden=\"true\" style=\"color: #4caf50;\"></i>Product Name\n                        </div></div>\n\n\n                        ");
                    form.OpenElement(82, "div");
                    form.AddAttribute(83, "class", "row mb-2");
                    // Guide 1 points at the name column by its element id, prodnamer, which is
                    // rendered right after it; its own child content is empty.
                    form.OpenComponent<GuideNotificationProductCreate>(84);
                    form.AddComponentParameter(85, "guideOpened", new Action<string>(scrollOpen));
                    form.AddComponentParameter(86, "targetID", "#prodnamer");
                    form.AddComponentParameter(87, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                    form.AddComponentParameter(88, "id", "1");
                    form.AddComponentParameter(89, "zind", guideZIndex);
                    form.AddAttribute(90, "ChildContent", (RenderFragment)(guide => { }));
                    form.AddComponentReferenceCapture(91, value => guideNot1 = (GuideNotificationProductCreate)value);
                    form.CloseComponent();
                    form.AddMarkupContent(92, "\n\n\n                               \n\n                                    ");
                    form.OpenElement(93, "div");
                    form.AddAttribute(94, "class", "col");
                    form.AddAttribute(95, "id", "prodnamer");
                    form.OpenComponent<TextboxField>(96);
                    form.AddComponentParameter(97, "entityType", PageData.GetType());
                    form.AddComponentParameter(98, "floatType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                    form.AddComponentParameter(99, "regionalVocab", regionalVocab);
                    form.AddComponentParameter(100, "renameFields", renameFields);
                    form.AddComponentParameter(101, "nameOfString", "StockName");
                    form.AddComponentParameter(102, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    form.AddComponentParameter(103, "defaultNameOfString", "Enter Product Name");
                    form.AddComponentParameter(104, "CustomTextValue", PageData.StockName);
                    form.AddComponentParameter(105, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.StockName = value));
                    form.CloseComponent();
                    form.CloseElement();
                    // Name-to-description copy button; skipped in compact mode.
                    if (!isMinis)
                    {
                        form.OpenElement(106, "div");
                        form.AddAttribute(107, "class", "col-4");
                        form.AddAttribute(108, "style", "padding-top: 20px;");
                        form.OpenComponent<SfButton>(109);
                        form.AddComponentParameter(110, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => copyrefdn()));
                        form.AddEventPreventDefaultAttribute(111, "onkeypress", true);
                        form.AddComponentParameter(112, "type", "button");
                        form.AddComponentParameter(113, "CssClass", "e-success e-outline");
                        form.AddAttribute(114, "ChildContent", (RenderFragment)(icon =>
                        {
                            icon.AddMarkupContent(115, "<i class=\"fas fa-solid fa-arrow-down\"></i>");
                        }));
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    form.CloseElement();
                    // Multi-line description field; skipped in compact mode, where saving copies
                    // the name into it instead.
                    if (!isMinis)
                    {
                        form.OpenComponent<TextboxField>(116);
                        form.AddComponentParameter(117, "entityType", PageData.GetType());
                        form.AddComponentParameter(118, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(119, "isMultiLine", true);
                        form.AddComponentParameter(120, "renameFields", renameFields);
                        form.AddComponentParameter(121, "nameOfString", "StockDescription");
                        form.AddComponentParameter(122, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        form.AddComponentParameter(123, "defaultNameOfString", "Description");
                        form.AddComponentParameter(124, "CustomTextValue", PageData.StockDescription);
                        form.AddComponentParameter(125, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.StockDescription = value));
                        form.CloseComponent();
                    }
                    // Guide 2 wraps the stock type dropdown. The dropdown gets canEdit false,
                    // unlike the units dropdown, and its data source is the filtered _stockTypes.
                    form.OpenComponent<GuideNotificationProductCreate>(126);
                    form.AddComponentParameter(127, "guideOpened", new Action<string>(scrollOpen));
                    form.AddComponentParameter(128, "targetID", "#selprodtype");
                    form.AddComponentParameter(129, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                    form.AddComponentParameter(130, "id", "2");
                    form.AddComponentParameter(131, "zind", guideZIndex);
                    form.AddAttribute(132, "ChildContent", (RenderFragment)(guide =>
                    {
                        guide.OpenElement(133, "div");
                        guide.AddAttribute(134, "id", "selprodtype");
                        guide.OpenComponent<DropDownListFieldNN<StockTypeL>>(135);
                        guide.AddComponentParameter(136, "entityType", PageData.GetType());
                        guide.AddComponentParameter(137, "regionalVocab", regionalVocab);
                        guide.AddComponentParameter(138, "renameFields", renameFields);
                        guide.AddComponentParameter(139, "canEdit", false);
                        guide.AddComponentParameter(140, "nameOfString", "StockType");
                        guide.AddComponentParameter(141, "DataSource", _stockTypes);
                        guide.AddComponentParameter(142, "itemText", "Text");
                        guide.AddComponentParameter(143, "itemValue", "ID");
                        guide.AddComponentParameter(144, "focussedPassMS", new Action<bool>(setFocusedStockType));
                        guide.AddComponentParameter(145, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        guide.AddComponentParameter(146, "defaultNameOfString", "Inventory Type");
                        guide.AddComponentParameter(147, "CustomDropDownValue", PageData.StockType);
                        // The chosen value writes PageData.StockType, which decides on the next
                        // render which quantity and price fields appear.
                        guide.AddComponentParameter(148, "CustomDropDownValueChanged", EventCallback.Factory.Create<int>(this, value => PageData.StockType = value));
                        guide.AddComponentReferenceCapture(149, value => invTitleDD = (DropDownListFieldNN<StockTypeL>)value);
                        guide.CloseComponent();
                        guide.CloseElement();
                    }));
                    form.AddComponentReferenceCapture(150, value => guideNot2 = (GuideNotificationProductCreate)value);
                    form.CloseComponent();
                    // The category picker appears only for companies whose Industry, lower-cased,
                    // is builder; its edit action opens the category dialog through editCategory.
                    if (company != null && company.Industry.ToLower() == "builder")
                    {
                        form.OpenElement(151, "div");
                        form.AddAttribute(152, "id", "selprodbuild");
                        form.OpenComponent<DropDownListField<StockCategory>>(153);
                        form.AddComponentParameter(154, "isAllowFiltering", true);
                        form.AddComponentParameter(155, "entityType", PageData.GetType());
                        form.AddComponentParameter(156, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(157, "renameFields", renameFields);
                        form.AddComponentParameter(158, "editCalled", new Action<string>(editCategory));
                        form.AddComponentParameter(159, "nameOfString", "StockCategoryID");
                        form.AddComponentParameter(160, "DataSource", _cats);
                        form.AddComponentParameter(161, "itemText", "Name");
                        form.AddComponentParameter(162, "itemValue", "StockCategoryID");
                        form.AddComponentParameter(163, "focussedPassMS", new Action<bool>(setFocusedStockType));
                        form.AddComponentParameter(164, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        form.AddComponentParameter(165, "defaultNameOfString", "Builders Categories");
                        form.AddComponentParameter(166, "CustomDropDownValue", PageData.StockCategoryID);
                        form.AddComponentParameter(167, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.StockCategoryID = value));
                        form.AddComponentReferenceCapture(168, value => invCatDD = (DropDownListField<StockCategory>)value);
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    // Editable units list; its edit action goes to editStatus, which mounts and
                    // opens the units dialog. DimensionMeasure is passed as int? for the dropdown
                    // value.
                    form.OpenComponent<DropDownListField<MiniUOM>>(169);
                    form.AddComponentParameter(170, "entityType", PageData.GetType());
                    form.AddComponentParameter(171, "canEdit", true);
                    form.AddComponentParameter(172, "regionalVocab", regionalVocab);
                    form.AddComponentParameter(173, "renameFields", renameFields);
                    form.AddComponentParameter(174, "editCalled", new Action<string>(editStatus));
                    form.AddComponentParameter(175, "nameOfString", "DimensionMeasure");
                    form.AddComponentParameter(176, "DataSource", _Measures);
                    form.AddComponentParameter(177, "itemText", "Name");
                    form.AddComponentParameter(178, "itemValue", "MeasureID");
                    form.AddComponentParameter(179, "focussedPassMS", new Action<bool>(setFocusedStockType));
                    form.AddComponentParameter(180, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    form.AddComponentParameter(181, "defaultNameOfString", "Units");
                    form.AddComponentParameter(182, "CustomDropDownValue", (int?)PageData.DimensionMeasure);
                    form.AddComponentParameter(183, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.DimensionMeasure = value));
                    form.AddComponentReferenceCapture(184, value => invUnits = (DropDownListField<MiniUOM>)value);
                    form.CloseComponent();
                    // Stock type 3 shows none of the quantity and price fields, and type 2 hides
                    // only quantity. For example, type 1 shows quantity, cost and selling price,
                    // the last only while the margin is empty or 0, plus margin outside compact
                    // mode while aistatus is false.
                    if (PageData.StockType != 3)
                    {
                        if (PageData.StockType != 2)
                        {
                            form.OpenComponent<NumericField>(185);
                            form.AddComponentParameter(186, "entityType", PageData.GetType());
                            form.AddComponentParameter(187, "regionalVocab", regionalVocab);
                            form.AddComponentParameter(188, "renameFields", renameFields);
                            form.AddComponentParameter(189, "nameOfString", "Quantity");
                            form.AddComponentParameter(190, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                            form.AddComponentParameter(191, "defaultNameOfString", "Quantity");
                            // Quantity binds to Tquantity rather than to Stock, and is sent as the
                            // quan field on save.
                            form.AddComponentParameter(192, "CustomNumericValue", Tquantity);
                            form.AddComponentParameter(193, "CustomNumericValueChanged", EventCallback.Factory.Create<long?>(this, value => Tquantity = value));
                            form.CloseComponent();
                        }
                        // Guide 3 wraps the cost field, which binds straight to PageData.Cost.
                        form.OpenComponent<GuideNotificationProductCreate>(194);
                        form.AddComponentParameter(195, "guideOpened", new Action<string>(scrollOpen));
                        form.AddComponentParameter(196, "targetID", "#prodcos");
                        form.AddComponentParameter(197, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                        form.AddComponentParameter(198, "id", "3");
                        form.AddComponentParameter(199, "zind", guideZIndex);
                        form.AddAttribute(200, "ChildContent", (RenderFragment)(guide =>
                        {
                            guide.OpenElement(201, "div");
                            guide.AddAttribute(202, "id", "prodcos");
                            guide.OpenComponent<NumericFieldDecimal>(203);
                            guide.AddComponentParameter(204, "entityType", PageData.GetType());
                            guide.AddComponentParameter(205, "regionalVocab", regionalVocab);
                            guide.AddComponentParameter(206, "renameFields", renameFields);
                            guide.AddComponentParameter(207, "nameOfString", "Cost");
                            guide.AddComponentParameter(208, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                            guide.AddComponentParameter(209, "defaultNameOfString", "Cost Price");
                            guide.AddComponentParameter(210, "CustomNumericValue", PageData.Cost);
                            guide.AddComponentParameter(211, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => PageData.Cost = value));
                            guide.CloseComponent();
                            guide.CloseElement();
                        }));
                        form.AddComponentReferenceCapture(212, value => guideNot3 = (GuideNotificationProductCreate)value);
                        form.CloseComponent();
                        // The selling price field disappears once a non-zero margin is entered and
                        // returns when the margin is cleared or set to 0; TsellingPrice keeps its
                        // value either way and is still sent on save.
                        if (!Tmargin.HasValue || Tmargin == 0)
                        {
                            form.OpenComponent<GuideNotificationProductCreate>(213);
                            form.AddComponentParameter(214, "guideOpened", new Action<string>(scrollOpen));
                            form.AddComponentParameter(215, "targetID", "#prodselp");
                            form.AddComponentParameter(216, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                            form.AddComponentParameter(217, "id", "4");
                            form.AddComponentParameter(218, "zind", guideZIndex);
                            form.AddAttribute(219, "ChildContent", (RenderFragment)(guide =>
                            {
                                guide.OpenElement(220, "div");
                                guide.AddAttribute(221, "id", "prodselp");
                                guide.OpenComponent<NumericFieldDecimal>(222);
                                guide.AddComponentParameter(223, "entityType", PageData.GetType());
                                guide.AddComponentParameter(224, "regionalVocab", regionalVocab);
                                guide.AddComponentParameter(225, "renameFields", renameFields);
                                guide.AddComponentParameter(226, "nameOfString", "Selling Price");
                                guide.AddComponentParameter(227, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                                guide.AddComponentParameter(228, "defaultNameOfString", "Selling Price");
                                guide.AddComponentParameter(229, "CustomNumericValue", TsellingPrice);
                                guide.AddComponentParameter(230, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TsellingPrice = value));
                                guide.CloseComponent();
                                guide.CloseElement();
                            }));
                            form.AddComponentReferenceCapture(231, value => guideNot4 = (GuideNotificationProductCreate)value);
                            form.CloseComponent();
                        }
                        // The margin field is shown only while aistatus is false and the form is
                        // not in compact mode; its hint tells the user that a negative value
                        // applies a discount.
                        if (!aistatus)
                        {
                            if (!isMinis)
                            {
                                form.OpenComponent<GuideNotificationProductCreate>(232);
                                form.AddComponentParameter(233, "guideOpened", new Action<string>(scrollOpen));
                                form.AddComponentParameter(234, "targetID", "#proddis");
                                form.AddComponentParameter(235, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                                form.AddComponentParameter(236, "id", "5");
                                form.AddComponentParameter(237, "zind", guideZIndex);
                                form.AddAttribute(238, "ChildContent", (RenderFragment)(guide =>
                                {
                                    guide.OpenElement(239, "div");
                                    guide.AddAttribute(240, "id", "proddis");
                                    guide.OpenComponent<NumericFieldDecimal>(241);
                                    guide.AddComponentParameter(242, "titleP", "To apply discount enter a negative value");
                                    guide.AddComponentParameter(243, "entityType", PageData.GetType());
                                    guide.AddComponentParameter(244, "regionalVocab", regionalVocab);
                                    guide.AddComponentParameter(245, "renameFields", renameFields);
                                    guide.AddComponentParameter(246, "nameOfString", "Margin %");
                                    guide.AddComponentParameter(247, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                                    guide.AddComponentParameter(248, "defaultNameOfString", "Margin/ Discount %");
                                    guide.AddComponentParameter(249, "CustomNumericValue", Tmargin);
                                    guide.AddComponentParameter(250, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Tmargin = value));
                                    guide.CloseComponent();
                                    guide.CloseElement();
                                }));
                                form.AddComponentReferenceCapture(251, value => guideNot5 = (GuideNotificationProductCreate)value);
                                form.CloseComponent();
                            }
                        }
                    }
                    // Lists every current validation message for the form.
                    form.OpenComponent<ValidationSummary>(252);
                    form.CloseComponent();
                    form.AddMarkupContent(253, "\n\n\n                        ");
                    // Guide 6 wraps a plain submit button, which submits the EditForm; the form
                    // validates and then calls HandleValidSubmit or HandleInValidSubmit. This
                    // guide opens at the top left, unlike the others.
                    form.OpenComponent<GuideNotificationProductCreate>(254);
                    form.AddComponentParameter(255, "guideOpened", new Action<string>(scrollOpen));
                    form.AddComponentParameter(256, "targetID", "#prodcret");
                    form.AddComponentParameter(257, "position", Syncfusion.Blazor.Popups.Position.TopLeft);
                    form.AddComponentParameter(258, "id", "6");
                    form.AddComponentParameter(259, "zind", guideZIndex);
                    form.AddAttribute(260, "ChildContent", (RenderFragment)(guide =>
                    {
                        guide.AddMarkupContent(261, "<button id=\"prodcret\" class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }));
                    form.AddComponentReferenceCapture(262, value => guideNot6 = (GuideNotificationProductCreate)value);
                    form.CloseComponent();
                }));
                content.AddComponentReferenceCapture(263, value => mainForm = (EditForm)value);
                content.CloseComponent();
            }));
            dialog.CloseComponent();
            dialog.AddMarkupContent(264, "\n        ");
            // Pins the dialog to the top right of the page, matching its slide-in-from-the-right
            // animation of 400 ms.
            dialog.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(265);
            dialog.AddComponentParameter(266, "X", "right");
            dialog.AddComponentParameter(267, "Y", "top");
            dialog.CloseComponent();
        }));
        // openDialog relies on this capture, so the component must have rendered once before
        // openDialog is called.
        builder.AddComponentReferenceCapture(268, value => DialogObj = (Syncfusion.Blazor.Popups.SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(269, "\n\n\n");
        // A style element in markup is not scoped to this component, so while it is rendered these
        // rules apply page-wide, including full height and hidden overflow on html and body.
        builder.AddMarkupContent(270, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n    .e-bigger .e-ddl-device .e-input-group input.e-input {\n        background-color: #161616;\n    }\n\n    .e-bigger .e-ddl-device .e-input-group {\n        background: #161616 !important;\n    }\n\n        .e-bigger .e-ddl-device .e-input-group .e-back-icon {\n            background: #161616;\n        }\n\n        .e-bigger .e-ddl-device .e-input-group .e-clear-icon {\n            background: #161616;\n        }\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassInventCre {\n        max-width: 450px;\n    }\n\n    .DDialogClassInveCreate .e-dlg-header-content {\n        background-color: #313536 !important;\n        margin: 4px;\n        border-bottom-right-radius: 17px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
    }
    #endregion



}
}
