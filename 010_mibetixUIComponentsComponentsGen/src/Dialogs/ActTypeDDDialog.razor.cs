/*
 * A Blazor component that shows a Syncfusion dialog with a grid of activity item types, lets the
 * user add, edit or delete them, and tells its parent through dialogClosed when it closes.
 * openDialog copies the caller's rows into GridData and shows the dialog. newEntity and
 * EditClicked switch on the EditJobType child and open it, and acttypeDialogClosed reloads the
 * rows from /GetActItemTypes. Deleting takes two steps: DelClicked stores the row and asks for
 * confirmation, then diagClosedAlert posts the row and drops it from GridData if the server
 * returns an empty string. The grid toolbar is chosen once, after the first render, from the
 * permission flags.
 */
using Accelist.FluentValidation.Blazor;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.Spinner;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using Microsoft.JSInterop;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Syncfusion.Blazor.Notifications;
using System.Linq.Expressions;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Http;

// For More Information At : https://help.syncfusion.com/cr/blazor/Syncfusion.Blazor.Grids.GridColumns.html#properties

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/ActTypeDDDialog")]
    public partial class ActTypeDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {


        /// <summary>
        /// The parent must set this, because OnClosed and OnBtnClicked both call it directly with
        /// true.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        [Inject]
#pragma warning restore BL0007 // Component parameters should be auto properties
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        //BLC-292
        [Parameter]
        public string selectedVals { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
#pragma warning restore BL0007 // Component parameters should be auto properties

        /// <summary>
        /// Created once on first render and released by DisposeOld, Dispose or DisposeAsync.
        /// </summary>
        DotNetObjectReference<ActTypeDDDialog<TItem>> ObjectReference;
        /// <summary>
        /// AlertDialogs asks the user to confirm a delete; AlertDialogs2 shows the message the
        /// server returns when it refuses one.
        /// </summary>
        AlertDialog AlertDialogs, AlertDialogs2;


        public List<Activities_Items_Types> entityData { get; set; }
        public ObservableCollection<Activities_Items_Types> GridData { get; set; }
        /// <summary>
        /// Names of the grid toolbar items; the list stays empty until the first render fills it
        /// from the permissions.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

        /// <summary>
        /// Dialog position values, reset by OnChangeHandler.
        /// </summary>
        public string Xvalue = "center";
        public string Yvalue = "center";

        public bool Checked { get; set; } = true;
        public string errorText = "";

        /// <summary>
        /// Stays false until OnAfterRenderAsync finishes its first-render work.
        /// </summary>
        public bool CanRender { get; set; } = false;


        private int ddParentID { get; set; }


        /// <summary>
        /// Static, so every instance with the same TItem shares this one list.
        /// </summary>
        public static List<mibetix.shared.ModelsEx.MiniInventoryForDropDown> inventoryCharges = new List<mibetix.shared.ModelsEx.MiniInventoryForDropDown>();

        

        //BL-89
        SfDialog DialogObjDD;
        SfDialog DialogErrorMessageDD;
        SfGrid<Activities_Items_Types> spareDataGrid;

        
        EditJobType jobsSettingsEdit;
        /// <summary>
        /// newEntity and EditClicked set this to true before they call jobsSettingsEdit; nothing
        /// here sets it back to false.
        /// </summary>
        public bool renderjt = false;

        //BL-89
        public async void openDialog(int args, ObservableCollection<Activities_Items_Types> spareVals)
        {
            ddParentID = args;
            // Copies the rows into a new collection, so removing a deleted row from GridData
            // leaves the caller's collection unchanged.
            GridData = new ObservableCollection<Activities_Items_Types>(spareVals);
            this.StateHasChanged();
            // Waits 200 ms after asking for a render, then shows the dialog.
            await Task.Delay(200);

            await DialogObjDD.ShowAsync();
        }


        public async void newEntity()
        {
            renderjt = true;
            await InvokeAsync(() => StateHasChanged());

            // Only on platforms other than Android and iOS, waits one second after the render
            // before calling into jobsSettingsEdit.
            if (!OperatingSystem.IsAndroid()&& !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            // Passing null opens the editor without an existing item.
            jobsSettingsEdit.openDialog(null);

        }


        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // The value's text is split on spaces, with the first word going to Xvalue and the
            // last to Yvalue; a single word such as "True" ends up in both.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[^1];
            StateHasChanged();
        }

        Activities_Items_Types acttodel;
        //BL-89
        protected async void DelClicked(Activities_Items_Types actt)
        {
            acttodel = actt;
            // Nothing is deleted here; diagClosedAlert later reads acttodel once the user answers.
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a job type!?");

        }

        public async void diagClosedAlert2(bool args)
        {
            //BL-251 there are issues with refreshing the grid, so Ill just leave this here
            this.StateHasChanged();

        }

        /// <summary>
        /// Only when args is true does it post acttodel to /DeleteActivitiesItemsType and apply the
        /// reply.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            if (args)
            {

                //added for BL-59
                await httpService.setToken();

                // Preserve reference handling writes and reads $id/$ref metadata, so the request
                // and the response both use that format.
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                CancellationToken cancellationToken;
                cancellationToken = default(CancellationToken);
                var response = await _httpClient.PostAsJsonAsync<Activities_Items_Types>("/DeleteActivitiesItemsType", acttodel, options, cancellationToken);
                var stringResult = await response.Content.ReadFromJsonAsync<string>(options);


                // An empty reply means the delete succeeded and the row is removed; any other text
                // is shown as the reason it failed.
                if (stringResult != "")
                {
                    AlertDialogs2.openDialog("Cannot Delete", stringResult);

                }
                else
                {
                    GridData?.Remove(acttodel);
                }

                // Cleared only after a confirmed attempt; if args is false, acttodel keeps its row
                // until the next DelClicked replaces it.
                acttodel = null;

            }
            // The grid is refreshed whether or not the delete went ahead.
            spareDataGrid.Refresh();
            this.StateHasChanged();
        }



        //BL-89
        protected async void EditClicked(Activities_Items_Types actt)
        {
            
            // The spinner covers the grid while the editor opens and is hidden after openDialog
            // returns.
            await spareDataGrid.ShowSpinnerAsync();
            renderjt = true;
            await InvokeAsync(() => StateHasChanged());

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            jobsSettingsEdit.openDialog(actt);
            await spareDataGrid.HideSpinnerAsync();
        }




        private void ddSelected(EventArgs arg)
        {

            this.StateHasChanged();
        }

        private async void OnClosed(CloseEventArgs args)
        {
           // Both ways of closing report true to the parent.
           dialogClosed(true);
        }

        private async void OnBtnClicked()
        {
            dialogClosed(true);
            // HideAsync is not awaited, so the parent hears of the close before the dialog has
            // finished hiding.
            DialogObjDD.HideAsync();
        }




        protected override async Task OnInitializedAsync()
        {

        }





        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // If there is no permission object, the toolbar stays empty.
                if (permMethods != null && permMethods.Permission != null)
                {


                    // Example: EditContacts true and AddContacts false gives Edit, Delete, Cancel,
                    // Update; Delete, Cancel and Update are in every case.
                    if (permMethods.Permission.EditContacts)
                    {
                        if(permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                        }
                        else
                        {
                            toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                        }
                    }
                    else if(permMethods.Permission.AddContacts)
                    {
                        toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                    }
                }


                ObjectReference = DotNetObjectReference.Create(this);

                CanRender = true;

            }



        }




        //BL-89
        public async void acttypeDialogClosed(bool args)
        {

            // Reloads the rows from the server first, then asks for a render through InvokeAsync.
            await setActItemTypes();
            
            await InvokeAsync(() => StateHasChanged());


        }
        public async Task setActItemTypes()
        {
            //added for BL-59
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            CancellationToken cancellationToken = default(CancellationToken);
            // GetFromJsonAsync throws on a status that is not a success, so GridData then keeps
            // its old rows.
            List<Activities_Items_Types> accTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>($"/GetActItemTypes", options,cancellationToken);

            // Replaces the collection instead of changing it, so any rows that came from
            // openDialog are discarded.
            GridData = new ObservableCollection<Activities_Items_Types>(accTypes);

        }


#pragma warning restore BL0005 // Component parameter should be auto properties

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

#pragma warning restore CDTJS046 // Do not use block comment as documentation start token. Use the line comment format here instead

#pragma warning restore CDTJS046 // Do not use block comment as documentation start token. Use the line comment format here instead
        /// <summary>
        /// Does the same work as Dispose: clears GridData, entityData and the toolbar list, then
        /// disposes the object reference.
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
