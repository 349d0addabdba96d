/*
 * Shapes for contract cloning and searching. cloneContractsDataRet pairs a contract list with
 * optional clone settings. getContractsData carries the search filters, and getContractsDataRet
 * returns one page of contracts with pagen.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class cloneContractsDataRet
    {
        public List<Customers_Contracts> contrs { get; set; }
        public CloneContractSettings? clonesettings { get; set; }
    }

    public class getContractsDataRet
    {
        public List<Customers_Contracts> contrs { get; set; }
        public long pagen { get; set; }
    }

    public class getContractsData
    {
        public string? searchText { get; set; }
        public HierarchyDefinitions? hd { get; set; }
        public Customers_Contracts_Types? contypes { get; set; }
        public MiniCustomer? c { get; set; }
        public Activities_Items_Types? actty { get; set; }
        public int searchMode { get; set; }
        public int MaxResults { get; set; }
        /// <summary>
        /// Four independent date ranges follow (start, end, next bill and last bill), and each
        /// bound is nullable and may be left unset.
        /// </summary>
        public DateTime? startDateFrom { get; set; }
        public DateTime? startDateTo { get; set; }
        public DateTime? endDateFrom { get; set; }
        public DateTime? endDateTo { get; set; }
        public DateTime? nextBillFrom { get; set; }
        public DateTime? nextBillTo { get; set; }
        public DateTime? lastBillFrom { get; set; }
        public DateTime? lastBillTo { get; set; }
        /// <summary>
        /// searchExpiring and searchNotStarted are typed as nullable strings, not booleans.
        /// </summary>
        public string? searchExpiring { get; set; }
        public string? searchNotStarted { get; set; }
        public int? parentCustomerID { get; set; }
        /// <summary>
        /// Parent filters: a customer as an int and an asset as a Guid, both optional.
        /// </summary>
        public Guid? parentAssetID { get; set; }
        public int? pageNumber { get; set; }
    }
}
