/*
 * Parses permission XML text into a Permissions object, using an XmlSerializer cached in a static
 * field. Unlike ModuleXMLHelper, there is no base64 or gzip step: path is the XML itself.
 */
using mibetix.shared.ModelsAuthCore;
using System.Xml.Serialization;

namespace mibetix.shared.Helpers
{
    public static class PermissionXMLHelper
    {
        /// <summary>
        /// Created by whichever method runs first and shared by both, so the ProfileData override
        /// must stay identical in each.
        /// </summary>
        private static XmlSerializer? permsSerializer;
        /// <summary>
        /// Has no await and finishes synchronously.
        /// </summary>
        public async static Task<Permissions> deserializePermsAsync(string path)
        {
            XmlAttributeOverrides xOver = new XmlAttributeOverrides();
            XmlAttributes attrs = new XmlAttributes();
            attrs.XmlIgnore = true;
            // The override maps "ProfileData" elements for Permissions. The serializer is built
            // once and reused.
            attrs.XmlElements.Add(new XmlElementAttribute("ProfileData"));
            xOver.Add(typeof(Permissions), "ProfileData", attrs);
            XmlSerializer xmlSerializer = permsSerializer ??= new XmlSerializer(typeof(Permissions),xOver);
            Permissions permData = new Permissions();
            // A null string makes StringReader throw ArgumentNullException, and malformed XML
            // raises InvalidOperationException from Deserialize.
            using (TextReader textReader = new StringReader(path))
            {
                permData = (Permissions)xmlSerializer.Deserialize(textReader);
            }
            return permData;
        }


        public static Permissions deserializePerms(string path)
        {
            XmlAttributeOverrides xOver = new XmlAttributeOverrides();
            XmlAttributes attrs = new XmlAttributes();
            attrs.XmlIgnore = true;
            attrs.XmlElements.Add(new XmlElementAttribute("ProfileData"));
            xOver.Add(typeof(Permissions), "ProfileData", attrs);
            // Only the first call's overrides are used; afterwards the cached serializer is
            // returned as is.
            XmlSerializer xmlSerializer = permsSerializer ??= new XmlSerializer(typeof(Permissions),xOver);
            Permissions permData = new Permissions();
            using (TextReader textReader = new StringReader(path))
            {
                permData = (Permissions)xmlSerializer.Deserialize(textReader);
            }
            return permData;
        }
    }
}
