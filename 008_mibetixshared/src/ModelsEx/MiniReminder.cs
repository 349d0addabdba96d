using System;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniReminder
    {
        public int ReminderItemID { get; set; }

        public string Subject { get; set; }

        public string CurrentRelatedItemName { get; set; }

        public DateTime? DueDate { get; set; }

        public string Priority { get; set; }

        public bool? IsCompleted { get; set; }

        public long? ActivityItemID { get; set; }

        public long? ServiceDateID { get; set; }

        public int? CustomerID { get; set; }

        public int? ContactID { get; set; }

        public long? StockID { get; set; }

        /// <summary>
        /// Asset ids are Guids, unlike the numeric ids of the other linked records.
        /// </summary>
        public Guid? AssetID { get; set; }

        public long? POID { get; set; }

        public long? PIID { get; set; }

        public long? CNID { get; set; }

        public long? OrderID { get; set; }

        public long? InvoiceID { get; set; }

        public long? ContractID { get; set; }
    }
}
