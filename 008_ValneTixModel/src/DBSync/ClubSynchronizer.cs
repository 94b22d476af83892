/*
 * Compares an external club with a local FencingClub field by field. Each field has its own sync
 * mode, which decides whether the external value is written into the local club or the field is
 * reported as a difference to be settled elsewhere. The local club is changed in place and nothing
 * is persisted here. In ClubDatabaseSync.SynchronizeClub the returned differences decide whether
 * the responder is asked, and the club is persisted afterwards. FredID is not touched here.
 */
using System.Collections.Generic;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model.DBSync
{
    public class ClubSynchronizer : ObjectSynchronizer<ClubSyncFields>
    {
        /// <summary>
        /// AcceptInternal is the default mode passed to the base; under that mode Synchronize
        /// overwrites a differing field with the external value.
        /// </summary>
        public ClubSynchronizer(IUnitOfWork uow) : base(uow, ObjectSyncMode.AcceptInternal)
        {
        }

        public ClubSynchronizer(IUnitOfWork uow, ObjectSyncMode defaultMode) : base(uow, defaultMode)
        {
        }

        /// <summary>
        /// Builds a synchronizer for another unit of work from an existing one's per-field modes
        /// plus a new default mode. clubSync must not be null, since its m_syncModes is read.
        /// </summary>
        public ClubSynchronizer(IUnitOfWork uow, ClubSynchronizer clubSync, ObjectSyncMode defaultMode)
           : base(uow, clubSync.m_syncModes, defaultMode)
        {
        }

        /// <summary>
        /// Returns the fields left unresolved, in the order Name, Abbreviation, MemberNum,
        /// Location, Division, Country. An empty result means every differing field was either
        /// applied or left alone by its mode. A mode other than the two tested leaves a differing
        /// field untouched and unreported.
        /// </summary>
        public IEnumerable<ClubSyncFields> Synchronize(ExternalClub extClub, FencingClub ftClub)
        {
            List<ClubSyncFields> differences = new List<ClubSyncFields>();

            // Name, abbreviation and location compare case-insensitively under the current
            // culture, so "Blade Club" and "BLADE CLUB" count as equal and nothing happens.
            if (string.Compare(ftClub.Name, extClub.Name, System.StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                if (m_syncModes[ClubSyncFields.Name] == ObjectSyncMode.AcceptInternal)
                {
                    ftClub.Name = extClub.Name;
                }
                else if (m_syncModes[ClubSyncFields.Name] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    // In manual mode a blank local value is filled from the external one. A
                    // difference is reported only when both sides are non-empty, so an empty
                    // external value never clears or flags a filled local one.
                    if (string.IsNullOrEmpty(ftClub.Name))
                    {
                        ftClub.Name = extClub.Name;
                    }
                    else if(!string.IsNullOrEmpty(extClub.Name))
                    {
                        differences.Add(ClubSyncFields.Name);
                    }
                }
            }

            if (string.Compare(ftClub.Abbreviation, extClub.Abbreviation, System.StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                if (m_syncModes[ClubSyncFields.Abbreviation] == ObjectSyncMode.AcceptInternal)
                {
                    ftClub.Abbreviation = extClub.Abbreviation;
                }
                else if (m_syncModes[ClubSyncFields.Abbreviation] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    if (string.IsNullOrEmpty(ftClub.Abbreviation))
                    {
                        ftClub.Abbreviation = extClub.Abbreviation;
                    }
                    else if (!string.IsNullOrEmpty(extClub.Abbreviation))
                    {
                        differences.Add(ClubSyncFields.Abbreviation);
                    }
                }
            }

            // Member numbers compare ordinally, ignoring case and independent of the current
            // culture.
            if (string.Compare(ftClub.MemberNum, extClub.MemberNum, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                if (m_syncModes[ClubSyncFields.MemberNum] == ObjectSyncMode.AcceptInternal)
                {
                    ftClub.MemberNum = extClub.MemberNum;
                }
                else if (m_syncModes[ClubSyncFields.MemberNum] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    if (string.IsNullOrEmpty(ftClub.MemberNum))
                    {
                        ftClub.MemberNum = extClub.MemberNum;
                    }
                    else if(!string.IsNullOrEmpty(extClub.MemberNum))
                    {
                        differences.Add(ClubSyncFields.MemberNum);
                    }
                }
            }

            if (string.Compare(ftClub.Location, extClub.Location, System.StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                if (m_syncModes[ClubSyncFields.Location] == ObjectSyncMode.AcceptInternal)
                {
                    ftClub.Location = extClub.Location;
                }
                else if (m_syncModes[ClubSyncFields.Location] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    if (string.IsNullOrEmpty(ftClub.Location))
                    {
                        ftClub.Location = extClub.Location;
                    }
                    else if (!string.IsNullOrEmpty(extClub.Location))
                    {
                        differences.Add(ClubSyncFields.Location);
                    }
                }
            }

            // A missing local division differs only when the external abbreviation is non-empty. A
            // present one is compared by its AuthDivAbbr, so local "X" against external "" also
            // counts as a difference.
            if ((ftClub.Division == null && !string.IsNullOrEmpty(extClub.AuthDivAbbr))
                    || (ftClub.Division != null && string.Compare(ftClub.Division.AuthDivAbbr, extClub.AuthDivAbbr, System.StringComparison.OrdinalIgnoreCase) != 0))
            {
                IDivisionRepository divRep = IoC.Resolve<IDivisionRepository>();
                if (m_syncModes[ClubSyncFields.Division] == ObjectSyncMode.AcceptInternal)
                {
                    ftClub.Division = divRep.GetByAuthDivStr(m_uow, extClub.AuthDivAbbr);
                }
                else if(m_syncModes[ClubSyncFields.Division] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    // Unlike the text fields, manual mode never fills in a missing division: any
                    // difference is reported, even when the local division is null.
                    differences.Add(ClubSyncFields.Division);
                }
            }

            // Country follows the same rules as division, but its abbreviation is compared under
            // the current culture, ignoring case.
            if ((ftClub.Country == null && !string.IsNullOrEmpty(extClub.CountryAbbr))
                    || (ftClub.Country != null && string.Compare(ftClub.Country.Abbreviation, extClub.CountryAbbr, System.StringComparison.CurrentCultureIgnoreCase) != 0))
            {
                ICountryRepository conRep = IoC.Resolve<ICountryRepository>();
                if (m_syncModes[ClubSyncFields.Country] == ObjectSyncMode.AcceptInternal)
                {
                    ftClub.Country = conRep.GetByAbbr(m_uow, extClub.CountryAbbr);
                }
                else if (m_syncModes[ClubSyncFields.Country] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    differences.Add(ClubSyncFields.Country);
                }
            }

            return differences;
        }
    }
}
