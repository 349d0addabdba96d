using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class renameGetFieldDatas
    {
        public string ID { get; set; }
        public string FieldName { get; set; }

        public bool isVisible { get; set; }
    }
}
