/*
 * A Blazor dialog that lists teams in a grid and lets the user add, edit and delete them.
 * openDialog stores a parent id, copies the given teams into GridData and then shows the dialog;
 * add and edit first set renderjt so the nested team editor is rendered before its openDialog is
 * called. A delete first asks for confirmation in an alert, whose close callback posts the team to
 * the server and then either removes it from the grid or shows the server's message in a second
 * alert. When the editor closes, the full team list is fetched again, and closing this dialog
 * reports back through dialogClosed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System;
using System.Threading.Tasks;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/TeamDDDialog")]

    public partial class TeamDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<TeamDDDialog<TItem>> ObjectReference;

        /// <summary>
        /// Called with true both when the dialog closes and when its button is clicked, so the
        /// parent must supply it.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Parameter] public string selectedVals { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        public List<Users_Teams> entityData { get; set; }
        public ObservableCollection<Users_Teams> GridData { get; set; }
        public bool CanRender { get; set; } = false;
        AlertDialog AlertDialogs;
        AlertDialog AlertDialogs2;

        private SfDialog DialogObjDD;
        private SfGrid<Users_Teams> spareDataGrid;
        EditTeam editTeam;
        /// <summary>
        /// Set to true by newEntity and EditClicked so the editor component gets rendered and
        /// editTeam is assigned.
        /// </summary>
        public bool renderjt = false;
        public List<string> toolBarForSpare = new();
        /// <summary>
        /// The team waiting for delete confirmation; DelClicked sets it and diagClosedAlert reads
        /// and clears it.
        /// </summary>
        private Users_Teams acttodel = null;
        int ddParentID { get; set; } = 0;

        private SfDialog DialogErrorMessageDD; // Reference to the dialog
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Save", IsPrimary = true };
        public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Cancel" };
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        public string errorText = "";
        /// <summary>
        /// The teams are copied into a new collection, so later removals do not change the caller's
        /// collection. StateHasChanged and the 200 ms wait come before ShowAsync so the grid can
        /// render with the new data.
        /// </summary>
        public async void openDialog(int args, ObservableCollection<Users_Teams> spareVals)
        {
            ddParentID = args;
            GridData = new ObservableCollection<Users_Teams>(spareVals);
            StateHasChanged();
            await Task.Delay(200);
            await DialogObjDD.ShowAsync();
        }

        /// <summary>
        /// Waits 1000 ms on platforms other than Android and iOS before calling the editor; passing
        /// null to the editor asks for a new team.
        /// </summary>
        public async void newEntity()
        {
            renderjt = true;
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            editTeam.openDialog(null);

        }
        /// <summary>
        /// Splits the value's text on a space: the first part becomes Xvalue, and a second part, if
        /// present, becomes Yvalue.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            string[] parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1)
            {
                Yvalue = parts[1];
            }
            this.StateHasChanged();
        }

        /// <summary>
        /// Only stores the team and opens the confirmation; the actual delete happens in
        /// diagClosedAlert.
        /// </summary>
        protected async void DelClicked(Users_Teams actt)
        {
            acttodel = actt;
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a team!?");

        }

        public async void diagClosedAlert2(bool args)
        {

            this.StateHasChanged();
        }
        /// <summary>
        /// args is true when the user confirms. The server returns an empty string on success, or
        /// otherwise the reason the team cannot be deleted. The grid is refreshed in either case.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            if (args)
            {
                await httpService.setToken();
                // ReferenceHandler.Preserve writes $id/$ref metadata, so the server must read the
                // same format.
                HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/DeleteTeam", acttodel, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                string result = await response.Content.ReadFromJsonAsync<string>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                if (result != "")
                {
                    AlertDialogs2.openDialog("Cannot Delete", result);
                }
                else
                {
                    // Removes the same object that DelClicked stored from the grid's collection.
                    GridData.Remove(acttodel);
                }
                acttodel = null;
            }

            spareDataGrid.Refresh();
            this.StateHasChanged();
        }

        /// <summary>
        /// The spinner stays visible over the grid while the editor is rendered and opened, using
        /// the same wait as newEntity.
        /// </summary>
        protected async void EditClicked(Users_Teams actt)
        {
            await spareDataGrid.ShowSpinnerAsync();

            renderjt = true;
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            editTeam.openDialog(actt);

            await spareDataGrid.HideSpinnerAsync();
        }
        private void ddSelected(EventArgs arg)
        {
            this.StateHasChanged();
        }

        private async void OnClosed(CloseEventArgs args)
        {
            this.dialogClosed.Invoke(true);
        }
        private async void OnBtnClicked()
        {
            this.dialogClosed.Invoke(true);

            // The parent is notified before the hide is started.
            this.DialogObjDD.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {
           

        }

        /// <summary>
        /// Static, so one list is shared by every instance of the component.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new();


        /// <summary>
        /// Add needs AddContacts and Edit needs EditContacts, while Delete, Cancel and Update are
        /// always added. For example, EditContacts true with AddContacts false gives Edit, Delete,
        /// Cancel, Update. If permMethods or its Permission is null, the toolbar stays an empty
        /// list.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (permMethods != null && permMethods.Permission != null)
                {
                    if (permMethods.Permission.EditContacts)
                    {
                        if (permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new() { "Add", "Edit", "Delete", "Cancel", "Update" };
                        }
                        else
                        {
                            toolBarForSpare = new() { "Edit", "Delete", "Cancel", "Update" };
                        }
                    }
                    else
                    {
                        if (permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new() { "Add", "Delete", "Cancel", "Update" };
                        }
                        else
                        {
                            toolBarForSpare = new() { "Delete", "Cancel", "Update" };
                        }
                    }
                }

                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;


            }
        }
        /// <summary>
        /// Used as the editor's close callback: it ignores args and replaces GridData with the full
        /// list from /GetTeams, so both saved and cancelled edits end in a reload.
        /// </summary>
        public async void jobstatDialogClosed(bool args)
        {

            await httpService.setToken();
            List<Users_Teams> result = await _httpClient.GetFromJsonAsync<List<Users_Teams>>("/GetTeams", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            GridData = new ObservableCollection<Users_Teams>(result);
            spareDataGrid.Refresh();
            this.StateHasChanged();

        }
        /// <summary>
        /// Clears the grid and entity lists and the toolbar, then releases the JS interop
        /// reference; DisposeAsync does the same work.
        /// </summary>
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
        /// Releases only the JS interop reference and leaves the collections as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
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
    }

}
