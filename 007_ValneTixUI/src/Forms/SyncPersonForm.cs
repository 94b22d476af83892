/*
 * Shows an FT person's values beside an external database's values for each field and rating, lets
 * the user pick which side to keep, and writes the picks into the FT person when OK is pressed.
 * The constructor fills each SyncItemControl with both values (counted in m_numToSync) or with the
 * FT value alone. It then builds one SyncRatingControl per authority for weapon and referee
 * ratings and sizes the dialog to fit. butOk_Click reads each control's ExternalSelected flag and
 * copies the external value or object into m_ftPer, then SaveWeaponRatings and SaveRefRatings
 * apply the rating choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;
using ValneTix.Common;

namespace ValneTix.UI.Forms
{
  /// <summary>
  /// Form allowing users to adjust which values should be updated during database synchronization.
  /// </summary>
  internal partial class SyncPersonForm : Form, ILocalizable
  {
    /// <summary>
    /// Kept for SaveWeaponRatings, which hands it to the weapon rating factory along with
    /// m_authRep.
    /// </summary>
    private IUnitOfWork m_uow;
    private IAuthorityRepository m_authRep;
    /// <summary>
    /// Edited in place by butOk_Click; nothing in this form persists it.
    /// </summary>
    private Person m_ftPer;
    /// <summary>
    /// Source of the raw external values copied in butOk_Click, as opposed to the display strings
    /// shown in the rows.
    /// </summary>
    private ExternalPerson m_extPer;
    /// <summary>
    /// Counts rows and rating controls shown with both sides to choose from; zero makes
    /// NoFieldsToSync true.
    /// </summary>
    private int m_numToSync;

    /// <summary>
    /// Maintains state of Person data and changes to synchronize.
    /// </summary>
    /// <param name="uow">Database unit of work.</param>
    /// <param name="ftPer">Person from FT.</param>
    /// <param name="extPer">Person to potentially sync from external database.</param>
    /// <param name="fieldsToSync">Fields that will sync unless changed by user. This will not include ratings-related things.</param>
    /// <param name="perSync">Person synchronizer (6/2/13).</param>
    /// <param name="clubMap">Mapping from ClubID to FencingClub.</param>
    public SyncPersonForm(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync, 
      PersonSynchronizer perSync, IDictionary<long,FencingClub> clubMap)
    {
      m_uow = uow;
      m_ftPer = ftPer;
      m_extPer = extPer;
      // Resolved once here and reused for every weapon rating created on OK.
      m_authRep = IoC.Resolve<IAuthorityRepository>();
      m_numToSync = 0;

      InitializeComponent();

      FontFixer.FixFonts(this); // 4.5.0.1895 - 6/9/13

      // Layout stays suspended while rows are filled and rating controls added, and resumes only
      // after the heights are computed at the end.
      this.SuspendLayout(); // 5/20/13

      // Status Fields

      if (fieldsToSync.Contains(PersonSyncFields.FirstName))
      {
        // Each field follows this pattern: when listed in fieldsToSync, the row gets the external
        // value first and the FT value second and counts toward m_numToSync; otherwise it shows
        // only the FT value.
        sicFirst.SetItemsToSync(extPer.FirstName, ftPer.FirstName);
        m_numToSync++;
      }
      else
      {
        sicFirst.SetItemNoSync(ftPer.FirstName);
      }

      if (fieldsToSync.Contains(PersonSyncFields.LastName))
      {
        sicLast.SetItemsToSync(extPer.LastName, ftPer.LastName);
        m_numToSync++;
      }
      else
      {
        sicLast.SetItemNoSync(ftPer.LastName);
      }

      if (fieldsToSync.Contains(PersonSyncFields.MiddleName))
      {
        sicMiddle.SetItemsToSync(extPer.MiddleName, ftPer.MiddleName);
        m_numToSync++;
      }
      else
      {
        sicMiddle.SetItemNoSync(ftPer.MiddleName);
      }

      if (fieldsToSync.Contains(PersonSyncFields.Suffix))
      {
        sicSuffix.SetItemsToSync(extPer.Suffix, ftPer.Suffix);
        m_numToSync++;
      }
      else
      {
        sicSuffix.SetItemNoSync(ftPer.Suffix);
      }

      if (fieldsToSync.Contains(PersonSyncFields.NickName))
      {
        sicNick.SetItemsToSync(extPer.NickName, ftPer.NickName);
        m_numToSync++;
      }
      else
      {
        sicNick.SetItemNoSync(ftPer.NickName);
      }

      if (fieldsToSync.Contains(PersonSyncFields.IsMale))
      {
        // A null external gender is neither offered nor counted, even when the field is listed, so
        // the row shows only the FT value.
        if (extPer.IsMale != null)
        {
          sicGender.SetItemsToSync(extPer.IsMale.Value ? Strings.General_Male : Strings.General_Female,
                                   ftPer.IsMale ? Strings.General_Male : Strings.General_Female);
          m_numToSync++;
        }
        else
        {
          sicGender.SetItemNoSync(ftPer.IsMale ? Strings.General_Male : Strings.General_Female);
        }
      }
      else
      {
        sicGender.SetItemNoSync(ftPer.IsMale ? Strings.General_Male : Strings.General_Female); // 3.8.1.1010
      }

      if (fieldsToSync.Contains(PersonSyncFields.IsLeftHanded))
      {
        if (extPer.IsLeftHanded != null)
        {
          sicHand.SetItemsToSync(extPer.IsLeftHanded.Value ? Strings.General_Left : Strings.General_Right,
                                 ftPer.IsLeftHanded ? Strings.General_Left : Strings.General_Right);
          m_numToSync++;
        }
        else
        {
          sicHand.SetItemNoSync(ftPer.IsLeftHanded ? Strings.General_Left : Strings.General_Right);
        }
      }
      else
      {
        sicHand.SetItemNoSync(ftPer.IsLeftHanded ? Strings.General_Left : Strings.General_Right); // 3.8.1.1010
      }

      if (fieldsToSync.Contains(PersonSyncFields.BirthDate))
      {
        // Only the year is displayed, and a null date on either side shows the unknown text; a
        // date of 1990-03-15 shows as 1990.
        sicBirthdate.SetItemsToSync(extPer.BirthDate != null ? extPer.BirthDate.Value.Year.ToString() : Strings.General_Unknown,
                                 ftPer.BirthDate != null ? ftPer.BirthDate.Value.Year.ToString() : Strings.General_Unknown);
        m_numToSync++;
      }
      else
      {
        sicBirthdate.SetItemNoSync(ftPer.BirthDate != null ? ftPer.BirthDate.Value.Year.ToString() : Strings.General_Unknown);
      }

      if (fieldsToSync.Contains(PersonSyncFields.Club1))
      {
        FencingClub extClub = null;
        // A null map or an ID missing from it leaves extClub null, so the external side displays
        // as null.
        if (clubMap != null && clubMap.ContainsKey(extPer.Club1ID))
        {
          extClub = clubMap[extPer.Club1ID];
        }

        // The club object itself is passed because butOk_Click assigns the club from
        // sicClub1.ExternalObj rather than from m_extPer.
        sicClub1.SetItemsToSync(extClub != null ? extClub.Name : null,
                                ftPer.Club1 != null ? ftPer.Club1.Name : null, extClub);
        m_numToSync++;
      }
      else
      {
        sicClub1.SetItemNoSync(ftPer.Club1 != null ? ftPer.Club1.Name : null);
      }

      if (fieldsToSync.Contains(PersonSyncFields.Club2))
      {
        FencingClub extClub = null;
        if (clubMap != null && clubMap.ContainsKey(extPer.Club2ID))
        {
          extClub = clubMap[extPer.Club2ID];
        }

        sicClub2.SetItemsToSync(extClub != null ? extClub.Name : null,
                                ftPer.Club2 != null ? ftPer.Club2.Name : null, extClub);
        m_numToSync++;
      }
      else
      {
        sicClub2.SetItemNoSync(ftPer.Club2 != null ? ftPer.Club2.Name : null);
      }

      if (fieldsToSync.Contains(PersonSyncFields.Division))
      {
        // The external division is looked up by its abbreviation; when neither side has one, the
        // row offers no choice and is not counted.
        Division extDiv = IoC.Resolve<IDivisionRepository>().GetByAuthDivStr(uow, extPer.AuthDivAbbr);
        if (extDiv == null && ftPer.Division == null)
        {
          sicDivision.SetItemNoSync(null);
        }
        else
        {
          sicDivision.SetItemsToSync(extDiv != null ? extDiv.Name : null,
                                     ftPer.Division != null ? ftPer.Division.Name : null, extDiv);
          m_numToSync++;
        }
      }
      else
      {
        sicDivision.SetItemNoSync(ftPer.Division != null ? ftPer.Division.Name : null);
      }

      if (fieldsToSync.Contains(PersonSyncFields.Region))
      {
        // Null and 0 both display as the none text on the external side, as 0 does on the FT side;
        // external 3 against FT 0 shows 3 versus none.
        sicRegion.SetItemsToSync(extPer.Region != null && extPer.Region.Value != 0 ? extPer.Region.Value.ToString() : Strings.General_None, 
                                 ftPer.Region != 0 ? ftPer.Region.ToString() : Strings.General_None); // 5/17/16 - Adding Regions
        m_numToSync++;
      }
      else
      {
        sicRegion.SetItemNoSync(ftPer.Region != 0 ? ftPer.Region.ToString() : Strings.General_None); // 5/17/16 - Adding Regions
      }

      if (fieldsToSync.Contains(PersonSyncFields.Country))
      {
        // Country is matched by abbreviation and, like division, offers no choice and is not
        // counted when both sides are null.
        Country extCountry = IoC.Resolve<ICountryRepository>().GetByAbbr(uow, extPer.CountryAbbr);
        if (extCountry == null && ftPer.Country == null)
        {
          sicCountry.SetItemNoSync(null);
        }
        else
        {
          sicCountry.SetItemsToSync(extCountry != null ? extCountry.Abbreviation : null,
                                     ftPer.Country != null ? ftPer.Country.Abbreviation : null, extCountry);
          m_numToSync++;
        }
      }
      else
      {
        sicCountry.SetItemNoSync(ftPer.Country != null ? ftPer.Country.Abbreviation : null);
      }

      // Ratings

      int r = 0;

      // Union yields each authority with weapon ratings on either side once, and each gets one
      // control; r counts controls across both loops.
      foreach(Authority auth in perSync.InternalWeapRatings.Keys.Union(perSync.ExternalWeapRatings.Keys))
      {
        SyncRatingControl src = new SyncRatingControl(auth, false);
        ratingsPanel.Controls.Add(src);
        src.Title = string.Format(Strings.SyncPersonForm_WeaponRatings, auth.Abbreviation); //3.8.1.1613

        if (fieldsToSync.Contains(PersonSyncFields.WeaponRatings))
        {
          src.SetRatingsToSync(perSync.InternalWeapRatings[auth].Cast<Rating>(), perSync.ExternalWeapRatings[auth]);
          // Each authority's control counts as one item toward m_numToSync, however many weapons
          // it shows.
          m_numToSync++;
        }
        else
        {
          src.SetRatingsNoSync(perSync.InternalWeapRatings[auth].Cast<Rating>());
        }

        r++;
      }

      foreach (Authority auth in perSync.InternalRefRatings.Keys.Union(perSync.ExternalRefRatings.Keys))
      {
        SyncRatingControl src = new SyncRatingControl(auth, true);
        ratingsPanel.Controls.Add(src);
        src.Title = string.Format(Strings.SyncPersonForm_RefereeRatings, auth.Abbreviation); //3.8.1.1613

        if (fieldsToSync.Contains(PersonSyncFields.RefereeRatings))
        {
          src.SetRatingsToSync(perSync.InternalRefRatings[auth].Cast<Rating>(), perSync.ExternalRefRatings[auth]);
          m_numToSync++;
        }
        else
        {
          src.SetRatingsNoSync(perSync.InternalRefRatings[auth].Cast<Rating>());
        }

        r++;
      }

      // Height grows 42 pixels per control up to four, so 2 controls give 84 and 6 give 168.
      ratingsPanel.Height = (Math.Min(r, 4) * 42); // 5/17/18 - add 2 - added 40 to rating control, plus 2 of layout

      // Final Layout

      flowPanel.Height = ratingsPanel.Bottom + 4;
      // The dialog height adds the button panel, title bar, top and bottom borders and a 16-pixel
      // margin to the bottom of flowPanel.
      this.Height = flowPanel.Bottom + panelBottom.Height + SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height*2 + 16;

      this.ResumeLayout(); // 5/20/13
    }

    // Getters/Setters
    public bool NoFieldsToSync { get { return m_numToSync == 0; } }
 
    // Events

    private void butOk_Click(object sender, EventArgs e)
    {
      // Each text field copies the raw external value when its external side is selected.
      if (sicFirst.ExternalSelected) { m_ftPer.FirstName    = m_extPer.FirstName; }
      if (sicLast.ExternalSelected)  { m_ftPer.LastName     = m_extPer.LastName; }
      if (sicMiddle.ExternalSelected){ m_ftPer.MiddleName   = m_extPer.MiddleName; }
      if (sicNick.ExternalSelected)  { m_ftPer.NickName     = m_extPer.NickName; }
      if (sicSuffix.ExternalSelected){ m_ftPer.Suffix       = m_extPer.Suffix; }
      // A null external gender becomes true and a null handedness becomes false.
      if (sicGender.ExternalSelected){ m_ftPer.IsMale       = m_extPer.IsMale == null ? true : m_extPer.IsMale.Value; }
      if (sicHand.ExternalSelected)  { m_ftPer.IsLeftHanded = m_extPer.IsLeftHanded == null ? false : m_extPer.IsLeftHanded.Value; }

      // With no FT date the external date is copied as is; with both present, an FT date other
      // than January 1 gets only BirthYear from the external year, while a January 1 FT date is
      // replaced whole. FT 1990-03-15 with external 1991-01-01 assigns BirthYear 1991; a null
      // external date with an FT date changes nothing.
      if (sicBirthdate.ExternalSelected)
      {
        if(m_ftPer.BirthDate == null)
        {
          m_ftPer.BirthDate = m_extPer.BirthDate;
        }
        else if(m_extPer.BirthDate != null)
        {
          if(m_ftPer.BirthDate.Value.Month != 1 || m_ftPer.BirthDate.Value.Day != 1)
          {
            m_ftPer.BirthYear = m_extPer.BirthDate.Value.Year;
          }
          else
          {
            m_ftPer.BirthDate = m_extPer.BirthDate;
          }
        }
      }

      // When both clubs are taken from the external side they are set together through SetClubs;
      // otherwise only the selected one is assigned.
      if(sicClub1.ExternalSelected)
      {
        if(sicClub2.ExternalSelected)
        {
          m_ftPer.SetClubs(sicClub1.ExternalObj as FencingClub, sicClub2.ExternalObj as FencingClub);
        }
        else
        {
          m_ftPer.Club1 = sicClub1.ExternalObj as FencingClub;
        }
      }
      else if(sicClub2.ExternalSelected)
      {
        m_ftPer.Club2 = sicClub2.ExternalObj as FencingClub;
      }

      // A null ExternalObj, meaning no match was found in the constructor, is assigned as null.
      if(sicDivision.ExternalSelected)
      {
        m_ftPer.Division = sicDivision.ExternalObj as Division;
      }

      if(sicCountry.ExternalSelected)
      {
        m_ftPer.Country = sicCountry.ExternalObj as Country;
      }

      if(sicRegion.ExternalSelected)
      {
        // A null external region becomes 0, the same value the rows display as none.
        m_ftPer.Region = m_extPer.Region == null ? 0 : m_extPer.Region.Value;
      }

      // Ratings are applied after the person's fields, and DialogResult OK is set last, which
      // closes the modal dialog.
      SaveWeaponRatings();
      SaveRefRatings();

      DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private void butCancel_Click(object sender, EventArgs e)
    {
      // Only a yes answer closes the dialog as Cancel; a no leaves it open with m_ftPer unchanged.
      if (UIUtil.ShowYesNoPrompt(Strings.SyncPersonForm_CancelConfirm, Strings.General_Cancel, true)) // 3.8.1.1613
      {
        DialogResult = System.Windows.Forms.DialogResult.Cancel;
      }
    }

    // Helpers

    private void SaveWeaponRatings()
    {
      // The foreach casts every child of ratingsPanel to SyncRatingControl, so any other control
      // type added to the panel would throw InvalidCastException here.
      foreach (SyncRatingControl src in ratingsPanel.Controls)
      {
        if(!src.IsRefRating && src.AnyExternalSelected)
        {
          // Each weapon is handled alike: a selected null external rating clears the FT rating for
          // that authority, while a value builds a new rating through the authority's factory.
          // With no factory a value is skipped, but a null still clears.
          IWeaponRatingFactory fact = AuthDataFactory.GetAuthData(src.RatingAuth).WeaponRatingFactory;

          if(src.ExternalFoilSelected)
          {
            if (src.ExternalFoil == null)
            {
              m_ftPer.ClearWeaponRating(Weapon.Foil, src.RatingAuth);
            }
            else if(fact != null)
            {
              WeaponRating wr = fact.Create(Weapon.Foil, src.ExternalFoil.Value, m_uow, m_authRep);
              m_ftPer.SetWeaponRating(wr);
            }
          }

          if(src.ExternalEpeeSelected)
          {
            if (src.ExternalEpee == null)
            {
              m_ftPer.ClearWeaponRating(Weapon.Epee, src.RatingAuth);
            }
            else if(fact != null)
            {
              WeaponRating wr = fact.Create(Weapon.Epee, src.ExternalEpee.Value, m_uow, m_authRep);
              m_ftPer.SetWeaponRating(wr);
            }
          }

          if(src.ExternalSaberSelected)
          {
            if (src.ExternalSaber == null)
            {
              m_ftPer.ClearWeaponRating(Weapon.Saber, src.RatingAuth);
            }
            else if(fact != null)
            {
              WeaponRating wr = fact.Create(Weapon.Saber, src.ExternalSaber.Value, m_uow, m_authRep);
              m_ftPer.SetWeaponRating(wr);
            }
          }
        }
      }
    }

    /// <summary>
    /// Mirrors SaveWeaponRatings for referee controls, except the factory takes the authority
    /// instead of the unit of work and repository. A Create or SetRefRating that throws is
    /// swallowed, so that weapon keeps its old rating and the rest still apply.
    /// </summary>
    private void SaveRefRatings()
    {
      foreach (SyncRatingControl src in ratingsPanel.Controls)
      {
        if (src.IsRefRating && src.AnyExternalSelected)
        {
          IRefRatingFactory fact = AuthDataFactory.GetAuthData(src.RatingAuth).RefRatingFactory;

          if (src.ExternalFoilSelected)
          {
            if (src.ExternalFoil == null)
            {
              m_ftPer.ClearRefRating(Weapon.Foil, src.RatingAuth);
            }
            else if (fact != null)
            {
              try
              {
                RefRating rr = fact.Create(Weapon.Foil, src.ExternalFoil.Value, src.RatingAuth);
                m_ftPer.SetRefRating(rr);
              }
              catch { }
            }
          }

          if (src.ExternalEpeeSelected)
          {
            if (src.ExternalEpee == null)
            {
              m_ftPer.ClearRefRating(Weapon.Epee, src.RatingAuth);
            }
            else if (fact != null)
            {
              try
              {
                RefRating rr = fact.Create(Weapon.Epee, src.ExternalEpee.Value, src.RatingAuth);
                m_ftPer.SetRefRating(rr);
              }
              catch { }
            }
          }

          if (src.ExternalSaberSelected)
          {
            if (src.ExternalSaber == null)
            {
              m_ftPer.ClearRefRating(Weapon.Saber, src.RatingAuth);
            }
            else if (fact != null)
            {
              try
              {
                RefRating rr = fact.Create(Weapon.Saber, src.ExternalSaber.Value, src.RatingAuth);
                m_ftPer.SetRefRating(rr);
              }
              catch { }
            }
          }
        }
      }
    }
  }
}
