/*
 * Reads a CSV file of people, turns each accepted row into an external person record (plus any
 * clubs it names), and synchronizes those records with the database. The constructor registers the
 * column labels this importer recognizes. ImportData builds the division filter, loads the file so
 * the abstract OnReadLine runs once per row, and then picks per-field sync modes from the columns
 * that are mapped. Row handlers use GetPersonData and GetPersonName, which append to the shared
 * m_personList and m_clubList and add warnings to m_warningList. ProcessImportedData must run
 * after ImportData; it hands those lists to ExternalDatabase.Synchronize and keeps the imported
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using log4net;

using Kent.Boogaart.KBCsv;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;

namespace ValneTix.Model.CsvImport
{
	/// <summary>
	/// Subclasses decide how each row is handled by implementing OnReadLine; the parsing, filtering
	/// and club-matching helpers here are shared by all of them.
	/// </summary>
	public abstract class PersonCsvImporter : CsvImporterBase
	{
		/// <summary>
		/// Upper-cased abbreviations of the selected divisions, built in ImportData before the file
		/// is loaded; GetPersonData reads it for every row, so it is null until ImportData has run.
		/// </summary>
		private List<string> m_divAbbrsToInclude;

		/// <summary>
		/// Filled only by ProcessImportedData from the synchronizer's results; ImportedClubs
		/// returns null before that.
		/// </summary>
		private List<FencingClub> m_importedClubs;

		/// <summary>
		/// Filled only by ProcessImportedData; ImportedPeople returns null before that.
		/// </summary>
		private List<Person> m_importedPeople;

		protected PersonCsvImporter(IUnitOfWork uow, Authority auth, ObjectSyncMode defaultMode) : base(uow, auth, defaultMode)
		{
			// The authority's data decides which optional columns are offered: a division column
			// only when the authority has divisions, and region and fence-permission columns only
			// for one authority abbreviation.
			IAuthorityData authData = AuthDataFactory.GetAuthData(auth);
			// Each field type is paired with a localized label; columns the importer can read must
			// be registered here for the user to map them.
			m_fieldNames.Add( CsvFieldType.FullName, StringRepository.GetString( StringCode.CsvFullName ) );
			m_fieldNames.Add( CsvFieldType.FirstName, StringRepository.GetString( StringCode.CsvFirstName ) );
			m_fieldNames.Add( CsvFieldType.MiddleName, StringRepository.GetString( StringCode.CsvMiddleName ) );
			m_fieldNames.Add( CsvFieldType.LastName, StringRepository.GetString( StringCode.CsvLastName ) );
			m_fieldNames.Add( CsvFieldType.Suffix, StringRepository.GetString( StringCode.CsvSuffix ) );
			m_fieldNames.Add( CsvFieldType.NickName, StringRepository.GetString( StringCode.CsvNickName ) );
			m_fieldNames.Add( CsvFieldType.Gender, StringRepository.GetString( StringCode.CsvGender ) );
			m_fieldNames.Add( CsvFieldType.BirthDate, StringRepository.GetString( StringCode.CsvBirthDate ) );
			m_fieldNames.Add( CsvFieldType.BDVerified, StringRepository.GetString( StringCode.CsvBirthDateVerified ) );
			if( authData.HasDivisions == true ) {
				m_fieldNames.Add( CsvFieldType.Division, StringRepository.GetString( StringCode.CsvDivision ) );
			}
			m_fieldNames.Add( CsvFieldType.ClubName, StringRepository.GetString( StringCode.CsvClub1Name ) );
			m_fieldNames.Add( CsvFieldType.ClubAbbr, StringRepository.GetString( StringCode.CsvClub1Abbr ) );
			m_fieldNames.Add( CsvFieldType.ClubMemberNum, StringRepository.GetString( StringCode.CsvClub1MemberNum ) );
			m_fieldNames.Add( CsvFieldType.Club2Name, StringRepository.GetString( StringCode.CsvClub2Name ) );
			m_fieldNames.Add( CsvFieldType.Club2Abbr, StringRepository.GetString( StringCode.CsvClub2Abbr ) );
			m_fieldNames.Add( CsvFieldType.Club2MemberNum, StringRepository.GetString( StringCode.CsvClub2MemberNum ) );
			m_fieldNames.Add( CsvFieldType.MemberNum, StringRepository.GetString( StringCode.CsvMemberNum ) );
			m_fieldNames.Add( CsvFieldType.MemberExpiration, StringRepository.GetString( StringCode.CsvMemberExpiration ) );
			m_fieldNames.Add( CsvFieldType.Country, StringRepository.GetString( StringCode.CsvCountry ) );
			// Region, CanFenceLocal and CanFenceRegional are offered only when the abbreviation
			// matches this exact, case-sensitive literal.
			if( authData.AuthAbbr == "USFA" ) {
				m_fieldNames.Add( CsvFieldType.Region, StringRepository.GetString( StringCode.CsvRegion ) );
				m_fieldNames.Add( CsvFieldType.CanFenceLocal, StringRepository.GetString( StringCode.CsvCanFenceLocal ) );
				m_fieldNames.Add( CsvFieldType.CanFenceRegional, StringRepository.GetString( StringCode.CsvCanFenceRegional ) );
			}
		}

		public override IEnumerable<FencingClub> ImportedClubs  {
			get { return m_importedClubs; }
		}

		public override IEnumerable<Person> ImportedPeople { 
			get { return m_importedPeople; } 
		}

		/// <summary>
		/// Order matters: the base class prepares state first, the division filter must exist
		/// before Load triggers OnReadLine, and SetSyncModes runs after loading. The separator is
		/// ';' or ',' from m_bSemicolonSep, and the selected format's column headers are passed
		/// when a format is chosen, otherwise null.
		/// </summary>
		public override void ImportData() {
			base.ImportData();
			m_divAbbrsToInclude = (from d in DivisionsToInclude select d.Abbreviation.ToUpper()).ToList();
			m_csvFile.Load( m_inputFileName, new CsvFile.ReadCsvLineFunc( OnReadLine ), m_bSemicolonSep ? ';' : ',', SelectedFormat == null ? null : SelectedFormat.ColumnHeaders );
			SetSyncModes();
		}

		/// <summary>
		/// Each call builds a new ExternalDatabase under a fresh Guid, passes it the rows and sync
		/// settings gathered during ImportData, replaces the imported club and person lists with
		/// its results, and returns the flag Synchronize reports.
		/// </summary>
		public override bool ProcessImportedData(IDBSyncResponder resp) {
			// synchronize the two databases
			ExternalDatabase extDB = new ExternalDatabase( Guid.NewGuid() );
			bool bTimedOut = extDB.Synchronize( m_clubList, m_personList, m_clubSync, m_personSync, false, m_uow, resp );
			m_importedClubs = extDB.ImportedClubs.ToList();
			m_importedPeople = extDB.ImportedPeople.ToList();
			return bTimedOut;
		}

		/// <summary>
		/// A field takes the CSV value (AcceptExternal) only when a column that feeds it is mapped;
		/// otherwise the database value is kept (AcceptInternal). A full-name column feeds all five
		/// name parts because it is split by NameConverter. For example, a file mapping only
		/// FirstName and LastName syncs those two while middle name, nickname and suffix stay as
		/// stored.
		/// </summary>
		protected virtual void SetSyncModes() {
			bool bNameDivideNeeded = IsColumnPresent( CsvFieldType.FirstName ) || IsColumnPresent( CsvFieldType.FullName );
			bool bLNameDivideNeeded = IsColumnPresent( CsvFieldType.LastName ) || IsColumnPresent( CsvFieldType.FullName );
			bool bMNameDivideNeeded = IsColumnPresent( CsvFieldType.MiddleName ) || IsColumnPresent( CsvFieldType.FullName );
			bool bNickNameDivideNeeded = IsColumnPresent( CsvFieldType.NickName ) || IsColumnPresent( CsvFieldType.FullName );
			bool bSuffixDivideNeeded = IsColumnPresent( CsvFieldType.Suffix ) || IsColumnPresent( CsvFieldType.FullName );
			m_personSync.SetSyncMode( PersonSyncFields.FirstName, bNameDivideNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			m_personSync.SetSyncMode( PersonSyncFields.LastName, bLNameDivideNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			m_personSync.SetSyncMode( PersonSyncFields.MiddleName, bMNameDivideNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			m_personSync.SetSyncMode( PersonSyncFields.NickName, bNickNameDivideNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			m_personSync.SetSyncMode( PersonSyncFields.Suffix, bSuffixDivideNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			bool bIsMaleSyncNeeded = IsColumnPresent( CsvFieldType.Gender );
			m_personSync.SetSyncMode( PersonSyncFields.IsMale, bIsMaleSyncNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			bool bBirthDateNeeded = IsColumnPresent( CsvFieldType.BirthDate );
			m_personSync.SetSyncMode( PersonSyncFields.BirthDate, bBirthDateNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			bool bBDVerifyNeeded = IsColumnPresent( CsvFieldType.BDVerified );
			m_personSync.SetSyncMode( PersonSyncFields.BDVerified, bBDVerifyNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			bool bDivSyncNeeded = IsColumnPresent( CsvFieldType.Division );
			m_personSync.SetSyncMode( PersonSyncFields.Division, bDivSyncNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			bool bCountrySyncNeeded = IsColumnPresent( CsvFieldType.Country );
			m_personSync.SetSyncMode( PersonSyncFields.Country, bCountrySyncNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			bool bRegionSyncNeeded = IsColumnPresent( CsvFieldType.Region );
			m_personSync.SetSyncMode( PersonSyncFields.Region, bRegionSyncNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			// we always want to keep internal data for lefthanded
			m_personSync.SetSyncMode( PersonSyncFields.IsLeftHanded, ObjectSyncMode.AcceptInternal );
			// Any one of the three weapon rating columns is enough to accept all weapon ratings
			// from the file, and likewise below for referee ratings.
			bool bWeaponRatingNeeded = 
				IsColumnPresent( CsvFieldType.FoilWeapRating ) || IsColumnPresent( CsvFieldType.EpeeWeapRating ) || IsColumnPresent( CsvFieldType.SaberWeapRating );
			m_personSync.SetSyncMode( PersonSyncFields.WeaponRatings, bWeaponRatingNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			bool bRefRatingNeeded = 
				IsColumnPresent( CsvFieldType.FoilRefRating ) || IsColumnPresent( CsvFieldType.EpeeRefRating ) || IsColumnPresent( CsvFieldType.SaberRefRating );
			m_personSync.SetSyncMode( PersonSyncFields.RefereeRatings, bRefRatingNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			// A club slot is taken from the file when its name or member-number column is mapped;
			// an abbreviation column alone is not enough, matching GetClubID, which returns 0
			// without a name or member-number column.
			bool bClub1Needed = IsColumnPresent( CsvFieldType.ClubName ) || IsColumnPresent( CsvFieldType.ClubMemberNum );
			bool bClub2Needed = IsColumnPresent( CsvFieldType.Club2Name ) || IsColumnPresent( CsvFieldType.Club2MemberNum );
			m_personSync.SetSyncMode( PersonSyncFields.Club1, bClub1Needed ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			m_personSync.SetSyncMode( PersonSyncFields.Club2, bClub2Needed ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			// Club field modes combine both club slots, so a name column for either slot makes
			// club names external for all clubs.
			bool bClubNameNeeded = IsColumnPresent( CsvFieldType.ClubName ) || IsColumnPresent( CsvFieldType.Club2Name );
			bool bClubAbbrNeeded = IsColumnPresent( CsvFieldType.ClubAbbr ) || IsColumnPresent( CsvFieldType.Club2Abbr );
			bool bClubMemNumNeeded = IsColumnPresent( CsvFieldType.ClubMemberNum ) || IsColumnPresent( CsvFieldType.Club2MemberNum );
			m_clubSync.SetSyncMode( ClubSyncFields.Name, bClubNameNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			m_clubSync.SetSyncMode( ClubSyncFields.Abbreviation, bClubAbbrNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			m_clubSync.SetSyncMode( ClubSyncFields.MemberNum, bClubMemNumNeeded ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal );
			// keep all the club info that is not imported
			m_clubSync.SetSyncMode( ClubSyncFields.Location, ObjectSyncMode.AcceptInternal );
			m_clubSync.SetSyncMode( ClubSyncFields.Division, ObjectSyncMode.AcceptInternal );
			m_clubSync.SetSyncMode( ClubSyncFields.Country, ObjectSyncMode.AcceptInternal );
		}

		/// <summary>
		/// Called by CsvFile.Load for each row with its fields and line number.
		/// </summary>
		protected abstract bool OnReadLine( IList<string> rowFields, long lineNum );

		/// <summary>
		/// Returns null when the row is skipped: a required name part is missing, the member type
		/// does not match the format's filter, or the row's division is not selected. Otherwise it
		/// fills region, country, division, gender, birth date, clubs and membership, gives the
		/// person the next ID and adds it to m_personList.
		/// </summary>
		protected ExternalPerson GetPersonData( IList<string> rowFields, long lineNum ) {
			ExternalPerson person = GetPersonName( rowFields, lineNum );
			if( person == null ) {
				return null;
			}

			// get the division and country, but these may be different from the global ones because we allow
			// a row override (some people may fence in another division or country).  We will use these
			// values wherever the global ones are used.
			string divAbbr;
			string abbr;
			// The member-type filter applies only when the column is mapped and the format defines
			// a non-empty filter; comparison ignores case under the current culture, so a filter
			// "Adult" keeps "adult" rows and drops "Youth" rows.
			if( IsColumnPresent( CsvFieldType.MemberType ) == true && string.IsNullOrEmpty( SelectedFormat.MemberTypeFilter ) == false ) {
				string memType = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.MemberType ) );
				if( string.Compare( SelectedFormat.MemberTypeFilter, memType, StringComparison.CurrentCultureIgnoreCase ) != 0 ) {
					return null;
				}
			}

			// Missing country or division cells raise no warning here (the flag is false), but
			// values that cannot be resolved still do.
			GetDivisionAndCountry( rowFields, lineNum, false, out divAbbr, out abbr );

			// A row without a division is kept only when every division is selected, detected by
			// equal counts; with 3 of 12 divisions selected such a row is dropped. A row with a
			// division is matched case-insensitively because both sides are upper-cased.
			if( string.IsNullOrEmpty( divAbbr ) ) {
				if( m_divAbbrsToInclude.Count != AllDivisions.Count() ) {
					return null;
				}
			} else {
				if( m_divAbbrsToInclude.Contains( divAbbr.ToUpper() ) == false ) {
					return null;
				}
			}

			// get the region
			if( IsColumnPresent( CsvFieldType.Region ) ) {
				string sReg = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.Region ) );
				int region;
				if( !string.IsNullOrEmpty( sReg ) && int.TryParse( sReg, out region ) == true ) {
					// regions only go from 0 to 6
					if( region >= 0 && region <= 6 ) {
						person.Region = region;
					}
				}
			}

			// The abbreviation is empty when the country column is unmapped, blank or unresolved.
			person.CountryAbbr = abbr;
			// One non-ASCII spelling of a country code is rewritten to its ASCII form before being
			// stored.
			if( person.CountryAbbr == "TÜR" ) {
				person.CountryAbbr = "TUR";
			}

			// The stored value joins authority and division with a bar, so authority "ABC" and
			// division "NE" give "ABC|NE"; no division gives an empty string.
			if( !string.IsNullOrEmpty( divAbbr ) ) {
				person.AuthDivAbbr = string.Format( "{0}|{1}", m_auth.Abbreviation, divAbbr );
			} else {
				person.AuthDivAbbr = string.Empty;
			}

			person.IsMale = GetGender( rowFields, lineNum );

			// A year-only birth date becomes January 1 of that year, via the default month 1 and
			// day 1.
			person.BirthDate = GetDateOrYear( rowFields, lineNum, CsvFieldType.BirthDate, StringRepository.GetString( StringCode.CsvBirthDate ), 1, 1 );
			// Only "true", "yes" or "x" in any case set the flag; any other text leaves BDVerified
			// untouched.
			if( IsColumnPresent( CsvFieldType.BDVerified ) == true ) {
				string sBDVerified = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.BDVerified ) );
				if( string.IsNullOrEmpty( sBDVerified ) == false ) {
					if( string.Compare( sBDVerified, "true", StringComparison.InvariantCultureIgnoreCase ) == 0 ||
						string.Compare( sBDVerified, "yes", StringComparison.InvariantCultureIgnoreCase ) == 0 ||
						string.Compare( sBDVerified, "x", StringComparison.InvariantCultureIgnoreCase ) == 0 ) {
						person.BDVerified = true;
					}
				}
			}

			// Both club slots use bWarnOnMissing false, so a blank club name yields 0 (no club)
			// without a warning.
			person.Club1ID = GetClubID( rowFields, lineNum, GetCsvColumnIndex( CsvFieldType.ClubName ), GetCsvColumnIndex( CsvFieldType.ClubAbbr ), GetCsvColumnIndex( CsvFieldType.ClubMemberNum ), false );
			person.Club2ID = GetClubID( rowFields, lineNum, GetCsvColumnIndex( CsvFieldType.Club2Name ), GetCsvColumnIndex( CsvFieldType.Club2Abbr ), GetCsvColumnIndex( CsvFieldType.Club2MemberNum ), false );
			// A membership is recorded only when the row has a non-empty member number; the
			// expiration and fence flags are read only in that case.
			string sMemNum = GetMemberNum( rowFields );
			if( !string.IsNullOrEmpty( sMemNum ) ) {
				// A year-only expiration defaults to the authority's season-end month and day of
				// that year.
				DateTime? dtExpire = GetDateOrYear( rowFields, lineNum, CsvFieldType.MemberExpiration, StringRepository.GetString( StringCode.CsvExpirationDate ), m_auth.SeasonEndMonth, m_auth.SeasonEndDay );
				// if we still don't have an expiration date, maybe it's just a "Y" in member type
				if( dtExpire == null && string.Compare( GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.MemberType ) ), "y", StringComparison.InvariantCultureIgnoreCase ) == 0 ) {
					// Worked example: with season end month 6 day 30, running on month 7 day 5
					// gives month 6 day 30 of next year, while running on month 6 day 30 itself
					// keeps this year, since today is not later than the season end.
					DateTime seasonEnd = new DateTime( DateTime.Today.Year, m_auth.SeasonEndMonth, m_auth.SeasonEndDay );
					if( DateTime.Today > seasonEnd ) {
						// once the date is past we have to renew for the next season
						dtExpire = new DateTime( DateTime.Today.Year + 1, m_auth.SeasonEndMonth, m_auth.SeasonEndDay );
					} else {
						dtExpire = seasonEnd;
					}
				}
				// These flags are true only for the exact, case-sensitive text "Yes"; "yes" or "Y"
				// give false.
				bool bLocal = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.CanFenceLocal ) ) == "Yes";
				bool bRegional = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.CanFenceRegional ) ) == "Yes";
				person.AddMembership( dtExpire, m_auth.Abbreviation, sMemNum, bLocal, bRegional );
			}
			// IDs are handed out in order only to accepted rows, so skipped rows use no ID.
			person.ID = m_nextPersonID;
			m_nextPersonID++;
			m_personList.Add( person );
			return person;
		}

		/// <summary>
		/// Builds a person holding only name parts, either from a single full-name column or from
		/// separate columns; a blank full name, first name or last name adds a warning with the
		/// line number and returns null.
		/// </summary>
		protected ExternalPerson GetPersonName( IList<string> rowFields, long lineNum ) {
			string name;
			string mName;
			string lName;
			string suffix;
			string nick;
			int nameColIndex = GetCsvColumnIndex( CsvFieldType.FullName );
			if( nameColIndex != -1 ) {
				string fullName = GetRowField( rowFields, nameColIndex );
				if( string.IsNullOrEmpty( fullName ) ) {
					m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvFullNameMissing ), lineNum ) );
					return null;
				}
				// NameConverter splits the full text into first, middle, last, suffix and
				// nickname.
				NameConverter.Convert( fullName, out name, out mName, out lName, out suffix, out nick );
			} else {
				name = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.FirstName ) );
				if( string.IsNullOrEmpty( name ) ) {
					m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvFirstNameMissing ), lineNum ) );
					return null;
				}
				lName = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.LastName ) );
				if( string.IsNullOrEmpty( lName ) ) {
					m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvLastNameMissing ), lineNum ) );
					return null;
				}
				// we may still be able to convert others
				NameConverter.Convert( ref name, out mName, ref lName, out suffix, out nick );
				// but our imports have set values for some of these fields, so just override the converted names
				int colIndex = GetCsvColumnIndex( CsvFieldType.MiddleName );
				if( colIndex != -1 ) {
					mName = GetRowField( rowFields, colIndex );
				}
				colIndex = GetCsvColumnIndex( CsvFieldType.NickName );
				if( colIndex != -1 ) {
					nick = GetRowField( rowFields, colIndex );
				}
				colIndex = GetCsvColumnIndex( CsvFieldType.Suffix );
				if( colIndex != -1 ) {
					suffix = GetRowField( rowFields, colIndex );
				}
			}

			ExternalPerson person = new ExternalPerson {
				FirstName = name,
				MiddleName = mName,
				LastName = lName,
				Suffix = suffix,
				NickName = nick,
			};
			return person;
		}

		/// <summary>
		/// Without a gender column every person is male. With one, only the first character counts:
		/// "female" gives false, "m" gives true, and an empty value or one such as "X" adds a
		/// warning and is treated as male.
		/// </summary>
		private bool GetGender( IList<string> rowFields, long lineNum ) {
			// assume male
			bool bIsMale = true;
			if( IsColumnPresent( CsvFieldType.Gender ) == true ) {
				string gender = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.Gender ) );
				if( gender.Length == 0 || "MFmf".IndexOf( gender[0] ) == -1 ) {
					string warnMsg = string.Format( StringRepository.GetString( StringCode.CsvGenderMissing ), gender, lineNum );
					m_warningList.Add( warnMsg );
					gender = "M";
				}
				bIsMale = gender[0] == 'M' || gender[0] == 'm';
			}
			return bIsMale;
		}

		/// <summary>
		/// Values longer than four characters are parsed as full dates with DateTime.TryParse;
		/// shorter ones are read as a year and completed with the given default month and day, so
		/// "1998" gives January 1 1998 for a birth date. Unparsable text adds a warning and returns
		/// null; a number outside the DateTime year range, such as 0, returns null without a
		/// warning.
		/// </summary>
		private DateTime? GetDateOrYear( IList<string> rowFields, long lineNum, CsvFieldType type, string name, int defaultMonth, int defaultDay ) {
			DateTime? date = null;
			if( IsColumnPresent( type ) == true ) {
				string dateField = GetRowField( rowFields, GetCsvColumnIndex( type ) );
				if( dateField.Length > 0 ) {
					// if this is more than 4 digits, it should be a date already
					if( dateField.Length > 4 ) {
						DateTime dt;
						if( DateTime.TryParse( dateField, out dt ) == false ) {
							string warnMsg = string.Format( StringRepository.GetString( StringCode.CsvDateYearMissing ), name, dateField, lineNum );
							m_warningList.Add( warnMsg );
						} else {
							date = dt;
						}
					} else {
						// we assume that these are year values only and we assume
						// the dates should be 1/1 or the end of the season
						int year;
						if( int.TryParse( dateField, out year ) == false ) {
							string warnMsg = string.Format( StringRepository.GetString( StringCode.CsvDateYearMissing ), name, dateField, lineNum );
							m_warningList.Add( warnMsg );
						} else if( year >= DateTime.MinValue.Year && year <= DateTime.MaxValue.Year ) {
							date = new DateTime( year, defaultMonth, defaultDay );
						}
					}
				}
			}
			return date;
		}

		/// <summary>
		/// Returns an empty string when the column is unmapped; the value is upper-cased.
		/// </summary>
		protected string GetMemberNum( IList<string> rowFields ) {
			string memNum = string.Empty;
			if( IsColumnPresent( CsvFieldType.MemberNum ) == true ) {
				memNum = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.MemberNum ) );
			}
			return memNum.ToUpper();
		}

		/// <summary>
		/// Returns the ID of a matching or newly added local club, or 0 for no club. At least a
		/// name or member-number column is required; an abbreviation column alone gives 0. A member
		/// number is matched first against clubs already gathered, then against the database, whose
		/// club supplies name, abbreviation, location, country and division for a new local entry.
		/// </summary>
		private long GetClubID( IList<string> rowFields, long lineNum, int nameColIndex, int abbrColIndex, int memNumColIndex, bool bWarnOnMissing ) {
			if( nameColIndex == -1 && abbrColIndex == -1 && memNumColIndex == -1 ) {
				return 0;
			}
			if( nameColIndex == -1 && memNumColIndex == -1 ) {
				return 0;
			}

			string memNum = string.Empty;
			string name = string.Empty;
			string abbr = string.Empty;
			string location = string.Empty;
			string countryAbbr = string.Empty;
			string divAbbr = string.Empty;
			if( memNumColIndex != -1 ) {
				memNum = GetRowField( rowFields, memNumColIndex ).Trim().ToUpper();
				string tmpMemNum = memNum;
				if( !string.IsNullOrEmpty( memNum ) ) {
					memNum = memNum.ToUpper();

					// first try to find it on the local list, because these people weren't persisted
					ExternalClub localClub = m_clubList.SingleOrDefault( c => c.MemberNum == memNum );
					if( localClub != null ) {
						return localClub.ID;
					}

					IClubRepository dbFac = IoC.Resolve<IClubRepository>();
					FencingClub memClub = dbFac.GetByMemberNum( m_uow, memNum );
					if( memClub != null ) {
						name = memClub.Name;
						abbr = memClub.Abbreviation;
						location = memClub.Location;
						countryAbbr = ( memClub.Country == null ) ? string.Empty : memClub.Country.Abbreviation;
						divAbbr = ( memClub.Division == null ) ? string.Empty : memClub.Division.AuthDivAbbr;
					} else {
						if( nameColIndex == -1 ) {
							// we don't have the name, so we can't use the member number because we don't know
							// if it is a member of the club we want... this probably holds for abbr as well
							// UNLESS we know that the member numbers are unique across clubs
							memNum = string.Empty;
						}
					}
				}
				// Reached when the number is blank or unknown in the database and no name column
				// exists; the warning quotes the number as it was read.
				if( string.IsNullOrEmpty( memNum ) && nameColIndex == -1 ) {
					string warnMsg = string.Format( StringRepository.GetString( StringCode.CsvClubMemNumMissing ), tmpMemNum, lineNum );
					m_warningList.Add( warnMsg );
					return 0;
				}
			}
			// With a name column the row's name is used even after a database match, and a blank
			// name cell returns 0 before any club is added; the abbreviation is taken only when
			// its column is mapped.
			if( nameColIndex != -1 ) {
				name = GetRowField( rowFields, nameColIndex );
				if( string.IsNullOrEmpty( name ) ) {
					if( bWarnOnMissing == true ) {
						m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvPersonClubNameMissing ), lineNum ) );
					}
					return 0;
				}
				if( abbrColIndex != -1 ) {
					abbr = GetRowField( rowFields, abbrColIndex );
				}
			}

			// look locally first, so we can avoid adding dups
			ExternalClub club = m_clubList.FirstOrDefault( c => string.Compare( c.Name, name, StringComparison.CurrentCultureIgnoreCase ) == 0 );
			if( club == null ) {
				club = AddClub( name, abbr, location, memNum, divAbbr, countryAbbr );
			}
			return club.ID;
		}

		/// <summary>
		/// Gets the division and country abbreviation for the record (line), first checking if the
		/// person has a specific country or division.
		/// </summary>
		private void GetDivisionAndCountry( IList<string> rowFields, long lineNum, bool bWarnOnMissing, out string divAbbr, out string countryAbbr ) {
			divAbbr = string.Empty;
			countryAbbr = string.Empty;

			// The country cell is tried first as an abbreviation and then as a name after
			// FixCountryName; a match is replaced by the stored abbreviation, and no match adds a
			// warning and clears it.
			if( IsColumnPresent( CsvFieldType.Country ) == true ) {
				countryAbbr = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.Country ) );
				if( countryAbbr.Length == 0 ) {
					if( bWarnOnMissing == true ) {
						m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvCountryMissing ), lineNum ) );
					}
				} else {
					ICountryRepository countryDbFac = IoC.Resolve<ICountryRepository>();
					// first see if this is a valid country abbreviation
					Country country = countryDbFac.GetByAbbr( m_uow, countryAbbr );
					if( country == null ) {
						country = countryDbFac.GetByName( m_uow, FixCountryName( countryAbbr ) );
						if( country == null ) {
							m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvCountryUnknown ), countryAbbr, lineNum ) );
							countryAbbr = string.Empty;
						}
					}
					if( country != null ) {
						countryAbbr = country.Abbreviation;
					}
				}
			}

			// The division cell is tried by abbreviation, then by full name, then as a country
			// name; a matching country overrides the country column's value and leaves the
			// division empty. Because this runs after the country block, that override always
			// wins.
			if( IsColumnPresent( CsvFieldType.Division ) == true ) {
				divAbbr = GetRowField( rowFields, GetCsvColumnIndex( CsvFieldType.Division ) );
				if( divAbbr.Length == 0 ) {
					if( bWarnOnMissing == true ) {
						m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvDivisionMissing ), lineNum ) );
					}
				} else {
					// Two numbered variants of one division name are folded into a single name
					// before lookup.
					if( divAbbr == "Utah/S.Idaho 1" || divAbbr == "Utah/S.Idaho 2" ) {
						divAbbr = "Utah-S.Idaho";
					}
					IDivisionRepository divDbFac = IoC.Resolve<IDivisionRepository>();
					Division div = divDbFac.GetByAbbr( m_uow, m_auth, divAbbr );
					if( div == null ) {
						// try to convert from full name
						div = divDbFac.GetByName( m_uow, m_auth, divAbbr );
						if( div == null ) {
							// if the division is actually a country, use that
							Country tmpCountry = IoC.Resolve<ICountryRepository>().GetByName( m_uow, divAbbr );
							if( tmpCountry == null ) {
								m_warningList.Add( string.Format( StringRepository.GetString( StringCode.CsvDivisionUnknown ), divAbbr, lineNum ) );
							} else {
								countryAbbr = tmpCountry.Abbreviation;
							}
							divAbbr = string.Empty;
						}
					}
					if( div != null ) {
						divAbbr = div.Abbreviation;
					}
				}
			}
		}

		/// <summary>
		/// Throws FTValidationException when name mappings are unusable: no name column at all, a
		/// full name mixed with first or last name, only one of first and last name, a full name
		/// combined with middle, nickname or suffix, or a club abbreviation without its club name.
		/// bAllowMemNumWithoutName only chooses which error code is thrown when no name column
		/// exists.
		/// </summary>
		public override bool ValidateMappings(bool bAllowMemNumWithoutName) {
			// first make sure we have some cols with names
			int idxLastName = GetCsvColumnIndex( CsvFieldType.LastName );
			int idxFirstName = GetCsvColumnIndex( CsvFieldType.FirstName );
			int idxName = GetCsvColumnIndex( CsvFieldType.FullName );
			if( idxName == -1 && idxLastName == -1 && idxFirstName == -1 ) {
				if( bAllowMemNumWithoutName == true ) {
					throw new FTValidationException( FTErrorCode.Validation_CsvNoNameOrMemNumColsMapped );
				} else {
					throw new FTValidationException( FTErrorCode.Validation_CsvNoNameColsMapped );
				}
			}

			// make sure we don't have both ways of specifying a name
			if( idxName != -1 ) {
				if( idxLastName != -1 || idxFirstName != -1 ) {
					throw new FTValidationException( FTErrorCode.Validation_CsvTooManyNameColsMapped1 );
				}
			}

			// make sure we have both first and last name columns if we are not using fullname
			if( idxName == -1 ) {
				if( idxLastName == -1 || idxFirstName == -1 ) {
					throw new FTValidationException( FTErrorCode.Validation_CsvIncompleteNameColsMapped );
				}
			}

			// if we are using the full name column, don't need these other ones
			if( idxName != -1 ) {
				int idxMidName = GetCsvColumnIndex( CsvFieldType.MiddleName );
				int idxNick = GetCsvColumnIndex( CsvFieldType.NickName );
				int idxSuffix = GetCsvColumnIndex( CsvFieldType.Suffix );
				if( idxMidName != -1 ) {
					throw new FTValidationException( FTErrorCode.Validation_CsvTooManyNameColsMapped2 );
				}
				if( idxNick != -1 ) {
					throw new FTValidationException( FTErrorCode.Validation_CsvTooManyNameColsMapped3 );
				}
				if( idxSuffix != -1 ) {
					throw new FTValidationException( FTErrorCode.Validation_CsvTooManyNameColsMapped4 );
				}
			}

			// we've checked the name columns, let's check the club names
			int idxClub1Name = GetCsvColumnIndex( CsvFieldType.ClubName );
			int idxClub1Abbr = GetCsvColumnIndex( CsvFieldType.ClubAbbr );
			int idxClub1Mem = GetCsvColumnIndex( CsvFieldType.ClubMemberNum );
			int idxClub2Name = GetCsvColumnIndex( CsvFieldType.Club2Name );
			int idxClub2Abbr = GetCsvColumnIndex( CsvFieldType.Club2Abbr );
			int idxClub2Mem = GetCsvColumnIndex( CsvFieldType.Club2MemberNum );
			// a club abbreviation needs a club name
			if( idxClub1Abbr != -1 && idxClub1Name == -1 ) {
				throw new FTValidationException( FTErrorCode.Validation_CsvNoClubName1 ); 
			}
			if( idxClub2Abbr != -1 && idxClub2Name == -1 ) {
				throw new FTValidationException( FTErrorCode.Validation_CsvNoClubName2 );
			}

			// Returns false when no club column of either slot is mapped and true otherwise, after
			// all name checks have passed.
			if( idxClub1Name == -1 && idxClub1Abbr == -1 && idxClub1Mem == -1
				&& idxClub2Name == -1 && idxClub2Abbr == -1 && idxClub2Mem == -1 ) {
				return false;
			}

			return true;
		}
	}
}
