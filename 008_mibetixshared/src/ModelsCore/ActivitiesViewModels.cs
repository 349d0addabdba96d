/*
 * Plain data-carrying classes that pass request parameters and results between callers, covering
 * jobs, visits, timesheets, job requests, orders, proposals, charts and the ai-prefixed lookups.
 * Each class has only public auto-properties and an empty public parameterless constructor, with
 * no logic and no shared state. The empty constructors let a serializer such as System.Text.Json
 * create an instance and then set its properties one by one. Many classes come in pairs: an input
 * class, and a class whose name ends in Ret that carries the result. No constructor assigns
 * anything, so every reference and List property starts null and every value-type property starts
 * at its default until set.
 */
using System;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Result counterpart of chargeRatesByJobType. It carries back the same Activities_Items and
    /// timesheet list types, without the two message flags and the user override.
    /// </summary>
    public class chargeRatesByJobTypeRet
    {

        public mibetix.shared.ModelsCore.Activities_Items act { get; set; }
        /// <summary>
        /// Left null by the constructor, because no empty list is created here. Any consumer that
        /// iterates it must check for null first.
        /// </summary>
        public List<mibetix.shared.ModelsCore.Activities_Items_Timesheet> ts { get; set; }

        public chargeRatesByJobTypeRet()
        {
        }
    }

    /// <summary>
    /// Input for a charge-rate lookup. act and ts have exactly the same types as in
    /// chargeRatesByJobTypeRet, so values can be copied between the two classes without conversion.
    /// </summary>
    public class chargeRatesByJobType
    {
        public mibetix.shared.ModelsCore.Activities_Items act { get; set; }
        public List<mibetix.shared.ModelsCore.Activities_Items_Timesheet> ts { get; set; }
        /// <summary>
        /// Both flags default to false when a payload omits them, so a missing field reads the same
        /// as an explicit false.
        /// </summary>
        public bool showMessage { get; set; }
        public bool showErrorMessage { get; set; }
        /// <summary>
        /// Being nullable, null stays distinct from every Guid value, so an absent override can be
        /// detected without a sentinel value.
        /// </summary>
        public Guid? otherUserId { get; set; } // optional - set to user other than one logged in

        public chargeRatesByJobType()
        {
        }
    }

    /// <summary>
    /// Pairs a Guid key with a long key. Both are value types, so an omitted field arrives as its
    /// type's default rather than as null.
    /// </summary>
    public class getAsssetsForJobData
    {
        public Guid assID { get; set; }
        public long jobID { get; set; }

        public getAsssetsForJobData()
        {
        }
    }

    /// <summary>
    /// Search input made of a parent id, a result cap and free text. MaxResults is a plain int, so
    /// a payload that leaves it out yields 0, not an absent value.
    /// </summary>
    public class searchJobQuotePartsData
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        /// <summary>
        /// May be null when omitted; nothing here trims it or gives it a default.
        /// </summary>
        public string SearchText { get; set; }

        public searchJobQuotePartsData()
        {
        }
    }

    /// <summary>
    /// Returns three values: a float, a bool and a nullable int. Only the nullable one can report
    /// that no value was produced; the other two always hold something, false or 0 if unset.
    /// </summary>
    public class calcJustPartsActDataRet 
    {
        public float fl { get; set; }
        public bool boo { get; set; }
        public int? it { get; set; }
        public calcJustPartsActDataRet()
        {
        }    
    }

    /// <summary>
    /// Input holding a long job id and a list of QuickStockSelection items. The list is null until
    /// it is assigned.
    /// </summary>
    public class calcJustPartsActData
    {
        public long jobid { get; set; }
        public List<mibetix.shared.ModelsCore.QuickStockSelection> q { get; set; }

        public calcJustPartsActData()
        {
        }
    }

    /// <summary>
    /// Bundles one Activities_Items with one QuickStockSelection in a single payload. Both are
    /// references and either may be null.
    /// </summary>
    public class itemEntPreCalData
    {
        public  mibetix.shared.ModelsCore.Activities_Items activities_Items { get; set; }
        public mibetix.shared.ModelsCore.QuickStockSelection qss { get; set; }

        public itemEntPreCalData()
        {
        }
    }


    /// <summary>
    /// Unlike searchJobQuoteFormsData, ParentID here holds a whole Activities_Items object rather
    /// than a long id. The two classes share a property name but cannot be swapped for each other.
    /// </summary>
    public class searchJobQuoteFormsData2
    {
        public Activities_Items ParentID { get; set; }
        public string SearchText { get; set; }

        public searchJobQuoteFormsData2()
        {
        }
    }

    public class searchJobQuoteFormsData
    {
        public long ParentID { get; set; }
        public string SearchText { get; set; }

        public searchJobQuoteFormsData()
        {
        }
    }

    /// <summary>
    /// Carries exactly two long values, each a single id rather than a collection. Either arrives
    /// as 0 if omitted.
    /// </summary>
    public class downloadJobSformsData
    {
        public long aaccIDs { get; set; }
        public long FormIDs { get; set; }

        public downloadJobSformsData()
        {
        }
    }

    /// <summary>
    /// Carries one Activities_Items_Types together with one Activities_Items in one payload.
    /// </summary>
    public class addJobTypeformsData
    {
        public mibetix.shared.ModelsCore.Activities_Items_Types at { get; set; }
        public mibetix.shared.ModelsCore.Activities_Items a { get; set; }

        public addJobTypeformsData()
        {
        }
    }

    /// <summary>
    /// Batch form of setJobsCancelledData. It holds an array of Activities_Items with one
    /// isCancelled flag shared by every element, so per-item values need separate calls or the
    /// single-item class.
    /// </summary>
    public class setJobsCancelled2Data
    {
        public mibetix.shared.ModelsCore.Activities_Items[] a { get; set; }
        public bool isCancelled { get; set; }

        public setJobsCancelled2Data()
        {
        }
    }

    /// <summary>
    /// Single-item form. isCancelled defaults to false when omitted, so a payload that drops the
    /// field reads as not cancelled.
    /// </summary>
    public class setJobsCancelledData
    {
        public Activities_Items a { get; set; }
        public bool isCancelled { get; set; }

        public setJobsCancelledData()
        {
        }
    }

    /// <summary>
    /// Array counterpart of setJobCompleteData. One isComplete value applies to every element of
    /// the array.
    /// </summary>
    public class setJobsCompleteData
    {
        public Activities_Items[] a { get; set; }
        public bool isComplete { get; set; }

        public setJobsCompleteData()
        {
        }
    }

    public class setJobCompleteData
    {
        public Activities_Items a { get; set; }
        public bool isComplete { get; set; }

        public setJobCompleteData()
        {
        }
    }

    /// <summary>
    /// The date bounds are nullable, so either end can be left unset by sending null. ParentID and
    /// MaxResults are non-nullable and fall back to 0.
    /// </summary>
    public class searchJobAssetsData
    {
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public searchJobAssetsData()
        {
        }
    }

    /// <summary>
    /// The asset list uses MiniAsset from the ModelsEx namespace, while the job item type comes
    /// from ModelsCore.
    /// </summary>
    public class updateAssetJobItemData
    {
        public Activities_Items ai { get; set; }
        public List<mibetix.shared.ModelsEx.MiniAsset> asset { get; set; }

        public updateAssetJobItemData()
        {
        }
    }

    /// <summary>
    /// Pairs a job with its list of custom field details. The list can be null and is not created
    /// here.
    /// </summary>
    public class updatejobData
    {
        public Activities_Items ai { get; set; }
        public List<mibetix.shared.ModelsCore.Activities_Items_CustomFieldDetailsNID> cfdetails { get; set; }

        public updatejobData()
        {
        }
    }

    /// <summary>
    /// Has the same four properties as deactivateQuoteItemData. They are separate classes, so a
    /// change to one is not reflected in the other.
    /// </summary>
    public class createAssetQuoteItemData
    {
        public Activities_Items ai { get; set; }
        public QuickStockSelection qss { get; set; }
        public Quotes_Items qi { get; set; }
        /// <summary>
        /// Defaults to false when the payload omits it.
        /// </summary>
        public bool needalert { get; set; }

        public createAssetQuoteItemData()
        {
        }
    }

    public class deactivateQuoteItemData
    {
        public Activities_Items ai { get; set; }
        public QuickStockSelection qss { get; set; }
        public Quotes_Items qi { get; set; }
        public bool needalert { get; set; }

        public deactivateQuoteItemData()
        {
        }
    }

    /// <summary>
    /// Array form of markJobStatusPencilData. Its flag is named isCancelled, and the class has
    /// exactly the same shape as setJobsCancelled2Data.
    /// </summary>
    public class markJobStatusPencil2Data
    {
        public mibetix.shared.ModelsCore.Activities_Items[] a { get; set; }
        public bool isCancelled { get; set; }

        public markJobStatusPencil2Data()
        {
        }
    }

    public class markJobStatusPencilData
    {
        public mibetix.shared.ModelsCore.Activities_Items a { get; set; }
        public bool isCancelled { get; set; }

        public markJobStatusPencilData()
        {
        }
    }

    /// <summary>
    /// Takes an array of items, while markJobStatusRevData, which has the same isComplete flag,
    /// takes a single item.
    /// </summary>
    public class markJobStatusCompData
    {
        public mibetix.shared.ModelsCore.Activities_Items[] a { get; set; }
        public bool isComplete { get; set; }

        public markJobStatusCompData()
        {
        }
    }

    public class markJobStatusRevData
    {
        public mibetix.shared.ModelsCore.Activities_Items a { get; set; }
        public bool isComplete { get; set; }

        public markJobStatusRevData()
        {
        }
    }

