/*
 * Provides a dialog for creating or editing a single job status record and sending it to the
 * server. openDialog sets the record being edited, using a fresh one when given null, and then
 * shows the dialog. OnSaveClick sets the token through httpService and then posts a record whose
 * ID is 0 or puts any other record. Only when the request succeeds and the server returns true
 * does it hide the dialog and call dialogClosed(true). The notloaded flag clears 1.5 seconds after
 * the first render, and disposal releases the .NET object reference and clears the static
 * inventoryCharges list.
 */
using Accelist.FluentValidation.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Microsoft.AspNetCore.Components.Route("/Admin/AdminPages/EditJobStatus")]
    public partial class EditJobStatus : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// This record is what the form edits and what OnSaveClick sends; openDialog replaces it
        /// each time the dialog opens.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")] private Activities_Items_Status selectedContacts { get; set; } = new();
        public Syncfusion.Blazor.Popups.DialogButton saveBtn = new Syncfusion.Blazor.Popups.DialogButton() { Content = "Save", IsPrimary = true };
        public Syncfusion.Blazor.Popups.DialogButton updateBtn = new Syncfusion.Blazor.Popups.DialogButton() { Content = "No", IsPrimary = false };
        public Syncfusion.Blazor.Popups.DialogButton CancelBtn = new Syncfusion.Blazor.Popups.DialogButton() { Content = "No" };
        private Microsoft.JSInterop.DotNetObjectReference<EditJobStatus> ObjectReference;

        /// <summary>
        /// Called directly with true after a successful save, so the parent must set it before a
        /// save can finish. Cancelling does not call it.
        /// </summary>
        [Parameter]
        public System.Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// With a null argument the dialog starts from a new record, which OnSaveClick treats as
        /// new as long as its ID is still 0.
        /// </summary>
        public async void openDialog(Activities_Items_Status _selectedContacts = null)
        {
            if (_selectedContacts == null)
            {
                selectedContacts = new Activities_Items_Status();
            }
            else
            {
                selectedContacts = _selectedContacts;
            }

            await DialogObj.ShowAsync();
        }

        public string Xvalue = "center";
        public string Yvalue = "center";

        private mibetix.UIComponents.Components.GenericControls.TextBox.DurationField durfield;


        Syncfusion.Blazor.Inputs.SfColorPicker colorpick;
        public bool Checked { get; set; } = true;
        private int? days = 0;
        private int? hours = 0;
        private int? seconds = 0;
        private int? minutes = 0;
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();



        public bool notloaded { get; set; } = true;

        public void setMessageStore(Microsoft.AspNetCore.Components.Forms.EditContext args, string fieldN)
        {

        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            var parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            Yvalue = parts.Length > 1 ? parts[1] : Yvalue;
            this.StateHasChanged();
        }

        private Syncfusion.Blazor.Popups.SfDialog DialogObj;

        private async void OnSaveClick()
        {
            _ = DateTimeProvider.Now;

            // Preserve writes $id/$ref metadata into the request, and the same options are used to
            // read the boolean reply. Property name matching is case-sensitive.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            bool result = false;
            // For example, ID 0 posts to /AddJobStatusToGCM and ID 7 puts to
            // /UpdateJobStatusToGCM.
            if (selectedContacts.ActivityItemStatusID == 0)
            {
                await httpService.setToken();
                var response = await _httpClient.PostAsJsonAsync("/AddJobStatusToGCM", this.selectedContacts, options);
                // The && short-circuits, so the body is read only for a success status, and a
                // failure status leaves result false.
                result = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
            }
            else
            {
                await httpService.setToken();
                var response = await _httpClient.PutAsJsonAsync("/UpdateJobStatusToGCM", this.selectedContacts, options);
                result = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
            }

            // When the save fails or the server replies false, the dialog stays open with the
            // entered values and the parent is not notified.
            if (!result) return;

            await DialogObj.HideAsync();
            dialogClosed(true);

        }
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        private System.Nullable<System.Guid>[] selectVals;

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Only the first render does this work. notloaded stays true for 1500 ms after it, and
        /// then a re-render is forced.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = Microsoft.JSInterop.DotNetObjectReference.Create(this);
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        public async void DisposeOld()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        public async ValueTask DisposeAsync()
        {
            // inventoryCharges is static, so disposing any one instance empties the list for every
            // instance.
            inventoryCharges.Clear();
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        public async void Dispose()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        /// <summary>
        /// A single list is shared by all instances of this component and lives beyond any one
        /// dialog.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new();

    }
}
