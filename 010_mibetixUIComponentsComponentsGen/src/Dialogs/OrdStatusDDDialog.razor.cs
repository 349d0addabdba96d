/*
 * A Blazor dialog that shows a grid of order status records handed in by its caller, opens a child
 * EditOrderStatus dialog for adding or editing, and deletes a row after a confirmation alert by
 * posting it to the server. After the edit dialog closes, the whole list is fetched again from the
 * server and replaces the grid data. On first render, toolbar items are chosen from the injected
 * permissions. Deletion spans two calls: DelClicked stores the row in acttodel, and
 * diagClosedAlert later reads it, posts it and clears it.
 */
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;
using System.Collections.ObjectModel;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsEx;
using mibetix.shared;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Inputs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs;

[Route("/GenericDialogs/OrdStatusDDDialog")]

public partial class OrdStatusDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render and disposed by DisposeOld, Dispose and DisposeAsync.
    /// </summary>
    private DotNetObjectReference<OrdStatusDDDialog<TItem>>? ObjectReference;

    /// <summary>
    /// Toolbar item names for the grid, filled on first render; stays empty when permMethods or its
    /// Permission is null.
    /// </summary>
    public List<string> toolBarForSpare = new List<string>();

    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    AlertDialog AlertDialogs;
    AlertDialog AlertDialogs2;

    public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

    public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

    [Parameter]
    public Action<bool>? dialogClosed { get; set; }

    [Parameter]
    public string selectedVals { get; set; }

    /// <summary>
    /// Dialog position strings, replaced only by OnChangeHandler.
    /// </summary>
    public string Xvalue = "center";
    public string Yvalue = "center";

    SfDialog DialogObjDD;

    public List<Orders_Status>? entityData { get; set; } = default;

    public ObservableCollection<Orders_Status>? GridData { get; set; } = default;


    public bool Checked { get; set; } = true;


    private SfGrid<Orders_Status> spareDataGrid;


    public string errorText = "";

    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    EditOrderStatus editOrderStatus;

    public bool renderjt;

    public bool CanRender { get; set; } = false;



    /// <summary>
    /// Row awaiting delete confirmation; set by DelClicked, then read and set to null by
    /// diagClosedAlert.
    /// </summary>
    private Orders_Status acttodel;

    private int ddParentID { get; set; }

    public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
    /// <summary>
    /// Keeps the parent id and copies the given items into a new collection, so adding or removing
    /// grid rows does not change the caller's collection; re-renders and waits 200 ms before
    /// showing the dialog.
    /// </summary>
    public async void openDialog(int args, ObservableCollection<Orders_Status> spareVals)
    {
        ddParentID = args;
        GridData = new ObservableCollection<Orders_Status>(spareVals);
        StateHasChanged();
        await Task.Delay(200);
        await DialogObjDD.ShowAsync();
    }


    public async void newEntity()
    {


        // Sets renderjt and re-renders, then waits one second except on Android and iOS before
        // opening the editor; passing null rather than a row is how the editor is opened for a new
        // entity.
        renderjt = true;
        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);

        }

        editOrderStatus.openDialog(null);


    }

    Syncfusion.Blazor.Popups.SfDialog DialogErrorMessageDD;


    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        // Position changes only when the value's text has at least two space-separated parts;
        // otherwise both positions keep their old values.
        var parts = arg.Value.ToString().Split(' ');
        if (parts.Length > 1)
        {
            Xvalue = parts[0];
            Yvalue = parts[1];
        }

        StateHasChanged();
    }




    protected async void DelClicked(Orders_Status actt)
    {
        acttodel = actt;
        // The user's answer arrives in diagClosedAlert through the alert's close callback.
        AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a estimate status!?");



    }



    public async void diagClosedAlert2(bool args)
    {
        StateHasChanged();

    }

    public async void diagClosedAlert(bool args)
    {


        // True means the user confirmed; on false nothing is posted and acttodel keeps its row.
        if (args == true)
        {

            await httpService.setToken();

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // Uses the same reference-preserving serializer options as the list fetch, so the row
            // is sent in that format.
            var certForFg = await _httpClient.PostAsJsonAsync("/DeleteEstimateStatus", acttodel, options, cancellationToken);

            var result = await certForFg.Content.ReadFromJsonAsync<String>(options);
            // A non-empty string from the server is the reason the delete was refused and is shown
            // in the second alert.
            if (result != "")
            {
                AlertDialogs2.openDialog("Cannot Delete", result);
            }
            acttodel = null;
        }

        // The grid is refreshed whether or not the delete was confirmed.
        spareDataGrid.Refresh();



        StateHasChanged();
    }



    protected async void EditClicked(Orders_Status actt)
    {
        // The spinner covers the re-render and the wait, and is hidden once the editor is open.
        await spareDataGrid.ShowSpinnerAsync();

        renderjt = true;
        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);

        }

        editOrderStatus.openDialog(actt);

        await spareDataGrid.HideSpinnerAsync();

    }



    private void ddSelected(System.EventArgs arg)
    {
        StateHasChanged();

    }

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



    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        if (firstRender)
        {

            // With permissions present, Delete, Cancel and Update are always listed, EditContacts
            // adds Edit and AddContacts adds Add; for example, Edit true and Add false gives Edit,
            // Delete, Cancel, Update.
            if (permMethods != null && permMethods.Permission != null)
            {

                if (permMethods.Permission.EditContacts)
                {

                    if (permMethods.Permission.AddContacts)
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

                    if (permMethods.Permission.AddContacts)
                    {


                        toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };

                    }
                    else
                    {
                        toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };


                    }

                }
            }


            ObjectReference = DotNetObjectReference.Create<OrdStatusDDDialog<TItem>>(this);

            // Set only after the first render has finished its setup.
            CanRender = true;


        }



    }


    /// <summary>
    /// Runs when the edit dialog closes: whatever args holds, the whole list is fetched from
    /// /GetOrderStatus and replaces GridData before the grid is refreshed.
    /// </summary>
    public async void jobstatDialogClosed(bool args)
    {
        await httpService.setToken();

        CancellationToken cancellationToken = new CancellationToken();

        JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        List<Orders_Status>? certForFg = await _httpClient.GetFromJsonAsync<List<Orders_Status>>("/GetOrderStatus", options, cancellationToken);
        GridData = new ObservableCollection<Orders_Status>(certForFg);

        spareDataGrid.Refresh();


        StateHasChanged();
    }

    /// <summary>
    /// Disposes only the object reference and leaves the collections as they are.
    /// </summary>
    public async void DisposeOld()
    {
        if (this.ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }



    /// <summary>
    /// Clears the grid data, entity data and toolbar list, then disposes the object reference;
    /// Dispose below does the same steps.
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



        if (this.ObjectReference != null)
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


        if (this.ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }



    }


}
