/*
 * Blazor dialog component that edits a list of payment types in a grid and saves the whole list
 * with one PUT request. The caller passes its collection to openDialog, which renders it and then
 * shows the dialog. On Save, OnClicked rejects names that appear more than once, sends the list,
 * and then either hides the dialog and calls dialogClosed(true) or puts a message in errorText.
 * The grid toolbar is chosen from the user's stock permissions after the first render. The dispose
 * methods clear the shared collections and release the .NET object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using static System.Net.Mime.MediaTypeNames;
using MatBlazor;
using Microsoft.AspNetCore.Http;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/PaymentTypesDDDialog")]
    public partial class PaymentTypesDDDialog<TItem> : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created only on the first render and released by each of the dispose methods.
        /// </summary>
        private DotNetObjectReference<PaymentTypesDDDialog<TItem>> ObjectReference = null;
        private SfDialog DialogObjDD;
        private SfGrid<Payment_Types> typeDataGrid;
        private SfDialog DialogErrorMessageDD;
        /// <summary>
        /// Grid toolbar items; stays empty until the first render sets it from permissions.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public bool Checked { get; set; } = true;
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Parameter] public string selectedVals { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        /// <summary>
        /// Only cleared during disposal; nothing here fills it.
        /// </summary>
        public List<Payment_Types> entityData { get; set; }
        public ObservableCollection<Payment_Types> GridData { get; set; }
        public bool CanRender { get; set; }
        /// <summary>
        /// Stores the caller's collection itself, so grid edits and the clearing done at disposal
        /// act on the caller's object. It re-renders so the grid binds the new data and waits 200
        /// ms before showing the dialog. Being async void, its exceptions are not passed back to
        /// the caller. DialogObjDD must already be set when this runs.
        /// </summary>
        public async void openDialog(ObservableCollection<Payment_Types> pricebandVals)
        {
           
            GridData = pricebandVals;
            StateHasChanged();
            await Task.Delay(200);

            await DialogObjDD.ShowAsync();


        }

        /// <summary>
        /// Message shown after a duplicate-name check or a save fails; it is never reset to empty
        /// here.
        /// </summary>
        public string errorText = "";
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            StateHasChanged();
        }

        private async void OnClicked()
        {
            if (typeDataGrid != null)
            {
                // The cast throws if the grid's DataSource is not an ObservableCollection of
                // Payment_Types.
                var EditedDataChanges = ((ObservableCollection<Payment_Types>)typeDataGrid.DataSource);
                bool foundDupes = false;
                foreach (var c in EditedDataChanges)
                {
                    // Counts matches for every row against the whole list. For example, names
                    // Cash, Card, Cash give Cash a count of 2, so foundDupes is set and nothing is
                    // sent.
                    if(EditedDataChanges
                        .Where(x => x.Name == c.Name).Count() > 1)
                    {
                        foundDupes = true;
                        errorText = "Cannot have duplicate references for payment types.";
                    }    
                }
                if (!foundDupes) //no dupes
                {
                    await httpService.setToken();
                    CancellationToken cnclToken = new CancellationToken();

                    // The same options are used to read the reply, so with Preserve the response
                    // is read as JSON with $id/$ref metadata.
                    JsonSerializerOptions options = new JsonSerializerOptions
                    { 
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    paymentTypesListRetData result = null;
                    try
                    {
                        // A non-success status leaves result null, and a thrown exception also
                        // ends with null, so both show the generic save error.
                        var response = await _httpClient.PutAsJsonAsync("/updatePaymentTypesValues", EditedDataChanges.ToList(), options, cnclToken);
                        if (response.IsSuccessStatusCode)
                        {
                            result = await response.Content.ReadFromJsonAsync<paymentTypesListRetData>(options, cnclToken);
                        }
                    }
                    catch (Exception)
                    {
                        result = null;
                    }
                    if (result == null)
                    {
                        errorText = "Unable to save payment types.";
                        StateHasChanged();
                        return;
                    }

                    // value reports whether the server accepted the save; when it did not, data
                    // holds the message to show.
                    if (result.value)
                    {
                        await DialogObjDD.HideAsync();
                        // Tells the caller the save succeeded, after the dialog has been hidden.
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        errorText = result.data;
                        StateHasChanged();

                    }
                }
            }


        }
        /// <summary>
        /// Cancel hides the dialog without calling dialogClosed, so the caller gets no notice and
        /// keeps any edits already made in its collection.
        /// </summary>
        private void OnBtnClicked()
        {
            // Closes the dialog
            DialogObjDD.HideAsync();

        }

        
        protected override async Task OnInitializedAsync()
        {

        }

        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            // Permissions are read once. If permMethods or its Permission is null, the toolbar
            // stays empty.
            if (firstRender)
            {


                if (permMethods != null)
                {
                    if (permMethods.Permission != null)
                    {
                        // Add appears only with AddStock and Edit only with EditStock. Delete,
                        // Cancel and Update are included in every branch.
                        if (permMethods.Permission.EditStock)
                        {
                            if (permMethods.Permission.AddStock)
                            {
                                toolBarForSpare = new List<string> { "Add", "Edit", "Delete", "Cancel", "Update" };
                            }
                            else
                            {
                                toolBarForSpare = new List<string> { "Edit", "Delete", "Cancel", "Update" };
                            }
                        }
                        else if (permMethods.Permission.AddStock)
                        {
                            toolBarForSpare = new List<string> { "Add", "Delete", "Cancel", "Update" };

                        }
                        else
                        {
                            toolBarForSpare = new List<string> { "Delete", "Cancel", "Update" };
                        }
                    }
                }

                ObjectReference = DotNetObjectReference.Create(this);

                // Set only after the first render has finished.
                CanRender = true;


            }

        }

        /// <summary>
        /// Only releases the object reference and leaves the collections alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Does the same work as Dispose. Clearing GridData also empties the collection the caller
        /// passed to openDialog.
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
    }
}
