/*
 * Stores one VocabKey and VocabValue text pair for a company, holding both the ProfileCompanyID
 * value and the ProfileCompany object.
 */
namespace mibetix.shared.ModelsAuthCore
{
    // CompanyGlobalVocab
    public class Companies_GlobalVocab
    {
        public long CompanyGlobalVocabID { get; set; }
        public long ProfileCompanyID { get; set; }
        public string VocabKey { get; set; } = null!;
        public string VocabValue { get; set; } = null!;

        public virtual Companies ProfileCompany { get; set; } = null!;

    }
}
