/*
 * Saves static fields marked with FTPreferenceAttribute to one XML file and restores them from it,
 * finding the fields by scanning loaded assemblies through reflection. Load records the file path
 * that later Save calls write to, before it tries to read; without Load, Save uses .\ValneTix.cfg.
 * Save groups each non-null field's text under its category element, inside a namespaced root that
 * carries the format version. Load accepts only a file whose version equals 1.2, then sets each
 * field whose element exists and whose text parses as the field's type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Web;
using ValneTix.Common;

namespace ValneTix.Common
{
    public static class Preferences
    {
        public static void Save()
        {
            InitializeFieldList();

            KeyedList<string, KeyValuePair<string, string>> prefCategories = new KeyedList<string, KeyValuePair<string, string>>();
            foreach (FieldInfo fi in s_prefFields)
            {
                FTPreferenceAttribute attr = (FTPreferenceAttribute)fi.GetCustomAttributes(typeof(FTPreferenceAttribute), false)[0];
                string prefName;

                // If the user didn't specify a preference name, use the field name for the preference name
                if (String.IsNullOrEmpty(attr.PrefName))
                    prefName = fi.Name;
                else
                    prefName = attr.PrefName;

                // Null fields get no element, so a later Load leaves them at whatever value they
                // hold.
                if (fi.GetValue(null) != null)
                {
                    // Values are stored as ToString text. Load parses them back only for string,
                    // uint, int, bool, float, DateTime and long fields, so fields of other types
                    // are saved but never restored.
                    KeyValuePair<string, string> oNewPair = new KeyValuePair<string, string>(prefName, fi.GetValue(null).ToString());
                    // Pairs are collected per category so that each category becomes one element
                    // holding all of its entries.
                    prefCategories.Add(attr.Category, oNewPair);
                }
            }

            XmlTextWriter xtw = null;
            try
            {
                // Writes to the path recorded by Load, or to the default .\ValneTix.cfg if Load
                // never ran. An existing file is overwritten.
                xtw = new XmlTextWriter(s_prefsPath, System.Text.Encoding.Default);

                xtw.Formatting = Formatting.Indented;
                xtw.WriteStartDocument();
                xtw.WriteStartElement("ValneTixPreferences", "http://www.valnetix.com");
                // Produces "1.2", which Load compares for exact equality.
                xtw.WriteAttributeString("version", String.Format("{0}.{1}", kPrefsFileVersion.Major, kPrefsFileVersion.Minor));

                foreach (string category in prefCategories.Keys)
                {
                    xtw.WriteStartElement(category);

                    for (int i = 0; i < prefCategories.GetItemCount(category); i++)
                    {
                        KeyValuePair<string, string> oPair = prefCategories[category, i];
                        // WriteElementString escapes the text; Load reverses this by HTML-decoding
                        // the element's inner XML.
                        xtw.WriteElementString(oPair.Key, oPair.Value);
                    }

                    xtw.WriteEndElement();
                }

                xtw.WriteEndElement();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. Whatever was written before the failure stays
                // in the file once the finally block closes the writer.
                m_log.WarnFormat("Error saving preferences file '{0}':\n{1}", s_prefsPath, ex.Message);
            }
            finally
            {
                if (xtw != null)
                {
                    xtw.Flush();
                    xtw.Close();
                }
            }
        }

        public static void Load(string filename)
        {
            // Stored before reading, so Save targets this file even if the load below fails.
            s_prefsPath = filename;
            InitializeFieldList();

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(filename);
            }
            catch (Exception ex)
            {
                // Unlike the checks below, a missing or malformed file is reported by throwing,
                // with the original message folded into the new one.
                throw new Exception(String.Format("Error loading preferences file '{0}':\n{1}", filename, ex.Message));
            }

            // The 'ft' namespace is just for XPath usage.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            // The prefix must map to the same namespace Save writes, or no element would match.
            nsmgr.AddNamespace("ft", "http://www.valnetix.com");

            XmlNode rootNode = doc.SelectSingleNode("/ft:ValneTixPreferences", nsmgr);
            if (rootNode == null)
            {
                m_log.WarnFormat("Error loading preferences file '{0}': ValneTixPreferences root node not found", filename);
                return;
            }

            try
            {
                if (rootNode.Attributes == null || rootNode.Attributes["version"] == null)
                {
                    m_log.Warn("Error loading preferences file: Missing version attribute, ignoring preferences.");
                    return;
                }
                Version fileVersion = new Version(rootNode.Attributes["version"].Value);
                // Version equality is exact: "1.2" matches, but "1.2.0" parses with a build number
                // and is rejected, as is "1.1".
                if (fileVersion != kPrefsFileVersion)
                {
                    m_log.WarnFormat("Error loading preferences file: Versions differ (want {0}.{1}, found {2}.{3}), ignoring preferences.",
                        kPrefsFileVersion.Major, kPrefsFileVersion.Minor, fileVersion.Major, fileVersion.Minor);
                    return;
                }
            }
            catch
            {
                // Reached when the version attribute cannot be parsed, such as "abc". Every field
                // keeps its current value.
                m_log.WarnFormat("Error loading preferences file '{0}': ValneTixPreferences root node missing version", filename);
                return;
            }

            foreach (FieldInfo fi in s_prefFields)
            {
                FTPreferenceAttribute attr = (FTPreferenceAttribute)fi.GetCustomAttributes(typeof(FTPreferenceAttribute), false)[0];
                string prefName;

                // If the user didn't specify a preference name, use the field name for the preference name
                if (String.IsNullOrEmpty(attr.PrefName))
                    prefName = fi.Name;
                else
                    prefName = attr.PrefName;

                // The path is relative to the root: category General and field Width give
                // ft:General/ft:Width.
                string xpath = String.Format("ft:{0}/ft:{1}", attr.Category, prefName);
                // If the file holds several matching elements, only the first is used.
                XmlNode prefNode = rootNode.SelectSingleNode(xpath, nsmgr);

                if (prefNode != null)
                {
                    // Uses inner XML rather than inner text, so an escaped "&amp;" comes back as
                    // "&" through HtmlDecode.
                    string text = HttpUtility.HtmlDecode(prefNode.InnerXml);

                    if (fi.FieldType == typeof(string))
                        fi.SetValue(null, text);
                    else if (fi.FieldType == typeof(uint))
                    {
                        uint uiVal;
                        // A value that fails to parse for the field's type leaves the field
                        // unchanged.
                        if (UInt32.TryParse(text, out uiVal))
                            fi.SetValue(null, uiVal);
                    }
                    else if (fi.FieldType == typeof(int))
                    {
                        int iVal;
                        if (Int32.TryParse(text, out iVal))
                            fi.SetValue(null, iVal);
                    }
                    else if (fi.FieldType == typeof(bool))
                    {
                        bool bVal;
                        if (Boolean.TryParse(text, out bVal))
                            fi.SetValue(null, bVal);
                    }
                    else if (fi.FieldType == typeof(float))
                    {
                        float fVal;
                        if (Single.TryParse(text, out fVal))
                            fi.SetValue(null, fVal);
                    }
                    else if (fi.FieldType == typeof(DateTime))
                    {
                        DateTime dtVal;
                        if (DateTime.TryParse(text, out dtVal))
                            fi.SetValue(null, dtVal);
                    }
                    else if (fi.FieldType == typeof(long))
                    {
                        long lVal;
                        if (Int64.TryParse(text, out lVal))
                            fi.SetValue(null, lVal);
                    }
                }
            }
        }

        /// <summary>
        /// Scans all FT*.dll and ValneTix*.dll DLLs for fields with the FTPreference
        /// attribute, and inserts them in the list for preference settings.
        /// </summary>
        private static void InitializeFieldList()
        {
            // The list is built once per process, so assemblies loaded after the first Save or
            // Load are never scanned.
            if (s_prefFields != null)
                return;

            s_prefFields = new List<FieldInfo>();
            Assembly[] appAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in appAssemblies)
            {
                string asmName = asm.GetName().Name.ToUpper();
                // Names are upper-cased first, so the prefix test ignores case.
                if (asmName.StartsWith("VALNETIX", StringComparison.Ordinal) ||
                    asmName.StartsWith("FT", StringComparison.Ordinal))
                {
                    BuildFieldList(asm);
                }
            }
        }

        private static void BuildFieldList(Assembly asm)
        {
            Type[] asmTypes = asm.GetTypes();
            foreach (Type t in asmTypes)
            {
                // Only static fields, public or not, are gathered, since values are read and set
                // with a null target.
                FieldInfo[] fields = t.GetFields(System.Reflection.BindingFlags.Static |
                                                 System.Reflection.BindingFlags.Public |
                                                 System.Reflection.BindingFlags.NonPublic);
                if (fields.Length <= 0)
                    continue;

                foreach (FieldInfo fi in fields)
                {
                    if (fi.GetCustomAttributes(typeof(FTPreferenceAttribute), false).Length > 0)
                    {
                        s_prefFields.Add(fi);
                    }
                }
            }
        }

        private static string s_prefsPath = @".\ValneTix.cfg";
        private static List<FieldInfo> s_prefFields = null;
        private static readonly Version kPrefsFileVersion = new Version(1, 2);
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
