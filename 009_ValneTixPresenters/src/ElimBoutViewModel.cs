using System;
using System.Linq;
using System.Collections.Generic;

using ValneTix;
using ValneTix.Model.Core;
using System.Text;

namespace ValneTix.Presenters {
/// <summary>
/// A view-model class for elimination bouts
/// </summary>
public class ElimBoutViewModel : ViewModelBase {

	/// <summary>
	/// A link to the parent TreeTableViewModel
	/// </summary>
	public TreeTableViewModel Table { get; private set; }

	/// <summary>
	/// The index of the bout's "parent" table within the tree
	/// </summary>
	public int TableNum { get; private set; }

	/// <summary>
	/// The index of this bout's parent tree within the tableau
	/// </summary>
	public int TreeNum { get; private set; }

	/// <summary>
	/// The index of this bout within its parent table
	/// </summary>
	public int BoutNum { get; private set; }

	public bool IsTeamBout { get; private set; }

	public bool IsTeamMatchSetup { get; private set; }

	public bool IsSixWeaponTeam { get; private set; }

	/// <summary>
	/// Link to the EliminationBout object in the model
	/// </summary>
	public long ID { get; private set; }

	public int QuickID { get; private set; }

	/// <summary>
	/// Flag indicating whether or not the competitor in the "top" slot has a
	/// first round bye
	/// </summary>
	public bool TopBye { get; private set; }

	/// <summary>
	/// Player or team in the "top" slot of the bout (maybe null)
	/// </summary>
	public CompetitorViewModel TopCompetitor { get; set; }

	/// <summary>
	/// Inherent DE seed of the top competitor (player or team)
	/// </summary>
	public string TopSeed { get; private set; }

	/// <summary>
	/// View-model of the bout that immediately preceded this bout (maybe null)
	/// and whose winner is now competing in this bout (at the top)
	/// </summary>
	public ElimBoutViewModel PrevBoutTop { get; private set; }

	/// <summary>
	/// Flag indicating whether or not the competitor in the "bottom" slot has a
	/// first round bye
	/// </summary>
	public bool BottomBye { get; private set; }

	/// <summary>
	/// Player or team in the "bottom" slot of the bout (maybe null)
	/// </summary>
	public CompetitorViewModel BottomCompetitor { get; set; }

	/// <summary>
	/// Inherent DE seed of the bottom competitor (player or team)
	/// </summary>
	public string BottomSeed { get; private set; }

	/// <summary>
	/// View-model of the bout that immediately preceded this bout (maybe null)
	/// and whose winner is now competing in this bout (at the bottom)
	/// </summary>
	public ElimBoutViewModel PrevBoutBottom { get; private set; }

	/// <summary>
	/// Flag indicating whether or not the bout is active (currently being
	/// fenced)
	/// </summary>
	public bool IsActive { get; private set; }

	/// <summary>
	/// Flag indicating whether or not both competitors in the previous rounds
	/// withdrew
	/// </summary>
	public bool DoubleWDX { get; private set; }

	/// <summary>
	/// View-model of the winner of the bout (null if not over yet)
	/// </summary>
	public CompetitorViewModel Winner { get; private set; }

	/// <summary>
	/// Seed of the winner (if this is a Sweden system Elimination Round; if
	/// it's a Davidoff system, this will always be the empty string)
	/// </summary>
	public string WinnerSeed { get; private set; }

	/// <summary>
	/// The final score of the bout in the form "[winner score] - [loser score]"
	/// (if the bout is not over yet, this will be the empty string)
	/// </summary>
	public string Score { get; private set; }

	public bool LoserWithdrawn { get; private set; }
	public bool LoserExcluded { get; private set; }
	public bool LoserNoShow { get; private set; }

	/// <summary>
	/// The start time of the bout
	/// </summary>
	public DateTime? StartTime { get; private set; }

	/// <summary>
	/// Flag indicating whether or not this bout is a FIE-format bout
	/// </summary>
	public bool UseFIERules { get; private set; }

