/*
 * Holds one club's fields as read from an external source, either through the field-by-field
 * constructor or parsed from an XML element. When no abbreviation is given, one is derived from
 * the name.
 */
using System;
using ValneTix.Common;
using System.Xml.Linq;

namespace ValneTix.Model.DBSync
{
    /// <summary>
    /// Represents a club in an external database.
    /// </summary>
    public class ExternalClub
    {
        public ExternalClub()
        {
        }

        /// <summary>
        /// Name must be assigned before CreateAbbreviation runs, because the abbreviation is built
        /// from Name. A supplied abbreviation is stored upper-cased, and FredID starts at 0.
        /// </summary>
        public ExternalClub(Int64 id, string name, string abbr, string loc, string memNum, string authDivAbbr, string countryAbbr)
        {
            ID = id;
            Name = name;
            Location = loc;
            MemberNum = memNum;
            AuthDivAbbr = authDivAbbr;
            CountryAbbr = countryAbbr;
            FredID = 0;
            if (string.IsNullOrEmpty(abbr))
            {
                this.CreateAbbreviation();
            }
            else
            {
                Abbreviation = abbr.ToUpper();
            }
        }

        /// <summary>
        /// Optional elements missing from the XML become empty strings, and FredID becomes 0. An
        /// abbreviation read from the XML keeps its original case, unlike in the other constructor.
        /// </summary>
        public static ExternalClub CreateFromFTX(XElement clubElement)
        {
            ExternalClub extClub = new ExternalClub();
            extClub.ID = XmlUtil.GetLong(clubElement, "id", true);
            extClub.Name = XmlUtil.GetString(clubElement, "Name", false);
            extClub.Abbreviation = XmlUtil.GetOptionalString(clubElement, "Abbreviation", string.Empty, false);
            extClub.Location = XmlUtil.GetOptionalString(clubElement, "Location", string.Empty, false);
            extClub.MemberNum = XmlUtil.GetOptionalString(clubElement, "MemberNum", string.Empty, false);
            extClub.AuthDivAbbr = XmlUtil.GetOptionalString(clubElement, "Division", string.Empty, false);
            // This particular national-level division value is stored as an empty division, so
            // such clubs are treated as having no division.
            if (extClub.AuthDivAbbr == "USFA|National")
            {
                extClub.AuthDivAbbr = string.Empty;
            }
            extClub.CountryAbbr = XmlUtil.GetOptionalString(clubElement, "Country", string.Empty, false);
            extClub.FredID = XmlUtil.GetOptionalInt(clubElement, "FredID", 0, false);

            if (string.IsNullOrEmpty(extClub.Abbreviation))
            {
                extClub.CreateAbbreviation();
            }

            return extClub;
        }

        /// <summary>
        /// Takes the first word's first four letters (or the whole word if shorter), then the first
        /// letter of each later word, all upper-cased; words are split on spaces only. Example:
        /// "Salle Blanche Fencing" gives "SALL" + "B" + "F" = "SALLBF", and an empty name gives an
        /// empty abbreviation.
        /// </summary>
        private void CreateAbbreviation()
        {
            string[] words = this.Name.ToUpper().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            System.Text.StringBuilder abbrBuilder = new System.Text.StringBuilder();
            for (int wordNum = 0; wordNum < words.Length; ++wordNum)
            {
                string word = words[wordNum];
                if (wordNum == 0)
                {
                    if (word.Length < 4)
                    {
                        abbrBuilder.Append(word);
                    }
                    else
                    {
                        abbrBuilder.Append(word.Substring(0, 4));
                    }
                }
                else
                {
                    abbrBuilder.Append(word[0]);
                }
            }
            Abbreviation = abbrBuilder.ToString();
        }

        public Int64 ID { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string Location { get; set; }
        public string MemberNum { get; set; }
        public int FredID { get; set; }
        public string CountryAbbr { get; set; }
        public string AuthDivAbbr { get; set; }
    }
}
