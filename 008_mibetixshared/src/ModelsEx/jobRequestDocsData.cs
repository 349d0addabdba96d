
/*
 * A request shape made of a parent ID, a result cap and an image flag.
 */
namespace mibetix.shared.ModelsEx
{
    public class jobRequestDocsData
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public bool isImage { get; set; }
    }
}
