/*
 * Holds one school team and its fencers as read for import, with the Import flag starting out
 * true. When no abbreviation is given, the constructor builds one from the school name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValneTix.Model.Core
{
    public class ImportedSchoolTeam
    {
        public ImportedSchoolTeam(string name, string abbr, string divDistrict, string coach, int points)
        {
            Import = true;
            SchoolName = name;
            SchoolAbbr = abbr ?? CreateAbbreviation(name);
            DivDistrict = divDistrict;
            CoachName = coach;
            SeedingPoints = points;
            // The list starts empty, and its private setter keeps the same list instance for the
            // object's lifetime.
            Fencers = new List<ImportedSchoolFencer>();
        }

        public bool Import { get; set; }

        public string SchoolName { get; set; }

        public string SchoolAbbr { get; set; }

        public string DivDistrict { get; set; }

        public string CoachName { get; set; }

        public int SeedingPoints { get; set; }

        public List<ImportedSchoolFencer> Fencers { get; private set; }

        /// <summary>
        /// Upper-cases the name and splits it on spaces. It keeps the first four characters of the
        /// first word (the whole word if shorter), then the first letter of each later word. For
        /// example, "north valley high" gives "NORTVH". Only a null abbreviation reaches this path,
        /// so an empty one passed to the constructor is kept as it is.
        /// </summary>
        private static string CreateAbbreviation(string name)
        {
            string[] words = name.ToUpper().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder build = new StringBuilder();
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                if (i == 0)
                {
                    if (word.Length < 4)
                        build.Append(word);
                    else
                        build.Append(word.Substring(0, 4));
                }
                else
                {
                    build.Append(word[0]);
                }
            }

            return build.ToString();
        }
    }

    public class ImportedSchoolFencer
    {
        public ImportedSchoolFencer(string lastName, string firstName, bool isLeftHanded)
        {
            LastName = lastName;
            FirstName = firstName;
            IsLeftHanded = isLeftHanded;
        }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public bool IsLeftHanded { get; set; }
    }
}
