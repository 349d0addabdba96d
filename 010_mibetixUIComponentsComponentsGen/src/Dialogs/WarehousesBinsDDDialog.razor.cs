/*
 * A Blazor dialog in which the user edits a warehouse's bin rows in a Syncfusion grid and saves
 * them with one HTTP PUT. On the first render it picks the grid toolbar from the stock
 * permissions, loads the warehouse list into a static list, creates a .NET object reference and
 * then sets CanRender. openDialog stores the warehouse id, reloads that list, binds the caller's
 * collection to the grid and shows the dialog. OnClicked reads the grid's rows back and sends them
 * with the warehouse id. It then either hides the dialog and reports success through dialogClosed,
 * or shows the returned error text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/WarehousesBinsDDDialog")]
    public partial class WarehousesBinsDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Invoked with true only after a save the server accepts. Cancelling hides the dialog
        /// without invoking it.
        /// </summary>
        [Parameter] public Action<bool>? dialogClosed { get; set; }
        [Parameter] public string? selectedVals { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        public List<WarehouseBins> entityData { get; set; }
        public ObservableCollection<WarehouseBins> GridData { get; set; }

        /// <summary>
        /// Created on the first render and released by DisposeOld, Dispose or DisposeAsync.
        /// </summary>
        DotNetObjectReference<WarehousesBinsDDDialog<TItem>> ObjectReference;

        SfDialog? DialogObjDD;
        SfGrid<WarehouseBins> spareDataGrid;
        public List<String> toolBarForSpare;
        public SfButton? OkBtn;
        public SfButton? CancelBtn;
        public object CustomerIDEditParams;
        SfDialog? DialogErrorMessageDD;
       
        public bool CanRender { set; get; } = false;
        public bool Checked { get; set; }

        /// <summary>
        /// Stays 0 until openDialog runs, and is sent as wareHouseID with the saved rows.
        /// </summary>
        public long warehouseID = 0;
        /// <summary>
        /// This is async void, so callers cannot await it. The steps run in order: store the id,
        /// reload the warehouse list, assign the grid data, queue a render, wait 200 ms, then show
        /// the dialog.
        /// </summary>
        public async void openDialog(ObservableCollection<WarehouseBins> pricebandVals, long _warehouseID)
        {
            warehouseID = _warehouseID;
            await loadWarehousesList();
            GridData = pricebandVals;
            StateHasChanged();
            await Task.Delay(200);
            await this.DialogObjDD.ShowAsync();
        }
        public string Xvalue = "200";
        public string Yvalue = "200";
        /// <summary>
        /// A bool formats as "True" or "False" with no space, so parts has one element. For
        /// example, true sets Xvalue to "True" and leaves Yvalue unchanged.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            var parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            Yvalue = parts.Length > 1 ? parts[1] : Yvalue;
            StateHasChanged();
        }
        public string errorText;
        public class WarehouseL
        {
            public long? ID { get; set; }
            public string? Text { get; set; }


        }
        /// <summary>
        /// Static fields in a generic class exist once per closed type. Every instance with the
        /// same TItem shares this list, and each load replaces its contents.
        /// </summary>
        static List<WarehouseL> _warehouses = new List<WarehouseL>();

        private async void OnClicked()
        {
            if (spareDataGrid != null)
            {
                // The grid's data source must be an ObservableCollection<WarehouseBins>, such as
                // the one given to openDialog. Any other type throws InvalidCastException.
                ObservableCollection<WarehouseBins> wh = (ObservableCollection<WarehouseBins>)spareDataGrid.DataSource;

                WarehouseBinsData whbd = new WarehouseBinsData();
                whbd.spareDDtoSet = wh.ToList();
                whbd.wareHouseID = warehouseID;

                await httpService.setToken();
                CancellationToken stoppingToken;
                stoppingToken = new CancellationToken();
                System.Text.Json.JsonSerializerOptions options;
                options = new System.Text.Json.JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                // With Preserve, the request carries $id/$ref metadata. The reply is read with
                // these same options.
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                HttpResponseMessage responseMessage2 = await _httpClient.PutAsJsonAsync("/updateWarehousesBinsValues", whbd, options, stoppingToken);
                // On a non-success status the dialog stays open, and the message shows through
                // errorText.
                if (!responseMessage2.IsSuccessStatusCode)
                {
                    errorText = "Unable to save bins.";
                    StateHasChanged();
                    return;
                }
                WarehouseBinsDataRet q = await responseMessage2.Content.ReadFromJsonAsync<WarehouseBinsDataRet>(options, default(CancellationToken));

                // A true value closes the dialog and notifies the owner. Otherwise the server's
                // data text becomes the visible error.
                if (q.value)
                {
         
                    await DialogObjDD.HideAsync();
                    dialogClosed.Invoke(true);
                }
                else
                {
                    errorText = q.data;
                    StateHasChanged();
                }
            }
        }
        private void OnBtnClicked()
        {
            // The hide is not awaited, and dialogClosed is not invoked on this path.
            DialogObjDD.HideAsync();
        }


        protected override async Task OnInitializedAsync()
        {


        }
        private async Task loadWarehousesList()
        {

            await httpService.setToken();
            CancellationToken stoppingToken;
            stoppingToken = new CancellationToken();
            System.Text.Json.JsonSerializerOptions options;
            options = new System.Text.Json.JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            getRefreshWHAssData assData = new getRefreshWHAssData();
            assData.newWarehouse = null;
            // newWarehouse is sent as null. The reply is read as the list of warehouses.
            HttpResponseMessage responseMessage2 = await _httpClient.PostAsJsonAsync("/RefreshAssignedWarehouses", assData, options, stoppingToken);
            var vav= await responseMessage2.Content.ReadFromJsonAsync<List<Warehouses>>(options, default(CancellationToken));
            var warehousesL = new ObservableCollection<Warehouses>(vav);
            // The old entries are cleared only after the reply has been read, so a failed request
            // or read leaves the previous list in place.
            _warehouses.Clear();

            // Each Warehouses row becomes an ID/Text pair taken from WarehouseID and
            // WarehouseName.
            foreach (Warehouses _s in warehousesL)
            {
                _warehouses.Add(new WarehouseL() { ID = _s.WarehouseID, Text = _s.WarehouseName });
            }

        }
        /// <summary>
        /// The toolbar is chosen once, before CanRender lets the grid render. Edit needs EditStock.
        /// Add needs AddStock. If permissions are
        /// missing, the toolbar stays null.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (permMethods != null && permMethods.Permission != null)
                {
                    if (permMethods.Permission.EditStock)
                    {
                        if (permMethods.Permission.AddStock)
                        {
                            toolBarForSpare = new List<string>()
                        { "Add", "Edit", "Delete", "Cancel", "Update" };
                        }
                        else
                        {
                            toolBarForSpare = new List<string>()
                        { "Edit", "Delete", "Cancel", "Update" };
                        }
                    }
                    else if (permMethods.Permission.AddStock)
                    {
                        toolBarForSpare = new List<string>()
                        { "Add", "Delete", "Cancel", "Update" };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>()
                        { "Delete", "Cancel", "Update" };
                    }
                }
                // The list load is awaited before CanRender is set, so rendering gated on
                // CanRender sees the loaded list.
                await loadWarehousesList();
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Releases only the object reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        public async ValueTask DisposeAsync()
        {
            // GridData is the same instance passed to openDialog, so clearing it also empties the
            // caller's collection.
            if (GridData != null) { GridData.Clear(); }
            if (entityData != null) { entityData.Clear(); }
            toolBarForSpare?.Clear();

            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same work as DisposeAsync. If both run, the object reference is disposed twice
        /// and the collections are cleared twice.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null) { GridData.Clear(); }
            if (entityData != null) { entityData.Clear(); }
            toolBarForSpare?.Clear();

            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
