/*
 * A Syncfusion dialog that lists estimate item types in a grid and lets the user add, edit or
 * delete them. The parent passes rows into openDialog, which shows the dialog. Add and Edit open
 * the estSettingsEdit dialog, and acttypeDialogClosed then reloads the full list from
 * "/GetEstItemTypes". A delete goes through a confirmation alert, and diagClosedAlert posts the ID
 * to the server. The server's reply decides whether the row leaves the grid or a second alert
 * shows why it could not.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using mibetix.Global;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;
using Button = Syncfusion.Blazor.Buttons.SfButton;
using CornerType = Syncfusion.Blazor.Buttons.CornerType;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.Spinner;
using System.Diagnostics.Metrics;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.InPlaceEditor;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/EstTypeDDDialog")]
    public partial class EstTypeDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<EstTypeDDDialog<TItem>>? ObjectReference;
        AlertDialog AlertDialogs;
        AlertDialog AlertDialogs2;

        [Parameter] public Action<bool> dialogClosed { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Parameter] public string selectedVals { get; set; }

        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        public List<Orders_Item_Types> entityData { get; set; }
        public ObservableCollection<Orders_Item_Types> GridData { get; set; }
        public List<string> toolBarForSpare = new List<string>();

        public Button OkBtn = new Button { Content = "Save", IsPrimary = true };
        public Button CancelBtn = new Button { Content = "Cancel" };

        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        private SfDialog DialogObjDD;
        SfGrid<Orders_Item_Types> spareDataGrid;
        private EditEstType estSettingsEdit;
        public bool renderjt = false;

        private Orders_Item_Types acttodel;
        public string errorText = "";
        SfDialog DialogErrorMessageDD;
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }

        /// <summary>
        /// Static, so this one list is shared by every instance of the dialog for every TItem.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();

        /// <summary>
        /// Stores args in ddParentID and copies spareVals into a new collection, so removing rows
        /// here leaves the caller's collection as it was. The 200 ms pause lets the re-render
        /// queued by StateHasChanged run before ShowAsync opens the dialog.
        /// </summary>
        public async void openDialog(int args, ObservableCollection<Orders_Item_Types> spareVals)
        {
            
            ddParentID = args;
            GridData = new ObservableCollection<Orders_Item_Types>(spareVals);
            StateHasChanged();
            await Task.Delay(200);
            await DialogObjDD.ShowAsync();
        }

        /// <summary>
        /// Replaces GridData with the server's list, not with the rows passed to openDialog. With
        /// case-sensitive names, property names must match exactly. ReferenceHandler.Preserve
        /// expects the reference metadata that this setting writes.
        /// </summary>
        public async Task setEstItemTypes()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var sources = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options,
               cancellationToken);
            GridData = new ObservableCollection<Orders_Item_Types>(sources);
        }
        /// <summary>
        /// Sets renderjt and re-renders before using estSettingsEdit. On anything other than
        /// Android or iOS it waits a further 1000 ms. Passing null to openDialog is the new-item
        /// case; EditClicked passes an existing row instead.
        /// </summary>
        public async void newEntity()
        {
            renderjt = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            estSettingsEdit.openDialog(null);
        }


        /// <summary>
        /// Expects at least two space-separated tokens: "left top" gives Xvalue "left" and Yvalue
        /// "top". Any tokens after the second are ignored.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<string> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        /// <summary>
        /// Only records the row and asks for confirmation. acttodel holds the row until
        /// diagClosedAlert reads it and then resets it to null.
        /// </summary>
        protected async void DelClicked(Orders_Item_Types actt)
        {
            acttodel = actt;
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a estimate type!?");
            
        }

        public async void diagClosedAlert2(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// When the user declines, no request is sent, but the grid is still refreshed.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            if (args)
            {
                await httpService.setToken();
                var cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Only the row's EstimateItemTypeID is posted, not the whole object.
                var jsonHttpResult = await _httpClient.PostAsJsonAsync("/DeleteOrdersItemsType", acttodel.EstimateItemTypeID, options,
                   cancellationToken);
                var jsonResponsea = await jsonHttpResult.Content.ReadFromJsonAsync<string>(options);
                // A non-empty reply is treated as the reason the delete was refused and is shown
                // in the second alert, and the row stays. Otherwise the row is removed from
                // GridData. Removing it from the local copy means no reload is needed.
                if (jsonResponsea != "")
                {
                    AlertDialogs2.openDialog("Cannot Delete", jsonResponsea);
                }
                else
                {
                    GridData.Remove(acttodel);
                }
                acttodel = null;
            }
            spareDataGrid.Refresh();
            StateHasChanged();

        }

        /// <summary>
        /// Shows the grid spinner for the whole wait, including the 1000 ms delay on non-mobile
        /// platforms, and hides it after estSettingsEdit.openDialog has been called with the row.
        /// </summary>
        protected async void EditClicked(Orders_Item_Types actt)
        {
            await spareDataGrid.ShowSpinnerAsync();
            renderjt = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            estSettingsEdit.openDialog(actt);
            await spareDataGrid.HideSpinnerAsync();
        }
        private void ddSelected(System.EventArgs arg)
        {
            StateHasChanged();
        }
        
        /// <summary>
        /// Both this handler and OnBtnClicked report true to the parent. OnBtnClicked also hides
        /// the dialog itself.
        /// </summary>
        private async void OnClosed(CloseEventArgs args)
        {
            dialogClosed.Invoke(true);
        }
        
        private async void OnBtnClicked()
        {
            dialogClosed.Invoke(true);
            DialogObjDD.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
            
        }

        /// <summary>
        /// The toolbar is built only on the first render, and only when permMethods and its
        /// Permission are both set. In any other case it stays empty. EditContacts adds "Edit" and
        /// AddContacts adds "Add". "Delete", "Cancel" and "Update" appear in all four combinations.
        /// For example, AddContacts true with EditContacts false gives Add, Delete, Cancel, Update.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender) {
                if (permMethods != null)
                {
                    if (permMethods.Permission != null)
                    {
                        if (permMethods.Permission.EditContacts)
                        {
                            if (permMethods.Permission.AddContacts)
                            {
                                toolBarForSpare = new List<string>
                        {
                            "Add",
                            "Edit",
                            "Delete",
                            "Cancel",
                            "Update"
                        };
                            }
                            else
                            {
                                toolBarForSpare = new List<string>
                        {
                            "Edit",
                            "Delete",
                            "Cancel",
                            "Update"
                        };
                            }
                        }
                        else
                        {
                            if (permMethods.Permission.AddContacts)
                            {
                                toolBarForSpare = new List<string>
                        {
                            "Add",
                            "Delete",
                            "Cancel",
                            "Update"
                        };
                            }
                            else
                            {
                                toolBarForSpare = new List<string>
                        {
                            "Delete",
                            "Cancel",
                            "Update"
                        };
                            }
                        }

                    }
                }
                // The reference to this component is created once, here, and released by the
                // dispose methods. CanRender turns true only after the first render.
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }

        }

        /// <summary>
        /// Reloads from the server instead of reusing the rows passed to openDialog. Once an add or
        /// edit closes, the grid therefore shows the server's full list.
        /// </summary>
        public async void acttypeDialogClosed(bool args)
        {
            await setEstItemTypes();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Releases only the JS interop reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        
        /// <summary>
        /// Does the same work as Dispose. Clearing GridData empties only this component's own
        /// collection, because openDialog and setEstItemTypes each build a new one.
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
            if (ObjectReference is not null)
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
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
