/*
 * A Blazor dialog that loads units of measure over HTTP into a grid and lets the user add, edit
 * and delete them. A parent calls openDialog, which fetches the full list and shows the dialog.
 * Add and edit set renderUnit, re-render, pause and then open the editUnit child dialog. Delete
 * stores the chosen unit and asks for confirmation; diagClosedAlert then posts it and reloads the
 * grid. The close button notifies the parent through dialogClosed and reloads a compact list into
 * spareValsT, while the first render picks toolbar items from permission flags.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs;

[Route("/GenericDialogs/UnitsDDDialog")]
public partial class UnitsDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
{
    #region "Parameter and Injects"

    /// <summary>
    /// Created on the first render in OnAfterRenderAsync and released by DisposeOld, DisposeAsync
    /// or Dispose; null until then.
    /// </summary>
    private DotNetObjectReference<UnitsDDDialog<TItem>> ObjectReference;
    /// <summary>
    /// AlertDialogs asks for delete confirmation, and its answer arrives in diagClosedAlert;
    /// AlertDialogs2 shows the text the server returns when a delete is refused.
    /// </summary>
    private AlertDialog AlertDialogs = default!, AlertDialogs2 = default!;

    private SfDialog DialogObjDD = default!;
    private SfGrid<UnitOfMeasure>? spareDataGrid = default!;

    private EditUnit editUnit = default!;
    /// <summary>
    /// Set to true by newEntity and EditClicked, each followed by a re-render before editUnit is
    /// used.
    /// </summary>
    public bool renderUnit = false;

    /// <summary>
    /// Holds the unit picked in DelClicked until diagClosedAlert posts it, and is reset to null
    /// after that attempt.
    /// </summary>
    private UnitOfMeasure acttodel;
    private SfDialog DialogErrorMessageDD = default!;

    /// <summary>
    /// Invoked with true from both OnClosed and OnBtnClicked, and neither checks it for null, so a
    /// parent must supply it.
    /// </summary>
    [Parameter] public Action<bool> dialogClosed { get; set; }

    [Parameter] public string selectedVals { get; set; } = default!; 
    [Inject] public PermissionsMethodsClient permMethods { get; set; }

    [Inject] private HttpService httpService { get; set; } = default!;
    [Inject] private HttpClient _httpClient { get; set; } = default!;
    #endregion
    #region "Variables"
    public List<UnitOfMeasure> entityData { get; set; }
    public ObservableCollection<UnitOfMeasure> GridData { get; set; }
    public bool CanRender { get; set; } = false;

    private int ddParentID { get; set; }

    

    /// <summary>
    /// Starts as the collection handed to openDialog; OnBtnClicked replaces it with a new
    /// collection, and disposal clears whichever instance it then holds.
    /// </summary>
    public ObservableCollection<MiniUOM> spareValsT { get; set; }
    /// <summary>
    /// Filled only on the first render; it stays empty when permMethods or its Permission is null.
    /// </summary>
    public List<string> toolBarForSpare = new List<string>();
    public string errorText = "";
    #endregion
    #region "Dialog Methods"
    /// <summary>
    /// The parent must call this to show the dialog: it stores the arguments, refreshes the token,
    /// loads the full list, requests a re-render and only then shows the dialog.
    /// </summary>
    public async void openDialog(int args, ObservableCollection<MiniUOM> spareVals)
    {
        ddParentID = args;
        spareValsT= spareVals;

        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        // Preserve expects the reference metadata that a matching serializer writes for shared
        // objects, and case-sensitive naming requires exact property names.
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var test = await _httpClient.GetFromJsonAsync<List<UnitOfMeasure>>("/GetUnitsofMeasure", options, cancellationToken);
        // A JSON null body would leave test null, and the ObservableCollection constructor throws
        // on null.
        GridData = new ObservableCollection<UnitOfMeasure>(test);

        StateHasChanged();

        // A fixed 200 ms pause separates the re-render request from ShowAsync.
        await Task.Delay(200);
        await DialogObjDD.ShowAsync();
    }

    #endregion

    #region "Buttons and Other Events"

    /// <summary>
    /// Opens the edit dialog with null for a new unit; EditClicked passes an existing one instead.
    /// </summary>
    public async void newEntity()
    {
        renderUnit = true;
        await InvokeAsync(StateHasChanged);
        // On Android and iOS the child dialog is opened right after the re-render; elsewhere a
        // 1000 ms pause comes first.
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        editUnit.openDialog(null);
    }

    public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

    /// <summary>
    /// Defines the CancelBtn
    /// </summary>
    public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

    public bool Checked { get; set; } = true;
    public string Xvalue = "center";
    public string Yvalue = "center";

    /// <summary>
    /// The OnChangeHandler
    /// </summary>
    /// <param name="arg">The arg<see cref="ChangeArgs{bool}"/></param>
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }

    /// <summary>
    /// Only records the unit and asks for confirmation; nothing is deleted until the alert closes.
    /// </summary>
    protected async void DelClicked(UnitOfMeasure  actt)
    {
        acttodel = actt;
        AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a unit of measure!?");

    }
    public async void diagClosedAlert2(bool args)
    {
        StateHasChanged();
    }
    /// <summary>
    /// With a true answer it posts acttodel to /DeleteUnit and reads a string reply; in every case
    /// it then reloads the list and refreshes the grid.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        if (args)
        {
            await httpService.setToken();
            var cancellationToken33 = new CancellationToken();
            JsonSerializerOptions options33 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var respons = await _httpClient.PostAsJsonAsync("/DeleteUnit", acttodel, options33, cancellationToken33);

            var test2 = await respons.Content.ReadFromJsonAsync<string>(options33);

            // An empty string counts as success; any other text is shown as the reason the delete
            // did not happen.
            if (test2 != "")
            {
                AlertDialogs2.openDialog("Cannot Delete", test2);
            }



            acttodel = null;

        }

        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var test = await _httpClient.GetFromJsonAsync<List<UnitOfMeasure>>("/GetUnitsofMeasure", options, cancellationToken);
        GridData = new ObservableCollection<UnitOfMeasure>(test);
        // The grid is refreshed after GridData is replaced so it shows the new collection.
        await spareDataGrid.Refresh();
        StateHasChanged();
    }

    /// <summary>
    /// The grid spinner stays visible while the edit child is rendered and its dialog opened, and
    /// is hidden afterwards.
    /// </summary>
    protected async void EditClicked(UnitOfMeasure actt)
    {
        await spareDataGrid.ShowSpinnerAsync();
        renderUnit = true;
        await InvokeAsync(StateHasChanged);

        if(!OperatingSystem.IsAndroid() &&  !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
       
        editUnit.openDialog(actt);
        await spareDataGrid.HideSpinnerAsync();
    }


    private void ddSelected(System.EventArgs arg)
    {

        StateHasChanged();
    }

    /// <summary>
    /// The OnClosed
    /// </summary>
    /// <param name="args">The args<see cref="CloseEventArgs"/></param>
    private async void OnClosed(CloseEventArgs args)
    {     
        dialogClosed.Invoke(true);  
    }

    /// <summary>
    /// The parent is notified first, then the compact list is fetched into a new collection, and
    /// the dialog is hidden last.
    /// </summary>
    private async void OnBtnClicked()
    {
        dialogClosed.Invoke(true);
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var test = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", options, cancellationToken);
        spareValsT = new ObservableCollection<MiniUOM>(test);

        await DialogObjDD.HideAsync();

    }


    #endregion
    protected override async Task OnInitializedAsync()
    {
    
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        if (firstRender)
        {

            #region Buttons and toolbars Apply

            // Delete, Cancel and Update are always present; Edit needs EditContacts and Add needs
            // AddContacts. For example, EditContacts false with AddContacts true gives Add,
            // Delete, Cancel, Update.
            if (permMethods != null && permMethods.Permission != null)
            {
                if (permMethods.Permission.EditContacts == true)
                {

                    if (permMethods.Permission.AddContacts == true)
                        toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update"  };
                    else
                        toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update"  };
                }
                else
                {
                    if (permMethods.Permission.AddContacts == true)
                        toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update"  };
                    else
                        toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update"  };
                }
            }

            #endregion

            // Created once, so the reference exists for the component's lifetime after its first
            // render.
            ObjectReference = DotNetObjectReference.Create(this);

            CanRender = true;

        }

    }


    /// <summary>
    /// Ignores args and reloads the full list, replacing GridData and refreshing the grid.
    /// </summary>
    public async void jobstatDialogClosed(bool args)
    {
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var test = await _httpClient.GetFromJsonAsync<List<UnitOfMeasure>>("/GetUnitsofMeasure", options, cancellationToken);
        GridData = new ObservableCollection<UnitOfMeasure>(test);
        spareDataGrid.Refresh();
        StateHasChanged();
    }

 

    /// <summary>
    /// Releases only the object reference and leaves every collection untouched.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
 
    /// <summary>
    /// Clearing empties the instances themselves, so a caller still holding the same collection,
    /// such as the one passed to openDialog, sees it emptied too.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear(); 
        }

        if (spareValsT != null)
        {
            spareValsT.Clear();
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
    /// Performs the same clearing and release steps as DisposeAsync.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }

        if (spareValsT != null)
        {
            spareValsT.Clear();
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
