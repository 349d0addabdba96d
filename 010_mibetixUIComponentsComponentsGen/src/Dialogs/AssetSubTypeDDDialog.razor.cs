/*
 * Shows a dialog with a grid of asset subtypes, taking its rows from the caller and letting the
 * user add, edit or delete them. openDialog copies the supplied collection into GridData and then
 * shows DialogObjDD. Add and edit render a child EditAssetSubType dialog on demand. When that
 * child closes, the whole list is fetched again from /GetAssetSubTypes. Delete asks for
 * confirmation through AlertDialogs, posts to /DeleteAssetSubType, and then either shows the
 * server's message in AlertDialogs2 or removes the row locally. On first render, permission flags
 * decide which toolbar entries go into toolBarForSpare.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Calendars;
using Accelist.FluentValidation.Blazor;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;
using System.Net.Http;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using Syncfusion.Blazor.DropDowns;
using System.Linq.Expressions;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Inputs;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/AssetSubTypeDDDialog")]
    public partial class AssetSubTypeDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region dialog
        /// <summary>
        /// Stays empty unless permMethods and its Permission are both non-null on the first render.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();

        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };
        #endregion 
        /// <summary>
        /// Created on the first render and disposed by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<AssetSubTypeDDDialog<TItem>>? ObjectReference;

        /// <summary>
        /// Called with true from OnClosed and OnBtnClicked without a null check, so the parent must
        /// supply it.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        AlertDialog AlertDialogs;

        AlertDialog AlertDialogs2;
        public string Xvalue = "center";
        public string Yvalue = "center";

        public bool Checked { get; set; } = true;
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        public string errorText = "";

        [Parameter] public string selectedVals { get; set; }
        SfDialog DialogObjDD;
        SfDialog DialogErrorMessageDD;
        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        SfGrid<Assets_SubTypes> spareDataGrid;
        public List<Assets_SubTypes> entityData { get; set; }
        public ObservableCollection<Assets_SubTypes> GridData { get; set; }
        EditAssetSubType? editAssetSubType;
        public bool renderasst = false;
        /// <summary>
        /// Holds the row awaiting deletion between DelClicked and the confirmation result in
        /// diagClosedAlert.
        /// </summary>
        Assets_SubTypes acttodel = null;

        public bool CanRender { get; set; }
        private int ddParentID { get; set; }
        /// <summary>
        /// Copies spareVals into a new collection, so removing rows from GridData leaves the
        /// caller's collection unchanged. The 200 ms wait after StateHasChanged gives the re-render
        /// time to run before DialogObjDD is shown.
        /// </summary>
        public async void openDialog(int args, ObservableCollection<Assets_SubTypes> spareVals)
        {
            this.ddParentID = args;
            GridData = new ObservableCollection<Assets_SubTypes>(spareVals);
            StateHasChanged();
            await Task.Delay(200);
            await DialogObjDD.ShowAsync();
        }
        /// <summary>
        /// renderasst must be true and the component re-rendered before editAssetSubType is used.
        /// Passing null asks the child dialog for a new entity.
        /// </summary>
        public async void newEntity()
        {
            renderasst = true;
            await InvokeAsync(StateHasChanged);

            // Only desktop and browser platforms wait one second for the child component to
            // render; Android and iOS open it at once.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            { await Task.Delay(1000); }


            editAssetSubType.openDialog(null);
        }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
        {
            // The value must hold two space-separated words, for example "left top" gives Xvalue
            // "left" and Yvalue "top". A value with no space throws on index 1.
            this.Xvalue = arg.Value.ToString().Split(' ')[0];
            this.Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
      
        /// <summary>
        /// Only records the row and opens the confirmation; the request itself is sent from
        /// diagClosedAlert.
        /// </summary>
        protected async void DelClicked(Assets_SubTypes actt)
        {
            acttodel = actt;
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a manufacturer!?");
        }
        public async void diagClosedAlert2(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// args is true when the user confirms. The grid is refreshed whether or not the delete
        /// ran.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            if (args)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                // Preserve reads and writes $id/$ref metadata; 0x80 sets the maximum nesting depth
                // to 128.
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 0x80;

                string outStrings = await (await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.Assets_SubTypes>("/DeleteAssetSubType", acttodel, options)).Content.ReadFromJsonAsync<string>(options);
                // An empty string from the server means the delete succeeded. Any other text is
                // shown and the row stays in the grid.
                if (outStrings != "")
                {
                    AlertDialogs2.openDialog("Cannot Delete", outStrings);
                }
                else
                {
                    GridData.Remove(acttodel);
                }
                 // Cleared after either outcome so the stored row is not reused.
                 acttodel = null;
            }
            spareDataGrid.Refresh();
            StateHasChanged();
        }
        /// <summary>
        /// Shows the grid spinner while the child dialog is rendered and opened with the selected
        /// row, the same way as newEntity.
        /// </summary>
        protected async void EditClicked(Assets_SubTypes actt)
        {
            await spareDataGrid.ShowSpinnerAsync();
            renderasst = true;
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            { await Task.Delay(1000); }

            editAssetSubType.openDialog(actt);
            await spareDataGrid.HideSpinnerAsync();
        }
        /// <summary>
        /// Ignores args and always reloads the full list from the server. GridData is replaced, not
        /// updated in place, so any earlier copy from openDialog is discarded.
        /// </summary>
        public async void asssubtypeDialogClosed(bool args)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            options.MaxDepth = 0x80;
            List<Assets_SubTypes> spareVals = await _httpClient.GetFromJsonAsync<List<Assets_SubTypes>>("/GetAssetSubTypes", options);
            GridData = new ObservableCollection<Assets_SubTypes>(spareVals);
            spareDataGrid.Refresh();
            StateHasChanged();
        }

        private void ddSelected(System.EventArgs arg)
        {
            StateHasChanged();
        }

        private async void OnClosed(CloseEventArgs args)
        {
            dialogClosed(true); 
        }
        private async void OnBtnClicked()
        {
            dialogClosed(true);
            DialogObjDD.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// When Permission exists, "Delete", "Cancel" and "Update" are always included. "Edit" is
        /// added when EditContacts is true and "Add" when AddContacts is true. For example,
        /// EditContacts true and AddContacts false gives Edit, Delete, Cancel, Update.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (permMethods != null)
                {
                    if (permMethods.Permission != null)
                    {
                        if (permMethods.Permission.EditContacts == true)
                        {
                            if (permMethods.Permission.AddContacts == true)
                            {
                                toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                            }
                            else
                            {
                                toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                            }
                        }
                        else
                        {
                            if (permMethods.Permission.AddContacts == true)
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
                ObjectReference = DotNetObjectReference.Create(this);
                // CanRender becomes true only after this first-render setup has run.
                CanRender = true;
            }

        }



        public async void asstypeDialogClosed(bool args)
        {
            spareDataGrid.Refresh();
            StateHasChanged();
        }
        /// <summary>
        /// Releases only the JS interop reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Static, so one list is shared by every instance of this component, whatever TItem is.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();

        /// <summary>
        /// Performs the same cleanup as Dispose. Clearing GridData does not touch the caller's
        /// collection because openDialog made a copy.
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
