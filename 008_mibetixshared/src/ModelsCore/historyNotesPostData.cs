/*
 * Carries a history entry for a parent record given by string ID and type, flagged as a note or
 * not, with an optional subject.
 */
namespace mibetix.shared.ModelsCore
{
    public class historyNotesPostData
    {
        public string parentID { get; set; }
        public string parentType { get; set; }
        public string description { get; set; }
        public string addedBy { get; set; }
        public bool isNote { get; set; }
        public string? subject { get; set; }
    }
}
