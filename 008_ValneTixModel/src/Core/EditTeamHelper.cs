/*
 * Checks and applies a new name for one team within its team event. ValidateTeamName trims the
 * name and throws FTValidationException if it is empty or matches another team's name, ignoring
 * case. SetTeamName does not validate, so ValidateTeamName has to run first.
 */
using System;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public class EditTeamHelper
	{
		private TeamEvent m_eventObj;
		private Team m_team;

		public EditTeamHelper(TeamEvent ev, Team t)
		{
			m_eventObj = ev;
			m_team = t;
		}

		public void ValidateTeamName(string newName)
		{
			newName = newName.Trim();
			if (newName.Length == 0)
				throw new FTValidationException(FTErrorCode.Validation_TeamNameRequired);
			if (IsDuplicateTeamName(newName))
				throw new FTValidationException(FTErrorCode.Validation_DuplicateTeamName);
		}

		public void SetTeamName(string newName)
		{
			m_team.Name = newName.Trim();
		}

		private bool IsDuplicateTeamName(string newName)
		{
			foreach (Team t in m_eventObj.AllCompetitors)
			{
				// The team being edited is skipped, so keeping its current name is not a
				// duplicate.
				if (t != m_team && String.Compare(t.Name, newName, StringComparison.CurrentCultureIgnoreCase) == 0)
					return true;
			}

			return false;
		}
	}
}
