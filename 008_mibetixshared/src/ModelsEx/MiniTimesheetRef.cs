using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniTimesheetRef
    {
        public int? ID { get; set; }

        public string Text { get; set; }

        public string Ref { get; set; }
    }
}
