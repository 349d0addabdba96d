/*
 * One history row of an asset and user pairing, with nullable assignment, vehicle and equipment
 * flags, assign and unassign dates, and the user's name.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_UserAssociation_History
    {
        public long AssetUserAssociationHistoryId { get; set; }
        public Nullable<System.Guid> AssetId { get; set; }
        /// <summary>
        /// Only the asset has an object reference; the user is held as a nullable UserId and a
        /// UserName string alone.
        /// </summary>
        public Nullable<System.Guid> UserId { get; set; }
        public Nullable<bool> IsAssigned { get; set; }
        public Nullable<bool> IsVehicle { get; set; }
        public Nullable<bool> IsEquipment { get; set; }
        public Nullable<System.DateTime> DateAssigned { get; set; }
        public Nullable<System.DateTime> DateUnassigned { get; set; }
        public string UserName { get; set; }
    
        public virtual Assets Asset { get; set; }
    }
}
