/*
 * Runs random referee draws for the last elimination bouts (the two semifinals, the final and the
 * bronze bout) and writes the results back to the round. The constructor wraps each existing bout
 * in a BoutRefAssignments that holds its four referee slots. The draw methods, ClearRefs and
 * RecordManualChange work only on those wrappers and on a private list of draw actions. Nothing
 * reaches the bouts or the round until SaveChanges copies the slots into Referee1 to Referee4 and
 * replaces the round's RefDrawActions. Each draw passes SelectedRefs through Randomize, takes up
 * to numRefsToUse of them, and fills each slot through PickReferee, so an empty SelectedRefs
 * leaves every drawn slot null.
 */
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace ValneTix.Presenters {
    public class AssignElimFinalRefsPresenter {

        /// <summary>
        /// The round whose ActiveRoundRefs feed AvailableRefs and whose RefDrawActions list
        /// SaveChanges replaces.
        /// </summary>
        private EliminationRound m_round;
        /// <summary>
        /// Working list of draw actions, filled in the constructor from the round's list. Each draw
        /// method searches it by TableHash, so a repeated draw of the same bouts reuses its entry
        /// instead of adding another.
        /// </summary>
        private List<ElimRefDrawAction> m_drawActions = new List<ElimRefDrawAction>();
        private ElimRefAssignmentSettings m_settings;
        private BoutRefAssignments m_semi1;
        private BoutRefAssignments m_semi2;
        private BoutRefAssignments m_final;
        private BoutRefAssignments m_bronze;
        /// <summary>
        /// Draw counters for the semifinal pair, the final and the bronze bout. Each starts at 1
        /// when its bout already had a referee at construction, goes up by one with each draw of
        /// that group, and is reset to 0 by ClearRefs.
        /// </summary>
        private int m_numSemiDraws;
        private int m_numFinalDraws;
        private int m_numBronzeDraws;
        /// <summary>
        /// Pool that the draw methods take referees from. The same list is passed to every
        /// ElimRefDrawAction that is created, reset or given a group.
        /// </summary>
        private List<Referee> m_selectedRefs = new List<Referee>();
        /// <summary>
        /// Set by any draw that assigns a semifinal, final or bronze slot. No shown code sets it
        /// back to false, ClearRefs included.
        /// </summary>
        private bool m_bDidNewDraw;
        /// <summary>
        /// Holds at most one entry per bout code and referee number; RecordManualChange keeps this
        /// rule.
        /// </summary>
        List<DEFinalRefAssignmentChange> m_manualChanges = new List<DEFinalRefAssignmentChange>();

        public AssignElimFinalRefsPresenter(EliminationRound er, ElimRefAssignmentSettings settings) {
            m_round = er;
            m_settings = settings;

            EliminationBout b;
            // Semifinals may be null or hold fewer than two bouts. ElementAtOrDefault gives null
            // for a missing index, so m_semi1 or m_semi2 then stays null, and every later use
            // checks for that.
            if (settings.TableSet.Semifinals != null) {
                b = settings.TableSet.Semifinals.ElementAtOrDefault(0);
                if (b != null) {
                    m_semi1 = new BoutRefAssignments(b);
                }
                b = settings.TableSet.Semifinals.ElementAtOrDefault(1);
                if (b != null) {
                    m_semi2 = new BoutRefAssignments(b);
                }
            }
            b = settings.TableSet.Final;
            if (b != null) {
                m_final = new BoutRefAssignments(b);
            }
            b = settings.TableSet.Bronze;
            if (b != null) {
                m_bronze = new BoutRefAssignments(b);
            }

            // A bout that already has any referee counts as drawn once, so the counters read 1
            // before any draw here. The two semifinals share one counter.
            if ((m_semi1 != null && m_semi1.AnyRefs) || (m_semi2 != null && m_semi2.AnyRefs)) {
                m_numSemiDraws = 1;
            }
            if (m_final != null && m_final.AnyRefs) {
                m_numFinalDraws = 1;
            }
            if (m_bronze != null && m_bronze.AnyRefs) {
                m_numBronzeDraws = 1;
            }

            // Each of the round's draw actions is passed to the ElimRefDrawAction constructor. The
            // resulting list is what the draw methods search and update, and what SaveChanges
            // writes back.
            foreach (ElimRefDrawAction a in er.RefDrawActions) {
                m_drawActions.Add(new ElimRefDrawAction(a));
            }
        }

        #region Public Members

        public bool SingleSemi {
            get {
                // True when the first semifinal exists and the second does not.
                return m_semi1 != null && m_semi2==null;
            }
        }

        public List<Referee> AvailableRefs {
            get {
                // ToList builds a new list on each call, ordered by last name and then first name.
                return m_round.ActiveRoundRefs.OrderBy(rr => rr.Person.LastName).ThenBy(rr => rr.Person.FirstName).ToList();
            }
        }

        public List<Referee> SelectedRefs {
            get {
                return m_selectedRefs;
            }
            set {
                m_selectedRefs = value;
            }
        }

        public FencingEvent Event {
            get {
                return m_round.ParentEvent;
            }
        }

        public ElimRefAssignmentSettings Settings {
            get {
                return m_settings;
            }
        }

        public BoutRefAssignments Semi1Refs {
            get {
                return m_semi1;
            }
        }

        public BoutRefAssignments Semi2Refs {
            get {
                return m_semi2;
            }
        }

        public BoutRefAssignments FinalRefs {
            get {
                return m_final;
            }
        }

        public BoutRefAssignments BronzeRefs {
            get {
                return m_bronze;
            }
        }

        public int NumSemiDraws {
            get {
                return m_numSemiDraws;
            }
        }

        public int NumFinalDraws {
            get {
                return m_numFinalDraws;
            }
        }

        public int NumBronzeDraws {
            get {
                return m_numBronzeDraws;
            }
        }

        public IEnumerable<DEFinalRefAssignmentChange> ManualRefChanges {
            get {
                return m_manualChanges;
            }
        }

        public bool DidNewDraw {
            get {
                return m_bDidNewDraw;
            }
        }

        public bool GoldAndBronze {
            get {
                // True whenever the table set has a bronze bout, whether or not it has referees.
                return m_bronze != null;
            }
        }

        /// <summary>
        /// Assign semifinal and final refs
        /// </summary>
        public void DoDrawSemiAndFinal(int numRefsToUse, bool bSemisSimul, bool bSemiRefs, bool bSemiVideo, bool bSemiAssist, bool bFinalRef, bool bFinalVideo, bool bFinalAssist, string tsName, 
            bool bFinalRefDifferent, bool bVideoRefDifferent) {
            // The available refs
            List<Referee> availableRefs = m_selectedRefs.Randomize().Take(numRefsToUse).ToList();
            // If numRefsToUse exceeds the pool, Take returns the whole pool; if it is 0, every
            // pick below returns null. index is shared by every PickReferee call in this method,
            // so each pick starts just after the last referee examined and successive slots walk
            // forward through the pool, wrapping at its end.
            int index = 0;

            // Clear the refs being assigned
            if (bSemiRefs) {
                // Slots being redrawn are emptied first because PickReferee rejects any referee
                // already on the bout. Without this, a stale occupant would be kept out of the
                // draw. A slot with no eligible pick also ends up null rather than keeping its old
                // value.
                if (m_semi1 != null) {
                    m_semi1.Referee = null;
                }
                if (m_semi2 != null) {
                    m_semi2.Referee = null;
                }
            }
            if (bSemiVideo) {
                if (m_semi1 != null) {
                    m_semi1.Video = null;
                }
                if (m_semi2 != null) {
                    m_semi2.Video = null;
                }
            }
            if (bSemiAssist) {
                if (m_semi1 != null) {
                    m_semi1.Assist1 = null;
                    m_semi1.Assist2 = null;
                }
                if (m_semi2 != null) {
                    m_semi2.Assist1 = null;
                    m_semi2.Assist2 = null;
                }
            }
            if (m_final!=null) {
                if (bFinalRef) {
                    m_final.Referee = null;
                }
                if (bFinalVideo) {
                    m_final.Video = null;
                }
                if (bFinalAssist) {
                    m_final.Assist1 = null;
                    m_final.Assist2 = null;
                }
            }

            // Draw semifinal refs
            if (bSemiRefs) {
                // With bSemisSimul, the other semifinal is passed as simulBout, so no referee
                // lands on both semis; without it the semis may share referees. Picks run
                // referees, then video, then assistants, with semi1 before semi2 in each step, all
                // advancing the same index.
                if (m_semi1 != null) {
                    m_semi1.Referee = PickReferee(availableRefs, null, m_semi1, bSemisSimul ? m_semi2 : null, ref index);
                }
                if (m_semi2 != null) {
                    m_semi2.Referee = PickReferee(availableRefs, null, m_semi2, bSemisSimul ? m_semi1 : null, ref index);
                }
            }
            if (bSemiVideo) {
                if (m_semi1 != null) {
                    m_semi1.Video = PickReferee(availableRefs, null, m_semi1, bSemisSimul ? m_semi2 : null, ref index);
                }
                if (m_semi2 != null) {
                    m_semi2.Video = PickReferee(availableRefs, null, m_semi2, bSemisSimul ? m_semi1 : null, ref index);
                }
            }
            if (bSemiAssist) {
                if (m_semi1 != null) {
                    m_semi1.Assist1 = PickReferee(availableRefs, null, m_semi1, bSemisSimul ? m_semi2 : null, ref index);
                    m_semi1.Assist2 = PickReferee(availableRefs, null, m_semi1, bSemisSimul ? m_semi2 : null, ref index);
                }
                if (m_semi2 != null) {
                    m_semi2.Assist1 = PickReferee(availableRefs, null, m_semi2, bSemisSimul ? m_semi1 : null, ref index);
                    m_semi2.Assist2 = PickReferee(availableRefs, null, m_semi2, bSemisSimul ? m_semi1 : null, ref index);
                }
            }
            // Drawing any semifinal slot counts as one more semifinal draw, whichever of the three
            // kinds were chosen.
            if (bSemiRefs || bSemiVideo || bSemiAssist) {
                m_numSemiDraws++;
                m_bDidNewDraw = true;
            }

            // Draw final refs
            availableRefs.Randomize();
            // index carries on from the semifinal picks here rather than restarting at 0.
            if (m_final != null) {
                if (bFinalRef) {
                    // refsToOmit collects the semifinal referees only when bFinalRefDifferent is
                    // set, and falls back to null when neither semi has one, which PickReferee
                    // treats as nothing to omit. Example: semis refereed by A and B with the flag
                    // set, so the final referee is the first in the pool from index onward that is
                    // neither A, B nor already on the final.
                    List<Referee> refsToOmit = null;
                    if (bFinalRefDifferent) {
                        refsToOmit = new List<Referee>();
                        if (m_semi1 != null && m_semi1.Referee != null) {
                            refsToOmit.Add(m_semi1.Referee);
                        }
                        if (m_semi2 != null && m_semi2.Referee != null) {
                            refsToOmit.Add(m_semi2.Referee);
                        }
                        if (!refsToOmit.Any()) {
                            refsToOmit = null;
                        }
                    }
                    m_final.Referee = PickReferee(availableRefs, refsToOmit, m_final, null, ref index);
                }
                if (bFinalVideo) {
                    List<Referee> refsToOmit = null;
                    if (bVideoRefDifferent) {
                        refsToOmit = new List<Referee>();
                        if (m_semi1 != null && m_semi1.Video != null) {
                            refsToOmit.Add(m_semi1.Video);
                        }
                        if (m_semi2 != null && m_semi2.Video != null) {
                            refsToOmit.Add(m_semi2.Video);
                        }
                        if (!refsToOmit.Any()) {
                            refsToOmit = null;
                        }
                    }
                    m_final.Video = PickReferee(availableRefs, refsToOmit, m_final, null, ref index);
                }
                if (bFinalAssist) {
                    // Final assistants have no omit list, so they may repeat semifinal referees
                    // but not anyone already on the final.
                    m_final.Assist1 = PickReferee(availableRefs, null, m_final, null, ref index);
                    m_final.Assist2 = PickReferee(availableRefs, null, m_final, null, ref index);
                }
            }
            if (bFinalRef || bFinalVideo || bFinalAssist) {
                m_numFinalDraws++;
                m_bDidNewDraw = true;
            }

            // Assistant slots play no part here: only referee and video choices decide whether a
            // draw action is recorded and what it stores.
            bool bDrawGoldRefs = bSemiRefs || bSemiVideo;
            bool bDrawMedalRefs = bFinalRef || bFinalVideo;
            if (bDrawGoldRefs || bDrawMedalRefs) {
                // The hash covers the semifinal bout IDs when any semi referee or video was drawn,
                // and the final's ID when its referee or video was drawn. A draw action with the
                // same hash is reset and reused; otherwise a new one is appended with the current
                // count as its index.
                string tsHash = GetTableSetHash(bDrawGoldRefs, bDrawMedalRefs, false);
                ElimRefDrawAction draw = m_drawActions.FirstOrDefault(a => a.TableHash == tsHash);
                if (draw == null) {
                    draw = new ElimRefDrawAction(m_round, m_drawActions.Count, tsName, tsHash,
                        bSemiRefs || bFinalRef, bSemiVideo || bFinalVideo,
                        m_selectedRefs, null, null);
                    m_drawActions.Add(draw);
                } else {
                    draw.Reset(bSemiRefs || bFinalRef, bSemiVideo || bFinalVideo,
                        m_selectedRefs, null, null);
                }

                // Holds one DrawnReferees per bout, numbered by its position in dr. A slot not
                // drawn this time is stored as null even if the bout has someone in it. Example:
                // semis and final all drawn gives entries 0, 1 and 2.
                List<DrawnReferees> dr = new List<DrawnReferees>();
                if (bDrawGoldRefs) {
                    if (m_semi1 != null) {
                        dr.Add(new DrawnReferees(dr.Count, m_semi1.Bout.QuickID,
                            (bSemiRefs ? m_semi1.Referee : null),
                            (bSemiVideo ? m_semi1.Video : null)));
                    }
                    if (m_semi2 != null) {
                        dr.Add(new DrawnReferees(dr.Count, m_semi2.Bout.QuickID,
                            (bSemiRefs ? m_semi2.Referee : null),
                            (bSemiVideo ? m_semi2.Video : null)));
                    }
                }
                if (bDrawMedalRefs && m_final != null) {
                    dr.Add(new DrawnReferees(dr.Count, m_final.Bout.QuickID,
                        (bFinalRef ? m_final.Referee : null),
                        (bFinalVideo ? m_final.Video : null)));
                }
                // Every recorded draw is added as group 1 with the current pool.
                draw.AddGroup(1, dr, m_selectedRefs);
            }
        }

        /// <summary>
        /// Assign third place bout refs and final refs
        /// </summary>
        public void DoDrawBronzeAndFinal(int numRefsToUse, bool bSimul, bool bBronzeRef, bool bBronzeRef2, bool bBronzeAssist, bool bFinalRef, bool bFinalRef2, bool bFinalAssist, string tsName,
            bool bFinalRef1Different, bool bFinalRef2Different) {
            // The available refs
            List<Referee> availableRefs = m_selectedRefs.Randomize().Take(numRefsToUse).ToList();
            // Follows DoDrawSemiAndFinal, but the final is paired with the bronze bout. bSimul
            // links the two both ways, with each passed as the other's simulBout.
            int index = 0;

            // Clear the refs being assigned
            if (bBronzeRef && m_bronze != null) {
                // Clearing before picking keeps the old occupants of redrawn slots from being
                // blocked by PickReferee's ContainsRef check, and leaves a slot null when no one
                // is eligible.
                m_bronze.Referee = null;
            }
            if (bBronzeRef2 && m_bronze != null) {
                m_bronze.Video = null;
            }
            if (bBronzeAssist && m_bronze != null) {
                m_bronze.Assist1 = null;
                m_bronze.Assist2 = null;
            }
            if (m_final != null) {
                if (bFinalRef) {
                    m_final.Referee = null;
                }
                if (bFinalRef2) {
                    m_final.Video = null;
                }
                if (bFinalAssist) {
                    m_final.Assist1 = null;
                    m_final.Assist2 = null;
                }
            }

            // Draw third place refs
            if (bBronzeRef && m_bronze != null) {
                // Bronze picks run first, in the order referee, second referee, then assistants,
                // all advancing the same index.
                m_bronze.Referee = PickReferee(availableRefs, null, m_bronze, bSimul ? m_final : null, ref index);
            }
            if (bBronzeRef2 && m_bronze != null) {
                m_bronze.Video = PickReferee(availableRefs, null, m_bronze, bSimul ? m_final : null, ref index);
            }
            if (bBronzeAssist && m_bronze != null) {
                m_bronze.Assist1 = PickReferee(availableRefs, null, m_bronze, bSimul ? m_final : null, ref index);
                m_bronze.Assist2 = PickReferee(availableRefs, null, m_bronze, bSimul ? m_final : null, ref index);
            }
            if (bBronzeRef || bBronzeRef2 || bBronzeAssist) {
                m_numBronzeDraws++;
                m_bDidNewDraw = true;
            }

            // Draw final refs
            availableRefs.Randomize();
            // Unlike the semifinal draw, index restarts at 0, so the final picks start again from
            // the head of the pool.
            index = 0;
            if (m_final != null) {
                if (bFinalRef) {
                    List<Referee> refsToOmit = null;
                    if (bFinalRef1Different) {
                        refsToOmit = new List<Referee>();
                        if (m_bronze != null && m_bronze.Referee != null) {
                            refsToOmit.Add(m_bronze.Referee);
                        }

                        if (!refsToOmit.Any()) {
                            refsToOmit = null;
                        }
                    }
                    // With bSimul, the bronze bout's current referees are excluded through
                    // simulBout as well, so either mechanism can rule out the bronze referee.
                    m_final.Referee = PickReferee(availableRefs, refsToOmit, m_final, bSimul ? m_bronze : null, ref index);
                }
                if (bFinalRef2) {
                    List<Referee> refsToOmit = null;
                    if (bFinalRef2Different) {
                        refsToOmit = new List<Referee>();
                        if (m_bronze != null && m_bronze.Video != null) {
                            refsToOmit.Add(m_bronze.Video);
                        }

                        if (!refsToOmit.Any()) {
                            refsToOmit = null;
                        }
                    }
                    m_final.Video = PickReferee(availableRefs, refsToOmit, m_final, bSimul ? m_bronze : null, ref index);
                }
                if (bFinalAssist) {
                    m_final.Assist1 = PickReferee(availableRefs, null, m_final, bSimul ? m_bronze : null, ref index);
                    m_final.Assist2 = PickReferee(availableRefs, null, m_final, bSimul ? m_bronze : null, ref index);
                }

                // When both final slots were drawn and the final referee matches the bronze
                // referee, the final's referee and video are swapped, putting that person in the
                // Video slot. With a real referee this can only occur when bSimul and
                // bFinalRef1Different are both off. If both Referee slots are null and a video was
                // drawn, the swap moves the video referee into Referee and leaves Video null.
                if (bFinalRef && bFinalRef2) {
                    if (m_bronze != null && m_bronze.Referee == m_final.Referee) {
                        if (m_final.Video != null) {
                            Referee tmp = m_final.Referee;
                            m_final.Referee = m_final.Video;
                            m_final.Video = tmp;
                        }
                    }
                }
            }
            if (bFinalRef || bFinalRef2 || bFinalAssist) {
                m_numFinalDraws++;
                m_bDidNewDraw = true;
            }

            // Here bDrawGoldRefs tracks the bronze bout: it is passed as the bBronze argument of
            // GetTableSetHash, with bSemi false.
            bool bDrawGoldRefs = bBronzeRef || bBronzeRef2;
            bool bDrawMedalRefs = bFinalRef || bFinalRef2;
            if (bDrawGoldRefs || bDrawMedalRefs) {
                string tsHash = GetTableSetHash(false, bDrawMedalRefs, bDrawGoldRefs);
                ElimRefDrawAction draw = m_drawActions.FirstOrDefault(a => a.TableHash == tsHash);
                if (draw == null) {
                    draw = new ElimRefDrawAction(m_round, m_drawActions.Count, tsName, tsHash,
                        bBronzeRef || bFinalRef, bBronzeRef2 || bFinalRef2,
                        m_selectedRefs, null, null);
                    m_drawActions.Add(draw);
                } else {
                    draw.Reset(bBronzeRef || bFinalRef, bBronzeRef2 || bFinalRef2,
                        m_selectedRefs, null, null);
                }

                // The bronze entry comes first and then the final, each storing only the slots
                // drawn this time.
                List<DrawnReferees> dr = new List<DrawnReferees>();
                if (bDrawGoldRefs && m_bronze != null) {
                    dr.Add(new DrawnReferees(dr.Count, m_bronze.Bout.QuickID,
                        (bBronzeRef ? m_bronze.Referee : null),
                        (bBronzeRef2 ? m_bronze.Video : null)));
                }
                if (bDrawMedalRefs && m_final != null) {
                    dr.Add(new DrawnReferees(dr.Count, m_final.Bout.QuickID,
                        (bFinalRef ? m_final.Referee : null),
                        (bFinalRef2 ? m_final.Video : null)));
                }
                draw.AddGroup(1, dr, m_selectedRefs);
            }
        }

        /// <summary>
        /// Builds a comma-terminated list of the chosen bouts' QuickIDs in the order semis, final,
        /// bronze. It hashes the ASCII bytes with SHA-256 and returns the result as 64 uppercase
        /// hex digits. Example: semis 5 and 6 plus final 7 hash the text "5,6,7,". The same bouts
        /// always give the same hash, which is how a repeated draw finds its earlier
        /// ElimRefDrawAction. A missing bout simply drops out of the text.
        /// </summary>
        string GetTableSetHash(bool bSemi, bool bFinal, bool bBronze) {
            StringBuilder sb = new StringBuilder();
            if (bSemi) {
                if (m_semi1 != null) {
                    sb.Append(m_semi1.Bout.QuickID.ToString() + ",");
                }
                if (m_semi2 != null) {
                    sb.Append(m_semi2.Bout.QuickID.ToString() + ",");
                }
            }
            if (bFinal) {
                if (m_final != null) {
                    sb.Append(m_final.Bout.QuickID.ToString() + ",");
                }
            }
            if (bBronze) {
                if (m_bronze != null) {
                    sb.Append(m_bronze.Bout.QuickID.ToString() + ",");
                }
            }
            using (SHA256 sha = new SHA256Managed()) {
                byte[] bytes = Encoding.ASCII.GetBytes(sb.ToString());
                byte[] hash = sha.ComputeHash(bytes);
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        /// <summary>
        /// Empties every slot of every bout and resets the three draw counters to 0. Draw actions,
        /// manual changes and DidNewDraw are left as they are.
        /// </summary>
        public void ClearRefs() {
            if (m_semi1 != null) {
                m_semi1.Clear();
            }
            if (m_semi2 != null) {
                m_semi2.Clear();
            }
            if (m_final != null) {
                m_final.Clear();
            }
            if (m_bronze != null) {
                m_bronze.Clear();
            }
            m_numSemiDraws = 0;
            m_numFinalDraws = 0;
            m_numBronzeDraws = 0;
        }

        public void SaveChanges() {

            // Save assignments
            EliminationBout semi1 = m_settings.TableSet.Semifinals == null ? null : m_settings.TableSet.Semifinals.ElementAtOrDefault(0);
            EliminationBout semi2 = m_settings.TableSet.Semifinals == null ? null : m_settings.TableSet.Semifinals.ElementAtOrDefault(1);
            EliminationBout final = m_settings.TableSet.Final;
            EliminationBout bronze = m_settings.TableSet.Bronze;

            if (semi1 != null && m_semi1 != null) {
                semi1.Referee1 = m_semi1.Referee;
                semi1.Referee2 = m_semi1.Video;
                semi1.Referee3 = m_semi1.Assist1;
                semi1.Referee4 = m_semi1.Assist2;
            }
            if (semi2 != null && m_semi2 != null) {
                semi2.Referee1 = m_semi2.Referee;
                semi2.Referee2 = m_semi2.Video;
                semi2.Referee3 = m_semi2.Assist1;
                semi2.Referee4 = m_semi2.Assist2;
            }
            if (final != null && m_final != null) {
                final.Referee1 = m_final.Referee;
                final.Referee2 = m_final.Video;
                final.Referee3 = m_final.Assist1;
                final.Referee4 = m_final.Assist2;
            }
            if (bronze != null && m_bronze != null) {
                bronze.Referee1 = m_bronze.Referee;
                bronze.Referee2 = m_bronze.Video;
                bronze.Referee3 = m_bronze.Assist1;
                bronze.Referee4 = m_bronze.Assist2;
            }

            // Save the draw actions
            m_round.RefDrawActions.Clear();
            foreach (ElimRefDrawAction a in m_drawActions) {
                m_round.RefDrawActions.Add(a);
            }
        }

        /// <summary>
        /// Keeps one net change per bout code and referee number. The first OldRef is kept, later
        /// calls only move NewRef, and a change back to that first referee removes the entry.
        /// Example: A to B, then B to C, gives one entry from A to C; a later C to A removes it.
        /// SingleOrDefault relies on this one-entry rule.
        /// </summary>
        public void RecordManualChange(string boutCode, int refNum, Referee oldRef, Referee newRef) {
            var change = m_manualChanges.SingleOrDefault(c => c.BoutCode == boutCode && c.RefNum == refNum);
            if (change == null) {
                DEFinalRefAssignmentChange c = new DEFinalRefAssignmentChange();
                c.BoutCode = boutCode;
                c.RefNum = refNum;
                c.OldRef = oldRef;
                c.NewRef = newRef;
                m_manualChanges.Add(c);
            } else {
                if (newRef != change.OldRef) {
                    change.NewRef = newRef;
                } else {
                    m_manualChanges.Remove(change);
                }
            }
        }

        #endregion // Public Members

        #region Private Members

        /// <summary>
        /// Scans at most refsToUse.Count positions starting at refIndex, wrapping with the modulo,
        /// and returns the first referee that is not on bout, not on simulBout and not in
        /// refsToOmit. refIndex moves past every referee examined, rejected ones included. Example:
        /// four referees and refIndex 3 examines positions 3, 0, 1 and 2. An empty pool returns
        /// null with refIndex unchanged; a full scan with no match returns null with refIndex back
        /// where it began.
        /// </summary>
        Referee PickReferee(List<Referee> refsToUse, List<Referee> refsToOmit, BoutRefAssignments bout, BoutRefAssignments simulBout, ref int refIndex) {
            // Find the next available ref
            for (int j = 0; j < refsToUse.Count; j++) {
                Referee r = refsToUse.ElementAt(refIndex);
                refIndex = (refIndex + 1) % refsToUse.Count;
                if (!bout.ContainsRef(r)) {
                    if (simulBout == null || !simulBout.ContainsRef(r)) {
                        if (refsToOmit == null || !refsToOmit.Contains(r)) {
                            return r;
                        }
                    }
                }
            }
            return null;
        }
        #endregion // Private Members
    }

    /// <summary>
    /// Editable copy of one bout's four referee slots, read from Referee1 through Referee4. Among
    /// the shown code, only the presenter's SaveChanges writes them back to the bout.
    /// </summary>
    public class BoutRefAssignments {
        public BoutRefAssignments(EliminationBout b) {
            Referee = b.Referee1;
            Video = b.Referee2;
            Assist1 = b.Referee3;
            Assist2 = b.Referee4;
            Bout = b;
        }

        public Referee Referee { get; set; }
        public Referee Video { get; set; }
        public Referee Assist1 { get; set; }
        public Referee Assist2 { get; set; }
        public EliminationBout Bout { get; private set; }

        /// <summary>
        /// Whether this bout contains the specified referee
        /// </summary>
        public bool ContainsRef(Referee r) {
            // Compares r with each of the four slots using ==; PickReferee relies on this test to
            // keep one referee from taking two slots on a bout.
            return r == Referee || r == Video || r == Assist1 || r == Assist2;
        }

        /// <summary>
        /// Whether there are any refs assigned to this bout
        /// </summary>
        public bool AnyRefs {
            get {
                return Referee != null || Video != null || Assist1 != null || Assist2 != null;
            }
        }

        /// <summary>
        /// Returns the list of referees who have been assigned in multiple positions
        /// </summary>
        public List<Referee> Duplicates {
            // Checks the slots in the order Referee, Video, Assist1, Assist2 against those already
            // seen, skipping empty ones. A referee held in three slots is listed twice. Example: A
            // in Referee, Video and Assist1 gives a list of A and A.
            get {
                List<Referee> all = new List<Referee>();
                List<Referee> dups = new List<Referee>();
                if (Referee != null) all.Add(Referee);
                if (Video != null) {
                    if (all.Contains(Video)) {
                        dups.Add(Video);
                    } else {
                        all.Add(Video);
                    }
                }
                if (Assist1 != null) {
                    if (all.Contains(Assist1)) {
                        dups.Add(Assist1);
                    } else {
                        all.Add(Assist1);
                    }
                }
                if (Assist2 != null && all.Contains(Assist2)) {
                    dups.Add(Assist2);
                }
                return dups;
            }
        }

        /// <summary>
        /// Clear the assigned referees
        /// </summary>
        public void Clear() {
            Referee = null;
            Video = null;
            Assist1 = null;
            Assist2 = null;
        }
    }

    /// <summary>
    /// Record of one manual slot edit. RecordManualChange sets BoutCode, RefNum, OldRef and NewRef,
    /// and leaves Video and Assist at false.
    /// </summary>
    public class DEFinalRefAssignmentChange {
        public string BoutCode { get; set; }
        public int RefNum { get; set; }
        public Referee OldRef { get; set; }
        public Referee NewRef { get; set; }
        public bool Video { get; set; }
        public bool Assist { get; set; }
    }
}
