using System;
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;
using ValneTix.Common;

// file-specific uses
using System.IO;

namespace ValneTix.Model.CsvImport {
    public class IndividualEventRegCsvImporter : EventRegCsvImporter {
        // Supports a specific event; we hold a reference to it here, since it is unlikely
        // to be modified out from under us during the import process.
        // We need it because we also can modify per-individual fees, which
        // we can't do with an Event instance.
        private IndividualEvent m_event;

        // fencers to add
        // Holds list of fencers that will be added to the event.
        // Only modified by this class, for Events DB only.
        List<Person> m_fencersToAdd = new List<Person>();

        // Contain maps from fencer to fee for registration fees and event fees.
        // Filled in while reading the lines of the file.
        Dictionary<Person, float> m_regFees = new Dictionary<Person, float>();
        Dictionary<Person, float> m_evFees = new Dictionary<Person, float>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="uow">active unit of work</param>
        /// <param name="ev">the event whose roster to modify</param>
        /// <param name="defaultMode">To be passed to the EventRegCsvImporter constructor.</param>
        public IndividualEventRegCsvImporter(IndividualEvent ev,
           IUnitOfWork uow, ObjectSyncMode defaultMode) : base(uow, ev.Authority, defaultMode) {
            m_event = ev;

            // configure the additional data fields that this importer can supply.
            m_fieldNames.Add(CsvFieldType.FullName, StringRepository.GetString(StringCode.CsvFullName));
            m_fieldNames.Add(CsvFieldType.FirstName, StringRepository.GetString(StringCode.CsvFirstName));
            m_fieldNames.Add(CsvFieldType.LastName, StringRepository.GetString(StringCode.CsvLastName));
            m_fieldNames.Add(CsvFieldType.Suffix, StringRepository.GetString(StringCode.CsvSuffix));
            m_fieldNames.Add(CsvFieldType.NickName, StringRepository.GetString(StringCode.CsvNickName));
            m_fieldNames.Add(CsvFieldType.MemberNum, StringRepository.GetString(StringCode.CsvMemberNum));
            m_fieldNames.Add(CsvFieldType.RegFeePaid, StringRepository.GetString(StringCode.CsvRegFeePaid));
            m_fieldNames.Add(CsvFieldType.EventFeePaid, StringRepository.GetString(StringCode.CsvEventFeePaid));

            // Only the user formats file is loaded, and it is flagged as user formats, so this
            // importer has no built-in layouts.
            string defaultFile = PathManager.LocateDataFile("UserIndRegCsvFormats.xml");
            LoadFormats(defaultFile, "IndRegCsvFormats", ev.Authority, true);
        }

        /*-----------------------------------------------------------------------------
        * Overridden/implemented methods
        *---------------------------------------------------------------------------*/

