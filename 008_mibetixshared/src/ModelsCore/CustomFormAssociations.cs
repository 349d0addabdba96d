/*
 * Links a form to an activity item type through FormID and ActivityItemTypeID, with navigation
 * properties for both ends.
 */
namespace mibetix.shared.ModelsCore
{
	public  class CustomFormAssociations
	{
		 
        public long RelationshipID { get; set; }
         
        public System.Guid FormID { get; set; }
         
        public int ActivityItemTypeID { get; set; }
		 
        public virtual Activities_Items_Types  ActivityItemType { get; set; }
		 
        public virtual CustomFormDetails  Form { get; set; }
	}
}
