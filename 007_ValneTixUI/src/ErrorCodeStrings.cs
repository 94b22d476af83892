/*
 * Turns FTErrorCode values into messages a user can read, in place of the enum's ToString. The
 * single static Get method switches on the code and returns the matching property of the
 * Properties.Strings resource class, so the wording lives in resources rather than in this code.
 * Nothing is stored between calls and no call order is needed: each call reads the resource
 * property afresh and returns it. Codes that have no case of their own are handed back as their
 * enum text, so Get never has to throw for an unrecognized value.
 */
using ValneTix.Common;

namespace ValneTix.UI
	{
	/// <summary>
	/// A class that returns localized strings for error codes in place of the standard ToString implementation.
	/// </summary>
	internal static class ErrorCodeStrings
		{
		/// <summary>
		/// Return the localized name of the given error code
		/// </summary>
		/// <param name="errorCode">the error code to get a name for</param>
		/// <returns>The error code name</returns>
		public static string Get( FTErrorCode errorCode )
			{
			// Every case returns at once, so no case can run on into another, and each code
			// reaches exactly one resource property. C# rejects two case labels with the same
			// constant value, so a new member that shares a number with a listed one cannot get
			// its own entry here. For example, Get(FTErrorCode.FIE_NoXmlFiles) matches one label
			// and returns the resource saying that no FIE XML files were found in the folder.
			switch( errorCode )
				{
				// Unknown has an explicit case, so it is shown through a resource string rather
				// than as the raw identifier "Unknown". Its resource key is named after an unknown
				// parameter type, not after the code.
				case FTErrorCode.Unknown:                                                                                      return Properties.Strings.ErrorCodeStrings_Param_type_unknown;
				// Cases from here through MemDB_MissingDatabaseInfo cover the local SQL Compact
				// database file: failing to connect, the file being locked by another process, a
				// script resource that will not load, and no database info records.
				case FTErrorCode.MemDB_UnableToConnectToSqlCe:                                                                        return Properties.Strings.ErrorCodeStrings_Unable_to_connect_to_SQL_Compact_database_file;
				// This is the only database message that suggests a remedy to the user, namely a
				// reboot to release the file held by another process.
				case FTErrorCode.MemDB_FileInUse:                                                       return Properties.Strings.ErrorCodeStrings_The_database_file_is_in_use_by_another_process___Rebooting_your_computer_may_fix_this_;
				case FTErrorCode.MemDB_UnableToLoadSqlScript:                                                                   return Properties.Strings.ErrorCodeStrings_Unable_to_load_script_resource_;
				case FTErrorCode.MemDB_MissingDatabaseInfo:                                                                    return Properties.Strings.ErrorCodeStrings_No_database_info_records_found_;
				// Cases from here through NHibernate_InvalidLogin cover the server database. A
				// failed connection has two codes so that, when the firewall code is raised, the
				// user sees the firewall-specific text instead of the general connection failure.
				case FTErrorCode.NHibernate_UnableToConnectToSqlServer:                                                                         return Properties.Strings.ErrorCodeStrings_Unable_to_connect_to_the_database_server;
				case FTErrorCode.NHibernate_UnableToConnectToSqlServerFirewall:                                                            return Properties.Strings.ErrorCodeStrings_UnableToConnectFirewall;
				// This code and MemDB_MissingDatabaseInfo are separate members with separate
				// resources. Keep them apart so the user can tell whether the server database or
				// the local file lacks its info records.
				case FTErrorCode.NHibernate_MissingDatabaseInfo:                                                          return Properties.Strings.ErrorCodeStrings_Database_is_missing_DatabaseInfo_;
				case FTErrorCode.NHibernate_LostConnection:                                                          return Properties.Strings.ErrorCodeStrings_Connection_to_the_database_was_lost_;
				// The text tells the user that the operation was cancelled and that their change
				// has to be redone. The message therefore reports lost work, not merely a failed
				// save.
				case FTErrorCode.NHibernate_StaleOrMissingData:                                                      return Properties.Strings.ErrorCodeStrings_Another_user_has_made_a_change_that_conflicts_with_your_change___Your_changes_must_be_redone___operation_cancelled_;
				// Codes from here through NHibernate_NotInSession describe transaction and session
				// state errors: a transaction that was left open, starting one while already
				// inside one, ending one when none is open, and working with no session.
				case FTErrorCode.NHibernate_TransactionUnended:                                                             return Properties.Strings.ErrorCodeStrings_A_transaction_has_not_been_ended_;
				case FTErrorCode.NHibernate_AlreadyInTransaction:                                                        return Properties.Strings.ErrorCodeStrings_Already_in_an_a_transaction;
				case FTErrorCode.NHibernate_NotInTransaction:                                                         return Properties.Strings.ErrorCodeStrings_Not_in_an_a_transaction;
				case FTErrorCode.NHibernate_NotInSession:                                                                    return Properties.Strings.ErrorCodeStrings_Not_in_a_session_;
				// A single message covers both a wrong username and a wrong password. The text
				// does not say which of the two was at fault.
				case FTErrorCode.NHibernate_InvalidLogin:                                               return Properties.Strings.ErrorCodeStrings_Access_denied__Invalid_username_or_password_;
				// NeedUpgradeApp and NeedUpgradeDB cover opposite mismatches. In the first, the
				// installed database is not compatible with this application version. In the
				// second, the database itself has to be upgraded before this version can use it.
				case FTErrorCode.Database_NeedUpgradeApp:                                                       return Properties.Strings.ErrorCodeStrings_The_installed_database_is_not_compatible_with_this_version_of_ValneTix_;
				case FTErrorCode.Database_NeedUpgradeDB:                                                                      return Properties.Strings.ErrorCodeStrings_The_installed_database_needs_to_be_upgraded_in_order_to_work_with_this_version_of_ValneTix_;
				// The three server license codes cover a missing license, one that belongs to
				// another version or is corrupt, and one that has expired. All three messages send
				// the user to the Database Manager to install a license.
				case FTErrorCode.Database_NoServerLicense:                                                                  return Properties.Strings.ErrorCodeStrings_The_ValneTix_server_does_not_have_a_license_installed___To_install_a_purchased_license__run_the_ValneTix_Database_Manager_;
				case FTErrorCode.Database_InvalidServerLicense:                                                                  return Properties.Strings.ErrorCodeStrings_The_license_installed_on_the_ValneTix_server_is_either_for_a_different_version_of_ValneTix__or_it_is_corrupt___To_install_a_new_server_license__run_the_ValneTix_Database_Manager_;
				case FTErrorCode.Database_ExpiredServerLicense:                                                                  return Properties.Strings.ErrorCodeStrings_The_license_installed_on_the_ValneTix_server_has_expired___To_install_a_new_server_license__run_the_ValneTix_Database_Manager_;
				// The FTX4Loader codes separate a file written by a newer version from one written
				// by an older, unsupported version. The messages state that the file cannot be
				// used in either case, so neither suggests a retry.
				case FTErrorCode.FTX4Loader_FileNewerVersion:                                                                   return Properties.Strings.ErrorCodeStrings_This_file_was_created_with_a_newer_version_of_ValneTix_and_is_unusable_in_this_version_;
				case FTErrorCode.FTX4Loader_UnsupportedOldVersion:                                                                   return Properties.Strings.ErrorCodeStrings_This_file_was_created_with_a_prior_version_of_ValneTix_and_is_unusable_in_this_version_;
				// An unrecognized seed strategy in a loaded file gets its own message, apart from
				// general file corruption, which is reported under FTX4Loader_MissingData.
				case FTErrorCode.FTX4Loader_UnknownSeedStrat:                                                                          return Properties.Strings.ErrorCodeStrings_Unknown_seed_strategy;
				case FTErrorCode.FTX4Loader_MissingData:                                                                              return Properties.Strings.ErrorCodeStrings_Data_file_corrupted_;
				// The two USFA codes separate a file that is not a registration file at all from a
				// failure that happened while loading a file of the right kind.
				case FTErrorCode.Usfa_InvalidPreregFile:                                                                        return Properties.Strings.ErrorCodeStrings_This_is_not_a_USFA_tournament_registration_file;
				case FTErrorCode.Usfa_ImportError:                                                               return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_USFA_tournament_registration_file;
				// The four AskFRED codes cover an invalid file, an unsupported data file version,
				// a file that already holds results, and any other load failure.
				case FTErrorCode.Fred_InvalidPreregFile:                                                                       return Properties.Strings.ErrorCodeStrings_Invalid_AskFRED_tournament_file;
				case FTErrorCode.Fred_UnsupportedFile:                                                           return Properties.Strings.ErrorCodeStrings_The_version_of_the_AskFRED_data_file_is_not_supported_by_this_version_of_ValneTix_;
				// A results file is reported as a distinct case because its message tells the user
				// to upload the file to AskFRED instead of importing it here.
				case FTErrorCode.Fred_IsResultsFile:                                                               return Properties.Strings.ErrorCodeStrings_This_file_already_has_results_and_should_be_uploaded_to_AskFRED_;
				case FTErrorCode.Fred_ImportError:                                                        return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_AskFRED_data_file;
				// Codes from here through FIE_ExportNoPoolsAfterElim cover FIE XML import and
				// export: the folder, the presence of XML files, the file format, general
				// failures, and limits on what an export can hold.
				case FTErrorCode.FIE_MissingFolder:                                                                     return Properties.Strings.ErrorCodeStrings_The_specified_folder_does_not_exist_or_is_inaccessible_;
				case FTErrorCode.FIE_NoXmlFiles:                                                                           return Properties.Strings.ErrorCodeStrings_No_FIE_XML_files_were_located_in_the_specified_folder_;
				case FTErrorCode.FIE_ImportError:                                                                      return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_importing_the_FIE_files_;
				case FTErrorCode.FIE_ExportError:                                                                     return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_exporting_the_FIE_XML_results_;
				case FTErrorCode.FIE_InvalidXmlFile:                                                                    return Properties.Strings.ErrorCodeStrings_The_selected_XML_file_is_not_in_the_correct_FIE_format;
				// Raised when the XML file's event type, individual or team, differs from the type
				// of the event it is being loaded into.
				case FTErrorCode.FIE_EventTypeMismatch:                                                               return Properties.Strings.ErrorCodeStrings_The_type_of_event_in_the_XML_file__individual_or_team__does_not_match_the_type_of_this_event_;
				// The message states the rule that every person in the file, fencer or referee,
				// must have a unique license number, so a repeated number blocks the import.
				case FTErrorCode.FIE_ImportDuplicateLicense:                                                                return Properties.Strings.ErrorCodeStrings_The_XML_file_contains_multiple_fencers_referees_with_the_same_license_number___All_people_must_have_a_unique_license_number_;
				// These two export limits use short resource keys, so their wording is visible
				// only in the resources and not in the key names themselves.
				case FTErrorCode.FIE_ExportTeamOnlyOneElimRound:                                                                  return Properties.Strings.ErrorCodeStrings_ExportTeamOnlyOneElimRound;
				case FTErrorCode.FIE_ExportNoPoolsAfterElim:                                                                      return Properties.Strings.ErrorCodeStrings_ExportNoPoolsAfterElim;
				// The DBSync codes report a club or a person in the file that has no matching
				// entry, each with its own message.
				case FTErrorCode.DBSync_UnmappedClub:                                                            return Properties.Strings.ErrorCodeStrings_A_club_in_the_file_is_missing_;
				case FTErrorCode.DBSync_UnmappedPerson:                                                          return Properties.Strings.ErrorCodeStrings_A_person_in_file_is_missing_;
				// The four ResetDB codes name separate steps of a reset: backing up the current
				// database, creating a new one, restoring the backup, and reconnecting to the old
				// database. Each step has its own message so the user can tell where the reset
				// stopped.
				case FTErrorCode.ResetDB_BackupFailed:                                                      return Properties.Strings.ErrorCodeStrings_Unable_to_create_a_backup_copy_of_the_current_database_;
				case FTErrorCode.ResetDB_CreateFailed:                                                      return Properties.Strings.ErrorCodeStrings_Unable_to_create_a_new_database_;
				case FTErrorCode.ResetDB_RestoreFailed:                                                        return Properties.Strings.ErrorCodeStrings_Unable_to_restore_database_backup_;
				case FTErrorCode.ResetDB_ReconnectFailed:                                                   return Properties.Strings.ErrorCodeStrings_Unable_to_reconnect_to_the_old_database;
				// Club validation covers a required name and abbreviation, names or abbreviations
				// that look like the reserved "Unattached" and "UNAT", a repeated member number,
				// and deleting a club that still has active members.
				case FTErrorCode.Validation_ClubNameRequired:                                                                       return Properties.Strings.ErrorCodeStrings_A_club_name_must_be_provided_;
				case FTErrorCode.Validation_InvalidClubName:                                                                   return Properties.Strings.ErrorCodeStrings_You_can_not_give_a_club_a_name_similar_to__Unattached__;
				case FTErrorCode.Validation_ClubAbbrRequired:                                                                           return Properties.Strings.ErrorCodeStrings_A_club_abbreviation_must_be_provided_;
				case FTErrorCode.Validation_InvalidClubAbbr:                                                                       return Properties.Strings.ErrorCodeStrings_You_can_not_give_a_club_an_abbreviation_similar_to__UNAT__;
				case FTErrorCode.Validation_DuplicateClubMemNum:                                                           return Properties.Strings.ErrorCodeStrings_There_already_is_a_club_with_that_member_number_in_the_database_;
				case FTErrorCode.Validation_ClubHasMembers:                                                                         return Properties.Strings.ErrorCodeStrings_You_can_not_delete_a_club_with_active_members_;
				// Team validation follows, up to Validation_ParaMixedTeamGenderMix: a required and
				// unique team name, a fencer already on the team, and adding a fencer to a team
				// that is full.
				case FTErrorCode.Validation_TeamNameRequired:                                                                          return Properties.Strings.ErrorCodeStrings_Please_specify_a_team_name_;
				case FTErrorCode.Validation_DuplicateTeamName:                                                                          return Properties.Strings.ErrorCodeStrings_There_is_already_a_team_in_the_event_with_this_name___Please_choose_another_name_;
				case FTErrorCode.Validation_AlreadyOnTeam:                                                                           return Properties.Strings.ErrorCodeStrings_This_fencer_is_already_on_this_team_;
				case FTErrorCode.Validation_FullTeam:                                                                                    return Properties.Strings.ErrorCodeStrings_You_can_t_add_to_add_a_fencer_to_a_full_team_;
				// The team make-up rules are written out in the messages. Mixed gender teams need
				// two or three fencers of each gender. Veteran teams need one or two fencers from
				// each of V50, V60 and V70. Para mixed teams need exactly two men and two women.
				case FTErrorCode.Validation_TeamGenderMix:                                                              return Properties.Strings.ErrorCodeStrings_Mixed_gender_teams_must_consist_of_2_or_3_fencers_of_each_gender_;
				case FTErrorCode.Validation_TeamVetAgeMix:                                                                         return Properties.Strings.ErrorCodeStrings_Get_Veteran_teams_must_have_one_or_two_fencers_from_each_age_category_V50__V60_and_V70_;
				case FTErrorCode.Validation_ParaMixedTeamGenderMix:                                                         return Properties.Strings.ErrorCodeStrings_Para_mixed_teams_must_have_exactly_two_men_and_two_women_;
				// Person validation requires a first name and a last name, a member number that no
				// other person already has, and primary and secondary clubs that differ from each
				// other.
				case FTErrorCode.Validation_FirstNameRequired:                                                                    return Properties.Strings.ErrorCodeStrings_A_first_name_must_be_provided_;
				case FTErrorCode.Validation_LastNameRequired:                                                                     return Properties.Strings.ErrorCodeStrings_A_last_name_must_be_provided_;
				case FTErrorCode.Validation_DuplicatePersonMemNum:                                                                 return Properties.Strings.ErrorCodeStrings_There_already_is_a_person_with_that_member_number_in_the_database_;
				case FTErrorCode.Validation_ClubsMustDiffer:                                                      return Properties.Strings.ErrorCodeStrings_The_person_s_primary_and_secondary_clubs_must_be_different_;
				// Point list validation requires a name and an abbreviation, an abbreviation that
				// no other list uses, and point and rank values that are positive.
				case FTErrorCode.Validation_PointListNameRequired:                                                                     return Properties.Strings.ErrorCodeStrings_A_name_must_be_specified_for_the_point_list_;
				case FTErrorCode.Validation_PointListAbbrRequired:                                                             return Properties.Strings.ErrorCodeStrings_An_abbreviation_must_be_specified_for_the_point_list_;
				case FTErrorCode.Validation_DuplicatePointListAbbr:                                                             return Properties.Strings.ErrorCodeStrings_The_specified_abbreviation_is_already_used_by_another_point_list___Please_choose_another_;
				case FTErrorCode.Validation_PointsMustBePositive:                                                               return Properties.Strings.ErrorCodeStrings_Point_values_must_be_positive_numbers_;
				case FTErrorCode.Validation_RankMustBePositive:                                                               return Properties.Strings.ErrorCodeStrings_Rank_values_must_be_positive_numbers_;
				// Tournament validation requires a name, an end date no earlier than the start
				// date, a registration fee that is not negative, an authority, and complete
				// location details.
				case FTErrorCode.Validation_TournNameRequired:                                                                    return Properties.Strings.ErrorCodeStrings_A_tournament_name_must_be_specified_;
				case FTErrorCode.Validation_TournInvalidDates:                                                            return Properties.Strings.ErrorCodeStrings_The_end_date_can_t_be_prior_to_the_start_date_;
				case FTErrorCode.Validation_TournInvalidRegFee:                                                           return Properties.Strings.ErrorCodeStrings_The_registration_fee_can_t_be_negative_;
				case FTErrorCode.Validation_TournAuthRequired:                                                               return Properties.Strings.ErrorCodeStrings_An_authority_must_be_specified_for_the_tournament_;
				case FTErrorCode.Validation_TournLocationRequired:                                                                 return Properties.Strings.ErrorCodeStrings_Get_You_must_provide_complete_location_information_for_your_tournament_;
				// The range code has a generic message that names no field, so the user is not
				// told which range was rejected.
				case FTErrorCode.Validation_InvalidRange:                                                                                 return Properties.Strings.ErrorCodeStrings_An_invalid_range_was_supplied_;
				// The CSV name-column codes run from no name columns mapped, to only one of first
				// and last name mapped, to a full-name column mapped together with other name
				// parts.
				case FTErrorCode.Validation_CsvNoNameColsMapped:                                                     return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_both_the_first_and_last_name___No_name_columns_are_currently_specified___Please_select_which_column_s__contain_the_first_and_last_name_;
				case FTErrorCode.Validation_CsvIncompleteNameColsMapped:                                                    return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_both_the_first_and_last_name___Only_one_of_the_two_is_currently_specified___Please_select_which_column_contains_the_other_part_of_the_name_;
				// Suffixes 1 to 4 name what clashes with the full-name column. 1 is separate first
				// or last name columns, 2 is a middle name, 3 is a nickname, and 4 is a suffix.
				// Cases 2 to 4 add that those parts belong inside the full name.
				case FTErrorCode.Validation_CsvTooManyNameColsMapped1:                                                        return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_separate_first_and_or_last_name_columns___Please_select_either_the_full_name_column__or_the_first_and_last_name_columns_;
				case FTErrorCode.Validation_CsvTooManyNameColsMapped2:                                                 return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_a_separate_middle_name_column___Since_the_middle_name_should_be_part_of_the_full_name__you_can_not_specify_both_at_the_same_time_;
				case FTErrorCode.Validation_CsvTooManyNameColsMapped3:                                               return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_a_separate_nickname_column___Since_the_nickname_should_be_part_of_the_full_name__you_can_not_specify_both_at_the_same_time_;
				case FTErrorCode.Validation_CsvTooManyNameColsMapped4:                                                 return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_a_separate_suffix_column___Since_the_suffix_should_be_part_of_the_full_name__you_can_not_specify_both_at_the_same_time_;
				// Suffixes 1 and 2 cover a primary or a secondary club abbreviation column mapped
				// with no club name column. Suffix 3 covers a file that has no club name column at
				// all.
				case FTErrorCode.Validation_CsvNoClubName1:                                            return Properties.Strings.ErrorCodeStrings_You_have_specified_a_column_with_the_primary_club_abbreviation_but_not_the_club_name___You_must_select_a_column_with_the_club_name_when_using_the_club_abbreviation_;
				case FTErrorCode.Validation_CsvNoClubName2:                                          return Properties.Strings.ErrorCodeStrings_You_have_specified_a_column_with_the_secondary_club_abbreviation_but_not_the_club_name___You_must_select_a_column_with_the_club_name_when_using_the_club_abbreviation_;
				case FTErrorCode.Validation_CsvNoClubName3:                                                        return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_a_column_for_the_club_name_;
				case FTErrorCode.Validation_CsvNoRanking:                                                          return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_a_column_for_the_fencer_ranking_;
				// This check takes either a member number column or name columns, where the
				// earlier name checks require both first and last name.
				case FTErrorCode.Validation_CsvNoNameOrMemNumColsMapped:                                     return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_either_the_fencer_member_number_or_name___No_member_number_nor_name_columns_are_currently_specified___Please_select_which_column_s__contain_the_fencer_member_number_or_name_;
				// A multi-list CSV must map columns for the point list name, gender and weapon.
				case FTErrorCode.Validation_CsvNoMultiListFields:                                              return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_the_point_list_name__gender__and_weapon_;
				// Team CSV imports need a team-name column plus one column per fencer, numbered 1
				// to 3. Each fencer column may hold either a name or a member number.
				case FTErrorCode.Validation_CsvNoTeamName:                                                                   return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_for_the_team_name_;
				case FTErrorCode.Validation_CsvNoTeamFencer1:                                                             return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_containing_either_the_name_or_member_number_of_fencer__1_;
				case FTErrorCode.Validation_CsvNoTeamFencer2:                                                             return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_containing_either_the_name_or_member_number_of_fencer__2_;
				case FTErrorCode.Validation_CsvNoTeamFencer3:                                                             return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_containing_either_the_name_or_member_number_of_fencer__3_;
				// The rating codes separate an empty referee or weapon rating from one that is
				// present but malformed. Numeric ratings, letter ratings and the letter alone each
				// have their own message.
				case FTErrorCode.Rating_EmptyRefRating:                                                                      return Properties.Strings.ErrorCodeStrings_The_referee_rating_can_t_be_null_or_empty_;
				case FTErrorCode.Rating_InvalidRefRating:                                                                        return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_referee_rating_;
				case FTErrorCode.Rating_EmptyWeaponRating:                                                                             return Properties.Strings.ErrorCodeStrings_The_weapon_rating_can_t_be_null_or_empty_;
				case FTErrorCode.Rating_InvalidNumericRating:                                                            return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_numeric_weapon_rating_;
				// The message gives the accepted letter rating shape as a letter followed by a
				// two-digit or a four-digit year, written LYY or LYYYY.
				case FTErrorCode.Rating_InvalidLetterRating:                                                      return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_letter_rating_in_the_form_of_LYY_or_LYYYY;
				case FTErrorCode.Rating_InvalidLetterRatingLetter:                                                             return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_letter_rating_;
				// The Error_ cases, up to Error_MissingDLL, report internal failures: the data
				// grid, reading the built-in lists, unknown authorities or rating factory types,
				// website access, loading rule and template files, transforms and reports.
				case FTErrorCode.Error_GridManager:                                                                   return Properties.Strings.ErrorCodeStrings_The_DataGrid_generated_an_error_;
				// The five list codes from here down each name the list that failed to read:
				// countries, authorities, divisions, age limits and point lists.
				case FTErrorCode.Error_CountryList:                                                                            return Properties.Strings.ErrorCodeStrings_Error_reading_the_country_list_;
				case FTErrorCode.Error_AuthorityList:                                                                          return Properties.Strings.ErrorCodeStrings_Error_reading_the_authority_list_;
				case FTErrorCode.Error_DivisionList:                                                                           return Properties.Strings.ErrorCodeStrings_Error_reading_the_division_list_;
				case FTErrorCode.Error_AgeLimitList:                                                                           return Properties.Strings.ErrorCodeStrings_Error_reading_the_age_limit_list_;
				case FTErrorCode.Error_PointListList:                                                                          return Properties.Strings.ErrorCodeStrings_Error_reading_the_point_list_list_;
				// Error_InvalidAuthority and License_InvalidAuthority are separate codes. This one
				// reports an authority that is not recognized, and the license one reports an
				// authority this copy is not licensed for.
				case FTErrorCode.Error_InvalidAuthority:                                                             return Properties.Strings.ErrorCodeStrings_Unknown_authority_;
				case FTErrorCode.Error_InvalidWeaponRatingFactory:                                                               return Properties.Strings.ErrorCodeStrings_Unknown_weapon_rating_factory_type_;
				case FTErrorCode.Error_FTWebsite:                                                                      return Properties.Strings.ErrorCodeStrings_Unable_to_access_the_ValneTix_website_;
				case FTErrorCode.Error_EventClassChart:                                                                return Properties.Strings.ErrorCodeStrings_Unable_to_load_event_classification_chart_file_;
				case FTErrorCode.Error_SeedingRules:                                                                   return Properties.Strings.ErrorCodeStrings_Unable_to_load_seeding_rules_file_;
				case FTErrorCode.Error_XslTransformFailed:                                                                      return Properties.Strings.ErrorCodeStrings_Internal_data_transformation_failed_;
				case FTErrorCode.Error_UnableToCreateReport:                                                                          return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_creating_the_report_;
				case FTErrorCode.Error_EventTemplates:                                                                 return Properties.Strings.ErrorCodeStrings_Unable_to_load_event_templates_file_;
				case FTErrorCode.Error_UsfaQualRules:                                                             return Properties.Strings.ErrorCodeStrings_Unable_to_load_USFA_qualifier_rules_file_;
				case FTErrorCode.Error_InvalidEventCode:                                           return Properties.Strings.ErrorCodeStrings_Unknown_qualification_rule_event_code_;
				// MissingDLL uses a short resource key, so its wording is visible only in the
				// resources.
				case FTErrorCode.Error_MissingDLL:                                                                                   return Properties.Strings.ErrorCodeStrings_MissingDLL;
				// Unlike License_InvalidLicense below, this case reports a license that is
				// readable but does not match this version of the application.
				case FTErrorCode.License_InvalidVersion:                                                                     return Properties.Strings.ErrorCodeStrings_The_license_is_not_valid_for_this_version_of_ValneTix_;
				// This covers the license on the local machine, while Database_InvalidServerLicense
				// covers the one on the server. The two codes use different resource strings and
				// should not be merged.
				case FTErrorCode.License_InvalidLicense:																	   return Properties.Strings.ErrorCodeStrings_The_ValneTix_license_installed_on_this_computer_is_either_for_a_different_version_of_ValneTix__or_it_is_corrupt_;
				// The trial version limits are written out in the messages: one event per
				// tournament, no team events, at most 16 fencers per event, and no qualifier
				// events.
				case FTErrorCode.License_TrialTooManyEvents:                                                       return Properties.Strings.ErrorCodeStrings_You_can_only_have_one_event_per_tournament_in_the_trial_version_of_ValneTix_;
				case FTErrorCode.License_TrialNoTeam:                                                                   return Properties.Strings.ErrorCodeStrings_Team_events_are_not_supported_in_the_trial_version_of_ValneTix_;
				case FTErrorCode.License_TrialTooManyFencers:                                                         return Properties.Strings.ErrorCodeStrings_You_can_not_have_more_than_16_fencers_per_event_in_the_trial_version_of_ValneTix_;
				case FTErrorCode.License_TrialNoQuals:                                                               return Properties.Strings.ErrorCodeStrings_Qualifier_events_are_not_supported_in_the_trial_version_of_ValneTix_;
				// This is a license limit, not a trial limit. The tournament's hosting authority
				// is outside what the installed license allows.
				case FTErrorCode.License_InvalidAuthority:                                                               return Properties.Strings.ErrorCodeStrings_Your_copy_of_ValneTix_is_not_licensed_to_run_tournaments_hosted_by_this_tournament_s_authority_;
				// Games tournaments are refused by license. The resource key carries a Get_ prefix
				// that the neighbouring keys lack.
				case FTErrorCode.License_GamesModeNotAllowed:                                                               return Properties.Strings.ErrorCodeStrings_Get_This_version_of_ValneTix_is_not_able_to_run_Games_tournaments_;
				// A startup failure under this code does not stop the program. The message says
				// only that the Remote Monitor cannot connect directly.
				case FTErrorCode.SelbeNoHost_StartupFailed:                                                           return Properties.Strings.ErrorCodeStrings_An_error_occurred_at_startup___The_ValneTix_Remote_Monitor_will_not_be_able_to_connect_to_ValneTix_directly_;
				// The VSM codes cover a file that is not a result file, a pool that belongs to
				// another tournament or another event, and invalid data in an import file.
				case FTErrorCode.VSM_NotImportFile:                                                                        return Properties.Strings.ErrorCodeStrings_This_is_not_a_VSM_result_file;
				// The tournament check and the event check have separate codes, so the user learns
				// which of the two did not match the pool in the file.
				case FTErrorCode.VSM_TournamentMismatch:                                                                   return Properties.Strings.ErrorCodeStrings_The_pool_in_this_file_is_not_a_pool_from_this_tournament;
				case FTErrorCode.VSM_EventMismatch:                                                                        return Properties.Strings.ErrorCodeStrings_The_pool_in_this_file_is_not_a_pool_from_this_event;
				case FTErrorCode.VSM_InvalidData:                                                                           return Properties.Strings.ErrorCodeStrings_This_VSM_import_file_contains_invalid_data;
				// Any code without a case here, including codes added to FTErrorCode later, falls
				// through to the enum's own identifier, so the user sees an untranslated name such
				// as "VSM_InvalidData" rather than an empty message. Numeric values with no
				// named member come out as the bare number.
				default:                                                                                                       return errorCode.ToString();
				}
			}
		}
	}
