/*
 * Filters and result page for sales change-order searches; the filter fields match the
 * sales-invoice search except that invoiceID and isMins are absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class salesChangeOrdersGetDataRet
    {
        /// <summary>
        /// One page of ChangeOrderSimplified rows, returned together with pagen as a long.
        /// </summary>
        public List<ChangeOrderSimplified> changeorder { get; set; }
        public long pagen { get; set; }
    }

    public class salesChangeOrdersGetData
    {
        public string? searchText { get; set; }
        public HierarchyDefinitions? hd { get; set; }
        public List<Regions>? regions { get; set; }
        public int searchMode { get; set; }
        public DateTime? from { get; set; }
        public DateTime? to { get; set; }
        public int MaxResults { get; set; }
        public bool showTotals { get; set; }
        public int? parentCustomerID { get; set; }
        public int? pageNumber { get; set; }
    }
}
