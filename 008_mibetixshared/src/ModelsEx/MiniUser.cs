using System;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniUser
    {
        public int ProfileDataID { get; set; }
        public Guid? UserID { get; set; }
        public string? Fullname { get; set; }
        public string? WorkPhone { get; set; }
    }
}
