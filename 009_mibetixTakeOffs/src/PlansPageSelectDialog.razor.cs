/*
 * A Blazor dialog, generic over the page record it is opened for, that lets the user pick plan
 * page thumbnails from a document attached to an order or activity item and returns the picks to
 * the caller. openDialog shows the dialog and spinner, stores the record, then calls getDocuments,
 * which checks the date range and calls setDocs to load the record's documents and select the
 * first one. The thumbnails of that document are then fetched sorted by page number, and
 * planchange refetches them when another document is chosen. OnOKClick turns the checked
 * thumbnails into selectedPlans and hands them to dialogClosed. SaveImages sends per-page delete
 * or rotate requests for the pages held in planimages, matched to DataSource by page number.
 */
using Microsoft.AspNetCore.Components.Web;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using mibetix.TakeOffs;
using SixLabors.ImageSharp.Processing;
using mibetix.shared.Helpers;
using Syncfusion.Blazor.DropDowns;
using static System.Net.WebRequestMethods;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using System.Linq.Expressions;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Lists;


namespace mibetix.TakeOffs;

[Route("/TakeOffs/PlansPageSelectDialog")]
public partial class PlansPageSelectDialog<TItem> : ComponentBase, IAsyncDisposable, IDisposable
{
    DotNetObjectReference<PlansPageSelectDialog<TItem>> ObjectReference;
    // Define list classes
    private const string dropTargetDragClass = "droptarget-drag";
    private const string dropTargetClass = "droptarget";
    private bool Additive { get; set; } = true;
    /// <summary>
    /// DropClass joins these entries with spaces, so a list of dropTargetClass and
    /// dropTargetDragClass would render as "droptarget droptarget-drag"; the lists start with only
    /// dropTargetClass.
    /// </summary>
    private List<string> _dropClasses = new List<string> { dropTargetClass };
    private List<string> _ipdropClasses = new List<string> { dropTargetClass };
    private string DropClass => string.Join(" ", _dropClasses);
    private string IpDropClass => string.Join(" ", _ipdropClasses);
    // Declare component objects
    private SfSpinner SpinnerObj;
    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
    private SfDialog DialogObj;

    // declare dialog buttons
    public DialogButton OkBtn = new DialogButton { Content = "Close", IsPrimary = true };
    public DialogButton CancelBtn = new DialogButton { Content = "No" };

    // Define Output Placeholder - Do not delete
    public string Output { get; set; }
    // Define Output Placeholder - Do not delete

    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
    /// <summary>
    /// Stays null until setDocs finds at least one document, and openDialog fetches thumbnails only
    /// once it is set.
    /// </summary>
    private long? selDoc = null;
    public string Xvalue = "center";
    public string Yvalue = "center";
    public string LogoImage = "";
    public Microsoft.AspNetCore.Components.Forms.InputFile inpFile = null;
    public bool Checked { get; set; } = true;
    public List<thumbFiles> selectedPlans = new List<thumbFiles>();
    public string fileName = "";
    CancellationTokenSource source = null;
    private double pointerValue = 1;
    private double planpointerValue = 1;
    private double pageValue = 1;
    public int anglex = 0;
    /// <summary>
    /// Keyed by page number; Remove, Rotate and Scale expect an entry for the thumbnail's pageN,
    /// and SaveImages walks these entries.
    /// </summary>
    private Dictionary<int, PlanImage> planimages = new();
    public List<thumbFiles> DataSource = new();

