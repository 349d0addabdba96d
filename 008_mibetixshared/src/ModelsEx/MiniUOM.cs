using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniUOM  
    {
        public int MeasureID { get; set; }
        public string? Name { get; set; }

        public bool? isSystem { get; set; }
        /// <summary>
        /// To be used so we can determind if its length, weight etc
        /// </summary>
        public int? measureType { get; set; }
        public int? measureUnit { get; set; }
    }
}
