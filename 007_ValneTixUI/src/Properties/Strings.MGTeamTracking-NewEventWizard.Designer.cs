namespace ValneTix.UI.Properties {
    public partial class Strings {
        
        public static string MGTeamTrackingPrintDocument_or {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_or", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_StripTime {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_StripTime", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_Tableau {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_Tableau", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_Women {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_Women", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_Women_first_ {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_Women_first_", resourceCulture);
            }
        }
        
        public static string MobileTeamPrintDocument_Instructions1 {
            get {
                return ResourceManager.GetString("MobileTeamPrintDocument_Instructions1", resourceCulture);
            }
        }
        
        public static string MobileTeamPrintDocument_Instructions2 {
            get {
                return ResourceManager.GetString("MobileTeamPrintDocument_Instructions2", resourceCulture);
            }
        }
        
        public static string MobileTeamPrintDocument_MobileTeamPrintDocument_Mobile_Team_Forms {
            get {
                return ResourceManager.GetString("MobileTeamPrintDocument_MobileTeamPrintDocument_Mobile_Team_Forms", resourceCulture);
            }
        }
        
        public static string MobileTeamSetupForm_Fencer_order_needed_ {
            get {
                return ResourceManager.GetString("MobileTeamSetupForm_Fencer_order_needed_", resourceCulture);
            }
        }
        
        public static string MobileTeamSetupForm_Fencer_order_requested_ {
            get {
                return ResourceManager.GetString("MobileTeamSetupForm_Fencer_order_requested_", resourceCulture);
            }
        }
        
        public static string MobileTeamSetupForm_Fencer_order_set_ {
            get {
                return ResourceManager.GetString("MobileTeamSetupForm_Fencer_order_set_", resourceCulture);
            }
        }
        
        public static string MobileTeamSetupForm_Needs_side_draw {
            get {
                return ResourceManager.GetString("MobileTeamSetupForm_Needs_side_draw", resourceCulture);
            }
        }
        
        public static string ModelStrings___0___1__in_pool___2__swapped_with___3___4__in_pool___5__to_resolve__6___7__conflict_ {
            get {
                return ResourceManager.GetString("ModelStrings___0___1__in_pool___2__swapped_with___3___4__in_pool___5__to_resolve__6___7__conflict_", resourceCulture);
            }
        }
        
        public static string ModelStrings__0____1___on_line___2__is_invalid__assuming_unknown {
            get {
                return ResourceManager.GetString("ModelStrings__0____1___on_line___2__is_invalid__assuming_unknown", resourceCulture);
            }
        }
        
        public static string ModelStrings__0__2__from__1___Per_pool_min_max___2___3_ {
            get {
                return ResourceManager.GetString("ModelStrings__0__2__from__1___Per_pool_min_max___2___3_", resourceCulture);
            }
        }
        
        public static string ModelStrings__0__counts_ {
            get {
                return ResourceManager.GetString("ModelStrings__0__counts_", resourceCulture);
            }
        }
        
        public static string ModelStrings__0__ranks_imported_ {
            get {
                return ResourceManager.GetString("ModelStrings__0__ranks_imported_", resourceCulture);
            }
        }
        
        public static string ModelStrings__0__ranks_imported_for__1___2___3__ {
            get {
                return ResourceManager.GetString("ModelStrings__0__ranks_imported_for__1___2___3__", resourceCulture);
            }
        }
        
        public static string ModelStrings__0__swaps_made {
            get {
                return ResourceManager.GetString("ModelStrings__0__swaps_made", resourceCulture);
            }
        }
        
        public static string ModelStrings__Empty_ {
            get {
                return ResourceManager.GetString("ModelStrings__Empty_", resourceCulture);
            }
        }
        
        public static string ModelStrings__None_ {
            get {
                return ResourceManager.GetString("ModelStrings__None_", resourceCulture);
            }
        }
        
        public static string ModelStrings_All_remaining_competitors_have_conflicts_in_pool___0__ {
            get {
                return ResourceManager.GetString("ModelStrings_All_remaining_competitors_have_conflicts_in_pool___0__", resourceCulture);
            }
        }
        
        public static string ModelStrings_An_entry_for_the__0___1___2__point_list_on_line__3__was_found_apart_from_the_other_list_entries__skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_An_entry_for_the__0___1___2__point_list_on_line__3__was_found_apart_from_the_other_list_entries__skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Birthdate {
            get {
                return ResourceManager.GetString("ModelStrings_Birthdate", resourceCulture);
            }
        }
        
        public static string ModelStrings_Birthdate_Verified {
            get {
                return ResourceManager.GetString("ModelStrings_Birthdate_Verified", resourceCulture);
            }
        }
        
        public static string ModelStrings_CallRoom {
            get {
                return ResourceManager.GetString("ModelStrings_CallRoom", resourceCulture);
            }
        }
        
        public static string ModelStrings_Can_Fence_Local_Events {
            get {
                return ResourceManager.GetString("ModelStrings_Can_Fence_Local_Events", resourceCulture);
            }
        }
        
        public static string ModelStrings_Can_Fence_Regional_Events {
            get {
                return ResourceManager.GetString("ModelStrings_Can_Fence_Regional_Events", resourceCulture);
            }
        }
        
        public static string ModelStrings_Can_t_resolve_conflict__left__0__in_pool___1_ {
            get {
                return ResourceManager.GetString("ModelStrings_Can_t_resolve_conflict__left__0__in_pool___1_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club {
            get {
                return ResourceManager.GetString("ModelStrings_Club", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club_Abbreviation {
            get {
                return ResourceManager.GetString("ModelStrings_Club_Abbreviation", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club_Location {
            get {
                return ResourceManager.GetString("ModelStrings_Club_Location", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Club_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club_member_number___0___on_line___1__is_unknown__defaulting_to_Unattached {
            get {
                return ResourceManager.GetString("ModelStrings_Club_member_number___0___on_line___1__is_unknown__defaulting_to_Unattached", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Club_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club_name_is_missing_on_line___0___defaulting_to_Unattached {
            get {
                return ResourceManager.GetString("ModelStrings_Club_name_is_missing_on_line___0___defaulting_to_Unattached", resourceCulture);
            }
        }
        
        public static string ModelStrings_Club_name_is_missing_on_line__0___skipping_this_club_ {
            get {
                return ResourceManager.GetString("ModelStrings_Club_name_is_missing_on_line__0___skipping_this_club_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Country {
            get {
                return ResourceManager.GetString("ModelStrings_Country", resourceCulture);
            }
        }
        
        public static string ModelStrings_Country_code___0___on_line___1__is_unknown__defaulting_to_none {
            get {
                return ResourceManager.GetString("ModelStrings_Country_code___0___on_line___1__is_unknown__defaulting_to_none", resourceCulture);
            }
        }
        
        public static string ModelStrings_Country_code_is_missing_on_line___0___assuming_none_ {
            get {
                return ResourceManager.GetString("ModelStrings_Country_code_is_missing_on_line___0___assuming_none_", resourceCulture);
            }
        }
        
        public static string ModelStrings_CSV_file_has_no_header_row_ {
            get {
                return ResourceManager.GetString("ModelStrings_CSV_file_has_no_header_row_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Custom_Rule {
            get {
                return ResourceManager.GetString("ModelStrings_Custom_Rule", resourceCulture);
            }
        }
        
        public static string ModelStrings_Default_Feed {
            get {
                return ResourceManager.GetString("ModelStrings_Default_Feed", resourceCulture);
            }
        }
        
        public static string ModelStrings_Division {
            get {
                return ResourceManager.GetString("ModelStrings_Division", resourceCulture);
            }
        }
        
        public static string ModelStrings_Division___0___on_line___1__is_unknown__defaulting_to_none {
            get {
                return ResourceManager.GetString("ModelStrings_Division___0___on_line___1__is_unknown__defaulting_to_none", resourceCulture);
            }
        }
        
        public static string ModelStrings_Division_is_missing_on_line___0___assuming_none_ {
            get {
                return ResourceManager.GetString("ModelStrings_Division_is_missing_on_line___0___assuming_none_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Epee_Classification {
            get {
                return ResourceManager.GetString("ModelStrings_Epee_Classification", resourceCulture);
            }
        }
        
        public static string ModelStrings_Epee_classification___0___on_line___1__is_invalid__assuming_unrated {
            get {
                return ResourceManager.GetString("ModelStrings_Epee_classification___0___on_line___1__is_invalid__assuming_unrated", resourceCulture);
            }
        }
        
        public static string ModelStrings_Epee_Referee_Rating {
            get {
                return ResourceManager.GetString("ModelStrings_Epee_Referee_Rating", resourceCulture);
            }
        }
        
        public static string ModelStrings_Epee_referee_rating___0___on_line___1__is_invalid__assuming_unrated {
            get {
                return ResourceManager.GetString("ModelStrings_Epee_referee_rating___0___on_line___1__is_invalid__assuming_unrated", resourceCulture);
            }
        }
        
        public static string ModelStrings_Event_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Event_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_EventFeePaid {
            get {
                return ResourceManager.GetString("ModelStrings_EventFeePaid", resourceCulture);
            }
        }
        
        public static string ModelStrings_Expiration_date {
            get {
                return ResourceManager.GetString("ModelStrings_Expiration_date", resourceCulture);
            }
        }
        
        public static string ModelStrings_Female {
            get {
                return ResourceManager.GetString("ModelStrings_Female", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer___0__on_team___1___has_no_member_number__ignoring_ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer___0__on_team___1___has_no_member_number__ignoring_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer___0__on_team___1___has_no_name__ignoring_ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer___0__on_team___1___has_no_name__ignoring_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__0____1__on_line___2__not_found_in_database__skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__0____1__on_line___2__not_found_in_database__skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__1_Full_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__1_Full_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__1_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__1_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__2_Full_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__2_Full_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__2_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__2_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__3_Full_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__3_Full_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__3_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__3_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__4_Full_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__4_Full_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer__4_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer__4_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Fencer_on_line___0__not_found_in_database__skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Fencer_on_line___0__not_found_in_database__skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Final_layout_accuracy_factor___0___smaller_is_better_ {
            get {
                return ResourceManager.GetString("ModelStrings_Final_layout_accuracy_factor___0___smaller_is_better_", resourceCulture);
            }
        }
        
        public static string ModelStrings_First__0__competitors_placed_in__1__pool_s__of__2_ {
            get {
                return ResourceManager.GetString("ModelStrings_First__0__competitors_placed_in__1__pool_s__of__2_", resourceCulture);
            }
        }
        
        public static string ModelStrings_First_Name {
            get {
                return ResourceManager.GetString("ModelStrings_First_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_First_name_is_missing_on_line___0___skipping_this_person_ {
            get {
                return ResourceManager.GetString("ModelStrings_First_name_is_missing_on_line___0___skipping_this_person_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Foil_Classification {
            get {
                return ResourceManager.GetString("ModelStrings_Foil_Classification", resourceCulture);
            }
        }
        
        public static string ModelStrings_Foil_classification___0___on_line___1__is_invalid__assuming_unrated {
            get {
                return ResourceManager.GetString("ModelStrings_Foil_classification___0___on_line___1__is_invalid__assuming_unrated", resourceCulture);
            }
        }
        
        public static string ModelStrings_Foil_Referee_Rating {
            get {
                return ResourceManager.GetString("ModelStrings_Foil_Referee_Rating", resourceCulture);
            }
        }
        
        public static string ModelStrings_Foil_referee_rating___0___on_line___1__is_invalid__assuming_unrated {
            get {
                return ResourceManager.GetString("ModelStrings_Foil_referee_rating___0___on_line___1__is_invalid__assuming_unrated", resourceCulture);
            }
        }
        
        public static string ModelStrings_Full_Name__Last__First_ {
            get {
                return ResourceManager.GetString("ModelStrings_Full_Name__Last__First_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Full_name_is_missing_on_line___0___skipping_this_person_ {
            get {
                return ResourceManager.GetString("ModelStrings_Full_name_is_missing_on_line___0___skipping_this_person_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Gender {
            get {
                return ResourceManager.GetString("ModelStrings_Gender", resourceCulture);
            }
        }
        
        public static string ModelStrings_Gender___0___on_line___1__is_invalid_or_missing__must_be__M__or__F____assuming__M_ {
            get {
                return ResourceManager.GetString("ModelStrings_Gender___0___on_line___1__is_invalid_or_missing__must_be__M__or__F____assuming__M_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Initial_pool_layout_ {
            get {
                return ResourceManager.GetString("ModelStrings_Initial_pool_layout_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Invalid_ranking___0___for_fencer___1____2____skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Invalid_ranking___0___for_fencer___1____2____skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Last_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Last_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Last_name_is_missing_on_line___0___skipping_this_person_ {
            get {
                return ResourceManager.GetString("ModelStrings_Last_name_is_missing_on_line___0___skipping_this_person_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Left {
            get {
                return ResourceManager.GetString("ModelStrings_Left", resourceCulture);
            }
        }
        
        public static string ModelStrings_Male {
            get {
                return ResourceManager.GetString("ModelStrings_Male", resourceCulture);
            }
        }
        
        public static string ModelStrings_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Membership_Expiration_Date {
            get {
                return ResourceManager.GetString("ModelStrings_Membership_Expiration_Date", resourceCulture);
            }
        }
        
        public static string ModelStrings_Middle_Initial {
            get {
                return ResourceManager.GetString("ModelStrings_Middle_Initial", resourceCulture);
            }
        }
        
        public static string ModelStrings_Minimize_country_conflicts {
            get {
                return ResourceManager.GetString("ModelStrings_Minimize_country_conflicts", resourceCulture);
            }
        }
        
        public static string ModelStrings_Minimize_division_conflicts {
            get {
                return ResourceManager.GetString("ModelStrings_Minimize_division_conflicts", resourceCulture);
            }
        }
        
        public static string ModelStrings_Minimize_primary_club_conflicts {
            get {
                return ResourceManager.GetString("ModelStrings_Minimize_primary_club_conflicts", resourceCulture);
            }
        }
        
        public static string ModelStrings_Minimize_secondary_club_conflicts {
            get {
                return ResourceManager.GetString("ModelStrings_Minimize_secondary_club_conflicts", resourceCulture);
            }
        }
        
        public static string ModelStrings_Missing_point_list_gender_on_line__0___skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Missing_point_list_gender_on_line__0___skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Missing_point_list_name_on_line__0___skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Missing_point_list_name_on_line__0___skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Missing_point_list_weapon_on_line__0___skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Missing_point_list_weapon_on_line__0___skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Moved__0__to_pool___1_ {
            get {
                return ResourceManager.GetString("ModelStrings_Moved__0__to_pool___1_", resourceCulture);
            }
        }
        
        public static string ModelStrings_New_Point_List {
            get {
                return ResourceManager.GetString("ModelStrings_New_Point_List", resourceCulture);
            }
        }
        
        public static string ModelStrings_Nickname {
            get {
                return ResourceManager.GetString("ModelStrings_Nickname", resourceCulture);
            }
        }
        
        public static string ModelStrings_Point_List_Gender {
            get {
                return ResourceManager.GetString("ModelStrings_Point_List_Gender", resourceCulture);
            }
        }
        
        public static string ModelStrings_Point_List_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Point_List_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Point_List_Weapon {
            get {
                return ResourceManager.GetString("ModelStrings_Point_List_Weapon", resourceCulture);
            }
        }
        
        public static string ModelStrings_Pool___0__in {
            get {
                return ResourceManager.GetString("ModelStrings_Pool___0__in", resourceCulture);
            }
        }
        
        public static string ModelStrings_Pool_Layout_Options {
            get {
                return ResourceManager.GetString("ModelStrings_Pool_Layout_Options", resourceCulture);
            }
        }
        
        public static string ModelStrings_Pool_setup_completed {
            get {
                return ResourceManager.GetString("ModelStrings_Pool_setup_completed", resourceCulture);
            }
        }
        
        public static string ModelStrings_Post_layout_conflict_resolution_ {
            get {
                return ResourceManager.GetString("ModelStrings_Post_layout_conflict_resolution_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Primary_Club_Abbreviation {
            get {
                return ResourceManager.GetString("ModelStrings_Primary_Club_Abbreviation", resourceCulture);
            }
        }
        
        public static string ModelStrings_Primary_Club_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Primary_Club_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Primary_Club_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Primary_Club_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Ranking {
            get {
                return ResourceManager.GetString("ModelStrings_Ranking", resourceCulture);
            }
        }
        
        public static string ModelStrings_RefereeStripAssignments {
            get {
                return ResourceManager.GetString("ModelStrings_RefereeStripAssignments", resourceCulture);
            }
        }
        
        public static string ModelStrings_Region {
            get {
                return ResourceManager.GetString("ModelStrings_Region", resourceCulture);
            }
        }
        
        public static string ModelStrings_RegistrationFeePaid {
            get {
                return ResourceManager.GetString("ModelStrings_RegistrationFeePaid", resourceCulture);
            }
        }
        
        public static string ModelStrings_Remaining__0__competitors_placed_in__1__pool_s__of__2_ {
            get {
                return ResourceManager.GetString("ModelStrings_Remaining__0__competitors_placed_in__1__pool_s__of__2_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Right {
            get {
                return ResourceManager.GetString("ModelStrings_Right", resourceCulture);
            }
        }
        
        public static string ModelStrings_Saber_Classification {
            get {
                return ResourceManager.GetString("ModelStrings_Saber_Classification", resourceCulture);
            }
        }
        
        public static string ModelStrings_Saber_classification___0___on_line___1__is_invalid__assuming_unrated {
            get {
                return ResourceManager.GetString("ModelStrings_Saber_classification___0___on_line___1__is_invalid__assuming_unrated", resourceCulture);
            }
        }
        
        public static string ModelStrings_Saber_Referee_Rating {
            get {
                return ResourceManager.GetString("ModelStrings_Saber_Referee_Rating", resourceCulture);
            }
        }
        
        public static string ModelStrings_Saber_referee_rating___0___on_line___1__is_invalid__assuming_unrated {
            get {
                return ResourceManager.GetString("ModelStrings_Saber_referee_rating___0___on_line___1__is_invalid__assuming_unrated", resourceCulture);
            }
        }
        
        public static string ModelStrings_Secondary_Club_Abbreviation {
            get {
                return ResourceManager.GetString("ModelStrings_Secondary_Club_Abbreviation", resourceCulture);
            }
        }
        
        public static string ModelStrings_Secondary_Club_Member__ {
            get {
                return ResourceManager.GetString("ModelStrings_Secondary_Club_Member__", resourceCulture);
            }
        }
        
        public static string ModelStrings_Secondary_Club_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Secondary_Club_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Shark_pool___0__is__1__competitors_ {
            get {
                return ResourceManager.GetString("ModelStrings_Shark_pool___0__is__1__competitors_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Suffix {
            get {
                return ResourceManager.GetString("ModelStrings_Suffix", resourceCulture);
            }
        }
        
        public static string ModelStrings_Swap_ranked_fencers_in_pass_2 {
            get {
                return ResourceManager.GetString("ModelStrings_Swap_ranked_fencers_in_pass_2", resourceCulture);
            }
        }
        
        public static string ModelStrings_Team_Captain {
            get {
                return ResourceManager.GetString("ModelStrings_Team_Captain", resourceCulture);
            }
        }
        
        public static string ModelStrings_Team_Name {
            get {
                return ResourceManager.GetString("ModelStrings_Team_Name", resourceCulture);
            }
        }
        
        public static string ModelStrings_Teammates_share_same {
            get {
                return ResourceManager.GetString("ModelStrings_Teammates_share_same", resourceCulture);
            }
        }
        
        public static string ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_being_imported__skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_being_imported__skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_on_line__2___skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_The_gender_of_fencer___0____1___does_not_match_the_gender_of_the_point_list_on_line__2___skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_The_header_for_column___0__was_incorrect___The_header_should_be___1___but___2___was_found_ {
            get {
                return ResourceManager.GetString("ModelStrings_The_header_for_column___0__was_incorrect___The_header_should_be___1___but___2___was_found_", resourceCulture);
            }
        }
        
        public static string ModelStrings_The_remaining__0__competitors_will_be_put_into__1__minnows_pools_ {
            get {
                return ResourceManager.GetString("ModelStrings_The_remaining__0__competitors_will_be_put_into__1__minnows_pools_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Top_seed_in_largest_pool {
            get {
                return ResourceManager.GetString("ModelStrings_Top_seed_in_largest_pool", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unable_to_find_fencer___0___on_team___1___in_the_database__ignoring_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unable_to_find_fencer___0___on_team___1___in_the_database__ignoring_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unable_to_find_fencer_with_member___0__on_team___1___in_the_database__ignoring_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unable_to_find_fencer_with_member___0__on_team___1___in_the_database__ignoring_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unable_to_put__0__in_pool___1____Club_conflict___2_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unable_to_put__0__in_pool___1____Club_conflict___2_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unable_to_put__0__in_pool___1____Country_conflict___2_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unable_to_put__0__in_pool___1____Country_conflict___2_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unable_to_put__0__in_pool___1____Division_conflict___2_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unable_to_put__0__in_pool___1____Division_conflict___2_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unattached {
            get {
                return ResourceManager.GetString("ModelStrings_Unattached", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unknown {
            get {
                return ResourceManager.GetString("ModelStrings_Unknown", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unknown_point_list___0___on_line__1___skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unknown_point_list___0___on_line__1___skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unknown_point_list_gender___0___on_line__1___skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unknown_point_list_gender___0___on_line__1___skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unknown_point_list_weapon___0___on_line__1___skipping_ {
            get {
                return ResourceManager.GetString("ModelStrings_Unknown_point_list_weapon___0___on_line__1___skipping_", resourceCulture);
            }
        }
        
        public static string ModelStrings_Unlimited {
            get {
                return ResourceManager.GetString("ModelStrings_Unlimited", resourceCulture);
            }
        }
        
        public static string MoveBetweenPoolsForm_CantMove {
            get {
                return ResourceManager.GetString("MoveBetweenPoolsForm_CantMove", resourceCulture);
            }
        }
        
        public static string MoveBetweenPoolsForm_PoolAndSize {
            get {
                return ResourceManager.GetString("MoveBetweenPoolsForm_PoolAndSize", resourceCulture);
            }
        }
        
        public static string MultiDocPrintDocument_MultipleDocuments {
            get {
                return ResourceManager.GetString("MultiDocPrintDocument_MultipleDocuments", resourceCulture);
            }
        }
        
        public static string NationsGrandPrixReport_Nations__Grand_Prix_Ranking {
            get {
                return ResourceManager.GetString("NationsGrandPrixReport_Nations__Grand_Prix_Ranking", resourceCulture);
            }
        }
        
        public static string NewEventForm__3_weapon_mixed_gender {
            get {
                return ResourceManager.GetString("NewEventForm__3_weapon_mixed_gender", resourceCulture);
            }
        }
        
        public static string NewEventForm__45_touch_relay {
            get {
                return ResourceManager.GetString("NewEventForm__45_touch_relay", resourceCulture);
            }
        }
        
        public static string NewEventForm_Best5of9 {
            get {
                return ResourceManager.GetString("NewEventForm_Best5of9", resourceCulture);
            }
        }
        
        public static string NewEventForm_CBA_format {
            get {
                return ResourceManager.GetString("NewEventForm_CBA_format", resourceCulture);
            }
        }
        
        public static string NewEventForm_European_Veteran_Championships {
            get {
                return ResourceManager.GetString("NewEventForm_European_Veteran_Championships", resourceCulture);
            }
        }
        
        public static string NewEventForm_Mixed_gender {
            get {
                return ResourceManager.GetString("NewEventForm_Mixed_gender", resourceCulture);
            }
        }
        
        public static string NewEventForm_Mixed_veteran__150__or_195__ {
            get {
                return ResourceManager.GetString("NewEventForm_Mixed_veteran__150__or_195__", resourceCulture);
            }
        }
        
        public static string NewEventForm_Parafencing_AAB_Relay {
            get {
                return ResourceManager.GetString("NewEventForm_Parafencing_AAB_Relay", resourceCulture);
            }
        }
        
        public static string NewEventForm_Parafencing_Mixed_Gender {
            get {
                return ResourceManager.GetString("NewEventForm_Parafencing_Mixed_Gender", resourceCulture);
            }
        }
        
        public static string NewEventForm_Vet_Worlds {
            get {
                return ResourceManager.GetString("NewEventForm_Vet_Worlds", resourceCulture);
            }
        }
        
        public static string NewEventWizard_AgeCategory {
            get {
                return ResourceManager.GetString("NewEventWizard_AgeCategory", resourceCulture);
            }
        }
        
        public static string NewEventWizard_AgeTitle {
            get {
                return ResourceManager.GetString("NewEventWizard_AgeTitle", resourceCulture);
            }
        }
        
        public static string NewEventWizard_DateFee_DateTime {
            get {
                return ResourceManager.GetString("NewEventWizard_DateFee_DateTime", resourceCulture);
            }
        }
        
        public static string NewEventWizard_DateFee_EventFee {
            get {
                return ResourceManager.GetString("NewEventWizard_DateFee_EventFee", resourceCulture);
            }
        }
        
        public static string NewEventWizard_DateFee_Title {
            get {
                return ResourceManager.GetString("NewEventWizard_DateFee_Title", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Gender_Men {
            get {
                return ResourceManager.GetString("NewEventWizard_Gender_Men", resourceCulture);
            }
        }
    }
}