    [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }
    private bool isdisab = true;
    /// <summary>
    /// Invoked by OnOKClick with selectedPlans and no null check, so the parent must supply it
    /// before OK can be pressed.
    /// </summary>
    [Parameter]           public Action<List<thumbFiles>> dialogClosed { get; set; }
    public ObservableCollection<Documents> GridData { get; set; }
    public TItem PageData { get; set; } = default(TItem);
    public async void openDialog(TItem selectedContacts)
    {
        selectedPlans.Clear();
        await DialogObj.ShowAsync();
        await SpinnerObj.ShowAsync();
        // Must be set before getDocuments, because setDocs reads PageData to choose the parent ID.
        PageData = selectedContacts;
        await getDocuments();
        if (selDoc != null)
        {
            await httpService.setToken();
            // ReferenceHandler.Preserve lets the reply carry the $id and $ref metadata that
            // System.Text.Json writes for shared objects.
            var result6 = await _httpClient.GetFromJsonAsync<List<thumbFiles>>("/getPlansThumbsForDocument?docID=" + selDoc.Value.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // Sorting by pageN gives page order, and every box is unchecked so an earlier
            // opening's ticks do not carry over.
            DataSource = result6.OrderBy(x => x.pageN).ToList();
            foreach (var s in DataSource.ToList())
                s.isChecked = false;
            StateHasChanged();
            // On platforms other than Android and iOS the spinner stays up for one more second
            // after the list renders.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);
        }
        await SpinnerObj.HideAsync();
    }

    public async void chkchanged(thumbFiles args2)
    {
        StateHasChanged();

    }
    /// <summary>
    /// args.Value.Value is the chosen DocumentID; a null selection would throw here before any
    /// request is sent.
    /// </summary>
    public async void planchange(ChangeEventArgs<long?, Documents> args)
    {
        await SpinnerObj.ShowAsync();
        await httpService.setToken(); var result6 = await _httpClient.GetFromJsonAsync<List<thumbFiles>>("/getPlansThumbsForDocument?docID=" + args.Value.Value.ToString(), new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        DataSource = result6.OrderBy(x => x.pageN).ToList();
        StateHasChanged();
        await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Picks the parent ID by the runtime type of TItem: OrderID for Orders, ActivityItemID for
    /// Activities_Items, both posted to the same search for up to 1000 non-image documents. For any
    /// other TItem no request is made and GridData keeps its earlier value.
    /// </summary>
    public async Task<bool> setDocs()
    {
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        HttpResponseMessage response;
        if (typeof(TItem) == typeof(Orders)) //Order
        {
            // Convert.ChangeType serves as the cast from the generic TItem to Orders here.
            Orders oPageData = (Orders)Convert.ChangeType(PageData, typeof(Orders));
            getOrdersPlanDocumentsModel model = new getOrdersPlanDocumentsModel
            {
                ParentID = oPageData.OrderID,
                MaxResults = 1000,
                isImage = false,
            };
            await httpService.setToken(); response = await _httpClient.PostAsJsonAsync("/SearchOrderPlanDocuments", model, options);
            List<Documents> DocsList = await response.Content.ReadFromJsonAsync<List<Documents>>(options);
            GridData = new ObservableCollection<Documents>(DocsList);
        }

        else if (typeof(TItem) == typeof(Activities_Items))
        {
            Activities_Items oPageData = (Activities_Items)Convert.ChangeType(PageData, typeof(Activities_Items));
            getOrdersPlanDocumentsModel model = new getOrdersPlanDocumentsModel
            {
                ParentID = oPageData.ActivityItemID,
                MaxResults = 1000,
                isImage = false,
            };
            await httpService.setToken(); response = await _httpClient.PostAsJsonAsync("/SearchOrderPlanDocuments", model, options);
            List<Documents> DocsList = await response.Content.ReadFromJsonAsync<List<Documents>>(options);
            GridData = new ObservableCollection<Documents>(DocsList);
        }
        // An empty or missing list leaves selDoc as it was, so openDialog may then fetch
        // thumbnails for a document chosen earlier.
        if (GridData != null && GridData.Count > 0)
        {
            selDoc = GridData[0].DocumentID;
        }
        StateHasChanged();
        return true;
    }

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    /// <summary>
    /// For each planimages entry the thumbnail with the same pageN is looked up; entries with no
    /// thumbnail are skipped. Each response body is awaited before the next page, so requests go
    /// one at a time.
    /// </summary>
    public async void SaveImages(MouseEventArgs args)
    {
        
        await SpinnerObj.ShowAsync();
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        HttpResponseMessage response;
        foreach (var image in planimages)
        {
            var img = DataSource.FirstOrDefault(x => x.pageN == image.Value.pageN);
            if (img == null)
                continue;
            if (img.isDeleted)
            {
                // Safe to remove here because the loop runs over planimages, not DataSource; the
                // deleted page leaves the list before its server request.
                DataSource.RemoveAt(DataSource.FindIndex(e => e.pageN == img.pageN));
                await httpService.setToken();            response = await _httpClient.PostAsJsonAsync("/deleteAndSaveSplitImages", new uploadDeleteAndSplitAzure
                {
                    docID = img.docID,
                    pageName = img.Name,
                    pageN = img.pageN,
                    angle = image.Value.angle,
                    newName = img.OverrideName,
                    rotate = image.Value.hasBeenMod
                }, options);
                await response.Content.ReadFromJsonAsync<bool>(options);
            }
            else
            {
                // Pages not marked deleted go to the rotate endpoint with their angle, and
                // hasBeenMod is sent as the rotate flag.
                await httpService.setToken(); response = await _httpClient.PostAsJsonAsync("/rotateAndSaveSplitImages", new rotateAndSaveSplitImagesData
                {
                    docID = img.docID,
                    pageName = img.Name,
                    PageN = img.pageN,
                    angle = image.Value.angle,
                    newName = img.OverrideName,
                    rotate = image.Value.hasBeenMod
                }, options);
                await response.Content.ReadFromJsonAsync<bool>(options);
            }
        }
        await SpinnerObj.HideAsync();
        StateHasChanged();
    }
    /// <summary>
    /// Documents load only when both dates are set; a date earlier than outOfBoundsDate, such as
    /// DateTime.MinValue from a cleared picker, is replaced by its default first.
    /// </summary>
    public async Task<bool> getDocuments()
    {
        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                DateTime outOfBoundsDate = new DateTime(1755, 8, 1, 0, 0, 0);

                if (DateTime.Compare(StartValue.Value, outOfBoundsDate) < 0)
                {
                    StartValue = DateTime.Now.AddYears(-1);
                }
                if (DateTime.Compare(EndValue.Value, outOfBoundsDate) < 0)
                {
                    EndValue = DateTime.Now.AddDays(1);
                }
                await setDocs();
            }
        }
        return true;
    }
    private async void Remove(thumbFiles data)
    {
        // A toggle, so a second click restores the page, and the new state is passed on to the
        // page image.
        data.isDeleted = !data.isDeleted;
        await planimages.FirstOrDefault(x => x.Key == data.pageN).Value.setDeleted(data.isDeleted);
    }
    private async void Rotate(thumbFiles data)
    {

        var pImage = planimages.FirstOrDefault(x => x.Key == data.pageN);
        // Each click asks for the current angle plus 90 and marks the page modified, which
        // SaveImages later reads.
        await pImage.Value.setAngle(pImage.Value.angle + 90);
        await pImage.Value.setModified(true);
        StateHasChanged();
    }
    private async void Scale(thumbFiles data)
    {

        var pImage = planimages.FirstOrDefault(x => x.Key == data.pageN);
        // Only flags the page as modified; no size value is passed on.
        await pImage.Value.setModified(true);
    }
    /// <summary>
    /// Builds a base64 data URI, labelled PNG when detected as PNG and JPEG otherwise; null input
    /// leaves LogoImage unchanged but still re-renders.
    /// </summary>
    public async Task<bool> LoadImage(byte[] str)
    {
        using MemoryStream stream = new MemoryStream();

        if (str != null)
        {
            if (detectImageType.GetImageFormat(str.ToArray()).ToString() == "PNG")
            {
                LogoImage = "data:image/png;base64," + Convert.ToBase64String(str);
            }
            else
            {
                LogoImage = "data:image/jpg;base64," + Convert.ToBase64String(str);
            }
        }

        StateHasChanged();
        return true;
    }
    protected override async Task OnInitializedAsync()
    {
    }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Created only on the first render; DisposeOld, DisposeAsync and Dispose release it.
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }

