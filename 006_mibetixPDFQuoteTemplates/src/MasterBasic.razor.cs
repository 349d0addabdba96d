/*
 * Builds a quote PDF template page as a Blazor component made of child page components, such as
 * cover, letter, items tables, summary, terms and back pages. Section callbacks passed in as
 * parameters are invoked with true when a section is chosen. Public Task methods push template
 * IDs, logos, company data and colour schemes down to whichever child pages are set, and most of
 * them then request a re-render. Seven mouseOver flags track which section is highlighted while
 * inContent is true. setQuoteItems and setInvoiceItems fetch one category's line items over HTTP,
 * fill child lists for bundle parents, then derive each item's Discount from price and cost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsEx;
using mibetix.PDFQuoteTemplates.Basic;
using mibetix.PDFQuoteTemplates.Basic.ItemsTable;
using DescriptionPage = mibetix.PDFTemplates.Basic.DescriptionPage;
using DescriptionFooterPage = mibetix.PDFTemplates.Basic.DescriptionFooterPage;

namespace mibetix.PDFQuoteTemplates
{
    [Route("/PDFQuoteTemplates/MasterBasic") ]

    public partial class MasterBasic : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// There are eight section callbacks, and each is invoked with true by its matching method
        /// below, for example setNoneCB by setNone and setCoverCB by setCover. Those methods invoke
        /// them without a null check, so any callback whose method can be called must be supplied.
        /// </summary>
        [Parameter]
        public Action<bool> setNoneCB { get; set; }

        [Parameter]
        public Action<bool> setCoverCB { get; set; }

        [Parameter]
        public Action<bool> setIntroductionCB { get; set; }

        [Parameter]
        public Action<bool> setQuoteItemsCB { get; set; }

        [Parameter]
        public Action<bool> setAllowanceCB { get; set; }

        [Parameter]
        public Action<bool> setSummaryCB { get; set; }

        [Parameter]
        public Action<bool> setTermsCB { get; set; }

        [Parameter]
        public Action<bool> setBackCB { get; set; }

        /// <summary>
        /// Used only to call setToken before each POST in setQuoteItems and setInvoiceItems; the
        /// requests themselves go through _httpClient.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private System.Net.Http.HttpClient _httpClient { get; set; } = default!;

        [Inject]
        private CalcTotalsChangeOrder _calcTotalsChangeOrdere { get; set; } = default!;

        [Inject]
        private CalcTotals _calcTotals { get; set; } = default!;

        [Inject]
        private CalcTotalsInvoice _calcTotalsInvoice { get; set; } = default!;

        /// <summary>
        /// Invoked with true exactly once, at the end of the first render, after the highlight
        /// flags have been set. It must be supplied, since it is invoked without a null check.
        /// </summary>
        [Parameter]
        public Action<bool> loadedComplete { get; set; }

        [Parameter]
        public string CompanyName { get; set; }

        [Parameter]
        public string oridigalOrderID { get; set; } = "0";

        [Parameter]
        public string quoteResID { get; set; } = "0";

        [Parameter]
        public string LogoImage { get; set; } = "https://www.quotes.example/Images/logo.png";

        [Parameter]
        public bool isProd { get; set; } = false;

        [Parameter]
        public string Total { get; set; }

        [Parameter]
        public EmailerTypes emailType { get; set; } = EmailerTypes.Quote;

        /// <summary>
        /// Recreated from JsRuntime at the start of setScrollTop and setColorSchemes, so it always
        /// wraps the injected runtime when it is used.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        private DotNetObjectReference<MasterBasic> ObjectReference;

        /// <summary>
        /// Child page components, which may be null. Every method below checks the page it calls
        /// for null first, so any page can be absent without an error.
        /// </summary>
        public CoverPage coverPage;
        public FooterPage footerPage;
        public LetterPage letterPage;

        public PageBreakPage pageBreakPage1;
        public TitlePage titlePage1;
        public PageBreakPage pageBreakPage2;
        public TitlePage titlePage2;
        public DescriptionPage pageDesc1;
        public ItemsTablePage ItemsTablePage;
        public PageMiniBreakPage PageMiniBreakPage1;

        public PageBreakPage pageBreakPage3;
        public TitlePage titlePage3;
        public SubHead SubHead1;
        public DescriptionPage pageDesc2;
        public AllowancesTablePage AllowancesTablePage;
        public PageMiniBreakPage PageMiniBreakPage2;

        public PageBreakPage pageBreakPage4;
        public TitlePage titlePage4;
        public DescriptionPage pageDesc3;
        public DescriptionFooterPage pageDescFoot;
        public PaymentSummaryPage pagePaySummary;
        public SummaryTablePage SummaryTablePage;
        public ItemSummaryTotals ItemSummaryTotals;
        public PageMiniBreakPage PageMiniBreakPage3;

        public PageBreakPage pageBreakPage5;
        public TitlePage titlePage5;
        public SubHead SubHead2;
        public DescriptionPage pageDesc4;
        public ValidForPage validForPage;

        public PageBreakPage pageBreakPage6;
        public FooterContactPage FooterContactPage;
        public LogoPrisaTo LogoPrisaTo;
        public PoweredByPrisaTo PoweredByPrisaTo;

        [Inject]
        private IJSRuntime JsRuntime { get; set; }


        private bool calcstatus = false;

        /// <summary>
        /// Only the first render does work here. It sets all seven highlight flags to the current
        /// inContent value, so content mode starts with every flag true and other modes with every
        /// flag false. Later renders leave the flags alone.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
          

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                if (inContent == true)
                {
                    mouseOverCover = true;
                    mouseOverLetter = true;
                    mouseOverQuoteItems = true;
                    mouseOverAllowances = true;
                    mouseOverSummary = true;
                    mouseOverTandC = true;
                    mouseOverFooter = true;
                }
                else
                {
                    mouseOverCover = false;
                    mouseOverLetter = false;
                    mouseOverQuoteItems = false;
                    mouseOverAllowances = false;
                    mouseOverSummary = false;
                    mouseOverTandC = false;
                    mouseOverFooter = false;
                }
                // Called after the flags are assigned, so anything the parent does in response
                // sees them in their initial state.
                loadedComplete.Invoke(true);
            }
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Each of the eight set methods in this group forwards true to the parent's matching
        /// callback and keeps no state of its own.
        /// </summary>
        public async void setNone()
        {
            setNoneCB.Invoke(true);
        }

        public async void setCover()
        {
            setCoverCB.Invoke(true);
        }

        public async void setIntroduction()
        {
            setIntroductionCB.Invoke(true);
        }

        public async void setQuoteItems()
        {
            setQuoteItemsCB.Invoke(true);
        }

        public async void setAllowance()
        {
            setAllowanceCB.Invoke(true);
        }

        public async void setSummary()
        {
            setSummaryCB.Invoke(true);
        }

        public async void setTerms()
        {
            setTermsCB.Invoke(true);
        }

        public async void setBack()
        {
            setBackCB.Invoke(true);
        }

        /// <summary>
        /// Clears all seven highlight flags; setContentMode(false) uses it.
        /// </summary>
        public async Task notcancelGrey()
        {

            mouseOverCover = false;
            mouseOverLetter = false;
            mouseOverQuoteItems = false;
            mouseOverAllowances = false;
            mouseOverSummary = false;
            mouseOverTandC = false;
            mouseOverFooter = false;
        }


        /// <summary>
        /// Sets all seven highlight flags. The mouse handlers call this first and then clear only
        /// the hovered section's flag.
        /// </summary>
        public async Task cancelGrey()
        {

            mouseOverCover = true;
            mouseOverLetter = true;
            mouseOverQuoteItems = true;
            mouseOverAllowances = true;
            mouseOverSummary = true;
            mouseOverTandC = true;
            mouseOverFooter = true;
        }

        /// <summary>
        /// Acts only when inContent is true. All seven flags become true, then mouseOverCover alone
        /// becomes false. For example, moving from the letter to the cover turns mouseOverLetter
        /// back to true. When inContent is false the flags stay as they are.
        /// </summary>
        public async void mouseCover(MouseEventArgs args)
        {
            if (inContent == true)
            {
            await cancelGrey();
            mouseOverCover = false;
            }
        }

        public async void mouseLetter(MouseEventArgs args)
        {
            if (inContent == true)
            {
            await cancelGrey();
            mouseOverLetter = false;
            }
        }

        /// <summary>
        /// With true, every flag is set, as on a first render in content mode; with false, every
        /// flag is cleared. A re-render is then requested so the new flags show.
        /// </summary>
        public async Task setContentMode(bool args)
        {
            if (args)
            {
                await cancelGrey();
            }
            else
            {
                await notcancelGrey();
            }

            StateHasChanged();
        }

        public async void mouseQuoteItems(MouseEventArgs args)
        {
            if (inContent == true)
            {
            await cancelGrey();
            mouseOverQuoteItems = false;
            }
        }

        public async void mouseAllowances(MouseEventArgs args)
        {
            if (inContent == true)
            {
            await cancelGrey();
            mouseOverAllowances = false;
            }
        }


        public async void mouseSummary(MouseEventArgs args)
        {
            if (inContent == true)
            {
            await cancelGrey();
            mouseOverSummary = false;
            }
        }


        public async void mouseTandC(MouseEventArgs args)
        {
            if (inContent == true)
            {
            await cancelGrey();
            mouseOverTandC = false;
            }
        }


        public async void mouseFooter(MouseEventArgs args)
        {
            if (inContent == true)
            {
            await cancelGrey();
            mouseOverFooter = false;
            }
        }

        /// <summary>
        /// Builds a fresh interop wrapper and scrolls to the top. Any exception is caught and
        /// discarded, so callers get true whether or not the script ran.
        /// </summary>
        public async Task<bool> setScrollTop()
        {
            try
            {
                JS = new TemplateJsInterop(JsRuntime);
                await JS.scrollTop();
            }
            catch (Exception ex)
            {
            }
            return true;
        }


        /// <summary>
        /// Restyles each child page that is set, in a fixed order, awaiting each so they run one
        /// after another. ItemsTablePage and SummaryTablePage also get setColorSchemeSubs. An
        /// exception from a page's setColorScheme propagates and skips the finishing signal and the
        /// re-render. An error from the signal itself is discarded.
        /// </summary>
        public async Task<bool> setColorSchemes()
        {
            // Assigned before the page loop because loadingDesignerFinish is called through it
            // once every page is done.
            JS = new TemplateJsInterop(JsRuntime);
            if (coverPage != null)
            {
                await coverPage.setColorScheme();
            }

            if (footerPage != null)
            {
            await footerPage.setColorScheme();
            }

            if (letterPage != null)
            {
            await letterPage.setColorScheme();
            }

            if (titlePage1 != null)
            {
            await titlePage1.setColorScheme();
            }

            if (titlePage2 != null)
            {
            await titlePage2.setColorScheme();
            }

            if (pageDesc1 != null)
            {
            await pageDesc1.setColorScheme();
            }

            if (ItemsTablePage != null)
            {
            await ItemsTablePage.setColorScheme();
            await ItemsTablePage.setColorSchemeSubs();
            }

            if (titlePage3 != null)
            {
                await titlePage3.setColorScheme();
            }

            if (SubHead1 != null)
            {
                await SubHead1.setColorScheme();
            }

            if (pageDesc2 != null)
            {
                await pageDesc2.setColorScheme();
            }

            if (AllowancesTablePage != null)
            {
                await AllowancesTablePage.setColorScheme();
            }

            if (titlePage4 != null)
            {
            await titlePage4.setColorScheme();
            }

            if (pageDesc3 != null)
            {
            await pageDesc3.setColorScheme();
            }

            if (pageDescFoot != null)
            {
                await pageDescFoot.setColorScheme();
            }

            if (pagePaySummary != null)
            {
                await pagePaySummary.setColorScheme();
            }

            if (SummaryTablePage != null)
            {
                await SummaryTablePage.setColorScheme();
                await SummaryTablePage.setColorSchemeSubs();
            }

            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setColorScheme();
            }

            if (titlePage5 != null)
            {
                await titlePage5.setColorScheme();
            }

            if (SubHead2 != null)
            {
                await SubHead2.setColorScheme();
            }

            if (pageDesc4 != null)
            {
                await pageDesc4.setColorScheme();
            }

            if (validForPage != null)
            {
            await validForPage.setColorScheme();
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setColorScheme();
            }

            if (LogoPrisaTo != null)
            {
                await LogoPrisaTo.setColorScheme();
            }

            if (PoweredByPrisaTo != null)
            {
                await PoweredByPrisaTo.setColorScheme();
            }

            try
            {
                await JS.loadingDesignerFinish("quote");
            }
            catch (Exception ex)
            {
            }
            StateHasChanged();
            return true;
            
        }


        public async Task<bool> scrollTop()
        {
            return true;
        }



        /// <summary>
        /// Cover and footer pages are updated only as a pair, so if either is null neither gets the
        /// new logo. FooterContactPage is updated whenever it and coverPage are both set. For
        /// example, with coverPage set and footerPage null, only FooterContactPage changes. It
        /// always re-renders and returns true.
        /// </summary>
        public async Task<bool> changeLogo(long tempID)
        {
            if (coverPage != null && footerPage != null)
            { 
                await coverPage.changeLogo(tempID);
                await footerPage.changeLogo(tempID);
             }
            if (coverPage != null && FooterContactPage != null)
            {
            await FooterContactPage.changeLogo(tempID);
            }
        

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Each change method in this group forwards its arguments to the single child page that
        /// handles that part. It skips the call if that page is null, re-renders either way and
        /// returns true.
        /// </summary>
        public async Task<bool> changeCover(long tempID)
        {
            if (coverPage != null)
            {
                await coverPage.changeCover(tempID);
            }
            StateHasChanged();
            return true;
        }

        public async Task<bool> changeBack(long tempID)
        {
            if (footerPage != null)
            {
                await footerPage.changeBack(tempID);
            }
            StateHasChanged();
            return true;
        }

        public async Task<bool> changeDesc(long tempID)
        {
            if (letterPage != null)
            {
                await letterPage.changeDesc(tempID);
            }
            StateHasChanged();
            return true;
        }

        public async Task<bool> changeDesc2(long tempID)
        {
            if (letterPage != null)
            {
                await letterPage.changeDesc2(tempID);
            }
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Passes the template ID, version number and order ID unchanged to
        /// letterPage.changeSignature; changeSignature2 does the same through
        /// letterPage.changeSignature2.
        /// </summary>
        public async Task<bool> changeSignature(long tempID, string versionNo, long orderID)
        {
            if (letterPage != null)
            {
                await letterPage.changeSignature(tempID, versionNo, orderID);
            }
            StateHasChanged();
            return true;
        }

        public async Task<bool> changeSignature2(long tempID, string versionNo, long orderID)
        {
            if (letterPage != null)
            {
                await letterPage.changeSignature2(tempID, versionNo, orderID);
            }
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// tps.templateID is set even when coverPage is null, so the stored ID changes regardless
        /// of which pages exist.
        /// </summary>
        public async Task<bool> setTemplateID(long tempID)
        {
            if (coverPage != null)
            {
            await coverPage.setTemplateID(tempID);
            }
            tps.templateID = tempID;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// tps is updated before the child pages, so it holds the new name even if neither the
        /// cover nor the contact page is set.
        /// </summary>
        public async Task<bool> setCompanyName(string cn)
        {
            tps.companyName = cn;
            if (coverPage != null)
            {
                await coverPage.setCompanyName(cn);
            }
            if (FooterContactPage != null)
            {
                await FooterContactPage.setCompanyName(cn);
            }
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Like setCompanyName, but only the cover page receives the value, and no re-render is
        /// requested here.
        /// </summary>
        public async Task<bool> setSalesPerson(string cn)
        {
            tps.SalesPerson = cn;
            if (coverPage != null)
            {
                await coverPage.setSalesPerson(cn);
            }
            return true;
        }

        /// <summary>
        /// Fills cats.QuoteItemsGridData for one invoice category. One POST fetches up to 500
        /// items, and each bundle parent then gets a second POST for its bundleGroup, whose result
        /// becomes its Child list. The Discount pass runs over whatever list cats holds. When oo is
        /// null, no request is made and the existing list is recalculated.
        /// </summary>
        public async Task<bool> setInvoiceItems(long InvoiceCatID, Invoices_Items_Cats cats, MiniInvoice oo, int countCats)
        {
            // Scales the price-over-cost ratio to a percentage. For example, Price 300 and Cost
            // 100 give (300 - 100) / 100 * 100 = 200.
            int CurrencyMultipler = 100;


            if (oo != null)
            {

                searchInvoiceItems args = new();
                args.ParentID = oo.InvoiceID;
                args.MaxResults = 500;
                args.SearchText = "";
                args.InvoiceCatID = InvoiceCatID;
                args.countCats = countCats;

                // A token is set before every request, including each bundle request in the loop
                // below.
                await httpService.setToken();
                // The same settings serialize the request and read the reply. Preserve means both
                // sides use $id/$ref reference metadata, and property names must match in case
                // exactly.
                JsonSerializerOptions options = new();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                var response = await _httpClient.PostAsJsonAsync($"/SearchInvoicePartsAndChargesMini", args, options);

                var x = await response.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);

                // A new list is built from the reply and replaces any items the category held
                // before.
                cats.QuoteItemsGridData = new(x);


                // Requests run one at a time, so a category with n bundle parents costs n + 1
                // round trips.
                foreach (QuickEstimateItemSelection bun in cats.QuoteItemsGridData)
                {
                    // Only items whose BundleParent is true get children; all other items keep
                    // their Child as it was.
                    if (bun.BundleParent == true)
                    {
                        searchInvoiceBundleItems args2 = new();
                        args2.ParentID = oo.InvoiceID;
                        args2.MaxResults = 500;
                        args2.SearchText = "";
                        args2.bundleGroup = bun.BundleGroup;
                        args2.InvoiceCatID = InvoiceCatID;
                        args2.countCats = countCats;

                        await httpService.setToken();
                        JsonSerializerOptions options1 = new();
                        options1.PropertyNameCaseInsensitive = false;
                        options1.ReferenceHandler = ReferenceHandler.Preserve;
                        options1.MaxDepth = 128;
                        var response2 = await _httpClient.PostAsJsonAsync($"/SearchInvoicePartsAndChargesBundleMini", args2, options1);

                        var jj = await response2.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options1);
                        bun.Child = new(jj);
                    }
                }
            }
            if (cats.QuoteItemsGridData != null)
            {
                // Iterates a ToList copy of the list. Items with a null Price keep their existing
                // Discount.
                foreach (QuickEstimateItemSelection m in cats.QuoteItemsGridData.ToList())
                {
                    if (m.Price != null)
                    {

                        m.OriginalPrice = m.OriginalPrice;
                        // When cost is zero the division is avoided and the raw difference is
                        // scaled instead. For example, Price 12 and Cost 0 give 12 * 100 = 1200.
                        if (m.Cost != 0)
                        {
                            m.Discount = ((m.Price - m.Cost) / m.Cost) * CurrencyMultipler;
                        }
                        else
                        {
                            m.Discount = ((m.Price - m.Cost)) * CurrencyMultipler;
                        }
                    }
                }
            }
return true;
        }


        /// <summary>
        /// Order counterpart of setInvoiceItems. It runs the same fetch, bundle and Discount steps
        /// against the order endpoints, keyed by OrderID and OrderCatID.
        /// </summary>
        public async Task<bool> setQuoteItems(long OrderCatID, Orders_Items_Cats cats, MiniOrder oo, int countCats)
            {
            int CurrencyMultipler = 100;




            if (oo != null)
            {
            searchOrderItems args = new();
            args.ParentID = oo.OrderID;
            args.MaxResults = 500;
            args.SearchText = "";
            args.OrderCatID = OrderCatID;
            args.countCats = countCats;

            await httpService.setToken();
                JsonSerializerOptions options = new();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                var response = await _httpClient.PostAsJsonAsync($"/SearchOrderPartsAndChargesMini", args, options);

                var x = await response.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);

                // Replaces the category's items with the reply; the bundle loop below then
                // attaches children to this new list.
                cats.QuoteItemsGridData = new(x);


                foreach (QuickEstimateItemSelection bun in cats.QuoteItemsGridData)
                {
                    if (bun.BundleParent == true)
                    {
                        searchOrderBundleItems args2 = new();
                        args2.ParentID = oo.OrderID;
                        args2.MaxResults = 500;
                        args2.SearchText = "";
                        args2.OrderCatID = OrderCatID;
                        args2.bundleGroup = bun.BundleGroup;

                        await httpService.setToken();
                        JsonSerializerOptions options1 = new();
                        options1.PropertyNameCaseInsensitive = false;
                        options1.ReferenceHandler = ReferenceHandler.Preserve;
                        options1.MaxDepth = 128;
                        var response2 = await _httpClient.PostAsJsonAsync($"/SearchOrderPartsAndChargesBundleMini", args2, options1);

                        var jj = await response2.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options1);
                        bun.Child = new(jj);
                    }
                }
            }
            // Runs even when oo is null, in which case it recalculates the list cats already
            // holds.
            if (cats.QuoteItemsGridData != null)
            {
                foreach (QuickEstimateItemSelection m in cats.QuoteItemsGridData.ToList())
                {
                    if (m.Price != null)
                    {

                        m.OriginalPrice = m.OriginalPrice;
                        if (m.Cost != 0)
                        {
                            m.Discount = ((m.Price - m.Cost) / m.Cost) * CurrencyMultipler;
                        }
                        else
                        {
                            m.Discount = ((m.Price - m.Cost)) * CurrencyMultipler;
                        }
                    }
                }
            }
        return true;
}



    }
}
