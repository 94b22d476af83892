/*
 * Imports referees with per-weapon referee ratings from CSV, building on the person import of
 * PersonCsvImporter. The constructor adds the three rating columns, then loads the built-in column
 * formats followed by the user's own formats from a second file. For each row, OnReadLine gets the
 * person data, then reads the foil, epee and saber ratings in turn. Each rating the factory
 * accepts is attached to the person, and each one that throws becomes a warning. A row without
 * person data gets no ratings.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using System.Collections.Generic;
using System.IO;

namespace ValneTix.Model.CsvImport
{
    // Class that imports referees and their ratings from CSV file data.
    public class RefereeCsvImporter : PersonCsvImporter
    {
        private const string kRootElementName = "RefereeCsvFormats";
        private const string kFormatsFileName = "RefereeCsvFormats.xml";
        private const string kUserFormatsFileName = "UserRefereeCsvFormats.xml";

        public RefereeCsvImporter(IUnitOfWork uow, Authority auth)
            : base(uow, auth, ObjectSyncMode.ManualUnlessInternalUnknown)
        {
            m_fieldNames.Add(CsvFieldType.FoilRefRating, StringRepository.GetString(StringCode.CsvFoilRefRating));
            m_fieldNames.Add(CsvFieldType.EpeeRefRating, StringRepository.GetString(StringCode.CsvEpeeRefRating));
            m_fieldNames.Add(CsvFieldType.SaberRefRating, StringRepository.GetString(StringCode.CsvSaberRefRating));

            var formatsPath = PathManager.LocateDataFile(kFormatsFileName);
            LoadFormats(formatsPath, kRootElementName, auth, false);

            var userFormatsPath = PathManager.LocateDataFile(kUserFormatsFileName);
            LoadFormats(userFormatsPath, kRootElementName, auth, true);
        }

        protected override string GetUserFormatFileName(out string rootElementName)
        {
            rootElementName = kRootElementName;
            // Builds the user format path under the Data folder of AppDataPath and returns the
            // root element name through the out parameter.
            var dataDir = Path.Combine(PathManager.AppDataPath, "Data");
            return Path.Combine(dataDir, kUserFormatsFileName);
        }

        protected override bool OnReadLine(IList<string> rowFields, long lineNum)
        {
            var extPerson = GetPersonData(rowFields, lineNum);
            // A row without person data adds no ratings; like every row here, it still returns
            // true.
            if (extPerson == null)
                return true;

            ReadRefRating(extPerson, rowFields, lineNum, CsvFieldType.FoilRefRating, Weapon.Foil,
                          StringCode.CsvFoilRefRatingInvalid);
            ReadRefRating(extPerson, rowFields, lineNum, CsvFieldType.EpeeRefRating, Weapon.Epee,
                          StringCode.CsvEpeeRefRatingInvalid);
            ReadRefRating(extPerson, rowFields, lineNum, CsvFieldType.SaberRefRating, Weapon.Saber,
                          StringCode.CsvSaberRefRatingInvalid);

            return true;
        }

        private void ReadRefRating(ExternalPerson extPerson, IList<string> rowFields, long lineNum,
                                   CsvFieldType fieldType, Weapon weapon, StringCode warningCode)
        {
            // An unmapped column or an empty cell adds nothing and raises no warning.
            if (!IsColumnPresent(fieldType))
                return;

            var strRating = GetRowField(rowFields, GetCsvColumnIndex(fieldType));
            if (strRating.Length == 0)
                return;

            try
            {
                // The rating comes from the authority's referee-rating factory for this weapon,
                // and a null result is skipped. The rating's own weapon and authority abbreviation
                // are recorded, not the arguments passed in.
                var rating = m_authData.RefRatingFactory.Create(weapon, strRating, m_auth);
                if (rating != null)
                    extPerson.AddRefRating(rating.Weapon, rating.Authority.Abbreviation, rating.StrVal);
            }
            catch
            {
                // Any exception from the factory or from AddRefRating becomes a warning with the
                // bad value and the line number, so one invalid rating does not stop the other
                // weapons or later rows.
                var warning = string.Format(StringRepository.GetString(warningCode), strRating, lineNum);
                m_warningList.Add(warning);
            }
        }
    }
}
