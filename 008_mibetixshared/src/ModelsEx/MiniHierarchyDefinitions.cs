/*
 * Holds one hierarchy definition's IDs, name, description and work phone.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniHierarchyDefinitions
    {
        public int HierarchyDefinitionID { get; set; }
        public int? HierarchyID { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public string? WorkPhone { get; set; }
    }
}
