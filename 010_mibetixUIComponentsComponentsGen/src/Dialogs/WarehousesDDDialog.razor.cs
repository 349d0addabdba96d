/*
 * Shows a caller's warehouses in an editable grid, sets the grid's toolbar from the user's stock
 * permissions, and saves the edited list to the server. The caller passes a collection to
 * openDialog, which becomes GridData and opens the dialog. After the first render,
 * OnAfterRenderAsync builds toolBarForSpare and sets CanRender. On save, OnClicked reads the
 * grid's DataSource and rejects duplicate warehouse names. Otherwise it posts the whole list to
 * /updateWarehousesValues and reads a warehouseDataRet: success hides the dialog and calls
 * dialogClosed(true), failure shows the server's text in errorText.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.Blazor.Inputs;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using System.Text.Json;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs;

[Route("/GenericDialogs/WarehousesDDDialog")]
public partial class WarehousesDDDialog<TItem> : ComponentBase, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Called with true only after a successful save; the parent must set it, because OnClicked
    /// calls it without a null check.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }
    [Parameter]

    public string selectedVals { get; set; }
    #region Declarations
    DotNetObjectReference<WarehousesDDDialog<TItem>> ObjectReference { get; set; }
    SfDialog DialogObjDD;
    /// <summary>
    /// Stays empty until the first render finishes, then holds the grid toolbar items that the
    /// permissions allow.
    /// </summary>
    public List<string> toolBarForSpare = new List<string>();
    SfGrid<Warehouses> spareDataGrid;
    public bool Checked { get; set; } = true;
    public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
    public SfButton CancelBtn = new SfButton { Content = "Cancel" };
    public string Xvalue = "center";
    public string Yvalue = "center";
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }
    [Inject]

    private HttpService httpService { get; set; }
    [Inject]

    private HttpClient _httpClient { get; set; }
    public List<Warehouses> entityData { get; set; }
    public ObservableCollection<Warehouses> GridData { get; set; }
    public bool CanRender { get; set; } = false;

    public string errorText = "";
    SfDialog DialogErrorMessageDD;
    #endregion
    #region Initializations/Validations
    /// <summary>
    /// Assigns the caller's own collection, so edits made in the grid change the caller's items.
    /// The component re-renders and waits 200 ms before ShowAsync, and DialogObjDD must already be
    /// bound by the markup.
    /// </summary>
    public async void openDialog(ObservableCollection<Warehouses> pricebandVals)
    {
        GridData = pricebandVals;

        StateHasChanged();
        await Task.Delay(200);
        await DialogObjDD!.ShowAsync();
    }
    /// <summary>
    /// Splits the value's text on a space into X and Y positions. A bool prints as "True" or
    /// "False", a single part, so Xvalue takes that word and Yvalue keeps its previous value.
    /// </summary>
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        var parts = arg.Value.ToString()!.Split(' ');
        Xvalue = parts[0];
        Yvalue = parts.Length > 1 ? parts[1] : Yvalue;
        StateHasChanged();
    }
    #endregion
    #region Events/Methods
    private async void OnClicked()
    {
        if (spareDataGrid != null)
        {
            // This cast needs the grid's DataSource to be the ObservableCollection given to
            // openDialog.
            var EditedDataChanges = (ObservableCollection<Warehouses>)spareDataGrid!.DataSource;

            var hasErrors = false;

            foreach (var check in EditedDataChanges)
            {
                // Compares every item with the whole list using case-sensitive equality. For
                // example, names A, B, A give a count of 2 for both A rows, so nothing is posted.
                var count = EditedDataChanges.Where(x => x.WarehouseName == check.WarehouseName).Count();
                if (count > 1)
                {
                    hasErrors = true;
                    errorText = "Cannot have duplicate references for warehouses.";
                }
            }

            if (!hasErrors)
            {
                await httpService.setToken();
                // A default token is never cancelled, so the request runs until the server answers
                // or fails.
                var cancellationToken = new CancellationToken();

                // Preserve writes $id and $ref metadata, and the same options are used to read the
                // reply.
                var options = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await _httpClient.PostAsJsonAsync("/updateWarehousesValues", EditedDataChanges.ToList(), options, cancellationToken);
                if (!response.IsSuccessStatusCode)
                {
                    errorText = "Unable to save warehouses.";
                    StateHasChanged();
                    return;
                }
                warehouseDataRet result = null;
                // A body that is not valid JSON leaves result null, and that case shows the same
                // message as a failed status code.
                try
                {
                    result = await response.Content.ReadFromJsonAsync<warehouseDataRet>(options);
                }
                catch (System.Text.Json.JsonException)
                {
                }
                if (result == null)
                {
                    errorText = "Unable to save warehouses.";
                    StateHasChanged();
                    return;
                }

                // The server's value flag decides the outcome: true closes the dialog and notifies
                // the parent, false shows the returned data text as the error.
                if (result.value)
                {
                    await DialogObjDD!.HideAsync();
                    dialogClosed(true);
                }
                else
                {
                    errorText = result.data;
                    StateHasChanged();
                }
            }
        }

    }

    private void OnBtnClicked()
    {
        DialogObjDD!.HideAsync();
    }
    #endregion
    #region Overrides/Disposables/Rendering
    protected override async Task OnInitializedAsync()
    {

    }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {

            // EditStock adds Edit and AddStock adds Add, while Delete, Cancel and Update are
            // always present. If permMethods or its Permission is null, the toolbar stays empty.
            if (permMethods != null && permMethods.Permission != null)
            {
                if (permMethods.Permission!.EditStock == true)
                {
                    if (permMethods.Permission!.AddStock == true)
                    {
                        toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                    }
                }
                else if (permMethods.Permission!.AddStock == true)
                {
                    toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };
                }
                else
                {
                    toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                }

            }

            // Created once here and released by the dispose methods.
            ObjectReference = DotNetObjectReference.Create(this);
            CanRender = true;
        }
    }
    /// <summary>
    /// Garbage clean.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Clearing GridData empties the caller's collection from openDialog as well, since it is the
    /// same instance.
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
    /// <summary>
    /// Does the same cleanup as DisposeAsync, for callers that dispose synchronously.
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

    #endregion
}
