/*
 * Lists the application's error codes, grouped by name prefix. No member is given an explicit
 * value, so each takes its zero-based position as its underlying int: MemDB_InvalidSqlParam is 0,
 * and DatabaseVersionUpgradeFailed, the last, is 130. When the codes are stored or compared as
 * numbers, they therefore depend on member order.
 */
namespace ValneTix.Common
{
	/// <summary>
	/// Error codes reported by the application.
	/// </summary>
	public enum FTErrorCode
	{
		/// <summary>
		/// Value 0 is also default(FTErrorCode), so an unassigned field or variable of this type
		/// reads as this member, not as Unknown.
		/// </summary>
		MemDB_InvalidSqlParam,
		MemDB_UnableToConnectToSqlCe,
		MemDB_FileInUse,
		MemDB_UnableToLoadSqlScript,
		MemDB_MissingDatabaseInfo,
		/// <summary>
		/// Numbering runs on across groups without gaps: this member is 5, and
		/// Database_NeedUpgradeApp below is 16.
		/// </summary>
		NHibernate_UnableToConnectToSqlServer,
		NHibernate_UnableToConnectToSqlServerFirewall,
		NHibernate_MissingDatabaseInfo,
		NHibernate_LostConnection,
		NHibernate_StaleOrMissingData,
		NHibernate_GenericError,
		NHibernate_TransactionUnended,
		NHibernate_AlreadyInTransaction,
		NHibernate_NotInTransaction,
		NHibernate_NotInSession,
		NHibernate_InvalidLogin,
		Database_NeedUpgradeApp,
		Database_NeedUpgradeDB,
		Database_NoServerLicense,
		Database_InvalidServerLicense,
		Database_ExpiredServerLicense,
		FTX4Loader_FileNewerVersion,
		FTX4Loader_UnsupportedOldVersion,
		FTX4Loader_UnknownSeedStrat,
		FTX4Loader_MissingData,
		Usfa_InvalidPreregFile,
		Usfa_ImportError,
		Fred_InvalidPreregFile,
		Fred_UnsupportedFile,
		Fred_IsResultsFile,
		Fred_ImportError,
		FIE_MissingFolder,
		FIE_NoXmlFiles,
		FIE_ImportError,
		FIE_ExportError,
		FIE_InvalidXmlFile,
		FIE_EventTypeMismatch,
		FIE_ImportDuplicateLicense,
		FIE_ExportTeamOnlyOneElimRound,
		FIE_ExportNoPoolsAfterElim,
		DBSync_UnmappedClub,
		DBSync_UnmappedPerson,
		ResetDB_BackupFailed,
		ResetDB_CreateFailed,
		ResetDB_RestoreFailed,
		ResetDB_ReconnectFailed,
		/// <summary>
		/// Validation_ClubNameRequired is 46. Inserting, removing or reordering any member above
		/// shifts this value and all later ones, so a number saved earlier would then name a
		/// different code.
		/// </summary>
		Validation_ClubNameRequired,
		Validation_InvalidClubName,
		Validation_ClubAbbrRequired,
		Validation_InvalidClubAbbr,
		Validation_DuplicateClubMemNum,
		Validation_ClubHasMembers,
		Validation_TeamNameRequired,
		Validation_DuplicateTeamName,
		Validation_FullTeam,
		Validation_AlreadyOnTeam,
		Validation_TeamGenderMix,
		Validation_ParaMixedTeamGenderMix,
		Validation_3WeaponTeamMix,
		Validation_TeamVetAgeMix,
		Validation_FirstNameRequired,
		Validation_LastNameRequired,
		Validation_DuplicatePersonMemNum,
		Validation_ClubsMustDiffer,
		Validation_PointListNameRequired,
		Validation_PointListAbbrRequired,
		Validation_DuplicatePointListAbbr,
		Validation_PointsMustBePositive,
		Validation_RankMustBePositive,
		Validation_TournNameRequired,
		Validation_TournInvalidDates,
		Validation_TournInvalidRegFee,
		Validation_TournAuthRequired,
		Validation_TournLocationRequired,
		Validation_InvalidRange,
		Validation_CsvNoNameColsMapped,
		Validation_CsvIncompleteNameColsMapped,
		/// <summary>
		/// These numbered members are distinct codes with consecutive values:
		/// Validation_CsvTooManyNameColsMapped1 is 77 and Validation_CsvTooManyNameColsMapped4 is
		/// 80.
		/// </summary>
		Validation_CsvTooManyNameColsMapped1,
		Validation_CsvTooManyNameColsMapped2,
		Validation_CsvTooManyNameColsMapped3,
		Validation_CsvTooManyNameColsMapped4,
		Validation_CsvNoClubName1,
		Validation_CsvNoClubName2,
		Validation_CsvNoClubName3,
		Validation_CsvNoRanking,
		Validation_CsvNoNameOrMemNumColsMapped,
		Validation_CsvNoMultiListFields,
		Validation_CsvNoTeamName,
		Validation_CsvNoTeamFencer1,
		Validation_CsvNoTeamFencer2,
		Validation_CsvNoTeamFencer3,
		Rating_EmptyRefRating,
		Rating_InvalidRefRating,
		Rating_EmptyWeaponRating,
		Rating_InvalidNumericRating,
		Rating_InvalidLetterRating,
		Rating_InvalidLetterRatingLetter,
		Error_GridManager,
		Error_CountryList,
		Error_DivisionList,
		Error_AuthorityList,
		Error_AgeLimitList,
		Error_PointListList,
		Error_InvalidAuthority,
		Error_InvalidWeaponRatingFactory,
		Error_FTWebsite,
		Error_EventClassChart,
		Error_SeedingRules,
		Error_XslTransformFailed,
		Error_UnableToCreateReport,
		Error_EventTemplates,
		Error_UsfaQualRules,
		Error_InvalidEventCode,
		Error_MissingDLL,
		/// <summary>
		/// License codes start at 114 here and end with License_GamesModeNotAllowed at 121.
		/// </summary>
		License_InvalidVersion,
		License_InvalidLicense,
		License_TrialTooManyEvents,
		License_TrialNoTeam,
		License_TrialTooManyFencers,
		License_TrialNoQuals,
		License_InvalidAuthority,
		License_GamesModeNotAllowed,
		SelbeNoHost_StartupFailed,
		VSM_NotImportFile,
		VSM_TournamentMismatch,
		VSM_EventMismatch,
		VSM_InvalidData,
		/// <summary>
		/// An error with no more specific code.
		/// </summary>
		Unknown,
		/// <summary>
		/// Unknown sits at 127 rather than at the end, and these three follow it as 128, 129 and
		/// 130.
		/// </summary>
		UnableToConvertRusaToFtx,
		UnableToExportUsfaResults,
		/// <summary>
		/// A code added after this one takes 131 and leaves every existing value unchanged.
		/// </summary>
		DatabaseVersionUpgradeFailed
	}
}
