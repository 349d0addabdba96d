/*
 * Imports a vendor price list from an Excel workbook inside a modal dialog, either creating a new
 * list or updating one named by the pricelistID query value. On the first render the page loads
 * item types and syncs cached permissions with the server. It also creates file-reader references
 * and opens the dialog at once when a list id was given. Choosing a file enables Import, after
 * which UploadFile checks the name and ReadFileFrom shows a progress dialog while readFileFulldd
 * streams each file into processToExcel. processToExcel validates YourID values and hands the rows
 * to ImporterDialog, whose returned text is appended to the log shown in the dialog.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Primitives;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Tewr.Blazor.FileReader;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.XlsIO;
using Color = System.Drawing.Color;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// With a pricelistID query value the page updates that list and shows its name; without one it
/// creates a new list under a typed name.
/// </summary>
[Route("/Importer/PriceListsImport")]
public class PriceListsImport : ComponentBase, IDisposable, IAsyncDisposable
{
	[Inject] 
	HttpService httpService { get; set; }
	[Inject]
	HttpClient _httpClient { get; set; }
	[Inject]
	NavigationManager NavManager { get; set; }
	[Inject]
	IFileReaderService fileReaderService { get; set; }
	[Inject] public ILocalStorageService localStorage { get; set; }
	[CascadingParameter]
	private Task<AuthenticationState> authenticationStateTask { get; set; }
    /// <summary>
    /// Created on the first render and disposed in Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    DotNetObjectReference<PriceListsImport> ObjectReference;
    SfSpinner SpinnerObj;
    public bool Checked { get; set; } = true;
	private List<string> Tool = new() { "Search" };
	/// <summary>
	/// Bound to the Import button's Disabled attribute; OnInputChange clears it only when the file
	/// input holds at least one file.
	/// </summary>
	bool isdisab = true; 
    public ObservableCollection<StockPriceList> PriceListsGridData { get; set; }
	FileLoadingDialog LoadingDialogs;
	bool DlgVisible;
	EstTypeDDDialog<Orders_Item_Types> estTypeDDDialog;
	SfGrid<StockPriceList> pricelistsDataGrid;

    bool Additive { get; set; }
	/// <summary>
	/// CSS classes of the drop area; the drag handlers add and remove the drag class and DropClass
	/// joins them into one class attribute.
	/// </summary>
	List<string> _dropClasses = new() { dropTargetClass };
	List<IFileInfo> DropFileList { get; } = new();
	/// <summary>
	/// Filled by RefreshFileList from the file input; the names are listed under the drop area.
	/// </summary>
	List<IFileInfo> IpFileList { get; } = new();
	ElementReference dropTargetElement;
	const string dropTargetDragClass = "droptarget-drag";
	const string dropTargetClass = "droptarget";
	private string DropClass => string.Join(" ", _dropClasses);
	ElementReference dropTargetInput;
	List<string> _ipdropClasses = new() { dropTargetClass };
	private string IpDropClass => string.Join(" ", _ipdropClasses);
	string Output { get; set; }
	/// <summary>
	/// File-reader handles over the drop element and the file input; ipReference is what
	/// readFileFulldd enumerates when importing.
	/// </summary>
	IFileReaderRef dropReference, ipReference;
	public AlertDialog AlertDialogs;
	DropDownListField<Orders_Item_Types> assTypeDD;
	string newPName = "";
	ImporterDialog<List<Stock>> ImporterDialogs;
	/// <summary>
	/// Stays null for a new list; set from the query string in OnInitializedAsync and passed to
	/// ImporterDialog.
	/// </summary>
	int? plid = null;
	/// <summary>
	/// Non-null switches the heading to "Update", hides the name box and becomes the name given to
	/// ImporterDialog.
	/// </summary>
	string pName = null;
	string pFName = null;
    public bool Clicked = false;
    SfDialog DialogObj;
    /// <summary>
    /// Guards EditPLClicked so a second click while the grid spinner runs does nothing.
    /// </summary>
    bool isOpening = false;
    public StockPriceList selectedCont { get; set; } = new();
	/// <summary>
	/// Gates rendering of EstTypeDDDialog; editType sets it before it uses the dialog reference.
	/// </summary>
	public bool renderacttype = false;
    public ObservableCollection<Orders_Item_Types> _Types { get; set; } = new();
    /// <summary>
    /// A new source is made for each ReadFileFrom run; diagClosedLoad cancels it, and the read loop
    /// in readFileFulldd checks its token.
    /// </summary>
    CancellationTokenSource source;
    Color color1;
    /// <summary>
    /// Read progress in percent, passed to FileLoadingDialog on each render.
    /// </summary>
    double pointerValue = 1.0;
    
    protected override async Task OnInitializedAsync()
    {
        var uri = NavManager.ToAbsoluteUri(NavManager.Uri);
        var queryHelpers = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(uri.Query);
        StringValues plistID;
        // Convert.ToInt32 goes through the string form of the value, so a value that is not a
        // plain integer throws here.
        if (queryHelpers.TryGetValue("pricelistID", out plistID))
        {
	        plid = Convert.ToInt32(plistID);
        }

        if (plid != null)
        {
	        // The token is set before each request in this class.
	        await httpService.setToken();
	        var cancellationToken = new CancellationToken();
	        // Preserve reference handling lets the reader resolve the $id/$ref metadata in the
	        // response.
	        var options = new JsonSerializerOptions
	        {
		        PropertyNameCaseInsensitive = false,
		        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
		        MaxDepth = 128
	        };
	        // Only the list's name and file name are kept from the response.
	        var resultspl = await _httpClient.GetFromJsonAsync<StockPriceList>("/GetStockPricesByID?id="+plid,options,cancellationToken);
	        pName = resultspl.PriceListName;
	        pFName = resultspl.FileName;
        }
    }

    /// <summary>
    /// Renders the dialogs and styles by hand; sequence numbers are fixed per position so Blazor
    /// can diff the tree between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
	    // ImporterDialog exists only after processToExcel sets importdia, so its reference is null
	    // until that render completes.
	    if (importdia)
	    {
		    builder.OpenComponent<ImporterDialog<List<Stock>>>(0);
		    builder.AddAttribute(1, "dialogClosed", new Action<string>(diagClosed));
		    builder.AddComponentReferenceCapture(2, value => ImporterDialogs = (ImporterDialog<List<Stock>>)value);
		    builder.CloseComponent();
	    }

	    builder.OpenComponent<FileLoadingDialog>(3);
	    // The progress value reaches the loading dialog only when this component re-renders.
	    builder.AddAttribute(4, "pointerValue", pointerValue);
	    builder.AddAttribute(5, "dialogClosed", new Action<bool>(diagClosedLoad));
	    builder.AddComponentReferenceCapture(6, value => LoadingDialogs = (FileLoadingDialog)value);
	    builder.CloseComponent();

	    builder.OpenComponent<SfSpinner>(8);
	    builder.AddAttribute(9, "Size", "80");
	    builder.AddAttribute(10, "CssClass", "e-customClass");
	    builder.AddAttribute(11, "ChildContent", (RenderFragment)(spinner =>
	    {
		    spinner.OpenComponent<SpinnerTemplates>(12);
		    spinner.AddAttribute(13, "Template", (RenderFragment)(template =>
		    {
			    template.OpenComponent<CubeLoader>(14);
			    template.CloseComponent();
		    }));
		    spinner.CloseComponent();
	    }));
	    builder.AddComponentReferenceCapture(15, value => SpinnerObj = (SfSpinner)value);
	    builder.CloseComponent();

	    builder.OpenComponent<AlertDialog>(17);
	    builder.AddAttribute(18, "dialogClosed", new Action<bool>(diagClosedAlert));
	    builder.AddComponentReferenceCapture(19, value => AlertDialogs = (AlertDialog)value);
	    builder.CloseComponent();

	    if (renderacttype)
	    {
		    builder.OpenComponent<EstTypeDDDialog<Orders_Item_Types>>(20);
		    builder.AddAttribute(21, "dialogClosed", new Action<bool>(actitemTypeDialogClosed));
		    builder.AddComponentReferenceCapture(22, value => estTypeDDDialog = (EstTypeDDDialog<Orders_Item_Types>)value);
		    builder.CloseComponent();
	    }

	    // Starts hidden; OnAfterRenderAsync or openDialog shows it through DialogObj.
	    builder.OpenComponent<SfDialog>(23);
	    builder.AddAttribute(24, "Visible", false);
	    builder.AddAttribute(25, "IsModal", true);
	    builder.AddAttribute(26, "ShowCloseIcon", true);
	    builder.AddAttribute(27, "ChildContent", (RenderFragment)(dialog =>
	    {
		    dialog.OpenComponent<DialogTemplates>(28);
		    dialog.AddAttribute(29, "Header", (RenderFragment)(header =>
		    {
			    header.AddMarkupContent(30, "<div style=\"text-align: left;font-weight:350;\">Edit and Review data before import.</div>");
		    }));
		    dialog.AddAttribute(31, "Content", (RenderFragment)(content =>
		    {
			    if (pName == null)
			    {
				    content.AddMarkupContent(32, "<h2 style=\"color: white;font-weight: 400;\">Import PriceList</h2>");
			    }
			    else
			    {
				    content.OpenElement(33, "h2");
				    content.AddAttribute(34, "style", "color: white;font-weight: 400;");
				    content.AddContent(35, "Update ");
				    content.AddContent(36, pName);
				    content.CloseElement();
			    }
			    content.AddMarkupContent(37, "<h3 style=\"color: white;\">Import vendor pricelist from an Excel file</h3>\n");
			    content.AddMarkupContent(38, "<h4 style=\"color: white;\"><a style=\"color: green;\" href=\"/ImportTemplates/PriceLists.xlsx\" download>Click to Download our Excel template</a></h4>\n");

			    content.OpenElement(39, "div");
			    content.AddAttribute(40, "class", "row ml-2 mt-4 mb-2");
			    content.OpenElement(41, "div");
			    content.AddAttribute(42, "class", DropClass);
			    // Styled by input.clickable as a transparent layer over the whole drop area, so a
			    // click or a dropped file lands on this input.
			    content.OpenElement(43, "input");
			    content.AddAttribute(44, "type", "file");
			    content.AddAttribute(45, "class", "clickable");
			    content.AddAttribute(46, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputChange));
			    content.AddAttribute(47, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, OnIpDragEnter));
			    content.AddAttribute(48, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, OnIpDragLeave));
			    content.AddAttribute(49, "multiple");
			    content.AddElementReferenceCapture(50, value => dropTargetInput = value);
			    content.CloseElement();
			    content.AddMarkupContent(51, "\n        Drop file here or click to select\n");
			    foreach (var fileInfo in IpFileList)
			    {
				    content.AddMarkupContent(52, "<br>");
				    content.AddContent(53, fileInfo.Name);
			    }
			    content.CloseElement();
			    content.CloseElement();

			    content.OpenElement(55, "div");
			    content.AddAttribute(56, "class", "row ml-2");
			    if (pName == null)
			    {
				    content.OpenComponent<SfTextBox>(57);
				    content.AddAttribute(58, "CssClass", "tbnamec");
				    content.AddAttribute(59, "Placeholder", "Enter Name of PriceList");
				    content.AddAttribute(60, "Width", "300px");
				    content.AddAttribute(61, "Value", newPName);
				    // Two-way binding: each change writes newPName, which UploadFile checks before
				    // reading.
				    content.AddAttribute(62, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { newPName = value; }));
				    content.AddAttribute(63, "ValueExpression", (Expression<Func<string>>)(() => newPName));
				    content.CloseComponent();
			    }
			    content.CloseElement();

			    content.OpenElement(65, "div");
			    content.AddAttribute(66, "class", "row ml-2");
			    content.OpenComponent<SfButton>(67);
			    content.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFile));
			    content.AddAttribute(69, "Disabled", isdisab);
			    content.AddAttribute(70, "CssClass", "e-success");
			    content.AddAttribute(71, "ChildContent", (RenderFragment)(button =>
			    {
				    button.AddContent(72, "Import");
			    }));
			    content.CloseComponent();
			    content.CloseElement();

			    content.AddMarkupContent(73, "\n<br>\n");
			    content.AddMarkupContent(74, "<h4 style=\"color: white;\">Please see import log below</h4>\n");

			    content.OpenElement(75, "div");
			    content.AddAttribute(76, "class", "multiline");
			    content.OpenComponent<SfTextBox>(77);
			    content.AddAttribute(78, "Readonly", true);
			    content.AddAttribute(79, "Multiline", true);
			    // Shows Outputs, which gathers ImporterDialog results and exception text.
			    content.AddAttribute(80, "Value", Outputs);
			    content.CloseComponent();
			    content.CloseElement();
		    }));
		    dialog.CloseComponent();

		    dialog.OpenComponent<DialogButtons>(82);
		    dialog.AddAttribute(83, "ChildContent", (RenderFragment)(buttons =>
		    {
			    buttons.OpenComponent<DialogButton>(84);
			    buttons.AddAttribute(85, "Content", "Close");
			    buttons.AddAttribute(86, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
			    buttons.CloseComponent();
		    }));
		    dialog.CloseComponent();

		    dialog.OpenComponent<DialogPositionData>(88);
		    dialog.AddAttribute(89, "X", "center");
		    dialog.AddAttribute(90, "Y", "center");
		    dialog.CloseComponent();
	    }));
	    builder.AddComponentReferenceCapture(91, value => DialogObj = (SfDialog)value);
	    builder.CloseComponent();

	    // The class names in the inline CSS come from the same constants used for the drop area's
	    // class list.
	    builder.OpenElement(93, "style");
	    builder.AddMarkupContent(94, "\n    .");
	    builder.AddContent(95, dropTargetClass);
	    builder.AddMarkupContent(96, " {\n        display: block;\n        padding: 20px;\n        margin-bottom: 10px;\n        border: 1px dashed white;\n        border-radius: 5px;\n        color: white;\n        position: relative;\n    }\n    .");
	    builder.AddContent(97, dropTargetDragClass);
	    builder.AddMarkupContent(98,
		    " {\n        border-color: orangered;\n        font-weight: bold;\n    }\n\n" +
		    "    .tbnamec {\n        color: white !important;\n        font-size: larger !important;\n    }\n\n" +
		    "    input.clickable {\n        position: absolute;\n        width: 100%;\n        height: 100%;\n        opacity: 0;\n        margin-top: -20px;\n        margin-left: -20px;\n        cursor: pointer;\n    }\n\n" +
		    "    .e-btn .e-btn-icon.e-icon-bottom, .e-css.e-btn .e-btn-icon.e-icon-bottom {\n        font-size: 80px;\n        margin-top: 20px;\n    }\n\n" +
		    "    .e-btn.e-outline, .e-css.e-btn.e-outline {\n        width: 200px;\n        height: 200px;\n    }\n\n" +
		    "    textarea.e-input,\n    .e-float-input textarea,\n    .e-float-input.e-control-wrapper textarea,\n    .e-input-group textarea,\n    .e-input-group.e-control-wrapper textarea {\n        resize: none;\n        min-height: 200px;\n    }\n\n" +
		    "    .multiline {\n        margin-top: 10px;\n        width: 400px;\n    }\n");
	    builder.CloseElement();
    }

   
    /// <summary>
    /// Re-renders after the alert dialog closes.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
	    StateHasChanged();
    }

    public async void Down(MouseEventArgs args)
    {
	    Clicked = true;
    }
    
    private async void OnCancelClick()
    {
	    await DialogObj.HideAsync();
    }

    public async void openDialog()
    {
	    await DialogObj.ShowAsync();
    }
	
	/// <summary>
	/// Shows and hides the grid spinner under the isOpening guard, so calls that overlap are
	/// dropped rather than queued.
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
	
	/// <summary>
	/// Runs its setup only on the first render, because component and element references are
	/// captured only after rendering.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			await setTypes();
			var cancellationToken = new CancellationToken();
			// Permissions are cached in local storage under "perms".
			var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var lastUpdated = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate",options,cancellationToken);
			// With no cache, or when the server's last-update time differs from the cached one,
			// fresh permissions are fetched and stored; otherwise the cached set is posted back
			// and the bool reply is read and ignored.
			if (perms == null || lastUpdated != perms.LastUpdated)
			{
                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var newperms = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions",options,cancellationToken);
                await localStorage.SetItemAsync<PermissionsMini>("perms", newperms);
			}
			else
			{
                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                await (await _httpClient.PostAsJsonAsync<PermissionsMini>("/setInitialPermissions", perms,options,cancellationToken)).Content.ReadFromJsonAsync<bool>(options);
			}
			
			
			//Object Instantiation
			this.dropReference = this.fileReaderService.CreateReference(this.dropTargetElement);
			this.ipReference = this.fileReaderService.CreateReference(this.dropTargetInput);
			// A failure to register drop events is swallowed so the rest of the setup still runs.
			try
			{
				await dropReference.RegisterDropEventsAsync();
			}
			catch
			{
				;
			}
			this.ObjectReference = DotNetObjectReference.Create(this);
			// Reached by route to update a list (pricelistID), the page is this dialog alone.
			if (plid != null) { await this.DialogObj.ShowAsync(); }
		}
    }
    
    /// <summary>
    /// Receives text from ImporterDialog when it closes and appends it to the log.
    /// </summary>
    public async void diagClosed(string args)
    {
	    Outputs += args; StateHasChanged();
    }
    /// <summary>
    /// Closing the loading dialog cancels the current read; readFileFulldd then throws on its next
    /// chunk and ReadFileFrom swallows the cancellation.
    /// </summary>
    public async void diagClosedLoad(bool args)
    {
	    LoadingDialogs.closeDialog();
	    if (source != null)
	    {
		    source.Cancel();
	    }
	    StateHasChanged();
    }

    /// <summary>
    /// Clears the drop reader's selection, then reloads DropFileList so it matches.
    /// </summary>
    public async Task ClearDrop()
	{
		await this.dropReference.ClearValue();
		await this.RefreshDropFileList();
	}

	Task RefreshDropFileList()
	{
		return this.RefreshFileList(this.dropReference, this.DropFileList);
	}

	Task RefreshIpFileList()
	{
		return this.RefreshFileList(this.ipReference, this.IpFileList);
	}

	public async Task ClearClick()
	{
		await this.ipReference.ClearValue();
		await this.RefreshIpFileList();
	}   
    
    public async Task OnDrop(EventArgs e)
	{
        this.Output += $"Dropped a file.";
        this._dropClasses.Remove(dropTargetDragClass);
		this.StateHasChanged();

		await this.RefreshDropFileList();
	}

	/// <summary>
	/// Clears the list first and then adds each file's info, so the list mirrors the reader's
	/// current selection rather than piling up entries.
	/// </summary>
	async Task RefreshFileList(IFileReaderRef reader, List<IFileInfo> list)
	{
		list.Clear();

		foreach (var file in await reader.EnumerateFilesAsync())
		{
			var fileInfo = await file.ReadFileInfoAsync();
			list.Add(fileInfo);
		}
		this.StateHasChanged();
	}
    
    /// <summary>
    /// Events are unregistered and registered again so the new additive mode takes effect; the cast
    /// throws if the event value is not a bool.
    /// </summary>
    public async Task OnAdditiveChange(ChangeEventArgs e)
    {
		this.Additive = (bool)e.Value;
		await this.dropReference.UnregisterDropEventsAsync();
		await this.dropReference.RegisterDropEventsAsync(this.Additive);
	}

    /// <summary>
    /// List.Remove takes out only the first match, so each enter adds one copy of the class and
    /// each leave removes one.
    /// </summary>
    public void OnDragEnter(EventArgs e)
	{
		this._dropClasses.Add(dropTargetDragClass);
	}

	public void OnDragLeave(EventArgs e)
	{
		this._dropClasses.Remove(dropTargetDragClass);
	}
    public void OnIpDragEnter(EventArgs e)
    {
	    this._ipdropClasses.Add(dropTargetDragClass);
    }

    public void OnIpDragLeave(EventArgs e)
    {
	    this._ipdropClasses.Remove(dropTargetDragClass);
    }
    /// <summary>
    /// Renders the type dialog, then waits one second so estTypeDDDialog is captured before
    /// openDialog is called on it.
    /// </summary>
    public async void editType()
    {
		renderacttype = true;
		await InvokeAsync(StateHasChanged);
		await Task.Delay(1000);
		estTypeDDDialog.openDialog(1, _Types);
        StateHasChanged();
	} 
    /// <summary>
    /// Reloads types after the type dialog closes and pushes them to the dropdown when one is
    /// referenced.
    /// </summary>
    public async void actitemTypeDialogClosed(bool args)
    { 
        await setTypes();
		assTypeDD?.triggerBinding2(_Types);
    }

    /// <summary>
    /// Replaces _Types with a new collection rather than changing the old one.
    /// </summary>
    public async Task setTypes()
    {
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var results_ = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options, cancellationToken);
        _Types = new ObservableCollection<Orders_Item_Types>(results_);
    }

    /// <summary>
    /// The spinner wraps the whole check-and-read run.
    /// </summary>
    public async void UploadFile(MouseEventArgs args)
    {
	    await SpinnerObj.ShowAsync();
	    // An existing list name passes; a new name must be longer than three characters, so "ABC"
	    // is rejected and "ABCD" accepted.
	    if ((pName != null && pName != "") || (newPName != null && newPName.Length > 3))
	    { Outputs = ""; await ReadFileFrom(); }
        else
        {
	        AlertDialogs.openDialog("Must have a name", "Please specify a filename to identify this Price List.");
        }
        await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Runs when the file input changes.
    /// </summary>
    public async Task OnInputChange(EventArgs e)
    {
	    this.Output += $"Dropped a file on the Clickable.";
        this._ipdropClasses.Remove(dropTargetDragClass);
	    // The input sits in the dialog's content, which is drawn only while the dialog shows.
	    this.ipReference = this.fileReaderService.CreateReference(this.dropTargetInput);
	    // Enables Import when at least one file is selected and disables it again when the
	    // selection is empty.
	    if ((await this.ipReference.EnumerateFilesAsync()).Count() > 0)
	    {
		    isdisab = false;
	    }
	    else
	    {
		    isdisab = true;	    
	    }

	    this.StateHasChanged();

	    await this.RefreshIpFileList();
    }
    
    public async Task clearClick()
	{
		await this.ipReference.ClearValue();
		await this.RefreshIpFileList();
	}

	/// <summary>
	/// Resets progress and opens the loading dialog; any exception, cancellation included, is
	/// swallowed and the dialog is closed either way.
	/// </summary>
	public async Task ReadFileFrom()
	{
		this.Output = string.Empty;
		source = new CancellationTokenSource();
		try
		{
            pointerValue = 1;
            this.LoadingDialogs.openDialog("", 1, 1);
            try {
				await readFileFulldd(source.Token);
				

            }
            catch (System.Exception ex)
            {
	            ;
            }
            this.LoadingDialogs.closeDialog();
            
        }
        catch (System.Exception ex)
        {
	        this.LoadingDialogs.closeDialog();
            ;
        }
    }

	/// <summary>
	/// For each selected file it logs file details to Output, streams the file in 4096-byte chunks
	/// only to drive progress, then reads it again into a memory stream for processToExcel.
	/// </summary>
	public async Task<bool> readFileFulldd(CancellationToken canToken)
	{
        string newline = Environment.NewLine;
		foreach (var file in await this.ipReference.EnumerateFilesAsync())
		{
			var fileInfo = await file.ReadFileInfoAsync();
			this.Output += $"{nameof(IFileInfo)}.{nameof(IFileInfo.Name)}: {fileInfo.Name}" + newline;
			this.Output += $"{nameof(IFileInfo)}.{nameof(IFileInfo.Size)}: {fileInfo.Size}" + newline;
			this.Output += $"{nameof(IFileInfo)}.{nameof(IFileInfo.Type)}: {fileInfo.Type}" + newline;
			this.Output += $"{nameof(IFileInfo)}.{nameof(IFileInfo.LastModifiedDate)}: {fileInfo.LastModifiedDate?.ToString() ?? "(N/A)"}" + newline;
			this.Output += $"Reading file...";
			this.StateHasChanged();

			await Task.Delay(1000);
			
			using (var fs = await file.OpenReadAsync())
			{
				var bufferSize = 4096;
				var buffer = new byte[bufferSize];
				var totalRead = fs.Length;

				while (await fs.ReadAsync(buffer, 0, buffer.Length) != 0)
				{
					await Task.Delay(100);
					// Example: a 10000-byte file gives 40.96, 81.92, then 100 after its three
					// chunks; an empty file never enters the loop, so no division by zero occurs.
					float percentage1 = (1.0f * fs.Position * 100 / fs.Length);
					this.pointerValue = percentage1;
					// Not awaited, so the re-render is queued while reading goes on.
					InvokeAsync(StateHasChanged);
					if (canToken.IsCancellationRequested)
					{
						canToken.ThrowIfCancellationRequested();
					}
				}

				// A separate full copy of the file; the chunked loop above only measured progress.
				var ms = await file.CreateMemoryStreamAsync(bufferSize);
				
				var importOption = -1;
				// EndsWith is case-sensitive: "a.xlsx" gives 0, "a.xls" gives 1, and "A.XLSX" or
				// "a.csv" give -1, which processToExcel rejects by returning false.
				if (fileInfo.Name.EndsWith(".xlsx"))
				{
					importOption = 0;
				}
				else if (fileInfo.Name.EndsWith("xls"))
				{
					importOption = 1;
				}
				else
				{
                   importOption = -1;
				}

				await processToExcel(ms, importOption,fileInfo.Name); 
				await Task.Delay(1000);
			}
		}
        return true;
	}

	/// <summary>
	/// Log text shown in the dialog's read-only box.
	/// </summary>
	private string Outputs { get; set; }


	/// <summary>
	/// Opens the first worksheet at the Excel version chosen by importOption and reads the used
	/// range from row 3, column 1 into Stock objects. It reports blank or repeated YourID values in
	/// an alert, and otherwise opens ImporterDialog with the rows.
	/// </summary>
	public async Task<bool> processToExcel(MemoryStream MS,int importOption,string fileName)
    {
	    try
	    {
		    IApplication application = new ExcelEngine().Excel;
		    if (importOption == 0)
		    {
			    application.DefaultVersion = ExcelVersion.Excel2016;
		    }
		    else if (importOption == 1)
		    {
			    application.DefaultVersion = ExcelVersion.Excel97to2003;
		    }
		    else
		    {
			    return false;
		    }

		    color1 = Color.FromArgb(255, 255, 230);

		    //Open the workbook
		    IWorkbook workbook = application.Workbooks.Open(MS, ExcelOpenType.Automatic);
		    IWorksheet worksheet = workbook.Worksheets[0];

		    // The range ends at the sheet's last used row and column, so trailing formatted but
		    // empty cells are included.
		    List<Stock> CClist = worksheet.ExportData<Stock>(3, 1, worksheet.UsedRange.LastRow, worksheet.UsedRange.LastColumn);
		    var emptyID = CClist.Count(x => x.YourID == "" || x.YourID == null);
		    // Null keys group together, so IDs null, null count as both blank (2) and duplicate
		    // ([null]), giving the first alert; IDs A, A, B give only the duplicate alert.
		    var duplicateids = CClist.GroupBy(x => x.YourID)
			    .Where(g => g.Count() > 1)
			    .Select(y => y.Key).ToList();

		    if (emptyID > 0 && duplicateids.Count() > 0)
		    {
			    AlertDialogs.openDialog("Data Needs Fixing Up",
				    "Some of YourID column values are blank and some are not unique. These must all have unique values so we can update value in subsequent imports.");
			    this.LoadingDialogs.closeDialog();
            }
		    else if (duplicateids.Count() > 0)
		    {
			    AlertDialogs.openDialog("Data Needs Fixing Up",
				    "Some of YourID column values are not unique. Please ensure all YourID values are present and different.");
			    this.LoadingDialogs.closeDialog();
            }
		    else if (emptyID > 0)
		    {
			    AlertDialogs.openDialog("Data Needs Fixing Up",
				    "Some of YourID column values are blank. These must all have unique values so we can update value in subsequent imports.");
			    this.LoadingDialogs.closeDialog();
            }
		    else
		    {
                // Sets importdia, renders, and waits one second so ImporterDialogs is captured
                // before it is opened with the rows, list id, name and file name.
                this.LoadingDialogs.closeDialog();
                importdia = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(1000);
                if (pName != null)
                {
	                ImporterDialogs.openDialog(CClist,null,plid,true,pName,fileName);
                }
                else
                {
	                ImporterDialogs.openDialog(CClist,null,plid,true,newPName,fileName);                
                }
            }

            return true;
	    }
	    catch (Exception e)
	    {
			var newline = Environment.NewLine;
		    Outputs = Outputs + e.ToString() + newline; 
		    return false;
	    }
	    finally
	    {
            MS.Close();
        }
    }
    
    
    /// <summary>
    /// Disposes the JS object reference if it was created.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
	        ObjectReference?.Dispose();
        }
    }

	/// <summary>
	/// Set by processToExcel to render ImporterDialog.
	/// </summary>
	public bool importdia { get; set; } = false;
	/// <summary>
	/// Clears the class and file lists and the grid data, then releases the JS object reference.
	/// </summary>
	public async System.Threading.Tasks.ValueTask DisposeAsync()
	{
		_dropClasses.Clear();
		_ipdropClasses.Clear();
		DropFileList.Clear();
		IpFileList.Clear();
		PriceListsGridData?.Clear();
		if (ObjectReference != null)
		{
			ObjectReference?.Dispose();
		}
	}
    /// <summary>
    /// Does the same clean-up as DisposeAsync for synchronous disposal.
    /// </summary>
    public async void Dispose()
    {
	    _dropClasses.Clear();
	    _ipdropClasses.Clear();
	    DropFileList.Clear();
	    IpFileList.Clear();
	    PriceListsGridData?.Clear();
	    if (ObjectReference != null)
	    {
		    ObjectReference?.Dispose();
	    }
    }
}
