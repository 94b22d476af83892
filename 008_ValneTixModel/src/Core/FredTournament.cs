/*
 * Holds a tournament's id, name and date text, deriving StartDate from that text.
 */
using System;

namespace ValneTix.Model.Core
{
    public class FredTournament
    {
        public FredTournament(string id, string name, string dates)
        {
            ID = id;
            Name = name;
            Dates = dates;

            DateTime startDate;
            int iSpaceIndex = dates.IndexOf(' ');
            // Only the text before the first space is parsed; if parsing fails, TryParse leaves
            // StartDate as DateTime.MinValue.
            if (iSpaceIndex < 0) DateTime.TryParse(dates, out startDate);
            else DateTime.TryParse(dates.Substring(0, iSpaceIndex), out startDate);
            StartDate = startDate;
        }

        public string ID { get; private set; }

        public string Name { get; private set; }

        public string Dates { get; private set; }

        public DateTime StartDate { get; private set; }
    }
}
