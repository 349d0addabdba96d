/*
 * Models a quote whose money totals are computed on read from its Quotes_Items collection. Net
 * sums price times quantity over chargeable lines, VAT applies each such line's tax code
 * percentage, and Gross adds the two. Cost totals sum per-line cost fields. Line items call
 * UpdateQuoteTotals after edits so bound views re-read the totals, and display helpers read the
 * first activity item.
 */
using mibetix.shared.ModelsAuthCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using mibetix.shared.Helpers;

namespace mibetix.shared.ModelsCore;

public class Quotes : INotifyPropertyChanged
{
    public long ActivityQuoteID { get; set; }

    public DateTime QuoteDate { get; set; }

    public string ERPRef { get; set; }

    public DateTime? QuoteExpiry { get; set; }

    public long? SalesOrderID { get; set; }

    public string ERPQuoteNumber { get; set; }

    public DateTime? UpdatedDate { get; set; }

    public bool? PostedToERP { get; set; }

    public Guid? ERPRef2 { get; set; }

    public virtual ICollection<Activities_Items> Activities_Items { get; set; } = new List<Activities_Items>();

    public virtual ICollection<Quotes_Items> Quotes_Items { get; set; } = new List<Quotes_Items>();

    public virtual Orders SalesOrder { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
    }


    /// <summary>
    /// Returns the project alias of the first activity item, or an empty string when there are no
    /// items, no project, or any exception while walking the navigation chain.
    /// </summary>
    public string ProjectSortableName
    {
        get
        {
            try
            {
                if (this.Activities_Items.Any())
                {
                    var item = this.Activities_Items.FirstOrDefault();
                    if (item.Activity.Project != null)
                    {
                        return item.Activity.Project.Alias;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
    public decimal VAT
    {
        get
        {
            // A null or empty item list gives zero; Gross, TotalCosts and Net open with the same
            // guard.
            if (this.Quotes_Items == null || this.Quotes_Items.Count < 1)
                return decimal.Zero;

            decimal vat = 0;

            foreach (var item1 in this.Quotes_Items)
            {
                // A null NonChargeable counts as chargeable, so VAT covers the same lines as Net.
                if (item1.NonChargeable == null || item1.NonChargeable == false)
                {
                    decimal itemvat = 0;
                    // Lines without a loaded tax code or rate add zero; 2 × 50.00 at rate 20 adds
                    // 100 × 20 / 100 = 20.
                    if (item1.TaxCodes != null)
                    {
                        if (item1.TaxCodes.value.HasValue)
                        {
                            itemvat = item1.ItemPrice * item1.Quantity;
                            itemvat = (itemvat * item1.TaxCodes.value.Value) / 100;
                        }
                    }
                    vat = vat + itemvat;
                }
            }

            return vat;
        }
    }
    public decimal Gross
    {
        get
        {
            if (this.Quotes_Items == null || this.Quotes_Items.Count < 1)
                return decimal.Zero;

            return this.Net + this.VAT;
        }
    }
    /// <summary>
    /// Covers all lines, chargeable or not. A null CostForCalculation adds nothing, and on-order
    /// lines not fully received add zero through that property.
    /// </summary>
    public decimal TotalCosts
    {
        get
        {
            if (this.Quotes_Items == null || this.Quotes_Items.Count < 1)
                return decimal.Zero;

            decimal cost = 0;
            foreach (var item in this.Quotes_Items)
            {
                if (item.CostForCalculation != null)
                {
                    cost = cost + (item.CostForCalculation.Value * item.Quantity);
                }
            }

            return cost;
        }
    }
    public decimal Net
    {
        get
        {
            if (this.Quotes_Items == null || this.Quotes_Items.Count < 1)
                return decimal.Zero;

            // The filter keeps lines whose NonChargeable is not true: 2 × 5 (null), 1 × 10 (false)
            // and 3 × 4 (true) give 10 + 10 = 20.
            return this.Quotes_Items.Where(q => (q.NonChargeable != null && q.NonChargeable == false || q.NonChargeable == null)).Sum(q => ((q.ItemPrice) * (q.Quantity)));
        }
    }
    public decimal AllItemsSellingTotal
    {
        get
        {
            if (this.Quotes_Items == null || this.Quotes_Items.Any() == false)
                return decimal.Zero;

            // Unlike Net, this includes non-chargeable lines and rounds the sum of SellingTotal to
            // two places.
            return Math.Round(this.Quotes_Items.Sum(q => ((q.SellingTotal))), 2);
        }
    }
    /// <summary>
    /// Adds ItemCost per unit as stored, without multiplying by quantity; null and zero costs are
    /// skipped.
    /// </summary>
    public decimal? AllItemsCostTotalTraceable
    {
        get
        {
            if (this.Quotes_Items == null || this.Quotes_Items.Any() == false)
                return 0;

            decimal? cost = 0;

            foreach (var q in this.Quotes_Items)
            {
                if (q.ItemCost != null && q.ItemCost != 0)
                {
                    cost = cost + q.ItemCost;
                }
            }

            return cost;
        }
    }
    /// <summary>
    /// Adds each line's quantity-based CostTotal; an empty list gives 0 rather than null.
    /// </summary>
    public decimal? AllItemsCostTotal
    {
        get
        {
            if (this.Quotes_Items == null || this.Quotes_Items.Any() == false)
                return 0;

            decimal? cost = 0;

            foreach (var q in this.Quotes_Items)
            {
                if (q.CostTotal != null && q.CostTotal != 0)
                {
                    cost = cost + q.CostTotal;
                }
            }

            return cost;
        }
    }
    /// <summary>
    /// A null collection or an empty one both give an empty string; otherwise the first item's
    /// reference is returned.
    /// </summary>
    public string ActiVityItemID
    {
        get
        {
            if (this.Activities_Items != null)
            {
                if (this.Activities_Items.Count > 0)
                {
                    var item = this.Activities_Items.First();
                    return item.UserDefinedReference;
                }
            }
            else
            {
                return string.Empty;
            }

            return "";
        }
    }
    public DateTime ActiVityItemScheduledDate
    {
        get
        {
            // Falls back to QuoteDate for an empty collection, and also when the first item has no
            // scheduled date.
            if (this.Activities_Items != null && !this.Activities_Items.Any())
                return this.QuoteDate;

            var item = this.Activities_Items.First();
            if (item.ScheduledDate == null)
            {
                return this.QuoteDate;
            }

            return item.ScheduledDate.Value;
        }
    }

    /// <summary>
    /// Called by line items after price, quantity or cost edits, so both the money and the cost
    /// columns refresh.
    /// </summary>
    internal void UpdateQuoteTotals()
    {
        this.OnPropertyChanged("Net");
        this.OnPropertyChanged("Gross");
        this.OnPropertyChanged("AllItemsSellingTotal");
        this.OnPropertyChanged("AllItemsCostTotal");
        this.OnPropertyChanged("VAT");
        this.OnPropertyChanged("TotalCosts");
    }
}
