/*
 * Fills a borderless, topmost, maximized form on the given screen with one competitor's check-in
 * details. The constructor lets the competitor call back VisitIndividual or VisitTeam; each shows
 * its own panel, hides the other and fills the labels. Rows that the event's authority or seed
 * strategy does not use are hidden, and the rows below them move up. Last, the event name, both
 * panels and the four message labels are centered horizontally on the screen.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    public partial class DualScreenConfirmCheckInForm : Form, ICompetitorVisitor
    {
        /// <summary>
        /// Pixels that each lower control moves up when HideAndShiftControlsBelow hides a row.
        /// </summary>
        private const int kRowHeight = 47;

        public DualScreenConfirmCheckInForm( Competitor c, Screen scr )
        {
            InitializeComponent();

            FontFixer.FixFonts( this );

            // Set before the centering below, because CenterControl reads Bounds.Width.
            Bounds = scr.Bounds;

            // The competitor chooses which Visit method runs, so the panel and labels are filled
            // before centering.
            c.AcceptVisitor( this );

            // Only the X position changes; each control keeps the Y position set at design time.
            CenterControl( lblEventName );
            CenterControl( panelInd );
            CenterControl( panelTeam );
            CenterControl( lblMsg1 );
            CenterControl( lblMsg2 );
            CenterControl( lblMsg3 );
            CenterControl( lblMsg4 );
        }

        #region ICompetitorVisitor methods
        public object VisitIndividual( Individual ind, params object [] args )
        {
            var parentEvent = ind.ParentEvent;

            panelInd.Visible = true;
            panelTeam.Visible = false;

            IAuthorityData ad = AuthDataFactory.GetAuthData ( parentEvent.Authority );

            lblEventName.Text = EventNameBuilder.Build( parentEvent );

            lblIndName.Text = NameBuilder.MakeLongName( ind.Fencer );

            // In birth-year mode the caption changes too, and a BirthYear of 0 shows as unknown.
            // Otherwise the caption stays as designed, and the date uses the current culture's
            // short date pattern.
            if ( UIPreferences.BirthYearsOnly )
            {
                lblBirth.Text = Strings.DualScreenConfirmCheckInForm_Birthyear;
                lblIndBirthdate.Text = ind.Fencer.BirthYear != 0
                    ? ind.Fencer.BirthYear.ToString()
                    : Strings.General_Unknown;
            }
            else
            {
                lblIndBirthdate.Text = ind.Fencer.BirthDate.HasValue
                    ? ind.Fencer.BirthDate.Value.ToString( "d" )
                    : Strings.General_Unknown;
            }

            lblIndClub1.Text = ( ind.Club1 != null ) ? ind.Club1.Name : Strings.General_Unattached;
            // Names over 32 characters drop the font by 4 points after truncating the size to an
            // int; e.g. 18.0 becomes 14.
            if ( lblIndClub1.Text.Length > 32 )
            {
                lblIndClub1.Font = FTFonts.GetSansSerifFont( ((int)lblIndClub1.Font.Size) - 4 );
            }

            lblIndClub2.Text = ( ind.Club2 != null ) ? ind.Club2.Name : Strings.General_None;
            if ( lblIndClub2.Text.Length > 32 )
            {
                lblIndClub2.Font = FTFonts.GetSansSerifFont( ((int)lblIndClub2.Font.Size) - 4 );
            }

            // Each hide shifts later rows, and later hides compare against those shifted
            // positions, so the same row spacing must hold throughout.
            if ( ad.HasDivisions == true )
            {
                lblIndDivision.Text = ind.Division != null ? ind.Division.Name : "";
            }
            else
            {
                HideAndShiftControlsBelow( panelInd, lblIndDivTitle, lblIndDivision );
            }

            lblIndCountry.Text = ind.Country != null ? ind.Country.Abbreviation : "";

            if ( ad.WeaponRatingFactory != null )
            {
                WeaponRating r = ind.RatingInEvent;
                if ( r == null )
                {
                    lblIndRating.Text = ad.WeaponRatingFactory.UnratedStr;
                }
                else
                {
                    lblIndRating.Text = r.ToString ();
                }
            }
            else
            {
                HideAndShiftControlsBelow ( panelInd, lblIndRatingTitle, lblIndRating );
            }

            if ( parentEvent.SeedStrategy.PrimaryPointList != null )
            {
                lblIndRankTitle.Text = string.Format( Strings.DualScreenConfirmCheckInForm_PointRank,
                    parentEvent.SeedStrategy.PrimaryPointList.Abbreviation );
                // A rank below 0.0001, including zero or a negative value, shows as unranked.
                lblIndRank.Text = ind.PrimaryRankInEvent < 0.0001f
                    ? Strings.General_Unranked
                    : ind.PrimaryRankInEvent.ToString();
            }
            else
            {
                HideAndShiftControlsBelow( panelInd, lblIndRankTitle, lblIndRank );
            }

            return null;
        }

        public object VisitTeam( Team t, params object [] args )
        {
            TeamEvent te = t.ParentEvent;

            panelInd.Visible = false;
            panelTeam.Visible = true;

            lblEventName.Text = EventNameBuilder.Build( te );

            lblTeamName.Text = t.Name;

            lblTeamClub.Text = ( t.Club1 != null ) ? t.Club1.Name : Strings.General_Unattached;

            IAuthorityData ad = AuthDataFactory.GetAuthData( te.Authority );
            if ( ad.HasDivisions == true )
            {
                lblTeamDiv.Text = t.Division != null ? t.Division.Name : "";
            }
            else
            {
                // label1 is the caption paired with the division value.
                HideAndShiftControlsBelow( panelTeam, label1, lblTeamDiv );
            }
            lblTeamCountry.Text = ( t.Country != null ) ? t.Country.Name : "";
            lblCaptain.Text = t.Captain;

            StringBuilder sb = new StringBuilder ();

            // Each person's long name goes on its own line of the one label.
            foreach( Person p in t.GetAllPeople ( true ) )
            {
                sb.AppendLine ( NameBuilder.MakeLongName ( p ) );
            }
            lblTeamMembers.Text = sb.ToString ();

            return null;
        }
        #endregion

        /// <summary>
        /// Hides the caption and its value, then moves up by kRowHeight every control in the panel
        /// whose Y is greater than the caption's. Controls at the same Y, such as the value, and
        /// controls outside the panel do not move.
        /// </summary>
        private static void HideAndShiftControlsBelow(Panel panel, Label label, Label val)
        {
            label.Visible = false;
            val.Visible = false;
            foreach ( Control ctl in panel.Controls )
            {
                if ( ctl.Location.Y > label.Location.Y )
                {
                    ctl.Location = new Point( ctl.Location.X, ctl.Location.Y - kRowHeight );
                }
            }
        }

        private void CenterControl ( Control ctl )
        {
            // Centers against the form's width, not the parent's width, so it suits controls
            // placed directly on the form. Integer division rounds down; e.g. a 1920-wide screen
            // and a 801-wide panel give x = 559.
            int x = ( Bounds.Width - ctl.Width ) / 2;
            ctl.Location = new Point( x, ctl.Location.Y );
        }
    }
}
