/*
 * Pairs an optional document ID with its name.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniDocument
    {
        public long? DocumentID { get; set; }
        public string Name { get; set; }
    }
}
