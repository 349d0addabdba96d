/*
 * Records one staging entry: a Guid, taken and database flags, a requested catalog string,
 * creation and taken times, and a completion flag. All of these are nullable except the long
 * stagingID key.
 */
using System;

namespace mibetix.shared.ModelsAuthCore
{
    public class Staging
    {
        public long stagingID { get; set; }
        public Nullable<System.Guid> stageGUID { get; set; }
        public Nullable<bool> taken { get; set; }
        public Nullable<System.DateTime> creationDate { get; set; }
        public Nullable<System.DateTime> takenDate { get; set; }
        public Nullable<bool> hasDB { get; set; }
        public string requestCatalog { get; set; }
        public Nullable<bool> requestComplete { get; set; }    
    }
}