        /// <summary>
        /// Validate the passed mappings (column number to CSV field names). No Member Number without Name
        /// is allowed in this type.
        /// Throws an exception if there is a problem.
        /// </summary>
        /// <returns>true if OK, false if not (not used)</returns>
        public override bool ValidateMappings(bool bAllowMemNumWithoutName) {
            int lastNameColNum = GetCsvColumnIndex(CsvFieldType.LastName);
            int firstNameColNum = GetCsvColumnIndex(CsvFieldType.FirstName);
            int fullNameColNum = GetCsvColumnIndex(CsvFieldType.FullName);
            int memNumColNum = GetCsvColumnIndex(CsvFieldType.MemberNum);

            // need proper data assignments; throw exception if we don't have what we need, which
            // will be reported as a user error.
            if (fullNameColNum == -1 && lastNameColNum == -1 && firstNameColNum == -1 && memNumColNum == -1) {
                // must have at least one of these.
                throw new FTValidationException(FTErrorCode.Validation_CsvNoNameOrMemNumColsMapped);
            }

            // When there is no full-name or member-number column, both the first-name and
            // last-name columns are needed.
            if (fullNameColNum == -1 && memNumColNum == -1) {
                // we have to have first or last name! 
                if (lastNameColNum == -1 || firstNameColNum == -1) {
                    throw new FTValidationException(FTErrorCode.Validation_CsvIncompleteNameColsMapped);
                }
            }

            // A full-name column cannot be combined with first, last, nick or suffix columns.
            if (fullNameColNum != -1) {
                // we need a separate first and last name (given that there is no member number, which will
                // take the place of names :-)
                if (lastNameColNum != -1 || firstNameColNum != -1) {
                    // you can't give full name and first/last names!
                    throw new FTValidationException(FTErrorCode.Validation_CsvTooManyNameColsMapped1);
                }

                // if we set the mode to Full Name, see if we have the other names (can't have them)
                int nickNameColNum = GetCsvColumnIndex(CsvFieldType.NickName);
                int suffixColNum = GetCsvColumnIndex(CsvFieldType.Suffix);

                // if present, a Nickname of Suffix column can only be used with separate first/last names.
                if (nickNameColNum != -1) {
                    // you can't give nickname and full name!
                    throw new FTValidationException(FTErrorCode.Validation_CsvTooManyNameColsMapped3);
                }

                if (suffixColNum != -1) {
                    // you can't give suffix and full name!
                    throw new FTValidationException(FTErrorCode.Validation_CsvTooManyNameColsMapped4);
                }

            }
            return true;
        }

        public override void ImportData() {
            // clear out these lists prior to starting
            m_fencersToAdd.Clear();
            m_regFees.Clear();
            m_evFees.Clear();
            base.ImportData();
        }

        /// <summary>
        /// Support routine for reading lines from data file. Calls base class with the appropriate delegate. This routine
        /// has/needs different behavior than what FencerCsvImporter.OnReadLine does, since we don't go to the external
        /// database in this case; we just search for the fencer in the present database!
        /// </summary>
        protected override bool OnReadLine(IList<string> rowFields, long lineNum) {
            // get the event name
            string eventName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.EventName));

            // If the event name is in the row but this is not the event with that name - skip the row.
            // Note the event name is not REQUIRED in the Fencer/Event CSV layout.
            if (!IsMatchingEvent(eventName)) {
                // Nothing wrong, this row is just not for our event.
                return true;
            }

            // see if fencer already exists. Look in the repository by membership number
            // and by name.
            string firstName = string.Empty;
            string lastName = string.Empty;
            string mspMemberNum = GetMemberNum(rowFields);
            // Names are read only when there is no member number. A member-number lookup that
            // fails therefore falls back to a last-name search with empty names.
            if (string.IsNullOrEmpty(mspMemberNum)) {
                // bring in first and last names
                ExternalPerson extPers = GetPersonName(rowFields, lineNum);
                if (extPers == null) {
                    // not a warning, the name is mandatory and GetPersonName() already
                    // warned the user.
                    return true;
                }
                firstName = extPers.FirstName;
                lastName = extPers.LastName;
            }

            // get applicable fees - null if they aren't in this line.
            float? regFee = GetFee(rowFields, true);
            float? evFee = GetFee(rowFields, false);

            // find the fencer, if possible, and add him/her to the list. Otherwise add this as a warning.
            Person per = null;
            if (!string.IsNullOrEmpty(mspMemberNum)) {
                Authority memberAuth = m_auth;
                if (mspMemberNum.Contains(" #")) {
                    // it's the id, unless it also contains a database signature
                    //  Note that we get a numeric string back, for  "AUT #123456"
                    string[] memParts = mspMemberNum.Split(new string[] { " #" }, StringSplitOptions.RemoveEmptyEntries);

                    // See if this is from a different authority (the remote one is supported)
                    // if we can't find it, assume it's from this database (?)
                    Authority auth = m_authRep.GetByAbbr(m_uow, memParts[0]);
                    if (auth != null)
                        memberAuth = auth;

                    mspMemberNum = memParts[1];
                }
                per = m_perRep.GetByMemberNum(m_uow, memberAuth, mspMemberNum);
            }

