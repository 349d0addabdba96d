/*
 * Shows payment terms in a grid inside a dialog and saves the edited rows back to the server.
 * openDialog stores the caller's collection as GridData, re-renders, and then shows the dialog.
 * The Save handler rejects rows that share a TextValue. Otherwise it PUTs every row as JSON and
 * either closes the dialog and reports true through dialogClosed, or shows the error text. After
 * the first render, the grid's toolbar commands are chosen from the user's stock permissions, and
 * disposal empties the shared collections.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json.Serialization;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;


namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/PaymentTermsDDDialog")]
    public partial class PaymentTermsDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Stays empty unless permMethods and its Permission are both non-null on the first render,
        /// in which case it is replaced by a permission-based command list.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// Called with true only after the server confirms a save. It is invoked without a null
        /// check, so the parent must supply it before Save is clicked.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        private DotNetObjectReference<PaymentTermsDDDialog<TItem>> ObjectReference;
        [Parameter]
        public string selectedVals { get; set; }
        private SfDialog DialogObjDD;
        SfGrid<Payment_Terms> termDataGrid;
        private SfDialog DialogErrorMessageDD;
        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        public List<Payment_Terms> entityData { get; set; }
        public ObservableCollection<Payment_Terms> GridData { get; set; }
        public string errorText = "";
        /// <summary>
        /// GridData holds the caller's collection itself, not a copy, so grid edits and the Clear
        /// calls in the dispose methods reach the caller's object. The 200 ms delay after
        /// StateHasChanged gives the grid time to render the new data before the dialog is shown.
        /// </summary>
        public async void openDialog(ObservableCollection<Payment_Terms> pricebandVals)
        {
            GridData = pricebandVals;
            StateHasChanged();
            await Task.Delay(200);
            await DialogObjDD.ShowAsync();
            return;
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        public bool CanRender { get; set; }


        private async void OnClicked()
        {
            if (termDataGrid != null)
            {
                // The cast requires the grid's DataSource to be an
                // ObservableCollection<Payment_Terms>; any other source type throws here.
                var EditedDataChanges = (ObservableCollection<Payment_Terms>)termDataGrid.DataSource;
                bool validationNoMatch = false;
                foreach (var item in EditedDataChanges)
                {
                    // Each row is counted against every row by TextValue, so a single pair of
                    // equal values flags both rows. For example, rows "Net 30", "Net 30" and "Net
                    // 60" give counts 2, 2 and 1, and nothing is sent to the server.
                    if (EditedDataChanges.Where(x=>x.TextValue==item.TextValue).Count() > 1)
                    {
                        validationNoMatch = true;
                        errorText = "Cannot have duplicate references for payment types.";
                    }
                }

                if (!validationNoMatch)
                {
                    // The token is set before the request so that the PUT below carries it.
                    await httpService.setToken();
                    CancellationToken cancellationToken = default(CancellationToken);
                    // Preserve writes $id/$ref metadata into the payload. Passing the same options
                    // to the response read lets that metadata be resolved when the reply is
                    // deserialized.
                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128, // if you have deep object graph
                    };
                    var gotEditedRes = await _httpClient.PutAsJsonAsync("/updatePaymentTermsValues", EditedDataChanges.ToList(), options, cancellationToken);
                    // On a non-success status the dialog stays open with a fixed message, and the
                    // response body is not read.
                    if (!gotEditedRes.IsSuccessStatusCode)
                    {
                        errorText = "Unable to save payment terms.";
                        StateHasChanged();
                        return;
                    }

                    var requestedValue = await gotEditedRes.Content.ReadFromJsonAsync<paymentTermsListRetData>(options);
                    // A true value means the server accepted the rows. A false value keeps the
                    // dialog open and shows the server's data string as the error.
                    if (requestedValue.value)
                    {
                        await DialogObjDD.HideAsync();
                        dialogClosed(true);
                    }else
                    {
                        errorText = requestedValue.data;
                        StateHasChanged();
                    }
                }
            }
        }

        private void OnBtnClicked()
        {
            // Closes the dialog without saving and without calling dialogClosed. The hide task is
            // not awaited.
            DialogObjDD.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {


            return;

        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            
            // The toolbar and CanRender are set only once, on the first render, so permission
            // changes after that are not reflected.
            if (firstRender)
            {
                if (permMethods != null)
                {

                    if (permMethods.Permission != null)
                    {
                        {
                            if (permMethods.Permission.EditStock)
                            {
                                // EditStock with AddStock gives the full set, and EditStock
                                // alone drops Add. AddStock drops Edit, and with neither only
                                // Delete, Cancel and Update remain.
                                if (permMethods.Permission.AddStock)
                                {
                                    toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                                }
                                else
                                {
                                    toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                                }

                            }
                            else if (permMethods.Permission.AddStock)
                            {
                                toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };

                            }
                            else
                            {
                                toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                            }


                        }
                    }
                }
                // The reference created here is released by every dispose method.
                ObjectReference = DotNetObjectReference.Create(this);

                CanRender = true;

            }

            return;
        }


        /// <summary>
        /// Releases only the object reference and leaves the grid data and toolbar list untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
            return;
        }

        public async ValueTask DisposeAsync()
        {

            // Clearing GridData empties the collection the caller passed to openDialog.
            if (GridData != null)
                GridData.Clear();
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();

            return;
        }

        /// <summary>
        /// Performs the same cleanup as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
                GridData.Clear();
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
            return;
        }

    }
}
