/*
 * Shows, for one event class, the ratings a RatingAwarder proposes and whether each one renews a
 * rating or is newly earned. The constructor fills the class label and the unsanctioned checkbox
 * from the awarder, then builds the list. Toggling the checkbox writes the awarder's Unsanctioned
 * flag and rebuilds the list, so the awarder is state shared between this form and its caller. A
 * separate button renders a classification chart to a temporary HTML file and opens it.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Dialog that displays a list of competitors above the minumum rating and the status of their rating renewals.
	/// </summary>
	internal class AwardRatingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Held only so that each rebuild can pass it to GetProposedRatings.
		/// </summary>
		private IUnitOfWork m_uow;		
		/// <summary>
		/// Shared with the caller, which sees any Unsanctioned change made through the checkbox.
		/// </summary>
		private RatingAwarder m_awarder;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.ListBox lbAwards;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblClass;
		private System.Windows.Forms.Button butRatingsChart;
		private System.Windows.Forms.CheckBox chkNotRated;
		public AwardRatingsForm(IUnitOfWork uow, RatingAwarder awarder)
		{
			m_uow = uow;

			m_awarder = awarder;

			InitializeComponent();
			FontFixer.FixFonts(this);
			lblClass.Text = awarder.EventClass;
			// When Unsanctioned is true, this assignment raises CheckedChanged, which writes the
			// same value back and builds the list once before the explicit call below.
			chkNotRated.Checked = awarder.Unsanctioned;

			UpdateAwardList();
		}
		/// <summary>
		/// Clears and refills the list from a fresh GetProposedRatings call, so it always reflects
		/// the awarder's current flags.
		/// </summary>
		private void UpdateAwardList()
		{
			lbAwards.Items.Clear();

			Dictionary<Individual, WeaponRating> ratingDict = m_awarder.GetProposedRatings(m_uow);			
			// An empty result shows a single placeholder line instead of rows.
			if (ratingDict.Count == 0)
			{
				lbAwards.Items.Add(Properties.Strings.AwardRatingsForm_No_ratings_awarded_or_renewed_);
				return;
			}
			// Copies the proposals into a value-sorted dictionary, so the loop below meets the
			// individuals in order of their proposed rating.
			ValueSortedDictionary<Individual, WeaponRating> vsd = new ValueSortedDictionary<Individual, WeaponRating>();
			vsd.Ascending = true;
			foreach (var kvp in ratingDict)
			{
				vsd.Add(kvp.Key, kvp.Value);
			}
			
			foreach (Individual indiv in vsd)
			{
				WeaponRating curRating = indiv.RatingInEvent;
				// The proposed rating comes from the original dictionary because enumerating vsd
				// yields only the individuals.
				WeaponRating newRating = ratingDict[indiv];			
				string results;
				// Renews only when a current rating exists and has the same Rank. No current
				// rating, or a different rank, counts as earning the new rating.
				if (curRating != null && curRating.Rank == newRating.Rank)
				{
					results = Strings.AwardRatingsForm_renews;
				}
				else
				{
					results = Strings.AwardRatingsForm_earns;
				}
				var name = NameBuilder.BuildName(indiv, false);
				string result = $"{name} {results} {newRating}";
				lbAwards.Items.Add(result);
			}
		}

		private void chkNotRated_CheckedChanged(object sender, EventArgs e)
		{
			m_awarder.Unsanctioned = chkNotRated.Checked;
			this.UpdateAwardList();
		}

		private void butRatingsChart_Click(object sender, EventArgs e)
		{
			try
			{
				// Finds the chart data, transforms it with the XSLT into a fixed temp file name
				// that each click overwrites, and lets the shell open the HTML.
				string xml = PathManager.LocateDataFile("EventClassificationChart.xml");				
				string path = Path.Combine(Path.GetTempPath(), "EventClassChart.html");
				XslTransformer.Transform(xml, path, @"ClassChartToHtml.xslt");
				Process.Start(path);
			}
			catch
			{
				// Any exception from locating, transforming or opening ends up here and shows the
				// same error.
				UIUtil.ShowError(
					Strings.AwardRatingsForm_Unable_to_find_the_USA_Fencing_Event_Rating_chart_, "ClassChart");
			}
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null){ components.Dispose(); }
			base.Dispose( disposing );
		}
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AwardRatingsForm));
			this.butCancel = new System.Windows.Forms.Button();
			this.butOk = new System.Windows.Forms.Button();
			this.lbAwards = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblClass = new System.Windows.Forms.Label();
			this.butRatingsChart = new System.Windows.Forms.Button();
			this.chkNotRated = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.Name = "butCancel";
			// 
			// butOk
			// 
			this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.Name = "butOk";
			// 
			// lbAwards
			// 
			resources.ApplyResources(this.lbAwards, "lbAwards");
			this.lbAwards.Name = "lbAwards";
			this.lbAwards.SelectionMode = System.Windows.Forms.SelectionMode.None;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// lblClass
			// 
			this.lblClass.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.lblClass, "lblClass");
			this.lblClass.Name = "lblClass";
			// 
			// butRatingsChart
			// 
			resources.ApplyResources(this.butRatingsChart, "butRatingsChart");
			this.butRatingsChart.Name = "butRatingsChart";
			this.butRatingsChart.Click += new System.EventHandler(this.butRatingsChart_Click);
			// 
			// chkNotRated
			// 
			resources.ApplyResources(this.chkNotRated, "chkNotRated");
			this.chkNotRated.Name = "chkNotRated";
			this.chkNotRated.UseVisualStyleBackColor = true;
			this.chkNotRated.CheckedChanged += new System.EventHandler(this.chkNotRated_CheckedChanged);
			// 
			// AwardRatingsForm
			// 
			this.AcceptButton = this.butOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.chkNotRated);
			this.Controls.Add(this.butRatingsChart);
			this.Controls.Add(this.lblClass);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbAwards);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AwardRatingsForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
