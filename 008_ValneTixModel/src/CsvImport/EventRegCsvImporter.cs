/*
 * Base for importers that read event registrations from a CSV file. It adds an event-name column
 * and helpers that subclasses call from OnReadLine. GetEventList reads the file once to collect
 * the distinct event names. SelectedEvent then limits which rows IsMatchingEvent accepts, and
 * ImportData loads the file again, passing each row to the subclass's OnReadLine. The row helpers
 * read the member number, a fee and a person's name; when a required name part is missing, the
 * name helper adds a warning and returns null. ImportedClubs and ImportedPeople both return null
 * here.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ValneTix.Model.CsvImport
{
    // Class that imports Event Registrations from CSV file data.
    public abstract class EventRegCsvImporter : CsvImporterBase
    {
        protected EventRegCsvImporter(IUnitOfWork uow, Authority auth, ObjectSyncMode defaultMode)
            : base(uow, auth, defaultMode)
        {
            // Adds the event-name field to m_fieldNames alongside the base fields. The person and
            // authority repositories are resolved once and kept for subclasses.
            m_fieldNames.Add(CsvFieldType.EventName, StringRepository.GetString(StringCode.CsvRegEventName));
            m_perRep = IoC.Resolve<IPersonRepository>();
            m_authRep = IoC.Resolve<IAuthorityRepository>();
        }

        /// <summary>
        /// True when an event-name column is mapped; GetCsvColumnIndex gives -1 when it is not.
        /// </summary>
        public bool HasEventName { get { return GetCsvColumnIndex(CsvFieldType.EventName) != -1; } }

        public string SelectedEvent
        {
            get { return m_selectedEvent; }
            set { m_selectedEvent = value; }
        }

        public override IEnumerable<FencingClub> ImportedClubs { get { return null; } }

        public override IEnumerable<Person> ImportedPeople { get { return null; } }

        protected abstract bool OnReadLine(IList<string> rowFields, long lineNum);

        public override void ImportData()
        {
            base.ImportData();

            // The separator is a semicolon or a comma depending on m_bSemicolonSep. The selected
            // format's column headers are passed when a format is selected, and null otherwise.
            m_csvFile.Load(m_inputFileName, OnReadLine, m_bSemicolonSep ? ';' : ',',
                           SelectedFormat == null ? null : SelectedFormat.ColumnHeaders);

            // m_personList is cleared only after the whole file has been read.
            m_personList.Clear();
        }

        public List<string> GetEventList()
        {
            m_eventNames.Clear();
            try
            {
                // Loads with no column headers and a handler that only records names, so nothing
                // is imported. On any exception the message becomes a warning and an empty list is
                // returned. The same list instance is returned on every call and is cleared by the
                // next call.
                m_csvFile.Load(m_inputFileName, OnReadLineForEventName, m_bSemicolonSep ? ';' : ',', null);
            }
            catch (Exception ex)
            {
                m_warningList.Add(ex.Message);
                m_eventNames.Clear();
            }

            return m_eventNames;
        }

        private bool OnReadLineForEventName(IList<string> rowFields, long lineNum)
        {
            var eventName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.EventName));
            // Names are kept in the order they first appear, and duplicates are dropped by exact,
            // case-sensitive comparison, while IsMatchingEvent later ignores case.
            if (!string.IsNullOrEmpty(eventName) && !m_eventNames.Contains(eventName))
                m_eventNames.Add(eventName);

            return true;
        }

        protected bool IsMatchingEvent(string eventName)
        {
            // Without an event column, or with no event selected, every row matches. Otherwise
            // case is ignored under the current culture, so "Mixed Foil" matches "mixed foil".
            if (!HasEventName || string.IsNullOrEmpty(m_selectedEvent))
                return true;

            return (string.Compare(eventName, m_selectedEvent, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        protected string GetMemberNum(IList<string> rowFields)
        {
            string memberNum = string.Empty;
            // Stays empty when the column is absent.
            if (IsColumnPresent(CsvFieldType.MemberNum))
            {
                memberNum = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.MemberNum));
            }

            // All member numbers are in upper case.
            return memberNum.ToUpper();
        }

        protected float? GetFee(IList<string> rowFields, bool bRegFee)
        {
            float? fee = null;
            // bRegFee selects the registration-fee column; otherwise the event-fee column is used.
            var fieldType = bRegFee ? CsvFieldType.RegFeePaid : CsvFieldType.EventFeePaid;
            if (IsColumnPresent(fieldType))
            {
                var strFee = GetRowField(rowFields, GetCsvColumnIndex(fieldType));
                float dFee;
                // Parses under the CultureManager culture with only a decimal point and a currency
                // symbol allowed. A missing column, an empty cell, or text the style rejects, such
                // as a leading minus sign or surrounding spaces, gives null.
                if (!string.IsNullOrEmpty(strFee) &&
                    float.TryParse(strFee, NumberStyles.AllowDecimalPoint | NumberStyles.AllowCurrencySymbol,
                                   CultureManager.CurrentCulture, out dFee))
                {
                    fee = dFee;
                }
            }

            return fee;
        }

        protected ExternalPerson GetPersonName(IList<string> rowFields, long lineNum)
        {
            string firstName, middleName, lastName, suffix, nickname;

            // A FullName column takes precedence over the separate name columns when both are
            // mapped.
            var colIdx = GetCsvColumnIndex(CsvFieldType.FullName);
            if (colIdx != -1)
            {
                // Full name is provided in one file field.
                var fullName = GetRowField(rowFields, colIdx);
                if (string.IsNullOrEmpty(fullName))
                {
                    m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvFullNameMissing),
                                                    lineNum));
                    return null;
                }

                // On this path the split comes entirely from NameConverter; the middle-name,
                // nickname and suffix columns are not consulted.
                NameConverter.Convert(fullName, out firstName, out middleName, out lastName, out suffix, out nickname);
            }
            else
            {
                // First and last names are both required. A missing one adds a warning with the
                // line number and returns null for the row.
                firstName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.FirstName));
                if (string.IsNullOrEmpty(firstName))
                {
                    m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvFirstNameMissing),
                                                    lineNum));
                    return null;
                }

                lastName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.LastName));
                if (string.IsNullOrEmpty(lastName))
                {
                    m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvLastNameMissing),
                                                    lineNum));
                    return null;
                }

                // Check for mixed-case names.
                NameConverter.Convert(ref firstName, out middleName, ref lastName, out suffix, out nickname);

                // User-provided middle name overrides all.
                colIdx = GetCsvColumnIndex(CsvFieldType.MiddleName);
                if (colIdx != -1)
                    middleName = GetRowField(rowFields, colIdx);

                // User-provided nickname overrides all.
                colIdx = GetCsvColumnIndex(CsvFieldType.NickName);
                if (colIdx != -1)
                    nickname = GetRowField(rowFields, colIdx);

                // User-provided suffix overrides all.
                colIdx = GetCsvColumnIndex(CsvFieldType.Suffix);
                if (colIdx != -1)
                    suffix = GetRowField(rowFields, colIdx);
            }

            return new ExternalPerson
            {
                FirstName = firstName,
                MiddleName = middleName,
                LastName = lastName,
                Suffix = suffix,
                NickName = nickname
            };
        }

        protected IPersonRepository m_perRep;
        protected IAuthorityRepository m_authRep;
        /// <summary>
        /// Empty by default, which makes IsMatchingEvent accept every row.
        /// </summary>
        private string m_selectedEvent = "";
        private readonly List<string> m_eventNames = new List<string>();
    }
}
