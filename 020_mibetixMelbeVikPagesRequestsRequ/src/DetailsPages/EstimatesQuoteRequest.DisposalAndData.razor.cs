#pragma warning disable BL0005, BL0007
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.Bing;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Requests;
using mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages
{
    public partial class EstimatesQuoteRequest : RequestsBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Awaits each guideNot object in turn, then JSscreen, and disposes ObjectReference last
        /// with a synchronous call. The null checks let disposal run even when some of these were
        /// never created, for example guides the user never opened.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (guideNot1 is not null) { await guideNot1.DisposeAsync(); }
            if (guideNot2 is not null) { await guideNot2.DisposeAsync(); }
            if (guideNot3 is not null) { await guideNot3.DisposeAsync(); }
            if (guideNot4 is not null) { await guideNot4.DisposeAsync(); }
            if (guideNot5 is not null) { await guideNot5.DisposeAsync(); }
            if (guideNot6 is not null) { await guideNot6.DisposeAsync(); }
            if (guideNot7 is not null) { await guideNot7.DisposeAsync(); }
            if (guideNot8 is not null) { await guideNot8.DisposeAsync(); }
            if (guideNot9 is not null) { await guideNot9.DisposeAsync(); }
            if (guideNot10 is not null) { await guideNot10.DisposeAsync(); }
            if (guideNot11 is not null) { await guideNot11.DisposeAsync(); }
            if (guideNot12 is not null) { await guideNot12.DisposeAsync(); }
            if (guideNot13 is not null) { await guideNot13.DisposeAsync(); }
            if (JSscreen is not null) { await JSscreen.DisposeAsync(); }
            if (ObjectReference is not null) { ObjectReference?.Dispose(); }
        }
        /// <summary>
        /// Synchronous counterpart of DisposeAsync: it disposes the same guideNot objects and
        /// ObjectReference, but not JSscreen.
        /// </summary>
        public async void Dispose()
        {
            if (guideNot1 is not null) { guideNot1.Dispose(); }
            if (guideNot2 is not null) { guideNot2.Dispose(); }
            if (guideNot3 is not null) { guideNot3.Dispose(); }
            if (guideNot4 is not null) { guideNot4.Dispose(); }
            if (guideNot5 is not null) { guideNot5.Dispose(); }
            if (guideNot6 is not null) { guideNot6.Dispose(); }
            if (guideNot7 is not null) { guideNot7.Dispose(); }
            if (guideNot8 is not null) { guideNot8.Dispose(); }
            if (guideNot9 is not null) { guideNot9.Dispose(); }
            if (guideNot10 is not null) { guideNot10.Dispose(); }
            if (guideNot11 is not null) { guideNot11.Dispose(); }
            if (guideNot12 is not null) { guideNot12.Dispose(); }
            if (guideNot13 is not null) { guideNot13.Dispose(); }
            if (ObjectReference is not null) { ObjectReference?.Dispose(); }
        }
        /// <summary>
        /// Row type for the three email collections EmailsData, ReqEmailsData and ExEmailsData. It
        /// carries the address, display fields and flags for one recipient entry.
        /// </summary>
        public class EmailData
        {
            public string? Text { get; set; }
            public string? Id { get; set; }
            public long RecID { get; set; }
            public string? EmailTo { get; set; }
            public int? CustomerID { get; set; }
            public int? ContactID { get; set; }
            public string? FullName { get; set; }
            public string? phoneN { get; set; }
            public bool isLead { get; set; }
            public long? leadID { get; set; }
            public bool isUpdate { get; set; }
            public bool isNewAccount { get; set; }
            public string? newDbName { get; set; }
        }

        public class AddressSearchData
        {
            public string? ID { get; set; }
            public string? Text { get; set; }
        }
        public bool notloaded { get; set; } = true;
        private Guid inputFileId = Guid.NewGuid();
        /// <summary>
        /// Extra HTML attributes spread onto text inputs. Setting autocomplete to "new-password"
        /// and autocorrect and spellcheck to off keeps browsers from autofilling or marking the
        /// field.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>{
        { "class", "tooltip_style"},
        { "autocorrect","off" },
        { "spellcheck","false" },
        { "autocomplete","new-password" },
        };

        /// <summary>
        /// Stacking order for the component's overlay, which a parent can set. It defaults to 998.
        /// </summary>
        [Parameter] public double zindex { get; set; } = 998;

        public ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData = new();
        string _editInvTemplate = "";
        /// <summary>
        /// Commands shown on the Syncfusion rich text editor's quick toolbar for links.
        /// </summary>
        public List<LinkToolbarItemModel> Link = new List<LinkToolbarItemModel>
    {
        new LinkToolbarItemModel{ Command = LinkToolbarCommand.Open },
        new LinkToolbarItemModel{ Command = LinkToolbarCommand.Edit },
        new LinkToolbarItemModel{ Command = LinkToolbarCommand.UnLink }
    };
        /// <summary>
        /// Main editor toolbar. Items are rendered in list order, so reordering this list changes
        /// the toolbar layout.
        /// </summary>
        public List<ToolbarItemModel> Toolsb = new List<ToolbarItemModel>{
        new ToolbarItemModel{ Command = ToolbarCommand.Bold },
        new ToolbarItemModel{ Command = ToolbarCommand.Italic },
        new ToolbarItemModel{ Command = ToolbarCommand.Underline },
        new ToolbarItemModel{ Command = ToolbarCommand.Separator },
        new ToolbarItemModel{ Command = ToolbarCommand.Separator },
        new ToolbarItemModel{ Command = ToolbarCommand.Print },
        new ToolbarItemModel{ Command = ToolbarCommand.InsertCode },
    };
        /// <summary>
        /// Commands on the editor's quick toolbar that appears for a selected image.
        /// </summary>
        public List<ImageToolbarItemModel> Image = new List<ImageToolbarItemModel>
    {
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.Replace },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.Align },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.Caption },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.Remove },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.InsertLink },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.OpenImageLink },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.HorizontalSeparator },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.EditImageLink },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.RemoveImageLink },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.Display },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.AltText },
        new ImageToolbarItemModel{ Command = ImageToolbarCommand.Dimension },
    };

        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        private string ToastContentE { get; set; } = "Error Saving";
        private string ToastContentEmA { get; set; } = "Email address already added";

        private string ToastContentEm { get; set; } = "Invalid email address";
        private string ToastContentEA { get; set; } = "Error Saving";
        private string ToastContent { get; set; } = "Succesfully Sent";
        public List<miniGroup> SupsDefs { get; set; } = new List<miniGroup>();
        public ObservableCollection<EmailData> EmailsData = new ObservableCollection<EmailData>();
        public ObservableCollection<EmailData> ReqEmailsData = new ObservableCollection<EmailData>();
        public ObservableCollection<EmailData> ExEmailsData = new ObservableCollection<EmailData>();

        /// <summary>
        /// Marks a rendered element as type "button" so that clicking it does not submit the
        /// surrounding form.
        /// </summary>
        private Dictionary<string, object> regAttr = new Dictionary<string, object> { { "type", "button" } };
        public Customers selectedCont { get; set; } = new Customers();
        public string tradeName = "";
        public string fileName = "";
        public List<IBrowserFile> selectedFiletoUpload = new List<IBrowserFile>();
        private bool isdisab = true;
        private List<IBrowserFile> loadedFiles = new();
        /// <summary>
        /// Limit on how many files the upload input accepts at once.
        /// </summary>
        private int maxAllowedFiles = 3;
        /// <summary>
        /// Each entry pairs a string with raw file bytes for attachments to be emailed.
        /// </summary>
        private List<Tuple<string, byte[]>> filesToEmail = new List<Tuple<string, byte[]>>();
        private List<AddressData> addressLists = new List<AddressData>();
        private CancellationTokenSource cancellationTokenSource = new();
        private double pointerValue = 1.0;

        public List<thumbFiles> selectedPlans = new List<thumbFiles>();
        public string projectName = "";
        private SignupData signupData = new SignupData();

        /// <summary>
        /// The QuoteItemsGridData parameter shadows the field of the same name, so removals act on
        /// the collection the caller passes in. Any exception, from the HTTP call or the removals,
        /// is caught and ignored, and the page still re-renders.
        /// </summary>
        public async void EditItem(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            try
            {
                // The server call is made only for items linked to stock. Its result is discarded,
                // so only its side effect on the server matters here.
                if (selectedConts.StockID is not null)
                {
                    // Sets the authorization token on httpService before the request is sent.
                    await httpService.setToken();
                    var token = new CancellationToken();
                    // ReferenceHandler.Preserve lets the deserializer resolve $id/$ref metadata in
                    // the response, and MaxDepth 128 allows deeply nested object graphs.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetStockByIDDeletePartSTONLYAsync?stockID=" +
                    (long)selectedConts.StockID, options, token);
                }

                var selc = selectedConts.TQuoteItemsEditId;
                // When EstPartsListbox exists, items are matched by TQuoteItemsEditId. Otherwise
                // the code uses EstPartsListboxEx and matches by OrderItemID.
                if (EstPartsListbox != null)
                {
                    // The listbox gets every matching row, but RemoveAt removes only the first
                    // match from the grid. For example, with edit ids [5, 7, 7] and 7 selected,
                    // both 7 rows leave the listbox while the grid becomes [5, 7]. If nothing
                    // matches, FindIndex returns -1 and RemoveAt throws, which the catch absorbs.
                    await EstPartsListbox.RemoveItemAsync(
                    QuoteItemsGridData.ToList().Where(x => x.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId).ToList());
                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId));
                }
                else
                {
                    await EstPartsListboxEx.RemoveItemAsync(
                 QuoteItemsGridData.ToList().Where(x => x.OrderItemID == selectedConts.OrderItemID).ToList());
                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x.OrderItemID == selectedConts.OrderItemID));
                }

            }
            catch (Exception)
            {
            }
            // Runs after the try/catch, so the UI refreshes whether or not the removal succeeded.
            StateHasChanged();
        }
    }
}
