using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.UI.Forms;
using ValneTix.UI.Properties;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.Common;


namespace ValneTix.UI.Controls
{
	/// <summary>
	/// Shared grid logic for person rows: filling cells from a Person, validating name and club
	/// edits, and writing edited cells back with change records on the tournament.
	/// </summary>
	internal abstract class PersonGridUtil
	{
		#region Member Data
		protected IAuthorityData m_authData;
		#endregion

		#region Constants
		/// <summary>
		/// Gender cells compare against these display strings, so a stored cell value must match
		/// one of them exactly.
		/// </summary>
		public static readonly string[] kGenderStrings = new string[]
		{
			Strings.General_Male,
			Strings.General_Female
		};

		public static readonly string[] kHandStrings = new string[]
		{
			Strings.General_Left,
			Strings.General_Right
		};

		/// <summary>
		/// The entries after None are parsed case-insensitively as WheelchairCategory names when a
		/// cell changes, so they must stay valid enum names.
		/// </summary>
		public static readonly string[] kParaCategoryTypes = new string[]
		{
            Strings.General_None,
            //IWAS    mentioned 3 types of  Para
            "A",
            "B",
            "C"
		};
		#endregion

		#region Properties
		public IAuthorityData AuthData { get { return m_authData; } }
		/// <summary>
		/// Plain string comparison, so the abbreviation must match exactly, including case.
		/// </summary>
		public bool IsUSFA { get { return m_authData.AuthAbbr == "USFA"; } }
		#endregion

		#region Construction
		protected PersonGridUtil(IAuthorityData authData)
		{
			m_authData = authData;
		}
		#endregion

		#region Overridables
		/// <summary>
		/// Creates the appropriate dialog to display similar people
		/// </summary>
		/// <param name="similarPeople">People similar to the one we currently are trying to add</param>
		/// <returns>The dialog to display</returns>
		protected abstract Form GetSimilarPersonForm(IEnumerable<Person> similarPeople);
		#endregion

		#region Operations
		/// <summary>
		/// Determines if the club grid cells need updating
		/// </summary>
		/// <param name="mgr">The grid manager</param>
		/// <param name="per">The person</param>
		/// <returns>true if the club cells should be updated</returns>
		/// <remarks>Called before validating the club, used to determine if the combo box
		/// contains the club object, rather than displaying the club name.</remarks>
		public bool DoesClubColNeedUpdate(GridManager mgr, Person per)
		{
			// Checks Club1 first; Club2 is only looked at when Club1 is already present in its
			// combo column.
			if(!mgr.DoesComboColContain(GridColumnID.ClubName, per.Club1)) return true;
			return !mgr.DoesComboColContain(GridColumnID.Club2Name, per.Club2);
		}

		/// <summary>
		/// Refreshes the data in a row
		/// </summary>
		/// <param name="row">The row displaying the data</param>
		/// <param name="mgr">The grid manager</param>
		/// <param name="per">The person</param>
		protected void RefreshPersonRow(DataGridViewRow row, GridManager mgr, Person per)
		{
			mgr.SetCellValue(row, GridColumnID.LastName, per.LastName);
			mgr.SetCellValue(row, GridColumnID.Suffix, per.Suffix);
			mgr.SetCellValue(row, GridColumnID.FirstName, per.FirstName);
			mgr.SetCellValue(row, GridColumnID.MiddleName, per.MiddleName);
			mgr.SetCellValue(row, GridColumnID.NickName, per.NickName);
			mgr.SetCellValue(row, GridColumnID.ClubName, per.Club1);
			mgr.SetCellValue(row, GridColumnID.ClubAbbr, (per.Club1 == null) ? "" : per.Club1.ShortName);
			mgr.SetCellValue(row, GridColumnID.Club2Name, per.Club2);
			mgr.SetCellValue(row, GridColumnID.Club2Abbr, (per.Club2 == null) ? "" : per.Club2.ShortName);
			// The division is shown only when it belongs to the current authority; a division from
			// another authority, or none, shows an empty cell.
			if(per.Division != null && per.Division.Authority.Abbreviation == m_authData.AuthAbbr)
			{
				mgr.SetCellValue(row, GridColumnID.Division, per.Division);
			}
			else
			{
				mgr.SetCellValue(row, GridColumnID.Division, "");
			}
			// Indexes Region.Regions by the stored region number, so per.Region must be a valid
			// index into that list.
			mgr.SetCellValue(row, GridColumnID.Region, Region.Regions[per.Region]);
			mgr.SetCellValue(row, GridColumnID.Country, per.Country);
			mgr.SetCellValue(row, GridColumnID.BirthDate, per.BirthDate);
			mgr.SetCellValue(row, GridColumnID.BirthYear, per.BirthYear);
			mgr.SetCellValue(row, GridColumnID.BDVerified, per.BirthdateVerified);
			mgr.SetCellValue(row, GridColumnID.Gender, per.IsMale ? Strings.General_Male : Strings.General_Female);
			mgr.SetCellValue(row, GridColumnID.Handedness, per.IsLeftHanded ? Strings.General_Left : Strings.General_Right);
			// Shown as the enum name, which the ParaCategory branch of OnCellValueChanged parses
			// back.
			mgr.SetCellValue(row, GridColumnID.ParaCategory, per.IWASClassification.ToString());

		}

