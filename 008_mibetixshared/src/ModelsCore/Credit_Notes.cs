/*
 * Holds one credit note's header data, addresses and related records, and derives display strings
 * and totals from them. Line items in Credit_Note_Items feed NET2 and the VAT getters. Carriage is
 * added through CarriageNet and its tax code, and GROSS2 combines net, VAT and carriage. For each
 * line item without its own tax rate, VAT2 reads the company's ID, country and a tax flag from
 * per-user storage: AppContext3 under Blazor, otherwise the AppContext2 session. The Companies
 * overloads take those values from a passed company instead. Some setters and the item-reordering
 * helpers raise PropertyChanged; the plain auto-properties do not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;
using System.Security.Claims;

namespace mibetix.shared.ModelsCore
{
    public class Credit_Notes : INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The sign matters to UserDefinedID: a negative ID displays as "New" and zero as an empty
        /// string.
        /// </summary>
        public long CreditNoteID { get; set; }
        public string BillingPostalName { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingAddress3 { get; set; }
        public string BillingAddress4 { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZipCode { get; set; }
        public string BillingCountry { get; set; }
        public string PostalName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public bool UseBillingAddress { get; set; }
        public string CustomerDocNo { get; set; }
        public DateTime DeliveryDate { get; set; }
        public Nullable<DateTime> OrderDate { get; set; }
        public DateTime RequestedDate { get; set; }
        public Nullable<DateTime> InvoiceDate { get; set; }
        public int Status { get; set; }
        public Nullable<int> InvoiceNo { get; set; }
        public int PaymentTermDays { get; set; }
        /// <summary>
        /// These are stored amounts; the NET2, VAT2 and GROSS2 getters compute their own values
        /// from the items and carriage instead of reading them.
        /// </summary>
        public decimal Net { get; set; }
        public decimal VAT { get; set; }
        public decimal Gross { get; set; }
        public string Note { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string LastUpdatedBy { get; set; }
        public string CreatedBy { get; set; }
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public string ERPInvoiceNumber { get; set; }
        public string InvoiceTakenBy { get; set; }
        /// <summary>
        /// Null means no carriage: CarriageVAT and CarriageGross return 0, and GROSS2 adds nothing
        /// for it.
        /// </summary>
        public Nullable<decimal> CarriageNet { get; set; }
        public string CarriageConsignmentNumber { get; set; }
        public Nullable<bool> InActive { get; set; }
        public string UserDefinedReference { get; set; }
        /// <summary>
        /// Backing value for IsReadyToPost, where null reads as false.
        /// </summary>
        public Nullable<bool> ReadyForPosting { get; set; }
        public Nullable<bool> PostedToERP { get; set; }
        public Nullable<System.Guid> ERPRef { get; set; }
        /// <summary>
        /// OverallTaxCode treats null and 0 alike as no customer.
        /// </summary>
        public Nullable<int> CustomerID { get; set; }
        public Nullable<int> DefaultTaxCodeID { get; set; }
        /// <summary>
        /// When this is set, CarriageTaxCode must be loaded too, since the VAT getters read its
        /// value without a null check.
        /// </summary>
        public Nullable<int> CarriageTaxCodeID { get; set; }
        public decimal OriginalSaleAmount { get; set; }
        public decimal CreditedAmount { get; set; }
        public Nullable<long> Sales_InvoiceID { get; set; }
        public Nullable<long> Purchase_InvoiceID { get; set; }
        public bool IsPurchase { get; set; }
        public Nullable<DateTime> SpareDate1 { get; set; }
        public Nullable<DateTime> SpareDate2 { get; set; }
        public Nullable<DateTime> SpareDatetime1 { get; set; }
        public Nullable<DateTime> SpareDatetime2 { get; set; }
        public Nullable<DateTime> SpareTime1 { get; set; }
        public Nullable<DateTime> SpareTime2 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        public Nullable<bool> IsComplete { get; set; }
        public Nullable<long> PaymentID { get; set; }
        public Nullable<long> PaymentTermID { get; set; }
        public Nullable<int> ProjectID { get; set; }
        public Nullable<double> Longitude { get; set; }
        public Nullable<double> Latitude { get; set; }
        public async ValueTask DisposeAsync()
        {
        }

        public async void Dispose()
        {
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }


        public string UserDefinedID
        {
            // Prefers the user's own reference; otherwise the ID decides. For example, with
            // reference null, ID -5 gives "New", ID 42 gives "42" and ID 0 gives an empty string.
            get
            { return !string.IsNullOrEmpty(this.UserDefinedReference) ? this.UserDefinedReference : (this.CreditNoteID < 0 ? "New" : (this.CreditNoteID != 0 ? this.CreditNoteID.ToString() : "")); }
            // Writes straight to UserDefinedReference, so setting null or empty makes the getter
            // fall back to the ID.
            set
            {
                this.UserDefinedReference = value;
                OnPropertyChanged("UserDefinedID");
            }
        }

        public string DocNo
        {
            get { return this.CustomerDocNo; }
        }

        public bool IsReadyToPost
        {
            get { return ReadyForPosting.GetValueOrDefault(); }
            set
            {
                if (value == false)
                {
                    ReadyForPosting = false;
                }
                OnPropertyChanged("IsReadyToPost");
            }
        }

        


        /// <summary>
        /// Keeps the per-nominal-code totals in step with a line item's net: it adds item.Net when
        /// itemIsDeleted is false and subtracts it when true. Items without a nominal code are
        /// ignored, and if no nominal row with that code exists nothing changes. Example: a row
        /// Total of 50 with a deleted item Net of 20 leaves 30.
        /// </summary>
        public void UpdateNominals(Credit_Note_Items creditNoteItem, bool itemIsDeleted)
        {
            if (!creditNoteItem.NominalCodeID.HasValue) return;

            // If several rows share the code, only the first one found is adjusted.
            var nominalItem = this.Credit_Notes_Nominals.FirstOrDefault(x => x.NominalCodeID == creditNoteItem.NominalCodeID);
            if (nominalItem != null)
            {
                if (itemIsDeleted)
                {
                    nominalItem.Total -= creditNoteItem.Net;
                }
                else
                {
                    nominalItem.Total += creditNoteItem.Net;
                }
            }
        }

        

        /// <summary>
        /// Swaps this item's ItemIndex with the one after it in ItemIndex order, so the order
        /// changes without renumbering the other items. Being async void, it returns to the caller
        /// at the await and the swap happens once the sort finishes; callers cannot await it.
        /// </summary>
        internal async void MoveItemDown(Credit_Note_Items creditNoteItem)
        {
            if (creditNoteItem != null)
            {
                // Sorted copy built on the thread pool; items with a null ItemIndex sort first.
                var items = await Task.Run<List<Credit_Note_Items>>(() => { return this.Credit_Note_Items.OrderBy(x => x.ItemIndex).ToList(); });
                // List.IndexOf uses Equals, so the argument must be an item of this note or equal
                // to one; otherwise the result is -1 and nothing moves.
                var currentIndex = items.IndexOf(creditNoteItem);

                if (currentIndex != -1)
                {
                    // The last item has nothing below it, so it stays put. Example: with indexes
                    // 1, 2, 3 and the item at 2, the item takes 3 and its neighbour takes 2.
                    if (currentIndex != items.Count - 1)
                    {
                        var nextIndex = currentIndex + 1;
                        var nextItem = items[nextIndex];
                        int? nextItemIndex = nextItem.ItemIndex;
                        nextItem.ItemIndex = creditNoteItem.ItemIndex;
                        creditNoteItem.ItemIndex = nextItemIndex;

                        // Raised under the collection's name so views bound to the items learn
                        // that the order changed.
                        OnPropertyChanged("Credit_Note_Items");
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of MoveItemDown: swaps ItemIndex with the previous item in ItemIndex order, with
        /// the same async void timing.
        /// </summary>
        internal async void MoveItemUp(Credit_Note_Items creditNoteItem)
        {
            if (creditNoteItem != null)
            {
                var items = await Task.Run<List<Credit_Note_Items>>(() => { return this.Credit_Note_Items.OrderBy(x => x.ItemIndex).ToList(); });
                var currentIndex = items.IndexOf(creditNoteItem);

                if (currentIndex != -1)
                {
                    // The first item has nothing above it, so it stays put.
                    if (currentIndex != 0)
                    {
                        var nextIndex = currentIndex - 1;
                        var nextItem = items[nextIndex];
                        int? nextItemIndex = nextItem.ItemIndex;
                        nextItem.ItemIndex = creditNoteItem.ItemIndex;
                        creditNoteItem.ItemIndex = nextItemIndex;

                        OnPropertyChanged("Credit_Note_Items");
                    }
                }
            }
        }

        /// <summary>
        /// Sum of every line item's Net, excluding carriage; 0 for an empty collection.
        /// </summary>
        public decimal NET2
        {
            get
            {
                decimal result = 0;

                if (this.Credit_Note_Items.Count > 0)
                {
                    foreach (var item in this.Credit_Note_Items)
                    {
                        result = result + item.Net;
                    }
                }

                return result;
            }
        }
        /// <summary>
        /// Wraps CarriageNet so an edit through binding raises its own notification and then runs
        /// UpdateTotals.
        /// </summary>
        public Nullable<decimal> CarriageNet2
        {
            get
            {
                return CarriageNet;
            }
            set
            {
                CarriageNet = value;
                OnPropertyChanged("CarriageNet2");
                UpdateTotals();
            }
        }

        /// <summary>
        /// Returns the customer's tax code, or null when there is no customer (CustomerID null or
        /// 0) or the customer has no tax code ID. Customer must be loaded whenever CustomerID is
        /// non-zero, since it is dereferenced without a check.
        /// </summary>
        public TaxCodes OverallTaxCode
        {
            get
            {
                if (this.CustomerID != null && this.CustomerID != 0)
                {
                    if (Customer.TaxCodeID != null && Customer.TaxCodeID != 0)
                    {
                        return Customer.TaxCode;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// VAT for the whole note, line items plus carriage, recomputed on every read.
        /// </summary>
        public decimal VAT2
        {
            get
            {
                decimal result = 0;

                if (this.Credit_Note_Items.Count > 0)
                {
                    foreach (var item in this.Credit_Note_Items)
                    {
                        // An item whose own tax code has a rate contributes its stored VAT. Any
                        // other item falls back to the customer's overall rate, which needs the
                        // company settings read below. A non-null TaxCodesID requires TaxCodes to
                        // be loaded.
                        if (item.TaxCodesID == null || item.TaxCodes.value == null)
                        {
                            byte[] data = new byte[500];
                            // Settings come from AppContext3 under Blazor and from the AppContext2
                            // session otherwise; each value is stored as UTF-8 bytes.
                            if (AppContext3.isBlazor)
                            {
                                AppContext3.Current.TryGetValue("CompanyID", out data);
                            }
                            else
                            {
                                AppContext2.Current.Session.TryGetValue("CompanyID", out data);
                            }

                            // CompanyID must be present and numeric in the store before this runs;
                            // otherwise decoding or conversion throws.
                            long companyID = Convert.ToInt64(Encoding.UTF8.GetString(data));

                            byte[] data3 = new byte[500];
                            if (AppContext3.isBlazor)
                            {
                                AppContext3.Current.TryGetValue("CompanyCountry", out data3);
                            }
                            else
                            {
                                AppContext2.Current.Session.TryGetValue("CompanyCountry", out data3);
                            }

                            // The stored country text is deserialized by CountryXMLHelper for its
                            // CountryID, once per fallback item.
                            Countries companyCountry = CountryXMLHelper.deserializeCountries(Encoding.UTF8.GetString(data3));

                            byte[] data2 = new byte[500];
                            if (AppContext3.isBlazor)
                            {
                                AppContext3.Current.TryGetValue("enTEX", out data2);
                            }
                            else
                            {
                                AppContext2.Current.Session.TryGetValue("enTEX", out data2);
                            }

                            bool? enTEX = null;
                            // A missing or empty enTEX entry counts as false; otherwise the text
                            // must parse as a boolean such as "True".
                            if (data2 != null && data2.Length != 0)
                            {
                                enTEX = Convert.ToBoolean(Encoding.UTF8.GetString(data2));
                            }
                            else
                            {
                                enTEX = false;
                            }

                            // For CountryID 3 with enTEX off, an item with no Stock or with
                            // StockType 1 gets no fallback VAT; with enTEX on, every such item is
                            // taxed.
                            if (companyCountry.CountryID == 3)
                            {
                                if (enTEX == null || enTEX == false)
                                {
                                    if (item.Stock == null || item.Stock.StockType == 1)
                                    {
                                        continue;
                                    }
                                }
                            }

                            // The fallback rate is a percentage from OverallTaxCode, or 0 when
                            // there is none. Example: quantity 2 at price 10 with a rate of 20
                            // adds 20 × 0.2 = 4.
                            decimal taxamount = (this.OverallTaxCode?.value != null ? this.OverallTaxCode.value.Value : 0);
                            // This uses Quantity × ItemPrice, not item.Net.
                            decimal netamt = item.Quantity * item.ItemPrice;
                            result = result + (netamt * (taxamount / 100));
                        }
                        else
                        {
                            result = result + item.VAT;
                        }

                    }
                }

                // Carriage VAT is added only when the carriage amount, its tax code ID and that
                // code's rate are all present; for example, carriage 15 at rate 20 adds 3.
                if (this.CarriageNet != null)
                {
                    if (this.CarriageTaxCodeID != null)
                    {
                        if (this.CarriageTaxCode.value != null)
                        {
                            decimal taxamount = this.CarriageTaxCode.value.Value;
                            result = result + (this.CarriageNet.Value * (taxamount / 100));
                        }
                    }
                }

                return result;
            }
        }

        public decimal GROSS2
        {
            get
            {
                // Example: NET2 of 100, VAT2 of 23 (items 20 plus carriage 3) and carriage of 15
                // give 138.
                return this.VAT2 + this.NET2 + (this.CarriageNet == null ? 0 : this.CarriageNet.Value);
            }
        }

        public decimal CarriageVAT
        {
            get
            {
                // Uses the same rule VAT2 applies to carriage, returning 0 when any part is
                // missing.
                if (this.CarriageNet != null && this.CarriageTaxCodeID != null && this.CarriageTaxCode.value != null)
                {
                    return this.CarriageNet.Value * (this.CarriageTaxCode.value.Value / 100);
                }
                else
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Example: carriage 15 at rate 20 gives 15 + 3 = 18.
        /// </summary>
        public decimal CarriageGross
        {
            get
            {
                if (this.CarriageNet != null)
                {
                    return this.CarriageNet.Value + this.CarriageVAT;
                }
                else
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Evaluates each derived total in turn through its getter; each value is held in a local
        /// that the next step overwrites.
        /// </summary>
        public void UpdateTotals()
        {
            var tmp = this.CarriageGross;
            tmp = this.CarriageVAT;
            tmp = this.NET2;
            tmp = this.VAT2;
            tmp = this.GROSS2;
        }


        /// <summary>
        /// Builds a space-separated one-line billing address. Every comma is then stripped,
        /// including any inside the field values, and the trailing space is kept.
        /// </summary>
        public string FullBillingAddressForExport
        {
            get
            {
                string finalAddress = "";
                finalAddress += string.IsNullOrEmpty(this.BillingPostalName) ? "" : this.BillingPostalName + " ";
                finalAddress += string.IsNullOrEmpty(this.BillingAddress1) ? "" : this.BillingAddress1 + " ";
                finalAddress += string.IsNullOrEmpty(this.BillingAddress2) ? "" : this.BillingAddress2 + " ";
                finalAddress += string.IsNullOrEmpty(this.BillingAddress3) ? "" : this.BillingAddress3 + " ";
                // The comma after BillingAddress4 is removed by the Replace below, leaving a plain
                // space.
                finalAddress += string.IsNullOrEmpty(this.BillingAddress4) ? "" : this.BillingAddress4 + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingCity) ? "" : this.BillingCity + " ";
                finalAddress += string.IsNullOrEmpty(this.BillingState) ? "" : this.BillingState + " ";
                finalAddress += string.IsNullOrEmpty(this.BillingZipCode) ? "" : this.BillingZipCode + " ";
                finalAddress += string.IsNullOrEmpty(this.BillingCountry) ? "" : this.BillingCountry + " ";
                finalAddress = finalAddress.Replace(",", "");
                return finalAddress;
            }
        }

        /// <summary>
        /// Delivery counterpart of FullBillingAddressForExport, with the same comma stripping and
        /// trailing space.
        /// </summary>
        public string FullDeliveryAddressForExport
        {
            get
            {
                string finalAddress = "";
                finalAddress += string.IsNullOrEmpty(this.PostalName) ? "" : this.PostalName + " ";
                finalAddress += string.IsNullOrEmpty(this.Address1) ? "" : this.Address1 + " ";
                finalAddress += string.IsNullOrEmpty(this.Address2) ? "" : this.Address2 + " ";
                finalAddress += string.IsNullOrEmpty(this.Address3) ? "" : this.Address3 + " ";
                finalAddress += string.IsNullOrEmpty(this.Address4) ? "" : this.Address4 + " ";
                finalAddress += string.IsNullOrEmpty(this.City) ? "" : this.City + " ";
                finalAddress += string.IsNullOrEmpty(this.State) ? "" : this.State + " ";
                finalAddress += string.IsNullOrEmpty(this.ZipCode) ? "" : this.ZipCode + " ";
                finalAddress += string.IsNullOrEmpty(this.Country) ? "" : this.Country + " ";
                finalAddress = finalAddress.Replace(",", "");
                return finalAddress;
            }
        }

        /// <summary>
        /// Puts one non-empty field per line. Trim drops the trailing line break when Country is
        /// empty; TrimEnd(',') then removes only commas at the very end.
        /// </summary>
        public string FullDeliveryMultiLineAddress
        {
            get
            {
                string finalAddress = "";
                finalAddress += string.IsNullOrEmpty(this.PostalName) ? "" : this.PostalName + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.Address1) ? "" : this.Address1 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.Address2) ? "" : this.Address2 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.Address3) ? "" : this.Address3 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.Address4) ? "" : this.Address4 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.City) ? "" : this.City + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.State) ? "" : this.State + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.ZipCode) ? "" : this.ZipCode + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.Country) ? "" : this.Country;
                finalAddress = finalAddress.Trim().TrimEnd(',');
                return finalAddress;
            }
        }

        /// <summary>
        /// Comma-separated one-line form. Example: name "A" and city "B" build "A, B, ", which Trim
        /// and TrimEnd(',') reduce to "A, B".
        /// </summary>
        public string FullBillingAddress
        {
            get
            {
                string finalAddress = "";
                finalAddress += string.IsNullOrEmpty(this.BillingPostalName) ? "" : this.BillingPostalName + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingAddress1) ? "" : this.BillingAddress1 + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingAddress2) ? "" : this.BillingAddress2 + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingAddress3) ? "" : this.BillingAddress3 + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingAddress4) ? "" : this.BillingAddress4 + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingCity) ? "" : this.BillingCity + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingState) ? "" : this.BillingState + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingZipCode) ? "" : this.BillingZipCode + ", ";
                finalAddress += string.IsNullOrEmpty(this.BillingCountry) ? "" : this.BillingCountry + ", ";
                finalAddress = finalAddress.Trim().TrimEnd(',');
                return finalAddress;
            }
        }

        /// <summary>
        /// Nothing is trimmed here, so an empty BillingCountry leaves a trailing line break.
        /// </summary>
        public string FullBillingMultiLineAddress
        {
            get
            {
                string finalAddress = "";
                finalAddress += string.IsNullOrEmpty(this.BillingPostalName) ? "" : this.BillingPostalName + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingAddress1) ? "" : this.BillingAddress1 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingAddress2) ? "" : this.BillingAddress2 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingAddress3) ? "" : this.BillingAddress3 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingAddress4) ? "" : this.BillingAddress4 + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingCity) ? "" : this.BillingCity + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingState) ? "" : this.BillingState + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingZipCode) ? "" : this.BillingZipCode + Environment.NewLine;
                finalAddress += string.IsNullOrEmpty(this.BillingCountry) ? "" : this.BillingCountry;
                return finalAddress;
            }
        }

        /// <summary>
        /// Delivery counterpart of FullBillingAddress, trimmed the same way.
        /// </summary>
        public string FullDeliveryAddress
        {
            get
            {
                string finalAddress = "";
                finalAddress += string.IsNullOrEmpty(this.PostalName) ? "" : this.PostalName + ", ";
                finalAddress += string.IsNullOrEmpty(this.Address1) ? "" : this.Address1 + ", ";
                finalAddress += string.IsNullOrEmpty(this.Address2) ? "" : this.Address2 + ", ";
                finalAddress += string.IsNullOrEmpty(this.Address3) ? "" : this.Address3 + ", ";
                finalAddress += string.IsNullOrEmpty(this.Address4) ? "" : this.Address4 + ", ";
                finalAddress += string.IsNullOrEmpty(this.City) ? "" : this.City + ", ";
                finalAddress += string.IsNullOrEmpty(this.State) ? "" : this.State + ", ";
                finalAddress += string.IsNullOrEmpty(this.ZipCode) ? "" : this.ZipCode + ", ";
                finalAddress += string.IsNullOrEmpty(this.Country) ? "" : this.Country + ", ";
                finalAddress = finalAddress.Trim().TrimEnd(',');
                return finalAddress;
            }
        }

        /// <summary>
        /// The collections start as empty lists so NET2, VAT2 and UpdateNominals work on a new note
        /// whose related records are not loaded.
        /// </summary>
        public virtual ICollection<Credit_Note_Items> Credit_Note_Items { get; set; } = new List<Credit_Note_Items>();
        public virtual TaxCodes CarriageTaxCode { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual TaxCodes DefaultTaxCode { get; set; }
        public virtual ICollection<Credit_Notes_Nominals> Credit_Notes_Nominals { get; set; } = new List<Credit_Notes_Nominals>();
        public virtual Received_Payments Payment { get; set; }
        public virtual Payment_Terms PaymentTerm { get; set; }
        public virtual Projects Project { get; set; }
        public virtual Purchase_Invoices Purchase_Invoice { get; set; }
        public virtual Sales_Invoices Sales_Invoice { get; set; }
        public virtual ICollection<Documents> Documents { get; set; } = new List<Documents>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public virtual ICollection<HistoryNotes> HistoryNotes { get; set; } = new List<HistoryNotes>();
        public virtual ICollection<Reminders> Reminders { get; set; } = new List<Reminders>();

        public string CustSuppLabel
        {
            get
            {
                return null;
            }
        }


        public Nullable<decimal> GetCarriageNet2(Companies c)
        {
            return this.CarriageNet;
        }
        /// <summary>
        /// Stores the carriage amount, then raises notifications and recomputes totals against c
        /// through UpdateTotals(c).
        /// </summary>
        public void SetCarriageNet2(Companies c, decimal value)
        {
            this.CarriageNet = value;
            this.GetCarriageNet2(c);
            UpdateTotals(c);
        }

        /// <summary>
        /// Performs the same calculation as VAT2, but takes the country and tax flag from
        /// c.CountryID and c.EnableTexasTax instead of the session store, so it needs no per-user
        /// context. Example: an item with no tax rate, c.CountryID 3, EnableTexasTax null and no
        /// Stock adds nothing.
        /// </summary>
        public decimal GetVAT2(Companies c)
        {
            decimal result = 0;

            if (this.Credit_Note_Items.Count > 0)
            {
                foreach (var item in this.Credit_Note_Items)
                {
                    if (item.TaxCodesID == null || item.TaxCodes.value == null)
                    {
                        if (c.CountryID == 3)
                        {
                            if (c.EnableTexasTax == null || c.EnableTexasTax == false)
                            {
                                if (item.Stock == null || item.Stock.StockType == 1)
                                {
                                    continue;
                                }
                            }
                        }

                        decimal taxamount = (this.OverallTaxCode?.value != null ? this.OverallTaxCode.value.Value : 0);
                        decimal netamt = item.Quantity * item.ItemPrice;
                        result = result + (netamt * (taxamount / 100));
                    }
                    else
                    {
                        result = result + item.VAT;
                    }

                }
            }

            if (this.CarriageNet != null)
            {
                if (this.CarriageTaxCodeID != null)
                {
                    if (this.CarriageTaxCode.value != null)
                    {
                        decimal taxamount = this.CarriageTaxCode.value.Value;
                        result = result + (this.CarriageNet.Value * (taxamount / 100));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds GetVAT2(c), NET2 and the carriage amount, treating null carriage as 0.
        /// </summary>
        public decimal GetGROSS2(Companies c)
        {
            return this.GetVAT2(c) + this.NET2 + (this.CarriageNet == null ? 0 : this.CarriageNet.Value);
        }


        /// <summary>
        /// Notifies for carriage gross, carriage VAT and NET2, then computes VAT and gross against
        /// c.
        /// </summary>
        public void UpdateTotals(Companies c)
        {
            OnPropertyChanged("CarriageGross");
            OnPropertyChanged("CarriageVAT");
            OnPropertyChanged("NET2");
            GetVAT2(c);
            GetGROSS2(c);
        }


    }

}
