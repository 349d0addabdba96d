/*
 * Links one ProfileData record, through its int ProfileDataID, to one Users_Modules_Tabs_Layouts
 * record, with FavouriteID as its own key.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class ProfileData_Favourites
    {
        public long FavouriteID { get; set; }
        public int ProfileDataID { get; set; }
        public long UserModuleTabLayoutID { get; set; }
    
        public virtual ProfileData ProfileData { get; set; }
        public virtual Users_Modules_Tabs_Layouts UserModuleTabLayout { get; set; }
    }
}
