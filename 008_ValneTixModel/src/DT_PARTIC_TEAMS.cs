/*
 * Writes team participants as ODF DT_PARTIC_TEAMS messages. Create emits every absent or
 * checked-in team from team events, sorted by participant ID. CreateUpdate emits a single team as
 * an update message. Both route through AcceptVisitor with an argument array. The VisitTeam
 * override reads back the "WriteTeam" command and the new-entry flag from that array before
 * calling WriteTeam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model {
    public class DT_PARTIC_TEAMS : ODFMessage {
        public DT_PARTIC_TEAMS(IUnitOfWork uow, Tournament t) : base(uow, t) { }

        /// <summary>
        /// Gathers competitors from team events only, in event order, before sorting.
        /// </summary>
        public void Create() {
            var teams = new List<Competitor>();
            foreach (var ev in Tournament.Events) {
                if (ev.IsTeam) {
                    foreach (var t in ev.AbsentAndCheckedInCompetitors)
                        teams.Add(t);
                }
            }

            // Sort by IDs
            var sortedTeams = teams.OrderBy(t => GetParticipantID(t)).ToList();

            string odfUnit = RSCBuilder.Build(null);

            // No date is passed for participant messages, unlike the event messages.
            BeginMessage(ODFDocumentType.DT_PARTIC_TEAMS, odfUnit, null);

            BeginCompetition();

            foreach (var t in sortedTeams) {
                // A full listing passes false for new, so a scratched team is marked D and every
                // other team U.
                t.AcceptVisitor(this, new object[] {"WriteTeam", false});
            }

            EndCompetition();

            EndMessage();
        }

        /// <summary>
        /// Non-team competitors return before anything is written, so no empty message is started.
        /// </summary>
        public void CreateUpdate(Competitor c, bool bIsNew) {
            if (!c.IsTeam)
                return;

            string odfUnit = RSCBuilder.Build(null);

            BeginMessage(ODFDocumentType.DT_PARTIC_TEAMS_UPDATE, odfUnit, null);

            BeginCompetition();

            c.AcceptVisitor(this, new object[]{"WriteTeam", bIsNew });

            EndCompetition();

            EndMessage();
        }

        public override object VisitTeam(Team t, params object[] args) {
            // Other visitor commands pass straight through to the base handler.
            if (((string) args[0]) == "WriteTeam") {
                bool bIsNew = (bool) args[1];
                WriteTeam(t, bIsNew, t.CheckInState == CheckInState.Scratched);
            }

            return base.VisitTeam(t, args);
        }

        /// <summary>
        /// Writes one Team element with its roster, discipline and event entries. ev comes from the
        /// team's parent event and supplies the gender, event code and seed.
        /// </summary>
        void WriteTeam(Team t, bool bIsNew, bool bIsCancelled) {
            FencingEvent ev = t.ParentBaseEvent;

            m_writer.WriteStartElement("Team");

            m_writer.WriteAttributeString("Code", GetParticipantID(t));
            m_writer.WriteAttributeString("Organisation", GetOrganisation(t));
            m_writer.WriteAttributeString("Number", "1");
            m_writer.WriteAttributeString("Name", t.Name);
            // The same name is written three times, capped through ClampLength at 40 characters
            // for ShortName and 21 for TVTeamName.
            m_writer.WriteAttributeString("ShortName", t.Name.ClampLength(40));
            m_writer.WriteAttributeString("TVTeamName", t.Name.ClampLength(21));

            // Any event that is not Mens, mixed included, writes W.
            m_writer.WriteAttributeString("Gender", ev.GenderMix == GenderMix.Mens ? "M" : "W");
            m_writer.WriteAttributeString("Current", "true");
            m_writer.WriteAttributeString("TeamType", "ORG");
            // New takes precedence: a new scratched team still gets N. Otherwise scratched gives D
            // and anything else U.
            m_writer.WriteAttributeString("ModificationIndicator", bIsNew ? "N" : (bIsCancelled ? "D" : "U"));

            m_writer.WriteStartElement("Composition");
            int nOrd = 1;
            // Athletes are ordered alphabetically by last then first name, with Order numbered
            // from 1 in that sequence.
            foreach (var f in t.EventFencers.OrderBy(f => f.Fencer.LastName).ThenBy(f => f.Fencer.FirstName)) {
                m_writer.WriteStartElement("Athlete");
                m_writer.WriteAttributeString("Code", GetParticipantID(f.Fencer));
                m_writer.WriteAttributeString("Order", nOrd.ToString());
                m_writer.WriteEndElement();
                ++nOrd;
            }

            m_writer.WriteEndElement();

            m_writer.WriteStartElement("Discipline");
            m_writer.WriteAttributeString("Code", RSCBuilder.Build(null));
            m_writer.WriteStartElement("RegisteredEvent");
            m_writer.WriteAttributeString("Event", RSCBuilder.Build(ev));

            m_writer.WriteStartElement("EventEntry");
            m_writer.WriteAttributeString("Type", "ENTRY");
            m_writer.WriteAttributeString("Code", "QUAL_TYPE");
            m_writer.WriteAttributeString("Value", "TRL");
            m_writer.WriteEndElement();

            // A RANK_WLD entry is written only for a positive rank. The seed below follows the
            // same rule, using the current round's seed.
            int teamRank = (int) t.TeamRank;
            if (teamRank > 0) {
                m_writer.WriteStartElement("EventEntry");
                m_writer.WriteAttributeString("Type", "ENTRY");
                m_writer.WriteAttributeString("Code", "RANK_WLD");
                m_writer.WriteAttributeString("Value", teamRank.ToString());
                m_writer.WriteEndElement();
            }

            Seed seed = ev.CurrentRound.GetSeed(t);
            if (seed.Value > 0) {
                m_writer.WriteStartElement("EventEntry");
                m_writer.WriteAttributeString("Type", "ENTRY");
                m_writer.WriteAttributeString("Code", "SEED");
                m_writer.WriteAttributeString("Value", seed.Value.ToString());
                m_writer.WriteEndElement();
            }

            // These three closes end RegisteredEvent, Discipline and Team.
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }
    }
}
