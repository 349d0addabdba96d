/*
 * Value holders for change-order calls, each grouping what one call carries. Examples are an order
 * ID with gross, cost and three line-item flags; a simplified change order with its item list;
 * search paging with bundle filters; or a change ID with bringCats and bringItems flags. None of
 * them hold logic.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Json;
using mibetix.shared.Services;

namespace mibetix.shared.ModelsCore
{
    public class changeOrdersToPost
    {
        public long orderID { get; set; }
        public bool? invoiceReadyToPost { get; set; }
        /// <summary>
        /// oneLItem, allLItem and categoryLItem are three separate bools, so nothing here stops
        /// more than one from being true.
        /// </summary>
        public bool oneLItem { get; set; }
        public bool allLItem { get; set; }
        public bool categoryLItem { get; set; }
        public decimal gross { get; set; }
        public decimal cost { get; set; }
    }

    public class changeOrdersVAT2Data
    {
        public ChangeOrderSimplified invs { get; set; }
        public Countries country { get; set; }
        public List<Change_Order_Items> Inv { get; set; }
        public bool? enTEX { get; set; }
    }

    /// <summary>
    /// Has the same invs and Inv members as changeOrdersVAT2Data, but no country or enTEX.
    /// </summary>
    public class changeOrdersNET2Data
    {
        public ChangeOrderSimplified invs { get; set; }
        public List<Change_Order_Items> Inv { get; set; }
    }

    public class searchChangeOrdersBundleItems
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        /// <summary>
        /// bundleGroup and countCats are nullable and stay null when not sent, while
        /// ChangeOrderCatID is a plain long that defaults to 0.
        /// </summary>
        public Guid? bundleGroup { get; set; }
        public long ChangeOrderCatID { get; set; }
        public int? countCats { get; set; }
    }

    public class changeOrdersCSNoForms
    {
        public Change_Orders ai { get; set; }
        public string projectName { get; set; }
        public bool bringCats { get; set; }
        public bool bringItems { get; set; }
        public long invoiceID { get; set; }
    }

    public class clonesalesChangeOrdersData
    {
        public ChangeOrderSimplified change { get; set; }
        public CloneInvoiceSettings cloneInvSet { get; set; }
    }

    public class createChangeOrdersItemsUpdatechangeData
    {
        public long changeID { get; set; }
        public bool bringCats { get; set; }
        public bool bringItems { get; set; }
    }
 }
