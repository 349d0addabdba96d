/*
 * Three plain data shapes. The first pairs a name with a document ID. The second holds a file's
 * size, name, extension, description, container size, several flags and an entity ID kept as a
 * string. The third pairs a value string with a long.
 */
namespace mibetix.shared.ModelsEx
{
    public class renameDocAzureRetData
    {
        public string nameName { get; set; }
        public long docID { get; set; }
    }

    public class addDocAzureRetData
    {
        public long fileSize { get; set; }
        public string baseEntity { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string ext { get; set; }
        public long totalContainerSize { get; set; }
        public bool isImage { get; set; }
        public bool isProject { get; set; }
        public bool isPlan { get; set; }
        public bool isImportPriceList { get; set; }
        public string entityID { get; set; }
    }

    public class addDocAzureRetRetData
    {
        public string value { get; set; }
        public long data { get; set; }
    }
}
