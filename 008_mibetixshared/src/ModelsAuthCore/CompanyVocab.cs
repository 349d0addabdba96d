/*
 * Holds one named merge value for a company, keyed by MergeName, with its text held in MargeValue.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class CompanyVocab
    {
        // primary key - autogen
        public long CompanyVocabID { get; set; }
        // link to companies
        public long CompanyID { get; set; }
        // the key
        public string MergeName { get; set; } = null!;
        // the value
        public string MargeValue { get; set; } = null!;

        public virtual Companies Company { get; set; } = null!;
    }
}
