/*
 * Carries a layout ID and a tab name with three visibility flags, of which viewPermission is
 * nullable so it can be left unset.
 */
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx
{
    public class updateExpVisNew
    {
        public string layoutID { get; set; }

        public string tabName { get; set; }

        public bool isAlwaysVisible { get; set; }
        public bool IsVisible { get; set; }

        public bool? viewPermission { get; set; }
    }
}
