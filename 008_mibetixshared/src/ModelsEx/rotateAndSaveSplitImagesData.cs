using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class rotateAndSaveSplitImagesData
    {
        public string data { get; set; }
        public string pageName { get; set; }
        public long docID { get; set; }
        public int PageN { get; set; }
        public int angle { get; set; }
        public string newName { get; set; }
        public bool rotate { get; set; }
    }
}
