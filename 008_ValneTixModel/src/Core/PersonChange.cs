/*
 * Records one change to a person's field within a tournament, keeping the old and new values as
 * strings. The public constructor sets all five values and the properties only read them; the
 * protected parameterless constructor leaves them unset for NHibernate to fill, and the members
 * are virtual as its proxies need.
 */
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Tracks a single person change that happens within a tournament context.
    /// </summary>
    public class PersonChange : FTEntity
    {
        private Tournament m_tourn;
        private Person m_person;
        private PersonChangeField m_field;
        /// <summary>
        /// Old and new values are kept as text whatever the field's own type.
        /// </summary>
        private string m_oldVal;
        private string m_newVal;

        /// <summary>
        /// NHibernate-only
        /// </summary>
        [UsedImplicitly]
        protected PersonChange()
        {
        }

        /// <summary>
        /// Constructor for script
        /// </summary>
        public PersonChange(Tournament tourn, Person per, PersonChangeField field, string oldVal, string newVal)
        {
            m_tourn = tourn;
            m_person = per;
            m_field = field;
            m_oldVal = oldVal;
            m_newVal = newVal;
        }

        public virtual Tournament ParentTournament
        {
            get { return m_tourn; }
        }

        public virtual Person Person
        {
            get { return m_person; }
        }

        public virtual PersonChangeField Field
        {
            get { return m_field; }
        }

        public virtual string OldVal
        {
            get { return m_oldVal; }
        }

        public virtual string NewVal
        {
            get { return m_newVal; }
        }
    }
}
