/*
 * Checks club fields and finds possibly duplicate clubs, using a club repository and one unit of
 * work given at construction that every query reuses. The Validate methods throw
 * FTValidationException on failure and simply return otherwise. The GetSimilar methods pass the
 * query to the repository along with the edited club's ID.
 */
using ValneTix.Common;
using ValneTix.Model.Repository;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    // For editing a club outside of an event adder.
    public class EditClubHelper
    {
        public EditClubHelper(IClubRepository clubRep, IUnitOfWork uow)
        {
            m_clubRep = clubRep;
            m_uow = uow;
        }

        public void ValidateName(string name)
        {
            // Only surrounding whitespace counts as empty. The trimmed text is not returned, so
            // callers keep whatever value they pass.
            name = name.Trim();
            if (name.Length == 0)
                throw new FTValidationException(FTErrorCode.Validation_ClubNameRequired);
        }

        public void ValidateAbbr(string abbr)
        {
            abbr = abbr.Trim();
            if (abbr.Length == 0)
                throw new FTValidationException(FTErrorCode.Validation_ClubAbbrRequired);
        }

        public void ValidateMemberNum(string memNum, long clubID)
        {
            // An empty number passes without a repository lookup.
            memNum = memNum.Trim();
            if (memNum.Length == 0)
                return;

            // A membership number of "0" is always allowed.
            if (memNum == "0")
                return;

            // Membership numbers are stored in upper case.
            memNum = memNum.ToUpper();

            // A club found with this number is a duplicate only if its ID differs from clubID, so
            // re-saving a club with its own number passes.
            var club = m_clubRep.GetByMemberNum(m_uow, memNum);
            if (club != null && club.ID != clubID)
                throw new FTValidationException(FTErrorCode.Validation_DuplicateClubMemNum);
        }

        public IEnumerable<FencingClub> GetSimilarNamedClubs(string name, long clubID)
        {
            return m_clubRep.GetSimilarNames(m_uow, name, clubID);
        }

        public IEnumerable<FencingClub> GetSimilarAbbrClubs(string abbr, long clubID)
        {
            return m_clubRep.GetSimilarAbbrs(m_uow, abbr, clubID);
        }

        private readonly IClubRepository m_clubRep;
        private readonly IUnitOfWork m_uow;
    }
}
