/*
 * Shows the stock price lists held on the server in a grid inside a modal dialog, and from there
 * lets the user start a new import, open the update page for a list, delete a list after
 * confirming, or map builders groups to estimate item types. BuildRenderTree builds the whole UI
 * by hand and captures references to the child dialogs, and the event handlers later call methods
 * on those references. The first render loads item types, then price lists, then syncs cached
 * permissions with the server, and finally creates file reader references for drag-and-drop. Every
 * server call runs httpService.setToken first and uses the same JSON options.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsAuthCore;
using System.Runtime;
using Tewr.Blazor.FileReader;
using System.Data;
using System.Drawing;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Spinner;

namespace mibetix.MelbeVik.Pages.Importer
{
    [Route("/Importer/PriceListsPreImport")]
    public class PriceListsPreImport : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Created once at the end of the first render and disposed by Dispose, DisposeAsync and
        /// DisposeOld, each of which checks it for null first.
        /// </summary>
        private DotNetObjectReference<PriceListsPreImport> ObjectReference;

        [Inject]
        private HttpClient _httpClient { get; set; }

        public bool Checked { get; set; } = true;
        private bool isdisab = true;

        private SfDialog DialogObj;
        private FileLoadingDialog LoadingDialogs;

        bool DlgVisible = false;
        private EstTypeDDDialog<Orders_Item_Types> estTypeDDDialog;

        /// <summary>
        /// Toolbar items for the grid; "Search" shows the grid's search box, which uses the
        /// Contains, case-insensitive settings from RenderPriceListGrid.
        /// </summary>
        private List<string> Tool = new List<string>() { "Search"};

        /// <summary>
        /// Set by the reference capture in RenderPriceListGrid and null until the grid component
        /// has rendered; the spinner calls in the update and delete handlers use it directly.
        /// </summary>
        private Syncfusion.Blazor.Grids.SfGrid<StockPriceList> pricelistsDataGrid;


        private ElementReference dropTargetElement;
        private ElementReference dropTargetInput;

        /// <summary>
        /// Added to and removed from the class lists during drags; the style block in
        /// BuildRenderTree gives it an orange-red border and bold text.
        /// </summary>
        private const string dropTargetDragClass = "droptarget-drag";
        private const string dropTargetClass = "droptarget";
        /// <summary>
        /// Each drop zone starts with only the base class. Drag enter appends the drag class and
        /// drag leave or drop removes one copy, so after one enter DropClass yields "droptarget
        /// droptarget-drag". List.Remove removes only the first match, so each enter needs one
        /// matching leave or drop to return to the base class.
        /// </summary>
        private List<string> _dropClasses = new List<string> { dropTargetClass };
        private List<string> _ipdropClasses = new List<string> { dropTargetClass };
        /// <summary>
        /// Created on first render from the two element references; the clear, refresh and additive
        /// handlers all use them.
        /// </summary>
        private IFileReaderRef dropReference;
        private IFileReaderRef ipReference;
        /// <summary>
        /// Filled by RefreshFileList with the info of every file the matching reference currently
        /// holds; cleared on dispose.
        /// </summary>
        private List<IFileInfo> DropFileList { get; } = new List<IFileInfo>();
        private List<IFileInfo> IpFileList { get; } = new List<IFileInfo>();

        public AlertDialog AlertDialogs;
        private DropDownListField<Orders_Item_Types> assTypeDD;


        [Inject]
        private IFileReaderService fileReaderService { get; set; } = default!;

        private ImporterDialog<List<Stock>> ImporterDialogs;
        private PriceListsImport priceListsImport;
        /// <summary>
        /// Set to true by Down when the mouse is pressed on any grid link button.
        /// </summary>
        public bool Clicked = false;
        private bool isOpening = false;
        public StockPriceList selectedCont { get; set; } = new StockPriceList();

        private ConfirmDialog confirmDialog;
        /// <summary>
        /// Holds the ID of the list picked for deletion between EditDLClicked and the confirm
        /// callback, so a second Delete click before confirming replaces the target.
        /// </summary>
        private int priceListT;


        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Controls whether EstTypeDDDialog is in the render tree; editType sets it to true, and
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool renderacttype = false;

        [Inject]
        private NavigationManager navigation { get; set; }

        /// <summary>
        /// Cancelled when the loading dialog closes, if it has been set.
        /// </summary>
        private CancellationTokenSource? source;

        /// <summary>
        /// Grid data source. It is replaced as a whole on each reload and stays null until the
        /// first load finishes.
        /// </summary>
        public ObservableCollection<StockPriceList> PriceListsGridData { get; set; }


        protected override async Task OnInitializedAsync()
        {
        }


        /// <summary>
        /// Item types from the server; handed to the type dialog and pushed into the dropdown after
        /// that dialog closes.
        /// </summary>
        public ObservableCollection<Orders_Item_Types> _Types { get; set; } = new ObservableCollection<Orders_Item_Types>();

        /// <summary>
        /// Reloads the price lists before showing the dialog, so the grid shows the server's
        /// current state when it opens.
        /// </summary>
        public async void openDialog()
        {
            await SearchPriceLists();
            await this.DialogObj.ShowAsync();
        }

        private Color color1;

        private void NavigateBackClick()
        {
            navigation.NavigateTo("Importer/Importer");
        }

        /// <summary>
        /// When true, the render tree includes the importer dialog, whose closed callback appends
        /// its text to Outputs.
        /// </summary>
        public bool importdia = false;

        /// <summary>
        /// The argument is ignored; the handler only triggers a re-render.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            this.StateHasChanged();
        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Passed as the additive flag when drop events are registered again in OnAdditiveChange.
        /// </summary>
        private bool Additive { get; set; }

        /// <summary>
        /// Joins the current class list with spaces to give the drop zone's class attribute.
        /// </summary>
        private string DropClass => string.Join(" ", _dropClasses);

        private string IpDropClass => string.Join(" ", _ipdropClasses);

        [Inject]
        public Microsoft.AspNetCore.Components.NavigationManager uriHelper { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Both handlers only hide the dialog; the dialog's Close button is wired to OnCancelClick.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
        }

        private async void OnCancelClick()
        {
            await DialogObj.HideAsync();
        }


        /// <summary>
        /// Shows the grid spinner, then navigates to the import page with the list ID in the query
        /// string; for ID 42 the target is "/Importer/PriceListsImport?pricelistID=42".
        /// </summary>
        protected async void EditPLClicked(StockPriceList priceList)
        {
            await pricelistsDataGrid.ShowSpinnerAsync();
            uriHelper.NavigateTo("/Importer/PriceListsImport?pricelistID=" + priceList.StockPriceListID);
            await pricelistsDataGrid.HideSpinnerAsync();
        }


        /// <summary>
        /// Callback of the confirm dialog. Only a true result, the confirmed case, deletes
        /// anything. It posts the ID stored by EditDLClicked, reads back the server's boolean,
        /// hides the spinner and then reloads the lists so the grid shows the state after the
        /// delete.
        /// </summary>
        public async void diagClosedDel(bool args)
        {
            if (args == true)
            {
                await pricelistsDataGrid.ShowSpinnerAsync();

                stockPriceDelData std = new stockPriceDelData();
                std.plid = priceListT;

                await httpService.setToken();
                // Case-sensitive property matching with reference preservation, so $id/$ref
                // metadata is written and read; every call on this page uses these same settings.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var del = await _httpClient.PostAsJsonAsync<stockPriceDelData>("/DeletePriceList", std, options);
                bool deleteds = await del.Content.ReadFromJsonAsync<Boolean>(options);

                await pricelistsDataGrid.HideSpinnerAsync();

                await SearchPriceLists();
            }

        }

        /// <summary>
        /// Does not delete anything itself. It stores the ID and opens the confirm dialog, whose
        /// dialogClosed callback is wired to diagClosedDel in BuildRenderTree.
        /// </summary>
        protected async void EditDLClicked(StockPriceList priceList)
        {
            priceListT = priceList.StockPriceListID;
            confirmDialog.openDialog("Delete List", "Warning: are you sure you want to delete this price list?");    
        }

        /// <summary>
        /// Fetches all lists, wraps them in a new collection and re-renders; the result is always
        /// true. A JSON null body would reach the ObservableCollection constructor as null, and
        /// that constructor throws.
        /// </summary>
        private async Task<bool> SearchPriceLists()
        {
            List<StockPriceList> result = new List<StockPriceList>();
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            result = await _httpClient.GetFromJsonAsync<List<StockPriceList>>("/GetStockPriceLists", options);


            // A new collection instead of editing the old one, so the grid's DataSource parameter
            // gets a new reference on the next render.
            PriceListsGridData = new ObservableCollection<StockPriceList>(result);
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Runs its work once, after the first render, because the element references and captured
        /// child components are set only by then.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Types load before the lists so _Types is filled before any dialog that receives
                // it can be opened.
                await setTypes(); //sets item types

                await SearchPriceLists();


                // Cached permissions live in browser local storage under the key "perms".
                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var updates = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", options);

                // Fetches fresh permissions when nothing is cached or the server's last-update
                // time differs from the cached LastUpdated. When the two match, including both
                // null, the cached copy is posted back instead.
                if (perms == null || updates != perms.LastUpdated)
                {

                    await httpService.setToken();
                    var result = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", options);


                    // Caches the fresh permissions so the next first render can compare against
                    // the server's last-update time.
                    await localStorage.SetItemAsync("perms", result);
                }
                else
                {
                    await httpService.setToken();
                    var setPerms = await _httpClient.PostAsJsonAsync<PermissionsMini>("/setInitialPermissions", perms, options);
                    // Tells the server to use the cached permissions; the returned boolean is read
                    // but not checked.
                    bool setedperms = await setPerms.Content.ReadFromJsonAsync<Boolean>(options); //stores initial permissions

                }



                // Element references can be passed to the file reader only after rendering, which
                // is why this happens here and not during initialization.
                dropReference = fileReaderService.CreateReference(dropTargetElement);
                ipReference = fileReaderService.CreateReference(dropTargetInput);

                // Any exception from registering drop events is swallowed, so the object reference
                // below is still created.
                try
                {
                    await dropReference.RegisterDropEventsAsync();
                }
                catch
                {
                }

                ObjectReference = DotNetObjectReference.Create(this);

            }
        }




        /// <summary>
        /// Appends the dialog's text to Outputs; because string concatenation treats null as empty,
        /// the first call on a null Outputs with "x" gives "x".
        /// </summary>
        public async void diagClosed(string args)
        {
            Outputs += args;
            this.StateHasChanged();
        }

        /// <summary>
        /// Closes the loading dialog, cancels any operation tied to source, then re-renders.
        /// </summary>
        public async void diagClosedLoad(bool args)
        {
            this.LoadingDialogs.closeDialog();

            if (source != null)
                source.Cancel();

            StateHasChanged();
        }


        // Drop

        public async Task ClearDrop() {
            // Empties the drop input, then rebuilds DropFileList from what remains.
            await dropReference.ClearValue();
            await RefreshDropFileList();
        }

        /// <summary>
        /// Both refresh helpers share RefreshFileList and differ only in which reference and list
        /// they pass.
        /// </summary>
        private Task RefreshDropFileList() => RefreshFileList(dropReference, DropFileList);

        private Task RefreshIpFileList() => RefreshFileList(ipReference, IpFileList);

        public async Task ClearClick() {
            await ipReference.ClearValue();
            await RefreshIpFileList();
        }

        /// <summary>
        /// A drop ends the drag without a drag-leave event, so the drag class is removed here; the
        /// list is refreshed after the re-render.
        /// </summary>
        public async Task OnDrop(EventArgs e) {

            Output += "Dropped a file.";
            _dropClasses.Remove(dropTargetDragClass);
            StateHasChanged();
            await RefreshDropFileList();
        }

        /// <summary>
        /// Clears the list first, then adds the info of each file the reference holds in
        /// enumeration order, so repeated calls never pile up entries.
        /// </summary>
        private async Task RefreshFileList(IFileReaderRef reader, List<Tewr.Blazor.FileReader.IFileInfo> list)
        {
            list.Clear();
            foreach (IFileReference? fileReference in await reader.EnumerateFilesAsync()) {
                IFileInfo? fileInfo = await fileReference.ReadFileInfoAsync();
                list.Add(fileInfo);
            }

            StateHasChanged();
        }

        /// <summary>
        /// Switches the drop mode by unregistering and registering again with the new flag; the
        /// cast throws if the event value is not a bool.
        /// </summary>
        public async Task OnAdditiveChange(ChangeEventArgs e) {
            Additive = (bool)e.Value;
            await dropReference.UnregisterDropEventsAsync();
            await dropReference.RegisterDropEventsAsync(Additive);
        }

        private string Output { get; set; }

        public void OnDragEnter(EventArgs e) {
            _dropClasses.Add(dropTargetDragClass);
        }
        public void OnDragLeave(EventArgs e) {
            _dropClasses.Remove(dropTargetDragClass);
        }

        public void OnIpDragEnter(EventArgs e) {
            _ipdropClasses.Add(dropTargetDragClass);
        }
        public void OnIpDragLeave(EventArgs e) {
            _ipdropClasses.Remove(dropTargetDragClass);
        }

        /// <summary>
        /// The type dialog exists only while renderacttype is true. Setting the flag and
        /// re-rendering adds it to the tree and captures estTypeDDDialog, and the one-second wait
        /// gives that time to happen before openDialog uses the reference.
        /// </summary>
        public async void editType()
        {
            renderacttype = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            estTypeDDDialog.openDialog(1, _Types);
            StateHasChanged();
        }

        /// <summary>
        /// Reloads the types after the dialog closes, then pushes the new collection into the
        /// dropdown when that reference has been set.
        /// </summary>
        public async void actitemTypeDialogClosed(bool args)
        {
            await setTypes();

            if (assTypeDD != null) {
                assTypeDD.triggerBinding2(_Types);
            }

            

        }
        /// <summary>
        /// Replaces _Types with a fresh collection; a JSON null body would make the collection
        /// constructor throw.
        /// </summary>
        public async Task setTypes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var types = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options);
            _Types = new ObservableCollection<Orders_Item_Types>(types);
        }

        /// <summary>
        /// Passed to the loading dialog on every render.
        /// </summary>
        private double pointerValue = 1.0;

        /// <summary>
        /// Opens the import dialog through the reference captured from the PriceListsImport
        /// component in BuildRenderTree.
        /// </summary>
        public async void UploadFile(MouseEventArgs args)
        {
            priceListsImport.openDialog();
        }

        private string Outputs { get; set; }

        /// <summary>
        /// Releases the object reference only, leaving the lists alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Sequence numbers are fixed per position, and the conditional blocks keep theirs, so the
        /// diff matches the same parts across renders; new elements need new unique numbers. The
        /// loading, confirm, alert and import components and the main dialog are always emitted.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (importdia)
            {
                builder.OpenComponent<ImporterDialog<List<Stock>>>(0);
                // Each child gets a method of this class as its dialogClosed callback, and a
                // reference capture that stores the child instance in a field.
                builder.AddAttribute(1, "dialogClosed", diagClosed);
                builder.AddComponentReferenceCapture(2, reference => ImporterDialogs = (ImporterDialog<List<Stock>>)reference);
                builder.CloseComponent();
            }

            builder.OpenComponent<FileLoadingDialog>(3);
            builder.AddAttribute(4, "pointerValue", pointerValue);
            builder.AddAttribute(5, "dialogClosed", diagClosedLoad);
            builder.AddComponentReferenceCapture(6, reference => LoadingDialogs = (FileLoadingDialog)reference);
            builder.CloseComponent();

            builder.OpenComponent<ConfirmDialog>(7);
            builder.AddAttribute(8, "dialogClosed", diagClosedDel);
            builder.AddComponentReferenceCapture(9, reference => confirmDialog = (ConfirmDialog)reference);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddAttribute(11, "dialogClosed", diagClosedAlert);
            builder.AddComponentReferenceCapture(12, reference => AlertDialogs = (AlertDialog)reference);
            builder.CloseComponent();

            if (renderacttype)
            {
                builder.OpenComponent<EstTypeDDDialog<Orders_Item_Types>>(13);
                builder.AddAttribute(14, "dialogClosed", actitemTypeDialogClosed);
                builder.AddComponentReferenceCapture(15, reference => estTypeDDDialog = (EstTypeDDDialog<Orders_Item_Types>)reference);
                builder.CloseComponent();
            }

            builder.OpenComponent<PriceListsImport>(16);
            builder.AddComponentReferenceCapture(17, reference => priceListsImport = (PriceListsImport)reference);
            builder.CloseComponent();

            // Rendered hidden; openDialog shows it through the captured reference.
            builder.OpenComponent<SfDialog>(18);
            builder.AddAttribute(19, "Visible", false);
            builder.AddAttribute(20, "IsModal", true);
            builder.AddAttribute(21, "ShowCloseIcon", true);
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", (RenderFragment)(header =>
                    header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Edit and Review data before import.</div>")));
                // The body comes from RenderDialogContent, which holds the buttons, the grid and
                // the builders groups section.
                dialog.AddAttribute(2, "Content", (RenderFragment)RenderDialogContent);
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(3);
                dialog.AddAttribute(4, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(0);
                    buttons.AddAttribute(1, "Content", "Close");
                    // The Close button hides the dialog through OnCancelClick.
                    buttons.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogPositionData>(5);
                dialog.AddAttribute(6, "X", "center");
                dialog.AddAttribute(7, "Y", "center");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(23, reference => DialogObj = (SfDialog)reference);
            builder.CloseComponent();

            // The CSS is built from the class constants, so the names used in the class lists and
            // in the styles stay the same.
            builder.OpenElement(24, "style");
            builder.AddMarkupContent(25,
                "." + dropTargetClass + " {\n" +
                "        display: block;\n" +
                "        padding: 20px;\n" +
                "        margin-bottom: 10px;\n" +
                "        border: 1px dashed black;\n" +
                "        border-radius: 5px;\n" +
                "        color: black;\n" +
                "        position: relative;\n" +
                "    }\n" +
                "    ." + dropTargetDragClass + " {\n" +
                "        border-color: orangered;\n" +
                "        font-weight: bold;\n" +
                "    }\n\n" +
                "    input.clickable {\n" +
                "        position: absolute;\n" +
                "        width: 100%;\n" +
                "        height: 100%;\n" +
                "        opacity: 0;\n" +
                "        margin-top: -20px;\n" +
                "        margin-left: -20px;\n" +
                "        cursor: pointer;\n" +
                "    }\n\n" +
                "    .e-btn .e-btn-icon.e-icon-bottom, .e-css.e-btn .e-btn-icon.e-icon-bottom {\n" +
                "        font-size: 80px;\n" +
                "        margin-top: 20px;\n" +
                "    }\n\n" +
                "    .e-btn.e-outline, .e-css.e-btn.e-outline {\n" +
                "        width: 200px;\n" +
                "        height: 200px;\n" +
                "    }\n\n" +
                "    textarea.e-input,\n" +
                "    .e-float-input textarea,\n" +
                "    .e-float-input.e-control-wrapper textarea,\n" +
                "    .e-input-group textarea,\n" +
                "    .e-input-group.e-control-wrapper textarea {\n" +
                "        resize: none;\n" +
                "        min-height: 200px;\n" +
                "    }\n\n" +
                "    .multiline {\n" +
                "        margin-top: 10px;\n" +
                "        width: 400px;\n" +
                "    }\n");
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out the "Add New" and "Back" buttons, the price list grid and the button that opens
        /// the builders groups mapping.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder content)
        {
            content.AddMarkupContent(0, "<h2 style=\"color: white;font-weight: 400;\">Price Lists</h2>");

            content.OpenElement(1, "div");
            content.AddAttribute(2, "class", "row ml-2");

            content.OpenComponent<SfButton>(3);
            content.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFile));
            content.AddAttribute(5, "CssClass", "e-success mb-4");
            content.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Add New")));
            content.CloseComponent();

            content.OpenComponent<SfButton>(7);
            content.AddAttribute(8, "CssClass", "ml-2 e-flat e-info mb-4");
            content.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateBackClick));
            content.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Back")));
            content.CloseComponent();

            content.CloseElement();

            content.OpenElement(11, "div");
            content.AddAttribute(12, "class", "row ml-2");
            RenderPriceListGrid(content);
            content.CloseElement();

            content.AddMarkupContent(13, "<br>");
            content.AddMarkupContent(14, "<div class=\"row ml-2\">\n    Should you wish any new builders grouped items to automatically appear on estimates, you can map the groups to estimate types by pressing the button below.\n</div>");

            content.OpenElement(15, "div");
            content.AddAttribute(16, "class", "row mt-3 ml-3");
            content.OpenComponent<SfButton>(17);
            content.AddAttribute(18, "Content", "Assign Builders Groups");
            // Wraps editType in a lambda because it takes no event arguments.
            content.AddAttribute(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editType()));
            content.CloseComponent();
            content.CloseElement();
        }

        /// <summary>
        /// Builds a grid without paging and with sorting, filtering, search and Excel/PDF export,
        /// and captures its reference for the spinner calls.
        /// </summary>
        private void RenderPriceListGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<StockPriceList>>(0);
            builder.AddAttribute(1, "ID", "AppDGStockPriceList");
            builder.AddAttribute(2, "AllowPaging", false);
            builder.AddAttribute(3, "AllowExcelExport", true);
            builder.AddAttribute(4, "PrintMode", PrintMode.AllPages);
            builder.AddAttribute(5, "GridLines", GridLine.Both);
            builder.AddAttribute(6, "AllowPdfExport", true);
            builder.AddAttribute(7, "AllowGrouping", false);
            builder.AddAttribute(8, "Toolbar", Tool);
            // Bound to the current collection; it is null before the first load and is replaced by
            // each reload.
            builder.AddAttribute(9, "DataSource", PriceListsGridData);
            builder.AddAttribute(10, "Height", "400px");
            builder.AddAttribute(11, "AllowFiltering", true);
            builder.AddAttribute(12, "AllowSorting", true);
            builder.AddAttribute(13, "AllowResizing", true);
            builder.AddAttribute(14, "AllowReordering", false);
            builder.AddAttribute(15, "AllowMultiSorting", false);
            builder.AddAttribute(16, "EnableHover", true);
            builder.AddAttribute(17, "AllowSelection", true);
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridFilterSettings>(0);
                grid.AddAttribute(1, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                grid.CloseComponent();

                grid.OpenComponent<GridSearchSettings>(2);
                grid.AddAttribute(3, "Operator", Syncfusion.Blazor.Operator.Contains);
                grid.AddAttribute(4, "IgnoreCase", true);
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(5);
                grid.AddAttribute(6, "ChildContent", (RenderFragment)RenderPriceListColumns);
                grid.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, reference => pricelistsDataGrid = (SfGrid<StockPriceList>)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// The hidden ID column is the primary key. The two template columns give each row Update
        /// and Delete buttons, followed by the name, last file and last import date columns.
        /// </summary>
        private void RenderPriceListColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<GridColumn>(0);
            columns.AddAttribute(1, "Field", "StockPriceListID");
            columns.AddAttribute(2, "IsPrimaryKey", true);
            columns.AddAttribute(3, "HeaderText", "ID");
            columns.AddAttribute(4, "Visible", false);
            columns.AddAttribute(5, "Width", "95");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(6);
            columns.AddAttribute(7, "Type", ColumnType.String);
            columns.AddAttribute(8, "HeaderText", "Update PriceList");
            columns.AddAttribute(9, "Width", "100");
            columns.AddAttribute(10, "MinWidth", "100");
            // The row item arrives as object and is cast with as, so a row that is not a
            // StockPriceList would pass null to the handler.
            columns.AddAttribute(11, "Template", (RenderFragment<object>)(context => button =>
                RenderGridLink(button, "Update", () => EditPLClicked(context as StockPriceList))));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(12);
            columns.AddAttribute(13, "Type", ColumnType.String);
            columns.AddAttribute(14, "HeaderText", "Delete Pricelist");
            columns.AddAttribute(15, "Width", "100");
            columns.AddAttribute(16, "MinWidth", "100");
            columns.AddAttribute(17, "Template", (RenderFragment<object>)(context => button =>
                RenderGridLink(button, "Delete", () => EditDLClicked(context as StockPriceList))));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(18);
            columns.AddAttribute(19, "Field", "PriceListName");
            columns.AddAttribute(20, "Type", ColumnType.String);
            columns.AddAttribute(21, "HeaderText", "Price List Name");
            columns.AddAttribute(22, "Width", "400");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(23);
            columns.AddAttribute(24, "Field", "FileName");
            columns.AddAttribute(25, "Type", ColumnType.String);
            columns.AddAttribute(26, "HeaderText", "Last Imported File");
            columns.AddAttribute(27, "Width", "400");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(28);
            columns.AddAttribute(29, "Field", "LastImportDate");
            columns.AddAttribute(30, "Type", ColumnType.DateTime);
            columns.AddAttribute(31, "HeaderText", "Last Import Date");
            columns.AddAttribute(32, "Width", "400");
            columns.CloseComponent();
        }

        /// <summary>
        /// The row action fires on mouse up, not on click; mouse down only sets Clicked through
        /// Down.
        /// </summary>
        private void RenderGridLink(RenderTreeBuilder builder, string text, System.Action onMouseUp)
        {
            builder.OpenComponent<SfButton>(0);
            builder.AddAttribute(1, "CssClass", "e-link");
            builder.AddAttribute(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
            builder.AddAttribute(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, onMouseUp));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(label => label.AddContent(0, text)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Clears the class lists, file lists and grid data, then disposes the object reference,
        /// the same steps as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _dropClasses.Clear();
            _ipdropClasses.Clear();
            DropFileList.Clear();
            IpFileList.Clear();
            if (PriceListsGridData != null)
                PriceListsGridData.Clear();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// The synchronous counterpart of DisposeAsync, running the same clearing and disposal.
        /// </summary>
        public async void Dispose()
        {
            _dropClasses.Clear();
            _ipdropClasses.Clear();
            DropFileList.Clear();
            IpFileList.Clear();
            if (PriceListsGridData != null)
                PriceListsGridData.Clear();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

    }

}
