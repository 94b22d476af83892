/*
 * Reads typed values out of LINQ to XML trees, looking up child elements in one shared, settable
 * namespace and attributes by bare local name. Required lookups go through GetElement and
 * GetAttribute, which log the missing name and throw FTException; optional lookups pass bOptional
 * true, get null back on absence, and then fall back to a caller-supplied default or to null. The
 * Get* readers rely on the explicit XElement/XAttribute conversions or Parse, so a present but
 * malformed value throws from that conversion, while most GetOptional* readers use TryParse and
 * fall back instead. Because the namespace is static, a change made through FTNamespace affects
 * every later call from any caller until RestoreNamespace resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ValneTix.Common
{
    /// <summary>
    /// Utilities for manipulating Xml objects.
    /// </summary>
    public static class XmlUtil
    {
        /// <summary>
        /// Access to the log file
        /// </summary>
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(XmlUtil));

        /// <summary>
        /// Namespace for FT XML files.
        /// </summary>
        private const string kNamespace = "http://www.valnetix.com";

        /// <summary>
        /// For changing our FT xml namespace.
        /// </summary>
        private static XNamespace s_ftns = kNamespace;
        /// <summary>
        /// Swaps the namespace used by every element lookup in this class; the value is
        /// process-wide, so a caller that changes it must call RestoreNamespace to get the default
        /// back. Attribute lookups are unaffected because they never use the namespace.
        /// </summary>
        public static XNamespace FTNamespace
        {
            get { return s_ftns; }
            set { s_ftns = value; }
        }

        /// <summary>
        /// Restore FT default namespace.
        /// </summary>
        public static void RestoreNamespace()
        {
            // Relies on the implicit string-to-XNamespace conversion, so the default is rebuilt
            // from the constant rather than from any earlier value.
            s_ftns = kNamespace;
        }

        /// <summary>
        /// Get a required element
        /// </summary>
        public static XElement GetElement(XDocument parent, string name)
        {
            // On an XDocument, Element only sees the root element, so this succeeds only when the
            // root carries this name in the current namespace.
            XElement value = parent.Element(s_ftns + name);
            if (value == null)
            {
                s_log.ErrorFormat("Missing required element '{0}'", name);
                throw new FTException(FTErrorCode.FTX4Loader_MissingData);
            }
            return value;
        }

        /// <summary>
        /// Returns the first direct child with the namespaced name; with bOptional true a missing
        /// child yields null instead of an exception, and every caller then has to check for null.
        /// </summary>
        public static XElement GetElement(XElement parent, string name, bool bOptional)
        {
            XElement value = parent.Element(s_ftns + name);
            if ((value == null) && !bOptional)
            {
                s_log.ErrorFormat("Missing required element '{0}'", name);
                throw new FTException(FTErrorCode.FTX4Loader_MissingData);
            }
            return value;
        }

        /// <summary>
        /// Attributes are matched by local name with no namespace, unlike elements, so an attribute
        /// qualified with the namespace would not be found.
        /// </summary>
        public static XAttribute GetAttribute(XElement parent, string name, bool bOptional)
        {
            XAttribute value = parent.Attribute(name);
            if ((value == null) && !bOptional)
            {
                s_log.ErrorFormat("Missing required attribute '{0}'", name);
                throw new FTException(FTErrorCode.FTX4Loader_MissingData);
            }
            return value;
        }

        /// <summary>
        /// Given an element representing an array (ArrayOfXXX) deserialize it into an enumerable
        /// collection of objects
        /// </summary>
        public static IEnumerable<XElement> GetList(XElement parent, string elementName)
        {
            // Expects a wrapper child named "ArrayOf" plus the name, holding the items; for "Item"
            // that is ArrayOfItem containing Item elements, both in the current namespace. A
            // missing wrapper throws, while an empty one yields an empty sequence.
            XElement arrayEl = GetElement(parent, "ArrayOf" + elementName, false);
            return arrayEl.Elements(s_ftns + elementName);
        }

        /// <summary>
        /// Same as the above only it's optional.
        /// </summary>
        public static IEnumerable<XElement> GetOptionalList(XElement parent, string elementName)
        {
            XElement arrayEl = GetElement(parent, "ArrayOf" + elementName, true);
            if (arrayEl == null)
            {
                // An empty list lets callers enumerate the result the same way whether the wrapper
                // is present or not.
                return new List<XElement>();
            }
            return arrayEl.Elements(s_ftns + elementName);
        }

        /// <summary>
        /// Determine if this element has the specified child.
        /// </summary>
        public static bool HasElement(XElement parent, string elementName)
        {
            return parent.Element(s_ftns + elementName) != null;
        }

        /// <summary>
        /// Determine if this element has the specified attribute
        /// </summary>
        public static bool HasAttribute(XElement parent, string attName)
        {
            return parent.Attribute(attName) != null;
        }

        /// <summary>
        /// Get an optional value
        /// </summary>
        public static string GetOptionalString(XElement parent, string name, string defVal, bool bAttribute = false)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    // Trimming makes a whitespace-only value empty, so it falls through to defVal
                    // below just like a missing attribute.
                    value = att.Value.Trim();
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value.Trim();
                }
            }
            // An empty element such as <Name/> also returns defVal, since its Value is an empty
            // string.
            return string.IsNullOrEmpty(value) ? defVal : value;
        }

        /// <summary>
        /// Get a string value
        /// </summary>
        public static string GetString(XElement parent, string name, bool bAttribute = false)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, false);
                // The explicit string conversion yields the attribute text; unlike
                // GetOptionalString, an empty value is returned as "" rather than replaced by a
                // default.
                value = ((string)(att)).Trim();
            }
            else
            {
                XElement e = GetElement(parent, name, false);
                value = ((string)(e)).Trim();
            }
            return value;
        }

        /// <summary>
        /// Get an optional int value
        /// </summary>
        public static int GetOptionalInt(XElement parent, string name, int defVal, bool bAttribute = false)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    // Unlike the string readers this text is not trimmed, but int.TryParse with
                    // its default style already tolerates leading and trailing whitespace.
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return defVal;
            }
            int ret = 0;
            // Text that is not an integer or overflows, for example "3000000000", returns defVal
            // instead of throwing.
            return !int.TryParse(value, out ret) ? defVal : ret;
        }


        /// <summary>
        /// Get an optional int nullable
        /// </summary>
        public static int? GetOptionalIntNullable(XElement parent, string name, bool bAttribute = false)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            int ret = 0;
            // The cast to int? gives both branches of the conditional a common type so a parse
            // failure can yield null.
            return !int.TryParse(value, out ret) ? (int?)null : ret;
        }

        /// <summary>
        /// Get an int value
        /// </summary>
        public static int GetInt(XElement parent, string name, bool bAttribute)
        {
            int value;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, false);
                // The explicit conversion parses with XmlConvert rules; bad text throws a
                // FormatException from the conversion rather than FTException.
                value = ((int)att);
            }
            else
            {
                XElement e = GetElement(parent, name, false);
                value = ((int)e);
            }
            return value;
        }

        /// <summary>
        /// Get an optional long value
        /// </summary>
        public static long GetOptionalLong(XElement parent, string name, long defVal, bool bAttribute)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return defVal;
            }
            long ret = 0;
            return !long.TryParse(value, out ret) ? defVal : ret;
        }

        /// <summary>
        /// Get a long value
        /// </summary>
        public static long GetLong(XElement parent, string name, bool bAttribute)
        {
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, false);
                // Same pattern as GetInt: absence throws FTException, malformed text throws from
                // the long conversion.
                return (long)att;
            }
            else
            {
                XElement e = GetElement(parent, name, false);
                return (long)e;
            }
        }

        /// <summary>
        /// Get an optional bool value
        /// </summary>
        public static bool GetOptionalBool(XElement parent, string name, bool defVal, bool bAttribute)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return defVal;
            }
            bool ret = false;
            // bool.TryParse accepts only "true" or "false" in any case, so "1" or "0" return
            // defVal here even though GetBool accepts them.
            return !bool.TryParse(value, out ret) ? defVal : ret;
        }

        /// <summary>
        /// Get an optional bool nullable
        /// </summary>
        public static bool? GetOptionalNullableBool(XElement parent, string name, bool bAttribute)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            bool ret = false;
            // Unparseable text gives null, the same result as a missing value, so callers cannot
            // tell the two apart.
            return !bool.TryParse(value, out ret) ? (bool?)null : ret;
        }

        /// <summary>
        /// Get a bool value
        /// </summary>
        public static bool GetBool(XElement parent, string name, bool bAttribute = false)
        {
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, false);
                // The explicit bool conversion follows XmlConvert, so "1", "0", "true" and "false"
                // are all accepted.
                return (bool)att;
            }
            else
            {
                XElement e = GetElement(parent, name, false);
                return (bool)e;
            }
        }

        /// <summary>
        /// Get an optional DateTime value
        /// </summary>
        public static DateTime? GetOptionalDateTime(XElement parent, string name, bool bAttribute = false)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            DateTime ret;
            // DateTime.TryParse uses the current culture, so the same text may parse differently
            // here than through GetDateTime's explicit conversion.
            return DateTime.TryParse(value, out ret) ? ret : (DateTime?)null;
        }

        /// <summary>
        /// Get a DateTime value
        /// </summary>
        public static DateTime GetDateTime(XElement parent, string name, bool bAttribute = false)
        {
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, false);
                // The explicit DateTime conversion throws on text it cannot read; there is no
                // fallback in the required path.
                return (DateTime)att;
            }
            XElement e = GetElement(parent, name, false);
            return (DateTime)e;
        }

        /// <summary>
        /// Get an optional float
        /// </summary>
        public static float GetOptionalFloat(XElement parent, string name, float defVal, bool bAttribute)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return defVal;
            }
            float ret;
            // The separator is adjusted before parsing; for example "1,5" read under a culture
            // that uses '.' becomes "1.5" and parses to 1.5.
            return float.TryParse(NormalizeFloatString(value), out ret) ? ret : defVal;
        }

        /// <summary>
        /// In different cultures floats use either the '.' or ','.
        /// </summary>
        public static string NormalizeFloatString(string strVal)
        {
            // Formats 1.5 in the current culture to learn its decimal separator, then rewrites the
            // other separator to it. Input is therefore expected to contain no group separators,
            // since "1,000.5" would become "1.000.5".
            float nTest = 1.5f;
            string sVal = nTest.ToString();
            if (sVal.Contains('.'))
            {
                return strVal.Replace(",", ".");
            }
            else if (sVal.Contains(','))
            {
                return strVal.Replace(".", ",");
            }
            else
            {
                return strVal;
            }
        }

        /// <summary>
        /// Get a float
        /// </summary>
        public static float GetFloat(XElement parent, string name, bool bAttribute)
        {
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, false);
                // float.Parse throws on text that still does not parse after normalizing, unlike
                // GetOptionalFloat which returns its default.
                return float.Parse(NormalizeFloatString(att.Value));
            }
            else
            {
                XElement e = GetElement(parent, name, false);
                return float.Parse(NormalizeFloatString(e.Value));
            }
        }

        /// <summary>
        /// Get a GUID.
        /// </summary>
        public static Guid GetOptionalGuid(XElement parent, string name, Guid defVal, bool bAttribute)
        {
            string value = null;
            if (bAttribute)
            {
                XAttribute att = GetAttribute(parent, name, true);
                if (att != null)
                {
                    value = att.Value;
                }
            }
            else
            {
                XElement e = GetElement(parent, name, true);
                if (e != null)
                {
                    value = e.Value;
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                return defVal;
            }
            Guid ret;
            // The Guid constructor throws on malformed text; catching every exception turns any
            // failure into defVal.
            try
            {
                ret = new Guid(value);
            }
            catch
            {
                return defVal;
            }
            return ret;
        }

        /// <summary>
        /// Get a GUID.
        /// </summary>
        public static Guid GetGuid(XElement parent, string name, bool bAttribute)
        {
            if (bAttribute)
            {
                // The explicit Guid conversion throws on malformed text, while absence throws
                // FTException from GetAttribute or GetElement.
                return (Guid)GetAttribute(parent, name, false);
            }
            else
            {
                return (Guid)GetElement(parent, name, false);
            }
        }

        /// <summary>
        /// Get an Enum
        /// </summary>
        public static T GetEnum<T>(XElement parent, string name, bool bAttribute)
        {
            string val = GetString(parent, name, bAttribute);
            // The text arrives trimmed from GetString; Enum.Parse here is case-sensitive, also
            // accepts numeric strings, and throws on an unknown name.
            return (T)Enum.Parse(typeof(T), val);
        }

        /// <summary>
        /// Get an Enum
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <param name="bAttribute"></param>
        /// <returns></returns>
        public static T GetOptionalEnum<T>(XElement parent, string name, T defVal, bool bAttribute)
        {
            // Using "" as the default makes missing, empty and whitespace-only values all return
            // defVal; a present but unknown name still throws from Enum.Parse.
            string val = GetOptionalString(parent, name, "", bAttribute);

            if (string.IsNullOrEmpty(val))
            {
                return defVal;
            }

            return (T)Enum.Parse(typeof(T), val);
        }
    }
}
