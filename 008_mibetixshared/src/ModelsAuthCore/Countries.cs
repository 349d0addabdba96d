/*
 * Describes one country by its name, currency character, dialing code and culture text, plus its
 * regional vocabulary entries in a collection that starts empty.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Countries
    {
        public long CountryID { get; set; }
        public string Name { get; set; } = null!;
        public string CountryCurrencyCharacter { get; set; } = null!;
        public string DialingCode { get; set; } = null!;
        public string CultureInfo { get; set; } = null!;

        public virtual ICollection<RegionalVocab> RegionalVocab { get; set; } = new List<RegionalVocab>();

    }
}
