/*
 * Links an asset and a user through nullable Guid keys, stores the user's name as text and lists
 * the per-user custom form associations.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_UserAssociations
    {
        /// <summary>
        /// Starts the custom form association collection empty.
        /// </summary>
        public Assets_UserAssociations()
        {this.CustomForms_Asset_User_Association = new List<CustomForms_Asset_User_Association>();
        }
    
        public long AssetUserAssociationId { get; set; }
        public Nullable<System.Guid> AssetId { get; set; }
        public Nullable<System.Guid> UserId { get; set; }
        public string UserName { get; set; }
    
        public virtual Assets Asset { get; set; }
        public virtual ICollection<CustomForms_Asset_User_Association> CustomForms_Asset_User_Association { get; set; }
    }
}
