/*
 * Shows, searches, uploads, opens, renames and deletes the documents attached to whatever record
 * PageData describes, as a generic Blazor page. PageData is read as a GenericPass, and its Type
 * and ID choose the server search endpoint and the entity key used for uploads. setDataForPage and
 * setDataSources store it, and getDocuments refills GridData; uploads, renames and deletes call
 * getDocuments again when they finish. An upload first registers the document to get a new id,
 * then streams the bytes as multipart content named with that id plus the extension, which is the
 * same name that open, download and delete send later. The dialog callbacks, the shared isPressed
 * flag and the CancellationTokenSource in source connect the dialogs back to the operations that
 * are running.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Popups;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.IO;
using Blazored.LocalStorage;
using mibetix.shared.Helpers;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using ColumnType = Syncfusion.Blazor.Grids.ColumnType;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsEx;
using System.Timers;
using mibetix.shared;
using System.Diagnostics.Metrics;
using OperatingSystem = System.OperatingSystem;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.InPlaceEditor;

namespace mibetix.UIComponents.Components.GenericControls.Screens;
using RenameField = mibetix.shared.ModelsCore.RenameField;


[Route("/CRM/Contacts/GenericDocumentsPage")]
public partial class GenericDocumentsPage<TItem> : ComponentBase, IDisposable, IAsyncDisposable
{

    /// <summary>
    /// Created on the first render so JavaScript can call back into this instance; both dispose
    /// methods release it.
    /// </summary>
    private DotNetObjectReference<GenericDocumentsPage<TItem>>? ObjectReference;

    /// <summary>
    /// Grid bound to GridData; searches show its spinner and setDocs hides it, and "Delete
    /// Selected" reads its selected rows.
    /// </summary>
    private SfGrid<shared.ModelsCore.Documents> docsDataGrid;

    private SfDialog DialogObj;

    private EditForm mainForm;

    private SfCheckBox<bool?> expanderCheckbox;

    public shared.ModelsCore.Customers_Contacts pageDataEntity;

    public ValidationMessage<shared.ModelsCore.Customers_Contacts> valMessage;

    private GuideNotificationLogDocs guideNot1;
    private GuideNotificationLogDocs guideNot2;

    /// <summary>
    /// Progress dialog opened once for each uploaded file; diagClosedLoad and diagClosedAlert close
    /// it and cancel the upload that is running.
    /// </summary>
    private FileLoadingDialog LoadingDialogs;
    private AlertDialog AlertDialogs;
    private EditMediaName editMediaName;
    /// <summary>
    /// Confirmation dialog opened by deleteDoc; its answer comes back through diagDocDel with the
    /// document to delete.
    /// </summary>
    private ConfirmDocDelete delDiaog;

    private bool DlgVisible;

    private const string dropTargetDragClass = "droptarget-drag";
    private const string dropTargetClass = "droptarget";

    /// <summary>
    /// Starts false and is flipped once by listBoxCreated, so the one-time enabling of the new
    /// button runs only on the first list-box creation.
    /// </summary>
    private bool loaded;
    public bool Clicked;
    public bool newDisabled;

    private SfSpinner SpinnerObj;
    private SfButton newButton;

    /// <summary>
    /// These upload counters are kept alongside pointerValue, but the progress callbacks in this
    /// class write only pointerValue.
    /// </summary>
    private long _uploaded;
    private double _percentage;

    /// <summary>
    /// Set to true when the rename or delete dialog is opened and reset by their callbacks;
    /// openDocMob opens nothing while it is true.
    /// </summary>
    public bool isPressed;
    /// <summary>
    /// Set by keypressH when Enter is pressed, so the valid submit that the key triggers does not
    /// call contactCreated; HandleValidSubmit clears it again.
    /// </summary>
    private bool avoidSaveOnEnter;
    public bool isLookingUp;
    public bool CanRenderDetails;
    private bool selDD;
    private bool isPressing;

    public int windowHeight;
    public int windowWidth;

    [Inject]
    private HttpService httpService { get; set; }


    [Inject]
    private HttpClient _httpClient { get; set; }

    [Inject]
    private IServiceProvider ServiceProvider { get; set; }

    [CascadingParameter(Name = "renameFields")]
    private List<RenameField>? renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab>? regionalVocab { get; set; }

    [Inject]
    public PermissionsMethodsClient? permMethods { get; set; }

    /// <summary>
    /// The default Z-index used to render the popup.
    /// </summary>
    [Parameter]
    public double zindex { get; set; } = 1600;



    [Parameter]
    public bool isVisExp { get; set; }

    [Parameter]
    public string PanelGUID { get; set; }


    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp? ccT { get; set; }




    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }

 



 



    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }




    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }
    public ObservableCollection<shared.ModelsCore.Documents> GridData { get; set; }


    private bool _isEditing { get; set; }

    [Inject]
    IFileReaderService fileReaderService { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; } = default!;

    [Inject] public IJSRuntime JsRuntime { get; set; }


    [Parameter]
    public Action<bool> contactCreated { get; set; }


    [Inject]
    private GuideMethodsLogDocs gm { get; set; }




    /// <summary>
    /// Upload progress as a whole percentage from 0 to 100, written from the
    /// ProgressableStreamContent callbacks and shown after StateHasChanged.
    /// </summary>
    private double pointerValue = 1;



    /// <summary>
    /// Replaced on the first render with a list holding only "Search".
    /// </summary>
    public List<string> toolBarForSpare = new List<string>();

    [Inject] public ILocalStorageService localStorage { get; set; }


    public bool firstNameField { get; set; } = false;

    /// <summary>
    /// The record whose documents are listed; the upload and search code casts it to GenericPass
    /// and reads its Type and ID.
    /// </summary>
    public TItem PageData { get; set; }


    public bool isVisEx { get; set; }

    public string searchName { get; set; }
    private SfListBox<string[], shared.ModelsCore.Documents> gridList;

    /// <summary>
    /// Both class strings join their lists with spaces; each list starts with only "droptarget", so
    /// the result is "droptarget" until another class is added.
    /// </summary>
    private string DropClass => string.Join(" ", _dropClasses);
    private string IpDropClass => string.Join(" ", _ipdropClasses);

    public string Output { get; set; }

    /// <summary>
    /// Replaced with a fresh Guid after each upload and each clear, so any markup bound to it sees
    /// a new value.
    /// </summary>
    Guid inputFileId = Guid.NewGuid();

    /// <summary>
    /// Default search window runs from one year ago to tomorrow; OnAfterRenderAsync can replace
    /// both ends with dates saved in local storage.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

    /// <summary>
    /// Holds the token of the most recent upload POST; cancelling it from a dialog-close handler
    /// aborts that request.
    /// </summary>
    CancellationTokenSource source;

    public List<shared.ModelsCore.Documents> selectedConts { get; set; }

    public bool Checked { get; set; } = true;

    public string defVal = "";
    public string nameOfString = "";

    private string searchText = "";

    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

    /// <summary>
    /// Starts true and becomes false once a file selection has files, so the upload action can be
    /// enabled only after a file is picked.
    /// </summary>
    private bool isdisab = true;

    public bool notloaded { get; set; } = true;

    private bool Additive { get; set; } = true;

    /// <summary>
    /// Each list starts with the base drop-target class; DropClass and IpDropClass recompute their
    /// strings from these lists on every read.
    /// </summary>
    private List<string> _dropClasses = new List<string>() { dropTargetClass };
    private List<string> _ipdropClasses = new List<string>() { dropTargetClass };

    /// <summary>
    /// RefreshFileList appends to whichever of these lists it is given.
    /// </summary>
    private List<IFileInfo> DropFileList { get; } = new List<IFileInfo>();
    private List<IFileInfo> IpFileList { get; } = new List<IFileInfo>();

    private bool butdis = true;

    public bool InitialRender = true;

    public string fileName = "";

    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// Re-renders on a checkbox change so markup that reads the bound value picks up the new state.
    /// </summary>
    void OnChangeHandler(ChangeArgs<bool> arg)
    {
        this.StateHasChanged();
    }

    public async void listBoxRender()
    {
        butdis = false;
    }

    public async void DownL(MouseEventArgs args)
    {
        Clicked = true;
    }

    /// <summary>
    /// Runs when the list box is created: it hides the page spinner and enables the buttons, and
    /// the first time only it also sets loaded and enables the new button.
    /// </summary>
    public async void listBoxCreated()
    {
        InitialRender = true;
        butdis = false;
        StateHasChanged();
        await SpinnerObj!.HideAsync();


        if (loaded == false)
        {
            loaded = true;
            newDisabled = false;
            butdis = false;
            StateHasChanged();
        }




    }



    /// <summary>
    /// Does nothing when fieldN is null; otherwise it makes the EditContext revalidate that one
    /// property of PageData.
    /// </summary>
    public void setMessageStore(EditContext args, string? fieldN)
    {

        if (fieldN != null)
        {
            // Create a new FieldIdentifier on that field
            var identifier = new FieldIdentifier( PageData!, fieldN);

            if (identifier.FieldName != null && identifier.Model != null)
            {
                // Notify that the value has changed for this field
                // which will force a validation run for that field
                args.NotifyFieldChanged(identifier);

                // Mark the EditContext as modified, which will enable the Submit button, 
                // and also cause a re-render so the display is refreshed
                args.NotifyValidationStateChanged();
            }
        }
    }



    /// <summary>
    /// Called when the progress dialog closes: it cancels any upload still running and refreshes
    /// the grid without fetching again from the server.
    /// </summary>
    public async void diagClosedLoad(bool args)
    {

        // This call is not awaited, so the cancellation and the grid refresh below start without
        // waiting for the dialog to finish closing.
        LoadingDialogs.closeDialog();

        if (source != null)
        {
            source.Cancel();
        }
        docsDataGrid!.Refresh();



    }

    /// <summary>
    /// Same as diagClosedLoad, except that this one waits for the dialog to close and then
    /// re-renders instead of refreshing the grid.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        await LoadingDialogs!.closeDialog();

        if (source != null)
        {
            source.Cancel();
        }
        StateHasChanged();
    }


    /// <summary>
    /// Answer from the delete confirmation dialog: argsx true means confirmed. It removes the
    /// stored file first and deletes the database record only if that works; otherwise it shows an
    /// alert and keeps the record.
    /// </summary>
    public async void diagDocDel(bool argsx, shared.ModelsCore.Documents args)
    {
        // Cleared whatever the answer is, so row taps open documents again after the dialog.
        isPressed = false;
        if (argsx)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();

            }

            isPressed = true;
            await httpService.setToken();
            // Storage name is the document id followed by its file type, for example id 42 with
            // ".pdf" gives "42.pdf", matching the name the upload used.
            HttpContent content = (await _httpClient.PostAsJsonAsync("/deleteDocumentFromStorage", args!.DocumentID.ToString() + args.FileType)).Content;

            var bol = await content.ReadFromJsonAsync<bool>();
            if (bol)
            {
                await httpService.setToken();

                // The result of the record delete is read but not checked; the grid is reloaded in
                // either case.
                HttpContent content2 = (await _httpClient.PostAsJsonAsync("/DeleteDocument",  args)).Content;

                var bol2 = await content2.ReadFromJsonAsync<bool>();

                await getDocuments();




                StateHasChanged();
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();

                }

            }
            else
            {


                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();

                }
               AlertDialogs.openDialog("Delete Problem", "Unable to delete the document " + args.Name + ".");
            }
        }
    }


    /// <summary>
    /// Rename dialog callback: does nothing when docID is null; otherwise it asks the server to
    /// rename the stored document to args and reloads the list on success or shows an alert.
    /// </summary>
    public async void diagMediaClosedAlert(string args,long? docID)
    {
        isPressed = false;

        if (docID != null)
        {

            await httpService.setToken();

            renameDocAzureRetData retData = new renameDocAzureRetData();
            retData.docID = docID.Value;
            retData.nameName = args;

            HttpContent content = (await _httpClient.PostAsJsonAsync("/renameDocumentFromStorage", retData)).Content;

            var bol = await content.ReadFromJsonAsync<bool>();
            if (bol)
            {



                await getDocuments();



                StateHasChanged();
            }
            else
            {
                AlertDialogs.openDialog("Rename Problem", "Unable to rename the document " + args + ".");
            }
        }

    }

    /// <summary>
    /// Keeps up to 10 selected files for UploadFile; Blazor's GetMultipleFiles throws if the
    /// browser reports more than that maximum.
    /// </summary>
    private async Task SingleUpload(InputFileChangeEventArgs e)
	{
		if (SpinnerObj != null)
		{
			await SpinnerObj.ShowAsync();
		}
		// Only the file list is stored here; nothing is read until UploadFile passes it to
		// readFileFullInputFile.
		selectedFilestoUpload = e.GetMultipleFiles(10);
		if (e.FileCount > 0)
		{
			isdisab = false;
		}
		else
		{
			isdisab = true;
		}


		if (SpinnerObj != null)
		{
			await SpinnerObj.HideAsync();
		}
	}

    /// <summary>
    /// Single-file form of SingleUpload: GetMultipleFiles(1) allows exactly one file.
    /// </summary>
    private async Task SingleUploadSing(InputFileChangeEventArgs e)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        selectedFilestoUpload = e.GetMultipleFiles(1);
        if (e.FileCount > 0)
        {
            isdisab = false;
        }
        else
        {
            isdisab = true;
        }


        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Mobile picker: accepts one file, keeps it in theFile, and checks its extension before
    /// enabling upload.
    /// </summary>
    private async Task SingleUploadMobile(InputFileChangeEventArgs e2)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        theFile = e2.File;

    
        fileName = theFile.Name;
        var ext = Path.GetExtension(fileName);

        // The comparison is exact and case-sensitive, so ".pdf", ".png", ".jpg", ".jpeg" and
        // ".gif" pass but ".PDF" does not; a rejected file shows an alert and clears the
        // selection.
        if (ext == ".pdf" || ext == ".png" || ext == ".jpg" || ext==".jpeg" || ext==".gif")
        {
        
            await Task.Delay(500);

         
            

           
                if (e2.FileCount > 0)
                {
                    isdisab = false;
                }
                else
                {
                    isdisab = true;
                }
                StateHasChanged();
           
        }
        else
        {
            AlertDialogs.openDialog("File type now allowed", "Only image files are allowed.");
          
            isdisab = true;
            await ClearClick();

        }
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Set by SingleUpload or SingleUploadSing and read by UploadFile; ClearClick and disposal set
    /// it back to null.
    /// </summary>
    public IReadOnlyList<IBrowserFile> selectedFilestoUpload;
    public IBrowserFile theFile;
	public InputFile inpFile;

	public async void ClearFiles(MouseEventArgs args)
	{
		await ClearClick();
	}

	/// <summary>
	/// Clears the pending selection and file name, gives inputFileId a new Guid, then re-renders
	/// twice with a 200 ms pause between.
	/// </summary>
	public async Task ClearClick()
	{

		selectedFilestoUpload = null;


		fileName = "";


		inputFileId = Guid.NewGuid();
		StateHasChanged();
		await Task.Delay(200);

		await InvokeAsync(StateHasChanged);

	}



    /// <summary>
    /// On iOS and Android it records a photo or, when isvid is true, a video into a memory stream
    /// through the camera service, and uploads it if a path comes back. On every platform it then
    /// reloads the list.
    /// </summary>
    public async void PhotoFile(bool isvid)
	{

		// We need to cater for a camera if on app only

		if (OperatingSystem.IsIOS())
		{
			// The camera service is resolved from a new DI scope that is disposed when this block
			// ends.
			using var scope = ServiceProvider.CreateScope();
			using (MemoryStream localMemoryStream = new MemoryStream())
			{
				string path = "";
				if (isvid == true)
				{
					path = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCameraVideo(localMemoryStream);

				}
				else
				{

					path = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCamera(localMemoryStream);

				}
				// An empty or null path means nothing was captured, so no upload is attempted.
				if (path != "" && path != null)
				{
					await uploadImageVidNative(localMemoryStream, path);

				}

				localMemoryStream.Close();
			}


		}

		if (OperatingSystem.IsAndroid())
		{
			using var scope = ServiceProvider.CreateScope();
			using (MemoryStream localMemoryStream = new MemoryStream())
			{
				string path = "";
				if (isvid == true)
				{
					path = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCameraVideo(localMemoryStream);
				}
				else
				{

					path = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCamera(localMemoryStream);
				}
				if (path != "" && path != null)
				{
					await uploadImageVidNative(localMemoryStream, path);
				}

				localMemoryStream.Close();
			}
		}
		await getDocuments();


		StateHasChanged();
	}



	/// <summary>
	/// Uploads captured media from MS under the name fn: it registers the document with the server,
	/// streams the bytes in chunks with progress, then starts the storage-subscription check. It
	/// always closes the loading dialog and the stream and returns true.
	/// </summary>
	public async Task<bool> uploadImageVidNative(MemoryStream MS, string fn)
	{

        LoadingDialogs.openDialog(fn, 1, 1);



        // The one-second pause gives the loading dialog time to appear before the work begins.
        await Task.Delay(1000);

        MS.Seek(0, SeekOrigin.Begin);
		long sizeBytes = MS.Length;
		// Streams of 51,457,280 bytes or more are refused with an alert; smaller ones continue.
		if (sizeBytes < 51457280)
		{
			// upload using the chunk method


			Guid saveName = Guid.NewGuid();
			var ext = Path.GetExtension(fn).ToString();

			await httpService.setToken();
			// The current container size is sent with the new document as totalContainerSize.
			long containersize = await _httpClient.GetFromJsonAsync<long>("/getContainerSize");
			string ent = "";






            // Each listed entity type uses its own ID as the entity key; ProfileData looks up the
            // profile and uses its user id instead, and any other type leaves ent empty.
            GenericPass? PageDataObj = PageData as GenericPass;

			if (PageDataObj.Type == typeof(shared.ModelsCore.Customers))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Activities))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Activities_Items))
			{
				ent = PageDataObj.ID.ToString();
			}

			else if (PageDataObj.Type == typeof(shared.ModelsCore.Stock))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Warehouse_Bin_TraceableItems))
			{
				ent = PageDataObj.ID.ToString();

			}

			else if (PageDataObj.Type == typeof(shared.ModelsCore.Invoices))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Orders))
			{
				ent = PageDataObj.ID.ToString();
			}

			else if (PageDataObj.Type == typeof(shared.ModelsCore.PurchaseOrders))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Assets))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Assets_Parts))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.ServiceLevelAgreements))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Customers_Contracts))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Customers_Contacts))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Projects))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Sales_Invoices))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Purchase_Invoices))
			{
				ent = PageDataObj.ID.ToString();

			}
			else if (PageDataObj.Type == typeof(shared.ModelsCore.Credit_Notes))
			{
				ent = PageDataObj.ID.ToString();

			}

			else if (PageDataObj.Type == typeof(shared.ModelsAuthCore.ProfileData))
			{
                await httpService.setToken();

                HttpContent contentf = (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", (int)PageDataObj.ID)).Content;

                var docs = await contentf.ReadFromJsonAsync<shared.ModelsAuthCore.ProfileData>();

                ent = docs.Profile.UserID.ToString();

            }

			else if (PageDataObj.Type == typeof(shared.ModelsCore.JobRequests))
			{
				ent = PageDataObj.ID.ToString();

			}


			// Registration payload; every flag is false, so the document is stored as a plain
			// non-image attachment of the entity.
			addDocAzureRetData doca = new addDocAzureRetData();

			doca.fileSize = sizeBytes;
			doca.baseEntity = PageDataObj.Type.Name;

			doca.name = fn;
			doca.description = fn;
			doca.ext = ext;
			doca.totalContainerSize = containersize;
			doca.isImage = false;
			doca.isProject = false;
			doca.isPlan = false;
			doca.isImportPriceList = false;

			doca.entityID = ent;

			await httpService.setToken();
			HttpContent content2 = (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", doca)).Content;

			addDocAzureRetRetData adfaz = await content2.ReadFromJsonAsync<addDocAzureRetRetData>();
			// A returned id of -1 means registration failed, so no bytes are sent and an alert is
			// shown.
			if (adfaz.data != -1)
			{

				// The stream is rewound again so that the upload starts from byte zero.
				MS.Seek(0, SeekOrigin.Begin);

				using (var formData = new MultipartFormDataContent())
				{
					// Chunks are 40,096 bytes on most platforms and 400,096 bytes on Android and
					// iOS, so mobile devices report progress less often.
					bool img = (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS());
					int chunkSize = 40096;
					if (img)
					{
						chunkSize = 400096;
					}

					formData.Add(new ProgressableStreamContent(
			   new StreamContent(MS),
				chunkSize,
				async (sent, total) =>
				{
					// Percentage example: 20,000 of 80,000 bytes sent gives 25, rounded to a whole
					// number for pointerValue.
					double progress = (1f * sent * 100 / total);
					pointerValue = Math.Round(progress, 0);
					await Task.Delay(100);
					await InvokeAsync(StateHasChanged);
					Console.WriteLine("Uploading {0}/{1}", sent, total);
				}
			), fn, adfaz.data.ToString() + ext);


					await httpService.setToken();

					// A fresh token source for each upload lets the dialog-close handlers cancel
					// this request.
					source = new CancellationTokenSource();

					if (await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData, source.Token)).Content.ReadFromJsonAsync<bool>())
					{
				

                        //SETUP THE STORAGE SUBSCRIPTION

                        await httpService.setToken();
                        Companies company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany");

                        // The subscription update runs in the background and is not awaited, so
                        // the upload finishes without waiting for it.
                        _ = Task.Run(() => checkSubscription(company));


						await Task.Delay(1000);


					}

				}








			}
			else
			{
				AlertDialogs.openDialog("Upload Problem", "Failed to upload the file.");
			}



		}
		else
		{


			AlertDialogs.openDialog("File too large", "File must be less the 50MB in size.");
		}

        await LoadingDialogs!.closeDialog();
        MS.Close();
        return true;
	}
	/// <summary>
	/// Upload button handler: disables the button, shows the spinner, uploads every selected file
	/// in turn, reloads the list and renews inputFileId.
	/// </summary>
	public async Task UploadFile(MouseEventArgs args)
	{
		isdisab = true;
		StateHasChanged();
		if (SpinnerObj != null)
		{
			await SpinnerObj.ShowAsync();
		}



		// The 200 ms delay lets the disabled state and the spinner render before the files are
		// read.
		await Task.Delay(200);
		await readFileFullInputFile(selectedFilestoUpload);

		await getDocuments();

		inputFileId = Guid.NewGuid();


		if (SpinnerObj != null)
		{
			await SpinnerObj.HideAsync();

		}

		StateHasChanged();
	}

    /// <summary>
    /// Polls the stream position every 100 ms while keepTracking stays true and updates
    /// pointerValue only when the rounded percentage changes; for example, position 512 of 1,024
    /// gives 50. It blocks the calling thread while it runs.
    /// </summary>
    private void progressTracker(MemoryStream streamToTrack, ref bool keepTracking)
    {
        int lastPercent = -1;
        while (keepTracking)
        {
            int percent = (int)Math.Round(100d * ((double)streamToTrack.Position / streamToTrack.Length));
            if (percent != lastPercent)
            {
                double progress = (1f * streamToTrack.Position * 100f) / (double)streamToTrack.Length;
                pointerValue = progress;
                StateHasChanged();
            }
            lastPercent = percent;
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Uploads the browser files one at a time. A file below 31,457,280 bytes is copied into
    /// memory, registered and streamed like uploadImageVidNative; a larger file only raises an
    /// alert. Returns true in every case.
    /// </summary>
    public async Task<bool> readFileFullInputFile(IReadOnlyList<IBrowserFile> fileBs)
    {
        int countF = 0;
        foreach (IBrowserFile fileB in fileBs)
        {
            if (fileB.Size < 31457280)
            {
                countF++;
                StateHasChanged();
                // countF counts only files that pass the size check, so the dialog shows something
                // like file 2 of 3 using the position among accepted files.
                LoadingDialogs.openDialog(fileB.Name, fileBs.Count, countF);

                await Task.Delay(1000);

                MemoryStream MS = new MemoryStream();
                // OpenReadStream gets the same 31,457,280-byte ceiling as the size check above;
                // Blazor throws if the stream grows past it.
                await fileB.OpenReadStream(31457280).CopyToAsync(MS);
                MS.Seek(0, SeekOrigin.Begin);

                var ext = Path.GetExtension(fileB.Name).ToString();

                await httpService.setToken();
                long containersize = await _httpClient.GetFromJsonAsync<long>("/getContainerSize");
                string ent = "";

                // Entity key rule: ProfileData uses the profile's user id, the listed types use
                // their own ID, and any other type sends an empty key.
                GenericPass? PageDataObj = PageData as GenericPass;

                if (PageDataObj.Type == typeof(shared.ModelsAuthCore.ProfileData))
                {
                    await httpService.setToken();

                    HttpContent contentf = (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", (int)PageDataObj.ID)).Content;

                    var docs = await contentf.ReadFromJsonAsync<shared.ModelsAuthCore.ProfileData>();

                    ent = docs.Profile.UserID.ToString();
                }
                else if (PageDataObj.Type == typeof(shared.ModelsCore.Customers)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Activities)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Activities_Items)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Stock)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Warehouse_Bin_TraceableItems)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Invoices)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Orders)
                    || PageDataObj.Type == typeof(shared.ModelsCore.PurchaseOrders)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Assets)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Assets_Parts)
                    || PageDataObj.Type == typeof(shared.ModelsCore.ServiceLevelAgreements)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Customers_Contracts)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Customers_Contacts)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Projects)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Sales_Invoices)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Purchase_Invoices)
                    || PageDataObj.Type == typeof(shared.ModelsCore.Credit_Notes)
                    || PageDataObj.Type == typeof(shared.ModelsCore.JobRequests))
                {
                    ent = PageDataObj.ID.ToString();
                }

                addDocAzureRetData doca = new addDocAzureRetData();

                doca.fileSize = fileB.Size;
                doca.baseEntity = PageDataObj.Type.Name;

                doca.name = fileB.Name;
                doca.description = fileB.Name;
                doca.ext = ext;
                doca.totalContainerSize = containersize;
                doca.isImage = false;
                doca.isProject = false;
                doca.isPlan = false;
                doca.isImportPriceList = false;

                doca.entityID = ent;

                await httpService.setToken();
                HttpContent content2 = (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", doca)).Content;

                addDocAzureRetRetData adfaz = await content2.ReadFromJsonAsync<addDocAzureRetRetData>();
                if (adfaz.data != -1)
                {
                    MS.Seek(0, SeekOrigin.Begin);

                    using (var formData = new MultipartFormDataContent())
                    {
                        bool img = (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS());
                        int chunkSize = 40096;
                        if (img)
                        {
                            chunkSize = 400096;
                        }

                        formData.Add(new ProgressableStreamContent(
                            new StreamContent(MS),
                            chunkSize,
                            async (sent, total) =>
                            {
                                double progress = (1f * sent * 100 / total);
                                pointerValue = Math.Round(progress, 0);
                                await Task.Delay(100);
                                await InvokeAsync(StateHasChanged);
                                Console.WriteLine("Uploading {0}/{1}", sent, total);
                            }
                        ), fileB.Name, adfaz.data.ToString() + ext);

                        await httpService.setToken();

                        source = new CancellationTokenSource();

                        if (await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData, source.Token)).Content.ReadFromJsonAsync<bool>())
                        {
                            await httpService.setToken();
                            Companies company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany");

                            // On success the memory stream and the progress dialog are closed
                            // before the subscription check starts in the background.
                            MS.Close();
                            await LoadingDialogs.closeDialog();

                            _ = Task.Run(() => checkSubscription(company));

                            await Task.Delay(1000);
                        }
                    }
                }
                else
                {
                    AlertDialogs.openDialog("Upload Problem", "Failed to upload the file.");
                }
            }
            else
            {
                // This branch also covers a file of exactly 31,457,280 bytes, because the check
                // above requires strictly less.
                AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
            }
        }

        return true;
    }

    /// <summary>
    /// Returns without doing anything while the company is still in its trial (status 0 and trial
    /// end plus the lee-way lies in the future); otherwise it rebuilds the storage add-on from the
    /// current container size and sends it with a PUT.
    /// </summary>
    private async Task checkSubscription(Companies company)
    {
        if (company.SubscriptionStatus == 0 && company.TrialEndDate.AddDays(trialInfoData.additionalLeeWay) > DateTime.Now)
        {
            return;
        }

        UpdateStorageSubscriptionAddonData args = new UpdateStorageSubscriptionAddonData();
        args.accountCode = company.CompanyCatalog;
        args.email = company.Email;
        args.newAddon = await UpdateSubscriptionAddonStorage();

        await httpService.setToken();
        HttpContent content = (await _httpClient.PutAsJsonAsync("/UpdateStorageSubscriptionAddon", args)).Content;
        var sub = await content.ReadFromJsonAsync<MYSSubscription>();
    }

    /// <summary>
    /// Appends the info of every file the reader lists and does not clear the list first, so
    /// entries already in the list remain.
    /// </summary>
    private async Task RefreshFileList(IFileReaderRef reader, List<IFileInfo> list)
    {
        foreach (var file in await reader.EnumerateFilesAsync())
        {
            var fileInfo = await file.ReadFileInfoAsync();
            list.Add(fileInfo);
        }
        StateHasChanged();
    }

    /// <summary>
    /// Fetches the document bytes directly and saves them through JavaScript under the name taken
    /// from the Content-Disposition header; a 204 response or a missing header leaves the name
    /// empty.
    /// </summary>
    private async void downloadDocold(shared.ModelsCore.Documents args)
    {
        await httpService.setToken();

        var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + args.FileType + "&isThumb=false");

        using (MemoryStream ms = new MemoryStream())
        {
            await result.Content.CopyToAsync(ms);

            string downloadName = "";
            if (result.Content.Headers.Any(x => x.Key == "Content-Disposition") && result.StatusCode != HttpStatusCode.NoContent)
            {
                downloadName = result.Content.Headers.ContentDisposition.FileName;
            }

            if (downloadName != null)
            {
                await SaveAs(downloadName, ms.ToArray());
                return;
            }

            AlertDialogs.openDialog("Document is Request Plan", "This document cannot be downloaded.");
        }
    }

    /// <summary>
    /// Asks the server for a link to the stored file; the literal "error" means the document cannot
    /// be downloaded, and any other link is opened in the current window.
    /// </summary>
    private async void downloadDoc(shared.ModelsCore.Documents args)
    {
        await httpService.setToken();

        docsDataRetTestLinkData linkData = new docsDataRetTestLinkData();
        linkData.fileName = args.DocumentID.ToString() + args.FileType;
        linkData.isThumb = false;

        HttpContent content = (await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink", linkData)).Content;
        docsDataRetTestLink data = await content.ReadFromJsonAsync<docsDataRetTestLink>();

        if (data.link != "error")
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(data.link, "_self");
        }
        else
        {
            AlertDialogs.openDialog("Document is Request Plan", "This document cannot be downloaded as it is being used as a takeoff plan.");
        }
    }

	public async void scrollOpen(string args)
    {

        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        await JSscreen.scrollTop(args);

    }

    /// <summary>
    /// Opens the document's link: on Android and iOS it tries the native launcher first and falls
    /// back to the JavaScript link when the launcher returns false. Errors are caught and only hide
    /// the spinner.
    /// </summary>
    private async void openDoc(shared.ModelsCore.Documents args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        try
        {
            await httpService.setToken();

            docsDataRetTestLinkData linkData = new docsDataRetTestLinkData();
            linkData.fileName = args.DocumentID.ToString() + args.FileType;
            linkData.isThumb = false;

            HttpContent content = (await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink", linkData)).Content;
            docsDataRetTestLink data = await content.ReadFromJsonAsync<docsDataRetTestLink>();

            if (data != null && data.link != "error")
            {
                using var scope = ServiceProvider.CreateScope();
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    if (!await scope.ServiceProvider.GetService<ILauncherServiceInterface>().openURi(data.link))
                    {
                        JSscreen = new ScreenSizeJSInterop(JsRuntime);
                        await JSscreen.openLink(data.link, "_self");
                    }
                }
                else
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(data.link, "_self");
                }
            }
            else
            {
                AlertDialogs.openDialog("Document is Request Plan", "This document cannot be opened.");
            }
        }
        catch (Exception)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        // The spinner stays up for a second after the link is opened and is then hidden, on
        // success and on error alike.
        await Task.Delay(1000);

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Same flow as openDoc, but it does nothing while isPressed is true, so rows whose rename or
    /// delete dialog has just opened are not also opened.
    /// </summary>
    private async void openDocMob(shared.ModelsCore.Documents args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        try
        {
            if (isPressed == false)
            {
                await httpService.setToken();

                docsDataRetTestLinkData linkData = new docsDataRetTestLinkData();
                linkData.fileName = args.DocumentID.ToString() + args.FileType;
                linkData.isThumb = false;

                HttpContent content = (await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink", linkData)).Content;
                docsDataRetTestLink data = await content.ReadFromJsonAsync<docsDataRetTestLink>();

                if (data != null && data.link != "error")
                {
                    using var scope = ServiceProvider.CreateScope();
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        if (!await scope.ServiceProvider.GetService<ILauncherServiceInterface>().openURi(data.link))
                        {
                            JSscreen = new ScreenSizeJSInterop(JsRuntime);
                            await JSscreen.openLink(data.link, "_self");
                        }
                    }
                    else
                    {
                        JSscreen = new ScreenSizeJSInterop(JsRuntime);
                        await JSscreen.openLink(data.link, "_self");
                    }
                }
                else
                {
                    AlertDialogs.openDialog("Document is Request Plan", "This document cannot be opened.");
                }

                isPressed = false;
            }
        }
        catch (Exception)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        await Task.Delay(1000);

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Base64-encodes the bytes, so the text passed to JavaScript is about four thirds the size of
    /// the file, and returns what saveAsFile reports.
    /// </summary>
    public async Task<bool> SaveAs(string filename, byte[] data)
    {
        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        return await JSscreen.saveAsFile(filename, Convert.ToBase64String(data));
    }

    /// <summary>
    /// Opens the rename dialog with the current name and id after setting isPressed; the result
    /// comes back through diagMediaClosedAlert.
    /// </summary>
    private async void renameDoc(shared.ModelsCore.Documents args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        if (editMediaName != null)
        {
            isPressed = true;
            editMediaName.openDialog(args.Name, args.DocumentID);
        }

        await Task.Delay(1000);

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Opens the delete confirmation after setting isPressed; the answer arrives in diagDocDel,
    /// which does the removal.
    /// </summary>
    private async void deleteDoc(shared.ModelsCore.Documents args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        if (delDiaog != null)
        {
            isPressed = true;
            delDiaog.openDialog("Confirm Delete", "Are you sure you want to delete this document?", args);
        }

        await Task.Delay(1000);

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }



    /// <summary>
    /// Builds the storage add-on for the company's subscription, or returns null when there is no
    /// subscription. A plan code ending in "-AN", in any case, selects "uk-mys-stor-an"; every
    /// other plan selects "uk-mys-stor".
    /// </summary>
    private async Task<MYSPlanAddOn> UpdateSubscriptionAddonStorage()
    {
        await httpService.setToken();
        Companies? currentCompany = await _httpClient.GetFromJsonAsync<Companies?>("/GetAllCompany");



        await httpService.setToken();

        MYSSubscription? sub = await _httpClient.GetFromJsonAsync<MYSSubscription?>("/GetSubscriptionForCompany");

        if (sub != null)
        {
            // ToUpperInvariant makes the suffix test ignore case, so "pro-an" and "PRO-AN" both
            // match.
            bool isAN = sub.Plan.PlanCode.ToUpperInvariant().EndsWith("-AN");

            long countryID = currentCompany.CompanyCountry.CountryID;
            var currencyText = "GBP";
            float? amount;
            switch (isAN)
            {
                case true:
                    {
                        await httpService.setToken();
                        List<Recurly.Resources.AddOn>? thePlanAddOns = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>?>("/GetAddonsList");

                        var thePlanAddOn = thePlanAddOns.FirstOrDefault(x => x.Code == "uk-mys-stor-an");

                        // Country ids 1, 2, 3 and 4 choose AUD, CAD, USD and GBP prices from the
                        // add-on's first tier; any other id falls back to GBP. The amount is
                        // multiplied by 100, so a unit amount of 1.5 becomes 150.
                        switch (countryID)
                        {
                            case 1:
                                {
                                    currencyText = "$";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount * 100;
                                    break;
                                }
                            case 2:
                                {
                                    currencyText = "$";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount * 100;
                                    break;
                                }
                            case 3:
                                {
                                    currencyText = "$";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount * 100;
                                    break;
                                }
                            case 4:
                                {
                                    currencyText = "£";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                                    break;
                                }
                            default:
                                {
                                    currencyText = "£";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                                    break;
                                }
                        }

                        await httpService.setToken();
                        long cs = await _httpClient.GetFromJsonAsync<long>("/getContainerSize");

                        ulong containersize = (ulong)cs;

                        long containersizemb = (long)containersize;
                        double containersizeGbl = containersizemb;
                        // Three divisions by 1000 scale the container size, so 2,500,000,000
                        // becomes 2.5; Convert.ToInt32 then rounds half to even, giving 2 for the
                        // quantity.
                        double containersizeGbm = containersizeGbl / 1000;
                        double containersizeGbc = containersizeGbm / 1000;

                        double containersizeGb = containersizeGbc / 1000;


                        MYSPlanAddOn newPlanAddOn = new MYSPlanAddOn
                        {
                            AmountCents = amount,
                            Currency = currencyText,
                            AddonCode = "uk-mys-stor-an",
                            AddonName = "Document Storage",

                            DefaultQuantity = Convert.ToInt32(containersizeGb)
                        };

                        return newPlanAddOn;

                    }
                default:
                    {
                        await httpService.setToken();
                        List<Recurly.Resources.AddOn>? thePlanAddOns = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>?>("/GetAddonsList");

                        var thePlanAddOn = thePlanAddOns.FirstOrDefault(x => x.Code == "uk-mys-stor");
                        switch (countryID)
                        {
                            case 1:
                                {
                                    currencyText = "$";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount * 100;
                                    break;
                                }
                            case 2:
                                {
                                    currencyText = "$";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount * 100;
                                    break;
                                }
                            case 3:
                                {
                                    currencyText = "$";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount * 100;
                                    break;
                                }
                            case 4:
                                {
                                    currencyText = "£";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                                    break;
                                }
                            default:
                                {
                                    currencyText = "£";
                                    amount = (float?)thePlanAddOn.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                                    break;
                                }
                        }

                        await httpService.setToken();
                        long cs2 = await _httpClient.GetFromJsonAsync<long>("/getContainerSize");
                        ulong containersize = (ulong)cs2;

                        long containersizemb = (long)containersize;
                        double containersizeGbl = containersizemb;
                        double containersizeGbm = containersizeGbl / 1000;
                        double containersizeGbc = containersizeGbm / 1000;

                        double containersizeGb = containersizeGbc / 1000;


                        MYSPlanAddOn newPlanAddOn = new MYSPlanAddOn
                        {
                            AmountCents = amount,
                            Currency = currencyText,
                            AddonCode = "uk-mys-stor",
                            AddonName = "Document Storage",

                            DefaultQuantity = Convert.ToInt32(containersizeGb)
                        };

                        return newPlanAddOn;

                    }
            }
        }



        return null;


    }






    /// <summary>
    /// Deletes the given documents one at a time, storage file first and then record, reloading the
    /// list after each; the first storage failure shows an alert and stops the loop, so later
    /// documents are left untouched.
    /// </summary>
    private async void deleteDocs(List<shared.ModelsCore.Documents> args)
    {

        foreach (shared.ModelsCore.Documents doc in args)
        {


            await httpService.setToken();
            HttpContent content = (await _httpClient.PostAsJsonAsync("/deleteDocumentFromStorage", doc.DocumentID.ToString() + doc.FileType)).Content;

            var bol = await content.ReadFromJsonAsync<bool>();
            if (bol)
            {

                await httpService.setToken();


                HttpContent content2 = (await _httpClient.PostAsJsonAsync("/DeleteDocument", doc)).Content;

                var bol2 = await content2.ReadFromJsonAsync<bool>();


            }
            else
            {


                AlertDialogs.openDialog("Delete Problem", "Unable to delete the document " + doc.Name + ".");
                break;
            }


            await getDocuments();

            StateHasChanged();
        }
    }



    private async void gridFailure(FailureEventArgs args)
    {

    }

    public  void OnActionBegin(ActionEventArgs<mibetix.shared.ModelsCore.Documents> args)
    { 
    

    }









    /// <summary>
    /// contactCreated is called only when the submit did not come from an Enter key press; the flag
    /// is cleared after every submit, so only that one submit is skipped.
    /// </summary>
    private async void HandleValidSubmit()
    {
        if (avoidSaveOnEnter == false)
        {
            contactCreated(true);
        }
        avoidSaveOnEnter = false;

        Console.WriteLine("OnValidSubmit");
    }

  

  

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    /// <summary>
    /// Only the Enter key sets the flag; other keys leave it unchanged.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;

        }
    }
    [Parameter]
    public bool ExpanderChangedd { get; set; }

    [Parameter]
    public TItem selContact { get; set; }







    protected override async Task OnInitializedAsync()
    {


    }



    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    /// <summary>
    /// Adds "Delete Selected" only when the injected permissions allow deleting documents, so
    /// without that permission the menu stays empty.
    /// </summary>
    private async Task loadActionList()
    {
        if (permMethods != null && permMethods.Permission.DeleteDocs == true)
        {
            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Delete Selected",

            });
        }
    }

    /// <summary>
    /// Matches the menu item by its text, so the text here must stay the same as the one added in
    /// loadActionList.
    /// </summary>
    public async void MoreClick(MenuEventArgs args)
    {


        if (args.Item.Text == "Delete Selected")
        {
            selectedConts = await docsDataGrid!.GetSelectedRecordsAsync();

            deleteDocs(selectedConts);
        }


    }


    /// <summary>
    /// On Android and iOS, and on the desktop when openInNewTab is true, the URL is opened through
    /// JavaScript with target "_self"; otherwise NavigationManager navigates inside the app without
    /// forcing a reload.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");

        }
        else
        {
            if (openInNewTab == true)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");

            }
            else
            {
                NavigationManager.NavigateTo(url, false, false);
            }
        }
    }

    public async void tabSelected()
    {

    }

    public async void tabSelectedReload()
    {


    }



    /// <summary>
    /// Loads documents only when no record is set yet or the new one is not equal to PageData, so
    /// passing the same record again makes no server call.
    /// </summary>
    public async Task<bool> setDataForPage(TItem selectedContacts)
    {
        if (PageData == null || PageData.Equals(selectedContacts) == false)
        {

            await setDataSources(selectedContacts);

        }

        return true;
    }

    protected override async Task OnParametersSetAsync()
    {
        _isEditing = this.isEditing;

    }

    /// <summary>
    /// A null search text becomes empty; the text is saved under "searchDocText" so the next first
    /// render restores it, and then the list reloads.
    /// </summary>
    public async void searchEntity()
    {
        if (searchText == null)
        {
            searchText = "";
        }
        await docsDataGrid!.ShowSpinnerAsync();
        await localStorage.SetItemAsync("searchDocText", searchText);
        await getDocuments();


    }

    public void Input(InputEventArgs args)
    {
        string Value = args.Value;
    }



    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        string Value = args.Value;
        searchText = Value;

    }

    SfTextBox searchBox;

    private DateTime? searchDocStartValue;
    private DateTime? searchDocEndValue;

    /// <summary>
    /// Date-range handler: both dates are always copied, but they are saved to local storage and
    /// used to reload the list only when both have values.
    /// </summary>
    private async void onChange(RangePickerEventArgs<DateTime?> args)
    {
        StartValue = args.StartDate;
        EndValue = args.EndDate;
        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                //do search
                await localStorage.SetItemAsync("searchDocStartValue", StartValue);
                await localStorage.SetItemAsync("searchDocEndValue", EndValue);
                await getDocuments();
                StateHasChanged();
            }
        }
    }



    

    /// <summary>
    /// Replaces PageData without comparing it to the old record, then reloads and re-renders.
    /// </summary>
    public async Task<bool> setDataSources(TItem selectedContacts)
    {
        PageData = selectedContacts;


        await getDocuments();

        StateHasChanged();

        return true;
    }

    /// <summary>
    /// Sends a search for PageData's type with the date range, the search text and a limit of 1000
    /// results, and replaces GridData with the results. Types with no branch here leave GridData
    /// unchanged, and the grid spinner is hidden in every case.
    /// </summary>
    public async Task<bool> setDocs()
    {

		GenericPass? genPass = PageData as GenericPass;



		if (genPass.Type == typeof(shared.ModelsCore.Customers_Contacts))
		{
			getContactsDocumentsModel dModel = new getContactsDocumentsModel();
			// The ID is converted to int, long or Guid according to the branch, matching the
			// ParentID type of each request model.
			dModel.ParentID = (int)genPass.ID;
			dModel.fromDate = StartValue;
			dModel.toDate = EndValue;
			dModel.MaxResults = 1000;
			dModel.SearchText = searchText;
			dModel.isImage = false;
			await httpService.setToken();
			HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchContactDocuments", dModel)).Content;
			var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
			GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
		}
		else if (genPass.Type == typeof(Stock))
		{
			getStockDocumentsModel dModel = new getStockDocumentsModel();
			dModel.ParentID = (long)genPass.ID;
			dModel.fromDate = StartValue;
			dModel.toDate = EndValue;
			dModel.MaxResults = 1000;
			dModel.SearchText = searchText;
			dModel.isImage = false;
			await httpService.setToken();
			HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchStockDocuments", dModel)).Content;
			var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
			GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
		}
		else if (genPass.Type == typeof(shared.ModelsCore.Customers))
		{
		getCustomersDocumentsModel dModel = new getCustomersDocumentsModel();
		dModel.ParentID = (int)genPass.ID;
		dModel.fromDate = StartValue;
		dModel.toDate = EndValue;
		dModel.MaxResults = 1000;
		dModel.SearchText = searchText;
		dModel.isImage = false;
		await httpService.setToken();
		HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchCustomerDocuments", dModel)).Content;
		var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
		GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
	}
	else if (genPass.Type == typeof(shared.ModelsCore.Assets))
		{
			getAssetsDocumentsModel dModel = new getAssetsDocumentsModel();
			dModel.ParentID = (Guid)genPass.ID;
			dModel.fromDate = StartValue;
			dModel.toDate = EndValue;
			dModel.MaxResults = 1000;
			dModel.SearchText = searchText;
			dModel.isImage = false;
			await httpService.setToken();
			HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchAssetDocuments", dModel)).Content;
			var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
			GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
		}
		else if (genPass.Type == typeof(shared.ModelsCore.Activities_Items))
	{
		getActivities_ItemsDocumentsModel dModel = new getActivities_ItemsDocumentsModel();
		dModel.ParentID = (long)genPass.ID;
		dModel.fromDate = StartValue;
		dModel.toDate = EndValue;
		dModel.MaxResults = 1000;
		dModel.SearchText = searchText;
		dModel.isImage = false;
		await httpService.setToken();
		HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchJobDocuments", dModel)).Content;
		var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
		GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
	}
    else if (genPass.Type == typeof(shared.ModelsCore.Projects))
    {
        // Projects reuse the contact request model but post it to the project search endpoint.
        getContactsDocumentsModel dModel = new getContactsDocumentsModel();
        dModel.ParentID = (int)genPass.ID;
        dModel.fromDate = StartValue;
        dModel.toDate = EndValue;
        dModel.MaxResults = 1000;
        dModel.SearchText = searchText;
        dModel.isImage = false;
        await httpService.setToken();
        HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchProjectDocuments", dModel)).Content;
        var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
        GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
    }
    else if (genPass.Type == typeof(shared.ModelsCore.Orders))
    {
        getOrdersDocumentsModel dModel = new getOrdersDocumentsModel();
        dModel.ParentID = (long)genPass.ID;
        dModel.fromDate = StartValue;
        dModel.toDate = EndValue;
        dModel.MaxResults = 1000;
        dModel.SearchText = searchText;
        dModel.isImage = false;
        await httpService.setToken();
        HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchOrderDocuments", dModel)).Content;
        var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
        GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
    }

		else if (genPass.Type == typeof(shared.ModelsCore.Sales_Invoices))
		{
			getInvoicesDocumentsModel dModel = new getInvoicesDocumentsModel();
			dModel.ParentID = (long)genPass.ID;
			dModel.fromDate = StartValue;
			dModel.toDate = EndValue;
			dModel.MaxResults = 1000;
			dModel.SearchText = searchText;
			dModel.isImage = false;
			await httpService.setToken();

            HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchInvoiceDocuments", dModel)).Content;
            var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
            GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
		}

        else if (genPass.Type == typeof(shared.ModelsAuthCore.ProfileData))
        {
            // ProfileData documents belong to the profile's user, so the profile is fetched first
            // to get its user id for ParentID.
            await httpService.setToken();

            HttpContent content2 = (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", (int)genPass.ID)).Content;

            var docs2 = await content2.ReadFromJsonAsync<shared.ModelsAuthCore.ProfileData>();

            getProfileDataDocumentsModel dModel = new getProfileDataDocumentsModel();
            dModel.ParentID = docs2.Profile.UserID.Value;
            dModel.fromDate = StartValue;
            dModel.toDate = EndValue;
            dModel.MaxResults = 1000;
            dModel.SearchText = searchText;
            dModel.isImage = false;
            await httpService.setToken();


            HttpContent content = (await _httpClient.PostAsJsonAsync("/SearchUserDocuments", dModel)).Content;
            var docs = await content.ReadFromJsonAsync<List<shared.ModelsCore.Documents>>();
            GridData = new ObservableCollection<shared.ModelsCore.Documents>(docs);
        }


        if (docsDataGrid != null)
        {
            await docsDataGrid!.HideSpinnerAsync();
        }
        StateHasChanged();

        return true;
    }




    public async Task<bool> setDropdownSources()
    {




        return true;
    }


    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Toggles isVisEx, reports the checkbox state with PanelGUID to the parent when it is not
    /// null, and then signals fieldUpdatedCasc.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
            expanderChanged((bool)args.Checked, PanelGUID);

        fieldUpdatedCasc(true);

        StateHasChanged();
    }



    /// <summary>
    /// Searches only when both dates are set; either date earlier than the minimum below is first
    /// reset to its default (one year ago or tomorrow) so that an unset picker value cannot reach
    /// the server.
    /// </summary>
    public async Task<bool> getDocuments()
    {


        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                DateTime minDate = new DateTime(1755, 8, 1);

                if (DateTime.Compare(StartValue.Value, minDate) < 0)
                {
                    StartValue = DateTime.Now.AddYears(-1);
                }

                if (DateTime.Compare(EndValue.Value, minDate) < 0)
                {
                    EndValue = DateTime.Now.AddDays(1);
                }


                await setDocs();

            }
        }





        return true;
    }



    /// <summary>
    /// First render only: sets up the JavaScript bridge and window size, loads the guide popups for
    /// the company, builds the action menu, restores the saved search text and dates, and loads
    /// selContact when ExpanderChangedd asks for it.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            isVisEx = isVisExp;


            CanRenderDetails = true;
            System.Console.WriteLine("initcontdetails");

            WindowDimensions wd2 = await JSscreen.getWindowSize();

            windowHeight = wd2.Height;
            windowWidth = wd2.Width;

            await httpService.setToken();
            compDetailsData camp = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails");

            gm.guidesLocal.Clear();
            gm.guides.Clear();

            gm.guidesLocal = await gm.getAllGuidePopups(camp.CompanyCatalog.ToString(), "GuideLogDocs");


            await loadActionList();



            toolBarForSpare = new List<string> { "Search" };


            string searchLocText = await localStorage.GetItemAsync<string>("searchDocText");
            searchText = searchLocText;
            // Local storage can hold the literal text "null", which is treated the same as no
            // saved search.
            if (searchText == "null")
            {
                searchText = null;
            }
            if (searchText == null)
                searchText = "";

            searchName = searchText;
            searchDocStartValue = await localStorage.GetItemAsync<DateTime?>("searchDocStartValue");
            if (searchDocStartValue != null)
            {
                StartValue = searchDocStartValue;
            }
            searchDocEndValue = await localStorage.GetItemAsync<DateTime?>("searchDocEndValue");
            if (searchDocEndValue != null)
            {
                EndValue = searchDocEndValue;
            }
            // ExpanderChangedd is cleared before loading so this load runs only once.
            if (this.ExpanderChangedd)
            {
                this.ExpanderChangedd = false;
                await setDataForPage(selContact);
            }

            notloaded = false;

            StateHasChanged();


        }

    }



    public async void DisposeOld()
    {

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Clears the collections, disposes the JavaScript bridge and the two guide notifications, and
    /// releases the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }

        selectedConts = null;

        if (GridData != null)
        {
            GridData.Clear();
        }

        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }

        if (selectedFilestoUpload != null)
        {
            selectedFilestoUpload = null;
        }

        ActionItems.Clear();

        if (guideNot1 != null)
        {
            await guideNot1.DisposeAsync();
        }

        if (guideNot2 != null)
        {
            await guideNot2.DisposeAsync();
        }

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Synchronous counterpart of DisposeAsync; it does the same clearing but does not dispose the
    /// JavaScript bridge.
    /// </summary>
    public void Dispose()
    {
        selectedConts = null;

        if (GridData != null)
        {
            GridData.Clear();
        }

        if (selectedFilestoUpload != null)
        {
            selectedFilestoUpload = null;
        }

        ActionItems.Clear();

        if (guideNot1 != null)
        {
            guideNot1.Dispose();
        }

        if (guideNot2 != null)
        {
            guideNot2.Dispose();
        }

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
