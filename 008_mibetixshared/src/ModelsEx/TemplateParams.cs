/*
 * Bundles the settings and figures handed to a document template: layout choices, company and
 * sales details, and money totals as text. It also carries the amount and percentage remaining,
 * plus linked order, invoice, job, stages, change orders, country, page and units of measure.
 * There is no behaviour; every member is an auto-property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json.Serialization;

namespace mibetix.shared.ModelsEx
{
    public class TemplateParams
    {
        public TemplateParams(){}
        public long templateID { get; set; }
        public bool? useDefaultLogo { get; set; }
        public int? logoSize { get; set; }
        public int? logoSizeFooter { get; set; }
        public string fontStyle { get; set; }
        public int fontSize { get; set; }
        public string colourStyle { get; set; }
        public string paperSize { get; set; }

        public string? letterDescPr { get; set; } = "";
        public string companyName { get; set; }
        /// <summary>
        /// The money totals are strings, not numbers, and start as "0", so an unset total still
        /// reads as zero. Any arithmetic on them needs parsing first.
        /// </summary>
        public string SellingTotalOriginalInvoice { get; set; }="0";
        public string? SellingTotalOriginalInvoiceTax { get; set; } = "0";
        public string SellingTotalNoTax { get; set; } = "0";
        public string SellingTotal { get; set; } = "0";
        public string MarkupTotal { get; set; } = "0";
        public string VarianceTotal { get; set; } = "0";
        public string TaxTotal { get; set; } = "0";
        public string CostTotal { get; set; } = "0";

        public string SalesPerson {get; set; }
        public bool isInvoice {get; set; }

        public decimal amountRemaining { get; set; }

        /// <summary>
        /// Starts at 100 while amountRemaining starts at 0; nothing here keeps the two in step.
        /// </summary>
        public int percetageeRemaining { get; set; } = 100;
        public List<MiniInvoiceEstimateStages>? invStages { get; set; }

        /// <summary>
        /// order, invoice and job start as new empty objects and are non-null by default.
        /// invStages, changeOrders, compCountry, thePage and _Measures start null.
        /// </summary>
        public MiniOrder order { get; set; } = new MiniOrder();
        public MiniInvoice invoice { get; set; } = new MiniInvoice();
        public List<ChangeOrderSimplified>? changeOrders { get; set; }

        public Countries compCountry {get;set;}

        public Activities_Items job { get; set; } = new Activities_Items();

        public bool isSub {get;set; }

        public PageGen thePage {get;set;}
        public List<MiniUOM> _Measures { get;set; }
    }
}
