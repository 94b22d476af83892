using System;
using System.IO;
using System.Xml;

namespace ValneTix.Common
{
    /// <summary>
    /// File helpers: the versions data, transform and schema files carry, and copying.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// The "version" attribute of the root element; 0.0 when the file is missing or has none.
        /// </summary>
        public static Version GetXmlFileVersion(string path)
        {
            return ReadVersion(path, "/*/@version");
        }

        /// <summary>
        /// The stylesheet's own version attribute names the XSLT language, so the file version is
        /// the top-level xsl:variable named "version".
        /// </summary>
        public static Version GetXsltFileVersion(string path)
        {
            return ReadVersion(path, "/*/*[local-name()='variable' and @name='version']");
        }

        /// <summary>
        /// The "version" attribute of the xs:schema element.
        /// </summary>
        public static Version GetXsdFileVersion(string path)
        {
            return ReadVersion(path, "/*/@version");
        }

        /// <summary>
        /// Copies src over dest, replacing dest when it exists.
        /// </summary>
        public static void CopyFile(string src, string dest)
        {
            File.Copy(src, dest, true);
        }

        private static Version ReadVersion(string path, string xpath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlNode node = doc.SelectSingleNode(xpath);
                if (node != null)
                {
                    string text = node is XmlElement && ((XmlElement)node).HasAttribute("select")
                        ? ((XmlElement)node).GetAttribute("select").Trim('\'', '"')
                        : node.InnerText;
                    return new Version(text.Trim());
                }
            }
            catch (Exception ex)
            {
                s_log.WarnFormat("Unable to read the version of '{0}': {1}", path, ex.Message);
            }
            return new Version(0, 0);
        }

        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(FileUtil));
    }
}