// documents



    public class getActivities_ItemsPlanDocumentsModel
    {
        /// <summary>
        /// Unlike getActivities_ItemsDocumentsModel, this has no date range and no search text:
        /// only a parent id, a result cap and the isImage switch.
        /// </summary>
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        /// <summary>
        /// False when omitted, so a payload that leaves it out selects the non-image case.
        /// </summary>
        public bool isImage { get; set; }

        public getActivities_ItemsPlanDocumentsModel()
        {
        }
    }



    public class getActivities_ItemsDocumentsModel
    {
        /// <summary>
        /// Has the same properties as getOrdersDocumentsModel further down. The two are separate
        /// types and must be changed separately.
        /// </summary>
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; } // There is a modification for job search for AccessCodeID and ac.AccessCode
        public bool isImage { get; set; }

        public getActivities_ItemsDocumentsModel()
        {
        }
    }

    // notes
    public class getActivities_ItemsNotesModel
    {
        /// <summary>
        /// The notes, reminders and documents models for activity items all share ParentID, the
        /// nullable date pair, MaxResults and SearchText. Only the documents models add isImage.
        /// </summary>
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public getActivities_ItemsNotesModel()
        {
        }
    }

    // reminders
    public class getActivities_ItemsRemindersModel
    {
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public getActivities_ItemsRemindersModel()
        {
        }
    }



    /// <summary>
    /// Result that combines a list of Activities_Items_Day, an array of nullable TimeSpan values
    /// and one bool.
    /// </summary>
    public class checkOverlapDataRet
    {
        public List<mibetix.shared.ModelsCore.Activities_Items_Day> vistsdays { get; set; }
        /// <summary>
        /// Any element can be null on its own, and the array itself is null when unset, so readers
        /// need both checks before using a value.
        /// </summary>
        public TimeSpan?[] timespanlist { get; set; }
        public bool boolret { get; set; }
        public checkOverlapDataRet()
        {
        }
    }



    public class createVisitItemforJob
    {
        /// <summary>
        /// Nullable, so a date that was never set stays distinguishable from any real date.
        /// </summary>
        public DateTime? neededDate { get; set; }
        public mibetix.shared.ModelsCore.Activities_Items ai { get; set; }
        /// <summary>
        /// ProfileData comes from the ModelsAuthCore namespace, unlike the ModelsCore types
        /// alongside it.
        /// </summary>
        public mibetix.shared.ModelsAuthCore.ProfileData pd { get; set; }
        public mibetix.shared.ModelsCore.Activities_Items_Day visitday { get; set; }
     

        public createVisitItemforJob()
        {
        }
    }

    public class getAvailVisitsData
    {
        public Activities_Items ai { get; set; }
        public mibetix.shared.ModelsAuthCore.CalendarUser calu { get; set; }
        /// <summary>
        /// A non-nullable DateTime. If a payload omits it, it becomes DateTime.MinValue, which
        /// cannot be told apart from a MinValue that was actually sent.
        /// </summary>
        public System.DateTime currentDate { get; set; }
        public getAvailVisitsData()
        {
        }
    }

    /// <summary>
    /// Page result made of the timesheet list plus a long count. The count is held separately from
    /// the list, so its value is not tied to the list's length.
    /// </summary>
    public class searchTimesheetsDataRet
    {
        public List<Activities_Items_Timesheet> ts { get; set; }
        public long countP { get; set; }
        public searchTimesheetsDataRet()
        {
        }
    }

    /// <summary>
    /// Filter set for a timesheet search. The nullable fields (both dates, ActivityItemID, UserID
    /// and pageNumber) can each be sent as null. searchMode and MaxResults always carry a number, 0
    /// if omitted.
    /// </summary>
    public class searchTimesheetsData
    {
        public string searchText { get; set; }
        public HierarchyDefinitions HierarchyVal { get; set; }
        /// <summary>
        /// A plain int. The values it accepts are decided by whatever code reads it, not by this
        /// class.
        /// </summary>
        public int searchMode { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public long? ActivityItemID { get; set; }
        public Guid? UserID { get; set; }
        /// <summary>
        /// Nullable, unlike MaxResults, so a caller can leave paging out entirely.
        /// </summary>
        public int? pageNumber { get; set; }
        public searchTimesheetsData()
        {
        }
    }

    /// <summary>
    /// Sends one timesheet and one job together in a single payload.
    /// </summary>
    public class UpdateTimesheetsandJobData
    {
        public Activities_Items_Timesheet ts { get; set; }
        public Activities_Items act { get; set; }
        public UpdateTimesheetsandJobData()
        {
        }
    }


    /// <summary>
    /// Has the same JobRequests and JobRequests_Rec pair as updateRequestNoformsData, plus one
    /// bool.
    /// </summary>
    public class deleteRequestNoformsData
    {
        public JobRequests requests { get; set; }
        public JobRequests_Rec requestRec { get; set; }
        public bool lastone { get; set; } // site delete
     
        public deleteRequestNoformsData()
        {
        }
    }

    public class updateRequestNoformsData
    {
        public JobRequests requests { get; set; }
        public JobRequests_Rec requestRec { get; set; }

        public updateRequestNoformsData()
        {
        }
    }

    /// <summary>
    /// Adds a list of request parts and two nullable optional values to the request pair. reqParts
    /// is null until assigned.
    /// </summary>
    public class createRequestNoformsData
    {
        public JobRequests requests { get; set; }
        public List<JobRequest_Parts> reqParts { get; set; }
        public JobRequests_Rec requestRec { get; set; }
        public bool? isFirst { get; set; } // optional parameter - if this is not set then there will be error = Activity
        public long? OrderID { get; set; } // optional

        public createRequestNoformsData()
        {
        }
    }

    /// <summary>
    /// Holds every property of OrderCSNoFormsData plus a JobRequests. The two are separate classes
    /// rather than one deriving from the other, so shared fields must be kept in step by hand.
    /// </summary>
    public class OrderUpdateRequeestCSNoFormsData
    {
        public List<QuickEstimateItemSelection> qeisel { get; set; }
        public Customers cust { get; set; }
        public Orders order { get; set; }
        public JobRequests requests { get; set; }
        /// <summary>
        /// A non-nullable Guid, so an omitted field is never reported as null.
        /// </summary>
        public Guid foreigncompanyGuid { get; set; }
        /// <summary>
        /// Nullable, unlike the Guid above, so a request date can be left unset.
        /// </summary>
        public System.DateTime? RequestedJobDate { get; set; }
        public string refer { get; set; }
        public string desc { get; set; }

        public OrderUpdateRequeestCSNoFormsData()
        {
        }
    }

    public class OrderCSNoFormsData
    {
        public List<QuickEstimateItemSelection> qeisel { get; set; }
        public Customers cust { get; set; }
        public Orders order { get; set; }
        public Guid foreigncompanyGuid { get; set; }
        public System.DateTime? RequestedJobDate { get; set; }
        public string refer { get; set; }
        public string desc { get; set; }

        public OrderCSNoFormsData()
        {
        }
    }

    /// <summary>
    /// Holds a single int. Despite the property's name, any int value can be stored, not just two
    /// states.
    /// </summary>
    public class ToDoListItem
    {
        public int ShouldBeDeleted { get; set; }

        public ToDoListItem()
        {
        }
    }

    /// <summary>
    /// Task search input with only a cap and free text, without the parent id and date range that
    /// the other task searches carry.
    /// </summary>
    public class searechTasks
    {
        public int MaxResults { get; set; }
        public string searchText { get; set; }

        public searechTasks()
        {
        }
    }

    // visit

    public class searechVisitTasksforasset
    {
        /// <summary>
        /// ParentID is a Guid here, while the job-based task searches below use a long ParentID.
        /// The class chosen fixes which key type is expected.
        /// </summary>
        public System.Guid ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public searechVisitTasksforasset()
        {
        }
    }


    public class searechVisitTasksforjob
    {
        /// <summary>
        /// Same properties as searechTasksforjob and searechTasksforjobvisit, each with a long
        /// ParentID and a nullable date pair.
        /// </summary>
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public searechVisitTasksforjob()
        {
        }
    }


    // job

    public class searechTasksforjob
    {
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public searechTasksforjob()
        {
        }
    }

    public class searechTasksforjobvisit
    {
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public searechTasksforjobvisit()
        {
        }
    }



    /// <summary>
    /// Identifies an item by a long order id and a string version id. The version is kept as text,
    /// not as a number.
    /// </summary>
    public class sigImageData
    {
        public long orderID { get; set; }
        public string versionID { get; set; }

        public sigImageData()
        {
        }
    }





    /// <summary>
    /// Carries a string named dbname together with a long profileCompanyID.
    /// </summary>
    public class reCompCat
    {
        public string dbname { get; set; }
        public long profileCompanyID { get; set; }
        public reCompCat()
        {
        }
    }







    /// <summary>
    /// Repeats the fields of sigImageData and adds a string company id, an int sigID, int width and
    /// height, and an isInv switch. It does not inherit from sigImageData.
    /// </summary>
    public class sigImageDataAnon
    {
        public long orderID { get; set; }
        public string versionID { get; set; }
        public string compID { get; set; }
        public int sigID { get; set; }
        /// <summary>
        /// width and height are plain ints with no range check here, so zero or negative values
        /// pass through unchanged.
        /// </summary>
        public int width { get; set; }
        public int height { get; set; }
        public bool isInv { get; set; }

        public sigImageDataAnon()
        {
        }
    }

    /// <summary>
    /// Same single long field as proposalsListData; the two are separate types.
    /// </summary>
    public class estimvsListData
    {
        public long orderID { get; set; }

        public estimvsListData()
        {
        }
    }

    public class proposalsListData
    {
        public long orderID { get; set; }

        public proposalsListData()
        {
        }
    }


    /// <summary>
    /// Count result held as a long.
    /// </summary>
    public class proposalsListCountDataRet
    {
        public long cc { get; set; }

        public proposalsListCountDataRet()
        {
        }
    }

    /// <summary>
    /// Every property is a string, including the ids, the flags and the tick values. A reader has
    /// to parse them back into numbers, bools or times itself and handle text that does not parse.
    /// </summary>
    public class proposalsListDataRet
    {
        public string orderID { get; set; }
        public string versionNo { get; set; }
        public string isApproved { get; set; }
        public string isDeclined { get; set; } 
        public string isInv { get; set; }
        public string isViewed { get; set; }
        public string compID { get; set; }
        /// <summary>
        /// Held as text, so no numeric format or range is checked here.
        /// </summary>
        public string modtimeticks { get; set; }
        public string accesstimeticks { get; set; }
        public string modtimeticksL { get; set; }
        public string accesstimeticksL { get; set; }
        public proposalsListDataRet()
        {
        }
    }

    /// <summary>
    /// Unlike proposalsListDataRet, orderID and isInv here are typed as long and bool, while compID
    /// and versionNo stay strings.
    /// </summary>
    public class submitPropData
    {
        public long orderID { get; set; }
        public string compID { get; set; }
        public string versionNo { get; set; }
        public bool isInv { get; set; }
        
        public submitPropData()
        {
        }
    }


    /// <summary>
    /// Three independent int counts; nothing here keeps them consistent with one another.
    /// </summary>
    public class getReqExpireChartData
    {
        public int expired { get; set; }
        public int justexpired { get; set; }
        public int expiring { get; set; }

        public getReqExpireChartData()
        {
        }
    }

    public class getOrderWinRateChartData
    {
        /// <summary>
        /// A single decimal with no range enforced by this type.
        /// </summary>
        public decimal ratewin { get; set; }
        public getOrderWinRateChartData()
        {
        }
    }

    /// <summary>
    /// Profitable and non-profitable groups each have an int count and a decimal amount, plus a
    /// decimal total. totalProfit is stored, not derived from the other fields, so this class does
    /// not keep them in step.
    /// </summary>
    public class getOrderProfitChartData
    {
        public int profitable { get; set; }
        public decimal profitableA { get; set; }
        public int nonprofitable { get; set; }
        public decimal nonprofitableA { get; set; }
        public decimal totalProfit { get; set; }
        public getOrderProfitChartData()
        {
        }
    }

    public class getOrderTotalsChartData
    {
        /// <summary>
        /// Four separate int counts with no stored total; any total has to be computed by the
        /// reader.
        /// </summary>
        public int estimatesDraft { get; set; }
        public int estimatesWon { get; set; }
        public int estimatesPending { get; set; }
        public int estimatesLost { get; set; }

        public getOrderTotalsChartData()
        {
        }
    }

    /// <summary>
    /// Flat address record of nine strings. Address1 to Address4 are fixed fields rather than a
    /// list, so the record holds at most four address lines.
    /// </summary>
    public class orderAddressT
    {
        public string PostalName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }

        public orderAddressT()
        {
        }
    }

    public class createOrderItemsUpdatechangeData
    {
        /// <summary>
        /// The order id is a long while the new type id is an int, matching the int OrderTypeID in
        /// createOrderItemsTypesMappingData.
        /// </summary>
        public long orderID { get; set; }
        public int newOrdersItemTypeID { get; set; }
        /// <summary>
        /// bringCats and bringItems also appear on orderCSNoForms and aiMaterialsData. Each class
        /// keeps its own copy.
        /// </summary>
        public bool bringCats { get; set; }
        public bool bringItems { get; set; }

        public createOrderItemsUpdatechangeData()
        {
        }
    }


    /// <summary>
    /// Two strings, lookup text and an image URL; the URL is not validated here.
    /// </summary>
    public class getImageDescriptionDataAI
    {
        public string lookuptext { get; set; }
        public string imageURL { get; set; }

        public getImageDescriptionDataAI()
        {
        }
    }


    /// <summary>
    /// The order id plus two independent bool switches, both false when omitted.
    /// </summary>
    public class getDescriptionDataAI
    {
        public long orderID { get; set; }
        public bool full { get; set; }
        public bool isLetter { get; set; }

        public getDescriptionDataAI()
        {
        }
    }

    public class createOrderItemsTypesMappingData
    {
        public int OrderTypeID { get; set; }
        public int CatID { get; set; }

        public createOrderItemsTypesMappingData()
        {
        }
    }


    /// <summary>
    /// All four values are free strings; color in particular has no format check here.
    /// </summary>
    public class createOrderItemsTypesData
    {
        public string name { get; set; }
        public string color { get; set; }
        public string defaultjobtext { get; set; }
        public string desc { get; set; }

        public createOrderItemsTypesData()
        {
        }
    }

    /// <summary>
    /// Same two properties as orderItemQuoteItemData.
    /// </summary>
    public class deleteQuoteItemData
    {
        public Quotes_Items qi { get; set; }
        public Activities_Items ai { get; set; }

        public deleteQuoteItemData()
        {
        }
    }

    public class orderItemQuoteItemData
    {
        public Quotes_Items qi { get; set; }
        public Activities_Items ai { get; set; }

        public orderItemQuoteItemData()
        {
        }
    }

    public class setCancelOrderReqData
    {
        public Guid foreigncompanyGuid { get; set; }
        public JobRequests request { get; set; }
        public setCancelOrderReqData()
        {
        }

    }

    /// <summary>
    /// Returns a list of Orders together with the CloneOrderSettings from ModelsEx.
    /// </summary>
    public class cloneOrdersModelRet
    {
        public List<Orders> ords { get; set; }
        public mibetix.shared.ModelsEx.CloneOrderSettings cloneSet { get; set; }
        public cloneOrdersModelRet()
        {
        }

    }


    /// <summary>
    /// A long count alongside a list of EstimateSimplified. The count is stored apart from the list
    /// and need not equal its length.
    /// </summary>
    public class getOrdersModelRet
    {
        public long fcount { get; set; }
        public List<mibetix.shared.ModelsEx.EstimateSimplified> ests { get; set; }
        public getOrdersModelRet()
        {
        }

    }


    /// <summary>
    /// Order search filter. It carries regions in two forms, MiniRegion entries and full Regions,
    /// as separate lists that nothing here keeps in step.
    /// </summary>
    public class getOrdersModel
    {
        public string searchText { get; set; }
        public HierarchyDefinitions HierarchyVal { get; set; }
        public List<mibetix.shared.ModelsEx.MiniRegion> regionsListMini { get; set; }
        public List<Regions> regionsList { get; set; }
        public int searchMode { get; set; }
        /// <summary>
        /// Both bounds are nullable, so either can be left unset.
        /// </summary>
        public DateTime? from { get; set; }
        public DateTime? to { get; set; }
        public int MaxResults { get; set; }
        public bool showTotals { get; set; }
        public bool showGross { get; set; }
        public bool showEst { get; set; }
        public bool showReq { get; set; }
        /// <summary>
        /// Nullable page number; the MaxResults beside it is not nullable.
        /// </summary>
        public int? pageNumber { get; set; }
        public bool isMin { get; set; }
        public getOrdersModel()
        {
        }
    }

    /// <summary>
    /// An order plus a set of generation switches. Many of these booleans repeat on
    /// estimateLayoutData and aiMaterialsData, so a switch added to one class is not present in the
    /// others.
    /// </summary>
    public class orderCSNoForms
    {
        public mibetix.shared.ModelsCore.Orders ai { get; set; }
        public string projectName { get; set; }
        public bool bringCats { get; set; }
        public bool bringItems { get; set; }
        public bool useAI { get; set; }
        public bool showTools { get; set; }
        public string catText { get; set; }
        public bool useBunnings { get; set; }
        public bool useMitre10 { get; set; }
        public bool addTasks { get; set; }
        public bool singleTrade { get; set; }
        /// <summary>
        /// List of tradesToPop from AIDataObjects, null until assigned.
        /// </summary>
        public List<AIDataObjects.tradesToPop> materialst { get; set; }
        public string typeSuggested { get; set; }
    
        public orderCSNoForms()
        {
        }
    }

    public class estimateLayoutData
    {
        public string lookupText { get; set; }
        public bool showTools { get; set; }
        public bool useBunnings { get; set; }
        public bool useMitre10 { get; set; }
        /// <summary>
        /// A plain string, the same type that aiTypeDataRet returns for its buildtype.
        /// </summary>
        public string buildtype { get; set; }
        public bool addTasks { get; set; }
        public bool singleTrade { get; set; } // for single trade we will show quantities and description for single trade
        public string fileNameToProcess { get; set; } // For trade only
        public string preMats { get; set; } // For trade only   
        public string coreMats { get; set; } // For trade only
     

        public estimateLayoutData()
        {
        }
    }

    /// <summary>
    /// Input text whose result comes back as textret in aiSpeechDataRet.
    /// </summary>
    public class aiSpeechData
    {
         public string Text { get; set; }
        public aiSpeechData()
        {
        }
    }

    public class aiWorkingOnTradeData
    {
        public string tradeName { get; set; }

        public aiWorkingOnTradeData()
        {
        }
    }

    public class aiCoreMaterialsTradeData
    {
        public string tradeName { get; set; }

        public aiCoreMaterialsTradeData()
        {
        }
    }

    /// <summary>
    /// Its result is returned in aiTypeDataRet as a single string.
    /// </summary>
    public class aiTypeData
    {
        public string lookupText { get; set; }
        public string fileNameToProcess { get; set; }


        public aiTypeData()
        {
        }
    }


    /// <summary>
    /// Paired with aiMultiDataRet, whose ismulti answer is a string rather than a bool, so callers
    /// must compare text.
    /// </summary>
    public class aiMultiData
    {
        public string lookupText { get; set; }
        public string sizeParamsp { get; set; }

        public aiMultiData()
        {
        }
    }

    public class aiWorkDescData
    {
        public string workText { get; set; }
        public string tradeName { get; set; }

        public aiWorkDescData()
        {
        }
    }


    public class aiQRDescData
    {
        public string workText { get; set; }
        public string tradename { get; set; }

        public aiQRDescData()
        {
        }
    }



    /// <summary>
    /// Holds one tradesReq, while aiMaterialsData holds a list of them.
    /// </summary>
    public class aiRolesData
    {
        public string lookupText { get; set; }

        public AIDataObjects.tradesReq trader { get; set; }

        public string type { get; set; }

        public aiRolesData()
        {
        }
    }

    public class aiSizeData
    {
        public string lookupText { get; set; }

        public aiSizeData()
        {
        }
    }

    public class aiQuanData
    {
        public string lookupText { get; set; }

        public aiQuanData()
        {
        }
    }



    public class aiMaterialsDataRet
    {
        public Orders PageData { get; set; }
        public string errorMessage { get; set; }
        public aiMaterialsDataRet()
        {
        }
    }

    /// <summary>
    /// A material name with nullable units. aiMatMarkup has the same two properties and answers
    /// with aiMatMarkupRet.
    /// </summary>
    public class aiMatCost
    {
        public string matName { get; set; }
        public int? units { get; set; }
        public aiMatCost()
        {
        }
    }


    /// <summary>
    /// Unlike aiMatCost, unit is a non-nullable int, so an omitted unit arrives as 0.
    /// </summary>
    public class aiMatCostCoverage
    {
        public string materialName { get; set; }
        public int unit { get; set; }
        public string measnureUnitOfMaterial { get; set; }

        public aiMatCostCoverage()
        {
        }
    }

    /// <summary>
    /// Narrower variant of aiMatCostCoverage that drops the measure-unit string.
    /// </summary>
    public class aiMatCostCoverageUnit
    {
        public string materialName { get; set; }
        public int unit { get; set; }


        public aiMatCostCoverageUnit()
        {
        }
    }

    /// <summary>
    /// Wider variant of aiMatCostCoverageUnit that adds a quick switch, false when omitted.
    /// </summary>
    public class aiMatCostCoverageDesc
    {
        public string materialName { get; set; }
        public int unit { get; set; }
        public bool quick { get; set; }

        public aiMatCostCoverageDesc()
        {
        }
    }

    public class aiSimpleName
    {
        public string materialName { get; set; }


        public aiSimpleName()
        {
        }
    }

    /// <summary>
    /// Cost comes back as a string here, whereas aiMatCostCovRet returns a decimal with an error
    /// text and an int accuracy.
    /// </summary>
    public class aiMatCostRet
    {
        public string cost { get; set; }
        public aiMatCostRet()
        {
        }
    }

    /// <summary>
    /// error and cost are separate fields, so a reader has to check error itself; a filled error
    /// does not clear cost.
    /// </summary>
    public class aiMatCostCovRet
    {
        public decimal cost { get; set; }
        public string error { get; set; }
        public int accuracy { get; set; }

        public aiMatCostCovRet()
        {
        }
    }

    public class aiMatSimpleNameRet
    {
        public string simpleName { get; set; }

        public aiMatSimpleNameRet()
        {
        }
    }

    public class aiMatProductNameRet
    {
        public string productName { get; set; }

        public aiMatProductNameRet()
        {
        }
    }


    public class aiDocExtractMaterials
    {
        public string materialsText { get; set; }

        public aiDocExtractMaterials()
        {
        }
    }


    public class aiWorkDesc
    {
        public string desc { get; set; }

        public aiWorkDesc()
        {
        }
    }


    public class aiQRDesc
    {
        public string desc { get; set; }

        public aiQRDesc()
        {
        }
    }

    public class aiMatMarkup
    {
        public string matName { get; set; }
        public int? units { get; set; }
        public aiMatMarkup()
        {
        }
    }

    public class aiMatMarkupRet
    {
        /// <summary>
        /// A whole int, so fractional markups cannot be carried.
        /// </summary>
        public int markup { get; set; }
        public aiMatMarkupRet()
        {
        }
    }

    /// <summary>
    /// Pairs lookup text with a long order id.
    /// </summary>
    public class aiProductssData
    {
        public string lookupText { get; set; }
        public long orderID { get; set; }

        public aiProductssData()
        {
        }
    }

   

    /// <summary>
    /// The largest input here. It combines orderCSNoForms-style switches with size values such as
    /// workArea, roofCHeight, pitch and volume, all held as strings, so units and parsing are left
    /// to the reader.
    /// </summary>
    public class aiMaterialsData
    {
        public string lookupText { get; set; }
        public List<AIDataObjects.tradesReq> trades { get; set; }
        public bool showTools { get; set; }
        public bool useBunnings { get; set; }
        public bool useMitre10 { get; set; }
        public bool singleTrade { get; set; }
        public bool addTasks { get; set; }
        public Orders PageData { get; set; }
        public string projectName { get; set; }
        public string typeSuggested { get; set; }
        public bool bringCats { get; set; }
        public bool bringItems { get; set; }
        public string workArea { get; set; }
        public string roofCHeight { get; set; }
        public string pitch { get; set; }
        public string volume { get; set; }
        public string argsSize { get; set; }
        /// <summary>
        /// False when omitted.
        /// </summary>
        public bool requiresTakeoffs { get; set; }
        public string fileNameToProcess { get; set; } // For trade only
        public string premats { get; set; } // For trade only
        public string coreMats { get; set; } // For trade only
    

        public aiMaterialsData()
        {
        }
    }


    /// <summary>
    /// Returns Orders together with an error string. Either can be filled, and nothing here forces
    /// the other to be null.
    /// </summary>
    public class createCSData
    {
        public Orders orders { get; set; }
        public string error { get; set; }

        public createCSData()
        {
        }
    }

    public class tempMaterialsData
    {
        public string materialName { get; set; }
        /// <summary>
        /// A decimal, unlike the int units of the cost lookups, so fractional quantities are kept.
        /// </summary>
        public decimal materialQuantity { get; set; }
        public tempMaterialsData()
        {
        }
    }

    /// <summary>
    /// Trades come back as one string rather than as a list.
    /// </summary>
    public class aiWorkingOnTradeDataRet
    {
        public string trades { get; set; }

        public aiWorkingOnTradeDataRet()
        {
        }
    }

    /// <summary>
    /// Materials come back as one string rather than as a list.
    /// </summary>
    public class aiWorkingOnMaterialsDataRet
    {
        public string materials { get; set; }

        public aiWorkingOnMaterialsDataRet()
        {
        }
    }

    public class aiTypeDataRet
    {
        public string buildtype { get; set; }


        public aiTypeDataRet()
        {
        }
    }

    public class aiSpeechDataRet
    {
        public string textret { get; set; }
        public aiSpeechDataRet()
        {
        }
    }

    public class aiMultiDataRet
    {
        public string ismulti { get; set; }

        public aiMultiDataRet()
        {
        }
    }

    /// <summary>
    /// Uses the same two ModelsEx types as cloneOrdersModelRet, but with a single
    /// EstimateSimplified rather than a list of Orders.
    /// </summary>
    public class updateCloneOrder
    {
        public mibetix.shared.ModelsEx.EstimateSimplified es { get; set; }
        public mibetix.shared.ModelsEx.CloneOrderSettings cs { get; set; }
      
        public updateCloneOrder()
        {
        }
    }




    public class updateOrderStatusCSModel
    {
        public Guid foreigncompanyGuid { get; set; }
        public Orders ord { get; set; }
        public JobRequests_Rec req { get; set; }
        /// <summary>
        /// A plain bool, so only won or not won can be expressed; there is no unset third state.
        /// </summary>
        public bool won { get; set; }

        public updateOrderStatusCSModel()
        {
        }
    }