		/// <summary>
		/// Performs the validation called when a grid cell is validated
		/// </summary>
		/// <param name="pres">The presenter that owns the grid</param>
		/// <param name="cell">The cell being validated</param>
		/// <param name="colNum">The column index</param>
		/// <param name="formattedValue">The string in the cell</param>
		/// <param name="per">The person or referee this row represents</param>
		/// <returns>Returns true if a validation error occurred and validation of the grid
		/// should be cancelled</returns>
		public bool OnCellValidating(HasPersonGridPresenter pres, DataGridViewCell cell, GridColumnID colNum,
			object formattedValue, Person per)
		{
			// Returning true cancels the edit and keeps the user in the cell.
			bool cancelValidation = false;
			switch(colNum)
			{
				case GridColumnID.LastName:
					// The new value is trimmed before comparing, while the old formatted value is
					// not, so added surrounding spaces alone still count as a change.
					string lastName = ((string)formattedValue).Trim();
					string oldLastName = (string)cell.FormattedValue;
					if(lastName != oldLastName)
					{
						try
						{
							// Checks the new last name together with the current first name; a
							// failure shows the error and skips the similar-people lookup.
							pres.ValidateName(per.FirstName, lastName);
						}
						catch(FTValidationException fte)
						{
							UIUtil.ShowValidationError(fte);
							cancelValidation = true;
							break;
						}
						// Passes per.ID so the person being edited is not offered as their own
						// duplicate.
						IEnumerable<Person> similarPeople = pres.GetSimilarPeople(per.FirstName, lastName, per.NickName,
							per.IsMale, per.ID);
						// Cancelling the similar-people dialog cancels the edit.
						if(AskIfDuplicate(similarPeople)) cancelValidation = true;
					}
					break;
				case GridColumnID.FirstName:
					string firstName = ((string)formattedValue).Trim();
					string oldFirstName = (string)cell.FormattedValue;
					if(firstName != oldFirstName)
					{
						try
						{
							pres.ValidateName(firstName, per.LastName);
						}
						catch(FTValidationException fte)
						{
							UIUtil.ShowValidationError(fte);
							cancelValidation = true;
							break;
						}
						IEnumerable<Person> similarPeople = pres.GetSimilarPeople(firstName, per.LastName, per.NickName,
							per.IsMale, per.ID);
						if(AskIfDuplicate(similarPeople)) cancelValidation = true;
					}
					break;
				case GridColumnID.ClubName:
					// Clubs are checked as a pair, each edited column together with the other
					// club's current name; a missing other club is passed as "".
					string clubName = formattedValue as string;
					try
					{
						pres.ValidateClubs(clubName, (per.Club2 == null) ? "" : per.Club2.Name);
					}
					catch(FTValidationException fte)
					{
						UIUtil.ShowValidationError(fte);
						cancelValidation = true;
					}
					break;
				case GridColumnID.Club2Name:
					string club2Name = formattedValue as string;
					try
					{
						pres.ValidateClubs((per.Club1 == null) ? "" : per.Club1.Name, club2Name);
					}
					catch(FTValidationException fte)
					{
						UIUtil.ShowValidationError(fte);
						cancelValidation = true;
					}
					break;
			}
			return cancelValidation;
		}

