/*
 * Shows a dialog that lists the page thumbnails of a plan document attached to an order, invoice
 * or job, and lets the user open one page. It also lets the user mark pages for deletion, rotate
 * or rescale them, and save those changes. openDialog records the parent kind and ID, then calls
 * getDocuments, which calls setDocs to fetch the parent's plan documents and pick one: the one
 * remembered in local storage, or else the first. openDialog then loads that document's thumbnails
 * and, when a quote item is given, merges per-page totals into them. listViewClick fetches the
 * full image of the clicked page, remembers the document under a per-kind storage key and reports
 * back through the dialogClosed callback. openDialog does nothing until the SfDialog reference
 * DialogObj has been set.
 */
using Blazored.LocalStorage;
using System.Collections.ObjectModel;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System.IO;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Jpeg;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Spinner;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Lists;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents;
using Microsoft.Extensions.DependencyInjection;
using System.Linq.Expressions;

namespace mibetix.TakeOffs;
[Route("/TakeOffs/PlansPageDialog")]
public partial class PlansPageDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// setToken on this service is awaited before every request made through _httpClient in this
    /// component.
    /// </summary>
    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    [Inject]
    private IServiceProvider ServiceProvider { get; set; }

    [Inject]
    public ILocalStorageService localStorage { get; set; }

    [Inject]
    private IJSRuntime JsRuntime { get; set; }

    [Inject]
    GuideMethodsTakeOffsPlansPage gm { get; set; }

    [Parameter]
    public double zindex { get; set; } = 1600;


    /// <summary>
    /// Created on the first render and disposed by DisposeOld, DisposeAsync and Dispose.
    /// </summary>
    DotNetObjectReference<PlansPageDialog<TItem>> ObjectReference { get; set; }
    GuideNotificationBasicTakeOffsPlansPage guideNot1;
    GuideNotificationBasicTakeOffsPlansPage guideNot2;
    bool Additive { get; set; } = true;
    /// <summary>
    /// Each list is joined with spaces into one class attribute value. Both lists start with only
    /// the drop target class, so the value is "droptarget" until another class is added.
    /// </summary>
    private string DropClass => string.Join(" ", _dropClasses);
    private string IpDropClass => string.Join(" ", _ipdropClasses);
    private List<string> _dropClasses = new List<string> { dropTargetClass };
    private List<string> _ipdropClasses = new List<string> { dropTargetClass };
    const string dropTargetDragClass = "droptarget-drag";
    const string dropTargetClass = "droptarget";
    public string? Output { get; set; }
    private SfSpinner SpinnerObj { get; set; }
    private SfDialog DialogObj;
    public DialogButton OkBtn = new DialogButton { Content = "Close", IsPrimary = true };
    public DialogButton CancelBtn = new DialogButton { Content = "No" };
    /// <summary>
    /// getDocuments only runs the document search when both dates have a value, and it resets
    /// either one if it falls before its cut-off date.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
    public string Xvalue = "center";
    public string Yvalue = "center";

    public string LogoImage = "";
    public bool Checked { get; set; } = true;

    /// <summary>
    /// Called by listViewClick with: true, the page image as a data URL, page number, width,
    /// height, document ID, parsed scale, false, fromstart, itemName, a flag that is true only when
    /// no quote item is set, and null.
    /// </summary>
    [Parameter] public Action<bool, string, int, int, int, long, float?, bool?, bool?, string, bool?, int?> dialogClosed { get; set; }
    /// <summary>
    /// Invoked by uploadDialog with true and the current quoteItemID just before the dialog hides.
    /// </summary>
    [Parameter] public Action<bool, long?> dialogClosedForUpload { get; set; }
    AlertDialog AlertDialogs { get; set; }
    ScreenSizeJSInterop JSscreen { get; set; }
    /// <summary>
    /// Plan documents for the current parent, rebuilt by setDocs. Its first entry is the fallback
    /// choice for selDoc.
    /// </summary>
    public ObservableCollection<Documents> GridData { get; set; }

    /// <summary>
    /// Set by openDialog from its selectedContacts argument according to the kind flags, and sent
    /// as ParentID in the matching setDocs search.
    /// </summary>
    public long PageData { get; set; } = 0;
    public long InvPageDataID { get; set; } = 0;
    public long EstPageDataID { get; set; } = 0;

    public long JobPageDataID { get; set; } = 0;
    /// <summary>
    /// True while openDialog is loading; cleared at the end of openDialog and after the first
    /// render.
    /// </summary>
    public bool notloaded { get; set; } = false;
    /// <summary>
    /// Async void, so callers cannot await it. It shows the dialog and spinner first, stores every
    /// argument in fields, then loads the documents and thumbnails. The kind flags are independent:
    /// if both _isOrder and _isJob are true, both EstPageDataID and JobPageDataID receive
    /// selectedContacts, and setDocs runs both searches.
    /// </summary>
    public async void openDialog(long selectedContacts, bool fromStart, long? _quoteItemID, bool _isOrder, bool _isInvoice, bool _isJob, bool _onlyPage = false, string _itemName = "", float? _totalC = null, int? _currentPage = null)
    {
        if (DialogObj != null)
        {
            // These two carry an override total for one page; the merge loop below prefers them
            // over the server total for that page.
            totalC = _totalC;
            currentPage = _currentPage;

            notloaded = true;
            await DialogObj.ShowAsync();
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            onlyPage = _onlyPage;
            isOrder = _isOrder;
            quoteItemID = _quoteItemID;
            fromstart = fromStart;
            itemName = _itemName;
            isInvoice = _isInvoice;
            isJob = _isJob;

            if ((isOrder))
            {
                EstPageDataID = selectedContacts;
            }
            if ((_isInvoice))
            {
                InvPageDataID = selectedContacts;
            }
            if ((_isJob))
            {
                JobPageDataID = selectedContacts;
            }
            // Cleared so a selection from an earlier opening cannot survive. If setDocs picks
            // nothing, the thumbnail block below is skipped and DataSource keeps its previous
            // contents.
            selDoc = null;
            await getDocuments();
            if (selDoc.HasValue)
            {
                // Fetched only when a quote item is set, and read only under the same condition in
                // the merge loop.
                List<planObjectsDataEach>? othtotal = null;
                if (quoteItemID.HasValue)
                {
                    planObjectsDataEach plandata = new planObjectsDataEach
                    {
                        docID = selDoc.Value,
                        orderItemID = quoteItemID
                    };
                    await httpService.setToken();
                    // ReferenceHandler.Preserve makes System.Text.Json write and expect $id/$ref
                    // metadata, so the server side has to use the same convention.
                    var totalOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // Posts the document ID and quote item ID, and gets back one entry per page
                    // whose PageN is a string.
                    othtotal = await (await _httpClient.PostAsJsonAsync<planObjectsDataEach>("/totalEachPage", plandata, totalOptions)).Content.ReadFromJsonAsync<List<planObjectsDataEach>>(totalOptions);
                }
                await httpService.setToken();
                var thumbOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                List<thumbFiles> dts = await _httpClient.GetFromJsonAsync<List<thumbFiles>>("/getPlansThumbsForDocument?docID=" + selDoc.Value.ToString(), thumbOptions);

                // Example with currentPage 3 and totalC 4.5: page 3 gets 4.5 whatever the server
                // says. Page 2 with a server total of 7 gets 7. A page whose server entry has a
                // null total gets 0. A page with no server entry that is not page 3 keeps the
                // totalCount it arrived with.
                if (quoteItemID.HasValue)
                {
                    foreach (thumbFiles docsx in dts)
                    {
                        // Matching compares text, so the server's PageN must be written exactly as
                        // pageN.ToString() produces it; "3" matches page 3 but "03" does not.
                        planObjectsDataEach apd = othtotal.FirstOrDefault(x => x.PageN == docsx.pageN.ToString());
                        if (apd != null)
                        {
                            if (apd.totalCount.HasValue)
                            {
                                if (currentPage.HasValue)
                                {
                                    if (currentPage.Value == docsx.pageN)
                                    {
                                        if (totalC.HasValue)
                                        {
                                            docsx.totalCount = totalC.Value;
                                        }
                                        else
                                        {
                                            docsx.totalCount = 0;
                                        }
                                        // Skips the assignment of the server total below, so the
                                        // override wins for the current page.
                                        continue;
                                    }
                                }
                                docsx.totalCount = apd.totalCount.Value;
                            }
                            else
                            {
                                docsx.totalCount = 0;
                            }
                        }
                        else
                        {
                            if (currentPage.HasValue)
                            {
                                if (currentPage.Value == docsx.pageN)
                                {
                                    if (totalC.HasValue)
                                    {
                                        docsx.totalCount = totalC.Value;
                                    }
                                    else
                                    {
                                        docsx.totalCount = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                // Thumbnails are shown in ascending page order regardless of the order the server
                // returns.
                DataSource = dts.OrderBy(x => x.pageN).ToList();
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            notloaded = false;

            StateHasChanged();
        }
    }
    private long? selDoc = null;
    public InputFile? inpFile;
    private bool fromstart = false;
    private bool isOrder = false;
    public bool isInvoice = false;
    public bool isJob = false;
    private async void uploadDialog()
    {
        dialogClosedForUpload(true, quoteItemID);
        await DialogObj.HideAsync();
    }
    public long? quoteItemID = null;

    /// <summary>
    /// Dropdown change handler that reloads thumbnails for the chosen document. Unlike openDialog,
    /// it leaves selDoc unchanged and merges no page totals. A null args or a null value does
    /// nothing.
    /// </summary>
    public async void planchange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Documents> args)
    {
        if (args != null)
        {
            if (args.Value.HasValue)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                List<thumbFiles> dts = await _httpClient.GetFromJsonAsync<List<thumbFiles>>("/getPlansThumbsForDocument?docID=" + args.Value.Value.ToString(), options);
                DataSource = dts.OrderBy(x => x.pageN).ToList();
                // Re-renders with the new list before the spinner is hidden.
                StateHasChanged();
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
        }
    }

    public bool onlyPage = false;
    public float? totalC = null;
    public int? currentPage = null;
    public long? docC = null;
    public int anglex;
    /// <summary>
    /// Runs one search per set kind flag, each limited to 1000 results with isImage false. Every
    /// search replaces GridData, so with several flags set the last one wins. With no flag set,
    /// GridData keeps its previous value. Always returns true.
    /// </summary>
    public async Task<bool> setDocs()
    {
        if (isOrder)
        {
            getOrdersPlanDocumentsModel args = new getOrdersPlanDocumentsModel
            {
                ParentID = EstPageDataID,
                MaxResults = 1000,
                isImage = false
            };

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/SearchOrderPlanDocuments", args, options);
            var documents = await response.Content.ReadFromJsonAsync<List<Documents>>(options);
            GridData = new ObservableCollection<Documents>(documents);
        }

        if (isInvoice)
        {
            var args = new getActivities_ItemsPlanDocumentsModel
            {
                ParentID = InvPageDataID,
                MaxResults = 1000,
                isImage = false
            };

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/SearchInvoicePlanDocuments", args, options);
            var documents = await response.Content.ReadFromJsonAsync<List<Documents>>(options);
            GridData = new ObservableCollection<Documents>(documents);
        }

        if (isJob)
        {
            var args = new getActivities_ItemsPlanDocumentsModel
            {
                ParentID = JobPageDataID,
                MaxResults = 1000,
                isImage = false
            };

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/SearchJobPlanDocuments", args, options);
            var documents = await response.Content.ReadFromJsonAsync<List<Documents>>(options);
            GridData = new ObservableCollection<Documents>(documents);
        }

        // An empty or missing list leaves selDoc null, which makes openDialog skip loading
        // thumbnails.
        if (GridData != null && GridData.Count > 0)
        {
            // The storage key depends on the kind. If several flags are set, the last key read is
            // used. Any exception in this block is swallowed, leaving selDoc as it stood.
            try
            {
                CurrentPlanDoc? currentPlanDoc = null;
                if (isOrder)
                {
                    currentPlanDoc = await localStorage.GetItemAsync<CurrentPlanDoc>("currentPlanDoc");
                }
                if (isInvoice)
                {
                    currentPlanDoc = await localStorage.GetItemAsync<CurrentPlanDoc>("currentPlanDocInvoice");
                }
                if (isJob)
                {
                    currentPlanDoc = await localStorage.GetItemAsync<CurrentPlanDoc>("currentPlanDocJob");
                }

                if (currentPlanDoc == null)
                {
                    selDoc = GridData[0].DocumentID;
                }
                else
                {
                    // A remembered document is used only if it is still in the list, otherwise the
                    // first document is chosen. If the stored entry has no docID, selDoc stays
                    // unset, as openDialog cleared it.
                    if (currentPlanDoc.docID.HasValue)
                    {
                        if (GridData.Any(x => x.DocumentID == currentPlanDoc.docID.Value))
                        {
                            selDoc = currentPlanDoc.docID.Value;
                        }
                        else
                        {
                            selDoc = GridData[0].DocumentID;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        StateHasChanged();
        return true;
    }

    /// <summary>
    /// The bool argument is ignored; this only triggers a re-render.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    /// <summary>
    /// Builds a new interop wrapper on each call and keeps it in JSscreen, which DisposeAsync
    /// disposes.
    /// </summary>
    public async void scrollOpen(string args)
    {
        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        await JSscreen.scrollTop(args);
    }

    /// <summary>
    /// Walks planimages, keyed by page number, and finds the thumbnail with the same page number;
    /// pages with no thumbnail are skipped. Pages marked deleted are removed from DataSource and
    /// posted to the delete endpoint. All other pages are posted to the rotate endpoint with their
    /// angle and with hasBeenMod as the rotate flag, even if they were never changed. Each boolean
    /// response is read and not used.
    /// </summary>
    public async void SaveImages(MouseEventArgs args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        foreach (KeyValuePair<int, PlanImage> image in planimages)
        {
            thumbFiles? img = DataSource.FirstOrDefault(x => x.pageN == image.Value.pageN);
            if (img == null)
            {
                continue;
            }
            if (img.isDeleted)
            {
                // Removing from DataSource is allowed inside this loop because the loop iterates
                // planimages, a different collection. The index is found because img was just
                // located by the same page number.
                DataSource.RemoveAt(DataSource.FindIndex(e => e.pageN == img.pageN));
                await httpService.setToken();
                var part = new uploadDeleteAndSplitAzure
                {
                    docID = img.docID,
                    pageName = img.Name,
                    pageN = img.pageN,
                    angle = image.Value.angle,
                    newName = img.OverrideName,
                    rotate = image.Value.hasBeenMod
                };
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var responsecart = await _httpClient.PostAsJsonAsync("/deleteAndSaveSplitImages", part, options);
                await responsecart.Content.ReadFromJsonAsync<bool>(options);
            }
            else
            {
                await httpService.setToken();
                var part = new rotateAndSaveSplitImagesData
                {
                    docID = img.docID,
                    pageName = img.Name,
                    PageN = img.pageN,
                    angle = image.Value.angle,
                    newName = img.OverrideName,
                    rotate = image.Value.hasBeenMod
                };
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var responsecart = await _httpClient.PostAsJsonAsync("/rotateAndSaveSplitImages", part, options);
                await responsecart.Content.ReadFromJsonAsync<bool>(options);
            }
        }
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
        StateHasChanged();
    }
    /// <summary>
    /// Example: a StartValue of DateTime.MinValue is earlier than the cut-off, so it becomes one
    /// year before now. The dates are not part of the requests built by setDocs; they only decide
    /// whether setDocs runs. Always returns true.
    /// </summary>
    public async Task<bool> getDocuments()
    {
        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                // Any start or end date earlier than this value is replaced by its default before
                // searching.
                DateTime mytime = new DateTime(1755, 8, 1);
                if (DateTime.Compare(StartValue.Value, mytime) < 0)
                {
                    StartValue = DateTime.Now.AddYears(-1);
                }
                if (DateTime.Compare(EndValue.Value, mytime) < 0)
                {
                    EndValue = DateTime.Now.AddDays(1);
                }
                await setDocs();
            }
        }
        return true;
    }

    /// <summary>
    /// Toggles the deletion mark, so a second click undoes it, and mirrors it onto the PlanImage
    /// for the same page. Nothing reaches the server until SaveImages runs.
    /// </summary>
    private async void Remove(thumbFiles data)
    {
        data.isDeleted = !data.isDeleted;
        KeyValuePair<int, PlanImage> pImage = planimages.FirstOrDefault(x => x.Key == data.pageN);
        await pImage.Value.setDeleted(data.isDeleted);
    }

    /// <summary>
    /// Adds 90 degrees per call without wrapping here: four calls starting from 0 pass 90, 180, 270
    /// and 360 to setAngle. It also marks the page as modified so SaveImages sends rotate as true.
    /// </summary>
    private async void Rotate(thumbFiles data)
    {
        KeyValuePair<int, PlanImage> pImage = planimages.FirstOrDefault(x => x.Key == data.pageN);
        await pImage.Value.setAngle(pImage.Value.angle + 90);
        await pImage.Value.setModified(true);
        StateHasChanged();
    }

    /// <summary>
    /// Only marks the page as modified; no angle changes.
    /// </summary>
    private async void Scale(thumbFiles data)
    {
        KeyValuePair<int, PlanImage> pImage = planimages.FirstOrDefault(x => x.Key == data.pageN);
        await pImage.Value.setModified(true);
    }

    /// <summary>
    /// detectImageType decides the MIME label: PNG input gets an image/png data URL, and any other
    /// result is labelled image/jpg. A null array leaves LogoImage unchanged but still re-renders.
    /// Always returns true.
    /// </summary>
    public async Task<bool> LoadImage(byte[] str)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            if (str != null)
            {
                var resultType = detectImageType.GetImageFormat(str.ToArray());
                if (resultType.ToString() == "PNG")
                {
                    LogoImage = "data:image/png;base64," + System.Convert.ToBase64String(str);
                }
                else
                {
                    LogoImage = "data:image/jpg;base64," + System.Convert.ToBase64String(str);
                }
            }
            StateHasChanged();
        }
        return true;
    }

    public async void upload(MouseEventArgs args)
    {
    }

    /// <summary>
    /// The first space-separated token of the value text goes to Xvalue. A second token, when
    /// present, goes to Yvalue; otherwise Yvalue keeps its value.
    /// </summary>
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        if (arg.Value.ToString().Split(' ').Length > 1)
        {
            Yvalue = arg.Value.ToString().Split(' ')[1];
        }
        StateHasChanged();
    }

    /// <summary>
    /// Resize and crop both use the loaded image's own width and height, so the output dimensions
    /// equal the input's. The net effect is a re-encode as JPEG at quality 20 into a new stream
    /// that the caller must dispose.
    /// </summary>
    public static MemoryStream ResizeImage(byte[] imgArray, int width = 0)
    {
        MemoryStream memStream = new MemoryStream();
        using (var image = SixLabors.ImageSharp.Image.Load(imgArray, out IImageFormat format))
        {
            int maxWidth = image.Width;
            int maxHeight = image.Height;

            image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight))
                               .Crop(new Rectangle(0, 0, Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight)))
                    );
            var jpgEncSomeFile = new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder
            {
                Quality = 20,
            };
            image.SaveAsJpeg(memStream, jpgEncSomeFile);
        }
        return memStream;
    }
    /// <summary>
    /// Same steps as ResizeImage, but the JPEG is encoded at quality 50.
    /// </summary>
    public static MemoryStream ResizeImageold(byte[] imgArray, int width = 0)
    {
        MemoryStream memStream = new MemoryStream();

        using (var image = SixLabors.ImageSharp.Image.Load(imgArray, out IImageFormat format))
        {
            int maxWidth = image.Width;
            int maxHeight = image.Height;

            image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight))
                               .Crop(new Rectangle(0, 0, Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight)))
                    );
            var jpgEncSomeFile = new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder
            {
                Quality = 50,
            };
            image.SaveAsJpeg(memStream, jpgEncSomeFile);
        }
        return memStream;
    }

    /// <summary>
    /// The clicked flag rejects new clicks until this run finishes. Steps: fetch the user name and,
    /// on iOS or Android only, call the tutorial service, where a failure hides the spinner but the
    /// run continues. Then post for the full page, build a data URL, parse the scale, remember the
    /// document and call dialogClosed. Any other failure shows an alert. The dialog hides at the
    /// end either way.
    /// </summary>
    public async void listViewClick(int PageN, long docID)
    {
        if (!clicked)
        {
            try
            {
                clicked = true;
                if (SpinnerObj != null) { await SpinnerObj.ShowAsync(); }
                await httpService.setToken();

                string usernameString = await _httpClient.GetStringAsync("/GetUserNameAsync");
                try
                {
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var firebaseService = scope.ServiceProvider.GetService<IFireBaseService>();
                            firebaseService.callTutorialOpenPage(usernameString);
                        }
                    }
                }
                catch (Exception e)
                {
                    if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
                }

                var part = new getPlanData
                {
                    docID = docID,
                    pageN = PageN,
                    isDroid = OperatingSystem.IsAndroid(),
                    isIOS = OperatingSystem.IsIOS()
                };
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await _httpClient.PostAsJsonAsync("/getPlan", part, options);
                var contacts = await response.Content.ReadFromJsonAsync<thumbFiles>(options);
                var imageBytes = System.Convert.FromBase64String(contacts.byteData);

                string newBD = "";
                // Mobile platforms label the base64 data as JPEG and all others as PNG; the
                // platform flags are also sent in the request above.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    newBD = "data:image/jpeg;base64," + contacts.byteData;
                }
                else
                {
                    newBD = "data:image/png;base64," + contacts.byteData;
                }

                float? currentScale = null;
                // An empty Scale leaves currentScale null. A non-empty one that is not a valid
                // float throws and ends in the outer catch with an alert.
                if (contacts.Scale != "")
                {
                    currentScale = float.Parse(contacts.Scale);
                }
                int widthw = 0;
                int heighth = 0;
                widthw = contacts.width;
                heighth = contacts.height;
                try
                {
                    // Stored under the same per-kind key that setDocs reads, so the next
                    // openDialog preselects this document if it is still listed. A storage failure
                    // hides the spinner but still lets the callback run.
                    CurrentPlanDoc cpd = new CurrentPlanDoc
                    {
                        docID = docID,
                        isEstimate = isOrder,
                        isInvoice = isInvoice,
                        isJob = isJob
                    };
                    if (isOrder)
                    {
                        await localStorage.SetItemAsync<CurrentPlanDoc>("currentPlanDoc", cpd);
                    }
                    if (isInvoice)
                    {
                        await localStorage.SetItemAsync<CurrentPlanDoc>("currentPlanDocInvoice", cpd);
                    }
                    if (isJob)
                    {
                        await localStorage.SetItemAsync<CurrentPlanDoc>("currentPlanDocJob", cpd);
                    }
                }
                catch (Exception e)
                {
                    if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
                }

                // The second-to-last callback argument is true only when the dialog was opened
                // without a quote item.
                if (!quoteItemID.HasValue)
                {
                    dialogClosed(true, newBD, PageN, widthw, heighth, docID, currentScale, false, fromstart, itemName, true, null);
                }
                else
                {
                    dialogClosed(true, newBD, PageN, widthw, heighth, docID, currentScale, false, fromstart, itemName, false, null);
                }
            }
            catch (Exception ex)
            {
                if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
                AlertDialogs.openDialog(ex.Message.ToString(), ex.StackTrace.ToString());
                // Keeps clicked true and the dialog open for eight seconds after the alert, so
                // clicks during that time are ignored.
                await Task.Delay(8000);
            }
            if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
            await DialogObj.HideAsync();
            clicked = false;
        }
    }
    public bool clicked = false;
    private async void OnOKClick()
    {
        await DialogObj.HideAsync();
    }

    /// <summary>
    /// Cancels the token source when one exists, then starts hiding the dialog without awaiting it.
    /// </summary>
    private void OnCancelClick()
    {
        if (source != null)
        { source.Cancel(); }
        DialogObj.HideAsync();
    }
    CancellationTokenSource source;
    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Runs only on the first render. It fetches company details and reloads the guide popups for
    /// that company's catalog, clearing both guide lists before guidesLocal is replaced.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            compDetailsData comp = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options);
            gm.guidesLocal.Clear();
            gm.guides.Clear();
            gm.guidesLocal = await gm.getAllGuidePopups(comp.CompanyCatalog.ToString(), "GuideLogTakeOffsPlansPage");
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
    /// Unlike Dispose, this also disposes the JSscreen wrapper created by scrollOpen, and it awaits
    /// the guide notifications' async disposal.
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
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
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

    public string itemName = "";
    public string fileName = "";

    /// <summary>
    /// Per-page edit state keyed by page number, matched to thumbnails by pageN. Remove, Rotate and
    /// Scale update it and SaveImages reads it.
    /// </summary>
    private Dictionary<int, PlanImage> planimages = new Dictionary<int, PlanImage>();
    double pointerValue = 1;
    double planpointerValue = 1;
    double pageValue = 1;
    /// <summary>
    /// Thumbnails bound to the list. openDialog and planchange replace it with a page-sorted list,
    /// and SaveImages removes deleted pages from it.
    /// </summary>
    public List<thumbFiles> DataSource = new List<thumbFiles>();

    bool isdisab { get; set; } = true;
}
