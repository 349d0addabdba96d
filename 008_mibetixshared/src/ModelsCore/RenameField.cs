/*
 * Field entry with a name and a visibility flag, keyed by RnfID and ID.
 */
namespace mibetix.shared.ModelsCore;

public class RenameField
{
    public long RnfID { get; set; }
    public string ID { get; set; }
    public string FieldName { get; set; }
    public bool IsVisible { get; set; }
}
