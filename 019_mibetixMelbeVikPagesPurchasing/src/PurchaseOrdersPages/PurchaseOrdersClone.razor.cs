/*
 * Clones purchase orders after the user confirms in a dialog: either one order, fetched by its id,
 * or each order in the cascaded selection. openDialog stores the optional id and shows the dialog,
 * OnOKClick asks for confirmation, and diagClosedAlert does the cloning. diagClosedAlert copies
 * the two clone flags into a shared settings object and sends each order with them to
 * "/clonePurchaseOrders". The isCloning flag stops a second call from cloning while the first is
 * still awaiting requests. Disposal empties the cascaded selection list and releases the .NET
 * object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Json;
using System.Net.Http;


namespace mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages
{
    [Route("/Purchasing/PurchaseOrdersPages/PurchaseOrdersClone")]
    public partial class PurchaseOrdersClone : ComponentBase, IDisposable, IAsyncDisposable
    {
        // References for component from MibeTix.UIComponents.
        DotNetObjectReference<PurchaseOrdersClone> ObjectReference;
        AlertDialog AlertDialogs;
        SfSpinner SpinnerObj;
        SfDialog DialogObj;
        /// <summary>
        /// When non-null, diagClosedAlert clones only this order; when null, it clones every
        /// non-null entry of selectedContacts.
        /// </summary>
        public long? POrderID;
        bool isCloning = false;

        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };

        /// <summary>
        /// The same instance is reused for every clone, and its two flags are overwritten at the
        /// start of each run.
        /// </summary>
        ClonePurchaseOrderSettings clonePurchaseOrderSettings = new ClonePurchaseOrderSettings();

        private string target { get; set; } = "#containerTT";

        /// <summary>
        /// A cascaded reference to the parent's list, so changes here, such as Clear on disposal,
        /// are seen by the parent.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")] private List<PurchaseOrdersSimplified> selectedContacts { get; set; }

        /// <summary>
        /// Invoked with true only after every request has finished without an exception.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        public bool Checked { get; set; } = true;


        /// <summary>
        /// Defaults to true, while clonePurchaseOrdersItems defaults to false; both are read only
        /// when cloning starts.
        /// </summary>
        public bool clonePurchaseOrdersDates { get; set; } = true;



        public bool clonePurchaseOrdersItems { get; set; }


        [Inject] public PermissionsMethodsClient permissionsMethods { get; set; }

        public string Xvalue = "center";


        public string Yvalue = "center";


        /// <summary>
        /// A null argument clears any POrderID already set, so the selected orders are copied.
        /// </summary>
        public async void openDialog(long? porderID = null)
        {
            POrderID = porderID;

            await DialogObj.ShowAsync();
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // The value is split on a space, so "left top" gives Xvalue "left" and Yvalue "top",
            // while a single word such as "right" sets only Xvalue and keeps the old Yvalue.
            var parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            Yvalue = parts.Length > 1 ? parts[1] : Yvalue;
            StateHasChanged();
        }

        public async void diagClosedAlert(bool args)
        {   if (!isCloning)
            {
                // The flag is set before the first await, so a call that arrives while requests
                // are pending skips the whole body and only re-renders.
                isCloning = true;
                try
                {
                await SpinnerObj.ShowAsync();
                // Copying here means the request carries whatever the flags hold when the user
                // confirms, not what they held when the dialog opened.
                clonePurchaseOrderSettings.CloneDates = clonePurchaseOrdersDates;
                clonePurchaseOrderSettings.CloneOrderItems = clonePurchaseOrdersItems;
                clonePurchaseOrdersData cpo;
                JsonSerializerOptions options;
                if (POrderID != null)
                {
                    await httpService.setToken();
                    // Preserve reads and writes the $id/$ref reference metadata, and property
                    // names are matched case-sensitively; the same options serve the request and
                    // the response.
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The full order is fetched from the server by id and then wrapped with the
                    // settings as the clone request.
                    PurchaseOrdersSimplified pos = await _httpClient.GetFromJsonAsync<PurchaseOrdersSimplified>(
                    "/GetSpecificPOrder?orderID=" + POrderID, options);
                    cpo = new clonePurchaseOrdersData
                    {
                        clonePOSet = clonePurchaseOrderSettings,
                        pos = pos
                    };
                    await httpService.setToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The single-order path sends the request with PUT, while the selection path
                    // below uses POST to the same endpoint.
                    var responseMessage = await _httpClient.PutAsJsonAsync(
                        "/clonePurchaseOrders", cpo, options);
                    List<PurchaseOrdersSimplified> clonedPO =
                            await responseMessage.Content.ReadFromJsonAsync<List<PurchaseOrdersSimplified>>(options);

                }
                else
                {
                    // Orders are cloned one at a time, each in its own awaited request, with the
                    // token set again before each one.
                    foreach (PurchaseOrdersSimplified item in selectedContacts)
                    {
                        if (item != null)
                        {
                            cpo = new clonePurchaseOrdersData
                            {
                                clonePOSet = clonePurchaseOrderSettings,
                                pos = item
                            };

                            await httpService.setToken();
                            options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            var responseMessage = await _httpClient.PostAsJsonAsync(
                                "/clonePurchaseOrders", cpo, options);
                            List<PurchaseOrdersSimplified> clonedPO =
                                await responseMessage.Content.ReadFromJsonAsync<List<PurchaseOrdersSimplified>>(options);

                        }
                    }
                }

                // Reached only when every request succeeded, so the dialog closes and the parent
                // is told only on full success.
                await SpinnerObj.HideAsync();
                await DialogObj.HideAsync();
                isCloning = false;
                dialogClosed(true);
                }
                catch (Exception ex)
                {
                    // On a failure the message is only written to the console, and the dialog
                    // stays open without dialogClosed being called.
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    // Runs on both success and failure, so a later confirmation can start a new
                    // clone.
                    isCloning = false;
                    await SpinnerObj.HideAsync();
                }
            }
            // Runs even when the call was skipped because a clone was already in progress.
            StateHasChanged();
        }


        private async void OnOKClick()
        {
            // Only asks for confirmation; the cloning itself happens in diagClosedAlert.
            AlertDialogs.openDialog("Confirm Clone", "Are you sure you want to clone selected Purchase Orders?");
        }
        private void OnCancelClick()
        {
            // The hide task is started but not awaited.
            DialogObj.HideAsync();
        }

        /// <summary>
        /// Get the current authentication state.
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only once, on the first render, and released on disposal.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async ValueTask DisposeAsync()
        {
            if (selectedContacts != null)
            {
                // Empties the parent's own list instance, so the selection is cleared for the
                // parent as well.
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same cleanup as DisposeAsync, so either disposal path clears the selection and
        /// releases the reference.
        /// </summary>
        public async void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
