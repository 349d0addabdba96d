/*
 * A request holding a company record, a company ID, an originating order item ID and notes.
 */
namespace mibetix.shared.ModelsEx
{
    public class acceptCrossDbReq
    {
        public ModelsAuthCore.Companies thiscomp { get; set; }
        public long compID { get; set; }
        public long originatingorderitemID { get; set; }
        public string reqNotes { get; set; }
    }
}