// documents
    public class getOrdersPlanDocumentsModel
    {
        /// <summary>
        /// Mirrors getActivities_ItemsPlanDocumentsModel: a parent id, a cap and the isImage
        /// switch, with no date range.
        /// </summary>
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public bool isImage { get; set; }

        public getOrdersPlanDocumentsModel()
        {
        }
    }

    public class getOrdersDocumentsModel
    {
        /// <summary>
        /// Same properties as getActivities_ItemsDocumentsModel, kept as a separate type.
        /// </summary>
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; } // There is a modification for job search for AccessCodeID and ac.AccessCode
        public bool isImage { get; set; }

        public getOrdersDocumentsModel()
        {
        }
    }

    // notes
    public class getOrdersNotesModel
    {
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public getOrdersNotesModel()
        {
        }
    }

    // reminders
    public class getOrdersRemindersModel
    {
        public long ParentID { get; set; }
        public System.DateTime? fromDate { get; set; }
        public System.DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public getOrdersRemindersModel()
        {
        }
    }



    /// <summary>
    /// Like searchOrderItems, but with a nullable Guid bundle group instead of the nullable
    /// category count.
    /// </summary>
    public class searchOrderBundleItems
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public long OrderCatID { get; set; }
        public Guid? bundleGroup { get; set; }

        public searchOrderBundleItems()
        {
        }
    }

    public class searchOrderItems
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public long OrderCatID { get; set; }
        public int? countCats { get; set; } // header count plus after header count

        public searchOrderItems()
        {
        }
    }

    /// <summary>
    /// Carries a long order item id with one QuickEstimateItemSelection.
    /// </summary>
    public class addOrderItem
    {
        public long orderitid { get; set; }
        public QuickEstimateItemSelection orderItem { get; set; }
        public addOrderItem()
        {
        }
    }

    /// <summary>
    /// Carries the item id plus the whole Orders object rather than just an order id.
    /// </summary>
    public class delOrderItem
    {
        public long orderitid { get; set; }
        public Orders order { get; set; }

        public delOrderItem()
        {
        }
    }


    public class descUpdateOrderItemIndex
    {
        /// <summary>
        /// Nullable, so null is a valid value distinct from position 0.
        /// </summary>
        public int? indexPosition { get; set; }
        public long OrderItemID { get; set; }

        public descUpdateOrderItemIndex()
        {
        }
    }

    public class descUpdateOrderItem
    {
        public string desc { get; set; }
        public long orderItemID { get; set; }

        public descUpdateOrderItem()
        {
        }
    }


    /// <summary>
    /// Category search input with the usual parent id, cap and free text, and no date range.
    /// </summary>
    public class searchordcats
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }

        public searchordcats()
        {
        }
    }



    public class paymentsSaveData
    {
        /// <summary>
        /// Payments for one invoice id. The list may be null or empty, and nothing here checks the
        /// payments against the id.
        /// </summary>
        public List<mibetix.shared.ModelsCore.Received_Payments> payments { get; set; }
        public long invoiceID { get; set; }
        public paymentsSaveData()
        {
        }
    }

    /// <summary>
    /// A bool and a string with no link between them enforced here.
    /// </summary>
    public class priceBandData
    {
        public bool value { get; set; }
          public string data { get; set; }
        public priceBandData()
        {
        }
    }



}