    public async void upload(MouseEventArgs args)
    {
    }

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        // The switch value is split on spaces: the first token goes to Xvalue and a second, if
        // any, to Yvalue. A bool true gives "True", so Xvalue becomes "True" and Yvalue is kept.
        Xvalue = arg.Value.ToString().Split(" ")[0];
        Yvalue = arg.Value.ToString().Split(" ").ElementAtOrDefault(1) ?? Yvalue;
        StateHasChanged();
    }
    /// <summary>
    /// Resizes and crops to the image's own width and height, so its dimensions stay the same, then
    /// re-encodes as JPEG at quality 50. The returned stream is positioned at its end, so a reader
    /// must reset Position, and the caller owns it.
    /// </summary>
    public static MemoryStream ResizeImage(byte[] imgArray, int width = 0)
    {
        MemoryStream memoryStream = new MemoryStream();

        double maxWidth;
        double maxHeight;
        using (SixLabors.ImageSharp.Image image = SixLabors.ImageSharp.Image.Load(imgArray, out SixLabors.ImageSharp.Formats.IImageFormat format))
        {
            ResizeOptions resizeOptions = new ResizeOptions();
            maxWidth = image.Width;
            maxHeight = image.Height;
            image.Mutate(i =>
            {
                i.Resize(Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight))
                  .Crop(new Rectangle(0, 0, Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight)));
            });
            image.SaveAsJpeg(memoryStream, new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder { Quality = 50 });
        }
        return memoryStream;
    }
    async void selectAll()
    {
        // ToList iterates a copy, so only isChecked changes while the loop runs.
        foreach (var s in DataSource.ToList())
            s.isChecked = true;
        StateHasChanged();
    }
    async void deselectAll()
    {
        foreach (var s in DataSource.ToList())
            s.isChecked = false;
        StateHasChanged();
    }
    async void OnOKClick()
    {
        // selectedPlans is cleared in openDialog, so it holds picks made since that opening;
        // checked items are added and unchecked ones removed.
        foreach (var s in DataSource.ToList())
        {
            if(s.isChecked)
                selectedPlans.Add(s);
            else
              selectedPlans.Remove(s);
        }
        
        // The callback gets the live selectedPlans list, not a copy, so the next openDialog or
        // disposal also empties the caller's reference.
        dialogClosed(selectedPlans);
        await DialogObj.HideAsync();
    }
    /// <summary>
    /// Cancels any pending token and hides the dialog without awaiting it; dialogClosed is not
    /// called, so the caller gets no selection.
    /// </summary>
    private void OnCancelClick()
    {
        if (source != null)
        {
            source.Cancel();
        }
        DialogObj.HideAsync();
    }
    public async void DisposeOld()
    {
        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }
    /// <summary>
    /// Clears the document and selection lists and releases the JS object reference; Dispose below
    /// does the same synchronously.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        if (selectedPlans != null)
        {
            selectedPlans.Clear();
        }
        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        if (selectedPlans != null)
        {
            selectedPlans.Clear();
        }
        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }
}
