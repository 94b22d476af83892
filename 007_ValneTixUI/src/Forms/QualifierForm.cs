/*
 * Lets the user pick a qualification rule for an event, see which competitors qualify or earn
 * points under it, and confirm. The QualificationAwarder passed in holds the results:
 * RecomputeQualifiers reruns its computation for the selected rule and then calls UpdateForm,
 * which only reads the awarder's current results. Changing the rule, reset and edited
 * pre-qualifications recompute; toggling veterans and resolving fence-offs only redraw. OK is
 * refused while tied competitors still must fence off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	internal class QualifierForm : Form
	{
		/// <summary>
		/// The awarder goes to the fence-off dialog and its competitors to the pre-qualification
		/// dialog; after either closes with OK this form reads the awarder again.
		/// </summary>
		private QualificationAwarder m_awarder;

		private IContainer components = null;
		private ListBox lbQualifiers;
		private Label label1;
		private Label label7;
		private Button butOk;
		private Button butCancel;
		private Button butEditPreQuals;
		private Label label9;
		private Label label10;
		private Label lblRule;
		private ComboBox cbQualRule;
		private Button butFenceOffs;
		private Button butReset;
		private CheckBox chkShowVets;
		private Label lblEffectiveDate;

		public QualifierForm(QualificationAwarder awarder)
		{
			m_awarder = awarder;
			InitializeComponent();
			FontFixer.FixFonts(this);

			lblEffectiveDate.Text = "Using qualification rules that are current as of " + QualificationRules.EffectiveDate;

			cbQualRule.Items.AddRange(QualificationRules.GetAllRules(awarder.Event.DateAndTime).OrderBy(qr => qr.Name).ToArray());
			// When the awarder's rule is in the list, this assignment raises SelectedIndexChanged,
			// which already recomputes; if it is not listed nothing is selected and the call below
			// does nothing.
			cbQualRule.SelectedItem = m_awarder.Rule;
			RecomputeQualifiers();
		}

		/// <summary>
		/// With no rule selected nothing is recomputed and the display is left as it was.
		/// </summary>
		private void RecomputeQualifiers()
		{
			var curRule = cbQualRule.SelectedItem as QualificationRule;
			if (curRule != null)
			{
				m_awarder.ComputeQualifiers(curRule);
				UpdateForm();
			}
		}

		/// <summary>
		/// With no rule selected the description and list are cleared and the veterans box and
		/// fence-off button are disabled.
		/// </summary>
		private void UpdateForm()
		{
			var curRule = cbQualRule.SelectedItem as QualificationRule;
			if (curRule == null)
			{
				lblRule.Text = "";
				lbQualifiers.Items.Clear();
				chkShowVets.Enabled = false;
				butFenceOffs.Enabled = false;
				return;
			}

			// Show the results
			int finalMinPl;
			// finalMinPl is used only in the points description, shown plus one as the number of
			// point earners, so 10 displays as 11.
			var quals = m_awarder.GetQualifierResults(out finalMinPl);

			// Build the rule description
			string ruleString = "";
			string fieldString = BuildFieldName(curRule.Field);
			// Composite rules append one sentence per child named in QualifiesFor, skipping names
			// GetRule cannot resolve.
			if (curRule.Composite)
			{
				foreach (var childQualFor in curRule.QualifiesFor)
				{
					var childRule = QualificationRules.GetRule(childQualFor);
					if (childRule != null)
					{
						string childFieldString = BuildFieldName(childRule.Field);
						// A zero percent means a fixed count, so Minimum is shown as the number of
						// top fencers.
						if (childRule.Percent == 0)
							ruleString += string.Format(Properties.Strings.QualifierForm_Qualify_the_top__0__of__1__fencers___, childRule.Minimum, childFieldString);
						else
							ruleString += string.Format(Properties.Strings.QualifierForm_Qualify_the_top__0___of__1__fencers_with_a_minimum_of__2__for__3____,
								childRule.Percent, childFieldString, childRule.Minimum, childRule.RuleEvent.Name);
					}
				}
			}
			else if (curRule.IsSteppedRule)
			{
				var fieldSize = m_awarder.GetFieldSize(curRule);
				// Stepped rules take the count from the field size; zero, one and several
				// qualifiers get different sentences, and only counts above four add the tie note,
				// so 5 gets it and 4 does not.
				var numQuals = m_awarder.GetNumQualsForSteppedRule(fieldSize);
				if (numQuals == 0)
				{
					ruleString = string.Format(Properties.Strings.QualifierForm_FieldSizeZeroQualify, fieldSize);
				}
				else
				{
					if (numQuals == 1)
					{
						ruleString = string.Format(Properties.Strings.QualifierForm_FieldSizeOneQualifies, fieldSize);
					}
					else
					{
						ruleString = string.Format(Properties.Strings.QualifierForm_FieldSizeMultiQualify, fieldSize, numQuals);
					}
					ruleString += " " + Properties.Strings.QualifierForm_Pre_qualified_fencers_are_not_skipped_when_awarding_qualifications_;
					if (numQuals > 4)
						ruleString += " " + Properties.Strings.QualifierForm_All_fencers_tied_for_the_last_qualifying_position_will_qualifiy_;
				}
			}
			else if (curRule.PointsPercent != 0)
			{
				// For points rules, 100 percent means everyone earns points; otherwise the count,
				// percent and cap are shown.
				if (curRule.PointsPercent == 100)
					ruleString = Properties.Strings.QualifierForm_All_fencers_earn_points_;
				else
					ruleString = string.Format(Properties.Strings.QualifierForm_The_top__0__fencers___1____rounded_up__maximum_of__2___earn_points_, finalMinPl + 1, curRule.PointsPercent, curRule.PointsMaximum);
			}
			else
			{
				// Zero percent shows Minimum as a fixed count; a positive Minimum shows the
				// percent with that floor; otherwise the percent has no minimum.
				if (curRule.Percent == 0)
					ruleString = string.Format(Properties.Strings.QualifierForm_Qualify_the_top__0__of__1__fencers___, curRule.Minimum, fieldString);
				else if (curRule.Minimum > 0)
					ruleString = string.Format(Properties.Strings.QualifierForm_Qualify_the_top__0___of__1__fencers_with_a_minimum_of__2__, curRule.Percent, fieldString, curRule.Minimum);
				else
					ruleString = string.Format(Properties.Strings.QualifierForm_Qualify_the_top__0___of__1__fencers_with_no_minimum_, curRule.Percent, fieldString);
			}

			lblRule.Text = ruleString;
			chkShowVets.Enabled = curRule.QualifyVets;
			// Points rules disable fence-offs, reset and pre-qualification editing; the fence-off
			// button is set again further down from the tied list.
			butFenceOffs.Enabled = curRule.PointsPercent == 0;
			butReset.Enabled = curRule.PointsPercent == 0;
			butEditPreQuals.Enabled = curRule.PointsPercent == 0;

			// display the qualifiers
			lbQualifiers.Items.Clear();
			// An empty result shows one message and returns before the fence-off section, so no
			// must-fence-off lines are added then.
			if (!quals.Any())
			{
				lbQualifiers.Items.Add(Properties.Strings.QualifierForm_No_fencers_qualify_);
				return;
			}
			else
			{
				foreach (var comp in quals.Keys)
				{
					// Only competitors whose value is exactly the veteran flag are hidden when the
					// box is unchecked; combined values are always listed.
					if ((quals[comp] != EventQualFor.Veteran.Value) || chkShowVets.Checked)
					{
						string fencerString = NameBuilder.BuildName(comp, true);
						string result;
						// Point earners are listed as such, with their qualifications appended
						// only when veterans are shown and the veteran flag is set.
						if ((quals[comp] & EventQualFor.EarnsPoints.Value) != 0)
						{
							result = string.Format(Properties.Strings.QualifierForm__0__earns_points, fencerString);
							if (chkShowVets.Checked && (quals[comp] & EventQualFor.Veteran.Value) != 0)
							{
								var qualForString = EventQualFor.BuildQualString(quals[comp], true,
									                    m_awarder.Gender, m_awarder.Weapon);
								result += Properties.Strings.QualifierForm__and_qualifies_for_ + qualForString;
							}
						}
						else
						{
							var qualForString = EventQualFor.BuildQualString(quals[comp], chkShowVets.Checked,
								                    m_awarder.Gender, m_awarder.Weapon);
							result = string.Format(Properties.Strings.QualifierForm__0__qualifies_for_______1_, fencerString, qualForString);
						}
						lbQualifiers.Items.Add(result);
					}
				}
			}

			// Display fence-offs
			if (curRule.PointsPercent == 0)
			{
				var fencers = m_awarder.MustFenceOff;
				// The fence-off button is available whenever any tied fencer remains.
				butFenceOffs.Enabled = fencers.Count > 0;
				foreach (var comp in fencers)
				{
					// Each tied competitor is listed against the awarder's current qualifying
					// event.
					var qual = EventQualFor.BuildQualString(m_awarder.CurQualEvent.Value, false, m_awarder.Gender, m_awarder.Weapon);
					var lbText = string.Format(Properties.Strings.QualifierForm__0__must_fence_off_for__1_, NameBuilder.BuildName(comp, true), qual);
					lbQualifiers.Items.Add(lbText);
				}
			}
		}

		/// <summary>
		/// Any level not listed here yields an empty string.
		/// </summary>
		private static string BuildFieldName(UsfaEventLevel lev)
		{
			switch (lev)
			{
				case UsfaEventLevel.Open:
					return "all";
				case UsfaEventLevel.Unrated:
					return "Unrated";
				case UsfaEventLevel.EAndUnder:
					return "E & Under";
				case UsfaEventLevel.DivIII:
					return "Div III";
				case UsfaEventLevel.DivII:
					return "Div II";
				case UsfaEventLevel.DivI:
					return "Div I";
				case UsfaEventLevel.DivIA:
					return "Div I-A";
				default:
					return "";
			}
		}

		private void butReset_Click(object sender, EventArgs e)
		{
			RecomputeQualifiers();
		}

		private void cbQualRule_SelectedIndexChanged(object sender, EventArgs e)
		{
			RecomputeQualifiers();
		}

		/// <summary>
		/// Only redraws; the awarder's results are not recomputed.
		/// </summary>
		private void chkShowVets_CheckedChanged(object sender, EventArgs e)
		{
			UpdateForm();
		}

		private void butEditPreQuals_Click(object sender, EventArgs e)
		{
			using (var pqf = new PreQualForm(m_awarder.Competitors))
			{
				// Recomputes only if the pre-qualification dialog closes with OK.
				if (DialogResult.OK == pqf.ShowDialog())
				{
					RecomputeQualifiers();
				}
			}
		}

		private void butFenceOffs_Click(object sender, EventArgs e)
		{
			using (var f = new QualifierFenceOffForm(m_awarder))
			{
				// Redraws without recomputing, so the fence-off choices kept by the awarder are
				// not overwritten.
				if (DialogResult.OK == f.ShowDialog())
					UpdateForm();
			}
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			// Leaving DialogResult unset keeps the dialog open; Cancel still closes it through
			// CancelButton.
			if (m_awarder.MustFenceOff.Count > 0)
			{
				MessageBox.Show(@"There are tied competitors that still need to fence-off to determine the final qualifications.  Click the ""Fence-offs"" button to select which competitors have won the fence-off.", @"Fence-offs Needed",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}

			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(QualifierForm));
			this.lbQualifiers = new ListBox();
			this.label1 = new Label();
			this.label7 = new Label();
			this.butOk = new Button();
			this.butCancel = new Button();
			this.butEditPreQuals = new Button();
			this.label9 = new Label();
			this.label10 = new Label();
			this.lblRule = new Label();
			this.cbQualRule = new ComboBox();
			this.butFenceOffs = new Button();
			this.butReset = new Button();
			this.chkShowVets = new CheckBox();
			this.lblEffectiveDate = new Label();
			this.SuspendLayout();

			resources.ApplyResources(this.lbQualifiers, "lbQualifiers");
			this.lbQualifiers.Name = "lbQualifiers";
			this.lbQualifiers.SelectionMode = SelectionMode.None;

			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";

			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";

			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.Name = "butOk";
			this.butOk.Click += new EventHandler(this.butOk_Click);

			this.butCancel.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.Name = "butCancel";

			resources.ApplyResources(this.butEditPreQuals, "butEditPreQuals");
			this.butEditPreQuals.Name = "butEditPreQuals";
			this.butEditPreQuals.Click += new EventHandler(this.butEditPreQuals_Click);

			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";

			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";

			this.lblRule.BorderStyle = BorderStyle.Fixed3D;
			resources.ApplyResources(this.lblRule, "lblRule");
			this.lblRule.Name = "lblRule";
			this.lblRule.UseMnemonic = false;

			this.cbQualRule.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cbQualRule, "cbQualRule");
			this.cbQualRule.Name = "cbQualRule";
			this.cbQualRule.SelectedIndexChanged += new EventHandler(this.cbQualRule_SelectedIndexChanged);

			resources.ApplyResources(this.butFenceOffs, "butFenceOffs");
			this.butFenceOffs.Name = "butFenceOffs";
			this.butFenceOffs.UseVisualStyleBackColor = true;
			this.butFenceOffs.Click += new EventHandler(this.butFenceOffs_Click);

			resources.ApplyResources(this.butReset, "butReset");
			this.butReset.Name = "butReset";
			this.butReset.Click += new EventHandler(this.butReset_Click);

			this.chkShowVets.Checked = true;
			this.chkShowVets.CheckState = CheckState.Checked;
			resources.ApplyResources(this.chkShowVets, "chkShowVets");
			this.chkShowVets.Name = "chkShowVets";
			this.chkShowVets.CheckedChanged += new EventHandler(this.chkShowVets_CheckedChanged);

			resources.ApplyResources(this.lblEffectiveDate, "lblEffectiveDate");
			this.lblEffectiveDate.Name = "lblEffectiveDate";

			resources.ApplyResources(this, "$this");
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.lblEffectiveDate);
			this.Controls.Add(this.chkShowVets);
			this.Controls.Add(this.butReset);
			this.Controls.Add(this.butFenceOffs);
			this.Controls.Add(this.cbQualRule);
			this.Controls.Add(this.lblRule);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.butEditPreQuals);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbQualifiers);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QualifierForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
