/*
 * Attribute that marks a static field as a saved preference: Preferences stores it under an
 * element named by Category, naming the entry PrefName or, when that is null or empty, the field's
 * own name.
 */
using System;

namespace ValneTix.Common
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class FTPreferenceAttribute : System.Attribute
    {
        public FTPreferenceAttribute(string category)
        {
            m_category = category;
            m_prefName = null;
        }

        public FTPreferenceAttribute(string category, string prefName)
        {
            m_category = category;
            m_prefName = prefName;
        }

        public string Category
        {
            get { return m_category; }
        }

        public string PrefName
        {
            get { return m_prefName; }
        }

        private string m_category;
        private string m_prefName;
    }
}
