/*
 * Shows a dialog for reconciling a local FencingClub with an ExternalClub one field at a time. The
 * constructor fills one SyncItemControl per field: fields named in fieldsToSync show both values
 * so the user can choose, and the others show only the local value. Division and Country are
 * looked up through repositories in the given unit of work, and the object that is found is passed
 * to the control along with its name. OK copies each field where the external value was chosen
 * onto the local club. Cancel closes only after the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	internal partial class SyncClubForm : Form, ILocalizable
	{
		/// <summary>
		/// The local club that butOk_Click changes in place; m_extClub supplies the values it
		/// copies.
		/// </summary>
		FencingClub m_ftClub;
		ExternalClub m_extClub;

		//*****************************************************************************
		public SyncClubForm(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync)
		{
			m_ftClub = ftClub;
			m_extClub = extClub;

			InitializeComponent();
			FontFixer.FixFonts(this);   // *localized*

			// lay out the form dynamically so as to display only field names and values that are pertinent
			this.SuspendLayout();

			// Only the fields in fieldsToSync offer a choice; with {Name, Country}, the other four
			// fields show the local value only.
			if (fieldsToSync.Contains(ClubSyncFields.Name))
			{
				sicName.SetItemsToSync(extClub.Name, ftClub.Name, null);
			}
			else
			{
				sicName.SetItemNoSync(ftClub.Name);
			}

			if (fieldsToSync.Contains(ClubSyncFields.Abbreviation))
			{
				sicAbbr.SetItemsToSync(extClub.Abbreviation, ftClub.Abbreviation, null);
			}
			else
			{
				sicAbbr.SetItemNoSync(ftClub.Abbreviation);
			}

			if (fieldsToSync.Contains(ClubSyncFields.MemberNum))
			{
				sicMemNum.SetItemsToSync(extClub.MemberNum, ftClub.MemberNum, null);
			}
			else
			{
				sicMemNum.SetItemNoSync(ftClub.MemberNum);
			}

			if (fieldsToSync.Contains(ClubSyncFields.Location))
			{
				sicLocation.SetItemsToSync(extClub.Location, ftClub.Location, null);
			}
			else
			{
				sicLocation.SetItemNoSync(ftClub.Location);
			}

			if (fieldsToSync.Contains(ClubSyncFields.Division))
			{
				// The club's division text is resolved to a Division; when none is found, a null
				// name and a null object go to the control.
				Division divExt = IoC.Resolve<IDivisionRepository>().GetByAuthDivStr(uow, extClub.AuthDivAbbr);
				sicDivision.SetItemsToSync(divExt != null ? divExt.Name : null, ftClub.Division != null ? ftClub.Division.Name : null, divExt);
			}
			else
			{
				sicDivision.SetItemNoSync(ftClub.Division != null ? ftClub.Division.Name : null);
			}

			if (fieldsToSync.Contains(ClubSyncFields.Country))
			{
				Country countryExt = IoC.Resolve<ICountryRepository>().GetByAbbr(uow, extClub.CountryAbbr);
				sicCountry.SetItemsToSync(countryExt != null ? countryExt.Name : null, ftClub.Country != null ? ftClub.Country.Name : null, countryExt);
			}
			else
			{
				sicCountry.SetItemNoSync(ftClub.Country != null ? ftClub.Country.Name : null);
			}

			// adjust panel heights
			flowPanel.Height = sicCountry.Bottom + 4;
			// flowPanel ends 4 pixels below sicCountry, its last control. The form height adds the
			// bottom panel, the caption, the top and bottom borders and a 16-pixel margin.
			this.Height = flowPanel.Bottom + panelBottom.Height + SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height * 2 + 16;

			this.ResumeLayout();
		}

		//*****************************************************************************
		private void butOk_Click(object sender, EventArgs e)
		{
			// Only fields where the user picked the external value are copied; the rest of the
			// club is left as it was.
			if (sicName.ExternalSelected)
				m_ftClub.Name = m_extClub.Name;
			if (sicAbbr.ExternalSelected)
				m_ftClub.Abbreviation = m_extClub.Abbreviation;
			if (sicMemNum.ExternalSelected)
				m_ftClub.MemberNum = m_extClub.MemberNum;
			if (sicLocation.ExternalSelected)
				m_ftClub.Location = m_extClub.Location;
			if (sicDivision.ExternalSelected)
				m_ftClub.Division = sicDivision.ExternalObj as Division;
			if (sicCountry.ExternalSelected)
				m_ftClub.Country = sicCountry.ExternalObj as Country;

			this.DialogResult = DialogResult.OK;
		}

		//*****************************************************************************
		private void butCancel_Click(object sender, EventArgs e)
		{
			// Cancel closes the dialog only if the user confirms; otherwise the dialog stays open.
			// Because butCancel is the CancelButton, Escape also goes through this prompt.
			if (UIUtil.ShowYesNoPrompt(Strings.SyncClubForm_ConfirmCancel, Strings.General_Cancel, true))
				DialogResult = DialogResult.Cancel;
		}
	}
}
