/*
 * Shows a list of asset types in a Syncfusion grid inside a dialog, with add, edit and delete. A
 * caller opens it through openDialog with the rows to show. Add and Edit switch on rendering of an
 * EditAssetType sub-dialog, wait for its reference and then open it; when it closes,
 * asstypeDialogClosed reloads the whole list from the server. Delete keeps the chosen row in
 * acttodel and asks for confirmation; the confirmation callback posts it and either shows the
 * server's message or removes the row. Closing the dialog reports to the parent through
 * dialogClosed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs;
[Route("/GenericDialogs/AssetTypeDDDialog")]
public partial class AssetTypeDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created after the first render and disposed by Dispose, DisposeAsync or DisposeOld.
    /// </summary>
    DotNetObjectReference<AssetTypeDDDialog<TItem>> ObjectReference;
    public List<string> toolBarForSpare = new List<string>();



    public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
    public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
    /// <summary>
    /// Dialog position values, updated by OnChangeHandler.
    /// </summary>
    public string Xvalue = "center";
    public string Yvalue = "center";
    public bool Checked { get; set; } = true;
    AlertDialog AlertDialogs;
    AlertDialog AlertDialogs2;
    SfDialog DialogObjDD;
    SfDialog DialogErrorMessageDD;
    [Inject] HttpService httpService { get; set; }
    [Inject] HttpClient _httpClient { get; set; }
    [Parameter] public Action<bool> dialogClosed { get; set; }
    [Parameter] public string selectedVals { get; set; }
    [Inject] public PermissionsMethodsClient permMethods { get; set; }
    SfGrid<Assets_Types> spareDataGrid;

    public List<Assets_Types> entityData { get; set; }
    public ObservableCollection<Assets_Types> GridData { get; set; }
    /// <summary>
    /// Gates rendering of the EditAssetType sub-dialog; newEntity and EditClicked set it to true
    /// and nothing shown here resets it.
    /// </summary>
    public bool renderasst = false;
    EditAssetType editAssetType;
    int ddParentID { get; set; }

    /// <summary>
    /// The rows are copied into a new ObservableCollection, so removing a row or clearing GridData
    /// on dispose leaves the caller's collection unchanged. The grid is rendered with the new data
    /// before the 200 ms wait and the call that shows the dialog.
    /// </summary>
    public async void openDialog(int args, ObservableCollection<Assets_Types> spareVals)
    {
        ddParentID = args;
        GridData = new ObservableCollection<Assets_Types>(spareVals);
        StateHasChanged();
        await Task.Delay(200);
        await DialogObjDD.ShowAsync();
    }
    public string errorText = "";
    public async void newEntity()
    {

        // The sub-dialog is rendered only once this flag is set, and its @ref is assigned only
        // after that render. On desktop the wait gives the render time to finish before openDialog
        // is called; on Android and iOS there is no wait, so the loop yields until the render has set it.
        renderasst = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        while (editAssetType == null)
        {
            await Task.Yield();
        }
        // Null opens the sub-dialog for a new asset type; EditClicked passes the selected row
        // instead.
        editAssetType.openDialog(null);
    }
    public bool CanRender { get; set; } = false;
    public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        // The first word becomes Xvalue and a second word, if present, becomes Yvalue. A bool
        // value turns into one word such as "True", so only Xvalue changes.
        var parts = arg.Value.ToString().Split(" ");
        Xvalue = parts[0];
        if (parts.Length > 1)
        {
            Yvalue = parts[1];
        }
        StateHasChanged();
    }

    Assets_Types acttodel;
    /// <summary>
    /// Keeps the row so that diagClosedAlert knows what to delete once the warning is answered.
    /// </summary>
    protected async void DelClicked(Assets_Types actt)
    {
        acttodel = actt;

        AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a asset type!?");
    }
    public async void diagClosedAlert2(bool args)
    {
        StateHasChanged();
    }
    /// <summary>
    /// Callback of the delete warning; true means the user confirmed.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {

        if (args)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            // Preserve writes $id/$ref metadata, so the request body and the reply are read with
            // the same reference format.
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            var response = await _httpClient.PostAsJsonAsync("/DeleteAssetType", acttodel, options);
            string responseVal = await response.Content.ReadFromJsonAsync<string>(options);
            // An empty reply means the delete succeeded. Any other text is the server's reason and
            // is shown in the second alert, and the row stays.
            if (responseVal != "")
            {
                AlertDialogs2.openDialog("Cannot Delete", responseVal);
            }
            else
            {
                GridData.Remove(acttodel);
            }
            // Cleared only after a confirmed attempt; if the warning is declined, the previous row
            // stays in acttodel until the next DelClicked replaces it.
            acttodel = null;
        }
        // Runs whether or not the delete was confirmed.
        spareDataGrid.Refresh();
        StateHasChanged();
    }
    protected async void EditClicked(Assets_Types actt)
    {
        
        // The spinner covers the wait while the sub-dialog renders and is hidden only after the
        // sub-dialog has been opened.
        await spareDataGrid.ShowSpinnerAsync();
        renderasst = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        while (editAssetType == null)
        {
            await Task.Yield();
        }
        editAssetType.openDialog(actt);
        await spareDataGrid.HideSpinnerAsync();
    }
    private void ddSelected(EventArgs arg)
    {
        StateHasChanged();
    }

    private async void OnClosed(CloseEventArgs args)
    {

        // The parent always gets true, however the dialog was closed.
        dialogClosed(true);
    }
    private async void OnBtnClicked()
    {


        // The parent is told before the hide is started, and the hide is not awaited.
        dialogClosed(true);
        DialogObjDD.HideAsync();

    }
    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// The toolbar is chosen on the first render from two flags. For example, EditContacts false
    /// and AddContacts true gives Add, Delete, Cancel, Update. If permMethods or its Permission is
    /// null, the toolbar stays empty.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            if (permMethods != null)
            {
                if (permMethods.Permission != null)
                {
                    if (permMethods.Permission.EditContacts)
                    {
                        if (permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update"};
                        }
                        else
                        {
                           
                            toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update"};
                        }
                    }
                    else
                    {
                        if (permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update"};
                        }
                        else
                        {
                            toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update"};
                        }
                    }

                }
            }
            ObjectReference = DotNetObjectReference.Create(this);
            CanRender = true;
        }
    }
    /// <summary>
    /// Called when the edit sub-dialog closes; args is not used. The whole list is fetched again
    /// and replaces GridData, so the grid shows what the server holds, including rows changed in
    /// the sub-dialog.
    /// </summary>
    public async void asstypeDialogClosed(bool args)
    {
        await httpService.setToken();

        JsonSerializerOptions options = new JsonSerializerOptions();
        options.PropertyNameCaseInsensitive = false;
        options.ReferenceHandler = ReferenceHandler.Preserve;
        options.MaxDepth = 128;
        List<Assets_Types> response = await _httpClient.GetFromJsonAsync<List<Assets_Types>>("/GetAssetTypes", options);
        GridData = new ObservableCollection<Assets_Types>(response);
        spareDataGrid.Refresh();
        StateHasChanged();
    }

    /// <summary>
    /// Disposes only the object reference; Dispose and DisposeAsync also clear the collections.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Clears the local collections and disposes the object reference; it does the same work as
    /// Dispose.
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
        if (toolBarForSpare != null)
        {
            toolBarForSpare.Clear();
        }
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
        if (toolBarForSpare != null)
        {
            toolBarForSpare.Clear();
        }
        if (ObjectReference != null)
        {

            ObjectReference?.Dispose();
        }
    }
}
