/*
 * Writes participant XML messages for a tournament. The output is either a full list of every
 * fencer and referee, or an update for one fencer or one referee. Create gathers each person
 * together with the events they appear in, giving referees a null list. It then sorts the people
 * by participant ID and writes each one through WritePerson. The base class's
 * BeginMessage/BeginCompetition and EndCompetition/EndMessage wrap the body. WritePerson reads a
 * null event list as meaning "referee", and every element it opens on the shared m_writer must be
 * closed in the right order, or the document nesting breaks.
 */
using ValneTix.Common;
using ValneTix.Model.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Message builder that shares the tournament, unit of work and XML writer of its base class.
    /// </summary>
    public class DT_PARTIC : ODFMessage
    {
        public DT_PARTIC(IUnitOfWork uow, Tournament t)
          : base(uow, t)
        {
        }

        public void Create()
        {
            // Maps each person to the events they are entered in. A null value marks a person
            // added only as a referee.
            Dictionary<Person, List<FencingEvent>> persFenced = new Dictionary<Person, List<FencingEvent>>();
            foreach (FencingEvent fe in this.Tournament.Events)
            {
                // Only absent and checked-in competitors are counted. Each EventFencer of a team
                // competitor gets the event added, so every team member is listed under it.
                foreach (Competitor c in fe.AbsentAndCheckedInCompetitors)
                {
                    foreach (EventFencer ef in c.EventFencers)
                    {
                        if (!persFenced.ContainsKey(ef.Fencer))
                            persFenced.Add(ef.Fencer, new List<FencingEvent>());
                        persFenced[ef.Fencer].Add(fe);
                    }
                }
            }
            // A referee who also fences is already a key, so they keep their event list and are
            // written as a fencer, not with the referee function.
            foreach (Referee r in this.Tournament.Referees)
            {
                if (!persFenced.ContainsKey(r.Person))
                    persFenced.Add(r.Person, null);
            }
            // Sorting by the participant ID string sets the output order, whatever order the
            // dictionary kept.
            List<Person> persons = persFenced.Keys
              .OrderBy<Person, String>(p => GetParticipantID(p)).ToList();

            // The same value from RSCBuilder.Build() without arguments heads the message and is
            // reused as the Discipline code in WritePerson.
            var content = RSCBuilder.Build();
            BeginMessage(ODFDocumentType.DT_PARTIC, content);
            BeginCompetition();
            foreach (Person p in persons)
            {
                // For referee-only people this passes null, which switches WritePerson to the
                // referee branch.
                WritePerson(p, persFenced[p], false, false);
            }
            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Builds an update for one fencer by finding every event where that person is in an absent
        /// or checked-in competitor.
        /// </summary>
        public void CreateUpdate(EventFencer fen, bool bIsNew)
        {
            List<FencingEvent> fe = new List<FencingEvent>();
            foreach (FencingEvent e in this.Tournament.Events)
            {
                // The found flag and the two breaks add each event at most once, even if the
                // person appears in several competitors of it.
                bool found = false;
                foreach (Competitor c in e.AbsentAndCheckedInCompetitors)
                {
                    foreach (EventFencer ef in c.EventFencers)
                    {
                        if (ef.Fencer == fen.Fencer)
                        {
                            fe.Add(e);
                            found = true;
                            break;
                        }
                    }
                    if (found)
                        break;
                }
            }

            var content = RSCBuilder.Build();
            BeginMessage(ODFDocumentType.DT_PARTIC_UPDATE, content);
            BeginCompetition();
            // An empty list, not null, keeps the fencer branch but marks the status CANCELLED. So
            // a fencer with no remaining events is reported as cancelled with no RegisteredEvent
            // elements.
            WritePerson(fen.Fencer, fe, bIsNew, !fe.Any());
            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Referee update: the null event list selects the referee branch, and the caller decides
        /// cancellation.
        /// </summary>
        public void CreateUpdate(Referee r, bool bIsNew, bool bIsCancelled)
        {
            var content = RSCBuilder.Build();
            BeginMessage(ODFDocumentType.DT_PARTIC_UPDATE, content);
            BeginCompetition();
            WritePerson(r.Person, null, bIsNew, bIsCancelled);
            EndCompetition();
            EndMessage();
        }

        private void WritePerson(Person per, List<FencingEvent> eventsFenced, bool bIsNew, bool bIsCancelled)
        {
            // Null means referee, while an empty list still means a fencer with no events.
            bool isref = eventsFenced == null;
            // The authority abbreviation stands in for Organisation and Nationality when the
            // person has no country.
            String oath = this.Tournament.Authority.Abbreviation;

            this.m_writer.WriteStartElement("Participant");
            String code = GetParticipantID(per);
            this.m_writer.WriteAttributeString("Code", code);
            // Parent repeats Code, so each participant is its own parent.
            this.m_writer.WriteAttributeString("Parent", code);
            this.m_writer.WriteAttributeString("Status", bIsCancelled ? "CANCELLED" : "ACTIVE");
            // FirstName must be non-empty, because later lines index its first character. Each
            // name field is passed through ClampLength with its own limit.
            this.m_writer.WriteAttributeString("GivenName", per.FirstName.ClampLength(25));
            this.m_writer.WriteAttributeString("FamilyName", per.LastName.ClampLength(25));
            this.m_writer.WriteAttributeString("PrintName", (per.LastName.ToUpper() + " " + per.FirstName).ClampLength(35));
            // Example: LastName "Dupont", FirstName "marie" gives "DUPONT M".
            this.m_writer.WriteAttributeString("PrintInitialName", (per.LastName.ToUpper() + " " + per.FirstName.ToUpper()[0].ToString()).ClampLength(18));
            this.m_writer.WriteAttributeString("TVName", (per.FirstName + " " + per.LastName.ToUpper()).ClampLength(35));
            // Same example gives "M. DUPONT", which is the first initial before the upper-cased
            // surname.
            this.m_writer.WriteAttributeString("TVInitialName", (per.FirstName.ToUpper()[0].ToString() + ". " + per.LastName.ToUpper()).ClampLength(18));
            this.m_writer.WriteAttributeString("TVFamilyName", per.LastName.ClampLength(25));
            this.m_writer.WriteAttributeString("Gender", per.IsMale ? "M" : "F");
            this.m_writer.WriteAttributeString("Organisation", (per.Country != null) ? per.Country.Abbreviation : oath);
            // An unknown birth date is written as an empty attribute, not left out.
            this.m_writer.WriteAttributeString("BirthDate", per.BirthDate.HasValue
                                                                ? per.BirthDate.Value.ToString("yyyy-MM-dd")
                                                                : "");
            this.m_writer.WriteAttributeString("Nationality", (per.Country != null) ? per.Country.Abbreviation : oath);
            // RE for referees and AA01 for everyone with an event list, including an empty one.
            this.m_writer.WriteAttributeString("MainFunctionId", isref ? "RE" : "AA01");
            this.m_writer.WriteAttributeString("Current", "true");
            // N when the caller marks the person new, U otherwise. Create always passes false.
            this.m_writer.WriteAttributeString("ModificationIndicator", bIsNew ? "N" : "U");

            var content = RSCBuilder.Build();
            String sMembership = "";
            // The membership number is looked up under the tournament's authority. It stays empty
            // when there is none, which also suppresses the LICENCE entry below.
            Membership mship = per.GetMembership(Tournament.Authority);
            if (mship != null)
                sMembership = mship.MemberNum;

            this.m_writer.WriteStartElement("Discipline");
            this.m_writer.WriteAttributeString("Code", content);
            this.m_writer.WriteAttributeString("IFId", sMembership);

            // Fencer branch: one RegisteredEvent element per event, each holding its EventEntry
            // children.
            if (eventsFenced != null)
            {
                foreach (FencingEvent ev in eventsFenced)
                {
                    this.m_writer.WriteStartElement("RegisteredEvent");
                    this.m_writer.WriteAttributeString("Event", RSCBuilder.Build(ev));
                    // Substitute is written only for team events, always as N.
                    if (ev.IsTeam)
                    {
                        this.m_writer.WriteAttributeString("Substitute", "N");
                    }
                    // Class is written only for wheelchair categories A and B. Any other category
                    // leaves it out.
                    if (ev.Wheelchair == WheelchairCategory.A)
                    {
                        this.m_writer.WriteAttributeString("Class", "A");
                    }
                    if (ev.Wheelchair == WheelchairCategory.B)
                    {
                        this.m_writer.WriteAttributeString("Class", "B");
                    }
                    // Event Entries
                    this.m_writer.WriteStartElement("EventEntry");
                    this.m_writer.WriteAttributeString("Type", "ENTRY");
                    this.m_writer.WriteAttributeString("Code", "HAND");
                    this.m_writer.WriteAttributeString("Value", per.IsLeftHanded ? "L" : "R");
                    this.m_writer.WriteEndElement();

                    if (!String.IsNullOrEmpty(sMembership))
                    {
                        this.m_writer.WriteStartElement("EventEntry");
                        this.m_writer.WriteAttributeString("Type", "ENTRY");
                        this.m_writer.WriteAttributeString("Code", "LICENCE");
                        this.m_writer.WriteAttributeString("Value", sMembership);
                        this.m_writer.WriteEndElement();
                    }
                    this.m_writer.WriteStartElement("EventEntry");
                    this.m_writer.WriteAttributeString("Type", "ENTRY");
                    this.m_writer.WriteAttributeString("Code", "QUAL_TYPE");
                    this.m_writer.WriteAttributeString("Value", "AOR");
                    this.m_writer.WriteEndElement();
                    // World rank and seed entries are written only for individual events.
                    if (!ev.IsTeam)
                    {
                        if (ev.SeedStrategy.PrimaryPointList != null)
                        {
                            // Looked up only when the event's seeding names a primary point list.
                            // The ranking is per weapon, so the same person may rank differently
                            // across events.
                            RankValue rv = Tournament.GetWeaponRanking(per, ev.Weapon, ev.SeedStrategy.PrimaryPointList);
                            if (rv != null)
                            {
                                // The cast drops any fraction. Only positive values produce an
                                // entry, so zero or negative means "unranked" and nothing is
                                // written.
                                int val = (int)rv.Value;
                                if (val > 0)
                                {
                                    this.m_writer.WriteStartElement("EventEntry");
                                    this.m_writer.WriteAttributeString("Type", "ENTRY");
                                    this.m_writer.WriteAttributeString("Code", "RANK_WLD");
                                    this.m_writer.WriteAttributeString("Value", val.ToString());
                                    this.m_writer.WriteEndElement();
                                }
                            }
                        }
                        // In an individual event the first EventFencer is the competitor's only
                        // fencer. First() requires every competitor to have at least one.
                        Competitor c = ev.AllCompetitors.FirstOrDefault(cc => cc.EventFencers.First().Fencer == per);
                        if (c != null)
                        {
                            // The seed comes from the event's current round. It is written only
                            // when positive.
                            Seed s = ev.CurrentRound.GetSeed(c);
                            if (s.Value > 0)
                            {
                                this.m_writer.WriteStartElement("EventEntry");
                                this.m_writer.WriteAttributeString("Type", "ENTRY");
                                this.m_writer.WriteAttributeString("Code", "SEED");
                                this.m_writer.WriteAttributeString("Value", s.Value.ToString());
                                this.m_writer.WriteEndElement();
                            }
                        }
                    }
                    // Closes RegisteredEvent. Its EventEntry children were closed individually
                    // above.
                    this.m_writer.WriteEndElement();
                }
            }
            else
            {
                // WRITE OUT REFEREE RATINGS
                RefRating r = per.GetRefRating(Weapon.Epee, Tournament.Authority);
                // Referee branch: one DisciplineEntry per weapon for which the person holds a
                // rating under the tournament authority. Weapons without a rating are skipped.
                if (r != null)
                {
                    this.m_writer.WriteStartElement("DisciplineEntry");
                    this.m_writer.WriteAttributeString("Type", "ENTRY");
                    this.m_writer.WriteAttributeString("Code", "LICENCE");
                    this.m_writer.WriteAttributeString("Pos", "EPEE");
                    this.m_writer.WriteAttributeString("Value", r.StrVal);
                    this.m_writer.WriteEndElement();
                }
                r = per.GetRefRating(Weapon.Foil, Tournament.Authority);
                if (r != null)
                {
                    this.m_writer.WriteStartElement("DisciplineEntry");
                    this.m_writer.WriteAttributeString("Type", "ENTRY");
                    this.m_writer.WriteAttributeString("Code", "LICENCE");
                    this.m_writer.WriteAttributeString("Pos", "FOIL");
                    this.m_writer.WriteAttributeString("Value", r.StrVal);
                    this.m_writer.WriteEndElement();
                }
                r = per.GetRefRating(Weapon.Saber, Tournament.Authority);
                if (r != null)
                {
                    this.m_writer.WriteStartElement("DisciplineEntry");
                    this.m_writer.WriteAttributeString("Type", "ENTRY");
                    this.m_writer.WriteAttributeString("Code", "LICENCE");
                    // The position label is spelled SABRE, even though the enum member is Saber.
                    this.m_writer.WriteAttributeString("Pos", "SABRE");
                    this.m_writer.WriteAttributeString("Value", r.StrVal);
                    this.m_writer.WriteEndElement();
                }
            }
            // Closes Discipline first and then Participant, which matches the order they were
            // opened.
            this.m_writer.WriteEndElement();
            this.m_writer.WriteEndElement();
        }
    }

 
}
