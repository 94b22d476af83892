/*
 * Serialises an elimination tree into a DT_BRACKETS message. Create walks from the tree's first
 * table up to the given table and writes a BracketItems group for each table, with one BracketItem
 * per bout through WriteBout. m_event is taken from the table's parent chain in Create and read
 * again by WriteBout to build each bout's unit code, so Create must set it before any bout is
 * written. Each bout carries two CompetitorPlace children, top then bottom, and their contents
 * depend on byes, withdrawals and the winner. The header status from WriteCustomHeaderData is
 * fixed at OFFICIAL.
 */
using System.Linq;

namespace ValneTix.Model.Core.ODF
{
    public class DT_BRACKETS : ODFMessage
    {
        /// <summary>
        /// Event the bracket belongs to; set by Create and read by WriteBout.
        /// </summary>
        private FencingEvent m_event;

        public DT_BRACKETS(ODFSettings setttings)
            : base(setttings)
        {
        }

        public void Create(TreeTable tt)
        {
            // Without settings nothing is written, not even an empty message.
            if (Settings == null)
                return;

            m_event = tt.ParentTree.ParentRound.ParentEvent;
            
            // Built with ODFPhase.None, so the message is keyed to the whole event rather than to
            // one phase or bout.
            var rsc = BuildRSC(m_event, ODFPhase.None);
            BeginMessage(ODFMessageType.DT_BRACKETS, rsc, m_event.DateAndTime);

            BeginCompetition();
            WriteExtendedInfos(m_event, true, true, false);

            m_writer.WriteStartElement("Bracket");
            // Tree number 0 is coded FNL and every other tree number is coded BRN.
            m_writer.WriteAttributeString("Code", tt.ParentTree.TreeNum == 0 ? "FNL" : "BRN");

            // Covers table indices 0 through tt.TableNum inclusive, so asking for table 2 emits
            // tables 0, 1 and 2 in that order; ElementAt needs Tables to hold at least TableNum +
            // 1 entries.
            for (int i = 0; i <= tt.TableNum; ++i)
            {
                var table = tt.ParentTree.Tables.ElementAt(i);
                
                m_writer.WriteStartElement("BracketItems");
                m_writer.WriteAttributeString("Code",GetBracketCode(table));

                foreach (var bout in table.Bouts)
                {
                    WriteBout(bout);
                }
                
                // Closes BracketItems; the WriteEndElement after the loop closes Bracket, so the
                // two must stay in this nesting order.
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();
            
            EndCompetition();
            EndMessage();
        }
        
        protected override void WriteCustomHeaderData()
        {
            m_writer.WriteAttributeString("ResultStatus", "OFFICIAL");
        }

        /// <summary>
        /// Maps a table size to a code, e.g. a table of 8 gives QFL and 64 gives R64; any size not
        /// listed, such as 128, returns an empty string.
        /// </summary>
        private string GetBracketCode(TreeTable tt)
        {
            switch (tt.TableSize)
            {
                case 64: return "R64";
                case 32: return "R32";
                case 16: return "R16";
                case 8: return "QFL";
                case 4: return "SFL";
                case 2: return "FNL";
                default: return "";
            }
        }

        private void WriteBout(EliminationBout bout)
        {
            var elimRound = bout.ParentTable.ParentTree.ParentRound;

            // One-based bout number used for Code, Order and Position alike, e.g. BoutIndex 3
            // writes "4".
            var boutOrder = (bout.BoutIndex + 1).ToString();
            // allowCompWdx holds the top competitor's withdrawal reason and compWdx the bottom
            // one's; each is null when that side is empty or IsWDXInBout returns null.
            var allowCompWdx = bout.Competitor1 != null ? elimRound.IsWDXInBout(bout, bout.Competitor1) : null;
            var compWdx = bout.Competitor2 != null ? elimRound.IsWDXInBout(bout, bout.Competitor2) : null;
            
            m_writer.WriteStartElement("BracketItem");
            m_writer.WriteAttributeString("Code", boutOrder);
            m_writer.WriteAttributeString("Order",  boutOrder);
            m_writer.WriteAttributeString("Position", boutOrder);
            
            // Date and Time are written only for bouts with a start time.
            if (bout.StartTime.HasValue)
            {
                m_writer.WriteAttributeString("Date", bout.StartTime.Value.ToString("yyyy-MM-dd"));
                m_writer.WriteAttributeString("Time", bout.StartTime.Value.ToString("HH:mm"));
            }
            
            // Per-bout unit code from this bout's elimination phase and its one-based index.
            m_writer.WriteAttributeString("Unit",BuildRSC(m_event,GetElimPhase(bout),bout.BoutIndex+1));

            // A bout-level Result is written only for a completed bout with no bye and no
            // withdrawal on either side.
            if (!bout.TopBye && !bout.BottomBye && bout.Completed && !allowCompWdx.HasValue && !compWdx.HasValue)
            {
                string score;
                // The winning score comes first, so when Score2 holds the victory the string reads
                // Score2-Score1.
                if (bout.Score1.Victory)
                    score = string.Format("{0}-{1}", bout.Score1, bout.Score2);
                else
                    score = string.Format("{0}-{1}", bout.Score2, bout.Score1);
                
                m_writer.WriteAttributeString("Result",score);
            }

            m_writer.WriteStartElement("ExtBracketItems");

            m_writer.WriteStartElement("ExtBracketItem");
            m_writer.WriteAttributeString("Type", "EBI");
            m_writer.WriteAttributeString("Code", "LOCATION");
            // LOCATION carries the venue code from settings with an empty Pos.
            m_writer.WriteAttributeString("Pos", "");
            m_writer.WriteAttributeString("Value", Settings.VenueCode);
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();

            m_writer.WriteStartElement("CompetitorPlace");
            // The top slot is at BoutIndex * 2 + 1 and the bottom slot one higher, so bout index 3
            // fills positions 7 and 8.
            m_writer.WriteAttributeString("Pos", (bout.BoutIndex * 2 + 1).ToString());
            
            bool first;
            // Branch order matters: a bye comes first, then a fencer with no withdrawal gets WLT
            // from the winner, and only a withdrawn fencer reaches the IRM branches; a reason
            // matching none of the three writes nothing here.
            if (bout.TopBye)
                m_writer.WriteAttributeString("Code", "BYE");
            else if (!allowCompWdx.HasValue)
            {
                var winner = bout.GetWinner(out first);
                if (winner != null)
                {
                    // The top side is W when the winner is Competitor1 and L otherwise; with no
                    // winner yet, neither WLT nor Result is written.
                    m_writer.WriteAttributeString("WLT", winner == bout.Competitor1 ? "W" : "L");
                    // The individual score is skipped when the opponent had a bye or withdrew.
                    if (!bout.BottomBye && !compWdx.HasValue)
                        m_writer.WriteAttributeString("Result", bout.Score1.ToString());
                }
            }
            else if (allowCompWdx.Value == WDXReason.Exclude )
                m_writer.WriteAttributeString("IRM", "EXC");
            else if (allowCompWdx.Value == WDXReason.MedicalWithdraw)
                m_writer.WriteAttributeString("IRM", "MED");
            else if (allowCompWdx.Value == WDXReason.ScratchNoShow)
                m_writer.WriteAttributeString("IRM", "DNS");

            m_writer.WriteStartElement("ExtCompPlaces");
            m_writer.WriteStartElement("ExtCompPlace");
            m_writer.WriteAttributeString("Type", "ECP");
            m_writer.WriteAttributeString("Code", "DRAW");
            m_writer.WriteAttributeString("Pos", "");
            // DRAW records the top slot's inherent seed.
            m_writer.WriteAttributeString("Value", bout.InherentSeedTop.ToString());
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();

            // An empty top slot still gets its CompetitorPlace, only without competitor details.
            if (bout.Competitor1 != null)
            {
                BeginCompetitor(bout.Competitor1);
                EndCompetitor();
            }
            
            // Closes the top CompetitorPlace.
            m_writer.WriteEndElement();
            
            
            m_writer.WriteStartElement("CompetitorPlace");
            m_writer.WriteAttributeString("Pos", (bout.BoutIndex * 2 + 1 + 1).ToString());
            
            // Mirrors the top slot with Competitor2, Score2 and InherentSeedBottom, and with the
            // roles of the two withdrawal values swapped.
            if (bout.BottomBye)
                m_writer.WriteAttributeString("Code", "BYE");
            else if (!compWdx.HasValue)
            {
                var winner = bout.GetWinner(out first);
                if (winner != null)
                {
                    m_writer.WriteAttributeString("WLT", winner == bout.Competitor2 ? "W" : "L");
                    if (!bout.TopBye && !allowCompWdx.HasValue)
                        m_writer.WriteAttributeString("Result", bout.Score2.ToString());
                }
            }
            else if (compWdx.Value == WDXReason.Exclude )
                m_writer.WriteAttributeString("IRM", "EXC");
            else if (compWdx.Value == WDXReason.MedicalWithdraw)
                m_writer.WriteAttributeString("IRM", "MED");
            else if (compWdx.Value == WDXReason.ScratchNoShow)
                m_writer.WriteAttributeString("IRM", "DNS");

            m_writer.WriteStartElement("ExtCompPlaces");
            m_writer.WriteStartElement("ExtCompPlace");
            m_writer.WriteAttributeString("Type", "ECP");
            m_writer.WriteAttributeString("Code", "DRAW");
            m_writer.WriteAttributeString("Pos", "");
            m_writer.WriteAttributeString("Value", bout.InherentSeedBottom.ToString());
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
            
            if (bout.Competitor2 != null)
            {
                BeginCompetitor(bout.Competitor2);
                EndCompetitor();
            }
            
            m_writer.WriteEndElement();
            
            
            // Closes the BracketItem opened at the start of this method.
            m_writer.WriteEndElement();
        }
    }
}