	public RefereeViewModel Referee1 { get; set; }
	public RefereeViewModel Referee2 { get; set; }
	public RefereeViewModel Referee3 { get; set; }
	public RefereeViewModel Referee4 { get; set; }
	public RefereeViewModel VideoReferee { get; set; }
	public bool Ref1Conflict { get; private set; }
	public bool Ref2Conflict { get; private set; }
	public bool Ref3Conflict { get; private set; }
	public bool Ref4Conflict { get; private set; }
	public bool VideoRefConflict { get; private set; }

	public bool OnStrip { get; set; }
	public string StripNum { get; set; }

	public bool Printed { get; set; }

	private bool m_bRoundEditable;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="tvm">The parent TreeTableViewModel object</param>
	/// <param name="treeNum">The index of this bout's parent DE tree within
	/// the DE tableau</param>
	/// <param name="tableNum">The index of this bout's parent table within
	/// the parent DE tree</param>
	/// <param name="bout">The bout model object that this object will
	/// represent</param>
	/// <param name="nb">The name-builder object that will be used to generate
	/// competitor names & seeds for this bout</param>
	public ElimBoutViewModel(TreeTableViewModel tvm, int treeNum, int tableNum,
			EliminationBout bout, ICompetitorNameBuilder nb,
			IRefereeNameBuilder rnb, Referee[] provisionalRefs,
			bool bOverrideFIE, string overrideConfed) {
		EliminationRound round = bout.ParentTable.ParentTree.ParentRound;
		m_bRoundEditable = round.IsEditable;
		this.Table	 = tvm;
		this.TreeNum	 = treeNum;
		this.TableNum	 = tableNum;
		this.BoutNum	 = bout.BoutIndex;
		this.IsActive	 = bout.IsActive;
		this.IsTeamBout  = round.ParentEvent.Type == EventType.Team;
		this.IsTeamMatchSetup = round.ParentEvent.Type == EventType.Team && bout.ITeamMatch != null
			&& bout.ITeamMatch.AnyFencersSet;
		this.IsSixWeaponTeam = (round.ParentEvent.TeamType == TeamType.SixWeapon);
		this.ID = bout.ID;
		this.QuickID = bout.QuickID;
		this.StartTime = bout.StartTime;
		this.OnStrip = bout.OnStrip;
		this.StripNum = bout.StripNum;
		this.Printed = bout.IsPrinted;
		this.UseFIERules = round.ParentEvent.Authority.UseFIERules;

		// Previous bouts are only built when both feeding bouts have both competitors set, because
		// the short constructor reads both competitors of each.
		if (bout.PrevBoutTop != null && bout.PrevBoutBottom != null &&
			bout.PrevBoutTop.Competitor1 != null && bout.PrevBoutTop.Competitor2 != null &&
			bout.PrevBoutBottom.Competitor1 != null && bout.PrevBoutBottom.Competitor2 != null) {
			this.PrevBoutTop		= new ElimBoutViewModel(bout.PrevBoutTop, nb);
			this.PrevBoutBottom		= new ElimBoutViewModel(bout.PrevBoutBottom, nb);
		}

		if (provisionalRefs == null) {
			this.Referee1 = bout.Referee1==null?null:new RefereeViewModel(bout.Referee1, round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
			if (this.IsTeamBout) {
				this.Referee2 = bout.Referee2==null?null:new RefereeViewModel(bout.Referee2, round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee3 = bout.Referee3==null?null:new RefereeViewModel(bout.Referee3, round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee4 = bout.Referee4==null?null:new RefereeViewModel(bout.Referee4, round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				// In a team bout the fourth referee slot doubles as the video referee, so both
				// properties point at the same view-model.
				this.VideoReferee = this.Referee4;
			} else {
				// For an individual bout the model's second referee slot holds the video referee,
				// so its Referee2..4 shift down one place into Referee2 and Referee3 here;
				// Referee4 then mirrors the video referee so the four displayed slots stay filled
				// the same way as for teams.
				this.VideoReferee = bout.Referee2==null?null:new RefereeViewModel(bout.Referee2, round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee2 = bout.Referee3==null?null:new RefereeViewModel(bout.Referee3, round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee3 = bout.Referee4==null?null:new RefereeViewModel(bout.Referee4, round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee4 = this.VideoReferee;
			}
		} else {
			// Provisional referees follow the same slot order as the bout's own referees and are
			// read by index, so the array needs at least four entries when it is given.
			this.Referee1 = provisionalRefs[0]==null?null:new RefereeViewModel(provisionalRefs[0], round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
			if (this.IsTeamBout) {
				this.Referee2 = provisionalRefs[1]==null?null:new RefereeViewModel(provisionalRefs[1], round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee3 = provisionalRefs[2]==null?null:new RefereeViewModel(provisionalRefs[2], round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee4 = provisionalRefs[3]==null?null:new RefereeViewModel(provisionalRefs[3], round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.VideoReferee = this.Referee4;
			} else {
				this.VideoReferee = provisionalRefs[1]==null?null:new RefereeViewModel(provisionalRefs[1], round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee2 = provisionalRefs[2]==null?null:new RefereeViewModel(provisionalRefs[2], round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee3 = provisionalRefs[3]==null?null:new RefereeViewModel(provisionalRefs[3], round.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
				this.Referee4 = this.VideoReferee;
			}
		}

		// Country conflicts are only flagged under FIE rules; otherwise every conflict flag keeps
		// its default of false.
		if (round.ParentEvent.Authority.UseFIERules) {
			this.Ref1Conflict = CheckRefConflict(bout.Referee1, bout.Competitor1, bout.Competitor2);
			if (this.IsTeamBout) {
				this.Ref2Conflict = CheckRefConflict(bout.Referee2, bout.Competitor1, bout.Competitor2);
				this.Ref3Conflict = CheckRefConflict(bout.Referee3, bout.Competitor1, bout.Competitor2);
				this.VideoRefConflict = CheckRefConflict(bout.Referee4, bout.Competitor1, bout.Competitor2);
				this.Ref4Conflict = this.VideoRefConflict;
			} else {
				// Conflict flags follow the same slot shift as the referee view-models above, so
				// each flag stays paired with the referee shown in that slot. They are checked
				// against the bout's own referees, not the provisional ones.
				this.VideoRefConflict = CheckRefConflict(bout.Referee2, bout.Competitor1, bout.Competitor2);
				this.Ref2Conflict = CheckRefConflict(bout.Referee3, bout.Competitor1, bout.Competitor2);
				this.Ref3Conflict = CheckRefConflict(bout.Referee4, bout.Competitor1, bout.Competitor2);
				this.Ref4Conflict = this.VideoRefConflict;
			}
		}

		// These three authorities show seeds renumbered after byes; every other authority shows
		// the inherent tableau seed.
		bool bClassicSeeds = round.ParentEvent.Authority.Abbreviation != "USFA"
			&& round.ParentEvent.Authority.Abbreviation != "NCAA"
			&& round.ParentEvent.Authority.Abbreviation != "GHSFL";

		// get the top competitor and bottom competitor seed numbers
		this.TopBye = bout.TopBye;
		if (bClassicSeeds) {
			this.TopSeed = bout.InherentSeedTop.ToString();
		} else {
			// Byes are subtracted only from non-bye competitors, so the first fencer who actually
			// fences is shown as seed 1. For example with 4 byes, a top seed of 7 displays as 3,
			// keeping its tie marker.
			this.TopSeed = (bout.TopBye ? (bout.TopSeed).ToString() :
				new Seed((bout.TopSeed).Value - round.NumByes,
					(bout.TopSeed).Tie).ToString());
		}
		if (bout.Competitor1 != null)
			this.TopCompetitor = new CompetitorViewModel(bout.Competitor1, nb);

		this.BottomBye = bout.BottomBye;
		if (bClassicSeeds) {
			this.BottomSeed = bout.InherentSeedBottom.ToString();
		} else {
			this.BottomSeed = (bout.BottomBye ? (bout.BottomSeed).ToString()
				: new Seed((bout.BottomSeed).Value - round.NumByes,
					(bout.BottomSeed).Tie).ToString());
		}
		if (bout.Competitor2 != null)
			this.BottomCompetitor	= new CompetitorViewModel(bout.Competitor2, nb);

		// get the winner and score
		bool bTie;
		Competitor winner	= bout.GetWinner(out bTie);
		if (winner != null) {
			this.Winner			= new CompetitorViewModel(winner, nb);
			this.WinnerSeed		= string.Empty;
			if (bClassicSeeds) {
				if (bout.WinnerNextBout != null) {
					// We should *really* be verying the round numbers of the
					// bouts here.  That way, if this bout is the SF and the
					// winner advances only to the 5th place bout, we won't
					// necessarily assume that the SF winner is guaranteed to
					// finish at least 3rd.
					//
					if (bout.IsTopBout)
						this.WinnerSeed		= bout.WinnerNextBout.InherentSeedTop.ToString();
					else
						this.WinnerSeed		= bout.WinnerNextBout.InherentSeedBottom.ToString();
				} else {
					// If winner doesn't advance, then the seed is the better
					// of the two inherent seeds
					//
					// NOTE: Again, we're not actually checking the round nums
					// on the two bouts.
					//
					this.WinnerSeed	= Math.Min(bout.InherentSeedTop, bout.InherentSeedBottom).ToString();
				}
			} else {
				// The winner seed also drops the bye count here; if the bout has none, the empty
				// string set above remains.
				if (bout.WinnerSeed.HasValue)
					this.WinnerSeed		= new Seed(bout.WinnerSeed.Value.Value - round.NumByes,
						bout.WinnerSeed.Value.Tie).ToString();
			}

			// A loser is only looked up once a winner exists; at most one of the three withdrawal
			// flags can be true because each compares against a single reason.
			Competitor loser = bout.GetLoser(false, out bTie);
			if (loser != null) {
				WDXReason? withdrawReason = round.IsWDXInBout(bout, loser);
				this.LoserWithdrawn = withdrawReason.HasValue && withdrawReason == WDXReason.MedicalWithdraw;
				this.LoserExcluded = withdrawReason.HasValue && withdrawReason == WDXReason.Exclude;
				this.LoserNoShow = withdrawReason.HasValue && withdrawReason == WDXReason.ScratchNoShow;
			}

			if (round.ScoreSheet == ScoreSheetType.Best2Of3) {
				var scoresTop = bout.TopScores;
				var scoresBottom = bout.BottomScores;
				StringBuilder builder = new StringBuilder();
				// The individual DE score sheet keeps up to three scores per side; the loop stops
				// at the first score that is not yet determined on either side, so an unfinished
				// bout shows only its settled parts.
				for (int n = 0; n < 3; n++) {
					BoutScore scoreTop = scoresTop.ElementAt(n);
					BoutScore scoreBottom = scoresBottom.ElementAt(n);
					if (scoreTop.Undetermined || scoreBottom.Undetermined)
						break;

					if (n > 0)
						builder.Append(", ");

					// Scores are always written winner first, so the order flips when the top
					// competitor did not win.
					if (bout.Score1.Victory)
						builder.AppendFormat("{0} - {1}", scoreTop.Score, scoreBottom.Score);
					else
						builder.AppendFormat("{0} - {1}", scoreBottom.Score, scoreTop.Score);
				}
				this.Score = builder.ToString();
			} else {
				if (bout.Score1.Victory)
					this.Score = string.Format("{0} - {1}", bout.Score1, bout.Score2);
				else
					this.Score = string.Format("{0} - {1}", bout.Score2, bout.Score1);
			}
		} else { // winner == null
			this.Winner			= null;
			this.Score			= string.Empty;
			this.DoubleWDX		= bout.DoubleWDX;

			// With two byes or a double withdrawal nobody fences, yet the slot still carries the
			// better of the two inherent seeds forward as the winner seed.
			if ((bout.TopBye && bout.BottomBye) || bout.DoubleWDX) {
				// Match winner has a bye & couldn't find a winner bout to feed -- OR --
				// Match has double WDX where no one fights
				//
				int seed			= Math.Min(bout.InherentSeedTop, bout.InherentSeedBottom);
				this.WinnerSeed		= seed.ToString();
			} else {
				this.WinnerSeed		= string.Empty;
			}
		}
	}

	/// <summary>
	/// Special Constructor for quickly generating a DE tableau (not standard-
	/// classification method)
	/// </summary>
	public ElimBoutViewModel(TreeTableViewModel tvm, int treeNum,
			int tableNum, int boutNum, string topSeed, string botSeed) {
		// Placeholder bouts are never editable and have no model bout behind them, so ID and
		// QuickID are zero.
		m_bRoundEditable = false;
		this.Table		= tvm;
		this.TreeNum	= treeNum;
		this.TableNum	= tableNum;
		this.BoutNum	= boutNum;
		this.IsActive	= false;
		this.IsTeamBout = false;
		this.ID			= 0;
		this.QuickID	= 0;
		this.StartTime	= DateTime.MinValue;
		this.OnStrip	= false;
		this.StripNum	= string.Empty;
		this.Printed	= false;
		this.Referee1	= null;
		this.VideoReferee = null;
		this.UseFIERules = false;
		this.TopBye		= false;
		this.TopSeed	= topSeed;
		this.TopCompetitor = null;
		this.BottomBye	= false;
		this.BottomSeed	= botSeed;
		this.BottomCompetitor = null;
		this.Winner		= null;
		this.Score		= string.Empty;
		this.DoubleWDX	= false;
		this.WinnerSeed	= string.Empty;
	}

	public ElimBoutViewModel(TreeTableViewModel tvm, int treeNum,
			int tableNum, IEliminationBout bout, int boutNum, string topSeed,
			string botSeed) {
		m_bRoundEditable = false;
		this.Table		= tvm;
		this.TreeNum	= treeNum;
		this.TableNum	= tableNum;
		this.BoutNum	= boutNum;
		this.IsActive	= false;
		this.IsTeamBout = false;
		this.ID			= 0;
		this.QuickID	= 0;
		this.StartTime	= bout.StartTime;
		this.OnStrip	= false;
		this.StripNum	= bout.StripNum;
		this.Printed	= false;
		this.Referee1	= null;
		this.VideoReferee = null;
		this.UseFIERules = false;
		this.TopBye		= bout.TopBye;
		this.TopSeed	= topSeed;
		// An empty competitor marks a slot that will be filled; a bye leaves the slot null. A bout
		// with a bye already has its winner, shown as an empty competitor.
		this.TopCompetitor = bout.TopBye ? null : new CompetitorViewModel();
		this.BottomBye	= bout.BottomBye;
		this.BottomSeed	= botSeed;
		this.BottomCompetitor = bout.BottomBye ? null : new CompetitorViewModel();
		this.Winner		= bout.TopBye || bout.BottomBye ? new CompetitorViewModel() : null;
		this.Score		= string.Empty;
		this.DoubleWDX	= false;
		this.WinnerSeed	= string.Empty;
	}

	/// <summary>
	/// Only fills the two competitors, for showing who fed into the bout; every other member stays
	/// at its default.
	/// </summary>
	private ElimBoutViewModel(EliminationBout bout, ICompetitorNameBuilder nb) {
		this.TopCompetitor		= new CompetitorViewModel(bout.Competitor1, nb);
		this.BottomCompetitor	= new CompetitorViewModel(bout.Competitor2, nb);
	}

	/// <summary>
	/// Gets a value indicating whether or not this bout can be edited.
	/// </summary>
	public bool IsEditable {
		get {
			// Editing needs an editable round, no bye on either side and both competitors present.
			if (!m_bRoundEditable)
				return false;

			if (this.TopBye || this.BottomBye)
				return false;

			if (this.TopCompetitor == null || this.BottomCompetitor == null)
				return false;

			return true;
		}
	}

	/// <summary>
	/// Returns true when the referee shares any of their countries with either competitor. A
	/// missing referee, a referee with no countries or a competitor without a country never counts
	/// as a conflict.
	/// </summary>
	private bool CheckRefConflict(Referee r, Competitor c1, Competitor c2) {
		if (r == null)
			return false;

		IEnumerable<Country> countries = r.AllCountries;
		if (!countries.Any())
			return false;

		if (c1 != null && c1.Country != null && countries.Contains(c1.Country))
			return true;
		if (c2 != null && c2.Country != null && countries.Contains(c2.Country))
			return true;

		return false;
	}
}
}
