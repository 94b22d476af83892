using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.PoolRound;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
	/// <summary>
	/// Maps each StringCode the model layer asks for to a localized resource string from the UI
	/// project, so the model can build its messages without referencing UI resources. Many of the
	/// returned strings are composite format strings whose {n} placeholders are filled by the
	/// caller, so a translation must keep the same placeholder numbers.
	/// </summary>
	public class ModelStrings : IStringProvider
	{
		/// <summary>
		/// Returns string.Empty for any code without a case, so a newly added StringCode shows up
		/// as blank text rather than an exception until a case is added here.
		/// </summary>
		public string GetString(StringCode code)
		{
			switch (code)
			{
				case StringCode.Club:
					return Strings.ModelStrings_Club;
				case StringCode.Division:
					return Strings.ModelStrings_Division;
				case StringCode.Country:
					return Strings.ModelStrings_Country;
				// The three conflict messages share a shape with placeholders {0} to {2}; the
				// club, division and country variants must stay in step if one is reworded.
				case StringCode.UnableToPutIntoPoolClub:
					return Strings.ModelStrings_Unable_to_put__0__in_pool___1____Club_conflict___2_;
				case StringCode.UnableToPutIntoPoolDivision:
					return Strings.ModelStrings_Unable_to_put__0__in_pool___1____Division_conflict___2_;
				case StringCode.UnableToPutIntoPoolCountry:
					return Strings.ModelStrings_Unable_to_put__0__in_pool___1____Country_conflict___2_;
				case StringCode.TrialLayoutCountsFormat:
					return Strings.ModelStrings__0__counts_;
				case StringCode.TrialLayoutPoolCountFormat:
					// Takes four arguments, {0} to {3}; a caller passing fewer makes string.Format
					// throw a FormatException.
					return Strings.ModelStrings__0__2__from__1___Per_pool_min_max___2___3_;
				case StringCode.TrialLayoutUnlimitedFormat:
					return Strings.ModelStrings_Unlimited;
				case StringCode.TrialLayoutCorePoolFormat:
					return Strings.ModelStrings_First__0__competitors_placed_in__1__pool_s__of__2_;
				case StringCode.TrialLayoutNonCorePoolFormat:
					return Strings.ModelStrings_Remaining__0__competitors_placed_in__1__pool_s__of__2_;
				case StringCode.ConflictResolutionSwapFormat:
					// The widest format here, with placeholders {0} to {7}, so the caller has to
					// supply eight arguments.
					return Strings.ModelStrings___0___1__in_pool___2__swapped_with___3___4__in_pool___5__to_resolve__6___7__conflict_;
				case StringCode.ConflictResolutionOriginalCheckerFormat:
					return Strings.ModelStrings_Initial_pool_layout_;
				case StringCode.ConflictResolutionNewCheckerFormat:
					return Strings.ModelStrings_Post_layout_conflict_resolution_;
				case StringCode.ConflictResolutionSwapCountFormat:
					return Strings.ModelStrings__0__swaps_made;
				case StringCode.ConflictResolutionAccuracyFormat:
					return Strings.ModelStrings_Final_layout_accuracy_factor___0___smaller_is_better_;
				case StringCode.LayoutExceptionBadLargePool:
					return Strings.ModelStrings_Shark_pool___0__is__1__competitors_;
				case StringCode.LayoutExceptionMinnowFormat:
					return Strings.ModelStrings_The_remaining__0__competitors_will_be_put_into__1__minnows_pools_;
				case StringCode.LayoutExceptionNoFitFormat:
					return Strings.ModelStrings_All_remaining_competitors_have_conflicts_in_pool___0__;
				case StringCode.LayoutExceptionUnableToResolveConflictFormat:
					return Strings.ModelStrings_Can_t_resolve_conflict__left__0__in_pool___1_;
				case StringCode.PostPoolSwapFormat:
					return Strings.ModelStrings_Moved__0__to_pool___1_;
				case StringCode.PoolNameFormat:
					return Strings.ModelStrings_Pool___0__in;
				case StringCode.SetupCaptureComplete:
					return Strings.ModelStrings_Pool_setup_completed;
				case StringCode.Unattached:
					return Strings.ModelStrings_Unattached;
				case StringCode.PointListEmpty:
					return Strings.ModelStrings__Empty_;
				case StringCode.PointListNew:
					return Strings.ModelStrings_New_Point_List;
				case StringCode.Male:
					return Strings.ModelStrings_Male;
				case StringCode.Female:
					return Strings.ModelStrings_Female;
				case StringCode.Unknown:
					return Strings.ModelStrings_Unknown;
				case StringCode.None:
					return Strings.ModelStrings__None_;
				case StringCode.Custom:
					return Strings.ModelStrings_Custom_Rule;
				case StringCode.DefaultFeed:
					return Strings.ModelStrings_Default_Feed;
				case StringCode.LEFT:
					return Strings.ModelStrings_Left;
				case StringCode.RIGHT:
					return Strings.ModelStrings_Right;
				// YES and NO reuse the general Yes and No resources rather than model-specific
				// ones, so rewording those also changes every other place that uses them.
				case StringCode.YES:
					return Strings.General_Yes;
				case StringCode.NO:
					return Strings.General_No;
				case StringCode.RefStripAssignmentsName:
					return Strings.ModelStrings_RefereeStripAssignments;
				case StringCode.CallRoomName:
					return Strings.ModelStrings_CallRoom;
				case StringCode.LayoutOptions:
					return Strings.ModelStrings_Pool_Layout_Options;
				case StringCode.PrimaryClub:
					return Strings.ModelStrings_Minimize_primary_club_conflicts;
				case StringCode.SecondaryClub:
					return Strings.ModelStrings_Minimize_secondary_club_conflicts;
				case StringCode.LayoutDivision:
					return Strings.ModelStrings_Minimize_division_conflicts;
				case StringCode.LayoutCountry:
					return Strings.ModelStrings_Minimize_country_conflicts;
				case StringCode.TopSeedInLargestPool:
					return Strings.ModelStrings_Top_seed_in_largest_pool;
				case StringCode.SwapRankedFencersInPass2:
					return Strings.ModelStrings_Swap_ranked_fencers_in_pass_2;
				case StringCode.SameTeam:
					return Strings.ModelStrings_Teammates_share_same;
				// Takes three arguments: the column, the expected header and the header actually
				// found.
				case StringCode.BadHeader:
					return Strings.ModelStrings_The_header_for_column___0__was_incorrect___The_header_should_be___1___but___2___was_found_;
				case StringCode.MissingCSVHeader:
					return Strings.ModelStrings_CSV_file_has_no_header_row_;
				case StringCode.ClubName:
					return Strings.ModelStrings_Club_Name;
				case StringCode.ClubAbbreviation:
					return Strings.ModelStrings_Club_Abbreviation;
				case StringCode.ClubMemberNumber:
					return Strings.ModelStrings_Club_Member__;
				case StringCode.ClubLocation:
					return Strings.ModelStrings_Club_Location;
				// ClubCountryCode returns the same resource as Country, and ClubDivisionCode the
				// same as Division, so editing either resource changes both labels.
				case StringCode.ClubCountryCode:
					return Strings.ModelStrings_Country;
				// ClubDivision returns the Region text rather than the Division text.
				case StringCode.ClubDivision:
					return Strings.ModelStrings_Region;
				case StringCode.ClubDivisionCode:
					return Strings.ModelStrings_Division;
				case StringCode.ClubNameMissing:
					return Strings.ModelStrings_Club_name_is_missing_on_line__0___skipping_this_club_;
				case StringCode.ClubDivisionCodeMissing:
					return Strings.ModelStrings_Division_is_missing_on_line___0___assuming_none_;
				case StringCode.ClubDivisionCodeBad:
					return Strings.ModelStrings_Division___0___on_line___1__is_unknown__defaulting_to_none;
				case StringCode.ClubCountryCodeMissing:
					return Strings.ModelStrings_Country_code_is_missing_on_line___0___assuming_none_;
				case StringCode.ClubCountryCodeBad:
					return Strings.ModelStrings_Country_code___0___on_line___1__is_unknown__defaulting_to_none;
				case StringCode.PersonFullNameLastFirstWithTitle:
					return Strings.ModelStrings_Full_Name__Last__First_;
				case StringCode.PersonFirstName:
					return Strings.ModelStrings_First_Name;
				case StringCode.PersonMiddleInitial:
					return Strings.ModelStrings_Middle_Initial;
				case StringCode.PersonLastName:
					return Strings.ModelStrings_Last_Name;
				// PersonTitle is labelled with the Suffix resource.
				case StringCode.PersonTitle:
					return Strings.ModelStrings_Suffix;
				case StringCode.PersonNickName:
					return Strings.ModelStrings_Nickname;
				case StringCode.PersonGender:
					return Strings.ModelStrings_Gender;
				case StringCode.PersonBirthday:
					return Strings.ModelStrings_Birthdate;
				case StringCode.PersonBirthdateVerified:
					return Strings.ModelStrings_Birthdate_Verified;
				case StringCode.PersonPrimaryClubName:
					return Strings.ModelStrings_Primary_Club_Name;
				case StringCode.PersonPrimaryClubAbbreviation:
					return Strings.ModelStrings_Primary_Club_Abbreviation;
				case StringCode.PersonPrimaryClubMemberNumber:
					return Strings.ModelStrings_Primary_Club_Member__;
				case StringCode.PersonSecondaryClubName:
					return Strings.ModelStrings_Secondary_Club_Name;
				case StringCode.PersonSecondaryClubAbbreviation:
					return Strings.ModelStrings_Secondary_Club_Abbreviation;
				case StringCode.PersonSecondaryClubMemberNumber:
					return Strings.ModelStrings_Secondary_Club_Member__;
				case StringCode.PersonMemberNumber:
					return Strings.ModelStrings_Member__;
				case StringCode.PersonExpirationDate:
					return Strings.ModelStrings_Membership_Expiration_Date;
				case StringCode.PersonCanFenceLocal:
					return Strings.ModelStrings_Can_Fence_Local_Events;
				case StringCode.PersonCanFenceRegional:
					return Strings.ModelStrings_Can_Fence_Regional_Events;
				case StringCode.PersonExpirationDateFormat:
					return Strings.ModelStrings_Expiration_date;
				case StringCode.PersonNameMissing:
					return Strings.ModelStrings_Full_name_is_missing_on_line___0___skipping_this_person_;
				case StringCode.PersonFirstNameMissing:
					return Strings.ModelStrings_First_name_is_missing_on_line___0___skipping_this_person_;
				case StringCode.PersonLastNameMissing:
					return Strings.ModelStrings_Last_name_is_missing_on_line___0___skipping_this_person_;
				// The message tells the user that M is assumed when the gender is invalid or
				// missing, so it has to stay accurate to whatever the importer actually does.
				case StringCode.BadGender:
					return Strings.ModelStrings_Gender___0___on_line___1__is_invalid_or_missing__must_be__M__or__F____assuming__M_;
				case StringCode.WeaponClassificationFormatInvalid:
					return Strings.ModelStrings__0____1___on_line___2__is_invalid__assuming_unknown;
				case StringCode.PersonMemberNumberBad:
					return Strings.ModelStrings_Club_member_number___0___on_line___1__is_unknown__defaulting_to_Unattached;
				case StringCode.PersonMemberClubNameBad:
					return Strings.ModelStrings_Club_name_is_missing_on_line___0___defaulting_to_Unattached;
				case StringCode.PersonFoilClassification:
					return Strings.ModelStrings_Foil_Classification;
				case StringCode.PersonEpeeClassification:
					return Strings.ModelStrings_Epee_Classification;
				case StringCode.PersonSaberClassification:
					return Strings.ModelStrings_Saber_Classification;
				case StringCode.PersonBadFoilClassification:
					return Strings.ModelStrings_Foil_classification___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.PersonBadEpeeClassification:
					return Strings.ModelStrings_Epee_classification___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.PersonBadSaberClassification:
					return Strings.ModelStrings_Saber_classification___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.PersonFoilRefereeStatus:
					return Strings.ModelStrings_Foil_Referee_Rating;
				case StringCode.PersonEpeeRefereeStatus:
					return Strings.ModelStrings_Epee_Referee_Rating;
				case StringCode.PersonSaberRefereeStatus:
					return Strings.ModelStrings_Saber_Referee_Rating;
				case StringCode.PersonBadFoilRefereeStatus:
					return Strings.ModelStrings_Foil_referee_rating___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.PersonBadEpeeRefereeStatus:
					return Strings.ModelStrings_Epee_referee_rating___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.PersonBadSaberRefereeStatus:
					return Strings.ModelStrings_Saber_referee_rating___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.PointListLocalRanking:
					return Strings.ModelStrings_Ranking;
				case StringCode.PointListName:
					return Strings.ModelStrings_Point_List_Name;
				case StringCode.PointListGender:
					return Strings.ModelStrings_Point_List_Gender;
				case StringCode.PointListWeapon:
					return Strings.ModelStrings_Point_List_Weapon;
				// Takes four arguments, {0} to {3}: the rank count followed by three values that
				// identify the list.
				case StringCode.PointListImportCount:
					return Strings.ModelStrings__0__ranks_imported_for__1___2___3__;
				case StringCode.PointListRankImportCount:
					return Strings.ModelStrings__0__ranks_imported_;
				case StringCode.PointListFencerNotFound:
					return Strings.ModelStrings_Fencer_on_line___0__not_found_in_database__skipping_;
				case StringCode.PointListRankingNotNumber:
					return Strings.ModelStrings_Invalid_ranking___0___for_fencer___1____2____skipping_;
				case StringCode.PointListFencerGenderMismatch:
					return Strings.ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_being_imported__skipping_;
				case StringCode.PointListFencerGenderMismatchError:
					return Strings.ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_on_line__2___skipping_;
				case StringCode.BadPointListName:
					return Strings.ModelStrings_Missing_point_list_name_on_line__0___skipping_;
				case StringCode.BadPointListGender:
					return Strings.ModelStrings_Missing_point_list_gender_on_line__0___skipping_;
				case StringCode.BadPointListWeapon:
					return Strings.ModelStrings_Missing_point_list_weapon_on_line__0___skipping_;
				case StringCode.PointListNameUnknown:
					return Strings.ModelStrings_Unknown_point_list___0___on_line__1___skipping_;
				case StringCode.PointListGenderUnknown:
					return Strings.ModelStrings_Unknown_point_list_gender___0___on_line__1___skipping_;
				case StringCode.PointListWeaponUnknown:
					return Strings.ModelStrings_Unknown_point_list_weapon___0___on_line__1___skipping_;
				// Takes four arguments, with the line number in {3}.
				case StringCode.PointListDupError:
					return Strings.ModelStrings_An_entry_for_the__0___1___2__point_list_on_line__3__was_found_apart_from_the_other_list_entries__skipping_;
				case StringCode.EventName:
					return Strings.ModelStrings_Event_Name;
				case StringCode.RegistrationFeePaid:
					return Strings.ModelStrings_RegistrationFeePaid;
				case StringCode.EventFeePaid:
					return Strings.ModelStrings_EventFeePaid;
				case StringCode.TeamName:
					return Strings.ModelStrings_Team_Name;
				case StringCode.TeamCaptain:
					return Strings.ModelStrings_Team_Captain;
				case StringCode.Fencer1FullName:
					return Strings.ModelStrings_Fencer__1_Full_Name;
				case StringCode.Fencer2FullName:
					return Strings.ModelStrings_Fencer__2_Full_Name;
				case StringCode.Fencer3FullName:
					return Strings.ModelStrings_Fencer__3_Full_Name;
				case StringCode.Fencer4FullName:
					return Strings.ModelStrings_Fencer__4_Full_Name;
				case StringCode.Fencer1MemberNumber:
					return Strings.ModelStrings_Fencer__1_Member__;
				case StringCode.Fencer2MemberNumber:
					return Strings.ModelStrings_Fencer__2_Member__;
				case StringCode.Fencer3MemberNumber:
					return Strings.ModelStrings_Fencer__3_Member__;
				case StringCode.Fencer4MemberNumber:
					return Strings.ModelStrings_Fencer__4_Member__;
				case StringCode.TeamMemberMemberNumberMissing:
					return Strings.ModelStrings_Fencer___0__on_team___1___has_no_member_number__ignoring_;
				case StringCode.TeamMemberMemberNumberNotFound:
					return Strings.ModelStrings_Unable_to_find_fencer_with_member___0__on_team___1___in_the_database__ignoring_;
				case StringCode.TeamMemberNameMissing:
					return Strings.ModelStrings_Fencer___0__on_team___1___has_no_name__ignoring_;
				case StringCode.TeamMemberNotFoundByName:
					return Strings.ModelStrings_Unable_to_find_fencer___0___on_team___1___in_the_database__ignoring_;
			}
			// Reached only for codes that have no case above.
			return string.Empty;
		}
	}
}
