/*
 * Edits one point list of a tournament, creating a new list with a default name when none is
 * given. The Validate methods check input, and OnAcceptChanges writes the name and abbreviation
 * back and adds the list to the tournament.
 */
using System;
using System.Linq;
using System.Text;

using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
	public class EditPointListPresenter : UowPresenter
	{
		private PointList m_plist;
		private Tournament m_tourn;

		public EditPointListPresenter(Model.Repository.IUnitOfWork existingUOW, Tournament t, PointList pl)
			: base(existingUOW)
		{
			if(pl == null)
				pl = new PointList(t, StringRepository.GetString(StringCode.NewPointList), string.Empty);

			m_plist = pl;
			m_tourn = t;
		}

		public PointList PointList
		{
			get { return m_plist; }
		}

		public void OnAcceptChanges(string name, string abbr)
		{
			m_plist.Name = name;
			m_plist.Abbreviation = abbr;
			m_tourn.AddPointList(m_plist);
		}

		public void ValidateName(string name)
		{
			if(string.IsNullOrEmpty(name))
				throw new FTValidationException(FTErrorCode.Validation_PointListNameRequired);
		}

		public void ValidateAbbreviation(string abbr)
		{
			// An empty abbreviation fails first. After that, any other list in the tournament with
			// the same abbreviation, ignoring case, is a duplicate: "abc" clashes with "ABC".
			if(string.IsNullOrEmpty(abbr))
				throw new FTValidationException(FTErrorCode.Validation_PointListAbbrRequired);

			// Make sure it's unique...
			if(m_tourn.PointLists.Any(pl => pl != m_plist && string.Compare(pl.Abbreviation, abbr, StringComparison.OrdinalIgnoreCase) == 0))
				throw new FTValidationException(FTErrorCode.Validation_DuplicatePointListAbbr);
		}
	}
}
