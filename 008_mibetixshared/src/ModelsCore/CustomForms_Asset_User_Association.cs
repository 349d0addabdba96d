/*
 * Joins a custom form to an asset-user association record. The nullable FormID and
 * AssetUserAssociationId pair with the Form and AssetUserAssociation navigation properties.
 */
using Newtonsoft.Json;
using System;

namespace mibetix.shared.ModelsCore
{
    public class CustomForms_Asset_User_Association
    {
        public long RelationshipID { get; set; }
        public Guid? FormID { get; set; }
        public long? AssetUserAssociationId { get; set; }
        public virtual Assets_UserAssociations AssetUserAssociation { get; set; }
        public virtual Asset_User_CustomFormDetails Form { get; set; }
    }
}