		/// <summary>
		/// Performs the operation of updating a person with newly changed data
		/// </summary>
		/// <param name="pres">The presenter that owns the grid</param>
		/// <param name="cell">The cell whose data has changed</param>
		/// <param name="mgr">The grid manager object</param>
		/// <param name="colNum">The column number of the changed data</param>
		/// <param name="per">The person to update</param>
		/// <param name="t">The tournament whose data has changed</param>
		/// <returns>True if the data was applied; false if there was no cell or the club did not change</returns>
		public virtual bool OnCellValueChanged(HasPersonGridPresenter pres, DataGridViewCell cell, GridManager mgr,
			GridColumnID colNum, Person per, FencingEvent ev, ValneTix.Model.Core.Tournament t)
		{
			// A null cell means nothing is applied; the referee override also stops on this false.
			if(cell == null) return false;
			bool clubChanged = false;
			switch(colNum)
			{
				case GridColumnID.LastName:
					string lastName = cell.FormattedValue as string ?? "";
					// Case-only edits are stored but not logged, because the log check ignores
					// case.
					if(t != null && !string.Equals(lastName, per.LastName, StringComparison.CurrentCultureIgnoreCase))
					{
						t.RecordPersonChange(per, PersonChangeField.LastName, per.LastName, lastName); 
					}
					per.LastName = lastName;
					break;
				case GridColumnID.Suffix:
					string suffix = cell.FormattedValue as string ?? "";
					if(t != null && !string.Equals(suffix, per.Suffix, StringComparison.CurrentCultureIgnoreCase))
					{
						t.RecordPersonChange(per, PersonChangeField.Suffix, per.Suffix, suffix);
					}
					per.Suffix = suffix;
					break;
				case GridColumnID.FirstName:
					string firstName = cell.FormattedValue as string ?? "";
					if(t != null && !string.Equals(firstName, per.FirstName, StringComparison.CurrentCultureIgnoreCase))
					{
						t.RecordPersonChange(per, PersonChangeField.FirstName, per.FirstName, firstName);
					}
					per.FirstName = firstName;
					break;
				case GridColumnID.MiddleName:
					string middleName = cell.FormattedValue as string ?? "";
					if(t != null && !string.Equals(middleName, per.MiddleName, StringComparison.CurrentCultureIgnoreCase))
					{
						t.RecordPersonChange(per, PersonChangeField.MiddleName, per.MiddleName, middleName);
					}
					per.MiddleName = middleName;
					break;
				case GridColumnID.NickName:
					string nickName = cell.FormattedValue as string ?? "";
					if(t != null && !string.Equals(nickName, per.NickName, StringComparison.CurrentCultureIgnoreCase))
					{
						t.RecordPersonChange(per, PersonChangeField.NickName, per.NickName, nickName);
					}
					per.NickName = nickName;
					break;
				case GridColumnID.Gender:
					// Any value other than the Male string, including null, sets the person to
					// female.
					bool gender = (cell.Value as string) == Strings.General_Male;
					if(t != null && gender != per.IsMale)
					{
						t.RecordPersonChange(per, PersonChangeField.Gender,
							per.IsMale ? Strings.General_Male : Strings.General_Female,
							gender ? Strings.General_Male : Strings.General_Female);
					}
					per.IsMale = gender;
					break;
				case GridColumnID.BirthDate:
					DateTime? birthDate = cell.Value as DateTime?;
					if(t != null && birthDate != per.BirthDate)
					{
						t.RecordPersonChange(per, PersonChangeField.BirthDate,
							(per.BirthDate == null) ? Strings.General_Unknown : per.BirthDate.Value.ToShortDateString(),
							(birthDate == null) ? Strings.General_Unknown : birthDate.Value.ToShortDateString());
					}
					per.BirthDate = birthDate;
					break;
				case GridColumnID.BirthYear:
					// An empty year is stored as 0 and logged as Unknown.
					int birthYear = (cell.Value as int?) ?? 0;
					if(t != null && birthYear != per.BirthYear)
					{
						// Year edits are logged under the BirthDate field, the same field as full
						// date edits.
						t.RecordPersonChange(per, PersonChangeField.BirthDate,
							(per.BirthYear == 0) ? Strings.General_Unknown : per.BirthYear.ToString(),
							(birthYear == 0) ? Strings.General_Unknown : birthYear.ToString());
					}
					per.BirthYear = birthYear;
                    // Writes the stored value back so a cleared cell displays 0.
                    mgr.SetCellValue(cell.DataGridView.Rows[cell.RowIndex], GridColumnID.BirthYear, per.BirthYear);
					break;
				case GridColumnID.BDVerified:
					// Assumes the checkbox cell always holds a bool; a null value would throw
					// here.
					per.BirthdateVerified = (bool)cell.Value;
					break;
				case GridColumnID.Handedness:
					string handedness = cell.Value as string;
					per.IsLeftHanded = (handedness == Strings.General_Left);
					break;
				case GridColumnID.ParaCategory:
					WheelchairCategory paraCategory;
                    // Text that is not an enum name leaves the classification unchanged.
                    if (Enum.TryParse<WheelchairCategory>(cell.Value as string, true, out paraCategory))
                    {
                            per.IWASClassification = paraCategory;
                    }
					break;
				case GridColumnID.ClubName:
					// The club to set
					FencingClub club1 = cell.Value as FencingClub;
					// Don't do anything if the value hasn't really changed
					if(club1 == per.Club1) return false;
					// Only a real club change sets clubChanged, which triggers the affiliation
					// update after the switch.
					if(t != null && club1 != per.Club1)
					{
						// Record the change of club
						t.RecordPersonChange(per, PersonChangeField.Club1, (per.Club1 == null) ? Strings.General_NoneParens : per.Club1.Name,
							(club1 == null) ? Strings.General_NoneParens : club1.Name);
						clubChanged = true;
					}
					// Set the object
					per.Club1 = club1;
					// Make sure it's the right short club name
					mgr.SetCellValue(cell.DataGridView.Rows[cell.RowIndex], GridColumnID.ClubAbbr,
						(per.Club1 == null) ? "" : per.Club1.ShortName);
					break;
				case GridColumnID.Club2Name:
					// The club 2 to set
					FencingClub club2 = cell.Value as FencingClub;
					// Don't do anything if the value hasn't really changed
					if(club2 == per.Club2) return false;
					if(t != null && club2 != per.Club2)
					{
						// Record the change of club
						t.RecordPersonChange(per, PersonChangeField.Club2, (per.Club2 == null) ? Strings.General_NoneParens : per.Club2.Name,
							(club2 == null) ? Strings.General_NoneParens : club2.Name);
						clubChanged = true;
					}
					// Set the object
					per.Club2 = club2;
					// Make sure it's the right short club 2 name
					mgr.SetCellValue(cell.DataGridView.Rows[cell.RowIndex], GridColumnID.Club2Abbr,
						(per.Club2 == null) ? "" : per.Club2.ShortName);
					break;
				case GridColumnID.Division:
					// The division to set
					Division div = cell.Value as Division;
					// Division and country changes also set clubChanged, so affiliation changes
					// are reapplied for them as well.
					if(t != null && div != per.Division)
					{
						t.RecordPersonChange(per, PersonChangeField.Division, (per.Division == null) ? Strings.General_NoneParens : per.Division.Name,
							(div == null) ? Strings.General_NoneParens : div.Name);
						clubChanged = true;
					}
					per.Division = div;
					// The region is derived from the division, with 0 when there is no division,
					// and the Region cell is refreshed to match, overwriting any manual region
					// choice.
					per.Region = (div == null) ? 0 : RegionMap.DivisionToRegion(div);
					// Make sure it's the right short region object
					mgr.SetCellValue(cell.DataGridView.Rows[cell.RowIndex], GridColumnID.Region, Region.Regions[per.Region]);
					break;
				case GridColumnID.Region:
					// The region to set
					Region region = cell.Value as Region;
					// An empty region cell is reset to region 0 both in the person and on screen.
					if(region == null)
					{
						region = Region.Regions[0];
						mgr.SetCellValue(cell.DataGridView.Rows[cell.RowIndex], GridColumnID.Region, region);
					}
					per.Region = region.Value;
					break;

				case GridColumnID.Country:
					Country country = cell.Value as Country;
					if(t != null && country != per.Country)
					{
						t.RecordPersonChange(per, PersonChangeField.Country, (per.Country == null) ? Strings.General_NoneParens : per.Country.Name,
							(country == null) ? Strings.General_NoneParens : country.Name);
						clubChanged = true;
					}
					per.Country = country;
					break;
			}
			// Runs once, after the person has been updated, so the affiliation changes see the new
			// values.
			if(clubChanged && t != null) t.ApplyPersonAffiliationChanges(per);

			return true;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Determines if the user wants to continue adding a person using the given similar referee
		/// </summary>
		/// <param name="similarPeople">People similar to the one we are about to add</param>
		/// <returns>True iff the user decides to stop adding this referee; false if user wants to continue</returns>
		private bool AskIfDuplicate(IEnumerable<Person> similarPeople)
		{
			// The dialog is shown only when there is at least one match; with no matches the edit
			// always goes ahead.
			if(similarPeople.Any())
			{
				using(Form dlg = GetSimilarPersonForm(similarPeople))
				{
					// Any result other than Cancel lets the edit continue.
					if(dlg.ShowDialog() == DialogResult.Cancel) 
						return true;
				}
			}
			return false;
		}
		#endregion
	}
}
