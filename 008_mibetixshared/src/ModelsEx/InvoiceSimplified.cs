/*
 * Flat invoice record: an ID, dates, customer and address text, posting flags and money totals,
 * plus spare slots of each basic type. It implements INotifyPropertyChanged, but every data member
 * is an auto-property, so assigning one raises nothing. A derived type that wants notifications
 * has to call OnPropertyChanged itself. Most members are nullable, so null marks a value that was
 * never supplied, as distinct from zero or false.
 */
using System;
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class InvoiceSimplified : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate into a local before testing it, so a handler removed on another
        /// thread between the test and the call cannot make the call fail on null. Because it is
        /// protected and virtual, derived types use it to raise or intercept change notifications.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged for the given name when at least one handler is attached, and
        /// does nothing when none is.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Not nullable, unlike most members here, so a newly built instance reports 0 rather than
        /// null until it is set.
        /// </summary>
        public Int64 InvoiceID { get; set; }
        public string UserDefinedID { get; set; }
        public DateTime? InvoiceDate { get; set; }

        public string CustomerName { get; set; }
        public int? CustomerTaxCodeID { get; set; }
        public string FullBillingAddress { get; set; }

        public string FullDeliveryAddress { get; set; }
        public Boolean? ReadyForPosting { get; set; }
        public Boolean? PostedToERP { get; set; }
        public string ERPInvoiceNumber { get; set; }
        public decimal? GROSS2 { get; set; }
        public decimal? AmountOutstanding { get; set; }
        public decimal? Gross { get; set; }
        public decimal? VAT { get; set; }
        public decimal? NET { get; set; }
        public string InvoiceTakenBy { get; set; }

        public DateTime? RequestedDate { get; set; }
        public DateTime? DeliveryDate { get; set; }

        public string BillingCity { get; set; }
        public string BillingState { get; set; }

        public string BillingZipCode { get; set; }


        public string LastUpdatedBy { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public string CreatedBy { get; set; }

        public string StatementMemo { get; set; }
        public string MessageDisplayed { get; set; }
        public int? CustomerID { get; set; }
        public decimal? CarriageNET { get; set; }
        public int? CarriageTaxCodeID { get; set; }
        public decimal? AmountReceived { get; set; }


        //--------------SPARE FIELDS -------->>

        public DateTime? SpareDate1 { get; set; }

        public DateTime? SpareDate2 { get; set; }

        public DateTime? SpareDatetime1 { get; set; }

        public DateTime? SpareDatetime2 { get; set; }

        public DateTime? SpareTime1 { get; set; }

        public DateTime? SpareTime2 { get; set; }

        public long? SpareNum1 { get; set; }

        public long? SpareNum2 { get; set; }


        public bool? SpareBool1 { get; set; }

        public bool? SpareBool2 { get; set; }

        public bool? SpareBool3 { get; set; }

        public bool? SpareBool4 { get; set; }

        public int? SpareDropDown1 { get; set; }

        public int? SpareDropDown2 { get; set; }
        public int? SpareDropDown3 { get; set; }

        public int? SpareDropDown4 { get; set; }

        public long? SpareNum3 { get; set; }

        public long? SpareNum4 { get; set; }

        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }

        /// <summary>
        /// Plain string; nothing in this class derives it from InvoiceDate, so whoever fills the
        /// record must set it.
        /// </summary>
        public string groupInvByMonthYear { get; set; }

        public string SpareDropDown1v { get; set; }

        public string SpareDropDown2v { get; set; }
        public string SpareDropDown3v { get; set; }
        public string SpareDropDown4v { get; set; }

        //-------------- <<  SPARE FIELDS 

    }


}
