/*
 * Blazor component behind the email template route that builds an email-style quote preview from
 * an order and a set of child section components. The parent supplies callbacks and display
 * parameters, then drives the component through its public methods. setPageGenData raises the
 * designer-loading signal and stores the page layout. setOrder then fetches supporting data,
 * category items and totals, pushes the order to every section, and closes the loading signal.
 * Most setters record their value on the shared `tps` object, forward it to each child section
 * that is not null, and finish with StateHasChanged so the preview re-renders.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.ObjectModel;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.PDFTemplates.Email;
using mibetix.PDFTemplates.Email.ItemsTable;
using EmailLetterPage = mibetix.PDFQuoteTemplates.Email.EmailLetterPage;
using EmailPageBreakPage = mibetix.PDFQuoteTemplates.Email.EmailPageBreakPage;
using EmailLogoPrisaTo = mibetix.PDFQuoteTemplates.Basic.LogoPrisaTo;
namespace mibetix.PDFTemplates
{
    [Route("/PDFTemplates/MasterEmail")]
    public partial class MasterEmail : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Every method in this class that calls the server awaits httpService.setToken first and
        /// then sends the request through _httpClient.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Used only in setOrder, to calculate the order-level selling, cost, tax and variance
        /// totals from the loaded categories.
        /// </summary>
        [Inject]
        CalcTotals _calcTotals { get; set; }

        /// <summary>
        /// Seven hover flags that all start true. notcancelGrey sets every one to false and
        /// cancelGrey sets every one back to true.
        /// </summary>
        public bool mouseOverCover = true;
        public bool mouseOverLetter = true;
        public bool mouseOverQuoteItems = true;
        public bool mouseOverAllowances = true;
        public bool mouseOverSummary = true;
        public bool mouseOverTandC = true;
        public bool mouseOverFooter = true;


        /// <summary>
        /// The parent must supply these navigation callbacks. Each nav method invokes its callback
        /// with true and does not check it for null first.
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
        /// Invoked once with true on the first render. It has no null check, so the parent must
        /// supply it.
        /// </summary>
        [Parameter]
        public Action<bool> loadedComplete { get; set; }

        [Parameter]
        public string CompanyName { get; set; }

        [Parameter]
        public string? oridigalOrderID { get; set; }

        [Parameter]
        public string? quoteResID { get; set; }

        [Parameter]
        public string LogoImage { get; set; }

        [Parameter]
        public bool isProd { get; set; }

        [Parameter]
        public string Total { get; set; }

        [Parameter]
        public EmailerTypes emailType { get; set; } 
        /// <summary>
        /// References to the child sections. Any of them can be null, so every fan-out method
        /// checks each one before calling it.
        /// </summary>
        public EmailLetterPage letterPage;
        public HeaderPage headerPage1;
        public CompanyHeader companyPage1;
        public EmailSummaryTablePage SummaryTablePage;
        public EmailItemSummaryTotals ItemSummaryTotals;
        public EmailPageBreakPage pageBreakPage6;
        public EmailFooterContactPage FooterContactPage;
        public EmailLogoPrisaTo LogoPrisaTo;
        public EmailPoweredByPrisaTo PoweredByPrisaTo;
        /// <summary>
        /// Several methods replace this with a new TemplateJsInterop before they use it.
        /// DisposeAsync disposes whichever instance is current at that point.
        /// </summary>
        TemplateJsInterop? JS { get; set; } = null;

        [Inject] IJSRuntime JsRuntime { get; set; }
        private DotNetObjectReference<MasterEmail> ObjectReference;

        /// <summary>
        /// The reference is created and the parent is notified only on the first render, so
        /// loadedComplete fires once for each component instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                loadedComplete(true);
            }
        }

        protected override async Task OnInitializedAsync()
        {

        }

        #region Email Nav
        /// <summary>
        /// Each nav method has no awaits and only forwards true to the callback that matches its
        /// name.
        /// </summary>
        public async void setNone()
        {
            setNoneCB(true);
        }
        public async void setCover()
        {
            setCoverCB(true);
        }
        public async void setIntroduction()
        {
            setIntroductionCB(true);
        }
        public async void setQuoteItems()
        {
            setQuoteItemsCB(true);
        }
        public async void setAllowance()
        {
            setAllowanceCB(true);
        }
        public async void setSummary()
        {
            setSummaryCB(true);
        }
        public async void setTerms()
        {
            setTermsCB(true);
        }
        public async void setBack()
        {
            setBackCB(true);
        }
        /// <summary>
        /// Neither of the two grey methods calls StateHasChanged, so setting the hover flags does
        /// not request a render by itself.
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
        /// The argument is ignored; this method only requests a re-render.
        /// </summary>
        public async Task setEmailMode(bool args)
        {
            StateHasChanged();
        }
        #endregion

        /// <summary>
        /// Any interop failure is swallowed, so this method always returns true, even when no
        /// scrolling happened.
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
        /// Pushes the colour scheme to each rendered section in a fixed order. The summary table
        /// also refreshes its sub-rows through setColorSchemeSubs. A single re-render follows at
        /// the end.
        /// </summary>
        public async Task<bool> setColorSchemes()
        {
            JS = new TemplateJsInterop(JsRuntime);

            if (headerPage1 != null)
            {
                await headerPage1.setColorScheme();
            }
            if (companyPage1 != null)
            {
                await companyPage1.setColorScheme();
            }
            if (letterPage != null)
            {
                await letterPage.setColorScheme();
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

            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Performs no scrolling. setScrollTop is the method that calls into JavaScript.
        /// </summary>
        public async Task<bool> scrollTop()
        {
            return true;
        }
        /// <summary>
        /// Only the letter page takes part in description changes. changeDesc and changeDesc2
        /// forward the template ID to its two description handlers.
        /// </summary>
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
        /// Only the header page receives the template ID directly. tps.templateID is updated after
        /// the header call has finished.
        /// </summary>
        public async Task<bool> setTemplateID(long tempID)
        {
            if (headerPage1 != null)
            {
                await headerPage1.setTemplateID(tempID);
            }
            tps.templateID = tempID;
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Unlike setTemplateID, this stores the name on tps before it notifies the company
        /// section.
        /// </summary>
        public async Task<bool> setCompanyName(string cn)
        {
            tps.companyName = cn;
            if (companyPage1 != null)
            {
                await companyPage1.setCompanyName(cn);
            }
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// When oo is set, replaces the category's rows with a fresh fetch of up to 500 items, then
        /// fetches the children of each bundle parent. Whether or not a fetch happened, it then
        /// rewrites each priced row's Discount as a markup percentage over cost. When oo is null
        /// and the category has no rows, nothing changes. The method always returns true.
        /// </summary>
        public async Task<bool> setQuoteItems(long OrderCatID, Orders_Items_Cats cats, MiniOrder oo, int countCats)
        {
            // Multiplier that turns the price-to-cost ratio into a percentage.
            int ctf = 100;

            if (oo != null)
            {

                var args = new searchOrderItems
                {
                    ParentID = oo.OrderID,
                    MaxResults = 500,
                    SearchText = "",
                    OrderCatID = OrderCatID,
                    countCats = countCats,
                };
                await httpService.setToken();
                // Property names are matched case-sensitively, and ReferenceHandler.Preserve reads
                // and writes $id/$ref metadata. The same options are used for the request and for
                // the response.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // The response status is not checked. If the body deserialises to null, the
                // ObservableCollection constructor throws ArgumentNullException.
                var x = await (await _httpClient.PostAsJsonAsync("/SearchOrderPartsAndChargesMini", args, options)).Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);
                cats.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(x);
                // Sends one extra request for each bundle parent, one after another, and stores
                // the result in that row's Child collection.
                foreach (QuickEstimateItemSelection bun in cats.QuoteItemsGridData!)
                {
                    if (bun.BundleParent == true)
                    {
                        var args2 = new searchOrderBundleItems
                        {
                            ParentID = oo.OrderID,
                            MaxResults = 500,
                            SearchText = "",

                            OrderCatID = OrderCatID,
                            bundleGroup = bun.BundleGroup
                        };
                        await httpService.setToken();
                        var jj = await (await _httpClient.PostAsJsonAsync("/SearchOrderPartsAndChargesBundleMini", args2, options)).Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);
                        bun.Child = new ObservableCollection<QuickEstimateItemSelection>(jj);
                    }
                }

            }

            if (cats.QuoteItemsGridData is not null)
            {
                // Iterates over a snapshot of the rows.
                foreach (QuickEstimateItemSelection row in cats.QuoteItemsGridData.ToList())
                {
                    if (row.Price is not null)
                    {
                        row.OriginalPrice = row.OriginalPrice;
                        if (row.Cost != decimal.Zero)
                        {

                            // Markup over cost as a percentage. For example, Price 150 and Cost
                            // 100 give (50 / 100) * 100 = 50. If Cost is null, the comparison with
                            // zero is still true and Discount becomes null.
                            row.Discount = ((((row.Price - row.Cost) / row.Cost) * ctf));


                        }
                        else
                        {
                            // With zero cost the markup is Price * 100, so Price 2.5 gives 250.
                            // discas reverses this with Price = Discount / 100.
                            row.Discount = (((row.Price - row.Cost)) * ctf);
                        }
                    }
                }


            }

            return true;
        }
        /// <summary>
        /// Loads the order's categories and numbers them from 1 for the item request as countCats.
        /// It loads each category's rows and flags whether any row has a QuoteItemID and whether
        /// any row is a quote request. The categories then replace _ordercats with a 0-based
        /// ItemIndex, so three categories get countCats 1, 2, 3 and ItemIndex 0, 1, 2. When oo is
        /// null, _ordercats is left unchanged.
        /// </summary>
        public async Task<bool> setOrderCategories(MiniOrder oo)
        {


            if (oo != null)
            {

                var args = new searchordcats
                {
                    ParentID = oo.OrderID,
                    MaxResults = 500,
                    SearchText = "",
                };
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var buns = await (await _httpClient.PostAsJsonAsync("/SearchOrderPartsCats", args, options)).Content.ReadFromJsonAsync<List<Orders_Items_Cats>>(options);
                int countCats = 0;
                foreach (Orders_Items_Cats cat in buns.ToList())
                {
                    countCats += 1;
                    await setQuoteItems(cat.OrderCatID, cat, oo, countCats);
                    // QuoteItemsGridData is always set here, because setQuoteItems fetched it with
                    // a non-null order.
                    cat.cathasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null);
                    cat.cathasQR = cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true);
                }
                _ordercats = new List<Orders_Items_Cats>(buns);
                int count = 0;
                foreach (Orders_Items_Cats cats in _ordercats)
                {
                    cats.ItemIndex = count;
                    count += 1;

                }
            }

            return true;
        }



        /// <summary>
        /// When isex is false, no rows change. Otherwise each row with a positive quantity and a
        /// non-zero price gets its totals recalculated, and discas recalculates them again from
        /// cost and discount when Discount is non-zero. Any other row gets totalPrice set to zero,
        /// and its totalCost is left as it was.
        /// </summary>
        public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex, Orders oo)
        {
            if (isex)
            {

                foreach (QuickEstimateItemSelection qs in cat.QuoteItemsGridData.ToList())
                {
                    // The two price comparisons together exclude zero and null prices, because any
                    // comparison with null is false.
                    if (qs.Quantity > decimal.Zero && (qs.Price > decimal.Zero || qs.Price < decimal.Zero))
                    {
                        await quanass(qs, oo);

                        if (qs.Discount.HasValue && qs.Discount.Value != decimal.Zero)
                        {
                            await discas(qs, oo);

                        }

                    }
                    else
                    {

                        qs.totalPrice = decimal.Zero;
                    }
                }

            }

            calcstatus = false;
            return true;
        }

        private bool calcstatus = false;
        /// <summary>
        /// Same logic as the Orders overload, for the MiniOrder used by setOrder.
        /// </summary>
        public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex, MiniOrder oo)
        {
            if (isex)
            {

                foreach (QuickEstimateItemSelection qs in cat.QuoteItemsGridData.ToList())
                {
                    if (qs.Quantity > decimal.Zero && (qs.Price > decimal.Zero || qs.Price < decimal.Zero))
                    {
                        await quanass(qs, oo);

                        if (qs.Discount.HasValue && qs.Discount.Value != decimal.Zero)
                        {
                            await discas(qs, oo);

                        }

                    }
                    else
                    {

                        qs.totalPrice = decimal.Zero;
                    }
                }

            }

            calcstatus = false;
            return true;
        }

        /// <summary>
        /// Line totals are quantity times unit price and quantity times unit cost. A null operand
        /// makes the total null.
        /// </summary>
        public async Task<bool> quanass(QuickEstimateItemSelection s, Orders oo)
        {


            s.totalPrice = s.Quantity * s.Price;

            s.totalCost = s.Quantity * s.Cost;

            return true;
        }

        public async Task<bool> quanass(QuickEstimateItemSelection s, MiniOrder oo)
        {


            s.totalPrice = s.Quantity * s.Price;

            s.totalCost = s.Quantity * s.Cost;

            return true;
        }

        /// <summary>
        /// Recalculates Price from cost and discount without updating the totals and without a
        /// zero-cost branch. For example, Cost 80 and Discount 25 give 100, while Cost 0 gives
        /// Price 0.
        /// </summary>
        public async void discasmin(QuickEstimateItemSelection s)
        {
            if (s.Discount.HasValue)
            {
                s.Price = s.Cost * (s.Discount / 100) + s.Cost;
            }
        }
        /// <summary>
        /// Reverses the markup set in setQuoteItems. Cost 100 with Discount 50 gives Price 150.
        /// With zero cost the price becomes Discount / 100, so Discount 250 gives 2.5, which
        /// matches the zero-cost markup rule. The totals are then recalculated from the new price.
        /// </summary>
        public async Task<bool> discas(QuickEstimateItemSelection s, Orders oo)
        {
            if (s.Discount.HasValue)
            {
                if (s.Cost == decimal.Zero)
                {
                    s.Price = decimal.One * (s.Discount.Value / 100) + decimal.Zero;
                }
                else
                {
                    s.Price = s.Cost * (s.Discount.Value / 100) + s.Cost;
                }
                s.totalPrice = s.Quantity * s.Price;

                s.totalCost = s.Quantity * s.Cost;
            }
            return true;
        }

        /// <summary>
        /// Same logic as the Orders overload, for MiniOrder.
        /// </summary>
        public async Task<bool> discas(QuickEstimateItemSelection s, MiniOrder oo)
        {
            if (s.Discount.HasValue)
            {
                if (s.Cost == decimal.Zero)
                {
                    s.Price = decimal.One * (s.Discount.Value / 100) + decimal.Zero;
                }
                else
                {
                    s.Price = s.Cost * (s.Discount.Value / 100) + s.Cost;
                }
                s.totalPrice = s.Quantity * s.Price;

                s.totalCost = s.Quantity * s.Cost;
            }
            return true;
        }

        #region Tax Calc Only

        /// <summary>
        /// Wraps one item in a single-element list for the order's tax endpoint. The returned tuple
        /// carries fl converted to decimal, a flag that mirrors result.bo, and intt.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingle(QuickEstimateItemSelection q, Orders oo)
        {
            List<calcJustPartsSendData> x = new List<calcJustPartsSendData>();
            calcJustPartsSendData t = new calcJustPartsSendData { Price = q.Price, Quantity = q.Quantity, TaxCodeID = q.TaxCodeID, TaxCodeValue = q.TaxCodeValue, isTask = q.IsTask };
            x.Add(t);
            calcJustPartsData cc = new calcJustPartsData { orderid = oo.OrderID, q = x };
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await (await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", cc, options)).Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);
            if (result.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(result.fl), true, result.intt);
            }
            return new Tuple<decimal, bool, int?>(Convert.ToDecimal(result.fl), false, result.intt);
        }


        /// <summary>
        /// Replaces tps._Measures with a new list built from the units the server returns.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", options);
            tps._Measures = new List<MiniUOM>(result);
        }

        public Countries compCountry { get; set; }


        /// <summary>
        /// Main load path. It stores the order, fetches the company country, the isSub flag and the
        /// units, then loads the categories and their rows. Order totals are calculated before the
        /// per-line totals are recalculated. The order is then pushed to each rendered section, and
        /// the designer-loading signal raised in setPageGenData is closed.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;


            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            tps.compCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options);
            await httpService.setToken();
            tps.isSub = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", options);
            await setUnits();

            await setOrderCategories(oo);
            miniCalcRetData totalCalcs = await _calcTotals.calctotalsMini(oo, _ordercats, false);
            fixedTypeText = totalCalcs.fixedTypeText;
            tps.SellingTotal = totalCalcs.SellingTotal;
            tps.SellingTotalNoTax = totalCalcs.SellingTotalNoTax;
            tps.CostTotal = totalCalcs.CostTotal;
            tps.TaxTotal = totalCalcs.TaxTotal;
            tps.VarianceTotal = totalCalcs.VarianceTotal;
            // Renders the order-level totals before the line totals and the sections are updated.
            StateHasChanged();

            // Runs with isex true, so every category's rows get their line totals recalculated.
            foreach (Orders_Items_Cats cat in _ordercats)
            {
                await calLineT(cat, true, oo);
            }

            if (headerPage1 != null)
            {
                await headerPage1.setOrder(oo);
            }
            if (companyPage1 != null)
            {
                await companyPage1.setOrder(oo);
            }
            if (letterPage != null)
            {
                await letterPage.setOrder(oo);
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setOrder(oo);
            }

            if (SummaryTablePage != null)
            {
                // The summary table receives a ToList copy of the categories, not the _ordercats
                // list itself.
                await SummaryTablePage.setOrder(oo, _ordercats.ToList());
            }
            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setOrder(oo);
            }

            // Unlike in setPageGenData, a failure here is not caught and propagates to the caller.
            JS = new TemplateJsInterop(JsRuntime);
            await JS.loadingDesignerFinish("email");
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Stores the job on tps and forwards it to each rendered section that takes a job. The
        /// logo sections are not included.
        /// </summary>
        public async Task<bool> setJob(Activities_Items job)
        {
            tps.job = job;
            if (headerPage1 != null)
            {
                await headerPage1.setJob(job);
            }
            if (companyPage1 != null)
            {
                await companyPage1.setJob(job);
            }
            if (letterPage != null)
            {
                await letterPage.setJob(job);
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setJob(job);
            }


            if (SummaryTablePage != null)
            {
                await SummaryTablePage.setJob(job);
            }
            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setJob(job);
            }



            StateHasChanged();

            return true;
        }


        /// <summary>
        /// Although the parameter is named size, it is stored as TitleAlign on tps.thePage, so
        /// thePage must already be set, for example by setPageGenData. Only the header and company
        /// sections are notified.
        /// </summary>
        public async Task<bool> setTitleAlign(int? size)
        {
            tps.thePage.TitleAlign = size;
            if (headerPage1 != null)
            {
                await headerPage1.setAlign(size);
            }
            if (companyPage1 != null)
            {
                await companyPage1.setAlign(size);
            }
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// setColor, setFont and setFontSize only store the value on tps and re-render. Unlike
        /// setColorSchemes, they do not push anything to the child sections.
        /// </summary>
        public async Task<bool> setColor(string colorHex)
        {
            tps.colourStyle = colorHex;

            StateHasChanged();
            return true;
        }

        public async Task<bool> setFont(string fontName)
        {
            tps.fontStyle = fontName;

            StateHasChanged();

            return true;

        }
        public async Task<bool> setFontSize(int fontSize)
        {
            tps.fontSize = fontSize;

            StateHasChanged();

            return true;

        }

        /// <summary>
        /// Raises the designer-loading signal and ignores any interop error. It then stores the
        /// page and the invoice flag and hands the page to the single-argument setPageGenData.
        /// setOrder closes the loading signal.
        /// </summary>
        public async Task<bool> setPageGenData(PageGen? page, bool isInvoice)
        {
           
            try
            {
                JS = new TemplateJsInterop(JsRuntime);
                await JS.loadingDesigner("email");
            }
            catch (Exception ex)
            {

            }
            tps.thePage = page;
            tps.isInvoice = isInvoice;


            await setPageGenData(page);

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Each refresh method stores the page, reapplies it through setPageGenData and re-renders.
        /// None of them raises the loading signal or changes isInvoice.
        /// </summary>
        public async Task<bool> refreshCover(PageGen? page)
        {
            tps.thePage = page;
            await setPageGenData(page);
            StateHasChanged();
            return true;
        }


        public async Task<bool> refreshEmailPage(PageGen? page)
        {
            tps.thePage = page;
            await setPageGenData(page);
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// The only refresh method that dereferences the page: it copies DescriptionLetter into
        /// tps.letterDescPr, so page must not be null here.
        /// </summary>
        public async Task<bool> refreshIntroduction(PageGen? page)
        {
            tps.letterDescPr = page.DescriptionLetter;
            tps.thePage = page;
            await setPageGenData(page);

            StateHasChanged();
            return true;
        }

        public async Task<bool> refreshQuoteItems(PageGen? page)
        {
            tps.thePage = page;
            await setPageGenData(page);
            StateHasChanged();

            return true;
        }

        public async Task<bool> refreshSummary(PageGen? page)
        {
            tps.thePage = page;
            await setPageGenData(page);
            StateHasChanged();
            return true;
        }
        public async Task<bool> refreshTerms(PageGen? page)
        {
            tps.thePage = page;
            await setPageGenData(page);
            StateHasChanged();

            return true;
        }

        public async Task<bool> refreshBack(PageGen? page)
        {
            tps.thePage = page;
            await setPageGenData(page);
            StateHasChanged();

            return true;
        }


        /// <summary>
        /// An unstocked row with positive cost returns quantity times cost directly. Every other
        /// row falls through to costforcalctotal, which returns Cost, so any non-null cost,
        /// including zero or a negative value, gives quantity times cost, and a null cost gives
        /// zero. For example, quantity 3 and cost 4 give 12 on either path.
        /// </summary>
        public async Task<decimal> costtotal(QuickEstimateItemSelection q)
        {
            if (q.StockID == null)
            {
                if (q.Cost > decimal.Zero)
                {
                    return q.Quantity * q.Cost.Value;
                }

            }
            if (await costforcalctotal(q) != null)
            {
                return q.Quantity * (await costforcalctotal(q)).Value;
            }



            return decimal.Zero;

        }
        public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
        {
            return q.Cost;
        }

        /// <summary>
        /// List form of taxtotalsingle: each item is converted to one entry in the request. An
        /// empty list sends an empty q, with the order ID only.
        /// </summary>
        public async Task<Tuple<decimal, bool,int?>> taxtotal(List<QuickEstimateItemSelection> q, Orders oo)
        {

            List<calcJustPartsSendData> x = new List<calcJustPartsSendData>();
            foreach (var item in q)
            {
                calcJustPartsSendData t = new calcJustPartsSendData { Price = item.Price, Quantity = item.Quantity, TaxCodeID = item.TaxCodeID, TaxCodeValue = item.TaxCodeValue, isTask = item.IsTask };
                x.Add(t);

            }
            calcJustPartsData cc = new calcJustPartsData { orderid = oo.OrderID, q = x };
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var args = await (await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", cc, options)).Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);
            if (args.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(args.fl), true, args.intt);
            }
            return new Tuple<decimal, bool, int?>(Convert.ToDecimal(args.fl), false, args.intt);
        }



        /// <summary>
        /// Sends the job ID as a query-string value and returns the server's float result, which
        /// can be null.
        /// </summary>
        public async Task<float?> fixedtotal(long ActivityItemID)
        {

            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            return await _httpClient.GetFromJsonAsync<float?>("/calculateJobFixedPrice?jobid=" + ActivityItemID, options);
        }




        /// <summary>
        /// Disposes only the object reference. The JS interop instance is not disposed here.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Clears the shared category list, disposes the current JS interop and then releases the
        /// object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _ordercats.Clear();

            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same as DisposeAsync except that the JS interop instance is not disposed.
        /// </summary>
        public async void Dispose()
        {
            _ordercats.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #endregion
        [Parameter]
        public bool? inEmailDesign { get; set; } = false;
        [Parameter]
        public bool? generateEmail { get; set; } = false;

        /// <summary>
        /// Filled by setOrderCategories, read by setOrder for totals and line calculations, and
        /// cleared on disposal.
        /// </summary>
        public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();
        /// <summary>
        /// Set from the totals calculation in setOrder.
        /// </summary>
        public string fixedTypeText = "";

    }
}
