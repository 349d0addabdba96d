/*
 * Request and response shapes for asset calls. Each class only groups the values one call carries:
 * an asset with a move or removal date, a search text with paging and filter settings, or a list
 * of assets with a flag. None of them hold logic, so property names and types are the whole shape
 * each call exchanges.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Runtime.CompilerServices;

namespace mibetix.shared.ModelsCore
{
    public class createAssMoveData
    {
        public DateTime iDate { get; set; }
        public Assets asset { get; set; }
        public int? newSiteID { get; set; }
    }

    public class addAssetRemovalData
    {
        public DateTime rDate { get; set; }
        public Customers cust { get; set; }
        public Customers_Addresses custadd { get; set; }
        public Assets ass { get; set; }
    }

    public class searchAllAssetCustomformsData
    {
        public Guid ParentEntity { get; set; }
        public string SearchText { get; set; }
    }

    public class getTraceItemForassetData
    {
        public Guid assetId { get; set; }
        public string SearchText { get; set; }
    }

    public class updateAssetTraceItemsData
    {
        public Warehouse_Bin_TraceableItems whitems { get; set; }
        public Assets asset { get; set; }  
    }
    /// <summary>
    /// Has the same members as updateAssetTraceItemsData, so only the type name tells the two
    /// operations apart.
    /// </summary>
    public class deleteAssetTraceItemsData
    {
        public Warehouse_Bin_TraceableItems whitems { get; set; }
        public Assets asset { get; set; }
    }

    /// <summary>
    /// Carries one allow flag alongside a whole list of assets in cs, rather than a flag per asset.
    /// </summary>
    public class setMobileAccessAData
    {
        public List<Assets> cs { get; set; }
        public bool allow { get; set; }
    }


    public class uniqueSerialData 
    {
        public string serial { get; set; }
        public Guid assID { get; set; }
    }

    public class cloneAssetData
    {
        public DateTime now { get; set; }
        public Assets c { get; set; }
    }

    /// <summary>
    /// ActivityItemID is optional and stays null when not set, unlike results, which defaults to 0.
    /// </summary>
    public class searchAssets
    {
        public string searchText { get; set; }
        public int results { get; set; }
        public bool includeInactive { get; set; }
        public HierarchyDefinitions HierarchyVal { get; set; }
        public long? ActivityItemID { get; set; }

    }

    public class builkCreateAssetData
    {
        public List<Assets> cl { get; set; }
    }
    /// <summary>
    /// Response that pairs a list of assets with a long pagen value.
    /// </summary>
    public class getAssetsDataRet
    {
        public List<Assets> asss { get; set; }
        public long pagen { get; set; }
    }
    /// <summary>
    /// Most members are nullable or strings, so any left unset stay null. searchMode and MaxResults
    /// are plain ints and default to 0 when not given.
    /// </summary>
    public class getAssetsData
    {
        public HierarchyDefinitions hd { get; set; }
        public Assets_Types asstyp { get; set; }
        public Assets_SubTypes asssubtyp { get; set; }
        public List<Customers_Addresses> custAdd { get; set; }
        public string searchText { get; set; } 
        public int searchMode { get; set; }
        public int MaxResults { get; set; }
        /// <summary>
        /// These seven filters are strings, not bools, so this type does not fix their accepted
        /// values.
        /// </summary>
        public string onRepairFilter { get; set; }
        public string onSiteFilter { get; set; }
        public string onHireFilter { get; set; }
        public string isVehicleFilter { get; set; }
        public string isEquipmentFilter { get; set; }
        public string inWarrantyFilter { get; set; }
        public string inOtherWarrantyFilter { get; set; }
        /// <summary>
        /// From and To are separate nullable bounds, so either can be null independently of the
        /// other.
        /// </summary>
        public DateTime? updatedDateFilterFrom { get; set; }
        public DateTime? updatedDateFilterTo { get; set; }
        public int? parentCustomerID { get; set; }
        public int? pageNumber { get; set; }
    }

    public class getAssetsNotesModel
    {
        public Guid ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }

    public class getAssetsRemindersModel
    {
        public Guid ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }

    /// <summary>
    /// Has the same members as getAssetsNotesModel and getAssetsRemindersModel, plus isImage.
    /// </summary>
    public class getAssetsDocumentsModel
    {
        public Guid ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }
    }
 }
