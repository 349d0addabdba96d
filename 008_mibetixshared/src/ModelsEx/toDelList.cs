using System;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class toDelList
    {
        /// <summary>
        /// Date and stage Guid identifying an entry to delete.
        /// </summary>
        public DateTime takenDate { get; set; }

        public Guid stagesID { get; set; }
    }
}
