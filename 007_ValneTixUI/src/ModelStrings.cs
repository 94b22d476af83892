/*
 * Maps each StringCode value to the matching text in the UI's Strings resource class through a
 * single switch. The resource text is returned as is, with no formatting applied, so callers fill
 * in any values themselves. Codes without a case yield an empty string rather than an error.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
	/// <summary>
	/// Implements IStringProvider, so code that holds only that interface can get these resource
	/// texts without naming the Strings class.
	/// </summary>
	public class ModelStrings : IStringProvider
	{
		/// <summary>
		/// Nothing is cached here, so each call reads the Strings property afresh and gets whatever
		/// text the resource class resolves at the moment of the call.
		/// </summary>
		public string GetString(StringCode code)
		{
			// There is no default branch, so a StringCode value without a case here skips the
			// switch and reaches the empty-string return at the end instead of throwing.
			switch (code)
			{
				case StringCode.Club:
					return Strings.ModelStrings_Club;
				case StringCode.Division:
					return Strings.ModelStrings_Division;
				case StringCode.Country:
					return Strings.ModelStrings_Country;
				// Each conflict kind (club, division, country) has its own resource rather than
				// one shared message with the kind filled in, so a new grouping kind needs its own
				// code and its own case.
				case StringCode.ClubConflict:
					return Strings.ModelStrings_Unable_to_put__0__in_pool___1____Club_conflict___2_;
				case StringCode.DivisionConflict:
					return Strings.ModelStrings_Unable_to_put__0__in_pool___1____Division_conflict___2_;
				case StringCode.CountryConflict:
					return Strings.ModelStrings_Unable_to_put__0__in_pool___1____Country_conflict___2_;
				case StringCode.ItemCounts:
					return Strings.ModelStrings__0__counts_;
				case StringCode.PoolMinMax:
					return Strings.ModelStrings__0__2__from__1___Per_pool_min_max___2___3_;
				case StringCode.Unlimited:
					return Strings.ModelStrings_Unlimited;
				// The first group and the remaining competitors of the grouped snaking layout use
				// two separate resources, and each code is returned on its own.
				case StringCode.GroupedSnakerFirst:
					return Strings.ModelStrings_First__0__competitors_placed_in__1__pool_s__of__2_;
				case StringCode.GroupedSnakerRest:
					return Strings.ModelStrings_Remaining__0__competitors_placed_in__1__pool_s__of__2_;
				case StringCode.PoolSwap:
					return Strings.ModelStrings___0___1__in_pool___2__swapped_with___3___4__in_pool___5__to_resolve__6___7__conflict_;
				case StringCode.InitialLayout:
					return Strings.ModelStrings_Initial_pool_layout_;
				case StringCode.PostLayout:
					return Strings.ModelStrings_Post_layout_conflict_resolution_;
				case StringCode.NumSwaps:
					return Strings.ModelStrings__0__swaps_made;
				case StringCode.AccuracyFactor:
					return Strings.ModelStrings_Final_layout_accuracy_factor___0___smaller_is_better_;
				case StringCode.SharkPool:
					return Strings.ModelStrings_Shark_pool___0__is__1__competitors_;
				case StringCode.MinnowPools:
					return Strings.ModelStrings_The_remaining__0__competitors_will_be_put_into__1__minnows_pools_;
				case StringCode.RemainingConflicts:
					return Strings.ModelStrings_All_remaining_competitors_have_conflicts_in_pool___0__;
				case StringCode.CantResolveConflict:
					return Strings.ModelStrings_Can_t_resolve_conflict__left__0__in_pool___1_;
				case StringCode.ConflictFencerMoved:
					return Strings.ModelStrings_Moved__0__to_pool___1_;
				// The two time-mark codes are distinct resources, one for a single pool going in
				// and one for the whole setup being completed.
				case StringCode.TimeMarkPoolIn:
					return Strings.ModelStrings_Pool___0__in;
				case StringCode.TimeMarkPoolSetupDone:
					return Strings.ModelStrings_Pool_setup_completed;
				case StringCode.Unattached:
					return Strings.ModelStrings_Unattached;
				// StringCode.Empty is looked up like any other code and returns a resource; it is
				// not the same as the string.Empty fallback returned for unmatched codes.
				case StringCode.Empty:
					return Strings.ModelStrings__Empty_;
				case StringCode.NewPointList:
					return Strings.ModelStrings_New_Point_List;
				case StringCode.Male:
					return Strings.ModelStrings_Male;
				case StringCode.Female:
					return Strings.ModelStrings_Female;
				case StringCode.Unknown:
					return Strings.ModelStrings_Unknown;
				// StringCode.None likewise returns a resource of its own, separate from both the
				// Empty resource and the string.Empty fallback.
				case StringCode.None:
					return Strings.ModelStrings__None_;
				case StringCode.CustomRule:
					return Strings.ModelStrings_Custom_Rule;
				case StringCode.DefaultFeed:
					return Strings.ModelStrings_Default_Feed;
				case StringCode.Left:
					return Strings.ModelStrings_Left;
				case StringCode.Right:
					return Strings.ModelStrings_Right;
				// Yes and No read the General_ resources rather than ModelStrings_ ones, so
				// retranslating those General entries changes these answers too.
				case StringCode.Yes:
					return Strings.General_Yes;
				case StringCode.No:
					return Strings.General_No;
				case StringCode.RefStripAssignments:
					return Strings.ModelStrings_RefereeStripAssignments;
				case StringCode.CallRoomFeed:
					return Strings.ModelStrings_CallRoom;
				case StringCode.PoolLayoutOptions:
					return Strings.ModelStrings_Pool_Layout_Options;
				// The minimize-conflict labels are one resource per kind: primary club, secondary
				// club, division and country, each returned by its own code.
				case StringCode.MinimizePriClubConflicts:
					return Strings.ModelStrings_Minimize_primary_club_conflicts;
				case StringCode.MinimizeSecClubConflicts:
					return Strings.ModelStrings_Minimize_secondary_club_conflicts;
				case StringCode.MinimizeDivConflicts:
					return Strings.ModelStrings_Minimize_division_conflicts;
				case StringCode.MinimizeCountryConflicts:
					return Strings.ModelStrings_Minimize_country_conflicts;
				case StringCode.TopSeedInLargestPool:
					return Strings.ModelStrings_Top_seed_in_largest_pool;
				case StringCode.SwapRankedFencers:
					return Strings.ModelStrings_Swap_ranked_fencers_in_pass_2;
				case StringCode.TeammatesShare:
					return Strings.ModelStrings_Teammates_share_same;
				// A header whose column text differs from the expected one and a file with no
				// header row at all map to two different resources.
				case StringCode.CsvHeaderError:
					return Strings.ModelStrings_The_header_for_column___0__was_incorrect___The_header_should_be___1___but___2___was_found_;
				case StringCode.CsvHeaderMissing:
					return Strings.ModelStrings_CSV_file_has_no_header_row_;
				// From here the Csv codes are mostly column labels and per-line warnings, and the
				// label and the warning for the same field are always separate resources, as with
				// CsvClubName and CsvClubNameMissing.
				case StringCode.CsvClubName:
					return Strings.ModelStrings_Club_Name;
				case StringCode.CsvClubAbbr:
					return Strings.ModelStrings_Club_Abbreviation;
				// CsvClubMemberNum returns a resource of its own, separate from the primary and
				// secondary club member-number labels further down.
				case StringCode.CsvClubMemberNum:
					return Strings.ModelStrings_Club_Member__;
				case StringCode.CsvClubLocation:
					return Strings.ModelStrings_Club_Location;
				// CsvCountry returns the same resource as Country, and CsvDivision the
				// same as Division, so editing either resource changes both labels.
				case StringCode.CsvCountry:
					return Strings.ModelStrings_Country;
				// CsvRegion returns the Region text rather than the Division text.
				case StringCode.CsvRegion:
					return Strings.ModelStrings_Region;
				case StringCode.CsvDivision:
					return Strings.ModelStrings_Division;
				// A missing club name on a club line (the club is skipped) and on a person line
				// (defaulting to Unattached) use different resources, so the two codes must not be
				// swapped.
				case StringCode.CsvClubNameMissing:
					return Strings.ModelStrings_Club_name_is_missing_on_line__0___skipping_this_club_;
				case StringCode.CsvDivisionMissing:
					return Strings.ModelStrings_Division_is_missing_on_line___0___assuming_none_;
				case StringCode.CsvDivisionUnknown:
					return Strings.ModelStrings_Division___0___on_line___1__is_unknown__defaulting_to_none;
				case StringCode.CsvCountryMissing:
					return Strings.ModelStrings_Country_code_is_missing_on_line___0___assuming_none_;
				case StringCode.CsvCountryUnknown:
					return Strings.ModelStrings_Country_code___0___on_line___1__is_unknown__defaulting_to_none;
				case StringCode.CsvFullName:
					return Strings.ModelStrings_Full_Name__Last__First_;
				case StringCode.CsvFirstName:
					return Strings.ModelStrings_First_Name;
				case StringCode.CsvMiddleName:
					// CsvMiddleName returns the Middle Initial resource, so its column label names
					// an initial rather than a full middle name.
					return Strings.ModelStrings_Middle_Initial;
				case StringCode.CsvLastName:
					return Strings.ModelStrings_Last_Name;
				// CsvSuffix is labelled with the Suffix resource.
				case StringCode.CsvSuffix:
					return Strings.ModelStrings_Suffix;
				case StringCode.CsvNickName:
					return Strings.ModelStrings_Nickname;
				// CsvGender is only the column label; the warning for a bad or missing gender
				// comes from CsvGenderMissing further down.
				case StringCode.CsvGender:
					return Strings.ModelStrings_Gender;
				case StringCode.CsvBirthDate:
					return Strings.ModelStrings_Birthdate;
				case StringCode.CsvBirthDateVerified:
					return Strings.ModelStrings_Birthdate_Verified;
				// Club1 codes map to the Primary resources and Club2 codes to the Secondary ones,
				// each with a name, an abbreviation and a member-number label.
				case StringCode.CsvClub1Name:
					return Strings.ModelStrings_Primary_Club_Name;
				case StringCode.CsvClub1Abbr:
					return Strings.ModelStrings_Primary_Club_Abbreviation;
				case StringCode.CsvClub1MemberNum:
					return Strings.ModelStrings_Primary_Club_Member__;
				case StringCode.CsvClub2Name:
					return Strings.ModelStrings_Secondary_Club_Name;
				case StringCode.CsvClub2Abbr:
					return Strings.ModelStrings_Secondary_Club_Abbreviation;
				case StringCode.CsvClub2MemberNum:
					return Strings.ModelStrings_Secondary_Club_Member__;
				case StringCode.CsvMemberNum:
					return Strings.ModelStrings_Member__;
				case StringCode.CsvMemberExpiration:
					return Strings.ModelStrings_Membership_Expiration_Date;
				case StringCode.CsvCanFenceLocal:
					return Strings.ModelStrings_Can_Fence_Local_Events;
				case StringCode.CsvCanFenceRegional:
					return Strings.ModelStrings_Can_Fence_Regional_Events;
				case StringCode.CsvExpirationDate:
					return Strings.ModelStrings_Expiration_date;
				// The three name-missing warnings are split by which name field is absent: full
				// name, first name or last name.
				case StringCode.CsvFullNameMissing:
					return Strings.ModelStrings_Full_name_is_missing_on_line___0___skipping_this_person_;
				case StringCode.CsvFirstNameMissing:
					return Strings.ModelStrings_First_name_is_missing_on_line___0___skipping_this_person_;
				case StringCode.CsvLastNameMissing:
					return Strings.ModelStrings_Last_name_is_missing_on_line___0___skipping_this_person_;
				// A single resource covers both an invalid and a missing gender value for
				// CsvGenderMissing.
				case StringCode.CsvGenderMissing:
					return Strings.ModelStrings_Gender___0___on_line___1__is_invalid_or_missing__must_be__M__or__F____assuming__M_;
				// CsvDateYearMissing returns a resource whose name carries no date or year
				// wording, only an invalid value that is assumed unknown.
				case StringCode.CsvDateYearMissing:
					return Strings.ModelStrings__0____1___on_line___2__is_invalid__assuming_unknown;
				case StringCode.CsvClubMemNumMissing:
					return Strings.ModelStrings_Club_member_number___0___on_line___1__is_unknown__defaulting_to_Unattached;
				case StringCode.CsvPersonClubNameMissing:
					return Strings.ModelStrings_Club_name_is_missing_on_line___0___defaulting_to_Unattached;
				// Each weapon has a classification label and, further down, its own
				// invalid-classification warning, so a new weapon needs cases in both sets.
				case StringCode.CsvFoilClass:
					return Strings.ModelStrings_Foil_Classification;
				case StringCode.CsvEpeeClass:
					return Strings.ModelStrings_Epee_Classification;
				case StringCode.CsvSaberClass:
					return Strings.ModelStrings_Saber_Classification;
				case StringCode.CsvFoilClassInvalid:
					return Strings.ModelStrings_Foil_classification___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.CsvEpeeClassInvalid:
					return Strings.ModelStrings_Epee_classification___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.CsvSaberClassInvalid:
					return Strings.ModelStrings_Saber_classification___0___on_line___1__is_invalid__assuming_unrated;
				// The referee-rating codes follow the same per-weapon pattern as the
				// classifications: a label here and a separate invalid-rating warning below.
				case StringCode.CsvFoilRefRating:
					return Strings.ModelStrings_Foil_Referee_Rating;
				case StringCode.CsvEpeeRefRating:
					return Strings.ModelStrings_Epee_Referee_Rating;
				case StringCode.CsvSaberRefRating:
					return Strings.ModelStrings_Saber_Referee_Rating;
				case StringCode.CsvFoilRefRatingInvalid:
					return Strings.ModelStrings_Foil_referee_rating___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.CsvEpeeRefRatingInvalid:
					return Strings.ModelStrings_Epee_referee_rating___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.CsvSaberRefRatingInvalid:
					return Strings.ModelStrings_Saber_referee_rating___0___on_line___1__is_invalid__assuming_unrated;
				case StringCode.CsvRanking:
					return Strings.ModelStrings_Ranking;
				case StringCode.CsvPointListName:
					return Strings.ModelStrings_Point_List_Name;
				case StringCode.CsvPointListGender:
					return Strings.ModelStrings_Point_List_Gender;
				case StringCode.CsvPointListWeapon:
					return Strings.ModelStrings_Point_List_Weapon;
				// There are two variants of the imported-ranks message, and the caller chooses
				// between CsvNumRanksImported1 and CsvNumRanksImported2.
				case StringCode.CsvNumRanksImported1:
					return Strings.ModelStrings__0__ranks_imported_for__1___2___3__;
				case StringCode.CsvNumRanksImported2:
					return Strings.ModelStrings__0__ranks_imported_;
				case StringCode.CsvRankFencerNotFound:
					return Strings.ModelStrings_Fencer_on_line___0__not_found_in_database__skipping_;
				case StringCode.CsvRankInvalid:
					return Strings.ModelStrings_Invalid_ranking___0___for_fencer___1____2____skipping_;
				// The two gender-mismatch messages differ in whether they refer to the point list
				// being imported or to the list on a given line.
				case StringCode.CsvRankGenderMismatch:
					return Strings.ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_being_imported__skipping_;
				case StringCode.CsvRankGenderMismatch2:
					return Strings.ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_on_line__2___skipping_;
				case StringCode.CsvPointListNameMissing:
					return Strings.ModelStrings_Missing_point_list_name_on_line__0___skipping_;
				case StringCode.CsvPointListGenderMissing:
					return Strings.ModelStrings_Missing_point_list_gender_on_line__0___skipping_;
				case StringCode.CsvPointListWeaponMissing:
					return Strings.ModelStrings_Missing_point_list_weapon_on_line__0___skipping_;
				case StringCode.CsvPointListNameUnknown:
					return Strings.ModelStrings_Unknown_point_list___0___on_line__1___skipping_;
				case StringCode.CsvPointListGenderUnknown:
					return Strings.ModelStrings_Unknown_point_list_gender___0___on_line__1___skipping_;
				case StringCode.CsvPointListWeaponUnknown:
					return Strings.ModelStrings_Unknown_point_list_weapon___0___on_line__1___skipping_;
				// CsvPointListEntryApart has its own resource, separate from the missing and
				// unknown point-list warnings above.
				case StringCode.CsvPointListEntryApart:
					return Strings.ModelStrings_An_entry_for_the__0___1___2__point_list_on_line__3__was_found_apart_from_the_other_list_entries__skipping_;
				case StringCode.CsvRegEventName:
					return Strings.ModelStrings_Event_Name;
				case StringCode.CsvRegFeePaid:
					return Strings.ModelStrings_RegistrationFeePaid;
				case StringCode.CsvEventFeePaid:
					return Strings.ModelStrings_EventFeePaid;
				case StringCode.CsvTeamName:
					return Strings.ModelStrings_Team_Name;
				case StringCode.CsvTeamCaptain:
					return Strings.ModelStrings_Team_Captain;
				// Team fencer names and member numbers have four fixed slots, each with its own
				// code and resource, so a fifth fencer would need new codes and new cases.
				case StringCode.CsvTeamFencerName1:
					return Strings.ModelStrings_Fencer__1_Full_Name;
				case StringCode.CsvTeamFencerName2:
					return Strings.ModelStrings_Fencer__2_Full_Name;
				case StringCode.CsvTeamFencerName3:
					return Strings.ModelStrings_Fencer__3_Full_Name;
				case StringCode.CsvTeamFencerName4:
					return Strings.ModelStrings_Fencer__4_Full_Name;
				case StringCode.CsvTeamFencerMemNum1:
					return Strings.ModelStrings_Fencer__1_Member__;
				case StringCode.CsvTeamFencerMemNum2:
					return Strings.ModelStrings_Fencer__2_Member__;
				case StringCode.CsvTeamFencerMemNum3:
					return Strings.ModelStrings_Fencer__3_Member__;
				case StringCode.CsvTeamFencerMemNum4:
					return Strings.ModelStrings_Fencer__4_Member__;
				// Two of these team warnings cover a fencer with no member number or a number not
				// found in the database, and two cover a fencer with no name or a name not found.
				case StringCode.CsvTeamFencerNoMemNum:
					return Strings.ModelStrings_Fencer___0__on_team___1___has_no_member_number__ignoring_;
				case StringCode.CsvTeamFencerNotFoundByMemNum:
					return Strings.ModelStrings_Unable_to_find_fencer_with_member___0__on_team___1___in_the_database__ignoring_;
				case StringCode.CsvTeamFencerNoName:
					return Strings.ModelStrings_Fencer___0__on_team___1___has_no_name__ignoring_;
				case StringCode.CsvTeamFencerNotFoundByName:
					return Strings.ModelStrings_Unable_to_find_fencer___0___on_team___1___in_the_database__ignoring_;
			}
			// Reached only when no case matched, so a caller cannot tell an unmapped code from a
			// resource whose text is empty.
			return string.Empty;
		}
	}
}
