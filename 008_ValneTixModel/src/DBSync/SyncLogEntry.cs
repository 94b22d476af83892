namespace ValneTix.Model.DBSync {
    /// <summary>
    /// Contains information about a single DB sync event.
    /// Example:
    ///    A fencer's authority was changed from the empty string to "USFA".
    ///    This would be one instance of this class.
    /// </summary>
    public class SyncLogEntry {
        /// <summary>
        /// initialize a new instance
        /// </summary>
        /// <param name="objName">name of fencer or club that was affected</param>
        /// <param name="field">field that was affected</param>
        /// <param name="oldVal">original value</param>
        /// <param name="newVal">new value</param>
        /// <param name="authAbbr">abbreviation of authority of record that is of interest</param>
        public SyncLogEntry(string objName, SyncLogField field, string oldVal, string newVal, string authAbbr) {
            // All five values are stored as given, with no null or empty check, and the properties
            // below are get-only, so an entry never changes after it is built.
            Name = objName;
            Field = field;
            OldValue = oldVal;
            NewValue = newVal;
            AuthAbbr = authAbbr;
        }

        /// <summary>
        /// name of fencer or club about which this entry is made
        /// </summary>
        public string Name {
            get;
        }

        /// <summary>
        /// field that was changed
        /// </summary>
        public SyncLogField Field {
            get;
        }

        /// <summary>
        /// field's original value
        /// </summary>
        public string OldValue {
            get;
        }

        /// <summary>
        /// new value
        /// </summary>
        public string NewValue {
            get;
        }

        /// <summary>
        /// Authority (abbreviation) of the database the the event is being added or the object is being edited from; added to file 
        /// name.
        /// </summary>
        public string AuthAbbr {
            // Because this abbreviation becomes part of a file name, it should hold only
            // characters that a file name allows.
            get;
        }
    }
}
