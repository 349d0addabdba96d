/*
 * Stores one MergeName and MergeValue string pair for a country, linked through CountryID to its
 * Country record.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class RegionalVocab
    {
        public long RegionalVocabID { get; set; }
        public long CountryID { get; set; }
        public string MergeName { get; set; }
        public string MergeValue { get; set; }
    
        public virtual Countries Country { get; set; }
    }
}
