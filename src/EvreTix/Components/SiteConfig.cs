/*
 * Loads Config/Site.config into a SiteConfigInfo by XmlSerializer and writes back only its
 * UserConfig section; each read opens the file anew, with no caching.
 */
using System.IO;
using System.Web.Hosting;
using System.Xml;
using System.Xml.Serialization;

namespace EvreTix.Components
{
    /// <summary>Reads and writes Config/Site.config of the web root.</summary>
    public class SiteConfig
    {
        private static string ConfigPath
        {
            get { return HostingEnvironment.MapPath("~/Config/Site.config"); }
        }

        public static SiteConfigInfo ConfigInfo()
        {
            using (FileStream fs = File.OpenRead(ConfigPath))
            {
                return (SiteConfigInfo)new XmlSerializer(typeof(SiteConfigInfo)).Deserialize(fs);
            }
        }

        public static UserConfig UserConfig
        {
            get { return ConfigInfo().UserConfig; }
        }

        /// <summary>Writes info's UserConfig section into the file in place; the other sections stay as they are.</summary>
        public void Update(SiteConfigInfo info)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigPath);
            XmlDocument section = new XmlDocument();
            using (XmlWriter writer = section.CreateNavigator().AppendChild())
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix map keeps the serializer from adding xsi and xsd namespace
                // declarations to the section.
                ns.Add("", "");
                new XmlSerializer(typeof(UserConfig)).Serialize(writer, info.UserConfig, ns);
            }
            // The new element is imported into doc before it replaces the root's UserConfig child,
            // which must exist, since ReplaceChild fails on a null old child.
            doc.DocumentElement.ReplaceChild(doc.ImportNode(section.DocumentElement, true), doc.DocumentElement["UserConfig"]);
            doc.Save(ConfigPath);
        }
    }
}
