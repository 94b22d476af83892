/*
 * Dialog showing possibly duplicate fencers, one row each in a details list whose cells follow the
 * column order: last, suffix, first, middle, nickname, gender, born, club, division. The caller
 * reads the choice from the OK or Cancel result.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// A list of fencers that need to be checked for possible
    /// duplicate entires in the database.
    /// </summary>
    internal partial class SimilarFencerForm : Form, ILocalizable
    {
        public SimilarFencerForm(IEnumerable<Person> matches)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            foreach (Person fencer in matches)
            {
                ListViewItem li = new ListViewItem();
                li.Text = fencer.LastName;
                li.SubItems.Add(fencer.Suffix);
                li.SubItems.Add(fencer.FirstName);
                li.SubItems.Add(fencer.MiddleName);
                li.SubItems.Add(fencer.NickName);
                // Gender shows only the first character of the localized male or female word.
                li.SubItems.Add(fencer.IsMale ? Properties.Strings.General_Male[0].ToString() : Properties.Strings.General_Female[0].ToString());
                if (UIPreferences.BirthYearsOnly)
                {
                    // A birth year of 0 shows an empty cell, as does a missing birth date below.
                    li.SubItems.Add(fencer.BirthYear != 0 ? fencer.BirthYear.ToString() : "");
                }
                else
                {
                    li.SubItems.Add(fencer.BirthDate.HasValue ? fencer.BirthDate.Value.ToShortDateString() : "");
                }
                // A missing club or division gives an empty cell instead of a null dereference.
                li.SubItems.Add(fencer.Club1 == null ? "" : fencer.Club1.ShortName);
                li.SubItems.Add(fencer.Division == null ? "" : fencer.Division.Abbreviation);

                lvMatches.Items.Add(li);
            }
        }
    }
}
