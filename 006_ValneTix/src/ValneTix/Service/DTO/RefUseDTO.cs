/*
 * Describes what one referee and strip assignment covers: either a single pool or a set of
 * elimination bouts, plus the round number and the event's age, gender, weapon and team flag taken
 * from that round. A pool takes precedence, so elimination bouts are read only when there is no
 * pool.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "RefereeUse", Namespace = "http://www.valnetix.com")]
    public class RefUseDTO
    {
        [DataMember]
        public string EventAge { get; private set; }
        [DataMember]
        public string EventGender { get; private set; }
        [DataMember]
        public string EventWeapon { get; private set; }
        [DataMember]
        public bool EventIsTeam { get; private set; }
        [DataMember]
        public int RoundNum { get; private set; }
        [DataMember]
        public RefUsePool Pool { get; private set; }
        [DataMember]
        public RefUseElimBout[] DEBouts { get; private set; }

        public RefUseDTO(RefStripUseInfo rui)
        {
            // round stays null when there is neither a pool nor any elimination bout, and the
            // round and event fields then keep their defaults.
            Round round = null;
            if(rui.Pool != null)
            {
                round = rui.Pool.ParentRound;
                Pool = new RefUsePool(rui.Pool);
            }
            else if (rui.ElimBouts != null && rui.ElimBouts.Any())
            {
                // The round is taken from the first bout only.
                round = rui.ElimBouts.First().ParentRound;
                var boutList = new List<RefUseElimBout>();
                foreach (EliminationBout b in rui.ElimBouts)
                {
                    Competitor c1 = b.Competitor1;
                    Competitor c2 = b.Competitor2;
                    // A bout missing either competitor is skipped, so DEBouts can hold fewer
                    // entries than ElimBouts.
                    if (c1 != null && c2 != null)
                    {
                        // If c1 has more left-handers than c2, the sides swap so that c1 is on the
                        // right. For example, counts of 1 and 0 put c2 on the left and set
                        // leftyOnRight. Equal counts keep c1 on the left.
                        bool leftyOnRight = c1.NumLeftys > c2.NumLeftys;
                        Competitor cLeft, cRight;
                        if (leftyOnRight)
                        {
                            cLeft = c2;
                            cRight = c1;
                        }
                        else
                        {
                            cLeft = c1;
                            cRight = c2;
                        }
                        // Each RefUseCompetitor is passed to its competitor's AcceptVisitor, and
                        // that produces the Name and Notes handed to RefUseElimBout.
                        var rue1 = new RefUseCompetitor(cLeft, 0);
                        cLeft.AcceptVisitor(rue1);
                        var rue2 = new RefUseCompetitor(cRight, 0);
                        cRight.AcceptVisitor(rue2);
                        boutList.Add(new RefUseElimBout(b, cLeft, cRight, leftyOnRight,
                                                        rue1.Name, rue2.Name,
                                                        rue1.Notes, rue2.Notes));
                    }
                }
                DEBouts = boutList.ToArray();
            }
            if(round != null)
            {
                RoundNum = round.RoundNum;
                // A null AgeLimit gives an empty string.
                EventAge = round.ParentEvent.AgeLimit?.ToString() ?? "";
                EventGender = round.ParentEvent.GenderMix.ToString();
                EventWeapon = round.ParentEvent.Weapon.ToString();
                EventIsTeam = round.ParentEvent.IsTeam;
            }
        }
    }
}
