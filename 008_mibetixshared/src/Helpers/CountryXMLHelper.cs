/*
 * Turns XML text into a Countries object with the RegionalVocab member left out; the two methods
 * do the same steps, and the async one never awaits, so it runs synchronously and returns a
 * completed task.
 */
using System.IO;
using System.Xml.Serialization;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.Helpers
{
    public static class CountryXMLHelper
    {
        public static async Task<mibetix.shared.ModelsAuthCore.Countries> deserializeCountriesAsync(string path)
        {
            // The override marks Countries.RegionalVocab as ignored, so that member keeps its
            // default whatever the XML holds for it.
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();

                XmlAttributes ignoreCountries = new XmlAttributes();
                ignoreCountries.XmlIgnore = true;
                ignoreCountries.XmlElements.Add(new XmlElementAttribute("RegionalVocab"));
                overrides.Add(typeof(mibetix.shared.ModelsAuthCore.Countries), "RegionalVocab", ignoreCountries);

            XmlSerializer deserializer = new XmlSerializer(typeof(Countries), overrides);
            Countries result = new Countries();

            // Now you can deserialize your object without that property
            using (TextReader reader = new StringReader(path))
            {
                // path is read through a StringReader, so it must hold the XML document itself,
                // not a file name; malformed or mismatched XML makes Deserialize throw
                // InvalidOperationException.
                result = (Countries)deserializer.Deserialize(reader);
            }
            return result;
        }
        public static Countries deserializeCountries(string path)
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();

            XmlAttributes ignoreCountries = new XmlAttributes();
            ignoreCountries.XmlIgnore = true;
            ignoreCountries.XmlElements.Add(new XmlElementAttribute("RegionalVocab"));
            overrides.Add(typeof(mibetix.shared.ModelsAuthCore.Countries), "RegionalVocab", ignoreCountries);

            XmlSerializer deserializer = new XmlSerializer(typeof(Countries), overrides);
            Countries result = new Countries();

            // Now you can deserialize your object without that property
            using (TextReader reader = new StringReader(path))
            {
                result = (Countries)deserializer.Deserialize(reader);
            }
            return result;
        }
    }
}
