/*
 * Describes one item in an accordian set: its name and type, four gradient strings for start and
 * end colour and point, and an enabled flag, tied to its set through AccordianSetID.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class Users_AccordianItems
    {
        public int UserAccordianItemID { get; set; }
        public string AccordianName { get; set; }
        public string AccordianType { get; set; }
        public string accGGradStartColor { get; set; }
        public string accGGradEndColor { get; set; }
        public string accGGradStartPoint { get; set; }
        public string accGGradEndPoint { get; set; }
        public bool isEnabled { get; set; }
        public int AccordianSetID { get; set; }
        public virtual Users_AccordianSet? AccordianSet { get; set; }
    }
}
