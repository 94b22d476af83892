using System.Collections.Generic;
using System.IO;

using ValneTix.Common;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.Model.Core;

namespace ValneTix.Model.CsvImport {
    /// <summary>
    /// A CSV importer that manages fencers. FencerCards instances are used
    /// to contain fencer data.
    /// </summary>
    public class FencerCsvImporter : PersonCsvImporter {
        private IAuthorityRepository m_authRep;

        /// <summary>
        /// Constructor
        /// </summary>
        public FencerCsvImporter(IUnitOfWork uow, Authority auth) : base(uow, auth, ObjectSyncMode.ManualUnlessInternalUnknown) {
            // configure the additional data fields that this importer can supply.
            m_fieldNames.Add(CsvFieldType.FoilWeapRating, StringRepository.GetString(StringCode.CsvFoilClass));
            m_fieldNames.Add(CsvFieldType.EpeeWeapRating, StringRepository.GetString(StringCode.CsvEpeeClass));
            m_fieldNames.Add(CsvFieldType.SaberWeapRating, StringRepository.GetString(StringCode.CsvSaberClass));

            string defaultFile = PathManager.LocateDataFile("FencerCsvFormats.xml");
            LoadFormats(defaultFile, "FencerCsvFormats", auth, false);

            string userFile = PathManager.LocateDataFile("UserFencerCsvFormats.xml");
            LoadFormats(userFile, "FencerCsvFormats", auth, true);

            // authority repository
            m_authRep = IoC.Resolve<IAuthorityRepository>();
        }

        // full path to Csv formats file
        protected override string GetUserFormatFileName(out string rootElementName) {
            rootElementName = "FencerCsvFormats";
            return Path.Combine(Path.Combine(PathManager.AppDataPath, "Data"), "UserFencerCsvFormats.xml");
        }

        /// <summary>
        /// Support routine for reading lines from data file. Calls base class with the appropriate delegate. Reads the
        /// weapon ratings. Those were taken out of the base class and put here
        /// because fencers have weapon ratings while Person instances don't in FT.
        /// </summary>
        protected override bool OnReadLine(IList<string> rowFields, long lineNum) {
            // A null person means the row gave no usable person, and GetPersonData is expected to
            // have dealt with any warning already.
            ExternalPerson person = GetPersonData(rowFields, lineNum);
            if (person == null) {
                // not a warning - might just be a header row
                return true;
            }

            // read weapon ratings 
            if (m_authData.WeaponRatingFactory != null) {
                string unratedStr = m_authData.WeaponRatingFactory.UnratedStr;
                if (IsColumnPresent(CsvFieldType.FoilWeapRating)) {
                    string foilString = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.FoilWeapRating));
                    // Blank cells and the authority's unrated text, compared without regard to
                    // case, are skipped before Create is called. This way Create never sees them,
                    // and they produce no warning.
                    if (foilString.Length > 0 && string.Compare(foilString, unratedStr, System.StringComparison.CurrentCultureIgnoreCase) != 0) {
                        // If Create throws, that rating is turned into a warning for this line.
                        // The person is still kept, along with any other ratings.
                        try {
                            WeaponRating rating = m_authData.WeaponRatingFactory.Create(Weapon.Foil, foilString, m_uow, m_authRep);
                            if (rating != null)   // null is a valid "Unrated" :-)
                                person.AddWeaponRating(rating.Weapon, rating.Authority.Abbreviation, rating.StrVal);
                        } catch {
                            string warn = string.Format(StringRepository.GetString(StringCode.CsvFoilClassInvalid), foilString, lineNum);
                            m_warningList.Add(warn);
                        }
                    }
                }

                if (IsColumnPresent(CsvFieldType.EpeeWeapRating)) {
                    string epeeString = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.EpeeWeapRating));
                    if (epeeString.Length > 0 && string.Compare(epeeString, unratedStr, System.StringComparison.CurrentCultureIgnoreCase) != 0) {
                        try {
                            WeaponRating rating = m_authData.WeaponRatingFactory.Create(Weapon.Epee, epeeString, m_uow, m_authRep);
                            if (rating != null)   // null is a valid "Unrated" :-)
                                person.AddWeaponRating(rating.Weapon, rating.Authority.Abbreviation, rating.StrVal);
                        } catch {
                            string warn = string.Format(StringRepository.GetString(StringCode.CsvEpeeClassInvalid), epeeString, lineNum);
                            m_warningList.Add(warn);
                        }
                    }
                }

                if (IsColumnPresent(CsvFieldType.SaberWeapRating)) {
                    string saberString = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.SaberWeapRating));
                    if (saberString.Length > 0 && string.Compare(saberString, unratedStr, System.StringComparison.CurrentCultureIgnoreCase) != 0) {
                        try {
                            WeaponRating rating = m_authData.WeaponRatingFactory.Create(Weapon.Saber, saberString, m_uow, m_authRep);
                            if (rating != null)   // null is a valid "Unrated" :-)
                                person.AddWeaponRating(rating.Weapon, rating.Authority.Abbreviation, rating.StrVal);
                        } catch {
                            string warn = string.Format(StringRepository.GetString(StringCode.CsvSaberClassInvalid), saberString, lineNum);
                            m_warningList.Add(warn);
                        }
                    }

                }
            }

            return true;
        }

    }   // class FencerCsvImporter
}   // namespace
