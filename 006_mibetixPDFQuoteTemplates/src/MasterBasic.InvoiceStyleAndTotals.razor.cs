/*
 * Builds the figures and settings that this quote or invoice template shows, and passes them on to
 * its child page components. setInvoice loads the company country, the isSub flag, the invoice
 * stages and the change orders from the server. It then builds change-order categories into
 * _changecats, totals the invoice categories and adds change-order totals from
 * getChangeOrderTotals. The results are stored as currency strings in the shared tps state, and
 * each child page that exists gets the invoice concurrently. The style setters and refresh methods
 * write into tps, forward the value to the child pages that use it, and re-render. The tax, cost
 * and fixed-price helpers post or query server endpoints and unpack the reply.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.PDFQuoteTemplates.Basic;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates;

public partial class MasterBasic : PDFBase, IDisposable, IAsyncDisposable
{
    public async Task<bool> setInvoice(MiniInvoice oo)
    {
        // The invoice is stored first because later request URLs and arguments read
        // tps.invoice.InvoiceID.
        tps.invoice = oo;

        // setToken is awaited before every request in this method, so each call runs with a
        // freshly set token.
        await httpService.setToken();
        // A default-constructed CancellationToken can never be cancelled, so each request runs
        // until it completes or fails.
        CancellationToken cancellationToken = new CancellationToken();
        // Property names must match case exactly, and ReferenceHandler.Preserve lets the payload
        // carry $id/$ref metadata for shared or cyclic objects.
        var options3 = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // GetFromJsonAsync throws on a non-success status, and nothing here catches it, so a
        // failed request ends setInvoice before totals or child pages are updated.
        Countries retc = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options3, cancellationToken);
        tps.compCountry = retc;

        await httpService.setToken();
        CancellationToken cancellationToken2 = new CancellationToken();
        var options4 = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        bool isSubRet = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", options4, cancellationToken2);
        tps.isSub = isSubRet;
        await httpService.setToken();
        CancellationToken cancellationToken3 = new CancellationToken();
        var options5 = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        List<MiniInvoiceEstimateStages> ret3 = await _httpClient.GetFromJsonAsync<List<MiniInvoiceEstimateStages>>("/GetInvoiceEstimateStagesForInvoiceMini?invoiceID=" + tps.invoice.InvoiceID, options5, cancellationToken3);
        // The reply is copied into a new list; a JSON null reply would make the List constructor
        // throw.
        tps.invStages = new List<MiniInvoiceEstimateStages>(ret3);

        // These filters select only the change orders of this invoice, up to 1000 results;
        // getChangeOrderTotals sends the same arguments.
        salesInvoiceGetData args = new salesInvoiceGetData
        {
            searchText = "",
            searchMode = 1,
            MaxResults = 1000,
            from = null,
            to = null,
            showTotals = false,
            regions = null,
            parentCustomerID = null,
            pageNumber = null,
            invoiceID = tps.invoice.InvoiceID
        };

        await httpService.setToken();
        CancellationToken cancellationToken5 = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // The response body is deserialized without checking the status code first.
        salesChangeOrdersGetDataRet su = await (await _httpClient.PostAsJsonAsync("/GetChangeOrdersForInvoice", args, options, cancellationToken5)).Content.ReadFromJsonAsync<salesChangeOrdersGetDataRet>(options);
        tps.changeOrders = su.changeorder;


        // _changecats is replaced with an empty collection, so a repeated call does not keep
        // categories from an earlier invoice.
        List<Change_Orders_Cats> retj = new List<Change_Orders_Cats>();
        _changecats = new ObservableCollection<Change_Orders_Cats>(retj);

        // Change orders are processed one at a time, and each needs its own request for the full
        // record.
        foreach (ChangeOrderSimplified changeOrdSim in tps.changeOrders)
        {

            await httpService.setToken();
            CancellationToken cancellationToken4 = new CancellationToken();
            var options10 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            Change_Orders change = await _httpClient.GetFromJsonAsync<Change_Orders>("/GetChangeOrderFull?changeID=" + changeOrdSim.ChangeID, options10, cancellationToken4);


            // retj now holds only this change order's categories, which are appended to the shared
            // collection.
            retj = await setChangeOrderCategories(changeOrdSim);
            foreach (Change_Orders_Cats cat in retj)
            {
                _changecats.Add(cat);
            }



            // calctotals receives the whole accumulated _changecats, which includes categories
            // from change orders handled in earlier iterations. A null IncludeTaxOnTotals counts
            // as false.
            await _calcTotalsChangeOrdere.calctotals(change, _changecats, tps.thePage.IncludeTaxOnTotals.HasValue ? tps.thePage.IncludeTaxOnTotals.Value : false);
        }



        // Line totals are recalculated only after every change order's categories are collected.
        foreach (Change_Orders_Cats s in _changecats)
        {
            await calLineTChange(s, true);
        }
        await setUnits();

        // _invoicecats is read after this call, both for the totals and for the child pages.
        await setInvoiceCategories(oo);

        await calcremamount();
        // ret holds the invoice-only totals, before any change-order amounts are added.
        miniCalcRetData ret = await _calcTotalsInvoice.calctotals(oo, _invoicecats, tps.thePage.IncludeTaxOnTotals.HasValue ? tps.thePage.IncludeTaxOnTotals.Value : false);
        // The original invoice net is selling minus tax, formatted with the current culture. For
        // example, 120 selling and 20 tax gives 100, shown as "$100.00" under en-US.
        tps.SellingTotalOriginalInvoice = (ret.SellingTotalf - ret.TaxTotalf).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        tps.SellingTotalOriginalInvoiceTax = ret.TaxTotalf.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        // This issues a second request to the same change-order endpoint and sums the Net, VAT and
        // Gross values from the reply.
        miniCalcRetData ret2 = await getChangeOrderTotals(oo);
        // Invoice and change-order totals are added field by field. For example, invoice selling
        // 120 and tax 20 plus change orders gross 60 and VAT 10 gives selling 180 and tax 30, so
        // SellingTotalNoTax is 150.
        ret.SellingTotalf = ret.SellingTotalf + ret2.SellingTotalf;
        ret.Profitf = ret.Profitf + ret2.Profitf;
        ret.CostTotalf = ret.CostTotalf + ret2.CostTotalf;
        ret.TaxTotalf = ret.TaxTotalf + ret2.TaxTotalf;

        tps.SellingTotalNoTax = (ret.SellingTotalf - ret.TaxTotalf).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        // fixedTypeText and VarianceTotal come from the invoice-only result, because
        // getChangeOrderTotals does not set them.
        fixedTypeText = ret.fixedTypeText;
        tps.SellingTotal = ret.SellingTotalf.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        tps.CostTotal = ret.CostTotalf.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        tps.TaxTotal = ret.TaxTotalf.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        tps.VarianceTotal = ret.VarianceTotal;
        foreach (Invoices_Items_Cats s in _invoicecats)
        {
            await calLineTInvoice(s, true, oo);
        }

        // Each child page present is given its own task, and the tasks run concurrently. A null
        // reference means that page is skipped.
        List<Task> tasksList = new List<Task>();

        if (coverPage != null)
        {
            tasksList.Add(coverPage.setInvoice(oo));
        }
        if (letterPage != null)
        {
            tasksList.Add(letterPage.setInvoice(oo));
        }
        if (footerPage != null)
        {
            tasksList.Add(footerPage.setInvoice(oo));
        }
        if (FooterContactPage != null)
        {
            tasksList.Add(FooterContactPage.setInvoice(oo));
        }
        if (pagePaySummary != null)
        {
            tasksList.Add(pagePaySummary.setInvoice(oo));
        }
        if (validForPage != null)
        {
            tasksList.Add(validForPage.setInvoice(oo));
        }
        if (SummaryTablePage != null)
        {
            // ToList passes snapshot copies, so later changes to _changecats or _invoicecats do
            // not reach the page.
            tasksList.Add(SummaryTablePage.setInvoice(oo, _invoicecats.ToList(), _changecats.ToList()));
        }
        if (ItemSummaryTotals != null)
        {
            tasksList.Add(ItemSummaryTotals.setInvoice(oo));
        }
        if (ItemsTablePage != null)
        {
            tasksList.Add(ItemsTablePage.setInvoice(oo, _invoicecats.ToList(), _changecats.ToList()));
        }
        // If any child task throws, WhenAll rethrows after all tasks finish, and the
        // loading-finish call below is skipped.
        await Task.WhenAll(tasksList);

        // Any exception from the JS interop call is swallowed so the component still re-renders
        // and returns true.
        try
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.loadingDesignerFinish("quote");
        }
        catch (Exception)
        {

        }
        StateHasChanged();
        return true;
    }
    /// <summary>
    /// Totals all change orders of the invoice. Net becomes the cost, gross becomes the selling
    /// total, VAT becomes the tax, and profit is gross minus net.
    /// </summary>
    public async Task<miniCalcRetData> getChangeOrderTotals(MiniInvoice oo)
    {
        salesInvoiceGetData args = new salesInvoiceGetData
        {
            searchText = "",
            searchMode = 1,
            MaxResults = 1000,
            from = null,
            to = null,
            showTotals = false,
            regions = null,
            parentCustomerID = null,
            pageNumber = null,
            invoiceID = oo.InvoiceID
        };

        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        salesChangeOrdersGetDataRet su = await (await _httpClient.PostAsJsonAsync("/GetChangeOrdersForInvoice", args, options, cancellationToken)).Content.ReadFromJsonAsync<salesChangeOrdersGetDataRet>(options);

        // An empty change-order list leaves every sum at zero, so the returned totals are all
        // zero.
        decimal net = 0;
        decimal tax = 0;
        decimal gross = 0;
        foreach (ChangeOrderSimplified chng in su.changeorder)
        {
            net = net + chng.Net;
            tax = tax + chng.VAT;
            gross = gross + chng.Gross;
        }
        // When every gross equals net plus VAT, this profit equals the summed VAT.
        decimal profit = gross - net;


        // Each sum is rounded to 2 places with the decimal default of banker's rounding (2.345
        // becomes 2.34, 2.355 becomes 2.36) and then converted to float.
        return new miniCalcRetData()
        {
            CostTotalf = Convert.ToSingle(Math.Round(Convert.ToDecimal(net), 2)),
            SellingTotalf = Convert.ToSingle(Math.Round(Convert.ToDecimal(gross), 2)),
            TaxTotalf = Convert.ToSingle(Math.Round(Convert.ToDecimal(tax), 2)),
            Profitf = Convert.ToSingle(Math.Round(Convert.ToDecimal(profit), 2))
        };
    }

    /// <summary>
    /// Paper size is forwarded only to the cover and footer pages; other pages get it only through
    /// tps.
    /// </summary>
    public async Task<bool> setPaperSize(string size)
    {
        tps.paperSize = size;
        if (coverPage != null)
        {
            await coverPage.setPaperSize(size);
        }
        if (footerPage != null)
        {
            await footerPage.setPaperSize(size);
        }
        StateHasChanged();
        return true;
    }
    /// <summary>
    /// The null-or-bool logo choice goes to the cover page and the contact footer.
    /// </summary>
    public async Task<bool> setDefaultLogo(bool? logo)
    {
        tps.useDefaultLogo = logo;
        if (coverPage != null)
        {
            await coverPage.setDefaultLogo(logo);
        }

        if (FooterContactPage != null)
        {
            await FooterContactPage.setDefaultLogo(logo);
        }
        StateHasChanged();
        return true;
    }
    public async Task<bool> setLogoSize(int? size)
    {
        tps.logoSize = size;
        if (coverPage != null)
        {
            await coverPage.setLogoSize(size);
        }
        if (FooterContactPage != null)
        {
            await FooterContactPage.setLogoSize(size);
        }

        StateHasChanged();
        return true;
    }

    /// <summary>
    /// The alignment is written onto tps.thePage rather than a separate tps field, and is then sent
    /// to each of the five title pages that exist.
    /// </summary>
    public async Task<bool> setTitleAlign(int? size)
    {
        tps.thePage.TitleAlign = size;
        if (titlePage1 != null)
        {
            await titlePage1.setAlign(size);
        }
        if (titlePage2 != null)
        {
            await titlePage2.setAlign(size);
        }
        if (titlePage3 != null)
        {
            await titlePage3.setAlign(size);
        }

        if (titlePage4 != null)
        {
            await titlePage4.setAlign(size);
        }
        if (titlePage5 != null)
        {
            await titlePage5.setAlign(size);
        }

        StateHasChanged();
        return true;
    }
    public async Task<bool> setLogoSizeFooter(int? size)
    {
        tps.logoSizeFooter = size;
        if (footerPage != null)
        {
            await footerPage.setLogoSizeFooter(size);
        }
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// No child page is called here; only the shared tps value changes before the re-render. The
    /// same holds for setFont and setFontSize.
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
    /// Starts the designer loading indicator in the browser and ignores any interop failure. It
    /// then records the page and the invoice flag, so the single-argument overload runs with
    /// tps.thePage already set.
    /// </summary>
    public async Task<bool> setPageGenData(PageGen page, bool isInvoice)
    {
        try
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.loadingDesigner("quote");
        }
        catch (Exception)
        {

        }
        tps.thePage = page;
        tps.isInvoice = isInvoice;
        await setPageGenData(page);
        StateHasChanged();
        return true;
    }
    public async Task<bool> refreshCover(PageGen page)
    {
        tps.thePage = page;
        await setPageGenData(page);
        StateHasChanged();
        return true;
    }
    /// <summary>
    /// Copies the letter description into tps before the page data is applied.
    /// </summary>
    public async Task<bool> refreshIntroduction(PageGen page)
    {
        tps.letterDescPr = page.DescriptionLetter;
        tps.thePage = page;
        await setPageGenData(page);
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// The order counterpart of the invoice totals path. It rebuilds _ordercats, takes preformatted
    /// strings from calctotalsMini, and updates the item, summary and totals pages one after
    /// another. It does not call StateHasChanged itself.
    /// </summary>
    public async Task<bool> refreshCosts(MiniOrder oo)
    {
        await setOrderCategories(oo);
        await calcremamount();
        miniCalcRetData ret = await _calcTotals.calctotalsMini(oo, _ordercats, tps.thePage.IncludeTaxOnTotals.HasValue ? tps.thePage.IncludeTaxOnTotals.Value : false);
        fixedTypeText = ret.fixedTypeText;
        tps.SellingTotal = ret.SellingTotal;
        tps.SellingTotalNoTax = ret.SellingTotalNoTax;
        tps.CostTotal = ret.CostTotal;
        tps.TaxTotal = ret.TaxTotal;
        tps.VarianceTotal = ret.VarianceTotal;
        foreach (Orders_Items_Cats s in _ordercats)
        {
            await calLineT(s, true, oo);
        }

        if (ItemsTablePage != null)
        {
            await ItemsTablePage.setOrder(oo, _ordercats.ToList());
        }




        if (SummaryTablePage != null)
        {
            await SummaryTablePage.setOrder(oo, _ordercats.ToList());
        }

   

        if (ItemSummaryTotals != null)
        {
            await ItemSummaryTotals.setOrder(oo);
        }

        return true;
    }

    public async Task<bool> refreshQuoteItems(PageGen page)
    {
        tps.thePage = page;
        await setPageGenData(page);
        StateHasChanged();
        return true;
    }

    public async Task<bool> refreshSummary(PageGen page)
    {
        tps.thePage = page;
        await setPageGenData(page);
        StateHasChanged();
        return true;

    }
    public async Task<bool> refreshTerms(PageGen page)
    {
        tps.thePage = page;
        await setPageGenData(page);
        StateHasChanged();
        return true;
    }
    public async Task<bool> refreshBack(PageGen page)
    {
        tps.thePage = page;
        await setPageGenData(page);
        StateHasChanged();
        return true;

    }

    

    /// <summary>
    /// Gives the line cost as quantity times cost. For example, an item with no StockID, cost 12.50
    /// and quantity 3 gives 37.50. A null cost gives 0, because null &gt; 0 is false and
    /// costforcalctotal returns the same null.
    /// </summary>
    public async Task<decimal> costtotal(QuickEstimateItemSelection q)
    {
        if (!q.StockID.HasValue && q.Cost > 0)
        {
            return q.Quantity * q.Cost.Value;
        }

        // costforcalctotal is awaited twice, and both calls return q.Cost.
        if (await costforcalctotal(q) != null)
        {
            return q.Quantity * (await costforcalctotal(q)).Value;
        }
        decimal ret = 0;

        return ret;
    }
    public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
    {
        return q.Cost;
    }

    /// <summary>
    /// Posts the items with the invoice ID and returns a tuple of the fl amount as a decimal, the
    /// bo flag and the intt value. Both branches build the same tuple, so the bool always equals
    /// su.bo.
    /// </summary>
    public async Task<Tuple<decimal, bool, int?>> taxtotalinvoice(List<QuickEstimateItemSelection> q, Sales_Invoices oo)
    {
        calcJustPartsInvoiceData args = new calcJustPartsInvoiceData
        {
            invoiceid = oo.InvoiceID,
            q = q

        };

        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        calcJustPartsRetuData su = await (await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxInvoice", args, options, cancellationToken)).Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);
        if (su.bo)
        {

            return new Tuple< decimal, bool,int?>(Convert.ToDecimal(su.fl),true, su.intt);
        }
        else
        {
            return new Tuple<decimal, bool, int?>(Convert.ToDecimal(su.fl), false, su.intt);
        }

    }

    /// <summary>
    /// The order variant sends only price, quantity, tax code ID and value, and the task flag for
    /// each item, not whole selections. It returns the same tuple shape as taxtotalinvoice.
    /// </summary>
    public async Task<Tuple<decimal, bool, int?>> taxtotal(List<QuickEstimateItemSelection> q, Orders oo)
    {
       
        List<calcJustPartsSendData> items = new List<calcJustPartsSendData>();
        foreach (QuickEstimateItemSelection eii in q)
        {
            calcJustPartsSendData x = new calcJustPartsSendData()
            {
                 Price =  eii.Price,
                 Quantity =  eii.Quantity,
                 TaxCodeID =  eii.TaxCodeID,
                 TaxCodeValue =  eii.TaxCodeValue,
                 isTask =  eii.IsTask

            };
            items.Add(x);
        }
        calcJustPartsData args = new calcJustPartsData
        {
            orderid = oo.OrderID,
            q = items

        };

        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        calcJustPartsRetuData su = await (await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", args, options, cancellationToken)).Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);
        if (su.bo)
        {

            return new Tuple< decimal, bool, int? >(Convert.ToDecimal(su.fl), true, su.intt);
        }
        else
        {
            return new Tuple<decimal, bool, int?>(Convert.ToDecimal(su.fl), false, su.intt);
        }
      
    }


    /// <summary>
    /// Queries the fixed price for the given ID, which is sent as the jobid parameter. The endpoint
    /// may return null.
    /// </summary>
    public async Task<float?> fixedtotal(long ActivityItemID)
    {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        return await _httpClient.GetFromJsonAsync<float?>("/calculateJobFixedPrice?jobid=" + ActivityItemID, options, cancellationToken);
    }
    /// <summary>
    /// Being async void, this cannot be awaited, and callers do not see its completion or any
    /// exception. It disposes ObjectReference only if it is set.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
