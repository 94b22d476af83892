/*
 * Turns a PoolData into a pool sheet made of header fields, referees and one PoolCompetitorDTO per
 * active competitor, in the order ActiveCompetitors yields them. Each competitor row holds one
 * score cell for every opponent, built from the bout between the pair. It also holds result
 * columns taken from the pool result when that result is valid. Each row then sets its own name
 * and rating by visiting its competitor as an individual or a team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "Pool", Namespace = "http://www.valnetix.com")]
    public class PoolDTO
    {
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public int PoolNum { get; set; }
        [DataMember]
        public int Size { get; set; }
        [DataMember]
        public string StripNum { get; set; }
        [DataMember]
        public string PoolTime { get; set; }
        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public PoolCompetitorDTO[] Competitors { get; set; }
        [DataMember]
        public RefereeDTO[] Referees { get; set; }

        [UsedImplicitly]
        public PoolDTO()
        {
        }

        public PoolDTO(PoolData pd)
        {
            var actComps = pd.ActiveCompetitors;
            ID = pd.ID;
            PoolNum = pd.PoolNum;
            Size = actComps.Count();
            StripNum = pd.StripNum;
            // Formatted with the current culture's short time pattern; with no scheduled time the
            // field is an empty string.
            PoolTime = pd.ScheduledTime.HasValue ? pd.ScheduledTime.Value.ToShortTimeString() : "";
            // Completion is derived from HasAllScores and not read from a stored flag.
            IsCompleted = pd.HasAllScores;

            var refDTOList = new List<RefereeDTO>();
            // Referees are reported only once at least one score exists, and only the first two
            // referee slots are read. If neither slot is set, Referees stays null rather than
            // becoming an empty array.
            if (pd.HasAnyScores)
            {
                if (pd.Referee1 != null)
                    refDTOList.Add(new RefereeDTO(pd.Referee1));
                if (pd.Referee2 != null)
                    refDTOList.Add(new RefereeDTO(pd.Referee2));
                if (refDTOList.Any())
                    Referees = refDTOList.ToArray();
            }

            // Rows and columns use the same index into ActiveCompetitors, so cell j of row i is
            // the bout between competitor i and competitor j. A 5-competitor pool gives a 5 by 5
            // grid.
            var n = actComps.Count();
            Competitors = new PoolCompetitorDTO[n];
            for (int i = 0; i < n; i++)
            {
                var c1 = actComps.ElementAt(i);
                var boutScores = new List<string>();
                for (int j = 0; j < n; j++)
                {
                    // The diagonal cell, a competitor against itself, is always empty.
                    if (i == j)
                    {
                        boutScores.Add("");
                        continue;
                    }
                    var c2 = actComps.ElementAt(j);
                    var bout = pd.GetBout(c1, c2);
                    // A missing bout and a bout that is not yet completed both give an empty cell.
                    if (bout == null)
                        boutScores.Add("");
                    else if (bout.Completed)
                    {
                        // For a bout tied to an ABCTeamMatch, the cell is a star followed by each
                        // sub-score from c1's side, with two spaces in place of any undetermined
                        // score. For scores A, undetermined, B the cell is a star, then A, then
                        // two spaces, then B.
                        if (bout.ABCTeamMatch != null)
                        {
                            BoutScore[] abcScores = bout.ABCTeamMatch.GetScores(c1);
                            var sb = new System.Text.StringBuilder();
                            sb.Append("*");
                            foreach(var s in abcScores)
                            {
                                if(s.Undetermined)
                                {
                                    sb.Append("  ");
                                }
                                else
                                {
                                    sb.Append(s.VDScore);
                                }
                            }
                            boutScores.Add(sb.ToString());
                        }
                        else
                        {
                            // Otherwise the cell is the single score taken from c1's side through
                            // GetScore(c1).
                            BoutScore boutScore = bout.GetScore(c1);
                            boutScores.Add(boutScore.VDScore);
                        }
                    }

                    else
                        boutScores.Add("");
                }
                // Every result column stays empty unless a result exists and is Valid.
                string vStr = "", tsStr = "", trStr = "", indStr = "", plStr = "", pctStr = "";
                PoolResult pr = pd.GetResult(c1);
                if (pr != null && pr.Valid)
                {
                    vStr = pr.Victories.ToString();
                    tsStr = pr.TouchesScored.ToString();
                    trStr = pr.TouchesReceived.ToString();
                    // A place of zero or less shows as empty. The win percentage always has two
                    // decimals. A positive indicator gets a leading plus, so 7 becomes "+7", while
                    // 0 and -3 print as they are.
                    plStr = pr.Place <= 0 ? "" : pr.Place.ToString();
                    pctStr = pr.WinPercentage.ToString("0.00");
                    if (pr.Indicator > 0)
                        indStr = "+" + pr.Indicator;
                    else
                        indStr = pr.Indicator.ToString();
                }
                // Position is 1-based, so the first active competitor gets 1.
                Competitors[i] = new PoolCompetitorDTO(c1, i + 1, boutScores, vStr, pctStr, tsStr, trStr, indStr, plStr);
            }
        }
    }

    /// <summary>
    /// One row of the pool sheet. The constructor copies the prepared strings and then dispatches
    /// on the kind of competitor through the visitor, which sets Name and Rating.
    /// </summary>
    [DataContract(Name = "PoolCompetitor", Namespace = "http://www.valnetix.com")]
    public class PoolCompetitorDTO : ICompetitorVisitor
    {
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Position { get; set; }
        [DataMember]
        public string ClubAbbr { get; set; }
        [DataMember]
        public string DivAbbr { get; set; }
        [DataMember]
        public string CountryAbbr { get; set; }
        [DataMember]
        public string Rating { get; set; }
        [DataMember]
        public string[] Scores { get; set; }
        [DataMember]
        public string Victories { get; set; }
        [DataMember]
        public string WinPercent { get; set; }
        [DataMember]
        public string TouchesScored { get; set; }
        [DataMember]
        public string TouchesReceived { get; set; }
        [DataMember]
        public string Indicator { get; set; }
        [DataMember]
        public string Place { get; set; }

        [UsedImplicitly]
        public PoolCompetitorDTO()
        {
        }

        public PoolCompetitorDTO(Competitor c, int pos, List<string> boutScores,
                                 string v, string pct, string ts, string tr, string ind, string pl)
        {
            ID = c.ID;
            Position = pos;
            Scores = boutScores.ToArray();
            // A competitor without a club shows UNAT. This value comes from the club's ShortName,
            // while the other two columns use Abbreviation.
            ClubAbbr = c.Club1 != null ? c.Club1.ShortName : "UNAT";
            DivAbbr = c.Division != null ? c.Division.Abbreviation : "";
            CountryAbbr = c.Country != null ? c.Country.Abbreviation : "";
            Victories = v;
            WinPercent = pct;
            TouchesScored = ts;
            TouchesReceived = tr;
            Indicator = ind;
            Place = pl;
            c.AcceptVisitor(this); // fills Name and Rating
        }

        #region ICompetitorVisitor Members

        /// <summary>
        /// When the event rating is missing, Rating falls back to the authority's unrated string if
        /// its data has a WeaponRatingFactory, and otherwise stays empty. The method returns null
        /// and ignores args.
        /// </summary>
        public object VisitIndividual(Individual ind, params object[] args)
        {
            Name = PersonNameBuilder.BuildShort(ind.Fencer);
            Rating = "";
            if (ind.RatingInEvent == null)
            {
                IAuthorityData ad = AuthDataFactory.GetAuthData(ind.ParentEvent.Authority);
                if (ad.WeaponRatingFactory != null)
                    Rating = ad.WeaponRatingFactory.UnratedStr;
            }
            else
                Rating = ind.RatingInEvent.StrVal;
            return null;
        }

        /// <summary>
        /// A team has no rating, so Rating is always empty.
        /// </summary>
        public object VisitTeam(Team t, params object[] args)
        {
            Name = t.Name;
            Rating = "";
            return null;
        }

        #endregion
    }
}
