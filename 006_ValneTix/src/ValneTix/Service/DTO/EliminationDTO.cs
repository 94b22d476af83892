/*
 * Converts an elimination round into nested data contracts for clients: EliminationDTO holds one
 * ElimTreeDTO per ordered tree, each tree one ElimTableDTO per table, and each table one
 * ElimBoutDTO per bout. Each class has a parameterless constructor for deserialization and a
 * constructor that copies from the model object. ElimBoutDTO does most of the work, turning seeds,
 * byes, the winner, the score, the referees and the team match into text, flags and IDs.
 */
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract( Name = "Elimination", Namespace = "http://www.valnetix.com" )]
    public class EliminationDTO
    {
        [UsedImplicitly]
        public EliminationDTO()
        {
        }

        public EliminationDTO(EliminationRound er)
        {
            ElimType = er.ElimType.ToString();
            // The array is sized from the tree count and filled in the same order as OrderedTrees.
            Tableaus = new ElimTreeDTO[er.OrderedTrees.Count()];
            for ( int i = 0; i < er.OrderedTrees.Count(); i++)
                Tableaus[i] = new ElimTreeDTO(er.OrderedTrees.ElementAt(i));
        }

        [DataMember]
        public string ElimType { get; set; }
        [DataMember]
        public ElimTreeDTO[] Tableaus { get; set; }

    }

    [DataContract( Name="Tableau", Namespace = "http://www.valnetix.com" )]
    public class ElimTreeDTO
    {
        [UsedImplicitly]
        public ElimTreeDTO()
        {
        }

        public ElimTreeDTO(EliminationTree tree)
        {
            StartSize = tree.TreeSize;
            // EndSize is half the size of the last table, so a last table of size 8 gives 4.
            EndSize = tree.GetTableSize( tree.NumTables - 1 ) / 2;
            Tables = new ElimTableDTO[tree.NumTables];
            // Tables are copied in index order from 0 to NumTables - 1.
            for (int i = 0; i < tree.NumTables; i++)
            Tables[i] = new ElimTableDTO(tree.Tables.ElementAt(i));
        }
        [DataMember]
        public int StartSize { get; set; }//size of the first table
        [DataMember]
        public int EndSize { get; set; } //size of the last table
        [DataMember]
        public ElimTableDTO[] Tables { get; set; }
    }

    [DataContract(Name="Table", Namespace="http://www.valnetix.com")]
    public class ElimTableDTO
    {
        [UsedImplicitly]
        public ElimTableDTO()
        {
        }

        public ElimTableDTO(TreeTable table)
            {
            Size = table.TableSize;
            Name = TreeTableNameBuilder.GetTableName( table );
            NumParts = table.NumParts;
            // A table of size N holds N / 2 bouts, so 16 gives 8; only that many entries of
            // table.Bouts are read.
            Bouts = new ElimBoutDTO[table.TableSize / 2];
            for (int i = 0; i < Bouts.Length; i++)
            Bouts[i] = new ElimBoutDTO(table.Bouts.ElementAt(i));
        }
    [DataMember]
        public int Size { get; set; }
        [DataMember]
        public int NumParts { get; set; }
    [DataMember]
    public string Name { get; set; }
        [DataMember]
        public ElimBoutDTO[] Bouts { get; set; }
    }

    [DataContract( Name="ElimBout", Namespace="http://www.valnetix.com" )]
    public class ElimBoutDTO
    {
        [UsedImplicitly]
        public ElimBoutDTO()
        {
        }

        /// <summary>
        /// Copies one bout. Seeds are text; an empty slot is either a bye or still undecided, and
        /// the winner, score and referees depend on whether a winner exists.
        /// </summary>
        public ElimBoutDTO(EliminationBout bout)
        {
            EventID = bout.ParentRound.ParentEvent.ID;
            BoutID = bout.ID;
            BoutNum = bout.BoutIndex + 1; //so it starts at 1
            TableSize = bout.ParentTable.TableSize;
            // hasSeeding holds for three authority abbreviations; for those, a competitor's seed
            // is the bout seed minus the round's bye count, otherwise the inherent seed position.
            bool hasSeeding = ( bout.ParentRound.ParentEvent.Authority.Abbreviation == "USFA" || bout.ParentRound.ParentEvent.Authority.Abbreviation == "NCAA" || bout.ParentRound.ParentEvent.Authority.Abbreviation == "GHSFL" );
            if ( bout.Competitor1 == null )
            {
                TopCompetitor = null;
                // A bye still shows its inherent seed; an undecided slot shows an empty seed.
                if ( bout.TopBye )
                {
                    TopBye = true;
                    TopSeed = bout.InherentSeedTop.ToString();
                }
                else
                {
                    TopBye = false;
                    TopSeed = "";
                }
            }
            else
            {
                TopCompetitor = new ElimCompetitorDTO( bout.Competitor1 );
                TopBye = false;
                // Example: top seed 10 in a round with 4 byes is shown as 6, keeping its tie flag.
                if ( hasSeeding )
                    TopSeed = new Seed( bout.TopSeed.Value - bout.ParentRound.NumByes, bout.TopSeed.Tie ).ToString();
                else
                    TopSeed = bout.InherentSeedTop.ToString();
            }
            // The bottom slot follows the same rules as the top.
            if ( bout.Competitor2 == null )
            {
                BottomCompetitor = null;
                if ( bout.BottomBye )
                {
                    BottomBye = true;
                    BottomSeed = bout.InherentSeedBottom.ToString();
                }
                else
                {
                    BottomBye = false;
                    BottomSeed = "";
                }
            }
            else
            {
                BottomCompetitor = new ElimCompetitorDTO( bout.Competitor2 );
                BottomBye = false;
                if ( hasSeeding )
                    BottomSeed = new Seed( bout.BottomSeed.Value - bout.ParentRound.NumByes, bout.BottomSeed.Tie ).ToString();
                else
                    BottomSeed = bout.InherentSeedBottom.ToString();
            }
            bool isFake = false;
                // isFake is used only when no winner is returned, where it becomes WinnerBye.
                Competitor winner = bout.GetWinner(out isFake);
            if ( winner != null )
            {
                Winner = new ElimCompetitorDTO( winner );
                WinnerSeed = "";
                if ( bout.WinnerSeed.HasValue )
                {
                    if ( hasSeeding )
                        WinnerSeed = new Seed( bout.WinnerSeed.Value.Value - bout.ParentRound.NumByes, bout.WinnerSeed.Value.Tie ).ToString();
                    else
                        WinnerSeed = System.Math.Min( bout.InherentSeedTop, bout.InherentSeedBottom ).ToString();
                }
                WinnerBye = false;
                // No score is shown when either side had a bye or DoubleWDX is set.
                if ( bout.TopBye || bout.BottomBye || bout.DoubleWDX )
                    Score = "";
                else
                {
                    bool dummy = false;
                    var loser = bout.GetLoser(false, out dummy);
                    // A WDX reason for the loser replaces the score with text about the opponent;
                    // any reason other than medical withdrawal or exclusion reads as a no-show.
                    WDXReason? wdxReason = bout.ParentTable.ParentTree.ParentRound.IsWDXInBout(bout, loser);
                    if (wdxReason != null)
                    {
                        if (wdxReason.Value == WDXReason.MedicalWithdraw)
                            Score = "Opponent withdrew";
                        else if (wdxReason.Value == WDXReason.Exclude)
                            Score = "Opponent excluded";
                        else
                            Score = "Opponent no-show";
                    }
                    else if ( bout.ParentTable.ParentTree.ParentRound.ScoreSheet == ScoreSheetType.Best2Of3 )
                    {
                        // For best of 3, encounter scores are joined with ", ", stopping at the
                        // first encounter where either side is undetermined. The winner's score
                        // comes first, chosen by Score1.Victory: top 5,3,5 against bottom 3,5,2
                        // with a top win gives "5 - 3, 3 - 5, 5 - 2". Up to three encounters are
                        // read by index.
                        var teamScores = bout.TopScores;
                        var opponentScores = bout.BottomScores;
                        var score = new System.Text.StringBuilder();
                        for (var encNum = 0; encNum < 3; encNum++)
                        {
                            var myScoreEncounter = teamScores.ElementAt(encNum);
                            var opponentScoreEncounter = opponentScores.ElementAt(encNum);
                            if (myScoreEncounter.Undetermined || opponentScoreEncounter.Undetermined)
                                break;
                            if (encNum > 0)
                                score.Append(", ");
                            if (bout.Score1.Victory)
                                score.AppendFormat("{0} - {1}", myScoreEncounter.Score, opponentScoreEncounter.Score);
                            else
                                score.AppendFormat("{0} - {1}", opponentScoreEncounter.Score, myScoreEncounter.Score);
                        }
                        Score = score.ToString();
                    }
                    else
                    {
                        // A single score is written winner first, using each score's own text
                        // form.
                        if (bout.Score1.Victory)
                            Score = string.Format("{0} - {1}", bout.Score1, bout.Score2);
                        else
                            Score = string.Format("{0} - {1}", bout.Score2, bout.Score1);
                    }
            }
            }
            else
            {
                Winner = null;
                Score = "";
                // With no winner, WinnerBye takes isFake from GetWinner.
                WinnerBye = isFake;
                // When both sides are byes or DoubleWDX is set, the lower of the two bout seeds is
                // passed on, with no bye adjustment.
                if ( ( bout.TopBye && bout.BottomBye ) || bout.DoubleWDX )
                    WinnerSeed = System.Math.Min( bout.TopSeed.Value, bout.BottomSeed.Value ).ToString();
                else
                    WinnerSeed = "";
            }
            // Formatted as short time text in the server's current culture; empty when no start
            // time is set.
            StartTime = ( bout.StartTime.HasValue ? bout.StartTime.Value.ToShortTimeString() : "" );
            // A missing strip becomes an empty string.
            Strip = bout.StripNum ?? "";
            // Each of the four referees is sent only when present and the bout has a winner or is
            // printed; otherwise it stays null and, with EmitDefaultValue false, is left out of
            // the output.
            if ( bout.Referee1 != null )
            {
                if ( Winner != null || bout.IsPrinted ) //no need to include refs in the remaining candidate boxes, and no need to transmit info we never use
                    Referee1 = new RefereeDTO( bout.Referee1 );
            }
            if ( bout.Referee2 != null)
            {
                if ( Winner != null || bout.IsPrinted )
                    Referee2 = new RefereeDTO( bout.Referee2 );
            }
            if ( bout.Referee3 != null )
            {
                if ( Winner != null || bout.IsPrinted )
                    Referee3 = new RefereeDTO( bout.Referee3 );
            }
            if ( bout.Referee4 != null )
            {
                if ( Winner != null || bout.IsPrinted )
                    Referee4 = new RefereeDTO( bout.Referee4 );
            }
            // Team match kinds are checked in this order and the first one present supplies the
            // ID; none present gives 0.
            if ( bout.TeamMatch != null )
                TeamMatchID = bout.TeamMatch.ID;
            else if (bout.MixedGenderTeamMatch != null)
                TeamMatchID = bout.MixedGenderTeamMatch.ID;
            else if ( bout.DiscreteBoutTeamMatch != null ) //means it's a relay event and they're doing A/B teams, so should set it as a team bout
                TeamMatchID = 0;
            else if (bout.SixWeaponTeamMatch != null)
                TeamMatchID = bout.SixWeaponTeamMatch.ID;
            else if (bout.VetTeamMatch != null)
                TeamMatchID = bout.VetTeamMatch.ID;
            else if (bout.ParaMixedTeamMatch != null)
                TeamMatchID = bout.ParaMixedTeamMatch.ID;
            else if (bout.ParaRelayTeamMatch != null)
                TeamMatchID = bout.ParaRelayTeamMatch.ID;
            else
            TeamMatchID = 0;
            // roundOfBout is null when the parent round is not an elimination round, which leaves
            // NumEncounters at 1.
            var roundOfBout = bout.ParentRound as EliminationRound;
            // A team match supplies its own encounter count. Otherwise the round's score sheet
            // decides: 3 encounters for best of 3, else 1.
            NumEncounters = 1;
            // A discrete bout team match sets TeamMatchID to 0, so it falls through to the score
            // sheet test.
            if (TeamMatchID != 0)
                NumEncounters = bout.ITeamMatch.NumEncounters;
            else if (roundOfBout != null)
            {
                if (roundOfBout.ScoreSheet == ScoreSheetType.Best2Of3)
                    NumEncounters = 3;
            }
        }

        [DataMember]
        public long EventID { get; set; }
        [DataMember]
        public long BoutID { get; set; }
        [DataMember]
        public int BoutNum { get; set; }
        [DataMember]
        public int TableSize { get; set; }
        /// <summary>
        /// A null competitor slot is left out of the output because EmitDefaultValue is false.
        /// </summary>
        [DataMember( EmitDefaultValue=false )]
        public ElimCompetitorDTO TopCompetitor { get; set; }
        [DataMember]
        public bool TopBye { get; set; }
        [DataMember]
        public string TopSeed { get; set; } //string for one reason: easy parsing on the client
        [DataMember(EmitDefaultValue=false)]
        public ElimCompetitorDTO BottomCompetitor { get; set; }
        [DataMember]
        public bool BottomBye { get; set; }
        [DataMember]
        public string BottomSeed { get; set; }//string for one reason: easy parsing on the client
        [DataMember(EmitDefaultValue=false)]
        public ElimCompetitorDTO Winner { get; set; } 
        [DataMember]
        public bool WinnerBye { get; set; } //when bye, the winner remains undetermined but we want to indicate that we advance on bye
        [DataMember]
        public string WinnerSeed { get; set; } //string for one reason: easy parsing on the client
        /// <summary>
        /// Empty, a single "winner - loser" result, a comma-joined list for best of 3, or text
        /// saying why the opponent did not fence.
        /// </summary>
        [DataMember]
        public string Score { get; set; }
        [DataMember]
        public string Strip { get; set; }
        [DataMember]
        public string StartTime { get; set; }//cannot send the DateTime object and maintain non-local time conversions
        [DataMember(EmitDefaultValue=false)]
        public RefereeDTO Referee1 { get; set; }
        [DataMember(EmitDefaultValue=false)]
        public RefereeDTO Referee2 { get; set; }
        [DataMember(EmitDefaultValue=false)]
        public RefereeDTO Referee3 { get; set; }
        [DataMember(EmitDefaultValue=false)]
        public RefereeDTO Referee4 { get; set; }
        [DataMember]
        public long TeamMatchID { get; set; } //0 if not a team bout, a value otherwise
        [DataMember]
        public int NumEncounters { get; set; } //number of encounters in a team bout, defaults to 1
    }
}
