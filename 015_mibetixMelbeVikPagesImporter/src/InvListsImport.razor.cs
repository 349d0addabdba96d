/*
 * Lets a user pick one or more Excel workbooks, reads them with a progress bar, checks that the
 * YourID column is filled and unique, and hands the rows to an importer dialog that creates a new
 * item list or updates an existing one. On first render it loads item types, refreshes the cached
 * permissions and creates the file-reader references. Reached with a pricelistID query value, it
 * first loads that list's name, so the dialog shows "Update" and hides the name box. An import
 * goes OnInputChange, then UploadFile, ReadFileFrom, readFileFulldd and processToExcel.
 * BuildRenderTree builds the markup by hand and captures child dialogs by reference.
 */
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.
#pragma warning disable IDE1006
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Tewr.Blazor.FileReader;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using static Syncfusion.Blazor.Grids.Action;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// Blazor serves this component at this path; the optional pricelistID query value is read in
/// OnInitializedAsync.
/// </summary>
[Route("/Importer/InvListsImport")]
public class InvListsImport : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on first render and disposed by Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    private DotNetObjectReference<InvListsImport>? ObjectReference;
    [Inject]
    private HttpService httpService { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; }
    [Inject]
    private PermissionsMethodsClient permissionsMethods { get; set; }

    [Inject]
    private IFileReaderService fileReaderService { get; set; } = default!;
    [Inject]
    public ILocalStorageService localStorage { get; set; }

    private SfSpinner SpinnerObj { get; set; }

    public bool Checked { get; set; } = true;
    /// <summary>
    /// Keeps the Import button disabled until OnInputChange finds at least one file in the file
    /// input.
    /// </summary>
    private bool isdisab = true;
    public ObservableCollection<StockPriceList> PriceListsGridData { get; set; }

    List<string> Tool = new List<string>() { "Search" };

    private FileLoadingDialog LoadingDialogs;
    private bool DlgVisible;
    private EstTypeDDDialog<Orders_Item_Types> estTypeDDDialog;
    private SfGrid<StockPriceList> pricelistsDataGrid;
    private ElementReference dropTargetElement;
    private ElementReference dropTargetInput;
    private IFileReaderRef? dropReference;
    private IFileReaderRef? ipReference;
    public AlertDialog AlertDialogs;
    /// <summary>
    /// Set by OnAdditiveChange and passed to RegisterDropEventsAsync when drop events are
    /// registered again.
    /// </summary>
    private bool Additive { get; set; }

    /// <summary>
    /// Class added to a drop zone while a file is dragged over it; BuildRenderTree also writes both
    /// class names into the page's style element.
    /// </summary>
    private const string dropTargetDragClass = "droptarget-drag";
    private const string dropTargetClass = "droptarget";

    /// <summary>
    /// Add does not check for duplicates and Remove takes out one occurrence, so the drag class
    /// stays while enter and leave events are unbalanced.
    /// </summary>
    private List<string> _dropClasses = new List<string> { dropTargetClass };
    private List<string> _ipdropClasses = new List<string> { dropTargetClass };

    /// <summary>
    /// Filled by RefreshFileList from the matching reader reference; the names in IpFileList are
    /// listed under the file input.
    /// </summary>
    private List<IFileInfo> DropFileList { get; } = new List<IFileInfo>();
    private List<IFileInfo> IpFileList { get; } = new List<IFileInfo>();

    /// <summary>
    /// Joins the class list into a class attribute, e.g. "droptarget droptarget-drag" during a
    /// drag.
    /// </summary>
    private string DropClass
    {
        get => string.Join(" ", _dropClasses);
    }
    private string IpDropClass
    {
        get => string.Join(" ", _ipdropClasses);
    }

    /// <summary>
    /// Collects plain-text notes about file details and drops; ReadFileFrom resets it to empty. The
    /// log shown in the dialog is Outputs.
    /// </summary>
    private string? Output { get; set; }

    public StockPriceList selectedCont { get; set; } = new StockPriceList();

    public ObservableCollection<Orders_Item_Types> _Types { get; set; } = new ObservableCollection<Orders_Item_Types>();


    [CascadingParameter]
    private Task<AuthenticationState>? authenticationStateTask { get; set; }

    /// <summary>
    /// plid comes from the query string; pName and pFName come from the server only when plid is
    /// set. A non-null pName puts the dialog into update mode.
    /// </summary>
    private int? plid;
    private string pName;
    private string pFName;
    /// <summary>
    /// E.g. "?pricelistID=42" sets plid to 42 and requests "/GetStockPricesByID?id=42". A value
    /// that isn't an integer makes Convert.ToInt32 throw.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (QueryHelpers.ParseQuery(NavManager.ToAbsoluteUri(NavManager.Uri).Query).TryGetValue("pricelistID", out Microsoft.Extensions.Primitives.StringValues pl))
        {
            plid = Convert.ToInt32((string?)pl);
        }
        if (plid != null)
        {
            await httpService.setToken();
            // A default CancellationToken can never be cancelled, so the request runs to
            // completion.
            CancellationToken cancellationToken = new CancellationToken();
            // Preserve makes the serializer resolve $id/$ref metadata in the response, and
            // property names must match their case exactly.
            StockPriceList? cList = await _httpClient.GetFromJsonAsync<StockPriceList>("/GetStockPricesByID?id=" + plid.Value, new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            pName = cList.PriceListName;
            pFName = cList.FileName;
        }

    }
    SfDialog DialogObj;
    /// <summary>
    /// Handler for the dialog's Close button; it only hides the dialog.
    /// </summary>
    private async void OnCancelClick()
    {

        await DialogObj.HideAsync();
    }
    public bool Clicked = false;

    public async void openDialog()
    {
        await DialogObj.ShowAsync();
    }
    /// <summary>
    /// Rerenders after the alert dialog closes.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        this.StateHasChanged();

    }
    public async void Down(MouseEventArgs args)
    {
        Clicked = true;
    }
    /// <summary>
    /// isOpening makes a second click do nothing while the first is still showing and hiding the
    /// grid spinner.
    /// </summary>
    protected async void EditPLClicked(StockPriceList priceList)
    {
        if (!isOpening)
        {
            isOpening = true;
            await pricelistsDataGrid.ShowSpinnerAsync();

            await pricelistsDataGrid.HideSpinnerAsync();
            isOpening = false;
        }

    }
    private bool isOpening = false;

    /// <summary>
    /// All of this runs once, after the first render, because DialogObj and the element references
    /// are only captured once markup exists.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await setTypes();
            // Permissions are cached in local storage under the key "perms", together with their
            // LastUpdated time.
            var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var LastUpdated = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            // Cached permissions are refetched when absent or when the server's last-update time
            // differs from the cached one. Either the fresh or the cached permissions are pushed
            // through setInitialPermissions.
            if (perms == null || LastUpdated != perms.LastUpdated)
            {
                await httpService.setToken();
                var cancellationToken2 = new CancellationToken();
                var newperms = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                }, cancellationToken2);

                // The fresh copy is stored so a later visit can skip the request while the
                // server's last-update time stays the same.
                await localStorage.SetItemAsync<PermissionsMini>("perms", newperms);
                await permissionsMethods.setInitialPermissions(newperms!);
            }
            else
            {
                await permissionsMethods.setInitialPermissions(perms!);
            }
            // Both references are made before any drop or file-list handler dereferences them.
            dropReference = fileReaderService.CreateReference(dropTargetElement);
            ipReference = fileReaderService.CreateReference(dropTargetInput);

            try
            {
                await dropReference.RegisterDropEventsAsync(preventDropOnDocument: false);
            }
            catch
            {
                // The internals will throw an InvalidOperationException when a listener already exists.
                // This is fine, since our purpose is to ensure that one exists, not to strictly add one.
            }

            // Wraps this component so it can be handed to JavaScript interop; the disposal methods
            // release it.
            ObjectReference = DotNetObjectReference.Create(this);
            // Reached by route to update a list (pricelistID), the page is this dialog alone.
            if (plid != null) { await DialogObj.ShowAsync(); }
        }

    }
    /// <summary>
    /// Called by ImporterDialog when it closes; its message is appended to the log shown in the
    /// dialog and the page rerenders.
    /// </summary>
    public async void diagClosed(string args)
    {

        Outputs += args;
        this.StateHasChanged();


    }
    /// <summary>
    /// Closing the loading dialog cancels the current read: readFileFulldd checks the token after
    /// each chunk, and ReadFileFrom swallows the resulting exception.
    /// </summary>
    public async void diagClosedLoad(bool args)
    {
        LoadingDialogs.closeDialog();
        if (source != null)
        {
            source.Cancel();
        }
        this.StateHasChanged();


    }

    /// <summary>
    /// Clears the drop zone's selection on the JavaScript side, then rebuilds DropFileList so the
    /// view matches.
    /// </summary>
    public async Task ClearDrop()
    {
        await dropReference.ClearValue();
        await RefreshDropFileList();
    }

    private Task RefreshDropFileList() => RefreshFileList(dropReference, DropFileList);
    private Task RefreshIpFileList() => RefreshFileList(ipReference, IpFileList);

    /// <summary>
    /// Same effect as clearClick: empties the file input and refreshes the listed names.
    /// </summary>
    public async Task ClearClick()
    {
        await ipReference.ClearValue();
        await RefreshIpFileList();
    }

    /// <summary>
    /// Removes the drag highlight before rerendering and reloading the dropped file list.
    /// </summary>
    public async Task OnDrop(EventArgs e)
    {
        Output += "Dropped a file.";
        _dropClasses.Remove(dropTargetDragClass);
        StateHasChanged();
        await RefreshDropFileList();

    }



    /// <summary>
    /// Rebuilds the list from scratch by reading each file's info in turn, so an empty selection
    /// leaves it empty. The reader must already be created, as the ! assumes.
    /// </summary>
    private async Task RefreshFileList(IFileReaderRef? reader, List<IFileInfo> list)
    {
        list.Clear();
        var files = await reader!.EnumerateFilesAsync();
        foreach (var file in files)
        {
            var info = await file.ReadFileInfoAsync();
            list.Add(info);
        }
        StateHasChanged();
    }

    /// <summary>
    /// Drop events are unregistered first because registering again while a listener exists throws,
    /// as the catch in OnAfterRenderAsync notes.
    /// </summary>
    public async Task OnAdditiveChange(ChangeEventArgs e)
    {
        Additive = (bool)e.Value!;
        await dropReference!.UnregisterDropEventsAsync();
        await dropReference.RegisterDropEventsAsync(Additive);
    }
    public bool renderacttype = false;
    public void OnDragEnter(EventArgs e) => _dropClasses.Add(dropTargetDragClass);
    public void OnDragLeave(EventArgs e) => _dropClasses.Remove(dropTargetDragClass);

    public void OnIpDragEnter(EventArgs e) => _ipdropClasses.Add(dropTargetDragClass);
    public void OnIpDragLeave(EventArgs e) => _ipdropClasses.Remove(dropTargetDragClass);
    /// <summary>
    /// renderacttype must first add EstTypeDDDialog to the render tree; the one-second wait gives
    /// the reference capture time to fill estTypeDDDialog before openDialog is called with the
    /// current types.
    /// </summary>
    public async void editType()
    {
        renderacttype = true;
        await this.InvokeAsync(() => StateHasChanged());
        await Task.Delay(1000);
        estTypeDDDialog.openDialog(1, _Types);
        StateHasChanged();
    }
    /// <summary>
    /// Reloads the item types after the type dialog closes; ?. skips the dropdown rebind when no
    /// dropdown reference is held.
    /// </summary>
    public async void actitemTypeDialogClosed(bool args)
    {

        await setTypes();

        assTypeDD?.triggerBinding2(_Types);
    }
    /// <summary>
    /// Replaces _Types with a new collection instead of changing the old one.
    /// </summary>
    public async Task setTypes()
    {
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        var cTypes = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        }, cancellationToken);
        _Types = new ObservableCollection<Orders_Item_Types>(cTypes);
    }
    private DropDownListField<Orders_Item_Types> assTypeDD;
    /// <summary>
    /// The spinner wraps the whole import, including the name check and the alert.
    /// </summary>
    public async void UploadFile(MouseEventArgs args)
    {
        await SpinnerObj.ShowAsync();
        // An existing list name is enough; a new list needs a name longer than 3 characters, so
        // "Tools" passes and "Kit" shows the alert.
        if ((pName != null && pName != "") || (newPName != null && newPName.Length > 3))
        {
            // Clears the visible import log before a new run.
            Outputs = "";
            await ReadFileFrom();
        }
        else
        {
            AlertDialogs.openDialog("Must have a name", "Please specify a filename to identify this Item List.");
        }
        await SpinnerObj.HideAsync();
    }
    /// <summary>
    /// Runs when the file input's selection changes; it sets whether Import is enabled and
    /// refreshes the file names shown.
    /// </summary>
    public async Task OnInputChange(EventArgs e)
    {
        Output += "Dropped a file on the Clickable.";
        _ipdropClasses.Remove(dropTargetDragClass);
        // The input sits in the dialog's content, which is drawn only while the dialog shows.
        ipReference = fileReaderService.CreateReference(dropTargetInput);
        // E.g. choosing two files gives count 2 and enables Import; cancelling the picker gives 0
        // and disables it again.
        var count = (await ipReference.EnumerateFilesAsync()).Count();
        if (count > 0)
        {
            isdisab = false;
        }
        else
        {
            isdisab = true;
        }
        StateHasChanged();
        await RefreshIpFileList();

    }
    /// <summary>
    /// Empties the file input on the JavaScript side and rebuilds IpFileList.
    /// </summary>
    public async Task clearClick()
    {
        await ipReference.ClearValue();
        await RefreshIpFileList();
    }
    private ImporterDialog<List<Stock>> ImporterDialogs;
    /// <summary>
    /// Each run gets a new CancellationTokenSource so diagClosedLoad can cancel only the current
    /// read. Progress starts at 1, and the loading dialog is closed whether the read finishes or
    /// throws.
    /// </summary>
    public async Task ReadFileFrom()
    {
        Output = string.Empty;
        source = new CancellationTokenSource();
        try
        {
            pointerValue = 1;
            LoadingDialogs.openDialog("", 1, 1);
            // Errors from reading or parsing, including cancellation, are swallowed here; parse
            // errors are logged to Outputs by processToExcel.
            try
            {
                await readFileFulldd(source.Token);
            }
            catch (Exception)
            {
            }
            LoadingDialogs.closeDialog();
        }
        catch (Exception)
        {
            LoadingDialogs.closeDialog();
        }
    }
    private CancellationTokenSource source;
    private Color color1;
    /// <summary>
    /// Handles every file selected in the input in turn: it logs its details, streams it in chunks
    /// to drive the progress bar, then reads it again into a MemoryStream for parsing.
    /// </summary>
    public async Task<bool> readFileFulldd(CancellationToken canToken)
    {
        var nl = Environment.NewLine;
        foreach (var file in await ipReference.EnumerateFilesAsync())
        {

            var fileInfo = await file.ReadFileInfoAsync();
            Output += $"{nameof(IFileInfo)}.{nameof(fileInfo.Name)}: {fileInfo.Name}{nl}";
            Output += $"{nameof(IFileInfo)}.{nameof(fileInfo.Size)}: {fileInfo.Size}{nl}";
            Output += $"{nameof(IFileInfo)}.{nameof(fileInfo.Type)}: {fileInfo.Type}{nl}";
            Output += $"{nameof(IFileInfo)}.{nameof(fileInfo.LastModifiedDate)}: {fileInfo.LastModifiedDate?.ToString() ?? "(N/A)"}{nl}";
            Output += "Reading file...";
            StateHasChanged();
            await Task.Delay(1000);
            using (var fs = await file.OpenReadAsync())

            {
                // 4096-byte chunks. E.g. a 10,000-byte file reads 4096, 4096 and 1808 bytes,
                // giving progress 40.96, 81.92 and 100 percent, with a 100 ms pause before each
                // update.
                int bufferSize = 1024 * 1 * 4;
                byte[] buffer = new byte[bufferSize];
                long fileSize = fs.Length;
                int bytes = 0;
                // An empty file ends the loop on the first read, so the percentage is never
                // computed with a zero length.
                while ((bytes = await fs.ReadAsync(buffer, 0, buffer.Length)) != 0)
                {
                    await Task.Delay(100);
                    float percentageToProgress = (1F * fs.Position * 100 / fs.Length);

                    pointerValue = percentageToProgress;
                    // Queues a rerender so FileLoadingDialog receives the new pointerValue; the
                    // call is not awaited.
                    InvokeAsync(() => StateHasChanged());
                    // Throwing stops this file and every later one; the exception goes up to
                    // ReadFileFrom.
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }
                }
                // The bytes read above only drove the progress bar; the workbook is parsed from
                // this separate full copy.
                MemoryStream MS = await file.CreateMemoryStreamAsync(bufferSize);

                // The suffix check is case-sensitive: "a.xlsx" gives 0, "a.xls" gives 1, and
                // "a.XLSX" or "a.csv" gives -1, which makes processToExcel return false without
                // opening anything.
                int importOption = -1;
                if (fileInfo != null && fileInfo.Name.EndsWith(".xlsx"))
                {
                    importOption = 0;
                }
                else if (fileInfo != null && fileInfo.Name.EndsWith("xls"))
                {
                    importOption = 1;
                }
                else
                {
                    importOption = -1;
                }
                // processToExcel closes MS in its finally block on every path.
                await processToExcel(MS, importOption, fileInfo.Name);

                await Task.Delay(1000);
            }
        }
        return true;
    }

    private string Outputs { get; set; }
    /// <summary>
    /// Opens the workbook, takes the first worksheet, exports its rows as Stock items and checks
    /// YourID before the importer dialog opens. Returns false for an unknown format or an
    /// exception, and true otherwise, including when an alert was shown.
    /// </summary>
    public async Task<Boolean> processToExcel(MemoryStream MS, int importOption, string fileName)
    {
        try
        {
            IApplication application = new ExcelEngine().Excel;

            if (importOption == 0) { application.DefaultVersion = ExcelVersion.Excel2016; }
            else if (importOption == 1) { application.DefaultVersion = ExcelVersion.Excel97to2003; }
            else
            { return false; }
            color1 = Color.FromArgb(255, 255, 230);

            IWorkbook workbook = application.Workbooks.Open(MS, ExcelOpenType.Automatic);
            IWorksheet worksheet = workbook.Worksheets[0];
            // The exported range starts at row 3, column 1 and ends at the used range's last row
            // and column.
            var CClist = worksheet.ExportData<Stock>(3, 1, worksheet.UsedRange.LastRow, worksheet.UsedRange.LastColumn);
            // Counts rows whose YourID is null or empty.
            int YourIDBlank = CClist.Count(x => x.YourID == "" || x.YourID == null);
            // Lists YourID values that occur more than once. Blanks are grouped too: IDs "A", "",
            // "" give one blank group of two, so the blank-and-duplicate branch is taken. "A", "",
            // "B" only triggers the blank-only branch.
            var GroupedByAuthor = CClist.GroupBy(x => x.YourID)
                    .Where(g => g.Count() > 1).Select(y => y.Key).ToList();
            if (YourIDBlank > 0 && GroupedByAuthor.Count > 0)
            {
                AlertDialogs.openDialog("Data Needs Fixing Up", "Some of YourID column values are blank and some are not unique. These must all have unique values so we can update value in subsequent imports.");
                LoadingDialogs.closeDialog();
            }
            else if (GroupedByAuthor.Count > 0)
            {
                AlertDialogs.openDialog("Data Needs Fixing Up", "Some of YourID column values are not unique. Please ensure all YourID values are present and different.");
                LoadingDialogs.closeDialog();
            }
            else if (YourIDBlank > 0)
            {
                AlertDialogs.openDialog("Data Needs Fixing Up", "Some of YourID column values are blank. These must all have unique values so we can update value in subsequent imports.");
                LoadingDialogs.closeDialog();
            }
            else
            {
                // Only a sheet with every YourID present and unique reaches the importer.
                LoadingDialogs.closeDialog();

                // importdia adds ImporterDialog to the render tree; the one-second wait lets its
                // reference be captured before openDialog is called.
                importdia = true;
                await this.InvokeAsync(() => StateHasChanged());
                await Task.Delay(1000);
                // Updating passes the loaded pName; a new list passes the name typed into the
                // textbox. plid is null for a new list.
                if (pName != null)
                {
                    ImporterDialogs.openDialog(CClist, null, plid, true, pName, fileName, true);
                }
                else
                {
                    ImporterDialogs.openDialog(CClist, null, plid, true, newPName, fileName, true);
                }

            }
            return true;
        }
        catch (Exception ex)
        {
            string nl = Environment.NewLine;
            Outputs += ex.ToString() + nl;
            return false;
        }
        finally
        {
            // Closes the stream even on the early return for an unsupported format.
            MS.Close();
        }
    }

    /// <summary>
    /// Two-way bound to the name textbox, which is shown only when no existing list was loaded.
    /// </summary>
    private string newPName = "";
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Stays true once set, so ImporterDialog keeps rendering after the first valid import.
    /// </summary>
    public bool importdia = false;
    /// <summary>
    /// Progress percentage, 0 to 100, passed to FileLoadingDialog as a parameter on every render.
    /// </summary>
    double pointerValue = 1;

    /// <summary>
    /// Renders, in order: the importer dialog (after a valid import), the loading dialog, the
    /// spinner, the alert, the type dialog (after editType), the main import dialog and a style
    /// block. Sequence numbers are fixed literals so the diff can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (importdia)
        {
            builder.OpenComponent<ImporterDialog<List<Stock>>>(0);
            builder.AddComponentParameter(1, "dialogClosed", new System.Action<string>(diagClosed));
            builder.AddComponentReferenceCapture(2, component => ImporterDialogs = (ImporterDialog<List<Stock>>)component);
            builder.CloseComponent();
        }

        builder.OpenComponent<FileLoadingDialog>(3);
        builder.AddComponentParameter(4, "pointerValue", pointerValue);
        builder.AddComponentParameter(5, "dialogClosed", new System.Action<bool>(diagClosedLoad));
        builder.AddComponentReferenceCapture(6, component => LoadingDialogs = (FileLoadingDialog)component);
        builder.CloseComponent();

        builder.OpenComponent<SfSpinner>(7);
        builder.AddComponentParameter(8, "Size", "80");
        builder.AddComponentParameter(9, "CssClass", "e-customClass");
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(spinnerContent =>
        {
            spinnerContent.OpenComponent<SpinnerTemplates>(11);
            spinnerContent.AddAttribute(12, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<CubeLoader>(13);
                template.CloseComponent();
            }));
            spinnerContent.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(14, component => SpinnerObj = (SfSpinner)component);
        builder.CloseComponent();

        builder.OpenComponent<AlertDialog>(15);
        builder.AddComponentParameter(16, "dialogClosed", new System.Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(17, component => AlertDialogs = (AlertDialog)component);
        builder.CloseComponent();

        if (renderacttype)
        {
            builder.OpenComponent<EstTypeDDDialog<Orders_Item_Types>>(18);
            builder.AddComponentParameter(19, "dialogClosed", new System.Action<bool>(actitemTypeDialogClosed));
            builder.AddComponentReferenceCapture(20, component => estTypeDDDialog = (EstTypeDDDialog<Orders_Item_Types>)component);
            builder.CloseComponent();
        }

        // The main dialog starts hidden; OnAfterRenderAsync or openDialog shows it through the
        // captured DialogObj.
        builder.OpenComponent<SfDialog>(21);
        builder.AddComponentParameter(22, "Visible", false);
        builder.AddComponentParameter(23, "IsModal", true);
        builder.AddComponentParameter(24, "ShowCloseIcon", true);
        builder.AddAttribute(25, "ChildContent", (RenderFragment)(dialogContent =>
        {
            dialogContent.OpenComponent<DialogTemplates>(26);
            dialogContent.AddAttribute(27, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(28, "<div style=\"text-align: left;font-weight:350;\">Edit and Review data before import.</div>");
            }));
            // The body comes from BuildDialogContent, which reads the current pName, IpFileList,
            // isdisab and Outputs on each render.
            dialogContent.AddAttribute(29, "Content", (RenderFragment)BuildDialogContent);
            dialogContent.CloseComponent();

            dialogContent.OpenComponent<DialogButtons>(30);
            dialogContent.AddAttribute(31, "ChildContent", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<DialogButton>(32);
                buttons.AddComponentParameter(33, "Content", "Close");
                buttons.AddComponentParameter(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                buttons.CloseComponent();
            }));
            dialogContent.CloseComponent();

            dialogContent.OpenComponent<DialogPositionData>(35);
            dialogContent.AddComponentParameter(36, "X", "center");
            dialogContent.AddComponentParameter(37, "Y", "center");
            dialogContent.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(38, component => DialogObj = (SfDialog)component);
        builder.CloseComponent();

        // The drop-zone class names come from the same constants used in the class lists, so the
        // CSS selectors match the classes set at runtime.
        builder.OpenElement(39, "style");
        builder.AddMarkupContent(40, "\n    .");
        builder.AddContent(41, dropTargetClass);
        builder.AddMarkupContent(42, @" {
        display: block;
        padding: 20px;
        margin-bottom: 10px;
        border: 1px dashed white;
        border-radius: 5px;
        color: white;
        position: relative;
    }
    .");
        builder.AddContent(43, dropTargetDragClass);
        builder.AddMarkupContent(44, @" {
        border-color: orangered;
        font-weight: bold;
    }

    .tbnamec {
        color: white !important;
        font-size: larger !important;
    }

    input.clickable {
        position: absolute;
        width: 100%;
        height: 100%;
        opacity: 0;
        margin-top: -20px;
        margin-left: -20px;
        cursor: pointer;
    }

    .e-btn .e-btn-icon.e-icon-bottom, .e-css.e-btn .e-btn-icon.e-icon-bottom {
        font-size: 80px;
        margin-top: 20px;
    }

    .e-btn.e-outline, .e-css.e-btn.e-outline {
        width: 200px;
        height: 200px;
    }

    textarea.e-input,
    .e-float-input textarea,
    .e-float-input.e-control-wrapper textarea,
    .e-input-group textarea,
    .e-input-group.e-control-wrapper textarea {
        resize: none;
        min-height: 200px;
    }

    .multiline {
        margin-top: 10px;
        width: 400px;
    }
");
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the dialog body: a heading, a template download link, the file input with the chosen
    /// file names, the name textbox for new lists, the Import button and the log.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder content)
    {
        // With no loaded list the heading reads "Import Items"; otherwise it reads "Update "
        // followed by the list name.
        if (pName == null)
        {
            content.AddMarkupContent(0, "<h2 style=\"color: white;font-weight: 400;\">Import Items</h2>");
        }
        else
        {
            content.OpenElement(1, "h2");
            content.AddAttribute(2, "style", "color: white;font-weight: 400;");
            content.AddContent(3, "Update ");
            content.AddContent(4, pName);
            content.CloseElement();
        }
        content.AddMarkupContent(5, "<h3 style=\"color: white;\">Import Items from an Excel file</h3>\n\n");
        content.AddMarkupContent(6, "<h4 style=\"color: white;\"><a style=\"color: green;\" href=\"/ImportTemplates/InventoryList.xlsx\" download>Click to Download our Excel template</a></h4>\n\n");

        content.OpenElement(7, "div");
        content.AddAttribute(8, "class", "row ml-2 mt-4 mb-2");
        content.OpenElement(9, "div");
        content.AddAttribute(10, "class", DropClass);
        content.OpenElement(11, "input");
        content.AddAttribute(12, "type", "file");
        content.AddAttribute(13, "class", "clickable");
        // A new selection runs OnInputChange, which enables or disables Import and lists the
        // names.
        content.AddAttribute(14, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnInputChange));
        content.AddAttribute(15, "ondragenter", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, OnIpDragEnter));
        content.AddAttribute(16, "ondragleave", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, OnIpDragLeave));
        // Several files can be chosen; readFileFulldd imports them one after another.
        content.AddAttribute(17, "multiple");
        content.AddElementReferenceCapture(18, element => dropTargetInput = element);
        content.CloseElement();
        content.AddMarkupContent(19, "\n        Drop file here or click to select\n");
        foreach (var fileInfo in IpFileList)
        {
            content.AddMarkupContent(20, "<br>");
            content.AddContent(21, fileInfo.Name);
        }
        content.CloseElement();
        content.CloseElement();

        content.OpenElement(22, "div");
        content.AddAttribute(23, "class", "row ml-2");
        if (pName == null)
        {
            content.OpenComponent<SfTextBox>(24);
            content.AddComponentParameter(25, "CssClass", "tbnamec");
            content.AddComponentParameter(26, "Placeholder", "Enter Name of Inventory List");
            content.AddComponentParameter(27, "Width", "300px");
            content.AddComponentParameter(28, "Value", newPName);
            // Each edit is stored in newPName, which UploadFile checks for length.
            content.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { newPName = value; }));
            content.AddComponentParameter(30, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => newPName));
            content.CloseComponent();
        }
        content.CloseElement();

        content.OpenElement(31, "div");
        content.AddAttribute(32, "class", "row ml-2");
        content.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(33);
        content.AddComponentParameter(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFile));
        // Bound to isdisab, so the button is enabled only after OnInputChange saw at least one
        // file.
        content.AddComponentParameter(35, "Disabled", isdisab);
        content.AddComponentParameter(36, "CssClass", "e-success");
        content.AddAttribute(37, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(38, "Import");
        }));
        content.CloseComponent();
        content.CloseElement();

        content.AddMarkupContent(39, "\n<br>\n");
        content.AddMarkupContent(40, "<h4 style=\"color: white;\">Please see import log below</h4>\n\n");

        content.OpenElement(41, "div");
        content.AddAttribute(42, "class", "multiline");
        // Read-only multiline view of Outputs: the importer's close messages and any exception
        // text from parsing.
        content.OpenComponent<SfTextBox>(43);
        content.AddComponentParameter(44, "Readonly", true);
        content.AddComponentParameter(45, "Multiline", true);
        content.AddComponentParameter(46, "Value", Outputs);
        content.CloseComponent();
        content.CloseElement();
    }

    /// <summary>
    /// Empties the class and file lists and any grid data, then releases the interop reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        _dropClasses.Clear();
        _ipdropClasses.Clear();

        DropFileList.Clear();
        IpFileList.Clear();

        if (PriceListsGridData != null)
        {
            PriceListsGridData.Clear();
        }
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Does the same cleanup as DisposeAsync for callers that use the synchronous interface.
    /// </summary>
    public async void Dispose()
    {
        _dropClasses.Clear();
        _ipdropClasses.Clear();

        DropFileList.Clear();
        IpFileList.Clear();

        if (PriceListsGridData != null)
        {
            PriceListsGridData.Clear();
        }
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
#pragma warning restore BL0005 // Component parameter should not be set outside of its component.
