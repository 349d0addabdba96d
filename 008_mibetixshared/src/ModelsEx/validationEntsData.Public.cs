/*
 * A request pair of two strings and a reply pair of a name with an optional maximum length.
 */
namespace mibetix.shared.ModelsEx
{
    public class validationEntsData
    {
        public string typess { get; set; }
        public string spare { get; set; }
    }
    public class validationEntsRet
    {
        public string name { get; set; }
        /// <summary>
        /// Null when no length is supplied.
        /// </summary>
        public int? maxLength { get; set; }
    }
}
