/*
 * Image gallery for one record: PageData is read as a GenericPass, whose Type selects the search
 * and upload endpoints and whose ID names the parent record. getDocuments checks the date range
 * and calls setDocs, which posts the search text and dates and replaces GridData with the results;
 * these filters are saved to local storage and restored on first render. Uploads, from browser
 * files or the Android/iOS camera, create a document record and send the file plus a thumbnail
 * while FileLoadingDialog shows progress, then start a storage subscription update. Renames and
 * deletes go through EditMediaName and ConfirmDocDelete, whose callbacks make the server calls.
 */
using Blazored.LocalStorage;


using MatBlazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

using RestSharp;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;

using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

using Tewr.Blazor.FileReader;

using mibetix.shared;
using mibetix.shared.Extensions;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Data;

using Syncfusion.XlsIO;
using System.Security.Policy;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Recurly.Resources;



namespace mibetix.UIComponents.Components.GenericControls.Screens
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    [Route("/CRM/Contacts/GenericImagesPage")]
    public partial class GenericImagesPage<TItem> : ComponentBase, IDisposable, IAsyncDisposable {
        /// <summary>
        /// Created on first render so that JavaScript can hold a reference to this component.
        /// Dispose, DisposeAsync and DisposeOld each release it.
        /// </summary>
        private DotNetObjectReference<GenericImagesPage<TItem>> ObjectReference;
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Each request here first calls httpService.setToken and then goes through this client.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }

        [Inject]
        private IServiceProvider ServiceProvider { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }


        [Parameter]
        public bool isVisExp { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// The gallery grid. searchEntity shows its spinner before a search and setDocs hides it
        /// afterwards; diagClosedLoad refreshes it; MoreClick reads its selected rows for bulk
        /// deletion. It can be null before the first render, which is why setDocs checks it before
        /// hiding the spinner.
        /// </summary>
        private SfGrid<Documents> imagesDataGrid;
        SfListBox<string[], Documents> gridList;

        /// <summary>
        /// setDocs replaces this collection with a new one after every successful search instead of
        /// editing it in place. The dispose methods clear it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Documents> GridData { get; set; }
        /// <summary>
        /// Rename dialog reference. renameDoc opens it, and diagMediaClosedAlert receives the new
        /// name and the document ID it returns.
        /// </summary>
        private EditMediaName editMediaName;
        /// <summary>
        /// Token source for the upload request in flight. Both upload paths create a new one before
        /// the main file and again before the thumbnail, so diagClosedLoad and diagClosedAlert
        /// cancel whichever request was started last.
        /// </summary>
        private CancellationTokenSource source = null;
        private bool _isEditing { get; set; }
        [Inject]
        private IFileReaderService fileReaderService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        SfDialog DialogObj;
        EditForm mainForm;
        SfCheckBox<bool?> expanderCheckbox;

        public bool firstNameField { get; set; } = false;

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Declared as TItem, but setDocs and both upload paths read it with an as-cast to
        /// GenericPass and use its Type and ID, so those paths expect a GenericPass here.
        /// </summary>
        public TItem PageData { get; set; }

        public Customers_Contacts pageDataEntity;
        public ValidationMessage<Customers_Contacts> valMessage;

        public bool isVisEx { get; set; }

        SfTextBox searchBox;
        /// <summary>
        /// Progress dialog. It is opened for each file being uploaded and closed when that file is
        /// done; the dialog callbacks in this page also close it.
        /// </summary>
        FileLoadingDialog LoadingDialogs;
        AlertDialog AlertDialogs;
        bool DlgVisible;

        public string searchName { get; set; }
        Guid inputFileId = Guid.NewGuid();

        /// <summary>
        /// Upload progress as a percentage from 0 to 100. The progress callbacks of both upload
        /// paths and progressTracker write it.
        /// </summary>
        private double pointerValue = 1;

        /// <summary>
        /// Set on first render to a single "Search" item.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();


        const string dropTargetDragClass = "droptarget-drag";
        const string dropTargetClass = "droptarget";
        private bool loaded;
        public bool Clicked;
        public bool newDisabled = false;
        SfSpinner SpinnerObj;
        SfButton newButton;
        /// <summary>
        /// Browser files picked through the selection handlers and consumed by UploadFile.
        /// ClearClick and both dispose methods set it to null.
        /// </summary>
        public IReadOnlyList<IBrowserFile> selectedFilestoUpload;

        // single file upload 
        public IBrowserFile theFile;
        public InputFile inpFile;
        long _uploaded = 0;
        double _percentage;

        /// <summary>
        /// Set to true when the rename or delete dialog opens, and set back to false in their
        /// callbacks. openDocMob does nothing while it is true, so the image does not open while
        /// one of those dialogs is in use.
        /// </summary>
        public bool isPressed;
        ConfirmDocDelete delDiaog;


        /// <summary>
        /// keypressH sets this when Enter is pressed. HandleValidSubmit then skips contactCreated
        /// for that one submit and clears the flag.
        /// </summary>
        bool avoidSaveOnEnter = false;

        public bool isLookingUp = false;

        public bool CanRenderDetails = false;

        private bool selDD;
        private bool isPressing;

        public int windowHeight;
        public int windowWidth;

        public bool Checked { get; set; } = true;
        public string defVal = "";
        public string nameOfString = "";
        private string searchText = "";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        private bool Additive { get; set; } = true;
        /// <summary>
        /// Class lists joined with spaces by DropClass and IpDropClass. With the single starting
        /// entry each gives "droptarget"; adding dropTargetDragClass would give "droptarget
        /// droptarget-drag".
        /// </summary>
        private List<string> _dropClasses = new List<string>() { dropTargetClass };
        private List<string> _ipdropClasses = new List<string>() { dropTargetClass };
        private string DropClass => string.Join(" ", _dropClasses);
        private string IpDropClass => string.Join(" ", _ipdropClasses);
        /// <summary>
        /// Filled by RefreshFileList, which appends without clearing, so calling it again with the
        /// same reader adds the same files a second time.
        /// </summary>
        private List<IFileInfo> DropFileList { get; } = new List<IFileInfo>();
        private List<IFileInfo> IpFileList { get; } = new List<IFileInfo>();
        private bool butdis = true;
        public bool InitialRender = true;
        public string fileName = "";

        public string Output { get; set; }


        public Syncfusion.Blazor.Popups.DialogButton OkBtn = new DialogButton
        {
            Content = "Close",
            IsPrimary = true,
        };
        public Syncfusion.Blazor.Popups.DialogButton CancelBtn = new DialogButton
        {
            Content = "No",

        };
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public TItem selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Enables the buttons once the list has rendered.
        /// </summary>
        public async void listBoxRender()
        {
            butdis = false;
        }

        public async void DownL(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Creation handler. Every call re-renders and hides the spinner if one exists; only the
        /// first call also marks the page as loaded and clears newDisabled so the New button
        /// becomes usable.
        /// </summary>
        public async void listBoxCreated()
        {
            InitialRender = true;
            butdis = false;
            StateHasChanged();
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            if (!loaded)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Tells the edit context that the named property of PageData changed, then asks it to
        /// refresh validation state so messages for that field update. A null name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier field = new FieldIdentifier(PageData, fieldN);
                if (field.FieldName != null && field.Model != null)
                {
                    args.NotifyFieldChanged(field);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Closing the progress dialog by hand also cancels the upload request currently tied to
        /// source and refreshes the grid. closeDialog is not awaited, so the grid refresh starts
        /// before the dialog's half-second pause ends.
        /// </summary>
        public async void diagClosedLoad(bool args)
        {
            LoadingDialogs.closeDialog();
            if (source != null)
            {
                source.Cancel();
            }
            imagesDataGrid?.Refresh();
        }

        /// <summary>
        /// Alert callback. It clears isPressed so openDocMob responds again, closes the progress
        /// dialog, cancels any upload still tied to source and re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            isPressed = false;
            LoadingDialogs.closeDialog();
            if (source != null)
            {
                source.Cancel();
            }
            StateHasChanged();
        }

        /// <summary>
        /// Rename callback: args is the new name and docID the document to rename. A null docID
        /// only clears isPressed. Otherwise the server's boolean reply decides the outcome: true
        /// reloads the gallery with the current filters, false shows an alert that names the
        /// attempted new name.
        /// </summary>
        public async void diagMediaClosedAlert(string args, long? docID)
        {
            isPressed = false;
            if (docID != null)
            {
                await httpService.setToken();
                renameDocAzureRetData renameData = new renameDocAzureRetData
                {
                    docID = docID.Value,
                    nameName = args,
                };
                // A new CancellationToken is the non-cancelable default, so requests built this
                // way cannot be cancelled; only the file uploads use the cancelable source.
                CancellationToken ctx = new CancellationToken();
                // Every request here uses these serializer settings: property names are matched
                // exactly, reference-preserving metadata is read and written as
                // ReferenceHandler.Preserve defines it, and nesting is limited to 128 levels.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                if (await (await _httpClient.PostAsJsonAsync("/renameDocumentFromStorage", renameData, options, ctx)).Content.ReadFromJsonAsync<bool>(options))
                {
                    await getDocuments();
                    StateHasChanged();
                }
                else
                {
                    AlertDialogs.openDialog("Rename Problem", "Unable to rename the image " + args + ".");
                }
            }
        }

        /// <summary>
        /// Hides the image viewer dialog that downloadImage opens.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
        }

        /// <summary>
        /// Each call appends another copy of the single bulk action. Here it runs during
        /// first-render setup.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete Selected", });
        }


        /// <summary>
        /// Matching is done on the item text, so it must stay equal to the text added in
        /// loadActionList. The grid's selected rows are stored in selectedConts and handed to
        /// deleteDocs, which deletes them without a confirmation dialog.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if(args.Item.Text == "Delete Selected")
            {
                selectedConts = await imagesDataGrid.GetSelectedRecordsAsync();
                deleteDocs(selectedConts);
            }
        }



        /// <summary>
        /// On Android and iOS, and on desktop when openInNewTab is set, the link is opened through
        /// JS interop (in a new tab on desktop); otherwise Blazor navigation is used without forcing a
        /// reload.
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
                if (openInNewTab)
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(url, "_blank");
                }
                else
                {
                    // The third argument, false, pushes a new browser history entry instead of
                    // replacing the current one.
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
        /// Loads data only when no record is loaded yet or the new record is not Equals to the
        /// current one, so passing the same record again does not start another search. The result
        /// is always true.
        /// </summary>
        public async Task<bool> setDataForPage(TItem selectedContacts)
        {
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                await setDataSources(selectedContacts);
            }

            

            return true;

        }

        /// <summary>
        /// Copies the cascaded isEditing value into _isEditing on every parameter update.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Search button handler. A null text becomes empty, so an empty string is both saved and
        /// sent. The grid spinner shown here is hidden by setDocs once results arrive; if either
        /// date is null, getDocuments skips setDocs and the spinner stays up.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            await imagesDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync<string>("searchImgText", searchText);
            await getDocuments();
        }

        public async void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            var isValid = args.Value;
        }

        /// <summary>
        /// Stores the typed text only. No search runs until searchEntity is called.
        /// </summary>
        private async void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            var isValid = args.Value;
            this.searchText = args.Value;

        }

        /// <summary>
        /// The default search window runs from one year before to 30 days after the moment the
        /// component is created. onChange, and values restored from local storage on first render,
        /// replace it.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);

        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(30);

        /// <summary>
        /// Saves and searches only when both ends of the new range are set. A range with one end
        /// cleared still updates StartValue and EndValue, but leaves local storage and the grid
        /// unchanged.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync<DateTime?>("searchImgStartValue",StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchImgEndValue",EndValue);
                    await getDocuments();
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// PageData must be assigned before getDocuments, because setDocs reads the record type and
        /// ID from it.
        /// </summary>
        public async Task<bool> setDataSources(TItem selectedContacts)
        {
            // set the data needed for the page.
            PageData = selectedContacts;

            await getDocuments();
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Picks the search endpoint from the record type in the GenericPass. Each request carries
        /// the parent ID, the date range, the search text, a cap of 1000 results and isImage set to
        /// true, and the reply list becomes the new GridData. A type that matches no branch sends
        /// nothing and leaves GridData as it was; in every case the grid spinner is then hidden and
        /// the page re-rendered.
        /// </summary>
        public async Task<bool> setDocs()
        {
            GenericPass genPass = (PageData as GenericPass);
            // Endpoints by type: contacts SearchContactDocuments, stock SearchStockDocuments,
            // customers SearchCustomerDocuments, assets SearchAssetDocuments, activity items
            // SearchJobDocuments, projects SearchProjectDocuments, orders SearchOrderDocuments,
            // sales invoices SearchInvoiceDocuments, and profiles SearchUserDocuments.
            if (genPass.Type == typeof(mibetix.shared.ModelsCore.Customers_Contacts))
            {
                // The ID is cast differently per branch: int for contacts, customers, projects and
                // the profile lookup; long for stock, activity items, orders and sales invoices;
                // Guid for assets.
                getContactsDocumentsModel args = new getContactsDocumentsModel
                {
                    ParentID = (int)genPass.ID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchContactDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(mibetix.shared.ModelsCore.Stock))
            {
                getStockDocumentsModel args = new getStockDocumentsModel
                {
                    ParentID = (long)genPass.ID,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchStockDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(mibetix.shared.ModelsCore.Customers))
            {
                getCustomersDocumentsModel args = new getCustomersDocumentsModel
                {
                    ParentID = (int)genPass.ID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchCustomerDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(mibetix.shared.ModelsCore.Assets))
            {
                getAssetsDocumentsModel args = new getAssetsDocumentsModel
                {
                    ParentID = (Guid)genPass.ID,
                    fromDate = StartValue,

                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchAssetDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(mibetix.shared.ModelsCore.Activities_Items))
            {
                getActivities_ItemsDocumentsModel args = new getActivities_ItemsDocumentsModel
                {
                    ParentID = (long)genPass.ID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,

                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchJobDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(mibetix.shared.ModelsCore.Projects))
            {
                // Projects reuse the contact search model but post it to the project endpoint.
                getContactsDocumentsModel args = new getContactsDocumentsModel
                {
                    ParentID = (int)genPass.ID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchProjectDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(mibetix.shared.ModelsCore.Orders))
            {
                getOrdersDocumentsModel args = new getOrdersDocumentsModel
                {
                    ParentID = (long)genPass.ID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,

                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchOrderDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(mibetix.shared.ModelsCore.Sales_Invoices))
            {
                getInvoicesDocumentsModel args = new getInvoicesDocumentsModel
                {
                    ParentID = (long)genPass.ID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchInvoiceDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (genPass.Type == typeof(ProfileData))
            {
                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // Profiles take two requests. The profile is fetched by its ID first, and the
                // search then uses the profile's user ID as the parent instead of the profile ID.
                var res = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", (int)genPass.ID, options, ctx)).Content.ReadFromJsonAsync<ProfileData>(options);

                getProfileDataDocumentsModel args = new getProfileDataDocumentsModel
                {
                    ParentID = res.Profile.UserID.Value,
                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };

                await httpService.setToken();
                CancellationToken ctxx = new CancellationToken();
                var optionsx = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchUserDocuments", args, optionsx, ctxx)).Content.ReadFromJsonAsync<List<Documents>>(optionsx);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }

            if (imagesDataGrid != null)
            {
                await imagesDataGrid.HideSpinnerAsync();
            }

            StateHasChanged();

            return true;
        }


        /// <summary>
        /// Variant of setDocs that branches on TItem itself and reads each entity's own key
        /// property after Convert.ChangeType, instead of using a GenericPass. It also covers
        /// traceable warehouse bin items, which setDocs does not, but has no branches for orders,
        /// sales invoices or profiles.
        /// </summary>
        public async Task<bool> setDocsold()
        {
            if (typeof(TItem) == typeof(mibetix.shared.ModelsCore.Customers_Contacts))
            {
                var obj = Convert.ChangeType(PageData, typeof(mibetix.shared.ModelsCore.Customers_Contacts));
                getContactsDocumentsModel args = new getContactsDocumentsModel
                {
                    ParentID = ((mibetix.shared.ModelsCore.Customers_Contacts)obj).ContactID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchContactDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (typeof(TItem) == typeof(mibetix.shared.ModelsCore.Stock))
            {
                var obj = Convert.ChangeType(PageData, typeof(mibetix.shared.ModelsCore.Stock));
                getStockDocumentsModel args = new getStockDocumentsModel
                {
                    ParentID = ((mibetix.shared.ModelsCore.Stock)obj).StockID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchStockDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (typeof(TItem) == typeof(mibetix.shared.ModelsCore.Warehouse_Bin_TraceableItems))
            {
                var obj = Convert.ChangeType(PageData, typeof(mibetix.shared.ModelsCore.Warehouse_Bin_TraceableItems));
                getWarehouseBinTraceableDocumentsModel args = new getWarehouseBinTraceableDocumentsModel
                {
                    ParentID = ((mibetix.shared.ModelsCore.Warehouse_Bin_TraceableItems)obj).WhBinTraceableItemId,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchTraceableDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (typeof(TItem) == typeof(mibetix.shared.ModelsCore.Customers))
            {
                var obj = Convert.ChangeType(PageData, typeof(mibetix.shared.ModelsCore.Customers));
                getCustomersDocumentsModel args = new getCustomersDocumentsModel
                {
                    ParentID = ((mibetix.shared.ModelsCore.Customers)obj).CustomerID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchCustomerDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (typeof(TItem) == typeof(mibetix.shared.ModelsCore.Assets))
            {
                var obj = Convert.ChangeType(PageData, typeof(mibetix.shared.ModelsCore.Assets));
                getAssetsDocumentsModel args = new getAssetsDocumentsModel
                {
                    ParentID = ((mibetix.shared.ModelsCore.Assets)obj).AssetID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchAssetDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (typeof(TItem) == typeof(mibetix.shared.ModelsCore.Activities_Items))
            {
                var obj = Convert.ChangeType(PageData, typeof(mibetix.shared.ModelsCore.Activities_Items));

                getActivities_ItemsDocumentsModel args = new getActivities_ItemsDocumentsModel
                {
                    ParentID = ((mibetix.shared.ModelsCore.Activities_Items)obj).ActivityItemID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,

                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchJobDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }
            else if (typeof(TItem) == typeof(mibetix.shared.ModelsCore.Projects))
            {
                var obj = Convert.ChangeType(PageData, typeof(mibetix.shared.ModelsCore.Projects));
                getContactsDocumentsModel args = new getContactsDocumentsModel
                {
                    ParentID = ((mibetix.shared.ModelsCore.Projects)obj).ProjectID,

                    fromDate = StartValue,
                    toDate = EndValue,
                    MaxResults = 1000,
                    SearchText = searchText,
                    isImage = true,
                };


                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/SearchProjectDocuments", args, options, ctx)).Content.ReadFromJsonAsync<List<Documents>>(options);
                GridData = new System.Collections.ObjectModel.ObservableCollection<Documents>(resultC);
            }

            if (imagesDataGrid != null)
            {
                await imagesDataGrid.HideSpinnerAsync();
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
        /// Toggles isVisEx on every call, whatever the checkbox state. It reports the new checked
        /// value together with PanelGUID through expanderChanged only when that value is not null,
        /// then signals fieldUpdatedCasc in every case.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked != null)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            this.fieldUpdatedCasc(true);
            StateHasChanged();
        }
        
        /// <summary>
        /// Runs the search only when both dates are set; otherwise it returns true without touching
        /// GridData. Dates earlier than the sqlmin floor are reset before searching: a start below
        /// it becomes one year before now, and an end below it becomes one day after now. Later
        /// searches keep these reset values.
        /// </summary>
        public async Task<bool> getDocuments()
        {
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    // check to make sure the date is not too early and causing problems to the parser.
                    DateTime sqlmin = new DateTime(1755, 08, 01, 00, 00, 00);
                    if(DateTime.Compare(StartValue.Value,sqlmin) < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }
                    if (DateTime.Compare(EndValue.Value, sqlmin) < 0)
                    {
                        EndValue = DateTime.Now.AddDays(1);
                    }
                    await setDocs();
                }
            }
            return true;
        }
        /// <summary>
        /// First-render setup; it lives here because it uses JS interop. It reads the window size,
        /// builds the action menu, restores the saved search text and date range from local
        /// storage, and loads data for selContact when ExpanderChangedd is set. Later renders do
        /// nothing here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                // The JS helper created here is replaced by a new instance in several methods, and
                // DisposeAsync disposes only whichever instance is current at that point.
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                // The window size is read once here; this code does not update it on resize.
                var windowSize = await JSscreen.getWindowSize();
                this.windowHeight = windowSize.Height;
                this.windowWidth = windowSize.Width;

                await loadActionList();

                toolBarForSpare = new List<string>() { "Search" };
                string getSearchTxt = await localStorage.GetItemAsync<string>("searchImgText");
                searchText = getSearchTxt;
                // A stored text equal to the literal string "null" is treated like a missing
                // entry, so both cases end up as an empty search string.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;


                // A missing key comes back as null, and in that case the default range is kept.
                DateTime? getStartVal = await localStorage.GetItemAsync<DateTime?>("searchImgStartValue");
                searchDocStartValue = getStartVal;
                if (searchDocStartValue != null)
                {
                    StartValue = searchDocStartValue;
                }

                DateTime? getEndVal = await localStorage.GetItemAsync<DateTime?>("searchImgEndValue");
                searchDocEndValue = getEndVal;
                if (searchDocEndValue != null)
                {
                    EndValue = searchDocEndValue;
                }

                // The flag is cleared before selContact is loaded.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                notloaded = false;
                StateHasChanged();

            }
        }

        DateTime? searchDocStartValue;
        DateTime? searchDocEndValue;

        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Releases only the JS object reference. Dispose and DisposeAsync do that too, and also
        /// clear the grid data, the selected files and the action list.
        /// </summary>
        public void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Also disposes the current JS interop helper, which Dispose does not, then clears the
        /// same state as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (selectedFilestoUpload != null)
            {
                selectedFilestoUpload = null;
            }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (selectedFilestoUpload != null)
            {
                selectedFilestoUpload = null;
            }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Uploads one image or video captured by the native camera. MS holds the captured file and
        /// fn its name, whose extension becomes the stored file type. The steps run in order: size
        /// check, container size lookup, parent ID resolution, document record creation, thumbnail
        /// creation, main upload with progress, thumbnail upload and, when the main upload
        /// succeeded, closing the progress dialog and starting the subscription update. Returns
        /// true in every case, including failures that are reported by an alert.
        /// </summary>
        public async Task<bool> uploadImageVidNative(MemoryStream MS, string fn)
        {


            // Opened in single-file mode with a total of 1, so no counter is shown.
            LoadingDialogs.openDialog(fn, 1, 1);
            await Task.Delay(1000);
            MS.Seek(0, SeekOrigin.Begin);
            Int64 sizeBytes = MS.Length;

            // Files of 51457280 bytes or more are rejected with an alert and nothing is sent.
            if (sizeBytes < 51457280)
            {
                Guid UUID = Guid.NewGuid();

                // File type
                string ext = Path.GetExtension(fn).ToString();

                // check the container size and make sure it is OK to upload
                

                await httpService.setToken();
                CancellationToken ctx0 = new CancellationToken();
                    var options0 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // The current total container size, in bytes, is sent with the new document record
                // as totalContainerSize.
                var contaitnersizeC = await _httpClient.GetFromJsonAsync<Int64>("/getContainerSize", options0, ctx0);
                Int64 contaitnersize = contaitnersizeC;

                // doc entity ID:
                string entID = "";

                // entID is the parent record's ID as text for every listed type except
                // ProfileData, which a lookup resolves to the user ID. A type that matches no
                // branch leaves it empty.
                var PageDataObj = (PageData as GenericPass);

                bool? isQ = false;
                if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Customers))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Activities))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Activities_Items))
                {
                    entID = PageDataObj.ID.ToString();
                    if (isQ != null)
                    {
                        if (isQ == true)
                        {
                            await httpService.setToken();
                            CancellationToken ctxa = new CancellationToken();
                            var optionsa = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128,
                            };
                            var res = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + PageDataObj.ID.ToString(), optionsa, ctxa);
                            entID = res.Activity.ProjectID.ToString();
                        }
                    }
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Stock))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Warehouse_Bin_TraceableItems))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Invoices))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Orders))
                {
                    entID = PageDataObj.ID.ToString();
                    if (isQ != null)
                    {
                        if (isQ == true)
                        {
                            await httpService.setToken();
                            CancellationToken ctxo = new CancellationToken();
                            var optionso = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128,
                            };
                            var res = await _httpClient.GetFromJsonAsync<Orders>("/GetOrderFull?orderID=" + PageDataObj.ID.ToString(), optionso, ctxo);
                            entID = res.ProjectID.ToString();
                        }
                    }
                }
                else if(PageDataObj.Type == typeof(PurchaseOrders))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Assets))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Assets_Parts))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.ServiceLevelAgreements))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Customers_Contracts))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Customers_Contacts))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Projects))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Sales_Invoices))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Purchase_Invoices))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Credit_Notes))
                {
                    entID = PageDataObj.ID.ToString();
                }
                else if(PageDataObj.Type == typeof(ProfileData))
                {
                    await httpService.setToken();
                    CancellationToken ctxx = new CancellationToken();
                    var optionsx = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    // Profiles are resolved to the profile's user ID through the same lookup
                    // setDocs uses.
                    var resx = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", (int)PageDataObj.ID, optionsx, ctxx)).Content.ReadFromJsonAsync<ProfileData>(optionsx);
                    entID = resx.Profile.UserID.ToString();
                }
                else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.JobRequests))
                {
                    entID = PageDataObj.ID.ToString();
                }
                // The record type's name becomes baseEntity, and the file name serves as both name
                // and description.
                addDocAzureRetData doca = new addDocAzureRetData
                {
                    fileSize = sizeBytes,
                    baseEntity = PageDataObj.Type.Name,
                    name = fn,
                    description = fn,
                    ext = ext,
                    totalContainerSize = contaitnersize,
                    isImage = true,
                    isProject = false,
                    isPlan = false,
                    isImportPriceList = false,
                    entityID = entID,
                };

                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var result = await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", doca, options, ctx)).Content.ReadFromJsonAsync<addDocAzureRetRetData>(options);

                // data carries the new document ID, and -1 means the record was not created. That
                // ID plus the extension becomes the stored file name: ID 5120 with ".jpg" gives
                // "5120.jpg".
                if (result.data != -1)
                {
                    MS.Seek(0, SeekOrigin.Begin);
                    // thumStr is replaced by the new stream from ResizeImage, which reads MS from
                    // its current position. A null result means the image could not be processed.
                    MemoryStream thumStr = MS;

                    // create thumb before transfering the file.
                    thumStr = ResizeImage(thumStr);



                    // Reading the image moves MS forward, so it is rewound here; otherwise the
                    // main upload would start partway through the file.
                    MS.Seek(0, SeekOrigin.Begin);

                    using (var formData = new MultipartFormDataContent())
                    {

                        Int32 thesize = 40096;

                        // change if mobile
                        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                        {
                            thesize = 400096;
                        }
                        // The second argument is 400096 on Android and iOS and 40096 elsewhere.
                        // The callback turns bytes sent into a whole percentage (20,000 of 80,000
                        // bytes gives 25), stores it in pointerValue, waits 100 ms, then
                        // re-renders through InvokeAsync so the update is dispatched to the
                        // renderer.
                        using var progressContent = new ProgressableStreamContent(new StreamContent(MS), thesize, async (long sent, long total) =>
                            {
                                // will be called as data sent...
                                double per = (1.0f * sent * 100.0f) / total;
                                pointerValue = Math.Round(per, 0);
                                await Task.Delay(100);

                                await InvokeAsync(StateHasChanged);
                                Console.WriteLine("Uploading {0}/{1}", sent, total);
                            });

                        // The form part uses fn as its field name, and the stored name (document
                        // ID plus extension) as its file name.
                        formData.Add(progressContent, fn, result.data.ToString() + ext);
                        await httpService.setToken();
                        var optionsx = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };

                        // A fresh token source for this request lets diagClosedLoad or
                        // diagClosedAlert cancel the upload.
                        source = new CancellationTokenSource();

                        // The main file goes to the image storage endpoint. Progress callbacks
                        // fire while the content is streamed, and the boolean reply says whether
                        // the file was stored.
                        bool isSuc = await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);

                        // upload thumb file now!
                        thumStr?.Seek(0, SeekOrigin.Begin);
                        using (var formData2 = new MultipartFormDataContent())
                        {

                            if (thumStr != null)
                            {
                                StreamContent imageContent = new StreamContent(thumStr);
                                formData2.Add(imageContent, fn, result.data.ToString() + ext);
                            }
                            await httpService.setToken();
                            var options2 = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128,
                            };

                            source = new CancellationTokenSource();

                            // The thumbnail is posted only when ResizeImage produced one;
                            // otherwise resultth is false and no second request is sent.
                            var resultth = thumStr != null && await (await _httpClient.PostAsync("/UploadFileToStorageThumbAPIImage", formData2, source.Token)).Content.ReadFromJsonAsync<bool>(options2);
                            thumStr?.Close();

                            // The remaining steps run only when the main upload succeeded: the
                            // company record is fetched for the subscription check, the captured
                            // stream is closed, and the progress dialog is closed.
                            if (isSuc == true)
                            {

                                await httpService.setToken();
                                CancellationToken ctxz = new CancellationToken();
                                var optionsz = new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128,
                                };
                                var companyC = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", optionsz, ctxz);
                                Companies company = companyC;
                                MS.Close();
                                await LoadingDialogs.closeDialog();


                                // The subscription update runs on the thread pool and is not
                                // awaited, so the upload completes without waiting for it; the
                                // one-second pause follows immediately.
                                Task.Run(() =>
                                {
                                    return checkSubscription(company);
                                });
                                await Task.Delay(1000);
                            }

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

            return true;
        }



        /// <summary>
        /// Keeps up to 10 chosen files for UploadFile; GetMultipleFiles throws when more than 10
        /// were chosen. The upload button is enabled only when at least one file was picked, and
        /// the spinner is shown while the selection is read.
        /// </summary>
        private async Task SingleUpload(InputFileChangeEventArgs e)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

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
        /// Same as SingleUpload, but limited to one file.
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
        /// Mobile picker. It accepts only the extensions .pdf, .png, .jpg, .jpeg and .gif, compared
        /// case-sensitively, so "photo.JPG" is rejected with an alert and the selection is cleared.
        /// An accepted file stays in theFile, with its name in fileName.
        /// </summary>
        private async Task SingleUploadMobile(InputFileChangeEventArgs e2)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            theFile = e2.File;
            fileName = theFile.Name;
            string ext = Path.GetExtension(fileName);
            if (ext == ".pdf" || ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".gif")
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
        /// Captures a photo, or a video when isvid is true, through the platform camera service on
        /// iOS or Android. The service fills the stream and returns a file name; an empty or null
        /// name means nothing is uploaded. On every platform, the gallery is reloaded afterwards.
        /// </summary>
        public async void PhotoFile(bool isvid)
        {
            // check if OS is ios then handle photo file upload.

            if (OperatingSystem.IsIOS())
            {
                // A fresh DI scope for each capture supplies the camera service and is disposed,
                // together with the stream, after the upload.
                using (var scope = ServiceProvider.CreateScope())
                {
                    String res = "";
                    using (var localMemoryStream = new MemoryStream())
                    {

                        if(isvid == true)
                        {
                            res = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCameraVideo(localMemoryStream);
                        }
                        else
                        {
                            res = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCamera(localMemoryStream);
                        }
                        
                        if (res != "" && res != null)
                        {
                            await uploadImageVidNative(localMemoryStream, res);
                        }

                        localMemoryStream.Close();
                    }


                }
            }

            if (OperatingSystem.IsAndroid())
            {
                using (var scope = ServiceProvider.CreateScope())
                {
                    String res = "";
                    using (var localMemoryStream = new MemoryStream())
                    {


                        if (isvid == true)
                        {
                            res = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCameraVideo(localMemoryStream);
                        }
                        else
                        {
                            res = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCamera(localMemoryStream);
                        }

                        if (res != "" && res != null)
                        {
                            await uploadImageVidNative(localMemoryStream, res);

                        }

                        localMemoryStream.Close();
                    }


                }
            }

            await getDocuments();
            StateHasChanged();


        }
        /// <summary>
        /// Assigns a new inputFileId (UploadFile also renews it after each upload) and drops the
        /// current selection.
        /// </summary>
        public async void ClearFiles(MouseEventArgs args)
        {

            inputFileId = System.Guid.NewGuid();
            await ClearClick();
        }

        public async Task ClearClick()
        {

            // need to clear file upload or it wont upload other saved files later.
            selectedFilestoUpload = null;
            fileName = "";
            StateHasChanged();
            await Task.Delay(200);
            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// Upload button handler. The button is disabled and the spinner shown, the selected files
        /// are uploaded one after another, the gallery is reloaded, and a new inputFileId is
        /// assigned. isdisab stays true afterwards, so another upload needs a new selection.
        /// </summary>
        public async Task UploadFile(MouseEventArgs args)
        {

            // disable buttons here.
            isdisab = true;
            StateHasChanged();
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await Task.Delay(200);
            await readFileFullInputFile(selectedFilestoUpload);


            await getDocuments();

            inputFileId = System.Guid.NewGuid();
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            StateHasChanged();

        }

        /// <summary>
        /// Polls a stream's position every 100 ms for as long as the caller's keepTracking flag,
        /// passed by reference, stays true, and updates pointerValue whenever the rounded
        /// percentage changes. For a 1,000-byte stream at position 250 the rounded value is 25.
        /// Because i starts at -1, the first pass always updates. Thread.Sleep blocks the calling
        /// thread between polls.
        /// </summary>
        void progressTracker(MemoryStream streamToTrack, ref bool keepTracking)
        {
            int i;
            for (i = -1; keepTracking;)
            {
                int x = (int)Math.Round(100.0 * (streamToTrack.Position / (double)streamToTrack.Length));

                if (x != i)
                {
                    double per = (1.0f * streamToTrack.Position * 100.0f) / (double)streamToTrack.Length;
                    pointerValue = per;
                    StateHasChanged();
                }

                i = x;
                System.Threading.Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Uploads each selected browser file through the same record, file and thumbnail steps as
        /// uploadImageVidNative, one after another. Files of 30 MiB (31,457,280 bytes) or more get
        /// an alert and are skipped while the loop continues. Returns true whatever happens to
        /// individual files.
        /// </summary>
        public async Task<bool> readFileFullInputFile(IReadOnlyList<IBrowserFile> fileBs)
        {

            int countF = 0;
            foreach (var fileB in fileBs)
            {
                if (fileB.Size < (30 * (1024 * 1024)))
                {
                    // countF counts only the files accepted so far, so for the second accepted
                    // file of three the dialog reads "2 of 3"; a skipped large file does not
                    // advance it.
                    countF++;
                    StateHasChanged();

                    // open diag base upon how many selected.

                    LoadingDialogs.openDialog(fileB.Name, fileBs.Count(), countF);
                    await Task.Delay(1000);
                    using (MemoryStream MS = new())
                    {
                        // The read limit matches the size check above, so OpenReadStream does not
                        // reject a file that passed it.
                        await fileB.OpenReadStream(30 * (1024 * 1024)).CopyToAsync(MS);

                        MS.Seek(0, SeekOrigin.Begin);

                        Guid UUID = Guid.NewGuid();


                        // File type
                        string ext = Path.GetExtension(fileB.Name).ToString();

                        // check the container size and make sure it is OK to upload
                        

                        await httpService.setToken();
                        CancellationToken ctx0 = new CancellationToken();
                        var options0 = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };
                        var contaitnersizeC = await _httpClient.GetFromJsonAsync<Int64>("/getContainerSize", options0, ctx0);
                        Int64 contaitnersize = contaitnersizeC;

                        // doc entity ID:
                        string entID = "";

                        var PageDataObj = (PageData as GenericPass);

                        bool? isQ = false;
                        if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Customers))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Activities))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Activities_Items))
                        {
                            entID = PageDataObj.ID.ToString();
                            if (isQ != null)
                            {
                                if (isQ == true)
                                {
                                    await httpService.setToken();
                                    CancellationToken ctxa = new CancellationToken();
                                    var optionsa = new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                        MaxDepth = 128,
                                    };
                                    var res = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + PageDataObj.ID.ToString(), optionsa, ctxa);
                                    entID = res.Activity.ProjectID.ToString();
                                }
                            }
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Stock))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Warehouse_Bin_TraceableItems))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Invoices))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Orders))
                        {
                            entID = PageDataObj.ID.ToString();
                            if (isQ != null)
                            {
                                if (isQ == true)
                                {
                                    await httpService.setToken();
                                    CancellationToken ctxo = new CancellationToken();
                                    var optionso = new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                        MaxDepth = 128,
                                    };
                                    var res = await _httpClient.GetFromJsonAsync<Orders>("/GetOrderFull?orderID=" + PageDataObj.ID.ToString(), optionso, ctxo);
                                    entID = res.ProjectID.ToString();
                                }
                            }
                        }
                        else if (PageDataObj.Type == typeof(PurchaseOrders))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Assets))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Assets_Parts))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.ServiceLevelAgreements))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Customers_Contracts))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Customers_Contacts))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Projects))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Sales_Invoices))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Purchase_Invoices))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.Credit_Notes))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(ProfileData))
                        {
                            await httpService.setToken();
                            CancellationToken ctxx = new CancellationToken();
                            var optionsx = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128,
                            };

                            var resx = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", (int)PageDataObj.ID, optionsx, ctxx)).Content.ReadFromJsonAsync<ProfileData>(optionsx);
                            entID = resx.Profile.UserID.ToString();
                        }
                        else if (PageDataObj.Type == typeof(mibetix.shared.ModelsCore.JobRequests))
                        {
                            entID = PageDataObj.ID.ToString();
                        }
                        // The record details are built as in uploadImageVidNative, using the
                        // browser file's reported size and name.
                        addDocAzureRetData doca = new addDocAzureRetData
                        {
                            fileSize = fileB.Size,
                            baseEntity = PageDataObj.Type.Name,
                            name = fileB.Name,
                            description = fileB.Name,
                            ext = ext,
                            totalContainerSize = contaitnersize,
                            isImage = true,
                            isProject = false,
                            isPlan = false,
                            isImportPriceList = false,
                            entityID = entID,
                        };

                        await httpService.setToken();
                        CancellationToken ctx = new CancellationToken();
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };
                        var result = await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", doca, options, ctx)).Content.ReadFromJsonAsync<addDocAzureRetRetData>(options);

                        if (result.data != -1)
                        {
                            MS.Seek(0, SeekOrigin.Begin);
                            MemoryStream thumStr = MS;

                            // create thumb before transfering the file.
                            thumStr = ResizeImage(thumStr);



                            // Rewound after the thumbnail was read from it, so the main upload
                            // sends the whole file.
                            MS.Seek(0, SeekOrigin.Begin);

                            using (var formData = new MultipartFormDataContent())
                            {


                                Int32 thesize = 40096;

                                // change if mobile
                                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                                {
                                    thesize = 400096;
                                }
                                // The progress percentage is computed as in uploadImageVidNative
                                // and stored in pointerValue.
                                using var progressContent = new ProgressableStreamContent(new StreamContent(MS), thesize, async (long sent, long total) =>
                                // will be called as data sent...
                                {
                                    double per = (1.0f * sent * 100.0f) / total;
                                    pointerValue = Math.Round(per, 0);
                                    await Task.Delay(100);

                                    await InvokeAsync(StateHasChanged);
                                    Console.WriteLine("Uploading {0}/{1}", sent, total);
                                });

                                formData.Add(progressContent, fileB.Name, result.data.ToString() + ext);
                                await httpService.setToken();
                                var options2 = new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128,
                                };

                                source = new CancellationTokenSource();

                                bool isSuc = await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options2);

                                // upload thumb file now!
                                thumStr.Seek(0, SeekOrigin.Begin);
                                using (var formData2 = new MultipartFormDataContent())
                                {

                                    StreamContent imageContent = new StreamContent(thumStr);
                                    formData2.Add(imageContent, fileB.Name, result.data.ToString() + ext);
                                    await httpService.setToken();
                                    var options3 = new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                        MaxDepth = 128,
                                    };

                                    source = new CancellationTokenSource();

                                    var resultth = await (await _httpClient.PostAsync("/UploadFileToStorageThumbAPIImage", formData2, source.Token)).Content.ReadFromJsonAsync<bool>(options3);
                                    thumStr.Close();

                                    // Only a successful main upload starts the subscription
                                    // update; the thumbnail result plays no part in this check.
                                    if (isSuc == true)
                                    {

                                        await httpService.setToken();
                                        CancellationToken ctxz = new CancellationToken();
                                        var optionsz = new JsonSerializerOptions
                                        {
                                            PropertyNameCaseInsensitive = false,
                                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                            MaxDepth = 128,
                                        };
                                        var companyC = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", optionsz, ctxz);
                                        Companies company = companyC;
                                        System.Threading.Tasks.Task.Run(() =>
                                        {
                                            return checkSubscription(company);
                                        });
                                        await Task.Delay(1000);

                                    }
                                }
                            }
                        }
                        else
                        {
                            AlertDialogs.openDialog("Upload Problem", "Failed to upload the file.");
                        }
                        // Closed before the next file is read. The progress dialog is then closed
                        // for this file, including its half-second pause, before the loop moves
                        // on.
                        MS.Close();
                    }

                    await LoadingDialogs.closeDialog();
                }
                else
                {
                    AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
                }


            }







            return true;
        }

        /// <summary>
        /// Sends an updated storage add-on for the company. With SubscriptionStatus 0, it does so
        /// only once the trial end date plus trialInfoData.additionalLeeWay days has passed: with a
        /// leeway of 7, a trial that ended 10 days ago qualifies and one that ended 3 days ago does
        /// not. Any other status sends the update at once.
        /// </summary>
        private async Task checkSubscription(Companies company)
        {
            // update the subscription storage.
            // check take latest subscription:
            if (company.SubscriptionStatus == 0)
            {
                if (company.TrialEndDate.AddDays(trialInfoData.additionalLeeWay) <= DateTime.Now)
                {
                    UpdateStorageSubscriptionAddonData args = new UpdateStorageSubscriptionAddonData();
                    args.accountCode = company.CompanyCatalog;
                    args.email = company.Email;
                    // The add-on from UpdateSubscriptionAddonStorage is null when the company has
                    // no subscription, and it is sent as it is.
                    args.newAddon = await UpdateSubscriptionAddonStorage();
                    CancellationToken ctx = new CancellationToken();
                    await httpService.setToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    var resultCust = await (await _httpClient.PutAsJsonAsync("/UpdateStorageSubscriptionAddon", args, options, ctx)).Content.ReadFromJsonAsync<MYSSubscription>(options);
                }
            }
            else
            {
                UpdateStorageSubscriptionAddonData args = new UpdateStorageSubscriptionAddonData();
                args.accountCode = company.CompanyCatalog;
                args.email = company.Email;
                args.newAddon = await UpdateSubscriptionAddonStorage();
                CancellationToken ctx = new CancellationToken();
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var result = await (await _httpClient.PutAsJsonAsync("/UpdateStorageSubscriptionAddon", args, options, ctx)).Content.ReadFromJsonAsync<MYSSubscription>(options);
            }
        }
        /// <summary>
        /// Builds the storage add-on to request. The company's subscription plan decides between
        /// the two add-on codes, the company's country decides the currency and price, and the
        /// current container size sets the quantity. Returns null when the company has no
        /// subscription.
        /// </summary>
        private async Task<MYSPlanAddOn> UpdateSubscriptionAddonStorage()
        {
            await httpService.setToken();
            CancellationToken ctx5 = new CancellationToken();
            var options5 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var companyC = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options5, ctx5);
            Companies company = companyC;


            await httpService.setToken();
            CancellationToken ctxx = new CancellationToken();
            var optionsx = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // The company record is fetched again here for its country, separately from the copy
            // checkSubscription received.
            var resultC = await _httpClient.GetFromJsonAsync<MYSSubscription>("/GetSubscriptionForCompany", optionsx, ctxx);
            if (resultC != null)
            {
                MYSSubscription result = resultC;
                bool isAnnual = false;
                // A plan code ending in "-AN", in any letter case, selects the annual add-on code;
                // "pro-an", for example, qualifies.
                if (result.Plan.PlanCode.ToUpperInvariant().EndsWith("-AN") == true)
                {
                    // is annual.
                    isAnnual = true;
                }

                // calcs store cost.
                Int64 countryID = company.CompanyCountry.CountryID;
                // The initial "GBP" is always overwritten by a currency symbol in the switch
                // below.
                string currencyText = "GBP";

                float? amount;
                
                if (isAnnual == false)
                {
                    await httpService.setToken();
                    CancellationToken ctx = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    AddOn adconM = (await _httpClient.GetFromJsonAsync<List<AddOn>>("/GetAddonsList", options, ctx)).FirstOrDefault(x => x.Code == "uk-mys-stor");   
                    // Country IDs 1, 2 and 3 price in AUD, CAD and USD with a "$" symbol; 4 and
                    // any other ID use GBP with "£". The first tier's unit amount is multiplied by
                    // 100, so 4.5 becomes 450 cents.
                    switch (countryID)
                    {
                        case 1:
                            currencyText = "$";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount) * 100;
                            break;
                        case 2:
                            currencyText = "$";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount) * 100;
                            break;
                        case 3:
                            currencyText = "$";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount) * 100;
                            break;
                        case 4:
                            currencyText = "£";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount) * 100;
                            break;
                        default:
                            currencyText = "£";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount) * 100;
                            break;
                    }

                    // now calc required quantity

                    await httpService.setToken();
                    CancellationToken ctxy = new CancellationToken();
                    var optionsy = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    var currC = await _httpClient.GetFromJsonAsync<Int64>("/getContainerSize", optionsy, ctxy);

                    // Bytes are divided by 1000 three times, giving decimal gigabytes, and
                    // Convert.ToInt32 rounds to the nearest whole number with halves going to
                    // even: 2,600,000,000 bytes gives 3, 2,500,000,000 gives 2, and 500,000,000 or
                    // less gives 0.
                    double currVal = (double)currC / 1000 / 1000 / 1000;

                    return new MYSPlanAddOn
                    {

                        AmountCents = amount,
                        Currency = currencyText,
                        AddonCode = "uk-mys-stor",
                        AddonName = "Document Storage",
                        DefaultQuantity = Convert.ToInt32(currVal),
                    };
                }
                else
                {


                    await httpService.setToken();
                    CancellationToken ctxq = new CancellationToken();
                    var optionsq = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // Same pricing and quantity steps as above, using the annual add-on code.
                    AddOn adconM = (await _httpClient.GetFromJsonAsync<List<AddOn>>("/GetAddonsList", optionsq, ctxq)).FirstOrDefault(x => x.Code == "uk-mys-stor-an");
                    switch (countryID)
                    {
                        case 1:
                            currencyText = "$";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount) * 100;
                            break;
                        case 2:
                            currencyText = "$";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount) * 100;
                            break;
                        case 3:
                            currencyText = "$";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount) * 100;
                            break;
                        case 4:
                            currencyText = "£";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount) * 100;
                            break;
                        default:
                            currencyText = "£";
                            amount = (float?)(adconM.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount) * 100;
                            break;
                    }

                    // now calc required quantity

                    await httpService.setToken();
                    CancellationToken ctxr = new CancellationToken();
                    var optionsr = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    var currC = await _httpClient.GetFromJsonAsync<Int64>("/getContainerSize", optionsr, ctxr);

                    double currVal = (double)currC / 1000 / 1000 / 1000;

                    return new MYSPlanAddOn
                    {

                        AmountCents = amount,
                        Currency = currencyText,
                        AddonCode = "uk-mys-stor-an",
                        AddonName = "Document Storage",
                        DefaultQuantity = Convert.ToInt32(currVal),
                    };

                }
            }
            return null;
        }

        /// <summary>
        /// Makes a JPEG thumbnail at a quarter of the source's width and height (4000 x 3000
        /// becomes 1000 x 750), encoded at quality 60 whatever the input format. It reads from the
        /// stream's current position and returns a new stream positioned at its end, so callers
        /// rewind before reading it. Any exception, such as input that is not an image, yields
        /// null.
        /// </summary>
        public static MemoryStream ResizeImage(Stream imgArray, int width = 0)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                // The out format reports the detected input format; the output is still written as
                // JPEG.
                using var image = SixLabors.ImageSharp.Image.Load(imgArray, out var format);

                {
                    Double maxWidth;
                    Double maxHeight;

                    var newDims = new SixLabors.ImageSharp.Processing.ResizeOptions();
                    maxWidth = image.Width;
                    maxHeight = image.Height;


                    // pass as stream instead - much quicker to process - no need to save to folder in azure.
                    image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth / 4), Convert.ToInt32(maxHeight / 4)).Crop(new SixLabors.ImageSharp.Rectangle(0, 0, Convert.ToInt32(maxWidth / 4), Convert.ToInt32(maxHeight / 4))));
                    image.SaveAsJpeg(ms, new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder() { Quality = 60 });

                }
                return ms;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Appends the file info for every file the reader reports to the given list, then
        /// re-renders; the list is not cleared first.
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
        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Asks the server for a link to the full file, named by document ID plus file type, with
        /// isThumb false. A null reply or the link "error" shows an alert. On Android and iOS the
        /// platform launcher opens the link, falling back to the browser in the same tab when the
        /// launcher reports failure; elsewhere the link opens in the same tab.
        /// </summary>
        private async void openDoc(Documents args)
        {
            await httpService.setToken();
            CancellationToken ctx = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var docsData = new docsDataRetTestLinkData
            {
                fileName = (args.DocumentID.ToString() + args.FileType),
                isThumb = false,
            };
            var resultC = await (await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink", docsData, options, ctx)).Content.ReadFromJsonAsync<docsDataRetTestLink>(options);
            if (resultC != null && resultC.link != "error")
            {
                using (var scope = ServiceProvider.CreateScope())
                {
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        if (await scope.ServiceProvider.GetService<ILauncherServiceInterface>().openURi(resultC.link) == false)
                        {
                            // if we failed to open the link try to open through browser.

                            JSscreen = new ScreenSizeJSInterop(JsRuntime);
                            await JSscreen.openLink(resultC.link, "_self");
                        }
                    }
                    else
                    {

                        JSscreen = new ScreenSizeJSInterop(JsRuntime);
                        await JSscreen.openLink(resultC.link, "_self");
                    }
                }
            }
            else
            {
                AlertDialogs.openDialog("Image is Request Plan", "This image cannot be opened.");
            }
        }



        /// <summary>
        /// Mobile variant of openDoc that always tries the launcher first. It does nothing while
        /// isPressed is true, so it stays inert while a rename or delete dialog is active, and it
        /// clears isPressed when done.
        /// </summary>
        private async void openDocMob(Documents args)
        {
            if (isPressed == false)
            {
                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var docsData = new docsDataRetTestLinkData
                {
                    fileName = (args.DocumentID.ToString() + args.FileType),
                    isThumb = false,
                };
                var resultC = await (await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink", docsData, options, ctx)).Content.ReadFromJsonAsync<docsDataRetTestLink>(options);
                if (resultC.link != "error")
                {
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        if (await scope.ServiceProvider.GetService<ILauncherServiceInterface>().openURi(resultC.link) == false)
                        {
                            // if we failed to open the link try to open through browser.

                            JSscreen = new ScreenSizeJSInterop(JsRuntime);
                            await JSscreen.openLink(resultC.link, "_self");
                        }
                    }
                }
                else
                {
                    AlertDialogs.openDialog("Image is Request Plan", "This document cannot be opened.");
                }

                isPressed = false;
            }

        }


        /// <summary>
        /// Sets isPressed and opens the rename dialog with the image's current name and ID. Nothing
        /// happens until the dialog reference exists.
        /// </summary>
        private async void renameDoc(Documents args)
        {
            if (editMediaName != null)
            {
                isPressed = true;
                editMediaName.openDialog(args.Name, args.DocumentID);
            }
           

        }

        /// <summary>
        /// Requests the same storage link as openDoc and opens it in the current tab on every
        /// platform, or shows an alert when the server answers "error".
        /// </summary>
        private async void downloadDoc(Documents args)
        {
            await httpService.setToken();
            CancellationToken ctx = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var docsData = new docsDataRetTestLinkData
            {
                fileName = (args.DocumentID.ToString() + args.FileType),
                isThumb = false,
            };
            var resultC = await (await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink", docsData, options, ctx)).Content.ReadFromJsonAsync<docsDataRetTestLink>(options);
            docsDataRetTestLink result = resultC;
            if (result.link != "error")
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(result.link, "_self");
            }
            else
            {
                AlertDialogs.openDialog("Image is Request Plan", "This image cannot be opened.");
            }
        }

        /// <summary>
        /// Downloads the bytes directly and hands them to the browser through SaveAs, using the
        /// name from the Content-Disposition header. A 204 No Content reply leaves the name as an
        /// empty string.
        /// </summary>
        private async void downloadDocold(Documents args)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + (args.DocumentID.ToString() + args.FileType) + "&isThumb=" + "false");
            using (var ms = new MemoryStream())
            {
                await result.Content.CopyToAsync(ms);
                string fileName = "";
                if ((result.Content.Headers.Where(x => x.Key == "Content-Disposition")) != null)
                {
                    // check if result returns 204 - no content
                    if (result.StatusCode != HttpStatusCode.NoContent)
                    {
                        fileName = result.Content.Headers.ContentDisposition.FileName;
                    }
                }

                if (fileName != null)
                {
                    await SaveAs(fileName, ms.ToArray());
                }
                else
                {
                    AlertDialogs.openDialog("Document is Request Plan", "This document cannot be downloaded.");
                }
            }
        }

        /// <summary>
        /// Fetches the full image and shows it in the viewer dialog as a data URI: "image/png" when
        /// the bytes are detected as PNG, "image/jpg" for anything else. The spinner is hidden on
        /// success, on the alert path, and when an exception is caught, which is otherwise
        /// swallowed.
        /// </summary>
        private async void downloadImage(Documents args)
        {
            try
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }

                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + (args.DocumentID.ToString() + args.FileType) + "&isThumb=" + "false");
                using (var ms = new MemoryStream())
                {
                    await result.Content.CopyToAsync(ms);
                    string fileName = "";
                    if ((result.Content.Headers.Where(x => x.Key == "Content-Disposition")) != null)
                    {
                        // check if result returns 204 - no content
                        if (result.StatusCode != HttpStatusCode.NoContent)
                        {
                            fileName = result.Content.Headers.ContentDisposition.FileName;
                        }
                    }

                    if (fileName != null)
                    {
                        if (mibetix.shared.Helpers.detectImageType.GetImageFormat(ms.ToArray()).ToString() == "PNG")
                        {
                            LogoImage = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
                        }
                        else
                        {
                            LogoImage = "data:image/jpg;base64," + Convert.ToBase64String(ms.ToArray());
                        }

                        await this.DialogObj.ShowAsync();
                        StateHasChanged();



                    }
                    else
                    {
                        AlertDialogs.openDialog("Document is Request Plan", "This document cannot be downloaded.");
                    }
                }

                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            catch
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
        }

        /// <summary>
        /// Hides the spinner when the image viewer closes, in case it is still showing.
        /// </summary>
        public async void viewImgClose(CloseEventArgs args)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Variant of downloadImage that receives the file bytes inside a JSON reply rather than as
        /// the response body. Any exception is swallowed, and the viewer is then not shown.
        /// </summary>
        private async void downloadImageOld(Documents args)
        {
            await httpService.setToken();
            CancellationToken ctx = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            try
            {
                var resultC = await _httpClient.GetFromJsonAsync<docsDataRet>("/getDocumentFromStorage?fileName=" + (args.DocumentID.ToString() + args.FileType) + "&isThumb=" + "false", options, ctx);

                docsDataRet result = resultC;
                if (result.data != null)
                {
                    byte[] bytes = result.data.ToArray();
                    if (bytes != null)
                    {

                        if (mibetix.shared.Helpers.detectImageType.GetImageFormat(bytes.ToArray()).ToString() == "PNG")
                        {
                            LogoImage = "data:image/png;base64," + Convert.ToBase64String(bytes);
                        }
                        else
                        {
                            LogoImage = "data:image/jpg;base64," + Convert.ToBase64String(bytes);
                        }
                        await this.DialogObj.ShowAsync();

                    }
                    StateHasChanged();
                }
            }

            catch
            {

            }
        }

        private async void viewImage(Documents args)
        {
        }

        /// <summary>
        /// Sends the file name and the Base64 text of the bytes to the JS helper's saveAsFile, and
        /// returns its result.
        /// </summary>
        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            return await JSscreen.saveAsFile(
                filename,
                Convert.ToBase64String(data));
        }
        /// <summary>
        /// Sets isPressed and opens the delete confirmation for one image; diagDocDel performs the
        /// deletion when the user confirms.
        /// </summary>
        private async void deleteDoc(Documents args)
        {
            if (delDiaog != null)
            {
                isPressed = true;
                delDiaog.openDialog("Confirm Delete", "Are you sure you want to delete this image?", args);
            }
           
        }

        /// <summary>
        /// Confirm callback from the delete dialog. The stored file, named by document ID plus file
        /// type, is removed first; only if that returns true is the document record deleted and the
        /// gallery reloaded. A failed storage delete leaves the record in place and shows an alert.
        /// </summary>
        public async void diagDocDel(bool argsx, Documents args)
        {
            isPressed = false;
            await httpService.setToken();
            CancellationToken ctx = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // The storage removal is addressed by the stored file name (document 5120 of type
            // ".png" becomes "5120.png"), while the record removal posts the whole document.
            if (await (await _httpClient.PostAsJsonAsync("/deleteDocumentFromStorage", (args.DocumentID.ToString() + args.FileType), options, ctx)).Content.ReadFromJsonAsync<bool>(options))
            {
                await httpService.setToken();
                CancellationToken ctxx = new CancellationToken();

                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // The record deletion's boolean reply is read but does not affect the reload.
                await (await _httpClient.PostAsJsonAsync("/DeleteDocument", args, options, ctxx)).Content.ReadFromJsonAsync<bool>(options);
                await getDocuments();
                StateHasChanged(); // added for single event update
       
            }
            else
            {
                AlertDialogs.openDialog("Delete Problem", "Unable to delete the document " + args.Name + ".");
            }
        }

        public List<Documents> selectedConts { get; set; }


        /// <summary>
        /// Deletes the documents in list order using the same two steps as diagDocDel, reloading
        /// the gallery after each one. The first storage failure shows an alert and stops the loop,
        /// so the documents after it are kept; an empty list does nothing.
        /// </summary>
        private async void deleteDocs(List<Documents> args)
        {
            // loop of selected items.
            foreach (Documents doc in args)
            {

                await httpService.setToken();
                CancellationToken ctx = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                if (await (await _httpClient.PostAsJsonAsync("/deleteDocumentFromStorage", (doc.DocumentID.ToString() + doc.FileType), options, ctx)).Content.ReadFromJsonAsync<bool>(options))
                {
                    await httpService.setToken();
                    CancellationToken ctxx = new CancellationToken();

                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    await (await _httpClient.PostAsJsonAsync("/DeleteDocument", doc, options, ctxx)).Content.ReadFromJsonAsync<bool>(options);
                }
                else
                {
                    AlertDialogs.openDialog("Delete Problem", "Unable to delete the document " + doc.Name + ".");
                    break;
                }


                // Reloading inside the loop runs one search per deleted document, so the grid
                // reflects each deletion as it happens.
                await getDocuments();
                StateHasChanged(); // added for single event update

            }

        }
        private async void gridFailure(FailureEventArgs args)
        {
        }

        // validation
        public void OnActionBegin(ActionEventArgs<Documents> args)
        {

        }

        /// <summary>
        /// Form submit handler. It calls contactCreated(true) unless keypressH flagged the submit
        /// as coming from Enter, and clears that flag in both cases.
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
        /// Runs on key presses in the form; only "Enter" sets the flag.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// true keeps the upload button disabled. The file-selection handlers clear it when at
        /// least one file is chosen, and UploadFile sets it again before uploading.
        /// </summary>
        private bool isdisab = true;

        /// <summary>
        /// Data URI of the image shown in DialogObj, built by downloadImage or downloadImageOld.
        /// </summary>
        public string LogoImage = "";
    }
}
