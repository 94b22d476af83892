/*
 * Answers the elimination-bout score callbacks for the web service. It builds a text message for a
 * table whose bouts are all in, and every confirmation method returns false.
 */
using System.Linq;
using ValneTix.Model.Core;

namespace ValneTix.Service
{
    class TimeMarkLogger : IChangeElimBoutScoreResponder
    {
        public string OnGetAllBoutsInTimeMark(EliminationTree treeData, int tableNum)
        {
            // Timemarks not supported on web applications
            var table = treeData.Tables.ElementAtOrDefault(tableNum);
            // tableNum is a zero-based index into the tree's tables; an out-of-range value returns
            // an empty string instead of a message.
            if (table == null)
                return "";
            // If the builder returns the name T, the message is "All bouts in T in.".
            string tableName = DTO.TreeTableNameBuilder.GetTableName(table);
            return $"All bouts in {tableName} in.";
        }

        // Remaining interface methods only needed by server application which updates the clocks

        public bool OnConfirmClear()
        {
            // Each clear and set confirmation below answers false, whatever msgNum is passed.
            return false;
        }

        public bool OnConfirmClearRep16(int msgNum)
        {
            return false;
        }

        public bool OnConfirmSetRep16(int msgNum)
        {
            return false;
        }

        public bool OnConfirmClearRep32(int msgNum)
        {
            return false;
        }

        public bool OnConfirmSetRep32(int msgNum)
        {
            return false;
        }

        public bool OnConfirmClearRep64()
        {
            return false;
        }

        public bool OnConfirmSetRep64()
        {
            return false;
        }
    }
}
