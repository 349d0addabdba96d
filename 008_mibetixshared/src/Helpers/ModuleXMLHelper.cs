/*
 * Turns a base64 string of gzip-compressed XML into a list of Modules. Both methods decode the
 * string, decompress it and read the whole XML into memory, then deserialize it with one
 * XmlSerializer held in a static field that the first call of either method creates. The async
 * variant contains no await and does the same work synchronously before returning a completed
 * task.
 */
using System.IO.Compression;
using mibetix.shared.ModelsAuthCore;
using System.Xml.Serialization;

namespace mibetix.shared.Helpers
{
    public static class ModuleXMLHelper
    {
        /// <summary>
        /// Set on first use by either method and reused afterwards, because an XmlSerializer built
        /// with overrides generates code on every construction. If two threads make the first call
        /// together, each may build one, and the last assignment is kept.
        /// </summary>
        private static XmlSerializer cachedModulesSerializer;

        public async static Task<List<Modules>> deserializePermsAsync(string path)
        {
            String xmlInput = string.Empty;
            // Despite its name, path holds the data itself. Invalid base64 throws FormatException
            // here, and bytes that are not gzip throw InvalidDataException when read.
            var compressedBytes = Convert.FromBase64String(path);
            using (var inputStream = new MemoryStream(compressedBytes))
                using (var gZipStream = new GZipStream(inputStream, CompressionMode.Decompress))
                    using (var streamReader = new StreamReader(gZipStream))
                    {
                        xmlInput = streamReader.ReadToEnd();
                    }
            
            // The override maps "Modules" elements for List<Modules>. The XmlSerializer is built
            // once and reused.
            XmlAttributeOverrides xOver = new XmlAttributeOverrides();
            XmlAttributes attrs = new XmlAttributes();
            attrs.XmlIgnore = true;
            attrs.XmlElements.Add(new XmlElementAttribute("Modules"));
            xOver.Add(typeof(List<Modules>), "Modules", attrs);
            // The overrides built above take effect only on the call that creates the serializer;
            // later calls reuse it and ignore their own overrides.
            XmlSerializer xmlSerializer = cachedModulesSerializer ??= new XmlSerializer(typeof(List<Modules>),xOver);
            List<Modules> permModule = new List<Modules>();
            using (TextReader textReader = new StringReader(xmlInput))
            {
                // XML that does not fit the mapped shape raises InvalidOperationException from
                // Deserialize.
                permModule = (List<Modules>)xmlSerializer.Deserialize(textReader);
            }
            return permModule;
        }


        /// <summary>
        /// Repeats the steps of deserializePermsAsync without the task wrapper. Both share the
        /// cached serializer, so any mapping change has to be made in both.
        /// </summary>
        public static List<Modules> deserializePerms(string path)
        {
            String xmlInput = string.Empty;

            var compressedBytes = Convert.FromBase64String(path);
            using (var inputStream = new MemoryStream(compressedBytes))
                using (var gZipStream = new GZipStream(inputStream, CompressionMode.Decompress))
                    using (var streamReader = new StreamReader(gZipStream))
                    {
                        xmlInput = streamReader.ReadToEnd();
                    }
            
            XmlAttributeOverrides xOver = new XmlAttributeOverrides();
            XmlAttributes attrs = new XmlAttributes();
            attrs.XmlIgnore = true;
            attrs.XmlElements.Add(new XmlElementAttribute("Modules"));
            xOver.Add(typeof(List<Modules>), "Modules", attrs);
            XmlSerializer xmlSerializer = cachedModulesSerializer ??= new XmlSerializer(typeof(List<Modules>),xOver);
            List<Modules> permModule = new List<Modules>();
            using (TextReader textReader = new StringReader(xmlInput))
            {
                permModule = (List<Modules>)xmlSerializer.Deserialize(textReader);
            }
            return permModule;
        }
    }
}
