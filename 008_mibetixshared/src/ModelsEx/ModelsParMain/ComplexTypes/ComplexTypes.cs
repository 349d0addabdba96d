/*
 * Holds a nullable integer ID paired with a text string, plus an empty internal class.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes
{
    public class PermissionsTemplates {

        public int? ID { get; set; }
        public string Text { get; set; }

           }
    class GenericTypes
    {
    }
}
