/*
 * Pairs a field name with a visibility flag, keyed by RnfID, plus a separate string ID.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class RenameField
    {
        public long RnfID { get; set; }
        public string ID { get; set; }
        public string FieldName { get; set; }
        public bool IsVisible { get; set; }
    }
}
