/*
 * Validation and lookup helpers for editing a person, all running their repository queries against
 * the unit of work passed to the constructor. GetSimilarPeople merges candidate matches from
 * several name queries. Each Validate method throws FTValidationException with a specific error
 * code when its rule fails and returns quietly otherwise.
 */
using ValneTix.Common;
using ValneTix.Model.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class EditPersonHelper
    {
        public EditPersonHelper(IUnitOfWork uow)
        {
            m_uow = uow;
        }

        /// <summary>
        /// Merges three queries in order: first+last, the nick-style query on first+last, then the
        /// nickname in place of the first name, with id passed through to each. Contains relies on
        /// FTEntity equality, so a person returned by more than one query appears once. A non-null
        /// bIsMale then keeps only people of that sex.
        /// </summary>
        public IEnumerable<Person> GetSimilarPeople(string first, string last, string nick, bool? bIsMale, long id)
        {
            IPersonRepository pepRepo = IoC.Resolve<IPersonRepository>();
            List<Person> people = new List<Person>(pepRepo.GetSimilarByFirstLast(m_uow, first, last, id));
            foreach (Person pep in pepRepo.GetSimilarByNickLast(m_uow, first, last, id))
                if (!people.Contains(pep)) people.Add(pep);
            if (!string.IsNullOrEmpty(nick))
            {
                foreach (Person pep in pepRepo.GetSimilarByFirstLast(m_uow, nick, last, id))
                    if (!people.Contains(pep)) people.Add(pep);
            }
            if (bIsMale != null)
            {
                people = people.Where(p => p.IsMale == bIsMale).ToList();
            }
            return people;
        }

        public void ValidateName(string first, string last)
        {
            if (first != null) first = first.Trim();
            if (last != null) last = last.Trim();
            // Last name is checked before first name, so when both are blank the error reported is
            // the last-name one.
            if (string.IsNullOrEmpty(last)) throw new FTValidationException(FTErrorCode.Validation_LastNameRequired);
            if (string.IsNullOrEmpty(first)) throw new FTValidationException(FTErrorCode.Validation_FirstNameRequired);
        }

        public void ValidateMemberNum(Authority auth, string memNum, long id)
        {
            if (memNum != null) memNum = memNum.Trim();
            if (string.IsNullOrEmpty(memNum)) return;
            if (memNum == "0") return;  // Special case: 0 means "not a member"
            // Upper-casing before the lookup makes "ab12" and "AB12" hit the same stored number; a
            // match is a duplicate only when it belongs to a person other than id.
            memNum = memNum.ToUpper();
            IPersonRepository pepRepo = IoC.Resolve<IPersonRepository>();
            Person pep = pepRepo.GetByMemberNum(m_uow, auth, memNum);
            if (pep != null && pep.ID != id)
                throw new FTValidationException(FTErrorCode.Validation_DuplicatePersonMemNum);
        }

        public void ValidateClubs(string clubName1, string clubName2)
        {
            if (clubName1 != null) clubName1 = clubName1.Trim();
            if (clubName2 != null) clubName2 = clubName2.Trim();
            // A blank club on either side is allowed; the comparison ignores case under the
            // current culture, so " Club A" and "club a" collide after trimming.
            if (string.IsNullOrEmpty(clubName1) || string.IsNullOrEmpty(clubName2)) return;
            if (string.Compare(clubName1, clubName2, StringComparison.CurrentCultureIgnoreCase) == 0)
                throw new FTValidationException(FTErrorCode.Validation_ClubsMustDiffer);
        }

        public void ValidateClubs(FencingClub fc1, FencingClub fc2)
        {
            if (fc1 == null || fc2 == null) return;
            if (fc1 == fc2) throw new FTValidationException(FTErrorCode.Validation_ClubsMustDiffer);
        }

        private IUnitOfWork m_uow;
    }
}
