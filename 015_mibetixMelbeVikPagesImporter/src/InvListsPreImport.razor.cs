/*
 * Shows the stored inventory price lists in a modal grid dialog, from which the user can open the
 * update page for one list, delete a list after confirming, start a new import, or map builders'
 * groups to estimate types. The render tree is built by hand in BuildRenderTree. Each child
 * dialog's instance reaches a field only through a reference capture there, so methods that call
 * those dialogs work only after a render has created them. On first render the component loads the
 * item types and the price lists, syncs permissions with local storage, and wires up file-reader
 * references. The price-list id chosen for deletion is kept in a field from the grid click until
 * the confirm dialog reports back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Tewr.Blazor.FileReader;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.MelbeVik.Pages.Importer
{
    [Route("/Importer/InvListsPreImport")]
    public class InvListsPreImport : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        [Inject] NavigationManager navigation { get; set; }
        [Inject] IFileReaderService fileReaderService { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }

       
        /// <summary>
        /// Assigned by the reference capture at sequence 113 inside the dialog content.
        /// EditPLClicked and diagClosedDel use it for the spinner, so it must be set before either
        /// runs.
        /// </summary>
        private Syncfusion.Blazor.Grids.SfGrid<mibetix.shared.ModelsCore.StockPriceList> pricelistsDataGrid;

        /// <summary>
        /// Replaced with a new collection on each search rather than changed in place. The grid's
        /// DataSource parameter therefore gets a new reference on the next render.
        /// </summary>
        public ObservableCollection<StockPriceList> PriceListsGridData { get; set; }
        /// <summary>
        /// Toolbar items passed to the grid. "Search" turns on the grid search box, which
        /// GridSearchSettings sets to case-insensitive Contains matching.
        /// </summary>
        List<string> Tool = new List<string>() { "Search" };

       
        public bool Checked { get; set; } = true;
        bool isdisab = true;

        private bool DlgVisible;

        private bool Additive { get; set; }

        ElementReference dropTargetElement;
        ElementReference dropTargetInput;

        /// <summary>
        /// Added to and removed from _dropClasses while a file is dragged over the drop target. The
        /// style block at the end of BuildRenderTree emits CSS under this same constant, so the two
        /// cannot drift apart.
        /// </summary>
        private const string dropTargetDragClass = "droptarget-drag";
        private const string dropTargetClass = "droptarget";

        /// <summary>
        /// Always starts with the base class. While dragging, it holds ["droptarget",
        /// "droptarget-drag"], which DropClass joins as "droptarget droptarget-drag".
        /// </summary>
        private List<string> _dropClasses = new() { dropTargetClass };
        private List<string> _ipdropClasses = new() { dropTargetClass };

        private string DropClass => string.Join(" ", _dropClasses);
        private string IpDropClass => string.Join(" ", _ipdropClasses);
        private string Output { get; set; }


        /// <summary>
        /// Created in OnAfterRenderAsync on first render. ClearDrop, OnDrop and OnAdditiveChange
        /// dereference it, so they must not run before then.
        /// </summary>
        IFileReaderRef dropReference;
        IFileReaderRef ipReference;

        
        /// <summary>
        /// Filled by RefreshFileList. The list object itself is never replaced, only cleared and
        /// refilled.
        /// </summary>
        private List<IFileInfo> DropFileList { get; } = new();
        private List<IFileInfo> IpFileList { get; } = new();

        public mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog? AlertDialogs;

        [Inject] public NavigationManager uriHelper { get; set; }
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

        public StockPriceList selectedCont { get; set; } = new StockPriceList();
        protected override async Task OnInitializedAsync()
        {
        }

    
        /// <summary>
        /// Shows the main dialog that holds the grid, with the lists as they are stored now.
        /// </summary>
        public async void openDialog()
        {
            // The grid data is loaded before the dialog is shown, so the dialog opens with the
            // current lists rather than an older snapshot.
            await SearchPriceLists();
            await DialogObj.ShowAsync();
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        void NavigateBackClick()
        {
            navigation.NavigateTo($"Importer/Importer");
        }

        public async void Down(MouseEventArgs args)
        {
            // Set on mouse-down of a grid row button. The row action itself runs on mouse-up.
            Clicked = true;
        }

      

        protected async void EditPLClicked(mibetix.shared.ModelsCore.StockPriceList priceList)
        {
            // The spinner covers the grid while navigation starts. The target is the import page
            // with the list id in the query string: for id 42 the URI is
            // "/Importer/InvListsImport?pricelistID=42".
            await pricelistsDataGrid.ShowSpinnerAsync();
            uriHelper.NavigateTo($"/Importer/InvListsImport?pricelistID={priceList.StockPriceListID}");
            await pricelistsDataGrid.HideSpinnerAsync();
        }
        Syncfusion.Blazor.Popups.SfDialog DialogObj;

        private async void OnOKClick()
        {
            await this.DialogObj.HideAsync();
        }

        private async void OnCancelClick()
        {
            await this.DialogObj.HideAsync();
        }

        /// <summary>
        /// Receives the ConfirmDialog result through the dialogClosed callback wired at sequence 8.
        /// It acts only when args is true, meaning the user confirmed. The id comes from
        /// priceListT, set earlier by EditDLClicked.
        /// </summary>
        public async void diagClosedDel(bool args)
        {
            if (args)
            {
                await pricelistsDataGrid.ShowSpinnerAsync();
                mibetix.shared.ModelsCore.stockPriceDelData std = new mibetix.shared.ModelsCore.stockPriceDelData();
                std.plid = priceListT;
                // The token is set before each request here and in the other server calls, so
                // every request goes out with it.
                await httpService.setToken();
                // ReferenceHandler.Preserve makes System.Text.Json read and write $id/$ref
                // metadata. The server's JSON must use the same scheme, or reference-shaped
                // payloads will not round-trip.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response = await this._httpClient.PostAsJsonAsync("/DeletePriceList", std, options);
                var sol = await response.Content.ReadFromJsonAsync<bool>(options);
                await pricelistsDataGrid.HideSpinnerAsync();
                // Reloading after the delete replaces PriceListsGridData, so the deleted row
                // disappears from the grid.
                await SearchPriceLists();
            }
        }

        /// <summary>
        /// Holds the id between the Delete click and the confirm dialog's answer. A second Delete
        /// click before answering overwrites it.
        /// </summary>
        int priceListT;


        protected async void EditDLClicked(mibetix.shared.ModelsCore.StockPriceList priceList)
        {
            // Only the id is stored here. The request is sent later, in diagClosedDel, once the
            // user confirms.
            priceListT = priceList.StockPriceListID;
            confirmDialog.openDialog("Delete List", "Warning: are you sure you want to delete this inventory list?");
        }


        private async Task<bool> SearchPriceLists()
        {
            List<StockPriceList> st = new List<StockPriceList>();
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // A null body from /GetStockPrices would make the ObservableCollection constructor on
            // the next line throw ArgumentNullException.
            st = await this._httpClient.GetFromJsonAsync<List<StockPriceList>>($"/GetStockPrices", options);
            PriceListsGridData = new ObservableCollection<StockPriceList>(st);
            // Explicit re-render, because this method is also called from async void handlers and
            // from OnAfterRenderAsync. Blazor does not re-render automatically after
            // OnAfterRenderAsync.
            StateHasChanged();
            return true;

        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // All setup runs once. Later renders skip it, so the references and the permission
            // sync are not repeated.
            if (firstRender)
            {
                // Item types load first, so _Types is filled before editType can pass it to the
                // type dialog.
                await setTypes();
                await SearchPriceLists();
                #region perms

                // The permissions are cached in browser local storage under "perms" and compared
                // below with the server's last-change time.
                var perms = await localStorage.GetItemAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("perms");
             
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                DateTime? lastchanged = await this._httpClient.GetFromJsonAsync<DateTime?>($"/GetLastUpdate", options);
                // If nothing is cached, or the cached LastUpdated differs from the server's time,
                // fresh permissions are fetched and cached. For example, a cached 10:00 against a
                // server 10:05 triggers a refetch. Otherwise the cached copy is posted back to the
                // server.
                if (perms == null || lastchanged != perms.LastUpdated)
                {
                    await httpService.setToken();
                    var mini = await this._httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>($"/getInitialPermissions", options);
                    await localStorage.SetItemAsync("perms", mini);
                }
                else
                {
                    await httpService.setToken();
                    var response = await this._httpClient.PostAsJsonAsync("/setInitialPermissions", perms, options);
                    var postwidgets = await response.Content.ReadFromJsonAsync<bool>(options);

                }
                #endregion


                // Both references wrap element references held in fields. dropReference is the one
                // used for drop events, the clear action and the additive setting.
                dropReference = fileReaderService.CreateReference(dropTargetElement);
                ipReference = fileReaderService.CreateReference(dropTargetInput);
                // Any exception from registering drop events is swallowed, so the rest of
                // first-render setup (the object reference below) still runs.
                try
                {
                    await dropReference.RegisterDropEventsAsync();
                   
                }
                catch
                {

                }

                // Disposed in Dispose, DisposeAsync and DisposeOld.
                ObjectReference = DotNetObjectReference.Create(this);


            }
        }

        private DotNetObjectReference<InvListsPreImport> ObjectReference;

        public async void diagClosed(string args)
        {
            // Appends the importer dialog's returned text to Outputs rather than replacing it, so
            // repeated closes build up the text.
            Outputs += args;
            StateHasChanged();
        }

        public async void diagClosedLoad(bool args)
        {
          
            // Closing the loading dialog also cancels source when it has been set. The null check
            // covers the case where no cancellable operation was started.
            LoadingDialogs.closeDialog();
            if (source != null)
            {
                source.Cancel();
            }
            
            StateHasChanged();
        }

        //Things File Drop does:
        public async Task ClearDrop()
        {
            // Clears the input's value on the browser side first. The refresh then re-reads the
            // now-empty file set into DropFileList.
            await dropReference.ClearValue();
            await RefreshDropFileList();
        }

        /// <summary>
        /// Both lists share one refresh routine. Each pairs a reader reference with the list that
        /// mirrors it.
        /// </summary>
        private Task RefreshDropFileList() => RefreshFileList(dropReference, DropFileList);
        private Task RefreshIpFileList() => RefreshFileList(ipReference, IpFileList);

        public async Task ClearClick()
        {
            await ipReference.ClearValue();
            await RefreshIpFileList();
        }

        mibetix.UIComponents.Components.GenericControls.Dialogs.FileLoadingDialog LoadingDialogs = default!;

        public async Task OnDrop(EventArgs e)
        {
            // The drag highlight is removed here as well as on drag-leave, because a drop ends the
            // drag without a leave event.
            Output += "Dropped a file.";
            _dropClasses.Remove(dropTargetDragClass);
            StateHasChanged();
            await RefreshDropFileList();
        }

        private async Task RefreshFileList(IFileReaderRef reader, List<IFileInfo> list)
        {
            // Rebuilt from scratch on each call. Entries keep the order in which the reader
            // enumerates them.
            list.Clear();
            foreach (var file in await reader.EnumerateFilesAsync())
            {
                var fileInfo = await file.ReadFileInfoAsync();
                list.Add(fileInfo);
            }


            StateHasChanged();
        }

        public async Task OnAdditiveChange(ChangeEventArgs e)
        {
            // e.Value must hold a bool. A null or non-bool value makes this cast throw before the
            // re-registration.
            Additive = (bool)e.Value;
            // The existing drop handlers are unregistered first, then registered again with the
            // new additive flag, so the new setting takes effect.
            await dropReference.UnregisterDropEventsAsync();
            await dropReference.RegisterDropEventsAsync(Additive);
        }

        public void OnDragEnter(EventArgs e)
        {
            // Add does not check for duplicates and Remove takes out one copy. Each enter
            // therefore needs a matching leave or drop, or the highlight class stays.
            _dropClasses.Add(dropTargetDragClass);
        }

        public void OnDragLeave(EventArgs e)
        {
            _dropClasses.Remove(dropTargetDragClass);
        }

        public void OnIpDragEnter(EventArgs e)
        {
            _ipdropClasses.Add(dropTargetDragClass);
        }

        public void OnIpDragLeave(EventArgs e)
        {
            _ipdropClasses.Remove(dropTargetDragClass);
        }


        /// <summary>
        /// Filled by setTypes and handed to the type dialog by editType.
        /// </summary>
        public ObservableCollection<Orders_Item_Types> _Types { get; set; } = new ObservableCollection<Orders_Item_Types>();
        public bool renderacttype = false;
        /// <summary>
        /// Setting renderacttype puts EstTypeDDDialog into the render tree. Its reference is
        /// captured only once it has rendered, so the method renders first and waits a second
        /// before calling openDialog on estTypeDDDialog.
        /// </summary>
        public async void editType()
        {
            renderacttype = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            estTypeDDDialog.openDialog(1, _Types);
            StateHasChanged();
        }

        mibetix.UIComponents.Components.GenericControls.Dialogs.EstTypeDDDialog<mibetix.shared.ModelsCore.Orders_Item_Types> estTypeDDDialog;
        public async void actitemTypeDialogClosed(bool args)
        {
            // After the type dialog closes, the types are reloaded from the server. The
            // null-conditional call skips refreshing the drop-down when no reference to it has
            // been captured.
            await setTypes();
            assTypeDD?.triggerBinding2(_Types);
        }

        public async Task setTypes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<Orders_Item_Types> items = await this._httpClient.GetFromJsonAsync<List<Orders_Item_Types>>($"/GetEstItemTypes", options);
            // A new collection replaces the old one. Anything holding the previous _Types
            // reference keeps the stale list until it is passed the new one.
            _Types = new ObservableCollection<Orders_Item_Types>(items);
        }

        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Orders_Item_Types> assTypeDD;

        ImporterDialog<List<Stock>> ImporterDialogs;
      

        public async void UploadFile(MouseEventArgs args)
        {
            // InvListsImport is rendered on every pass (sequence 16), so its reference exists
            // after the first render.
            invListsImport.openDialog();
        }

        public bool Clicked = false;
        private bool isOpening;
        InvListsImport invListsImport;

        mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmDialog confirmDialog;

        private CancellationTokenSource source;


        private string Outputs { get; set; }
        private System.Drawing.Color color1;

        /// <summary>
        /// Passed to FileLoadingDialog as its pointerValue parameter on every render.
        /// </summary>
        private double pointerValue = 1.00;

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                // Shares the release of the interop reference with the two Dispose methods.
                ObjectReference?.Dispose();
            }

        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed literals so Blazor's diff can match elements between
            // renders. Blocks under a condition keep their own numbers whether or not they render.
            if (importdia)
            {
                // This dialog is in the tree only while importdia is true. Otherwise
                // ImporterDialogs stays unassigned.
                builder.OpenComponent<ImporterDialog<List<Stock>>>(0);
                builder.AddComponentParameter(1, "dialogClosed", new Action<string>(diagClosed));
                builder.AddComponentReferenceCapture(2, value => ImporterDialogs = (ImporterDialog<List<Stock>>)value);
                builder.CloseComponent();
            }

            // The loading, confirm and alert dialogs, and InvListsImport, render unconditionally.
            // Their captured references are available to the handlers after the first render.
            builder.OpenComponent<FileLoadingDialog>(3);
            builder.AddComponentParameter(4, "pointerValue", pointerValue);
            builder.AddComponentParameter(5, "dialogClosed", new Action<bool>(diagClosedLoad));
            builder.AddComponentReferenceCapture(6, value => LoadingDialogs = (FileLoadingDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<ConfirmDialog>(7);
            builder.AddComponentParameter(8, "dialogClosed", new Action<bool>(diagClosedDel));
            builder.AddComponentReferenceCapture(9, value => confirmDialog = (ConfirmDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            if (renderacttype)
            {
                builder.OpenComponent<EstTypeDDDialog<Orders_Item_Types>>(13);
                builder.AddComponentParameter(14, "dialogClosed", new Action<bool>(actitemTypeDialogClosed));
                builder.AddComponentReferenceCapture(15, value => estTypeDDDialog = (EstTypeDDDialog<Orders_Item_Types>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<InvListsImport>(16);
            builder.AddComponentReferenceCapture(17, value => invListsImport = (InvListsImport)value);
            builder.CloseComponent();

            // The main dialog starts hidden (Visible false). It is shown and hidden through the
            // captured DialogObj in openDialog and in the Close button's handler.
            builder.OpenComponent<SfDialog>(18);
            builder.AddComponentParameter(19, "Visible", false);
            builder.AddComponentParameter(20, "IsModal", true);
            builder.AddComponentParameter(21, "ShowCloseIcon", true);
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(23);
                dialog.AddAttribute(24, "Header", (RenderFragment)(header =>
                    header.AddMarkupContent(25, "<div style=\"text-align: left;font-weight:350;\">Edit and Review data before import.</div>")));
                dialog.AddAttribute(26, "Content", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(27, "<h2 style=\"color: white;font-weight: 400;\">Items Import</h2>\n");

                    content.OpenElement(28, "div");
                    content.AddAttribute(29, "class", "row ml-2");
                    content.OpenComponent<SfButton>(30);
                    // "Add New" opens the InvListsImport dialog through UploadFile. "Back"
                    // navigates to the importer page.
                    content.AddComponentParameter(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFile));
                    content.AddComponentParameter(32, "CssClass", "e-success mb-4");
                    content.AddAttribute(33, "ChildContent", (RenderFragment)(text => text.AddContent(34, "Add New")));
                    content.CloseComponent();
                    content.OpenComponent<SfButton>(35);
                    content.AddComponentParameter(36, "CssClass", "ml-2 e-flat e-info mb-4");
                    content.AddComponentParameter(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateBackClick));
                    content.AddAttribute(38, "ChildContent", (RenderFragment)(text => text.AddContent(39, "Back")));
                    content.CloseComponent();
                    content.CloseElement();

                    content.OpenElement(40, "div");
                    content.AddAttribute(41, "class", "row ml-2");
                    content.OpenComponent<SfGrid<StockPriceList>>(42);
                    content.AddComponentParameter(43, "ID", "AppDGStockList");
                    content.AddComponentParameter(44, "EnableVirtualization", false);
                    content.AddComponentParameter(45, "AllowTextWrap", true);
                    content.AddComponentParameter(46, "PrintMode", PrintMode.AllPages);
                    content.AddComponentParameter(47, "GridLines", GridLine.Both);
                    content.AddComponentParameter(48, "EnableHover", true);
                    content.AddComponentParameter(49, "EnableAltRow", false);
                    content.AddComponentParameter(50, "Toolbar", Tool);
                    content.AddComponentParameter(51, "DataSource", PriceListsGridData);
                    content.AddComponentParameter(52, "Height", "400px");
                    content.AddComponentParameter(53, "AllowSorting", true);
                    content.AddComponentParameter(54, "AllowFiltering", true);
                    content.AddComponentParameter(55, "AllowResizing", true);
                    content.AddComponentParameter(56, "AllowReordering", false);
                    content.AddComponentParameter(57, "AllowGrouping", false);
                    content.AddComponentParameter(58, "AllowPaging", true);
                    content.AddComponentParameter(59, "AllowSelection", true);
                    content.AddAttribute(60, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridFilterSettings>(61);
                        grid.AddComponentParameter(62, "Type", FilterType.Menu);
                        grid.CloseComponent();

                        grid.OpenComponent<GridSearchSettings>(63);
                        grid.AddComponentParameter(64, "Operator", Operator.Contains);
                        grid.AddComponentParameter(65, "IgnoreCase", true);
                        grid.CloseComponent();

                        grid.OpenComponent<GridColumns>(66);
                        grid.AddAttribute(67, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(68);
                            // The hidden ID column is the primary key, so the grid can tell rows
                            // apart even though the id is never displayed.
                            columns.AddComponentParameter(69, "Field", "StockPriceListID");
                            columns.AddComponentParameter(70, "IsPrimaryKey", true);
                            columns.AddComponentParameter(71, "HeaderText", "ID");
                            columns.AddComponentParameter(72, "Visible", false);
                            columns.AddComponentParameter(73, "Width", "95");
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(74);
                            columns.AddComponentParameter(75, "Type", ColumnType.String);
                            columns.AddComponentParameter(76, "HeaderText", "Update Inventory");
                            columns.AddComponentParameter(77, "Width", "100");
                            columns.AddComponentParameter(78, "MinWidth", "100");
                            // The template's context is the row object. The cast with as gives
                            // null for anything that is not a StockPriceList, and EditPLClicked
                            // would then fail when it reads the id.
                            columns.AddAttribute(79, "Template", (RenderFragment<object>)(EditCust => cell =>
                            {
                                cell.OpenComponent<SfButton>(80);
                                cell.AddComponentParameter(81, "CssClass", "e-link");
                                cell.AddComponentParameter(82, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                                // The action runs on mouse-up. Mouse-down only sets Clicked
                                // through Down.
                                cell.AddComponentParameter(83, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditPLClicked(EditCust as StockPriceList)));
                                cell.AddAttribute(84, "ChildContent", (RenderFragment)(text => text.AddContent(85, "Update")));
                                cell.CloseComponent();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(86);
                            columns.AddComponentParameter(87, "Type", ColumnType.String);
                            columns.AddComponentParameter(88, "HeaderText", "Delete Pricelist");
                            columns.AddComponentParameter(89, "Width", "100");
                            columns.AddComponentParameter(90, "MinWidth", "100");
                            columns.AddAttribute(91, "Template", (RenderFragment<object>)(EditCust => cell =>
                            {
                                cell.OpenComponent<SfButton>(92);
                                cell.AddComponentParameter(93, "CssClass", "e-link");
                                cell.AddComponentParameter(94, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                                // Delete does not remove anything directly. It records the id and
                                // opens the confirm dialog, and the removal happens in
                                // diagClosedDel.
                                cell.AddComponentParameter(95, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditDLClicked(EditCust as StockPriceList)));
                                cell.AddAttribute(96, "ChildContent", (RenderFragment)(text => text.AddContent(97, "Delete")));
                                cell.CloseComponent();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(98);
                            columns.AddComponentParameter(99, "Field", "PriceListName");
                            columns.AddComponentParameter(100, "Type", ColumnType.String);
                            columns.AddComponentParameter(101, "HeaderText", "Items List Name");
                            columns.AddComponentParameter(102, "Width", "400");
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(103);
                            columns.AddComponentParameter(104, "Field", "FileName");
                            columns.AddComponentParameter(105, "Type", ColumnType.String);
                            columns.AddComponentParameter(106, "HeaderText", "Last Imported File");
                            columns.AddComponentParameter(107, "Width", "400");
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(108);
                            // Declared as DateTime, so the grid's filter menu and sorting treat
                            // this column by date rather than as text.
                            columns.AddComponentParameter(109, "Field", "LastImportDate");
                            columns.AddComponentParameter(110, "Type", ColumnType.DateTime);
                            columns.AddComponentParameter(111, "HeaderText", "Last Import Date");
                            columns.AddComponentParameter(112, "Width", "400");
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    content.AddComponentReferenceCapture(113, value => pricelistsDataGrid = (SfGrid<StockPriceList>)value);
                    content.CloseComponent();
                    content.CloseElement();

                    content.AddMarkupContent(114, "\n<br>\n");
                    content.AddMarkupContent(115, "<div class=\"row ml-2\">\n    Should you wish any new builders grouped items to automatically appear on estimates, you can map the groups to estimate types by pressing the button below.\n</div>\n");

                    content.OpenElement(116, "div");
                    content.AddAttribute(117, "class", "row mt-3 ml-3");
                    content.OpenComponent<SfButton>(118);
                    content.AddComponentParameter(119, "Content", "Assign Builders Groups");
                    // Opens the estimate-type mapping dialog through editType, which first has to
                    // bring that dialog into the render tree.
                    content.AddComponentParameter(120, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editType()));
                    content.CloseComponent();
                    content.CloseElement();
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(121);
                dialog.AddAttribute(122, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(123);
                    buttons.AddComponentParameter(124, "Content", "Close");
                    // Close hides the dialog without touching the grid data. openDialog reloads it
                    // the next time the dialog opens.
                    buttons.AddComponentParameter(125, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogPositionData>(126);
                // Centers the dialog on both axes.
                dialog.AddComponentParameter(127, "X", "center");
                dialog.AddComponentParameter(128, "Y", "center");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(129, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            builder.OpenElement(130, "style");
            builder.AddMarkupContent(131, "\n    .");
            // Class names are written from the same constants used by _dropClasses and
            // _ipdropClasses, so the selectors match the classes the drag handlers add.
            builder.AddContent(132, dropTargetClass);
            builder.AddMarkupContent(133, " {\n        display: block;\n        padding: 20px;\n        margin-bottom: 10px;\n        border: 1px dashed black;\n        border-radius: 5px;\n        color: black;\n        position: relative;\n    }\n    .");
            builder.AddContent(134, dropTargetDragClass);
            builder.AddMarkupContent(135, " {\n        border-color: orangered;\n        font-weight: bold;\n    }\n\n    input.clickable {\n        position: absolute;\n        width: 100%;\n        height: 100%;\n        opacity: 0;\n        margin-top: -20px;\n        margin-left: -20px;\n        cursor: pointer;\n    }\n\n    .e-btn .e-btn-icon.e-icon-bottom, .e-css.e-btn .e-btn-icon.e-icon-bottom {\n        font-size: 80px;\n        margin-top: 20px;\n    }\n\n    .e-btn.e-outline, .e-css.e-btn.e-outline {\n        width: 200px;\n        height: 200px;\n    }\n\n    textarea.e-input,\n    .e-float-input textarea,\n    .e-float-input.e-control-wrapper textarea,\n    .e-input-group textarea,\n    .e-input-group.e-control-wrapper textarea {\n        resize: none;\n        min-height: 200px;\n    }\n\n    .multiline {\n        margin-top: 10px;\n        width: 400px;\n    }\n");
            builder.CloseElement();
        }

        public async ValueTask DisposeAsync()
        {
            // Empties the component's lists and releases the interop reference. Dispose below does
            // the same work.
            _dropClasses.Clear();
            _ipdropClasses.Clear();
            DropFileList.Clear();
            IpFileList.Clear();
            // PriceListsGridData stays null until the first successful search, so the check avoids
            // a null dereference if the component is torn down earlier.
            if (PriceListsGridData != null)
            {
                PriceListsGridData.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            // Same cleanup as DisposeAsync. The null checks let it run safely when setup never
            // finished.
            _dropClasses.Clear();
            _ipdropClasses.Clear();
            DropFileList.Clear();
            IpFileList.Clear();
            if (PriceListsGridData != null)
            {
                PriceListsGridData.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Controls whether ImporterDialog is part of the render tree, checked at the start of
        /// BuildRenderTree.
        /// </summary>
        public bool importdia = false;

    }
}