            // if no id, search on last name first
            if (per == null) {
                IEnumerable<Person> peopleByLastName = m_perRep.GetByLastName(m_uow, lastName);
                // The first person whose first name or nickname matches, ignoring case, is taken.
                // If several match, the order the repository returns them in decides which one is
                // used.
                foreach (Person p in peopleByLastName) {
                    if (string.Compare(p.FirstName, firstName, System.StringComparison.CurrentCultureIgnoreCase) == 0) {
                        per = p;
                        break;
                    } else if (string.Compare(p.NickName, firstName, System.StringComparison.CurrentCultureIgnoreCase) == 0) {
                        per = p;
                        break;
                    }
                }
            }

            // if we still don't have anything, that's as far as we can go
            if (per == null) {
                // no match!
                m_warningList.Add(
                    string.Format(StringRepository.GetString(StringCode.CsvRankFencerNotFound), lineNum));
            } else {
                // add to the list
                AddToImportList(per, regFee, evFee);
            }

            return true;
        }

        /// <summary>
        /// Add the passed person and fees (or null) to the import list.
        /// </summary>
        private void AddToImportList(Person per, float? regFee, float? evFee) {
            // add fees to existing ones in maps if they aren't null
            if (regFee.HasValue) {
                // Fees are recorded before the duplicate and already-in-event checks. A later row
                // for the same person replaces that person's earlier fee.
                m_regFees[per] = regFee.Value;
            }
            if (evFee.HasValue) {
                m_evFees[per] = evFee.Value;
            }

            // A person listed twice in the file is added only once, and only the fee values from
            // the later rows are kept.
            if (m_fencersToAdd.Contains(per))
                return;

            if (m_event.IsFencerInEvent(per)) {
                m_warningList.Add($"Fencer {per.LastName}, {per.FirstName} is already in this event, skipping.");
                return;
            }

            // add or update in the list. If we find an already-existing fencer, the
            // newly-read fees will replace the old ones.
            //    NB: In looking into implementing this, I notice that, as far as I know,
            //        there are no cases where we might be matching Person objects and
            //        need to replace an existing one. This might be more of a concern for
            //        a club or team import.
            m_fencersToAdd.Add(per);
            // This informational line goes into the warning list along with the real warnings.
            m_warningList.Add($"Fencer {per.LastName}, {per.FirstName} will be added to this event.");
        }

        /// <summary>
        /// Synchronize the imported data with the database. Modifies the database. Return true if successful, false if not.
        /// In this case, this is only used to process fencers in events.
        /// </summary>
        /// <returns>true for success, false otherwise
        ///	The GUI will determine what to do in case of failure. ImportStatus subclass can be used
        /// to report details.</returns>
        public override bool ProcessImportedData(IDBSyncResponder responder) {
            int numAdded = 0;

            // add each collected fencer to the event, with any fees read for him/her.
            foreach (Person per in m_fencersToAdd) {
                // default check-in state should be Absent for CSV imports.
                Individual ind = m_event.AddFencer(per, CheckInState.Absent); // creates an Individual object too
                numAdded++;
                if (m_evFees.ContainsKey(per)) {
                    ind.EventFeePaid = m_evFees[per];
                }
                if (m_regFees.ContainsKey(per)) {
                    // The registration fee is set on the parent tournament, not on the event,
                    // because it is a fee per tournament.
                    m_event.ParentTournament.SetRegFeePaid(per, m_regFees[per]);
                }
            }

            // if we actually added somebody to the roster
            if (numAdded > 0) {
                // set the seeds 
                m_event.DoInitialSeeding(true, !m_event.DidManualSeedChange);
            }

            // This always returns true. Rows that failed were reported earlier only as warnings.
            return true;
        }

        // full path to Csv formats file
        protected override string GetUserFormatFileName(out string rootElementName) {
            rootElementName = "IndRegCsvFormats";
            return Path.Combine(Path.Combine(PathManager.AppDataPath, "Data"), "UserIndRegCsvFormats.xml");
        }
    }
}
