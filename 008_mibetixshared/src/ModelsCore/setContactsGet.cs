/*
 * Query and result shapes for contacts: document, note and reminder queries keyed by an int
 * ParentID, a paged contact search, and two result shapes. Each result shape pairs a total count
 * with either a full or a reduced contact list.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class getContactsDocumentsModel
    {
        /// <summary>
        /// ParentID is an int here, while the invoice and change-order equivalents use long.
        /// </summary>
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }
    }
    public class getContactsNotesModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
    public class getContactsRemindersModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
    /// <summary>
    /// searchMode and MaxResults always carry a value, while parentCustomerID and pageNumber may be
    /// null.
    /// </summary>
    public class getContactsModel {
        public string? searchText { get; set; }
        public HierarchyDefinitions? HierarchyVal { get; set; }
        public int searchMode { get; set; }
        public string letterNumFilter { get; set; }
        public int MaxResults { get; set; }
        public int? parentCustomerID { get; set; }
        public int? pageNumber { get; set; }
    }

    /// <summary>
    /// totalCount is held apart from the list and is not derived from its length.
    /// </summary>
    public class getContactsModelRet
    {
        public long totalCount { get; set; }
        public List<Customers_Contacts> contacts { get; set; }
    }

    public class getContactsMiniModelRet
    {
        public long totalCount { get; set; }
        public List<MiniCustomerContactSearch> contacts { get; set; }
    }
}
