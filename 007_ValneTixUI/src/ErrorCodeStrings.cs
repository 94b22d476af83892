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
			// Each case returns directly, so order has no effect on the result. A code listed
			// twice would not compile, so each code has at most one message. New codes need both a
			// case here and a matching entry in the Strings resources to be localized.
			switch( errorCode )
				{
				// The Unknown code is mapped explicitly so it gets a translated message instead of
				// falling through to the literal enum name.
				case FTErrorCode.Unknown:                                                                                      return Properties.Strings.ErrorCodeStrings_Param_type_unknown;
				case FTErrorCode.DB_SQLCompact_Connect:                                                                        return Properties.Strings.ErrorCodeStrings_Unable_to_connect_to_SQL_Compact_database_file;
				// This is kept separate from the plain connect failure so the user can be given a
				// recovery hint specific to a file that is still held open by another process.
				case FTErrorCode.DB_SQLCompact_Connect_AlreadyConnected:                                                       return Properties.Strings.ErrorCodeStrings_The_database_file_is_in_use_by_another_process___Rebooting_your_computer_may_fix_this_;
				case FTErrorCode.DB_SQLCompact_CreateScript:                                                                   return Properties.Strings.ErrorCodeStrings_Unable_to_load_script_resource_;
				case FTErrorCode.DB_DatabaseInfo_FoundNone:                                                                    return Properties.Strings.ErrorCodeStrings_No_database_info_records_found_;
				case FTErrorCode.DB_SQLServer_Connect:                                                                         return Properties.Strings.ErrorCodeStrings_Unable_to_connect_to_the_database_server;
				// The firewall/port case has its own text so that a blocked server port is
				// reported differently from the general failure to connect.
				case FTErrorCode.DB_SQLServer_Connect_FirewallPort:                                                            return Properties.Strings.ErrorCodeStrings_UnableToConnectFirewall;
				case FTErrorCode.DB_SQLServer_Connect_NoDatabaseInfo:                                                          return Properties.Strings.ErrorCodeStrings_Database_is_missing_DatabaseInfo_;
				case FTErrorCode.DB_SQLServer_LostDatabaseConnection:                                                          return Properties.Strings.ErrorCodeStrings_Connection_to_the_database_was_lost_;
				// This is shown after a save is rejected because the row changed underneath the
				// user. The message tells them their edit was cancelled and must be redone, so
				// callers should not report partial success alongside it.
				case FTErrorCode.DB_SQLServer_OptimisticConcurrencyError:                                                      return Properties.Strings.ErrorCodeStrings_Another_user_has_made_a_change_that_conflicts_with_your_change___Your_changes_must_be_redone___operation_cancelled_;
				case FTErrorCode.DB_SQLServer_TransactionNotEnded:                                                             return Properties.Strings.ErrorCodeStrings_A_transaction_has_not_been_ended_;
				case FTErrorCode.DB_SQLServer_TransactionAlreadyExists:                                                        return Properties.Strings.ErrorCodeStrings_Already_in_an_a_transaction;
				case FTErrorCode.DB_SQLServer_TransactionDoesNotExist:                                                         return Properties.Strings.ErrorCodeStrings_Not_in_an_a_transaction;
				case FTErrorCode.DB_SQLServer_NotInSession:                                                                    return Properties.Strings.ErrorCodeStrings_Not_in_a_session_;
				case FTErrorCode.DB_SQLServer_Connect_InvalidUsernameOrPassword:                                               return Properties.Strings.ErrorCodeStrings_Access_denied__Invalid_username_or_password_;
				case FTErrorCode.DB_SQLServer_IncompatibleSchemaVersion:                                                       return Properties.Strings.ErrorCodeStrings_The_installed_database_is_not_compatible_with_this_version_of_ValneTix_;
				case FTErrorCode.DB_SQLServer_NeedUpdate:                                                                      return Properties.Strings.ErrorCodeStrings_The_installed_database_needs_to_be_upgraded_in_order_to_work_with_this_version_of_ValneTix_;
				// The missing, invalid and expired server-license codes each point the user to the
				// Database Manager, where server licenses are installed. They are kept as three
				// separate messages so the user knows which of the three conditions applies.
				case FTErrorCode.DB_SQLServer_MissingLicense:                                                                  return Properties.Strings.ErrorCodeStrings_The_ValneTix_server_does_not_have_a_license_installed___To_install_a_purchased_license__run_the_ValneTix_Database_Manager_;
				case FTErrorCode.DB_SQLServer_InvalidLicense:                                                                  return Properties.Strings.ErrorCodeStrings_The_license_installed_on_the_ValneTix_server_is_either_for_a_different_version_of_ValneTix__or_it_is_corrupt___To_install_a_new_server_license__run_the_ValneTix_Database_Manager_;
				case FTErrorCode.DB_SQLServer_ExpiredLicense:                                                                  return Properties.Strings.ErrorCodeStrings_The_license_installed_on_the_ValneTix_server_has_expired___To_install_a_new_server_license__run_the_ValneTix_Database_Manager_;
				// Newer and older data-file incompatibilities get separate messages so the user
				// can tell whether to upgrade the program or whether the file is simply too old to
				// open.
				case FTErrorCode.DataFileIncompatible_Newer:                                                                   return Properties.Strings.ErrorCodeStrings_This_file_was_created_with_a_newer_version_of_ValneTix_and_is_unusable_in_this_version_;
				case FTErrorCode.DataFileIncompatible_Older:                                                                   return Properties.Strings.ErrorCodeStrings_This_file_was_created_with_a_prior_version_of_ValneTix_and_is_unusable_in_this_version_;
				case FTErrorCode.UnknownSeedStrategy:                                                                          return Properties.Strings.ErrorCodeStrings_Unknown_seed_strategy;
				case FTErrorCode.DataFileCorrupt:                                                                              return Properties.Strings.ErrorCodeStrings_Data_file_corrupted_;
				// The AskFRED and USFA import failures are split by cause: wrong file type,
				// unsupported version, results already present, and load failure. Keeping them
				// apart lets each cause tell the user what to do next.
				case FTErrorCode.Import_NotAskFREDFile:                                                                        return Properties.Strings.ErrorCodeStrings_This_is_not_a_USFA_tournament_registration_file;
				case FTErrorCode.Import_TournamentFileLoadError:                                                               return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_USFA_tournament_registration_file;
				case FTErrorCode.Import_Invalid_AskFRED:                                                                       return Properties.Strings.ErrorCodeStrings_Invalid_AskFRED_tournament_file;
				case FTErrorCode.Import_AskFRED_VersionNotSupported:                                                           return Properties.Strings.ErrorCodeStrings_The_version_of_the_AskFRED_data_file_is_not_supported_by_this_version_of_ValneTix_;
				case FTErrorCode.Import_AskFRED_ContainsResults:                                                               return Properties.Strings.ErrorCodeStrings_This_file_already_has_results_and_should_be_uploaded_to_AskFRED_;
				case FTErrorCode.Import_AskFREDTournamentFileLoadError:                                                        return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_AskFRED_data_file;
				case FTErrorCode.Import_FIE_InvalidFolder:                                                                     return Properties.Strings.ErrorCodeStrings_The_specified_folder_does_not_exist_or_is_inaccessible_;
				case FTErrorCode.Import_FIE_NoFiles:                                                                           return Properties.Strings.ErrorCodeStrings_No_FIE_XML_files_were_located_in_the_specified_folder_;
				case FTErrorCode.Import_FIE_XmlReadError:                                                                      return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_importing_the_FIE_files_;
				case FTErrorCode.Export_FIE_XmlWriteError:                                                                     return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_exporting_the_FIE_XML_results_;
				case FTErrorCode.Export_FIE_InvalidXMLFile:                                                                    return Properties.Strings.ErrorCodeStrings_The_selected_XML_file_is_not_in_the_correct_FIE_format;
				case FTErrorCode.Import_FIE_FormatEventMismatch:                                                               return Properties.Strings.ErrorCodeStrings_The_type_of_event_in_the_XML_file__individual_or_team__does_not_match_the_type_of_this_event_;
				// License numbers in an FIE import must be unique across both fencers and
				// referees, and this message asks the user to resolve the duplicates in the file.
				case FTErrorCode.Import_FIE_DuplicatesDetected:                                                                return Properties.Strings.ErrorCodeStrings_The_XML_file_contains_multiple_fencers_referees_with_the_same_license_number___All_people_must_have_a_unique_license_number_;
				// These two export codes use short resource keys rather than keys derived from the
				// message text. The displayed wording lives only in the resource file.
				case FTErrorCode.Export_TeamOnlyOneElimRound:                                                                  return Properties.Strings.ErrorCodeStrings_ExportTeamOnlyOneElimRound;
				case FTErrorCode.Export_NoPoolsAfterElim:                                                                      return Properties.Strings.ErrorCodeStrings_ExportNoPoolsAfterElim;
				case FTErrorCode.Import_FIE_RequiredClubNotDefined:                                                            return Properties.Strings.ErrorCodeStrings_A_club_in_the_file_is_missing_;
				case FTErrorCode.Import_FIE_RequiredPersonNotDefined:                                                          return Properties.Strings.ErrorCodeStrings_A_person_in_file_is_missing_;
				case FTErrorCode.DB_UpdateDatabaseVersion_UnableToBackup:                                                      return Properties.Strings.ErrorCodeStrings_Unable_to_create_a_backup_copy_of_the_current_database_;
				case FTErrorCode.DB_UpdateDatabaseVersion_UnableToCreate:                                                      return Properties.Strings.ErrorCodeStrings_Unable_to_create_a_new_database_;
				case FTErrorCode.DB_UpdateDatabaseVersion_UnableToCopy:                                                        return Properties.Strings.ErrorCodeStrings_Unable_to_restore_database_backup_;
				case FTErrorCode.DB_UpdateDatabaseVersion_UnableToReconnect:                                                   return Properties.Strings.ErrorCodeStrings_Unable_to_reconnect_to_the_old_database;
				case FTErrorCode.Club_FullNameUndefined:                                                                       return Properties.Strings.ErrorCodeStrings_A_club_name_must_be_provided_;
				case FTErrorCode.Club_FullNameReservedValue:                                                                   return Properties.Strings.ErrorCodeStrings_You_can_not_give_a_club_a_name_similar_to__Unattached__;
				case FTErrorCode.Club_AbbrUndefined:                                                                           return Properties.Strings.ErrorCodeStrings_A_club_abbreviation_must_be_provided_;
				case FTErrorCode.Club_AbbrReservedValue:                                                                       return Properties.Strings.ErrorCodeStrings_You_can_not_give_a_club_an_abbreviation_similar_to__UNAT__;
				case FTErrorCode.Club_DuplicateMemberNumberDetected:                                                           return Properties.Strings.ErrorCodeStrings_There_already_is_a_club_with_that_member_number_in_the_database_;
				case FTErrorCode.Club_MembersAssigned:                                                                         return Properties.Strings.ErrorCodeStrings_You_can_not_delete_a_club_with_active_members_;
				case FTErrorCode.Team_Name_Undefined:                                                                          return Properties.Strings.ErrorCodeStrings_Please_specify_a_team_name_;
				case FTErrorCode.Team_Name_Duplicate:                                                                          return Properties.Strings.ErrorCodeStrings_There_is_already_a_team_in_the_event_with_this_name___Please_choose_another_name_;
				case FTErrorCode.Team_AlreadyOnTeam:                                                                           return Properties.Strings.ErrorCodeStrings_This_fencer_is_already_on_this_team_;
				case FTErrorCode.Team_Full:                                                                                    return Properties.Strings.ErrorCodeStrings_You_can_t_add_to_add_a_fencer_to_a_full_team_;
				case FTErrorCode.Team_MixedGenderTeamNotBalanced:                                                              return Properties.Strings.ErrorCodeStrings_Mixed_gender_teams_must_consist_of_2_or_3_fencers_of_each_gender_;
				case FTErrorCode.Team_Get_Composition:                                                                         return Properties.Strings.ErrorCodeStrings_Get_Veteran_teams_must_have_one_or_two_fencers_from_each_age_category_V50__V60_and_V70_;
				case FTErrorCode.Team_Para_MixedGenderTeamNotBalanced:                                                         return Properties.Strings.ErrorCodeStrings_Para_mixed_teams_must_have_exactly_two_men_and_two_women_;
				case FTErrorCode.Person_FirstNameUndefined:                                                                    return Properties.Strings.ErrorCodeStrings_A_first_name_must_be_provided_;
				case FTErrorCode.Person_LastNameUndefined:                                                                     return Properties.Strings.ErrorCodeStrings_A_last_name_must_be_provided_;
				case FTErrorCode.Person_MemberNumberDuplicate:                                                                 return Properties.Strings.ErrorCodeStrings_There_already_is_a_person_with_that_member_number_in_the_database_;
				case FTErrorCode.Person_DuplicatePrimaryAndSecondaryClub:                                                      return Properties.Strings.ErrorCodeStrings_The_person_s_primary_and_secondary_clubs_must_be_different_;
				case FTErrorCode.PointList_Name_Undefined:                                                                     return Properties.Strings.ErrorCodeStrings_A_name_must_be_specified_for_the_point_list_;
				case FTErrorCode.PointList_Abbreviation_Undefined:                                                             return Properties.Strings.ErrorCodeStrings_An_abbreviation_must_be_specified_for_the_point_list_;
				case FTErrorCode.PointList_Abbreviation_Duplicate:                                                             return Properties.Strings.ErrorCodeStrings_The_specified_abbreviation_is_already_used_by_another_point_list___Please_choose_another_;
				case FTErrorCode.PointList_PointValueNotNumeric:                                                               return Properties.Strings.ErrorCodeStrings_Point_values_must_be_positive_numbers_;
				case FTErrorCode.Tournament_RankValueNotNumeric:                                                               return Properties.Strings.ErrorCodeStrings_Rank_values_must_be_positive_numbers_;
				case FTErrorCode.Tournament_Name_Undefined:                                                                    return Properties.Strings.ErrorCodeStrings_A_tournament_name_must_be_specified_;
				case FTErrorCode.Tournament_EndDateBeforeStartDate:                                                            return Properties.Strings.ErrorCodeStrings_The_end_date_can_t_be_prior_to_the_start_date_;
				case FTErrorCode.Tournament_NegativeRegistrationFee:                                                           return Properties.Strings.ErrorCodeStrings_The_registration_fee_can_t_be_negative_;
				case FTErrorCode.Tournament_Authority_Undefined:                                                               return Properties.Strings.ErrorCodeStrings_An_authority_must_be_specified_for_the_tournament_;
				case FTErrorCode.Tournament_IncompleteAddress:                                                                 return Properties.Strings.ErrorCodeStrings_Get_You_must_provide_complete_location_information_for_your_tournament_;
				case FTErrorCode.InvalidRange:                                                                                 return Properties.Strings.ErrorCodeStrings_An_invalid_range_was_supplied_;
				// The CSV wizard codes describe which column choices are missing or conflict, and
				// the messages tell the user which column to pick or deselect. Each distinct
				// column conflict has its own code so that a precise instruction can be shown.
				case FTErrorCode.CSVWizard_NameColumnsError_NoNameDefined:                                                     return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_both_the_first_and_last_name___No_name_columns_are_currently_specified___Please_select_which_column_s__contain_the_first_and_last_name_;
				case FTErrorCode.CSVWizard_NameColumnsError_NameIncomplete:                                                    return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_both_the_first_and_last_name___Only_one_of_the_two_is_currently_specified___Please_select_which_column_contains_the_other_part_of_the_name_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoFullName:                                                        return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_separate_first_and_or_last_name_columns___Please_select_either_the_full_name_column__or_the_first_and_last_name_columns_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoFullName_Middle:                                                 return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_a_separate_middle_name_column___Since_the_middle_name_should_be_part_of_the_full_name__you_can_not_specify_both_at_the_same_time_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoFullName_Nickname:                                               return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_a_separate_nickname_column___Since_the_nickname_should_be_part_of_the_full_name__you_can_not_specify_both_at_the_same_time_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoFullName_Suffix:                                                 return Properties.Strings.ErrorCodeStrings_You_have_specified_that_the_CSV_file_contains_a_column_for_the_full_name_as_well_as_a_separate_suffix_column___Since_the_suffix_should_be_part_of_the_full_name__you_can_not_specify_both_at_the_same_time_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoClubName_For_Primary:                                            return Properties.Strings.ErrorCodeStrings_You_have_specified_a_column_with_the_primary_club_abbreviation_but_not_the_club_name___You_must_select_a_column_with_the_club_name_when_using_the_club_abbreviation_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoClubName_For_Secondary:                                          return Properties.Strings.ErrorCodeStrings_You_have_specified_a_column_with_the_secondary_club_abbreviation_but_not_the_club_name___You_must_select_a_column_with_the_club_name_when_using_the_club_abbreviation_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoClubName:                                                        return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_a_column_for_the_club_name_;
				case FTErrorCode.CSVWizard_NameColumnsError_NoRating:                                                          return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_a_column_for_the_fencer_ranking_;
				case FTErrorCode.CSVWizard_UniqueElementColumnsError_NoMemberNumberOrName:                                     return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_either_the_fencer_member_number_or_name___No_member_number_nor_name_columns_are_currently_specified___Please_select_which_column_s__contain_the_fencer_member_number_or_name_;
				case FTErrorCode.CSVWizard_UniqueElementColumnsError_NoIdColumns:                                              return Properties.Strings.ErrorCodeStrings_Your_CSV_file_must_include_columns_for_the_point_list_name__gender__and_weapon_;
				case FTErrorCode.CSVWizard_TeamError_NoName:                                                                   return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_for_the_team_name_;
				// Team members 1 to 3 each have their own code and message, so the prompt can name
				// the fencer position whose column is missing.
				case FTErrorCode.CSVWizard_TeamError_NeedMember_1:                                                             return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_containing_either_the_name_or_member_number_of_fencer__1_;
				case FTErrorCode.CSVWizard_TeamError_NeedMember_2:                                                             return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_containing_either_the_name_or_member_number_of_fencer__2_;
				case FTErrorCode.CSVWizard_TeamError_NeedMember_3:                                                             return Properties.Strings.ErrorCodeStrings_You_must_specify_a_column_containing_either_the_name_or_member_number_of_fencer__3_;
				case FTErrorCode.Referee_RatingUndefined:                                                                      return Properties.Strings.ErrorCodeStrings_The_referee_rating_can_t_be_null_or_empty_;
				case FTErrorCode.Referee_InvalidRating:                                                                        return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_referee_rating_;
				case FTErrorCode.Weapon_Undefined:                                                                             return Properties.Strings.ErrorCodeStrings_The_weapon_rating_can_t_be_null_or_empty_;
				case FTErrorCode.NumericWeaponRating_InvalidRating:                                                            return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_numeric_weapon_rating_;
				case FTErrorCode.LetterWeaponRating_InvalidRating_Length:                                                      return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_letter_rating_in_the_form_of_LYY_or_LYYYY;
				case FTErrorCode.LetterWeaponRating_InvalidRating:                                                             return Properties.Strings.ErrorCodeStrings_That_is_not_a_valid_letter_rating_;
				// This code reports an error raised by the grid control in a presentation view,
				// rather than a data-validation failure.
				case FTErrorCode.PresentationView_DataError:                                                                   return Properties.Strings.ErrorCodeStrings_The_DataGrid_generated_an_error_;
				case FTErrorCode.Country_ReadError:                                                                            return Properties.Strings.ErrorCodeStrings_Error_reading_the_country_list_;
				case FTErrorCode.Authority_ReadError:                                                                          return Properties.Strings.ErrorCodeStrings_Error_reading_the_authority_list_;
				case FTErrorCode.Division_ReadError:                                                                           return Properties.Strings.ErrorCodeStrings_Error_reading_the_division_list_;
				case FTErrorCode.AgeLimit_ReadError:                                                                           return Properties.Strings.ErrorCodeStrings_Error_reading_the_age_limit_list_;
				case FTErrorCode.PointList_ReadError:                                                                          return Properties.Strings.ErrorCodeStrings_Error_reading_the_point_list_list_;
				case FTErrorCode.WeaponRatingType_NoSuchAuthority:                                                             return Properties.Strings.ErrorCodeStrings_Unknown_authority_;
				case FTErrorCode.WeaponRatingType_NoSuchFactory:                                                               return Properties.Strings.ErrorCodeStrings_Unknown_weapon_rating_factory_type_;
				// A failure inside the online core is reported to the user only as the website
				// being unreachable.
				case FTErrorCode.OnlineCoreInternalError:                                                                      return Properties.Strings.ErrorCodeStrings_Unable_to_access_the_ValneTix_website_;
				case FTErrorCode.EventChart_ChartFileLoadError:                                                                return Properties.Strings.ErrorCodeStrings_Unable_to_load_event_classification_chart_file_;
				case FTErrorCode.SeedingRules_FileLoadError:                                                                   return Properties.Strings.ErrorCodeStrings_Unable_to_load_seeding_rules_file_;
				case FTErrorCode.GenericInternalXmlError:                                                                      return Properties.Strings.ErrorCodeStrings_Internal_data_transformation_failed_;
				case FTErrorCode.Report_GenericError:                                                                          return Properties.Strings.ErrorCodeStrings_An_error_occurred_while_creating_the_report_;
				case FTErrorCode.EventTemplates_FileLoadError:                                                                 return Properties.Strings.ErrorCodeStrings_Unable_to_load_event_templates_file_;
				case FTErrorCode.QualificationRules_FileLoadError:                                                             return Properties.Strings.ErrorCodeStrings_Unable_to_load_USFA_qualifier_rules_file_;
				case FTErrorCode.QualificationRulesManager_Unknown_Event_Code_Error:                                           return Properties.Strings.ErrorCodeStrings_Unknown_qualification_rule_event_code_;
				// This code uses a short resource key, and its message text comes from the
				// resource file.
				case FTErrorCode.MissingDLL:                                                                                   return Properties.Strings.ErrorCodeStrings_MissingDLL;
				case FTErrorCode.Download_VersionMismatch:                                                                     return Properties.Strings.ErrorCodeStrings_The_license_is_not_valid_for_this_version_of_ValneTix_;
				// This covers the license on the local machine, while DB_SQLServer_InvalidLicense
				// covers the one on the server. The two codes use different resource strings and
				// should not be merged.
				case FTErrorCode.Download_LicenseInvalid:																	   return Properties.Strings.ErrorCodeStrings_The_ValneTix_license_installed_on_this_computer_is_either_for_a_different_version_of_ValneTix__or_it_is_corrupt_;
				// The trial-license codes each name the specific limit that was hit, so the user
				// can see why an action was blocked rather than getting a generic license error.
				case FTErrorCode.TrialLicenseError_MakeAdditionalEvents:                                                       return Properties.Strings.ErrorCodeStrings_You_can_only_have_one_event_per_tournament_in_the_trial_version_of_ValneTix_;
				case FTErrorCode.TrialLicenseError_AddTeams:                                                                   return Properties.Strings.ErrorCodeStrings_Team_events_are_not_supported_in_the_trial_version_of_ValneTix_;
				case FTErrorCode.TrialLicenseError_TooManyElimFencers:                                                         return Properties.Strings.ErrorCodeStrings_You_can_not_have_more_than_16_fencers_per_event_in_the_trial_version_of_ValneTix_;
				case FTErrorCode.TrialLicenseError_AddQualifers:                                                               return Properties.Strings.ErrorCodeStrings_Qualifier_events_are_not_supported_in_the_trial_version_of_ValneTix_;
				case FTErrorCode.TrialLicenseError_MakeRunCheck:                                                               return Properties.Strings.ErrorCodeStrings_Your_copy_of_ValneTix_is_not_licensed_to_run_tournaments_hosted_by_this_tournament_s_authority_;
				case FTErrorCode.TrialLicenseError_Game_MakeRun:                                                               return Properties.Strings.ErrorCodeStrings_Get_This_version_of_ValneTix_is_not_able_to_run_Games_tournaments_;
				case FTErrorCode.RemoteMonitor_Unable_To_Initialize:                                                           return Properties.Strings.ErrorCodeStrings_An_error_occurred_at_startup___The_ValneTix_Remote_Monitor_will_not_be_able_to_connect_to_ValneTix_directly_;
				case FTErrorCode.Import_VSM_NotVSMFile:                                                                        return Properties.Strings.ErrorCodeStrings_This_is_not_a_VSM_result_file;
				case FTErrorCode.Import_VSM_WrongTournament:                                                                   return Properties.Strings.ErrorCodeStrings_The_pool_in_this_file_is_not_a_pool_from_this_tournament;
				case FTErrorCode.Import_VSM_WrongEvent:                                                                        return Properties.Strings.ErrorCodeStrings_The_pool_in_this_file_is_not_a_pool_from_this_event;
				case FTErrorCode.Import_VSM_Invalid:                                                                           return Properties.Strings.ErrorCodeStrings_This_VSM_import_file_contains_invalid_data;
				// Any code without a case here, including codes added to FTErrorCode later, falls
				// through to the enum's own identifier, so the user sees an untranslated name such
				// as "Import_VSM_Invalid" rather than an empty message. Numeric values with no
				// named member come out as the bare number.
				default:                                                                                                       return errorCode.ToString();
				}
			}
		}
	}
