/*
 * Describes a labelled field by name, with visibility starting as Visible.
 */
namespace mibetix.shared.ModelsCore
{
    public class MobileOrderItem
    {
        public string? Label { get; set; }
        public string? FieldName { get; set; }
        public Visibility Visibility { get; set; } = ModelsCore.Visibility.Visible;
    }
}
