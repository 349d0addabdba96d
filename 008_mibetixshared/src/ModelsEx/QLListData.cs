/*
 * One list entry holding text, an id, a selection flag and isTemp.
 */
namespace mibetix.shared.ModelsEx
{
    public class QLListData
    {
        public string Text { get; set; }
        public string Id { get; set; }
        public bool Selected { get; set; }
        public bool isTemp { get; set; }

    }
}
