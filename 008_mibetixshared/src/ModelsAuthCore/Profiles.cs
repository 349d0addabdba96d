/*
 * Holds a profile header with a user name, an optional Guid user ID, an application name, an
 * anonymity flag and activity timestamps, and owns a collection of ProfileData rows.
 * ProfileData.ProfileID refers back to ProfileID, and the constructor starts the collection empty.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Profiles
    {
        public Profiles()
        {
            this.ProfileData = new List<ProfileData>();
        }
    
        public int ProfileID { get; set; }
        public string UserName { get; set; }
        public Nullable<System.Guid> UserID { get; set; }
        public string ApplicationName { get; set; }
        public Nullable<bool> IsAnonymous { get; set; }
        public Nullable<System.DateTime> LastActivity { get; set; }
        public Nullable<System.DateTime> LastUpdated { get; set; }
    
        public virtual Users User { get; set; }
        public virtual ICollection<ProfileData> ProfileData { get; set; }
    }
}
