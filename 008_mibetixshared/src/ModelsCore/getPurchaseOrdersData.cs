/*
 * Holds plain request and reply shapes for purchase-order work: filters for a paged order search
 * and its list-plus-page reply, a clone request, a posted/completed count filter, and document,
 * note and reminder searches for one order. None of the classes has behaviour. Every constructor
 * is empty, so every property starts at its default (null for references and nullable values, 0 or
 * false otherwise) until a caller sets it. The document, note and reminder searches share
 * ParentID, date bounds, MaxResults and SearchText.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel.DataAnnotations;
using System.Linq;
using mibetix.shared.ModelsEx;
using FluentValidation;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{

    /// <summary>
    /// Both flags are nullable, so a filter can leave either one out instead of forcing false.
    /// </summary>
    public class POcountData
    {
        public bool? posted { get; set; }
        public bool? completed { get; set; }

    }
    public class clonePurchaseOrdersData
    {
        public PurchaseOrdersSimplified pos { get; set; }
        public ClonePurchaseOrderSettings clonePOSet { get; set; }

    }

    public class getPurchaseOrdersDocumentsModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }


        public getPurchaseOrdersDocumentsModel()
        {
      
        }
    }

    public class getPurchaseOrdersDataRet
    {
        public List<PurchaseOrdersSimplified> pos { get; set; }
        /// <summary>
        /// The page value is a long here, while the request's pageNumber is an int?.
        /// </summary>
        public long pageN { get; set; }

        public getPurchaseOrdersDataRet()
        {
      
        }
    }

    public class getPurchaseOrdersData
    {
        public string searchText { get; set; }
        public HierarchyDefinitions hd { get; set; }
        public List<Regions> regions { get; set; }
        public int mode { get; set; }
        public DateTime? from { get; set; }
        public DateTime? to { get; set; }
        public int MaxResults { get; set; }
        public int? parentSupplierID { get; set; }
        /// <summary>
        /// pageNumber, showGross and parentSupplierID are nullable and may be left out, while mode
        /// and MaxResults arrive as 0 when unset.
        /// </summary>
        public int? pageNumber { get; set; }
        public bool? showGross { get; set; }


        public getPurchaseOrdersData()
        {
      
        }
    }
    /// <summary>
    /// Same members as the document search above, without the isImage flag.
    /// </summary>
    public class getPurchaseOrdersNotesModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        

        public getPurchaseOrdersNotesModel()
        {
      
        }
    }
    public class getPurchaseOrdersRemindersModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }


        public getPurchaseOrdersRemindersModel()
        {
      
        }
    }

}
