/*
 * Wraps an affiliation as an ID and a display abbreviation; a non-empty trueCountry replaces the
 * short name, and a null affiliation gives ID 0 and an empty abbreviation.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
	public class AffiliationViewModel
	{
		public AffiliationViewModel(IAffiliation aff, string trueCountry = null)
		{
			if (aff == null)
			{
				ID = 0;
				Abbreviation = string.Empty;
				return;
			}

			ID = aff.ID;
            // The override is checked only after the null check, so it is ignored when no
            // affiliation is given.
            if (!string.IsNullOrEmpty(trueCountry))
            {
                Abbreviation = trueCountry;
                return;
            }
			Abbreviation = aff.ShortName;
		}

		public override string ToString()
		{
			return Abbreviation;
		}

		public long ID { get; private set; }
		public string Abbreviation { get; private set; }
	}
}
