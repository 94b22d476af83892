/*
 * Holds one named application setting. The name is fixed at construction, and the string value can
 * be replaced at any time through Value.
 */
namespace ValneTix.Model.Core
{
    //==============================================================================================
    //	AppSetting
    //==============================================================================================
    public class AppSetting : FTEntity
    {
        #region Constructors
        //--------------------------------------------------------------------------------------
        [JetBrains.Annotations.UsedImplicitly]
        protected AppSetting()
        {
        }

        //--------------------------------------------------------------------------------------
        public AppSetting(string name, string value)
        {
            // Name has no setter, so the name given here stays with the setting for its lifetime.
            m_name = name;
            m_value = value;
        }
        #endregion

        #region Properties
        //--------------------------------------------------------------------------------------
        public virtual string Name
        {
            get { return m_name; }
        }

        //--------------------------------------------------------------------------------------
        public virtual string Value
        {
            get { return m_value; }
            // The value is assigned as given, with no check or change tracking.
            set { m_value = value; }
        }
        #endregion

        #region Member Data
        private string m_name;
        private string m_value;
        #endregion
    }
}
