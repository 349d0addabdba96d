using System;
using System.Collections.Generic;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// A page of company users; pageN is returned alongside the list.
    /// </summary>
    public class getAllUsersRet
    {
        public List<CompanyUserData> compUserData { get; set; }
        public long pageN { get; set; }
    }
    public class getAllUsersData
    {   
        public string searchText { get; set; }
        /// <summary>
        /// Nullable filters, so null means the filter is not applied and true or false selects a
        /// value.
        /// </summary>
        public bool? IsAdminVal { get; set; }
        public bool? UserTypeVal { get; set; }
        public Users_Teams userTeam { get; set; }
        public HierarchyDefinitions hd { get; set; }  
        public int MaxResults { get; set; }
        public int mode { get; set; }
        /// <summary>
        /// Nullable, so callers can leave the page unspecified.
        /// </summary>
        public int? pageNumber { get; set; }
    }
    public class updateAndAddWarehousesData
    {
        public ProfileData a { get; set; }
        /// <summary>
        /// Nullable id of the warehouse to add for the profile in a.
        /// </summary>
        public int? wh { get; set; }
    }
    public class setupnewUserData
    {   
        public ProfileData pd { get; set; }
        public string password { get; set; }
    }
    public class updateSkillData
    {
        public ProfileData a { get; set; }
        public List<Users_Skillsets_Mapping> skillmaps { get; set; }
    }
    public class deleteSkillData
    {
        public ProfileData a { get; set; }
        public Users_Skillsets_Mapping skillmap { get; set; }
    }
    public class updateandAddSkillData
    {
        public ProfileData a { get; set; }
        public int? skill { get; set; }
    }
    public class mobileinterfacePermsData
    {
        public int? profileDataIdFrom { get; set; }
        /// <summary>
        /// Several profile ids carried in one string rather than a list; the separator is set by
        /// whatever parses it.
        /// </summary>
        public string profileDataIdsToList { get; set; }
        public int editType { get; set; }
    }
    public class getUserStringData
    {
        public string userid { get; set; }
    }  
    public class resetUserPasswordData
    {
        public string currPwd { get; set; }
        public string newPwd { get; set; }
        public string profileUserName { get; set; }
    }
    public class updateUserWarehData
    {   
        public ProfileData dc { get; set; }
        public List<Users_Warehouses_Mapping> whMap { get; set; }
    }
    public class updateUserJobTypesData
    {
        public ProfileData dc { get; set; }
        public List<Users_Activities_Items_Types_Mapping> actTypeMap { get; set; }
    }
    public class deleteWarehouseData
    {
        public ProfileData dc { get; set; }
        public Users_Warehouses_Mapping whmap { get; set; }
    }
    public class deleteJobTypesData
    {
        public ProfileData dc { get; set; }
        public Users_Activities_Items_Types_Mapping userSkillmap { get; set; }
    }
    public class changeEmailData
    {
        public ProfileData dc { get; set; }
        public string OldEmail { get; set; }
        public string NewEmail { get; set; }
    }
    public class deleteandaddskillData
    {
        public ProfileData a { get; set; }
        /// <summary>
        /// Array of nullable ids, so individual entries may be null.
        /// </summary>
        public int?[] skillids { get; set; }
    }
    public class updateUserandAddJobTypeData
    {
        public ProfileData a { get; set; }
        public int? wh { get; set; }
    }
    public class updateUserandAddForms
    {
        public ProfileData a { get; set; }
        /// <summary>
        /// Id of the form to associate with the user in a.
        /// </summary>
        public Guid? frm { get; set; }
    }
    public class updateUserandForms
    {
        public ProfileData user { get; set; }
        public List<CustomFormUserAssociation> listForms { get; set; }
    }
    public class getProfileDataSimpleData
    {
        public string searcharg { get; set; }
        public int? HierarchyVal { get; set; }        
        public long? teamID { get; set; }
    }
    public class getProfileDataNotesModel
    {
        /// <summary>
        /// Nullable here, while the reminders and documents models require a ParentID.
        /// </summary>
        public Guid? ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
    public class getProfileDataRemindersModel
    {
        public Guid ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
    public class getProfileDataDocumentsModel
    {   
        public Guid ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }
    }
    /// <summary>
    /// Invoice view models. Every amount is an int in pence and is shown in pounds, for example
    /// 12345 becomes "£123.45".
    /// </summary>
    public class RecurlyModel
    {
        public class RecurlyInvoice
        {
            public int InvoiceNumber { get; set; }
            public string VATNumber { get; set; }
            public int Tax { get; set; }
            public int Net { get; set; }
            public int Gross { get; set; }
            /// <summary>
            /// Recomputed from the line items on every read. It is 0 when there are none and is not
            /// stored.
            /// </summary>
            public int Discount
            {
                get
                {
                    if (lineItems.Count == 0) return 0;
                    var disc = 0;
                    foreach (var line in lineItems)
                    {
                        disc += line.Discount;
                    }
                    return disc;
                }
            }
            public string FormattedNet
            {
                get
                {
                    // Zero net shows as two spaces so the cell stays blank; tax and gross always
                    // print, even "£0.00".
                    if (Net == 0) return "  ";
                    // The cast to decimal before dividing keeps the pence, for example 5 gives
                    // "£0.05"; integer division would give 0.
                    return String.Format("£{0:0.00}", (decimal)(Net) / 100);
                }
            }
            public string FormattedDiscount
            {
                get
                {
                    if (Discount == 0) return "  ";
                    return String.Format("£{0:0.00}", (decimal)(Discount) / 100);
                }
            }
            public string FormattedTax
            {
                get
                {
                    return String.Format("£{0:0.00}", (decimal)(Tax) / 100);
                }
            }
            public string FormattedGross
            {
                get
                {
                    return String.Format("£{0:0.00}", (decimal)(Gross) / 100);
                }
            }
            public DateTime CreatedOn { get; set; }
            /// <summary>
            /// Returns a new array on each read, so changing it does not alter the invoice. Use
            /// AddAdjustment to add lines.
            /// </summary>
            public RecurlyLineAdjustment[] LineItems { get { return lineItems.ToArray(); } }
            public RecurlyTransaction Payment { get; set; }
            private List<RecurlyLineAdjustment> lineItems = new List<RecurlyLineAdjustment>();
            public void AddAdjustment(RecurlyLineAdjustment adj)
            {
                lineItems.Add(adj);
            }
            public MYSSubscription CurrentSubscription;
        }
        public class RecurlyLineAdjustment
        {
            public string Description { get; set; }
            public string Origin { get; set; }
            public int Net { get; set; }
            public int Tax { get; set; }
            public int Gross { get; set; }
            public int Quantity { get; set; }
            public int Discount { get; set; }
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }
            public string FormattedNet
            {
                get
                {
                    return String.Format("£{0:0.00}", (decimal)(Net) / 100);
                }
            }
            public string FormattedDiscount
            {
                get
                {
                    if (Discount == 0) return "  ";
                    return String.Format("£{0:0.00}", (decimal)(Discount) / 100);
                }
            }
            public string FormattedTax
            {
                get
                {
                    return String.Format("£{0:0.00}", (decimal)(Tax) / 100);
                }
            }
            public string FormattedGross
            {
                get
                {
                    return String.Format("£{0:0.00}", (decimal)(Gross) / 100);
                }
            }
        }
        public class RecurlyTransaction
        {
            public int PaymentAmount { get; set; }
            public int TaxAmount { get; set; }
            public string AccountCode { get; set; }
            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public string Company { get; set; }
            public string Email { get; set; }
            public string CardType { get; set; }
            public string LastFourDigits { get; set; }
            public int YearEnd { get; set; }
            /// <summary>
            /// Card expiry month; the property name must stay as spelled for anything bound to it.
            /// </summary>
            public int MondthEnd { get; set; }
        }
    }
    public class StartupStatuses
    {
        public string statusName { get; set; }
        public bool active { get; set; }
    }
}
