/*
 * Flat purchase-order record: an ID, dates, customer and supplier address text, posting flags,
 * payment-term and tax-code references, plus spare slots of each basic type. Every data member is
 * an auto-property, so assignments raise no PropertyChanged. Within the class, only
 * OnPropertyChanged, which derived types can call, and the private NotifyPropertyChanged send one.
 * Nullable members use null for values that were not supplied.
 */
using System;
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class PurchaseOrdersSimplified : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads the event into a local first, so a subscriber detaching on another thread between
        /// the null test and the call cannot cause a null dereference.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Non-nullable, so it reads 0 on a new instance until assigned.
        /// </summary>
        public Int64 PurchaseOrderID { get; set; }
        public string UserDefinedID { get; set; }
        public DateTime? OrderDate { get; set; }

        public string CustomerName { get; set; }
        public string FullBillingAddress { get; set; }
        public string SupplierAddress { get; set; }
        public Boolean? ReadyForPosting { get; set; }
        public Boolean? PostedToERP { get; set; }
        public string ERPOrderNumber { get; set; }
        public string CurrentPaymentTerm { get; set; }
        /// <summary>
        /// The payment-term references are long?, while the tax-code references below are int?, so
        /// copying an ID from the first kind into the second needs an explicit conversion.
        /// </summary>
        public long? PaymentTermID { get; set; }

        public long? CustomerPaymentTermID { get; set; }

        public string SupplierRef { get; set; }

        public string OverallTaxCode { get; set; }
        public int? DefaultTaxCodeID { get; set; }
        public int? CustomerTaxCodeID { get; set; }
        public string OrderTakenBy { get; set; }

        public DateTime? RequestedDate { get; set; }
        public DateTime? DeliveryDate { get; set; }

        public string BillingCity { get; set; }
        public string BillingState { get; set; }

        public string BillingZipCode { get; set; }

        public string SupplierCity { get; set; }
        public string SupplierState { get; set; }

        public string SupplierZipCode { get; set; }




        public string LastUpdatedBy { get; set; }

        public DateTime? UpdatedDate { get; set; }








        public string CreatedBy { get; set; }

        public string StatementMemo { get; set; }
        public string MessageDisplayed { get; set; }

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
        /// Spelled differently from the invoice record's grouping member, so anything that binds or
        /// maps by member name must use this exact name; nothing here computes it from OrderDate.
        /// </summary>
        public string groupByMonthYear { get; set; }

        /// <summary>
        /// Sits between the spare-field markers but is an ordinary nullable total like the other
        /// members.
        /// </summary>
        public decimal? Gross { get; set; }


        //-------------- <<  SPARE FIELDS 

    }


}
