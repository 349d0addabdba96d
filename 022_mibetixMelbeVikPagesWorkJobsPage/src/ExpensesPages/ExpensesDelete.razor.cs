/*
 * A Blazor confirmation dialog that deletes expenses on the server, either one expense by id or
 * the whole cascaded selection. openDialog records the target id and shows the Syncfusion dialog.
 * The OK handler calls httpService.setToken(), posts either the id or the selection, reads back
 * the deleted records, hides the dialog and passes the result to the parent's dialogClosed
 * callback. Cancel only hides the dialog. Disposal clears the selection list and releases the JS
 * object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using mibetix.Administration;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace mibetix.MelbeVik.Pages.Work.ExpensesPages
{
    public partial class ExpensesDelete : ComponentBase, IDisposable
    {
        public DialogButton OkBtn = new DialogButton() { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton() { Content = "No", };

        public bool Checked { get; set; } = true;

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// The cascade hands over the parent's own list object, so changes made here, such as
        /// clearing it on dispose, also empty the parent's selection.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private List<Expenses> selectedContacts { get; set; }

        /// <summary>
        /// Receives the deleted expenses returned by the server: a one-item list for a single-id
        /// delete, or the server's list for a bulk delete.
        /// </summary>
        [Parameter]
        public Action<List<Expenses>> dialogClosed { get; set; }
            
        SfDialog DialogObj;
        DotNetObjectReference<ExpensesDelete> ObjectReference;

        /// <summary>
        /// Passing null clears ExID, so OK deletes the cascaded selection.
        /// </summary>
        public async void openDialog(long? exID = null)
        {
            // ExID decides which branch OnOKClick takes. It is set before the dialog shows, so the
            // OK handler sees the current target.
            ExID = exID;

            await DialogObj.ShowAsync();
        }
        public long? ExID;

        public string Xvalue = "center";
        public string Yvalue = "center";
        private void OnChangeHandler(ChangeArgs<string> arg)
        {
            // A position radio's value is split on a space, such as "center center" giving X
            // "center" and Y "center". Text without a space throws here.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            StateHasChanged();
        }
        private async void OnOKClick()
        {

            // For example, openDialog(42) posts 42 to /DeleteExpense and wraps the single returned
            // expense in a list, while openDialog() posts every selected expense to
            // /DeleteExpenses.
            if (ExID != null)
            {
                await httpService.setToken();
                // ReferenceHandler.Preserve writes and reads $id/$ref metadata, so the server must
                // use the same setting for request and response bodies to match.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var content = await _httpClient.PostAsJsonAsync("/DeleteExpense", ExID.Value, options);
                var done = await content.Content.ReadFromJsonAsync<Expenses>(options);

                // The dialog is hidden before the parent is notified, so the callback runs with
                // the dialog already closed.
                await DialogObj.HideAsync();

                List<Expenses> selExp = new List<Expenses>();
                // If the response body is JSON null, done is null and the list holds one null
                // entry.
                selExp.Add(done);
                dialogClosed.Invoke(selExp);
            }
            else
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // ToList copies the selection, so the posted list is a snapshot that later changes
                // to the shared list do not affect.
                var content = await _httpClient.PostAsJsonAsync("/DeleteExpenses", selectedContacts.ToList(), options);
                var done = await content.Content.ReadFromJsonAsync<List<Expenses>>(options);

                await DialogObj.HideAsync();

                dialogClosed.Invoke(done);
            }

        }
        private async void OnCancelClick()
        {
            await DialogObj.HideAsync();
        }


        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The reference is created only on the first render. It stays null if the
                // component is disposed before rendering, which the null checks in disposal
                // handle.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        public async ValueTask DisposeAsync()
        {
            // Clearing here empties the parent's list as well, because the cascaded value is the
            // same object.
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
