/*
 * Backs a dialog that edits an order's payment schedule, a list of stages that each hold a name, a
 * percentage and an amount of the order's gross. openDialog stores the order ID, gross and default
 * quote type, loads the rows through setStages, recomputes totals and then shows the dialog.
 * Adding, deleting and value changes work on GridData, and most of them refresh the Virtualize
 * list or call calcremamount. calcremamount keeps percentages and amounts in step according to
 * isperc and sets the two remainder fields. Saving checks those remainders, posts the whole list,
 * and closes only when the server answers true.
 */
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net.Mime;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Navigations;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Spinner;
using System.Net.Http;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/InvoiceStagesEstimateDDDialog")]
    public partial class InvoiceStagesEstimateDDDialog<TItem>
    {
        /// <summary>
        /// Created on first render and disposed by DisposeOld, DisposeAsync and Dispose.
        /// </summary>
        private DotNetObjectReference<InvoiceStagesEstimateDDDialog<TItem>>? ObjectReference;
        public List<string> toolBarForSpare = new List<string>();
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// Shows the delete warning; AlertDialogs2 shows save errors.
        /// </summary>
        private AlertDialog AlertDialogs;
        private AlertDialog AlertDialogs2;

        public bool Checked { get; set; } = true;

        public bool renderjt;
        private Boolean loaded = false;
        private SfDialog? DialogObjDD;
        private SfDialog? DialogErrorMessageDD;
        /// <summary>
        /// Set by DelClicked just before the delete warning opens.
        /// </summary>
        private mibetix.shared.ModelsAuthCore.InvoiceStages? acttodel;
        public ObservableCollection<Orders_Item_Types> _estItemTypes { get; set; } = new();

        private SfGrid<mibetix.shared.ModelsAuthCore.InvoiceStages>? spareDataGrid;
        /// <summary>
        /// When null, setStages fetches no suggestions, so an order without saved stages opens with
        /// an empty list.
        /// </summary>
        public int? DefaultQuoteTypeID;
        public SfDropDownList<int?, mibetix.shared.ModelsCore.Orders_Item_Types>? EstTypesDefaultDD;
        [Inject]
        private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public string selectedVals { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        public List<mibetix.shared.ModelsAuthCore.InvoiceStages> entityData { get; set; }
        /// <summary>
        /// Null until setStages runs; LoadPayments, calcremamount and the edit handlers all
        /// enumerate it, so openDialog must run first.
        /// </summary>
        public ObservableCollection<InvoiceEstimateStages>? GridData { get; set; }

        private EditInvoiceStage? editInvoiceStage;
        public string errorText = "";
        private SfListBox<string[], InvoiceEstimateStages>? gridList;
        private bool butdis = true;
        public bool CanRender { get; set; }
        private int ddParentID { get; set; } = 0;
        /// <summary>
        /// RefreshDataAsync on this component makes it call LoadPayments again, which is how row
        /// additions and removals become visible.
        /// </summary>
        private Virtualize<InvoiceEstimateStages>? virtc;
        public long OrderID { get; set; }
        public decimal gross { get; set; }
       

        public async void openDialog(long _OrderID,decimal _gross, int? _DefaultQuoteTypeID)
        {
            OrderID = _OrderID;
            DefaultQuoteTypeID = _DefaultQuoteTypeID;
            gross = _gross;
            // Stages must be loaded before calcremamount, because that method iterates GridData
            // and derives the remainders from it.
            await setStages();
            await calcremamount();
            StateHasChanged();
            await Task.Delay(200);
            await DialogObjDD.ShowAsync();

        }
        public async Task setStages()
        {
            var stageSuggestions = new ObservableCollection<mibetix.shared.ModelsAuthCore.InvoiceStages>();
            var stages = new ObservableCollection<InvoiceEstimateStages>();
           
                // Suggested stages for the default quote type are only used to seed an order that
                // has no saved stages yet.
                if (DefaultQuoteTypeID != null)
                {
                    // Make the request with JSON deserialization
                    await httpService.setToken();
                // A default CancellationToken never cancels, so these requests run until they
                // finish or fail.
                var cancellationToken = new CancellationToken();
                    // Property names must match exactly, and Preserve reads the reference metadata
                    // that the server may emit for shared or cyclic objects.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var response = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.InvoiceStages>>("/GetInvoiceStages?acttype=" + DefaultQuoteTypeID.Value.ToString(), options, cancellationToken);
                    stageSuggestions = new ObservableCollection<mibetix.shared.ModelsAuthCore.InvoiceStages>(response);
                }

            // Make the request with JSON deserialization
            await httpService.setToken();
            var cancellationToken2 = new CancellationToken();
            var options2 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Saved stages for this order; if there are any, they take precedence over the
            // suggestions.
            stages = new ObservableCollection<InvoiceEstimateStages>(await _httpClient.GetFromJsonAsync<List<InvoiceEstimateStages>>("/GetInvoiceEstimateStagesForOrder?orderID=" + OrderID.ToString(), options2, cancellationToken2));
            // Seeded rows copy only Name and Percentage. In percentage mode, calcremamount then
            // fills in Amount; with gross 1000 and suggestions of 30 and 70, the amounts become
            // 300.00 and 700.00.
            if (stages.Count < 1 && stageSuggestions.Count > 0)
            {
                foreach (var s in stageSuggestions.ToList())
                {
                    stages.Add(new InvoiceEstimateStages { 
                        Name=s.Name,
                        Percentage=s.Percentage,
                        OrderID=OrderID,
                    });
                }
            }
            GridData = new ObservableCollection<InvoiceEstimateStages>(stages);
        }
        /// <summary>
        /// Returns the slice that the request asks for, with the list's full count as the total.
        /// </summary>
        private async ValueTask<ItemsProviderResult<mibetix.shared.ModelsCore.InvoiceEstimateStages>> LoadPayments(ItemsProviderRequest request)
        {
            // Example: with 12 rows, StartIndex 10 and Count 5 return rows 10 and 11, and a total
            // of 12.
            return new ItemsProviderResult<mibetix.shared.ModelsCore.InvoiceEstimateStages>(GridData.Skip(request.StartIndex).Take(request.Count), GridData.Count);
        }

        /// <summary>
        /// valchangeP and valchangeA both just recompute the totals after an edit.
        /// </summary>
        public async void valchangeP()
        {
            await calcremamount();
        }

        public async void valchangeA()
        {
            await calcremamount();
        }
        /// <summary>
        /// Clears the flag on every row and then sets it on the chosen one, so only one row is
        /// marked as the deposit when invs is in GridData.
        /// </summary>
        public async void deposit(InvoiceEstimateStages invs)
        {
            foreach (var graddata in GridData)
            {
                graddata.Deposit = false;
            }
            invs.Deposit = true;
            await virtc.RefreshDataAsync();
            StateHasChanged();
        }
        public decimal amountDolrem { get; set; } = 0;
        /// <summary>
        /// In percentage mode (isperc true), each Amount is derived from its Percentage. Otherwise,
        /// each Percentage is derived from its Amount. Both are then summed, and rows with a null
        /// value are skipped in that sum. Always returns true.
        /// </summary>
        public async Task<bool> calcremamount()
        {
          
            decimal perc = 0;
            decimal amount = 0;
            foreach(var d in GridData.ToList())
            {
                if (isperc == true)
                {
                    if (d.Percentage != null)
                    {
                        // Rounded to cents, e.g. 25 percent of 1000 gives 250.00.
                        d.Amount = Math.Round(d.Percentage.Value * gross / 100, 2);
                    }
                   
                }
                else
                {
                    if (d.Amount != null)
                    {
                        // A zero or negative gross would make the ratio meaningless or divide by
                        // zero, so the percentage becomes 0 instead.
                        if (gross > 0)
                        {
                            // The cast truncates toward zero. With an amount of 333 on a gross of
                            // 1000, 33.3 becomes 33.
                            d.Percentage = (int)(100 * d.Amount.Value / gross);
                        }
                        else
                        {
                            d.Percentage =Convert.ToInt32( 0);
                        }
                       
                    }
                }
                

                if (d.Percentage != null)
                {
                    perc = perc + d.Percentage.Value;
                }
                if (d.Amount != null)
                {
                    amount = amount + d.Amount.Value;
                }
            }
            // Can go negative. Stages of 30 and 50 leave 20, while 60 and 50 leave -10, which
            // OnBtnSaveClicked rejects.
            amountrem=Convert.ToInt32(Math.Round(100-perc, 2));
            // Money left unallocated, e.g. gross 1000 with amounts of 250 and 300 leaves 450.00.
            amountDolrem =Convert.ToDecimal( Math.Round(gross - amount, 2));
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Removal is local; the server only sees it when the list is saved.
        /// </summary>
        public async void DeleteItem(InvoiceEstimateStages arg)
        {
            GridData.Remove(arg);
            await virtc.RefreshDataAsync();
            await calcremamount();
        }
        public async void changeCheck()
        {

        }
        /// <summary>
        /// New rows start at zero percent and zero amount, so the totals do not change and no
        /// recalculation is needed. With two rows present, the new name is "Payment Stage 3".
        /// </summary>
        public async void newEntity()
        {
            var ies = new InvoiceEstimateStages
            {
                Name = "Payment Stage " + (GridData.Count + 1).ToString(),
                TempStageID = Guid.Empty,
                Percentage = 0,
                Amount=0,
                OrderID=OrderID,
            };

            GridData.Add(ies);
            await virtc.RefreshDataAsync();
            StateHasChanged();
        }
        /// <summary>
        /// The loaded flag makes the first call enable the buttons; later calls only re-render.
        /// </summary>
        public async void listBoxCreated()
        {
            StateHasChanged();

            if (loaded == false)
            {
                loaded = true;

                butdis = false;
                StateHasChanged();
            }
        }
        public async void listBoxRender()
        {
            butdis = false;
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            // The switch value may hold one or two space-separated words. The first is used as
            // X and the last as Y.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ').Last();
            StateHasChanged();
        }

        /// <summary>
        /// Deletion waits for the warning dialog; this method only records the row and asks.
        /// </summary>
        protected async void DelClicked(mibetix.shared.ModelsAuthCore.InvoiceStages actt)
        {
            acttodel = actt;
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a invoice stage!?");

        }

        /// <summary>
        /// Runs once from OnAfterRenderAsync and replaces _estItemTypes with the fetched list.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var itemTypes = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options, cancellationToken);
            _estItemTypes = new ObservableCollection<Orders_Item_Types>(itemTypes);
        }

        public async void diagClosedAlert2(bool args)
        {
            StateHasChanged();

        }

        private void ddSelected(System.EventArgs arg)
        {

            StateHasChanged();
        }

        

        #region dialog
        /// <summary>
        /// Any close of the dialog reports true to the parent.
        /// </summary>
        private async void OnClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            dialogClosed.Invoke(true);
        }
        /// <summary>
        /// Cancel notifies the parent before hiding the dialog, and nothing is saved.
        /// </summary>
        private async void OnBtnClicked()
        {
            dialogClosed.Invoke(true);


            await DialogObjDD.HideAsync();
        }


        private async void OnBtnSaveClicked()
        {
            // The percentage total, and in amount mode the money total, are checked here, using
            // the values from the last recalculation.
            if (amountrem < 0 || (!isperc && amountDolrem < 0))
            {
                AlertDialogs2.openDialog("Error", "Schedule total cannot be greater than the total.");
            }
            else
            {
                // Every row goes out with StageID 0, together with the order ID, and the whole
                // list is sent in one request.
                foreach (var gddata in GridData)
                {
                    gddata.StageID = 0;
                }
                var design = new invstageData
                {
                    orderID = OrderID,
                    stages = GridData.ToList(),

                };

                await httpService.setToken();
                var cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var httpResponse = await _httpClient.PostAsJsonAsync("/SaveInvoiceEstStage", design, options, cancellationToken);
                // Treated as a failure both on a non-success status and on a body of false; the
                // dialog then stays open with an error.
                var response = httpResponse.IsSuccessStatusCode && await httpResponse.Content.ReadFromJsonAsync<bool>(options);
                if (!response)
                {
                    AlertDialogs2.openDialog("Error", "The invoice stages could not be saved.");
                    return;
                }
                // The parent is notified and the dialog hidden only after a successful save.
                dialogClosed.Invoke(true);


                await DialogObjDD.HideAsync();
            }
        }


        protected override async Task OnInitializedAsync()
        {
           
        }

        /// <summary>
        /// Only on the first render: loads the item types, creates the object reference and marks
        /// the component as renderable.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await setActItemTypes();
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Releases only the object reference and leaves the lists intact.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }


        }
        #endregion dialog

        /// <summary>
        /// Empties GridData, entityData and the toolbar list and releases the object reference;
        /// Dispose performs the same steps.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }


        }
        /// <summary>
        /// As a static field of a generic class, one list is shared by all instances of the same
        /// closed type.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }


        }


        /// <summary>
        /// Starts at 100, meaning no percentage has been allocated before the first recalculation.
        /// </summary>
        public int amountrem { get; set; } = 100;
        /// <summary>
        /// True makes percentages drive amounts in calcremamount, and it also skips the money-total
        /// check on save.
        /// </summary>
        public bool isperc= true;
    }
}
