/*
 * Turns a fencing event into an XML results file with French element names. It covers the
 * competitors or teams, the referees, the pool rounds and the elimination tableaux. Export first
 * checks FIE events for missing identity data and throws a single exception that lists every
 * problem. If the checks pass, it opens an XmlTextWriter in m_writer and hands itself to the
 * event's AcceptVisitor, which calls VisitIndividualEvent or VisitTeamEvent. Those methods write
 * the root element with its event attributes, then the participant lists, then one visit call per
 * round. Elimination rounds also receive their index and the total count. Every writing method
 * depends on m_writer, so they only work inside an Export call. m_idMap and m_nextID give people
 * without an FIE ID the same negative ID every time they appear, so each REF attribute matches an
 * ID written earlier.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using ValneTix.Common;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Exports a ValneTix FencingEvent to the standard FIE Tournament Manager XML file format.
    /// </summary>
    public class FIEXmlExporter : IEventVisitor, IRoundVisitor
    {
        /// <summary>
        /// Created by Export and disposed when its using block ends; every Visit and Write method
        /// writes through this shared writer, so none of them may be called outside an Export call.
        /// </summary>
        private XmlTextWriter m_writer;
        /// <summary>
        /// Next negative ID handed out by GetPersonID, counting down from -1. It is never reset, so
        /// a second Export on the same instance continues from where the first stopped.
        /// </summary>
        private int m_nextID = -1;
        /// <summary>
        /// Remembers the negative ID given to each Person without an FIE ID, so the same person
        /// gets the same value in the Tireurs or Arbitres list and in every later REF and FencerID
        /// attribute.
        /// </summary>
        private readonly Dictionary<Person, int> m_idMap = new Dictionary<Person, int>();

        /// <summary>
        /// Export the FencingEvent to the FIE Tournament Manager XML file format.
        /// </summary>
        /// <param name="ev">The event to export.</param>
        /// <param name="exParams">Other tournament details.</param>
        /// <param name="outFileName">Filename that the XML data will be written to.</param>
        public void Export( FencingEvent ev, ExportFIETournParams exParams, string outFileName )
        {
            // Validation only runs for events whose authority abbreviation is "FIE"; other
            // authorities go straight to writing. Every problem is collected first, so the user
            // sees all of them in one exception rather than one at a time.
            if ( ev.Authority.Abbreviation == "FIE" )
            {
                // Holds messages for referees as well as fencers, despite its name.
                List<string> errorFencers = new List<string>( );

                // Each EventFencer of every absent or checked-in competitor is checked, so in a
                // team event every team member must pass the checks, not just the team.
                foreach ( Competitor c in ev.AbsentAndCheckedInCompetitors )
                {
                    foreach ( EventFencer eventFencer in c.EventFencers )
                    {
                        Person p = eventFencer.Fencer;

                        if ( p.FIEID == 0 )
                            errorFencers.Add( string.Format( "FIE ID is missing for fencer {0} {1}", p.LastName.ToUpper(), p.FirstName ) );

                        // The surname is replaced by "???" in this message because it is the
                        // missing field.
                        if ( string.IsNullOrEmpty( p.LastName ) )
                            errorFencers.Add( string.Format( "Last name is missing for fencer ??? {0}", p.FirstName ) );

                        if ( p.BirthDate == null )
                            errorFencers.Add( string.Format( "Birth date is missing for fencer {0} {1}", p.LastName.ToUpper(), p.FirstName ) );

                        // The licence number checked here is the same MemberNum that is later
                        // written as the Licence attribute, looked up for the event's own
                        // authority.
                        Membership mem = p.GetMembership( ev.Authority );

                        // A membership that exists but has an empty number counts as missing, just
                        // like no membership at all.
                        if ( mem == null || string.IsNullOrEmpty( mem.MemberNum ) )
                            errorFencers.Add( string.Format( "FIE license number is missing for fencer {0} {1}", p.LastName.ToUpper(), p.FirstName ) );
                    }
                }

                // Uses the same GetUsedReferees set that WriteReferees writes later, so every
                // referee who will appear in the file is checked with the same four rules as the
                // fencers.
                foreach ( Referee r in ev.GetUsedReferees( ) )
                {
                    Person p = r.Person;

                    if ( p.FIEID == 0 )
                        errorFencers.Add( string.Format( "FIE ID is missing for referee {0} {1}", p.LastName.ToUpper(), p.FirstName ) );

                    if ( string.IsNullOrEmpty( p.LastName ) )
                        errorFencers.Add( string.Format( "Last name is missing for referee ??? {0}", p.FirstName ) );

                    if ( p.BirthDate == null )
                        errorFencers.Add( string.Format( "Birth date is missing for referee {0} {1}", p.LastName.ToUpper(), p.FirstName ) );

                    Membership mem = p.GetMembership( ev.Authority );

                    if ( mem == null || string.IsNullOrEmpty( mem.MemberNum ) )
                        errorFencers.Add( string.Format( "FIE license number is missing for referee {0} {1}", p.LastName.ToUpper(), p.FirstName ) );
                }

                // Example: two fencers without birth dates give a message of the header plus two
                // lines joined by CR LF. Because the writer is only opened below, a failed check
                // leaves no output file behind.
                if ( errorFencers.Any( ) )
                    throw new FTValidationExceptionWithMessage( "Unable to export results due to error(s):\r\n" + string.Join( "\r\n", errorFencers ) );
            }

            // Opened only after validation has passed; the file is written as UTF-8 at the given
            // path.
            m_writer = new XmlTextWriter( outFileName, Encoding.UTF8 );
            // Child elements are indented by four spaces each.
            m_writer.Formatting = Formatting.Indented;
            m_writer.Indentation = 4;
            m_writer.IndentChar = ' ';

            // Disposing the writer at the end of this block closes the file even if a visit method
            // throws. The visit methods leave the root element open, and it is completed when the
            // writer is closed here.
            using ( m_writer )
            {
                // Make an XML document from the tournament.
                m_writer.WriteStartDocument( );

                // Visit the event to populate m_writer
                ev.AcceptVisitor( this, exParams );
            }
        }

        #region IEventVisitor Members

        /// <summary>
        /// Visit an IndividualEvent and its contents.
        /// </summary>
        public object VisitIndividualEvent( IndividualEvent ev, params object[] args )
        {
            // args[0] is the ExportFIETournParams that Export passes to AcceptVisitor; a call
            // without it, or with another type there, fails on this index or cast.
            ExportFIETournParams exParams = ( ExportFIETournParams ) args[0];
            // The DOCTYPE is written only for the classic format, and it must come before the root
            // element starts.
            if ( !exParams.NewXmlVersion )
                m_writer.WriteDocType( "CompetitionIndividuelle", null, null, null );
            // The generator comment is written before the root element, so it sits at document
            // level.
            WriteFTComment( exParams.FTVersion );
            // The root element stays open for the rest of this method. WriteEventInfo can add its
            // attributes only because no child element has been started yet.
            m_writer.WriteStartElement( "CompetitionIndividuelle" );

            // This must come directly after the root start tag. Once a child element is written,
            // attributes can no longer be added to the root.
            WriteEventInfo( ev, exParams );

            // The Tireurs list is written before Arbitres and Phases, so fencers without an FIE ID
            // take the first negative IDs from GetPersonID. Those IDs are then reused as REF
            // values inside the phases.
            WriteIndividuals( ev, exParams.XmlVersion );

            WriteReferees( ev, exParams.XmlVersion );

            // Wraps every pool and elimination phase; it is closed after the last elimination
            // round.
            m_writer.WriteStartElement( "Phases" );

            // Rounds of any other type, such as registration or results rounds, are left out of
            // both lists and never visited.
            List<Round> poolRounds = ( from r in ev.Rounds
                                       where r.RoundType == RoundType.Pool
                                       select r ).ToList( );

            List<Round> elimRounds = ( from r in ev.Rounds
                                       where r.RoundType == RoundType.Elimination
                                       select r ).ToList( );

            // Pool rounds are visited in list order and get only exParams, so VisitPoolRound reads
            // args[0] alone.
            foreach ( Round r in poolRounds )
            {
                r.AcceptVisitor( this, exParams );
            }

            // In an individual event, all elimination rounds share one PhaseDeTableaux wrapper. It
            // is written only when at least one elimination round exists.
            if ( elimRounds.Any( ) )
            {
                m_writer.WriteStartElement( "PhaseDeTableaux" );

                // NOTE: FIE Tournament Manager wants a different PhaseID here.
                m_writer.WriteAttributeString( "PhaseID", "PhaseTableaux1" );
                // Always "1", whatever the number of elimination rounds.
                m_writer.WriteAttributeString( "ID", "1" );

                for ( int i = 0; i < elimRounds.Count; i++ )
                {
                    // The index and count let VisitEliminationRound pick suite letters and titles.
                    // Example: with two elimination rounds, the first gets (0, 2) and is titled as
                    // a preliminary tableau, and the second gets (1, 2).
                    elimRounds[i].AcceptVisitor( this, exParams, i, elimRounds.Count );
                }

                m_writer.WriteEndElement( );
            }

            // Done with phases.
            m_writer.WriteEndElement( );

            // The visitor's return value is not used by Export.
            return null;
        }

        /// <summary>
        /// Write the list of individual competitors (seeded competitors in the final round).
        /// </summary>
        private void WriteIndividuals( IndividualEvent ev, XmlVersion xmlVer )
        {
            // The Equipe list in WriteTeams follows the same pattern; here each entry is a single
            // Tireur.
            m_writer.WriteStartElement( "Tireurs" );

            // Get the seeds from the final round.
            Round finalRound = ev.CurrentRound;
            // Each tuple holds the competitor, its seed, an optional withdrawal reason, and a flag
            // that, when true, keeps the seed from being written as a ranking.
            List<Tuple<Competitor, Seed, WDXReason?, bool>> seeds;
            // A finished event uses the round's full seeding; an unfinished one uses whatever
            // results exist so far, so rankings can be partial.
            if ( ev.IsFinished )
                seeds = finalRound.GetSeeding( ).ToList();
            else
                seeds = finalRound.GetResultsSoFar().ToList();

            // Entries come out in the order of each competitor's display string, not by rank, and
            // only competitors seeded into the current round are listed.
            foreach ( Competitor comp in ( from sc in finalRound.SeededCompetitors
                                           orderby sc.ToString()
                                           select sc ) )
            {
                m_writer.WriteStartElement( "Tireur" );

                // There will be only one EventFencer because this is an IndividualEvent
                EventFencer eventFencer = comp.EventFencers.First();
                Person per = eventFencer.Fencer;
                // This ID is the value that pool, bout, referee and card elements later use in
                // their REF or FencerID attributes.
                m_writer.WriteAttributeString( "ID", GetPersonID(per).ToString( ) );
                m_writer.WriteAttributeString( "Nom", per.LastName.ToUpper( ) );
                m_writer.WriteAttributeString( "Prenom", per.FirstName );

                if ( per.BirthDate.HasValue )
                {
                    // Uses day.month.year with literal dots; for example, 5 March 2001 becomes
                    // "05.03.2001".
                    m_writer.WriteAttributeString( "DateNaissance", per.BirthDate.Value.ToString( "dd.MM.yyyy" ) );
                }

                // Sexe is "M" or "F"; Lateralite is "G" for left-handed and "D" otherwise.
                m_writer.WriteAttributeString( "Sexe", per.IsMale ? "M" : "F" );
                m_writer.WriteAttributeString( "Lateralite", per.IsLeftHanded ? "G" : "D" );
                // GetCountry returns an empty string when the fencer has no country in the event.
                // If there is one, the fencer's TrueCountry string wins over its abbreviation.
                m_writer.WriteAttributeString( "Nation", GetCountry( eventFencer.CountryInEvent, per.TrueCountry ) );
                // Club and Ligue are written only for non-FIE authorities. An absent club or
                // division gives an empty attribute rather than no attribute.
                if ( ev.Authority.Abbreviation != "FIE" )
                {
                    m_writer.WriteAttributeString( "Club", ( eventFencer.Club1InEvent == null ) ? "" : eventFencer.Club1InEvent.Name );
                    m_writer.WriteAttributeString( "Ligue", ( eventFencer.DivisionInEvent == null ) ? "" : eventFencer.DivisionInEvent.Abbreviation );
                }
                // No Licence attribute is written when the fencer has no membership with the
                // event's authority.
                Membership mem = per.GetMembership( ev.Authority );
                if ( mem != null )
                {
                    m_writer.WriteAttributeString( "Licence", mem.MemberNum );
                }

                // Null when the competitor has no entry in the seeding; SingleOrDefault throws if
                // the competitor appears more than once.
                var seed = seeds.SingleOrDefault( s => s.Item1 == comp );

                Seed? realSeed = null;
                WDXReason? wdc = null;

                // A seeded competitor takes its withdrawal reason from the tuple. Otherwise the
                // event is asked, in a fixed order, whether the competitor was excluded, scratched
                // or medically withdrawn in any round; GetRoundOfWDX returns -1 when no such round
                // exists.
                if (seed != null)
                {
                    // When Item4 is true the seed is kept out of realSeed, so no Classement is
                    // written, but the withdrawal reason is still used.
                    if (!seed.Item4)
                        realSeed = seed.Item2;

                    wdc = seed.Item3;
                }
                else if (finalRound.ParentEvent.GetRoundOfWDX(comp, WDXReason.Exclude) != -1)
                {
                    wdc = WDXReason.Exclude;
                }
                else if (finalRound.ParentEvent.GetRoundOfWDX(comp, WDXReason.ScratchNoShow) != -1)
                {
                    wdc = WDXReason.ScratchNoShow;
                }
                else if (finalRound.ParentEvent.GetRoundOfWDX(comp, WDXReason.MedicalWithdraw) != -1)
                {
                    wdc = WDXReason.MedicalWithdraw;
                }

                if ( realSeed.HasValue )
                {
                    // A seed marked DidNotFinish gives no Classement. For example, a competitor
                    // with seed value 7 who did finish gets Classement="7".
                    if ( !realSeed.Value.DidNotFinish )
                        m_writer.WriteAttributeString( "Classement", realSeed.Value.Value.ToString( ) );
                }

                // Stays null unless the competitor was scratched. Null and true both lead to the
                // DNS or F status below; only false gives DNF or A.
                bool? wdForfeit = null;

                if ( wdc.HasValue && wdc.Value == WDXReason.ScratchNoShow )
                {
                    // The first elimination round, in round order, that has withdraw info for this
                    // competitor supplies the forfeit flag; later rounds are not checked.
                    foreach ( Round r in ev.Rounds )
                    {
                        if ( r.RoundType == RoundType.Elimination )
                        {
                            EliminationRound er = ( EliminationRound ) r;

                            if ( er.WithdrawInfo.ContainsKey( comp ) )
                            {
                                wdForfeit = er.WithdrawInfo[comp].FIEForfeit;
                                break;
                            }
                        }
                    }
                }

                // Every version other than Classic counts as new here.
                bool newVer = xmlVer != XmlVersion.Classic;

                // In the new format a normal competitor gets an empty status, and no Statut
                // attribute is written. The classic format writes "N".
                string statusStr = newVer ? "" : "N"; // Normal

                if ( wdc != null )
                {
                    // Mapping, new format then classic: medical becomes MED or A. A scratch with
                    // forfeit false becomes DNF or A. Any other scratch becomes DNS or F.
                    // Exclusion becomes EXC or E.
                    if ( wdc.Value == WDXReason.MedicalWithdraw )
                        statusStr = newVer ? "MED" : "A"; // Absent
                    else if ( wdc.Value == WDXReason.ScratchNoShow && wdForfeit != null && wdForfeit.Value == false )
                        statusStr = newVer ? "DNF" : "A"; // Absent
                    else if ( wdc.Value == WDXReason.ScratchNoShow )
                        statusStr = newVer ? "DNS" : "F"; // No Scratch / Forfait
                    else if (wdc.Value == WDXReason.Exclude)
                        statusStr = newVer ? "EXC" : "E"; // Excluded / Exclus
                }

                // An empty status means no Statut attribute; in practice this only happens in the
                // new format.
                if ( !string.IsNullOrEmpty( statusStr ) )
                    m_writer.WriteAttributeString( "Statut", statusStr );

                m_writer.WriteEndElement( );
            }

            // End of individuals.
            m_writer.WriteEndElement( );
        }

        /// <summary>
        /// Visit a TeamEvent and its contents.
        /// </summary>
        public object VisitTeamEvent( TeamEvent ev, params object[] args )
        {
            // Same argument contract as VisitIndividualEvent: args[0] must be the export
            // parameters.
            ExportFIETournParams exParams = ( ExportFIETournParams ) args[0];
            if ( !exParams.NewXmlVersion )
                m_writer.WriteDocType( "CompetitionParEquipes", null, null, null );
            WriteFTComment( exParams.FTVersion );
            // The team root element, like the individual one, is left open for the writer's close
            // to complete.
            m_writer.WriteStartElement( "CompetitionParEquipes" );

            WriteEventInfo( ev, exParams );

            // Teams are written before referees, so team members without an FIE ID take the first
            // negative IDs.
            WriteTeams( ev, exParams.XmlVersion );

            WriteReferees( ev, exParams.XmlVersion );

            m_writer.WriteStartElement( "Phases" );

            // Only elimination rounds are exported for team events; pool rounds are not written at
            // all.
            List<Round> elimRounds = ( from r in ev.Rounds
                                       where r.RoundType == RoundType.Elimination
                                       select r ).ToList( );

            // Unlike the individual case, each elimination round gets its own PhaseDeTableaux
            // wrapper, and every wrapper carries the same PhaseID and ID.
            for ( int i = 0; i < elimRounds.Count; i++ )
            {
                // NOTE: FIE Tournament Manager wants a different PhaseID here.
                m_writer.WriteStartElement( "PhaseDeTableaux" );
                m_writer.WriteAttributeString( "PhaseID", "PhaseTableaux1" );
                m_writer.WriteAttributeString( "ID", "1" );

                // Each call gets the round's index and the total count, in the same way as for
                // individual events.
                elimRounds[i].AcceptVisitor( this, exParams, i, elimRounds.Count );

                m_writer.WriteEndElement( ); // PhaseDeTableaux
            }

            // Done with phases.
            m_writer.WriteEndElement( );

            return null;
        }

        /// <summary>
        /// Write the list of teams (seeded competitors in the final round).
        /// </summary>
        private void WriteTeams( TeamEvent ev, XmlVersion xmlVer )
        {
            // Each team becomes an Equipe element with its members nested inside as Tireur
            // elements.
            m_writer.WriteStartElement( "Equipes" );

            // Get the seeds from the final round.
            Round finalRound = ev.CurrentRound;
            List<Tuple<Competitor, Seed, WDXReason?, bool>> seeds;
            if ( ev.IsFinished )
                seeds = finalRound.GetSeeding( ).ToList();
            else
                seeds = finalRound.GetResultsSoFar().ToList();

            foreach ( Competitor comp in ( from sc in finalRound.SeededCompetitors
                                           orderby sc.ToString()
                                           select sc ) )
            {
                m_writer.WriteStartElement( "Equipe" );

                // Teams are identified by comp.ID rather than GetPersonID. VisitEliminationRound
                // and WriteBoutCompetitor use the same value as the team REF.
                m_writer.WriteAttributeString( "ID", comp.ID.ToString( ) );
                // Uses the team's own country and TrueCountry, with the same rule as for
                // individuals: an empty string when there is no country, otherwise TrueCountry if
                // it is set.
                m_writer.WriteAttributeString( "Nation", GetCountry( comp.Country, comp.TrueCountry ) );
                // Nom is the team's display string, the same string used to sort the list.
                m_writer.WriteAttributeString( "Nom", comp.ToString( ) );

                // See if there's a rank.
                var seed = seeds.SingleOrDefault( s => s.Item1 == comp );

                Seed? realSeed = null;
                WDXReason? wdc = null;

                // Same fallback order as for individuals: the seeding tuple first, then exclusion,
                // scratch and medical withdrawal as recorded anywhere in the event.
                if (seed != null)
                {
                    if (!seed.Item4)
                        realSeed = seed.Item2;

                    wdc = seed.Item3;
                }
                else if (finalRound.ParentEvent.GetRoundOfWDX(comp, WDXReason.Exclude) != -1)
                {
                    wdc = WDXReason.Exclude;
                }
                else if (finalRound.ParentEvent.GetRoundOfWDX(comp, WDXReason.ScratchNoShow) != -1)
                {
                    wdc = WDXReason.ScratchNoShow;
                }
                else if (finalRound.ParentEvent.GetRoundOfWDX(comp, WDXReason.MedicalWithdraw) != -1)
                {
                    wdc = WDXReason.MedicalWithdraw;
                }

                // No Classement for teams whose seed is suppressed by the flag or marked
                // DidNotFinish.
                if ( realSeed.HasValue )
                {
                    if ( !realSeed.Value.DidNotFinish )
                        m_writer.WriteAttributeString( "Classement", realSeed.Value.Value.ToString( ) );
                }

                bool newVer = xmlVer != XmlVersion.Classic;

                // Default status, as in WriteIndividuals: empty in the new format, "N" in the
                // classic one.
                string statusStr = newVer ? "" : "N"; // Normal

                if ( wdc != null )
                {
                    // Unlike individuals there is no forfeit lookup, so a scratched team always
                    // gets DNS or F, never DNF.
                    if ( wdc.Value == WDXReason.MedicalWithdraw )
                        statusStr = newVer ? "MED" : "A"; // Absent
                    else if ( wdc.Value == WDXReason.ScratchNoShow )
                        statusStr = newVer ? "DNS" : "F"; // No Scratch / Forfait
                    else if (wdc.Value == WDXReason.Exclude)
                        statusStr = newVer ? "EXC" : "E"; // Excluded / Exclus
                }

                // As for individuals, an empty status writes no Statut attribute.
                if ( !string.IsNullOrEmpty( statusStr ) )
                    m_writer.WriteAttributeString( "Statut", statusStr );

                // Every member is listed. Their IDs are the values WriteTeamMatch later uses as
                // REF inside each Assaut.
                foreach ( EventFencer eventFencer in comp.EventFencers )
                {
                    // Write the team members.
                    Person per = eventFencer.Fencer;
                    m_writer.WriteStartElement( "Tireur" );
                    m_writer.WriteAttributeString( "ID", GetPersonID(per).ToString( ) );
                    m_writer.WriteAttributeString( "Nom", per.LastName.ToUpper( ) );
                    m_writer.WriteAttributeString( "Prenom", per.FirstName );
                    if ( per.BirthDate.HasValue )
                    {
                        m_writer.WriteAttributeString( "DateNaissance", per.BirthDate.Value.ToString( "dd.MM.yyyy" ) );
                    }
                    m_writer.WriteAttributeString( "Sexe", per.IsMale ? "M" : "F" );
                    m_writer.WriteAttributeString( "Lateralite", per.IsLeftHanded ? "G" : "D" );
                    // Each member's nationality comes from that member's own event country, not
                    // the team's.
                    m_writer.WriteAttributeString( "Nation", GetCountry(eventFencer.CountryInEvent, eventFencer.Fencer.TrueCountry) );
                    // As for individuals, the Licence attribute is left out when the member has no
                    // membership with the event's authority.
                    Membership mem = per.GetMembership(ev.Authority);
                    if ( mem != null )
                    {
                        m_writer.WriteAttributeString( "Licence", mem.MemberNum );
                    }
                    m_writer.WriteEndElement( );
                }

                m_writer.WriteEndElement( );
            }

            // End of teams.
            m_writer.WriteEndElement( );
        }

        /// <summary>
        /// Examples: (null, "ITA") gives "". (a country with abbreviation "FRA", "") gives "FRA".
        /// (any country, "ITA") gives "ITA". The country object has to exist before TrueCountry is
        /// considered.
        /// </summary>
        private static string GetCountry( Country country, string trueCountry )
        {
            if ( country == null )
                return "";

            if ( !string.IsNullOrEmpty( trueCountry ) )
            {
                return trueCountry;
            }
            else
            {
                return country.Abbreviation;
            }
        }

        #endregion

        #region IRoundVisitor Members

        /// <summary>
        /// Visit a PoolRound and write the results to the XML.
        /// </summary>
        public object VisitPoolRound( PoolRound pr, params object[] args )
        {
            // Pool rounds receive only the export parameters in args.
            ExportFIETournParams exParams = ( ExportFIETournParams ) args[0];
            // Sorted by display string, the same order used in the event-level lists.
            List<Competitor> poolFencers = ( from sc in pr.SeededCompetitors
                                             orderby sc.ToString()
                                             select sc ).ToList();
            // This round's own seeding supplies RangInitial, the entry rank into the pools.
            List<Tuple<Competitor, Seed, WDXReason?, bool>> poolSeedings = pr.GetSeeding( ).ToList();

            // The round at index RoundNum + 1 of the event's list is taken as the following round.
            // ElementAtOrDefault gives null past the end, and then there is no RangFinal and
            // PhaseSuivanteDesQualifies is empty.
            Round nextRound = pr.ParentEvent.Rounds.ElementAtOrDefault(pr.RoundNum + 1);
            List<Tuple<Competitor, Seed, WDXReason?, bool>> elimSeedings = null;

            // Despite its name, this is the next round's seeding whatever its type, and it
            // supplies RangFinal below.
            if ( nextRound != null )
                elimSeedings = nextRound.GetSeeding().ToList();

            string nextPhaseId = "";

            if ( nextRound != null )
            {
                // Example: for a round with RoundNum 1, a following pool round gives
                // "TourPoules2". A following elimination round gives "PhaseTableaux1", the PhaseID
                // that VisitIndividualEvent writes on PhaseDeTableaux.
                if ( nextRound.RoundType == RoundType.Pool )
                {
                    nextPhaseId = "TourPoules" + (pr.RoundNum + 1);
                }
                else if ( nextRound.RoundType == RoundType.Elimination )
                {
                    nextPhaseId = "PhaseTableaux1";
                }
            }

            m_writer.WriteStartElement( "TourDePoules" );
            // Example: RoundNum 2 gives PhaseID "TourPoules2" and ID "2"; a previous pool round
            // pointing here produces the same string.
            m_writer.WriteAttributeString( "PhaseID", "TourPoules" + pr.RoundNum );
            m_writer.WriteAttributeString( "ID", pr.RoundNum.ToString( ) );
            m_writer.WriteAttributeString( "PhaseSuivanteDesQualifies", nextPhaseId );
            m_writer.WriteAttributeString( "NbDePoules", pr.Pools.Count( ).ToString( ) );
            m_writer.WriteAttributeString( "NbQualifiesParPoule", "0" );  // No cut. All fencers go to next round.
            // Number of "Q"s is total number of fencers minus byes, withdrawn and eliminated fencers
            m_writer.WriteAttributeString( "NbQualifiesParIndice", ( poolFencers.Count - pr.NumByes - pr.WDXComps.Count( ) - pr.Eliminations.Count( ) ).ToString( ) );
            if ( exParams.NewXmlVersion )
            {
                // The count of byes is written only in the new format; the classic format has no
                // such attribute.
                m_writer.WriteAttributeString( "NbExemptes", pr.NumByes.ToString( ) );
            }

            // Write Tireur elements for fencers with a seed
            var emptyFencers = from comp in poolFencers
                               where !pr.GetSeed( comp ).DidNotFinish
                               select comp;

            foreach ( Competitor comp in emptyFencers )
            {
                m_writer.WriteStartElement( "Tireur" );
                // Pool data is written per fencer, using the first EventFencer of the competitor.
                m_writer.WriteAttributeString( "REF", GetPersonID(comp.EventFencers.First().Fencer).ToString( ) );

                // RangInitial is written only when the competitor appears in this round's seeding.
                // SingleOrDefault throws on duplicate entries.
                var poolSeeding = poolSeedings.SingleOrDefault( s => s.Item1 == comp );
                Seed? poolSeed = null;

                if (poolSeeding != null)
                {
                    poolSeed = poolSeeding.Item2;
                    m_writer.WriteAttributeString("RangInitial", poolSeed.Value.Value.ToString());
                }

                // The withdrawal reason is looked up for this round only, not across the event.
                WDXReason? wdc = pr.GetWDXReason( comp );

                Seed? elimSeed = null;
                // Stays null when there is no next round or the competitor is missing from its
                // seeding; in either case no RangFinal is written.
                if (elimSeedings != null)
                {
                    var elimSeeding = elimSeedings.SingleOrDefault(s => s.Item1 == comp);
                    if (elimSeeding != null)
                        elimSeed = elimSeeding.Item2;
                }

                // RangFinal is written for anyone not withdrawn. A withdrawn competitor gets it
                // only when the reason is not exclusion and the round number is not 1. Example: a
                // medical withdrawal in round 1 gives no RangFinal, while the same in round 2 does
                // if a next seed exists.
                if ( !wdc.HasValue || ( wdc.Value != WDXReason.Exclude && pr.RoundNum != 1 ) )
                {
                    if ( elimSeed.HasValue )
                        m_writer.WriteAttributeString( "RangFinal", elimSeed.Value.Value.ToString( ) );
                }

                // Checks run in order and the first match wins. Medical withdrawal gives MED or A.
                // Scratch gives DNS or F, but only in round 1. Exclusion gives EXC or E.
                // Elimination gives N. A bye gives X. Anything else, including a scratch after
                // round 1, stays "Q".
                string statusStr = "Q";

                if ( wdc.HasValue && wdc.Value == WDXReason.MedicalWithdraw )
                {
                    statusStr = exParams.NewXmlVersion ? "MED" : "A"; // Absent
                }
                else if ( wdc.HasValue && wdc.Value == WDXReason.ScratchNoShow && pr.RoundNum == 1 )
                {
                    statusStr = exParams.NewXmlVersion ? "DNS" : "F"; // No Scratch / Forfait
                }
                else if ( wdc.HasValue && wdc.Value == WDXReason.Exclude )
                {
                    statusStr = exParams.NewXmlVersion ? "EXC" : "E"; // Excluded / Exclus
                }
                else if ( pr.Eliminations.Contains( comp ) )
                {
                    statusStr = "N"; // Normal
                }
                else if ( pr.NumByes > 0 && poolSeed.HasValue )
                {
                    // Byes go to the top pool seeds. Example: with NumByes 2, competitors with
                    // RangInitial 1 and 2 get "X", and RangInitial 3 stays "Q".
                    if ( poolSeed.Value.Value <= pr.NumByes )
                    {
                        statusStr = "X"; // Exempt
                    }
                }

                // Unlike the event-level lists, every pool-round Tireur carries a Statut
                // attribute, because the value is never empty.
                m_writer.WriteAttributeString( "Statut", statusStr );

                m_writer.WriteEndElement( );
            }


            // Write Poule elements (and Tireur within them)
            foreach ( PoolData pool in pr.Pools )
            {
                m_writer.WriteStartElement( "Poule" );
                m_writer.WriteAttributeString( "ID", pool.PoolNum.ToString( ) );

                // Piste is written only when the pool has a strip number.
                if ( !string.IsNullOrEmpty( pool.StripNum ) )
                {
                    m_writer.WriteAttributeString( "Piste", pool.StripNum );
                }

                if ( pool.ScheduledTime != null )
                {
                    // The new format writes the event's date in Date and the pool time in Heure.
                    // The classic format puts only the "HH:mm" time into Date. Example: 14:30
                    // becomes "14:30".
                    if ( exParams.NewXmlVersion )
                    {
                        m_writer.WriteAttributeString( "Date", pool.ParentRound.ParentEvent.DateAndTime.ToString( "dd.MM.yyyy" ) );
                        m_writer.WriteAttributeString( "Heure", pool.ScheduledTime.Value.ToString( "HH:mm" ) );
                    }
                    else
                    {
                        m_writer.WriteAttributeString( "Date", pool.ScheduledTime.Value.ToString( "HH:mm" ) );
                    }
                }

                // Pool status, new format only: all scores in and the round finished gives "O".
                // All scores in while the round is still open gives "F". Some scores gives "L".
                // None gives "P".
                if ( exParams.NewXmlVersion )
                {
                    string statusStr;

                    if ( pool.HasAllScores )
                        statusStr = pool.ParentRound.Finished ? "O" : "F";
                    else if ( pool.HasAnyScores )
                        statusStr = "L";
                    else
                        statusStr = "P";

                    m_writer.WriteAttributeString( "Statut", statusStr );
                }

                // The order of this list sets both the output order of results and each fencer's
                // NoDansLaPoule number. A result whose competitor is not in the list has index -1,
                // so it sorts first and gets number 0.
                List<Competitor> poolComps = pool.AllCompetitors.ToList( );

                foreach ( PoolResult res in pool.Results.OrderBy( pp => poolComps.IndexOf( pp.Competitor ) ) )
                {
                    m_writer.WriteStartElement( "Tireur" );

                    m_writer.WriteAttributeString( "REF", GetPersonID(res.Competitor.EventFencers.First().Fencer).ToString( ) );
                    // The position is 1-based: the third competitor in AllCompetitors gets "3".
                    m_writer.WriteAttributeString( "NoDansLaPoule", ( 1 + poolComps.IndexOf( res.Competitor ) ).ToString( ) );
                    m_writer.WriteAttributeString( "NbVictoires", res.Victories.ToString( ) );
                    m_writer.WriteAttributeString( "NbMatches", res.BoutsFenced.ToString( ) );
                    // TD is touches scored and TR is touches received, taken directly from the
                    // pool result.
                    m_writer.WriteAttributeString( "TD", res.TouchesScored.ToString( ) );
                    m_writer.WriteAttributeString( "TR", res.TouchesReceived.ToString( ) );
                    m_writer.WriteAttributeString( "RangPoule", res.Place.ToString( ) );

                    m_writer.WriteEndElement( );
                }

                // Up to two referee references are written per pool, without any Role attribute.
                if (pool.Referee1 != null )
                {
                    m_writer.WriteStartElement( "Arbitre" );
                    m_writer.WriteAttributeString( "REF", GetPersonID(pool.Referee1.Person).ToString( ) );
                    m_writer.WriteEndElement( );
                }

                if (pool.Referee2 != null)
                {
                    m_writer.WriteStartElement( "Arbitre" );
                    m_writer.WriteAttributeString( "REF", GetPersonID(pool.Referee2.Person).ToString( ) );
                    m_writer.WriteEndElement( );
                }

                // Only Item1, the bout itself, is read from each pair; its two competitors and
                // scores produce the two Tireur children of the Match.
                IList<Tuple<PoolBout, PoolBoutPair>> bouts = pool.GetOrderedBouts();
                // Match IDs count 1, 2, 3… in the order GetOrderedBouts returns, not by any stored
                // bout number.
                int matchNum = 1;

                foreach ( var boutPair in bouts )
                {
                    m_writer.WriteStartElement( "Match" );
                    m_writer.WriteAttributeString( "ID", matchNum.ToString( ) );

                    m_writer.WriteStartElement( "Tireur" );
                    m_writer.WriteAttributeString( "REF", GetPersonID(boutPair.Item1.Competitor1.EventFencers.First().Fencer).ToString( ) );

                    // An undetermined score still writes both attributes, but empty, so every
                    // Tireur in a Match has the same attributes.
                    if ( boutPair.Item1.Score1.Undetermined )
                    {
                        m_writer.WriteAttributeString( "Score", "" );
                        m_writer.WriteAttributeString( "Statut", "" );
                    }
                    else
                    {
                        m_writer.WriteAttributeString( "Score", boutPair.Item1.Score1.Score.ToString( ) );
                        // Only the first character of the score's VDScore string is written as the
                        // status.
                        m_writer.WriteAttributeString( "Statut", boutPair.Item1.Score1.VDScore.Substring( 0, 1 ) );
                    }

                    m_writer.WriteEndElement( );

                    m_writer.WriteStartElement( "Tireur" );
                    m_writer.WriteAttributeString( "REF", GetPersonID(boutPair.Item1.Competitor2.EventFencers.First().Fencer).ToString( ) );

                    if ( boutPair.Item1.Score2.Undetermined )
                    {
                        m_writer.WriteAttributeString( "Score", "" );
                        m_writer.WriteAttributeString( "Statut", "" );
                    }
                    else
                    {
                        m_writer.WriteAttributeString( "Score", boutPair.Item1.Score2.Score.ToString( ) );
                        m_writer.WriteAttributeString( "Statut", boutPair.Item1.Score2.VDScore.Substring( 0, 1 ) );
                    }

                    m_writer.WriteEndElement( );

                    // Pool matches get penalty and passivity cards when requested, but never video
                    // appeals. The cards are nested inside the Match because it is closed after
                    // them.
                    if ( exParams.WriteVideoAppealsAndCards )
                        WritePenaltyCards( boutPair.Item1 );

                    matchNum++;

                    m_writer.WriteEndElement( ); // Match
                }

                // Closes the Poule; the outer TourDePoules is closed once every pool is written.
                m_writer.WriteEndElement( );
            }

            // End of TourDePoules
            m_writer.WriteEndElement( );

            return null;
        }

        /// <summary>
        /// Visit an EliminationRound and write the results to the XML.
        /// </summary>
        public object VisitEliminationRound( EliminationRound er, params object[] args )
        {
            // args comes from the callers in VisitIndividualEvent and VisitTeamEvent: the
            // parameters, the 0-based index among elimination rounds, and the number of
            // elimination rounds. A call without all three fails on these casts.
            ExportFIETournParams exParams = ( ExportFIETournParams ) args[0];
            int elimRoundNum = (int)args[1];
            int numElimRounds = (int)args[2];

            bool isTeamEvent = er.ParentEvent.IsTeam;

            // Only the first elimination round writes the list of entrants into the tableau phase,
            // ahead of its trees; later rounds go straight to their trees.
            if ( elimRoundNum == 0 )
            {
                // Write the final result of the pool round.
                List<FinalResult> finalResults = er.ParentEvent.GetFinalResults( GenderMix.Mixed )?.ToList();
                List<Competitor> allFencers = ( from sc in er.SeededCompetitors
                                                orderby sc.ToString()
                                                select sc ).ToList();
                // This round's seeding supplies RangInitial below, even though the local variable
                // there is named poolSeed.
                List<Tuple<Competitor, Seed, WDXReason?, bool>> elimSeedings = er.GetSeeding().ToList();

                foreach ( Competitor comp in allFencers )
                {
                    var elimSeed = er.GetSeed( comp );

                    if ( !elimSeed.DidNotFinish )
                    {
                        // The withdrawal reason may come from any round of the event, not just
                        // this one.
                        WDXReason? wdc = er.ParentEvent.GetWDXReasonInAnyRound( comp );

                        bool? wdForfeit = null;

                        // The forfeit flag is only looked up when this round's number is above 1.
                        // In round 1 it stays null, so a scratch there is written as DNS or F.
                        if ( er.RoundNum > 1 && wdc.HasValue && wdc.Value == WDXReason.ScratchNoShow )
                        {
                            foreach ( Round r in er.ParentEvent.Rounds )
                            {
                                if ( r.RoundType == RoundType.Elimination )
                                {
                                    EliminationRound er2 = ( EliminationRound ) r;
                                    if ( er2.WithdrawInfo.ContainsKey( comp ) )
                                    {
                                        wdForfeit = er2.WithdrawInfo[comp].FIEForfeit;
                                        break;
                                    }
                                }
                            }
                        }

                        // Null when the competitor is not in this round's seeding; then nothing is
                        // written for it.
                        var elimSeeding = elimSeedings.SingleOrDefault(s => s.Item1 == comp);

                        if (elimSeeding != null)
                        {
                            Seed poolSeed = elimSeeding.Item2;

                            if (!poolSeed.DidNotFinish)
                            {
                                Seed? realPoolSeed = elimSeeding.Item2;

                                // Only write out Tireurs for exempts or if they fenced in this round
                                // (don't write for people who fenced in a previous round but don't fence in this one)
                                if ( elimSeed.Value <= er.NumByes || er.FencedThisRound.Contains( comp ) )
                                {
                                    if ( isTeamEvent )
                                    {
                                        // Teams are referenced by comp.ID, matching the ID written
                                        // on their Equipe element in WriteTeams.
                                        m_writer.WriteStartElement( "Equipe" );
                                        m_writer.WriteAttributeString( "REF", comp.ID.ToString( ) );
                                    }
                                    else
                                    {
                                        m_writer.WriteStartElement( "Tireur" );
                                        m_writer.WriteAttributeString( "REF", GetPersonID(comp.EventFencers.First().Fencer).ToString( ) );
                                    }

                                    m_writer.WriteAttributeString( "RangInitial", realPoolSeed.Value.Value.ToString( ) );

                                    if ( finalResults != null )
                                    {
                                        // FinalPlace.Value throws if a final result has no place.
                                        // SingleOrDefault throws if a competitor has two final
                                        // results.
                                        FinalResult fr = finalResults.SingleOrDefault(fr2 => fr2.Competitor == comp);
                                        if (fr != null)
                                            m_writer.WriteAttributeString( "RangFinal", fr.FinalPlace.Value.ToString() );
                                    }

                                    // Default as elsewhere: empty, so no Statut, in the new
                                    // format, and "N" in the classic one.
                                    string statusStr = exParams.NewXmlVersion ? "" : "N";

                                    if ( wdc.HasValue && wdc.Value == WDXReason.MedicalWithdraw )
                                    {
                                        statusStr = exParams.NewXmlVersion ? "MED" : "A"; // Absent
                                    }
                                    else if ( wdc.HasValue && wdc.Value == WDXReason.ScratchNoShow && wdForfeit == false )
                                    {
                                        statusStr = exParams.NewXmlVersion ? "DNF" : "A"; // Absent
                                    }
                                    else if ( wdc.HasValue && wdc.Value == WDXReason.ScratchNoShow )
                                    {
                                        statusStr = exParams.NewXmlVersion ? "DNS" : "F"; // No Scratch / Forfait
                                    }
                                    else if ( wdc.HasValue && wdc.Value == WDXReason.Exclude )
                                    {
                                        statusStr = exParams.NewXmlVersion ? "EXC" : "E"; // Excluded / Exclus
                                    }

                                    if ( !string.IsNullOrEmpty( statusStr ) )
                                        m_writer.WriteAttributeString( "Statut", statusStr );

                                    m_writer.WriteEndElement( );
                                }
                            }
                        }
                    }
                }
            }

            // Each elimination structure has its own layout of SuiteDeTableaux elements. Types not
            // listed here write no trees.
            switch ( er.ElimRoundType )
            {
                case EliminationType.SingleElim:
                    WriteSingleElimTree( exParams, er, elimRoundNum, numElimRounds );
                    break;
                case EliminationType.APF16:
                    WriteAPF16Tree( exParams, er );
                    break;
                case EliminationType.APF8:
                    WriteAPF8Tree( exParams, er );
                    break;
                case EliminationType.Rep64:
                    WriteRep64Tree( exParams, er );
                    break;
                case EliminationType.Rep32:
                    WriteRep32Tree( exParams, er );
                    break;
                case EliminationType.Rep16:
                    WriteRep16Tree( exParams, er );
                    break;
            }

            return null;
        }

        private void WriteSingleElimTree( ExportFIETournParams exParams, EliminationRound er, int elimRoundNum, int numElimRounds )
        {
            // Each tree of the round becomes one SuiteDeTableaux, for example the main tree and a
            // third-place tree.
            foreach ( EliminationTree tree in er.Trees )
            {
                m_writer.WriteStartElement( "SuiteDeTableaux" );

                // Suite letters are chosen by elimRoundNum + TreeNum. Example: round index 0 with
                // trees 0 and 1 gives A and B. Round index 1, tree 0, gives B with next letter C.
                // The sum must stay at or below 7, because nextLetter reads one position further
                // and Substring throws past the ninth letter.
                string letter = "ABCDEFGHI".Substring( elimRoundNum + tree.TreeNum, 1 );
                string nextLetter = "ABCDEFGHI".Substring( elimRoundNum + tree.TreeNum + 1, 1 );

                m_writer.WriteAttributeString( "ID", "SuiteTab_" + letter );
                m_writer.WriteAttributeString( "NbDeTableaux", tree.NumTables.ToString( ) );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", letter );

                // Qualifiers are routed to the next letter's suite only when another elimination
                // round follows.
                if ( elimRoundNum < numElimRounds - 1 )
                {
                    m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_" + nextLetter );
                }

                // With several elimination rounds, the first is titled a preliminary tableau
                // showing its bye count. Later rounds, or a lone round, title tree 0 as the main
                // tableau of the first tree's size and any other tree as the third-place match.
                if ( numElimRounds > 1 && elimRoundNum == 0 )
                {
                    m_writer.WriteAttributeString( "Titre", string.Format( "Preliminary tableau with {0} exemptions", er.NumByes ) );
                }
                else if ( numElimRounds == 1 || elimRoundNum > 0 )
                {
                    if ( tree.TreeNum == 0 )
                    {
                        m_writer.WriteAttributeString( "Titre", string.Format( "Main tableau of {0}", er.Trees.First().TreeSize ) );
                    }
                    else
                    {
                        m_writer.WriteAttributeString( "Titre", "Match pour la 3e place" );
                    }
                }

                // Write out the final rounds.
                foreach ( TreeTable tt in tree.Tables )
                {
                    string tableName;

                    string loserDest = null;

                    // A table of 4 in a tree that runs to first place is the semi-finals. When the
                    // round has exactly two trees, semi-final losers go to the next letter's
                    // suite, which is the third-place tree when that tree follows directly.
                    if ( tt.TableSize == 4 && tree.IsDeTo1 )
                    {
                        tableName = "Semi-finals";

                        if ( er.Trees.Count( ) == 2 )
                            loserDest = "SuiteTab_" + nextLetter;
                    }
                    else if ( tt.TableSize == 2 && tree.IsDeTo1 )
                    {
                        // A table of 2 in such a tree is the final in tree 0 and the third-place
                        // bout in any other tree.
                        tableName = tree.TreeNum == 0 ? "Final" : "Third place";
                    }
                    else
                    {
                        // Every other table is named by size, for example "Tableau of 16".
                        tableName = "Tableau of " + tt.TableSize.ToString( );
                    }

                    WriteTreeTable( exParams, tt, letter, tableName, loserDest, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }
        }

        private void WriteAPF16Tree( ExportFIETournParams exParams, EliminationRound er )
        {
            // The cast relies on ElimRoundType matching the behavior type; any other behavior
            // throws InvalidCastException here.
            AllPlacesFenced16 behavior = ( AllPlacesFenced16 ) er.Behavior;

            // Suite A is the main tableau. Its losers are routed by table size to the
            // classification suites written after it, in letter order A to H.
            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_A" );
            m_writer.WriteAttributeString( "Titre", "Tableau principal" );
            m_writer.WriteAttributeString( "NbDeTableaux", behavior.TreeABCD.NumTables.ToString( ) );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "A" );

            foreach ( TreeTable tt in behavior.TreeABCD.Tables )
            {
                string tableName;
                if ( tt.TableSize == 4 )
                    tableName = "Semi-finals";
                else if ( tt.TableSize == 2 )
                    tableName = "Final";
                else
                    tableName = "Tableau de " + tt.TableSize;

                string loserDest = null;

                // Routing of losers: the table of 16 sends them to B for places 9–16, the table of
                // 8 to F for places 5–8, and the semi-finals to H for third place.
                if ( tt.TableSize == 16 )
                    loserDest = "SuiteTab_B";
                else if ( tt.TableSize == 8 )
                    loserDest = "SuiteTab_F";
                else if ( tt.TableSize == 4 )
                    loserDest = "SuiteTab_H";

                WriteTreeTable( exParams, tt, "A", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            // Suite B, for places 9–16, always declares three tables, filled from TreeEFG.
            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_B" );
            m_writer.WriteAttributeString( "Titre", "Tableau pour la 9e place" );
            m_writer.WriteAttributeString( "NbDeTableaux", "3" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "B" );

            foreach ( TreeTable tt in behavior.TreeEFG.Tables )
            {
                string tableName;
                if ( tt.TableSize == 8 )
                    tableName = "Tableau 9-16 de 8";
                else if ( tt.TableSize == 4 )
                    tableName = "Tableau 9-16 de 4";
                else
                    tableName = "9e place";

                string loserDest = null;

                // Losers of B's table of 8 go to C only when the places 13–16 tree exists. Losers
                // of its table of 4 go to E only when the 11th-place tree exists; otherwise no
                // destination is written.
                if ( tt.TableSize == 8 && behavior.TreeMN != null )
                    loserDest = "SuiteTab_C";
                else if ( tt.TableSize == 4 && behavior.TreeL != null )
                    loserDest = "SuiteTab_E";

                WriteTreeTable( exParams, tt, "B", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            // Suite C, for places 13–16, is written only when TreeMN exists; losers of its table
            // of 4 are sent to D.
            if ( behavior.TreeMN != null )
            {
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_C" );
                m_writer.WriteAttributeString( "Titre", "Tableau pour la 13e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "2" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "C" );

                foreach ( TreeTable tt in behavior.TreeMN.Tables )
                {
                    string tableName;
                    if ( tt.TableSize == 4 )
                        tableName = "Tableau 13-16 de 4";
                    else
                        tableName = "13e place";

                    string loserDest = null;

                    if ( tt.TableSize == 4 )
                        loserDest = "SuiteTab_D";

                    WriteTreeTable( exParams, tt, "C", tableName, loserDest, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }

            // Suite D, the 15th-place bout, is written only when TreeO exists.
            if ( behavior.TreeO != null )
            {
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_D" );
                m_writer.WriteAttributeString( "Titre", "Match pour la 15e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "1" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "D" );

                foreach ( TreeTable tt in behavior.TreeO.Tables )
                {
                    WriteTreeTable( exParams, tt, "D", "15e place", null, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }

            // Suite E, the 11th-place bout, is written only when TreeL exists; B routes its
            // table-of-4 losers here under the same condition.
            if ( behavior.TreeL != null )
            {
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_E" );
                m_writer.WriteAttributeString( "Titre", "Match pour la 11e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "1" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "E" );

                foreach ( TreeTable tt in behavior.TreeL.Tables )
                {
                    WriteTreeTable( exParams, tt, "E", "11e place", null, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }

            // Suite F, for places 5–8, is always written from TreeIJ; losers of its table of 4 go
            // to G when the 7th-place tree exists.
            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_F" );
            m_writer.WriteAttributeString( "Titre", "Tableau pour la 5e place" );
            m_writer.WriteAttributeString( "NbDeTableaux", "2" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "F" );

            foreach ( TreeTable tt in behavior.TreeIJ.Tables )
            {
                string tableName;
                if ( tt.TableSize == 4 )
                    tableName = "Tableau 5-8 de 4";
                else
                    tableName = "5e place";

                string loserDest = null;

                if ( tt.TableSize == 4 && behavior.TreeK != null )
                    loserDest = "SuiteTab_G";

                WriteTreeTable( exParams, tt, "F", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            // Suite G, the 7th-place bout, is written only when TreeK exists.
            if ( behavior.TreeK != null )
            {
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_G" );
                m_writer.WriteAttributeString( "Titre", "Match pour la 7e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "1" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "G" );

                foreach ( TreeTable tt in behavior.TreeK.Tables )
                {
                    WriteTreeTable( exParams, tt, "G", "7e place", null, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }

            // Suite H, the third-place bout, is always written, because A's semi-final losers are
            // always routed here.
            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_H" );
            m_writer.WriteAttributeString( "Titre", "Match pour la 3e place" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "H" );

            foreach ( TreeTable tt in behavior.TreeH.Tables )
            {
                WriteTreeTable( exParams, tt, "H", "3e place", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );
        }

        private void WriteAPF8Tree( ExportFIETournParams exParams, EliminationRound er )
        {
            // Same pattern as WriteAPF16Tree, cut down to eight places: A is the main tableau, B
            // holds places 5–8, C the 7th place and D the 3rd place.
            AllPlacesFenced8 behavior = ( AllPlacesFenced8 ) er.Behavior;

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_A" );
            m_writer.WriteAttributeString( "Titre", "Tableau principal" );
            m_writer.WriteAttributeString( "NbDeTableaux", behavior.TreeABC.NumTables.ToString( ) );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "A" );

            foreach ( TreeTable tt in behavior.TreeABC.Tables )
            {
                string tableName;
                if ( tt.TableSize == 4 )
                    tableName = "Semi-finals";
                else if ( tt.TableSize == 2 )
                    tableName = "Final";
                else
                    tableName = "Tableau de " + tt.TableSize;

                string loserDest = null;

                // Losers of A's table of 8 go to B and semi-final losers go to D; any other table
                // size writes no loser destination.
                if ( tt.TableSize == 8 )
                    loserDest = "SuiteTab_B";
                else if ( tt.TableSize == 4 )
                    loserDest = "SuiteTab_D";

                WriteTreeTable( exParams, tt, "A", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_B" );
            m_writer.WriteAttributeString( "Titre", "Tableau pour la 5e place" );
            m_writer.WriteAttributeString( "NbDeTableaux", "2" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "B" );

            foreach ( TreeTable tt in behavior.TreeDE.Tables )
            {
                string tableName;
                if ( tt.TableSize == 4 )
                    tableName = "Tableau 5-8 de 4";
                else
                    tableName = "5e place";

                string loserDest = null;

                // Losers of B's table of 4 go to C only when TreeG exists, matching the condition
                // that writes suite C.
                if ( tt.TableSize == 4 && behavior.TreeG != null )
                    loserDest = "SuiteTab_C";

                WriteTreeTable( exParams, tt, "B", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            if ( behavior.TreeG != null )
            {
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_C" );
                m_writer.WriteAttributeString( "Titre", "Match pour la 7e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "1" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "C" );

                foreach ( TreeTable tt in behavior.TreeG.Tables )
                {
                    WriteTreeTable( exParams, tt, "C", "7e place", null, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }

            // Suite D, the third-place bout, is always written from TreeF.
            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_D" );
            m_writer.WriteAttributeString( "Titre", "Match pour la 3e place" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "D" );

            foreach ( TreeTable tt in behavior.TreeF.Tables )
            {
                WriteTreeTable( exParams, tt, "D", "3e place", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );
        }

        private void WriteRep64Tree( ExportFIETournParams exParams, EliminationRound er )
        {
            Repechage64 behavior = ( Repechage64 ) er.Behavior;

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_A" );
            m_writer.WriteAttributeString( "Titre", "Tableau principal" );
            m_writer.WriteAttributeString( "NbDeTableaux", behavior.TreeAB.NumTables.ToString( ) );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "A" );

            // Qualifiers from the main tableau go on to suite D, the tableau of 32.
            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_D" );

            foreach ( TreeTable tt in behavior.TreeAB.Tables )
            {
                string loserDest = null;

                // Losers of the table of 64 go to B and losers of the table of 32 go to C.
                if ( tt.TableSize == 64 )
                    loserDest = "SuiteTab_B";
                else if ( tt.TableSize == 32 )
                    loserDest = "SuiteTab_C";

                WriteTreeTable( exParams, tt, "A", "Tableau de " + tt.TableSize, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_B" );
            m_writer.WriteAttributeString( "Titre", "Tableau des battus du tableau de 64" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "B" );

            // Suite B is filled from TreeC, so the tree names do not follow the suite letters; its
            // qualifiers continue into C.
            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_C" );

            foreach ( TreeTable tt in behavior.TreeC.Tables )
            {
                WriteTreeTable( exParams, tt, "B", "Tableau Repechage T64 1/2", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_C" );
            m_writer.WriteAttributeString( "Titre", "Tableau des battus du tableau de 32" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "C" );

            // Suite C is filled from TreeD and sends its qualifiers to D.
            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_D" );

            foreach ( TreeTable tt in behavior.TreeD.Tables )
            {
                WriteTreeTable( exParams, tt, "C", "Tableau Repechage T64 2/2", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_D" );
            m_writer.WriteAttributeString( "Titre", "Tableau de 32" );
            m_writer.WriteAttributeString( "NbDeTableaux", "3" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "D" );

            // Suite D's qualifiers go to the final suite H.
            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_H" );

            foreach ( TreeTable tt in behavior.TreeEFG.Tables )
            {
                string loserDest = null;

                // D's losers are routed by table size: 32 to E, 16 to F and 8 to G.
                if ( tt.TableSize == 32 )
                    loserDest = "SuiteTab_E";
                else if ( tt.TableSize == 16 )
                    loserDest = "SuiteTab_F";
                else if ( tt.TableSize == 8 )
                    loserDest = "SuiteTab_G";

                WriteTreeTable( exParams, tt, "D", "Tableau de " + tt.TableSize, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_E" );
            m_writer.WriteAttributeString( "Titre", "Tableau des battus du tableau de 32" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "E" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_F" );

            // Suite E is filled from TreeH and passes its qualifiers to F.
            foreach ( TreeTable tt in behavior.TreeH.Tables )
            {
                WriteTreeTable( exParams, tt, "E", "Tableau Repechage T32 1/4", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_F" );
            m_writer.WriteAttributeString( "Titre", "Tableau des battus du tableau de 16" );
            m_writer.WriteAttributeString( "NbDeTableaux", "2" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "F" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_G" );

            foreach ( TreeTable tt in behavior.TreeIJ.Tables )
            {
                // F's two tables are titled by size: the table of 16 is part 2/4 of the repechage
                // and any other size is part 3/4.
                WriteTreeTable( exParams, tt, "F", "Tableaux Repechage T32 " + ( ( tt.TableSize == 16 ) ? "2/4" : "3/4" ), null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_G" );
            m_writer.WriteAttributeString( "Titre", "Tableau des battus du tableau de 8" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "G" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_H" );

            // Suite G is filled from TreeK and passes its qualifiers to H.
            foreach ( TreeTable tt in behavior.TreeK.Tables )
            {
                WriteTreeTable( exParams, tt, "G", "Tableau Repechage T32 4/4", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_H" );
            m_writer.WriteAttributeString( "Titre", "Tableau final" );
            m_writer.WriteAttributeString( "NbDeTableaux", "3" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "H" );

            foreach ( TreeTable tt in behavior.TreeLMN.Tables )
            {
                string tableName;

                // Final tableau names: 8 is the final tableau of 8, 4 is the semi-finals, and any
                // other size is named Final.
                if ( tt.TableSize == 8 )
                    tableName = "Tableau final de 8";
                else if ( tt.TableSize == 4 )
                    tableName = "Semi-finals";
                else
                    tableName = "Final";

                string loserDest = null;

                if ( tt.TableSize == 4 && behavior.FenceOffTree != null )
                    loserDest = "SuiteTab_I";

                WriteTreeTable( exParams, tt, "H", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            if ( behavior.FenceOffTree != null )
            {
                // "Fence off" tree
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_I" );
                m_writer.WriteAttributeString( "Titre", "Match pour la 3e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "1" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "I" );

                foreach ( TreeTable tt in behavior.FenceOffTree.Tables )
                {
                    WriteTreeTable( exParams, tt, "I", "3e place", null, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }
        }

        private void WriteRep32Tree( ExportFIETournParams exParams, EliminationRound er )
        {
            // Same shape as the 64 version, one level smaller. A runs from 32 down to the
            // qualifiers. B, C and D hold the repechage, E is the final tableau, and F is the
            // optional third-place bout.
            Repechage32 behavior = ( Repechage32 ) er.Behavior;

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_A" );
            m_writer.WriteAttributeString( "Titre", "Tableau principal" );
            m_writer.WriteAttributeString( "NbDeTableaux", behavior.TreeABC.NumTables.ToString( ) );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "A" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_E" );

            foreach ( TreeTable tt in behavior.TreeABC.Tables )
            {
                string loserDest = null;

                // A's losers are routed by table size: 32 to B, 16 to C and 8 to D.
                if ( tt.TableSize == 32 )
                    loserDest = "SuiteTab_B";
                else if ( tt.TableSize == 16 )
                    loserDest = "SuiteTab_C";
                else if ( tt.TableSize == 8 )
                    loserDest = "SuiteTab_D";

                WriteTreeTable( exParams, tt, "A", "Tableau de " + tt.TableSize, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_B" );
            m_writer.WriteAttributeString( "Titre", "Tableau des battus du tableau de 32" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "B" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_C" );

            // Suite B is filled from TreeD and feeds its qualifiers into C.
            foreach ( TreeTable tt in behavior.TreeD.Tables )
            {
                WriteTreeTable( exParams, tt, "B", "Tableau des battus du tableau de 32", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_C" );
            m_writer.WriteAttributeString( "Titre", "Tableaux E-F" );
            m_writer.WriteAttributeString( "NbDeTableaux", "2" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "C" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_D" );

            // Suite C holds the two E-F tables, titled by size, and feeds D.
            foreach ( TreeTable tt in behavior.TreeEF.Tables )
            {
                WriteTreeTable( exParams, tt, "C", "Tableaux E-F de " + tt.TableSize, null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_D" );
            m_writer.WriteAttributeString( "Titre", "Tableau G" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "D" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_E" );

            // Suite D is filled from TreeG and feeds the final suite E.
            foreach ( TreeTable tt in behavior.TreeG.Tables )
            {
                WriteTreeTable( exParams, tt, "D", "Tableau G", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_E" );
            m_writer.WriteAttributeString( "Titre", "Tableau final" );
            m_writer.WriteAttributeString( "NbDeTableaux", "3" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "E" );

            foreach ( TreeTable tt in behavior.TreeHIJ.Tables )
            {
                string tableName;

                if ( tt.TableSize == 8 )
                    tableName = "Tableau final de 8";
                else if ( tt.TableSize == 4 )
                    tableName = "Semi-finals";
                else
                    tableName = "Final";

                string loserDest = null;

                // Semi-final losers go to F only when a fence-off tree exists, which is also the
                // condition for writing suite F.
                if ( tt.TableSize == 4 && behavior.FenceOffTree != null )
                    loserDest = "SuiteTab_F";

                WriteTreeTable( exParams, tt, "E", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            if ( behavior.FenceOffTree != null )
            {
                // "Fence off" tree
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_F" );
                m_writer.WriteAttributeString( "Titre", "Match pour la 3e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "1" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "F" );

                foreach ( TreeTable tt in behavior.FenceOffTree.Tables )
                {
                    WriteTreeTable( exParams, tt, "F", "3e place", null, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }
        }

        private void WriteRep16Tree( ExportFIETournParams exParams, EliminationRound er )
        {
            // The smallest repechage layout: A is the main tableau. B and C take losers from the
            // tables of 16 and 8. D is the final tableau, and E is the optional third-place bout.
            Repechage16 behavior = ( Repechage16 ) er.Behavior;

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_A" );
            m_writer.WriteAttributeString( "Titre", "Tableau principal" );
            m_writer.WriteAttributeString( "NbDeTableaux", behavior.TreeAB.NumTables.ToString( ) );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "A" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_D" );

            foreach ( TreeTable tt in behavior.TreeAB.Tables )
            {
                string loserDest = null;

                // Losers of the table of 16 go to B and losers of the table of 8 go to C.
                if ( tt.TableSize == 16 )
                    loserDest = "SuiteTab_B";
                else if ( tt.TableSize == 8 )
                    loserDest = "SuiteTab_C";

                WriteTreeTable( exParams, tt, "A", "Tableau de " + tt.TableSize, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_B" );
            m_writer.WriteAttributeString( "Titre", "Tableau des battus du tableau de 16" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "B" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_C" );

            // Suite B is filled from TreeC and feeds C, whose TreeD qualifiers then go to D.
            foreach ( TreeTable tt in behavior.TreeC.Tables )
            {
                WriteTreeTable( exParams, tt, "B", "Tableau des battus du tableau de 16", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_C" );
            m_writer.WriteAttributeString( "Titre", "Tableau D" );
            m_writer.WriteAttributeString( "NbDeTableaux", "1" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "C" );

            m_writer.WriteAttributeString( "DestinationDesQualifies", "SuiteTab_D" );

            foreach ( TreeTable tt in behavior.TreeD.Tables )
            {
                WriteTreeTable( exParams, tt, "C", "Tableau D de 8", null, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            m_writer.WriteStartElement( "SuiteDeTableaux" );
            m_writer.WriteAttributeString( "ID", "SuiteTab_D" );
            m_writer.WriteAttributeString( "Titre", "Tableau final" );
            m_writer.WriteAttributeString( "NbDeTableaux", "3" );

            if ( exParams.NewXmlVersion )
                m_writer.WriteAttributeString( "Lettre", "D" );

            foreach ( TreeTable tt in behavior.TreeEFG.Tables )
            {
                string tableName;

                if ( tt.TableSize == 8 )
                    tableName = "Tableau final de 8";
                else if ( tt.TableSize == 4 )
                    tableName = "Semi-finals";
                else
                    tableName = "Final";

                string loserDest = null;

                // Semi-final losers are routed to E only when a fence-off tree exists.
                if ( tt.TableSize == 4 && behavior.FenceOffTree != null )
                    loserDest = "SuiteTab_E";

                WriteTreeTable( exParams, tt, "D", tableName, loserDest, er.ParentEvent.IsTeam );
            }

            m_writer.WriteEndElement( );

            if ( behavior.FenceOffTree != null )
            {
                // "Fence off" tree
                m_writer.WriteStartElement( "SuiteDeTableaux" );
                m_writer.WriteAttributeString( "ID", "SuiteTab_E" );
                m_writer.WriteAttributeString( "Titre", "Match pour la 3e place" );
                m_writer.WriteAttributeString( "NbDeTableaux", "1" );

                if ( exParams.NewXmlVersion )
                    m_writer.WriteAttributeString( "Lettre", "E" );

                foreach ( TreeTable tt in behavior.FenceOffTree.Tables )
                {
                    WriteTreeTable( exParams, tt, "E", "3e place", null, er.ParentEvent.IsTeam );
                }

                m_writer.WriteEndElement( );
            }
        }

        private void WriteTreeTable( ExportFIETournParams exParams, TreeTable tt, string letter, string tableName, string loserDest, bool bIsTeam )
        {
            m_writer.WriteStartElement( "Tableau" );
            // Table IDs are the suite letter plus the table size; for example, the table of 64 in
            // suite A is "A64" and the table of 8 in suite B is "B8".
            m_writer.WriteAttributeString( "ID", letter + tt.TableSize );
            m_writer.WriteAttributeString( "Titre", tableName );
            m_writer.WriteAttributeString( "Taille", tt.TableSize.ToString( ) );

            // DestinationDesElimines is written only for tables whose losers continue in another
            // suite.
            if ( !string.IsNullOrEmpty( loserDest ) )
                m_writer.WriteAttributeString( "DestinationDesElimines", loserDest );

            foreach ( EliminationBout bout in tt.Bouts )
            {
                // A bout with a bye on either side is left out completely, so match IDs in the
                // output can have gaps.
                if ( !bout.TopBye && !bout.BottomBye )
                {
                    m_writer.WriteStartElement( "Match" );
                    // Match IDs are the bout's 0-based BoutIndex plus one.
                    m_writer.WriteAttributeString( "ID", ( bout.BoutIndex + 1 ).ToString( ) );

                    if ( bout.StartTime.HasValue )
                    {
                        // As with pools, the new format writes the time as Heure. The classic
                        // format puts the same "HH:mm" value into Date.
                        if ( exParams.NewXmlVersion )
                            m_writer.WriteAttributeString( "Heure", bout.StartTime.Value.ToString( "HH:mm" ) );
                        else
                            m_writer.WriteAttributeString( "Date", bout.StartTime.Value.ToString( "HH:mm" ) );
                    }

                    if ( !string.IsNullOrEmpty( bout.StripNum ) )
                        m_writer.WriteAttributeString( "Piste", bout.StripNum );

                    // Individual bouts label up to four referees with roles P, V, A and A in slot
                    // order; team bouts write the same references without a Role.
                    if ( bout.Referee1 != null )
                    {
                        m_writer.WriteStartElement( "Arbitre" );
                        m_writer.WriteAttributeString( "REF", GetPersonID(bout.Referee1.Person).ToString( ) );
                        if ( !bIsTeam )
                            m_writer.WriteAttributeString( "Role", "P" ); // Primary referee
                        m_writer.WriteEndElement( );
                    }

                    if ( bout.Referee2 != null )
                    {
                        m_writer.WriteStartElement( "Arbitre" );
                        m_writer.WriteAttributeString( "REF", GetPersonID(bout.Referee2.Person).ToString( ) );
                        if ( !bIsTeam )
                            m_writer.WriteAttributeString( "Role", "V" ); // Secondary referee
                        m_writer.WriteEndElement( );
                    }

                    if ( bout.Referee3 != null )
                    {
                        m_writer.WriteStartElement( "Arbitre" );
                        m_writer.WriteAttributeString( "REF", GetPersonID(bout.Referee3.Person).ToString( ) );
                        if ( !bIsTeam )
                            m_writer.WriteAttributeString( "Role", "A" ); // Assistant referee
                        m_writer.WriteEndElement( );
                    }

                    if ( bout.Referee4 != null )
                    {
                        m_writer.WriteStartElement( "Arbitre" );
                        m_writer.WriteAttributeString( "REF", GetPersonID(bout.Referee4.Person).ToString( ) );
                        if ( !bIsTeam )
                            m_writer.WriteAttributeString( "Role", "A" ); // Assistant referee
                        m_writer.WriteEndElement( );
                    }

                    // Both sides are written before any team detail. Each call returns true when
                    // that competitor's withdrawal is recorded against this exact bout.
                    bool writtenIndividual = WriteBoutCompetitor( exParams, bout, bout.Competitor1, bout.Score1, bIsTeam );
                    bool writtenIndividualRight = WriteBoutCompetitor( exParams, bout, bout.Competitor2, bout.Score2, bIsTeam );

                    // Team encounter details are written only when neither team withdrew in this
                    // bout.
                    if ( bIsTeam )
                    {
                        // Only write fencer data for bouts that don't denote team eliminations
                        if ( !writtenIndividual && !writtenIndividualRight )
                        {
                            WriteTeamMatch( bout, exParams );
                        }
                    }

                    // Appeals come before cards, and both stay inside the Match element because it
                    // is closed afterwards.
                    if ( exParams.WriteVideoAppealsAndCards )
                    {
                        WriteBoutVideoAppeals( bout );
                        WritePenaltyCards(bout);
                    }

                    m_writer.WriteEndElement( );
                }
            }

            m_writer.WriteEndElement( );
        }

        private bool WriteBoutCompetitor( ExportFIETournParams exParams, EliminationBout bout, Competitor c, BoutScore score, bool bIsTeam )
        {
            // An empty side still produces an element with empty REF, Score and Statut attributes,
            // and never counts as a withdrawal.
            if ( c == null )
            {
                m_writer.WriteStartElement( bIsTeam ? "Equipe" : "Tireur" );
                m_writer.WriteAttributeString( "REF", "" );
                m_writer.WriteAttributeString( "Score", "" );
                m_writer.WriteAttributeString( "Statut", "" );
                m_writer.WriteEndElement( );
                return false;
            }

            bool passedOut = false;

            ElimWithdrawInfo wdInfo = null;

            // Withdrawal info comes from the round that owns this bout's tree; a competitor
            // without an entry keeps the plain V or D status.
            if ( bout.ParentTable.ParentTree.ParentRound.WithdrawInfo.ContainsKey( c ) )
                wdInfo = bout.ParentTable.ParentTree.ParentRound.WithdrawInfo[c];

            if ( bIsTeam)
            {
                m_writer.WriteStartElement( "Equipe" );
                m_writer.WriteAttributeString( "REF", c.ID.ToString( ) );
            }
            else
            {
                m_writer.WriteStartElement( "Tireur" );
                m_writer.WriteAttributeString( "REF", GetPersonID(c.EventFencers.First().Fencer).ToString( ) );
            }

            // An undetermined score writes empty Score and Statut, and the withdrawal check is
            // skipped, so the method returns false.
            if ( score.Undetermined )
            {
                m_writer.WriteAttributeString( "Score", "" );
                m_writer.WriteAttributeString( "Statut", "" );
            }
            else
            {
                m_writer.WriteAttributeString( "Score", score.Score.ToString( ) );
                string statCode = score.Victory ? "V" : "D";

                // The withdrawal status replaces V or D only for the bout recorded in the info.
                // Example: info with the same table number and BoutNum 3 changes only the bout
                // whose BoutIndex is 3. A matching bout returns true even if the reason fits none
                // of the branches and keeps V or D.
                if ( wdInfo != null && wdInfo.TableNum == bout.ParentTable.TableNum && wdInfo.BoutNum == bout.BoutIndex )
                {
                    if ( wdInfo.Reason == WDXReason.MedicalWithdraw )
                        statCode = exParams.NewXmlVersion ? "MED" : "A"; // Absent
                    else if ( !bIsTeam && wdInfo.Reason == WDXReason.ScratchNoShow && wdInfo.FIEForfeit == false )
                        statCode = exParams.NewXmlVersion ? "DNF" : "A"; // Absent
                    else if ( wdInfo.Reason == WDXReason.ScratchNoShow )
                        statCode = exParams.NewXmlVersion ? "DNS" : "F"; // No Scratch / Forfait
                    else if ( wdInfo.Reason == WDXReason.Exclude )
                        statCode = exParams.NewXmlVersion ? "EXC" : "E"; // Excluded / Exclus

                    passedOut = true;
                }

                m_writer.WriteAttributeString( "Statut", statCode );
            }

            m_writer.WriteEndElement( );

            return passedOut;
        }

        private void WriteTeamMatch( EliminationBout bout, ExportFIETournParams exParams )
        {
            // Nothing is written when the bout has no team match.
            if ( bout.ITeamMatch != null )
            {
                // Encounters are read by 0-based position, but the Assaut ID comes from each
                // encounter's own EncounterNum.
                for ( int encNum = 0; encNum < bout.ITeamMatch.NumEncounters; encNum++ )
                {
                    ITeamEncounter enc = bout.ITeamMatch.GetEncounter( encNum );
                    m_writer.WriteStartElement( "Assaut" );
                    m_writer.WriteAttributeString( "ID", enc.EncounterNum.ToString( ) );

                    m_writer.WriteStartElement( "Tireur" );
                    // The right-hand fencer is written first, then the left. A missing fencer or a
                    // negative score gives an empty attribute; for example, a score of -1 becomes
                    // "".
                    if ( enc.FencerRight == null )
                    {
                        m_writer.WriteAttributeString( "REF", "" );
                        m_writer.WriteAttributeString( "Score", "" );
                    }
                    else
                    {
                        m_writer.WriteAttributeString( "REF", GetPersonID(enc.FencerRight.Fencer).ToString( ) );
                        m_writer.WriteAttributeString( "Score", enc.ScoreRight < 0 ? "" : enc.ScoreRight.ToString( ) );
                    }
                    m_writer.WriteEndElement( );

                    m_writer.WriteStartElement( "Tireur" );
                    if ( enc.FencerLeft == null )
                    {
                        m_writer.WriteAttributeString( "REF", "" );
                        m_writer.WriteAttributeString( "Score", "" );
                    }
                    else
                    {
                        m_writer.WriteAttributeString( "REF", GetPersonID(enc.FencerLeft.Fencer).ToString( ) );
                        m_writer.WriteAttributeString( "Score", enc.ScoreLeft < 0 ? "" : enc.ScoreLeft.ToString( ) );
                    }
                    m_writer.WriteEndElement( );

                    // Cards for an encounter are nested inside its Assaut, because the element is
                    // closed after them.
                    if ( exParams.WriteVideoAppealsAndCards )
                        WritePenaltyCards( enc );

                    m_writer.WriteEndElement( );
                }
            }
        }

        private void WriteBoutVideoAppeals( EliminationBout bout )
        {
            // A null or empty appeal list writes nothing.
            if ( bout.VideoAppeals == null )
                return;

            if ( !bout.VideoAppeals.Any() )
                return;

            // Appeals are sorted by AppealIndex and numbered 1-based from it; for example,
            // AppealIndex 0 becomes Index "1".
            foreach ( VideoAppeal appeal in from v in bout.VideoAppeals
                                            orderby v.AppealIndex
                                            select v )
            {
                m_writer.WriteStartElement( "VideoAppeal" );
                m_writer.WriteAttributeString( "Index", ( appeal.AppealIndex + 1 ).ToString( ) );

                // Score and Time are written only when present; the requester and the three
                // opinions always are, as strings from VideoAppeal's helpers.
                if ( !string.IsNullOrEmpty( appeal.Score ) )
                    m_writer.WriteAttributeString( "Score", appeal.Score );

                if ( !string.IsNullOrEmpty( appeal.Time ) )
                    m_writer.WriteAttributeString( "Time", appeal.Time );

                m_writer.WriteAttributeString( "RequestBy", VideoAppeal.GetRequestorString( appeal.RequestBy ) );
                m_writer.WriteAttributeString( "RefOpinion", VideoAppeal.GetOpinionString( appeal.RefOpinion ) );
                m_writer.WriteAttributeString( "VidOpinion", VideoAppeal.GetOpinionString( appeal.VidOpinion ) );
                m_writer.WriteAttributeString( "FinalDecision", VideoAppeal.GetOpinionString( appeal.FinalDecision ) );

                m_writer.WriteEndElement( );
            }
        }

        private void WritePenaltyCards(Bout bout)
        {
            // A null or empty card list writes nothing.
            if (bout.Cards == null)
                return;

            if (!bout.Cards.Any())
                return;

            // Penalty and passivity cards are numbered as two separate 1-based sequences in
            // CardIndex order; Index is the position in a sequence, not the stored CardIndex.
            // Example: Yellow (CardIndex 0), PYellow (1) and Red (2) give PenaltyCard 1 Yellow,
            // PenaltyCard 2 Red and PassivityCard 1 PYellow.
            int cardIndex = 1;
            // Only these four card types are written as penalty cards; any type in neither array
            // is not written at all.
            CardType[] penalties = new CardType[] { CardType.Yellow, CardType.Red, CardType.Black, CardType.G3Red };

            foreach ( PenaltyCard penCard in from c in bout.Cards
                                             where penalties.Contains( c.Card )
                                             orderby c.CardIndex
                                             select c )
            {
                m_writer.WriteStartElement( "PenaltyCard" );
                m_writer.WriteAttributeString( "Index", cardIndex.ToString() );
                m_writer.WriteAttributeString( "FencerID", GetPersonID(penCard.Fencer).ToString() );
                // Color is the enum member's name as returned by ToString.
                m_writer.WriteAttributeString( "Color", penCard.Card.ToString() );
                m_writer.WriteAttributeString( "Reason", penCard.Reason );
                m_writer.WriteEndElement( );
                cardIndex++;
            }

            // The counter restarts so that passivity cards begin at 1 again.
            cardIndex = 1;
            CardType[] passivities = new CardType[] { CardType.PYellow, CardType.PRed, CardType.PBlack };

            foreach ( PenaltyCard pasCard in from c in bout.Cards
                                             where passivities.Contains( c.Card )
                                             orderby c.CardIndex
                                             select c )
            {
                m_writer.WriteStartElement( "PassivityCard" );
                m_writer.WriteAttributeString( "Index", cardIndex.ToString() );
                m_writer.WriteAttributeString( "FencerID", GetPersonID(pasCard.Fencer).ToString() );
                m_writer.WriteAttributeString( "Color", pasCard.Card.ToString() );
                m_writer.WriteAttributeString( "Reason", pasCard.Reason );
                m_writer.WriteEndElement( );
                cardIndex++;
            }
        }

        /// <summary>
        /// Writes an encounter's cards with the same numbering and filtering as the Bout overload
        /// above.
        /// </summary>
        private void WritePenaltyCards(ITeamEncounter enc)
        {
            if (enc.Cards == null)
                return;

            if (!enc.Cards.Any())
                return;

            int cardIndex = 1;
            CardType[] penalties = new CardType[] { CardType.Yellow, CardType.Red, CardType.Black, CardType.G3Red };

            foreach ( PenaltyCard penCard in (from c in enc.Cards
                                             where penalties.Contains( c.Card )
                                             orderby c.CardIndex
                                             select c) )
            {
                m_writer.WriteStartElement( "PenaltyCard" );
                m_writer.WriteAttributeString( "Index", cardIndex.ToString() );
                m_writer.WriteAttributeString( "FencerID", GetPersonID(penCard.Fencer).ToString() );
                m_writer.WriteAttributeString( "Color", penCard.Card.ToString() );
                m_writer.WriteAttributeString( "Reason", penCard.Reason );
                m_writer.WriteEndElement( );
                cardIndex++;
            }

            cardIndex = 1;
            CardType[] passivities = new CardType[] { CardType.PYellow, CardType.PRed, CardType.PBlack };

            foreach ( PenaltyCard pasCard in from c in enc.Cards
                                             where passivities.Contains( c.Card )
                                             orderby c.CardIndex
                                             select c )
            {
                m_writer.WriteStartElement( "PassivityCard" );
                m_writer.WriteAttributeString( "Index", cardIndex.ToString() );
                m_writer.WriteAttributeString( "FencerID", GetPersonID(pasCard.Fencer).ToString() );
                m_writer.WriteAttributeString( "Color", pasCard.Card.ToString() );
                m_writer.WriteAttributeString( "Reason", pasCard.Reason );
                m_writer.WriteEndElement( );
                cardIndex++;
            }
        }

        /// <summary>
        /// Visit a RegRound and write the results to the XML.
        /// </summary>
        public object VisitRegRound( RegRound rr, params object[] args )
        {
            // Registration rounds write nothing; the event visitors also leave them out of their
            // round lists.
            return null;
        }

        /// <summary>
        /// Visit a ResultsRound and write the results to the XML.
        /// </summary>
        public object VisitResultsRound( ResultsRound rr, params object[] args )
        {
            // Results rounds write nothing either.
            return null;
        }
        #endregion

        /// <summary>
        /// Write a comment in the FTou XML that identifies the ValneTix version that wrote the file.
        /// </summary>
        /// <param name="ver"></param>
        private void WriteFTComment( string ver )
        {
            // The version string is placed after a "v", with a space on each side inside the
            // comment markers.
            m_writer.WriteComment( " Generated by ValneTix v" + ver + " " );
        }

        /// <summary>
        /// Write various event data to the XML.
        /// </summary>
        /// <param name="ev"></param>
        protected void WriteEventInfo( FencingEvent ev, ExportFIETournParams exParams )
        {
            // Any gender mix other than men's or women's is written as "X".
            string gender;
            if ( ev.GenderMix == GenderMix.Mens )
                gender = "M";
            else if ( ev.GenderMix == GenderMix.Womens )
                gender = "F";
            else
                gender = "X";

            // Categorie stays empty when there is no age limit. The four known abbreviations are
            // checked before IsVeteran, so "GRVET" gives "GV" even for a veteran limit, and every
            // other limit gives "U".
            string category = "";

            if ( ev.AgeLimit != null )
            {
                if ( ev.AgeLimit.Abbreviation == "SR" )
                    category = "S";
                else if ( ev.AgeLimit.Abbreviation == "JR" )
                    category = "J";
                else if ( ev.AgeLimit.Abbreviation == "CDT" )
                    category = "C";
                else if ( ev.AgeLimit.Abbreviation == "GRVET" )
                    category = "GV";
                else if ( ev.AgeLimit.IsVeteran )
                    category = "V";
                else
                    category = "U";
            }

            // Stays null for wheelchair values outside these four, and then no Classe attribute is
            // written.
            string wheelchairClass = null;

            switch ( ev.Wheelchair )
            {
                case WheelchairCategory.A:
                    wheelchairClass = "A";
                    break;
                case WheelchairCategory.B:
                    wheelchairClass = "B";
                    break;
                case WheelchairCategory.C:
                    wheelchairClass = "C";
                    break;
                case WheelchairCategory.Combined:
                    wheelchairClass = "Open";
                    break;
            }
            
            // Only the 2019 and 2026 formats carry a Version attribute; other formats, including
            // Classic, write none.
            if (exParams.XmlVersion == XmlVersion.Version2019 )
                m_writer.WriteAttributeString( "Version", "3.3" );

            if ( exParams.XmlVersion == XmlVersion.Version2026 )
                m_writer.WriteAttributeString( "Version", "3.4" );

            // Championnat comes from the tournament's authority, which may differ from the event's
            // own authority used elsewhere.
            m_writer.WriteAttributeString("Championnat", ev.ParentTournament.Authority.Abbreviation);
            m_writer.WriteAttributeString( "ID", 
                ev.ExternalID
            );
            m_writer.WriteAttributeString( "Annee", exParams.Season );
            // Arme is the first letter of the weapon enum's name, so Foil gives "F", Epee "E" and
            // Saber "S".
            m_writer.WriteAttributeString( "Arme", ev.Weapon.ToString().Substring(0, 1) );
            m_writer.WriteAttributeString( "Sexe", gender );
            m_writer.WriteAttributeString( "Domaine", exParams.Domain );
            m_writer.WriteAttributeString( "Federation", exParams.HostCountryAbbr );
            if (!string.IsNullOrEmpty(exParams.Organizer))
                m_writer.WriteAttributeString( "Organisateur", exParams.Organizer );

            if ( exParams.NewXmlVersion && !string.IsNullOrEmpty( wheelchairClass ) )
                m_writer.WriteAttributeString( "Classe", wheelchairClass );

            // Categorie is always written, even when empty.
            m_writer.WriteAttributeString( "Categorie", category );
            m_writer.WriteAttributeString( "Date", ev.DateAndTime.ToString( "dd.MM.yyyy" ) );

            if ( exParams.NewXmlVersion )
            {
                // DateDebut and DateFin are written only for two-day events in the new format;
                // Date is always written.
                if ( ev.Day2DateAndTime != null )
                {
                    m_writer.WriteAttributeString( "DateDebut", ev.DateAndTime.ToString( "dd.MM.yyyy" ) );
                    m_writer.WriteAttributeString( "DateFin", ev.Day2DateAndTime.Value.ToString( "dd.MM.yyyy" ) );
                }
            }

            if ( exParams.NewXmlVersion && !string.IsNullOrEmpty( ev.ParentTournament.City ) )
                m_writer.WriteAttributeString( "Lieu", ev.ParentTournament.City );

            m_writer.WriteAttributeString( "TitreLong", exParams.TournamentName );
            // The file's timestamp is the local clock at export time, for example "07.04.2024
            // 18:05".
            m_writer.WriteAttributeString( "DateFichierXML", DateTime.Now.ToString( "dd.MM.yyyy HH:mm" ) );

            if ( !string.IsNullOrEmpty( ev.AltName ) )
                m_writer.WriteAttributeString( "AltName", ev.AltName );

            // Only team events in the new format can carry TypeCompetition: "S" for relay and "V"
            // for veterans' worlds, and other team types write none.
            if ( exParams.NewXmlVersion && ev.IsTeam )
            {

                string typeCompetition = null;
                if ( ev.TeamType == TeamType.Relay )
                    typeCompetition = "S";
                else if ( ev.TeamType == TeamType.VetWorlds )
                    typeCompetition = "V";

                if ( !string.IsNullOrEmpty( typeCompetition ) )
                    m_writer.WriteAttributeString( "TypeCompetition", typeCompetition );
            }
        }

        /// <summary>
        /// Write the list of referees.
        /// </summary>
        private void WriteReferees( FencingEvent ev, XmlVersion xmlVer )
        {
            // The Arbitres list holds every referee used anywhere in the event. These IDs are what
            // the pool and bout Arbitre REF attributes point to.
            m_writer.WriteStartElement( "Arbitres" );

            // Write all referees who are involved in the event somewhere.
            foreach ( Referee rr in from r in ev.GetUsedReferees( )
                                    orderby r.Person.LastName
                                    select r )
            {
                m_writer.WriteStartElement( "Arbitre" );

                Person per = rr.Person;
                m_writer.WriteAttributeString( "ID", GetPersonID(per).ToString( ) );
                m_writer.WriteAttributeString( "Nom", per.LastName.ToUpper( ) );
                m_writer.WriteAttributeString( "Prenom", per.FirstName );
                m_writer.WriteAttributeString( "Sexe", per.IsMale ? "M" : "F" );
                // Nation comes straight from the referee's country abbreviation, without the
                // TrueCountry rule used for fencers.
                m_writer.WriteAttributeString( "Nation", ( rr.Country == null ) ? "" : rr.Country.Abbreviation );

                // As with fencers, Club and Ligue are written only for non-FIE authorities.
                if ( ev.Authority.Abbreviation != "FIE" )
                {
                    m_writer.WriteAttributeString( "Club", ( rr.Club1 == null ) ? "" : rr.Club1.Name );
                    m_writer.WriteAttributeString( "Ligue", ( rr.Division == null ) ? "" : rr.Division.Abbreviation );
                }

                Membership mem = per.GetMembership(ev.Authority);
                if ( mem != null )
                {
                    m_writer.WriteAttributeString( "Licence", mem.MemberNum );
                }

                if ( per.BirthDate.HasValue )
                {
                    m_writer.WriteAttributeString( "DateNaissance", per.BirthDate.Value.ToString( "dd.MM.yyyy" ) );
                }

                // Categorie holds the rating for the event's weapon, or an empty string when the
                // referee has none.
                string ratingStr = "";

                if ( ev.Weapon == Weapon.Foil && rr.FoilRating != null)
                    ratingStr = rr.FoilRating.ToString();
                else if ( ev.Weapon == Weapon.Epee && rr.EpeeRating != null)
                    ratingStr = rr.EpeeRating.ToString();
                else if ( ev.Weapon == Weapon.Saber && rr.SaberRating != null)
                    ratingStr = rr.SaberRating.ToString();

                m_writer.WriteAttributeString( "Categorie", ratingStr );

                // Formats other than Classic also list every rating the referee holds, one
                // attribute per weapon.
                if ( xmlVer != XmlVersion.Classic )
                {
                    if ( rr.FoilRating != null )
                        m_writer.WriteAttributeString( "CategorieFleuret", rr.FoilRating.ToString( ) );

                    if ( rr.EpeeRating != null )
                        m_writer.WriteAttributeString( "CategorieEpee", rr.EpeeRating.ToString( ) );

                    if ( rr.SaberRating != null )
                        m_writer.WriteAttributeString( "CategorieSabre", rr.SaberRating.ToString( ) );
                }

                m_writer.WriteEndElement( );
            }

            // End of referees.
            m_writer.WriteEndElement( );
        }

        /// <summary>
        /// Convert this Fencer, Team or Referee to an ID that FIE Tournament Manager will accept.
        /// Assign an ID if the person is not in the roster.
        /// </summary>
        private long GetPersonID( Person per )
        {
            // Any nonzero FIEID is returned as it is, with no lookup.
            if ( per.FIEID != 0 )
                return per.FIEID;

            // Person has no FIEID in the roster, so give them a negative ID.

            if ( !m_idMap.ContainsKey( per ) )
            {
                // New people get m_nextID, which then moves down. Example: three people without
                // FIE IDs seen in that order get -1, -2 and -3, and the first asks again and
                // receives -1. The numbers depend on call order, so the Tireurs or Equipes list,
                // written first, takes the earliest values.
                m_idMap.Add( per, m_nextID );
                m_nextID--;
            }

            return m_idMap[per];
        }
    }
}
