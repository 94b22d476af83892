/*
 * Dialog that collects a strip choice and a start time for each of ten slots: the 16, 9-to-16
 * (three), 8, 5-to-8 (two), semis, bronze and gold. The constructor builds the controls, fills
 * every strip combo with the same five localized presets, and enables the panel holding the 16 and
 * 9-to-16 controls only when asked. Each time box is normalized when focus leaves it, through
 * FormatTime and ParseTime. OK and Cancel close the dialog with their DialogResult, after which
 * the caller reads the trimmed values through the read-only properties.
 */
using System;
using System.Windows.Forms;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal partial class AssignAPFStripsForm : Form, ILocalizable
    {
        public AssignAPFStripsForm(bool bAPF16)
        {
            // Must run before the AddStrips calls, because it creates the combo boxes they fill.
            this.InitializeComponent();
            FontFixer.FixFonts(this);
            this.AddStrips(this.cbStrips16);
            this.AddStrips(this.cbStrips8);
            this.AddStrips(this.cbStrips9to16_1);
            this.AddStrips(this.cbStrips9to16_2);
            this.AddStrips(this.cbStrips9to16_3);
            this.AddStrips(this.cbStrips5to8_1);
            this.AddStrips(this.cbStrips5to8_2);
            this.AddStrips(this.cbStripsBronze);
            this.AddStrips(this.cbStripsSemis);
            this.AddStrips(this.cbStripsGold);

            // Disabling the panel also disables its child controls, the 16 and 9-to-16 combos and
            // time boxes. Their properties can still be read and return whatever text they hold.
            panel16.Enabled = bAPF16;
        }


        /// <summary>
        /// Fills one combo with five entries: a podium option, then four orders that mix the blue,
        /// yellow, green and red names with the numbers 5 to 8.
        /// </summary>
        private void AddStrips(System.Windows.Forms.ComboBox cbStrips)
        {
            // Clearing first means a repeat call on the same combo replaces the list instead of
            // appending a second copy.
            cbStrips.Items.Clear();

            // The entries are built from the Strings resources when the form is constructed, so
            // they use the UI culture current at that moment.
            cbStrips.Items.AddRange(new object[] { Strings.General_Podium,
                                                    Strings.General_Blue + 
                                                    ", " + Strings.General_Yellow + 
                                                    ", " + Strings.General_Green + 
                                                    ", " + Strings.General_Red,
                                                    Strings.General_Blue + ", 5, 6, " + 
                                                    Strings.General_Yellow + ", " + 
                                                    Strings.General_Green + ", 7, 8, " + 
                                                    Strings.General_Red,
                                                    Strings.General_Blue + ", 5, " + 
                                                    Strings.General_Yellow + ", 6, " + 
                                                    Strings.General_Green + ", 7, " + 
                                                    Strings.General_Red + ", 8",
                                                    Strings.General_Blue + ", " + 
                                                    Strings.General_Yellow + ", " + 
                                                    Strings.General_Green + ", " + 
                                                    Strings.General_Red + ", 5, 6, 7, 8",
                                                                            });
        }


        /// <summary>
        /// Every strip property returns the combo's displayed Text with outer whitespace trimmed,
        /// not a selected index. Callers therefore receive the localized preset text, or typed text
        /// where the combo accepts typing.
        /// </summary>
        public string Strips16
        {
            get
            {
                return this.cbStrips16.Text.Trim();
            }
        }

        public string Strips8
        {
            get
            {
                return this.cbStrips8.Text.Trim();
            }
        }

        public string Strips9to16_1
        {
            get
            {
                return this.cbStrips9to16_1.Text.Trim();
            }
        }

        public string Strips9to16_2
        {
            get
            {
                return this.cbStrips9to16_2.Text.Trim();
            }
        }

        public string Strips9to16_3
        {
            get
            {
                return this.cbStrips9to16_3.Text.Trim();
            }
        }

        public string Strips5to8_1
        {
            get
            {
                return this.cbStrips5to8_1.Text.Trim();
            }
        }

        public string Strips5to8_2
        {
            get
            {
                return this.cbStrips5to8_2.Text.Trim();
            }
        }

        public string StripsBronze
        {
            get
            {
                return this.cbStripsBronze.Text.Trim();
            }
        }

        public string StripsSemis
        {
            get
            {
                return this.cbStripsSemis.Text.Trim();
            }
        }

        public string StripsGold
        {
            get
            {
                return this.cbStripsGold.Text.Trim();
            }
        }

        /// <summary>
        /// Every time property returns the box's text trimmed. After the box has lost focus once,
        /// that text is either a short time string or empty.
        /// </summary>
        public string Time16
        {
            get
            {
                return this.txtTime16.Text.Trim();
            }
        }

        public string Time8
        {
            get
            {
                return this.txtTime8.Text.Trim();
            }
        }

        public string Time9to16_1
        {
            get
            {
                return this.txtTime9to16_1.Text.Trim();
            }
        }

        public string Time9to16_2
        {
            get
            {
                return this.txtTime9to16_2.Text.Trim();
            }
        }

        public string Time9to16_3
        {
            get
            {
                return this.txtTime9to16_3.Text.Trim();
            }
        }

        public string Time5to8_1
        {
            get
            {
                return this.txtTime5to8_1.Text.Trim();
            }
        }

        public string Time5to8_2
        {
            get
            {
                return this.txtTime5to8_2.Text.Trim();
            }
        }

        public string TimeBronze
        {
            get
            {
                return this.txtTimeBronze.Text.Trim();
            }
        }

        public string TimeSemis
        {
            get
            {
                return this.txtTimeSemis.Text.Trim();
            }
        }

        public string TimeGold
        {
            get
            {
                return this.txtTimeGold.Text.Trim();
            }
        }

        /// <summary>
        /// Normalizes a time entry to the current culture's short time format. Null, empty and
        /// unparsable input all become an empty string. For example, "14:30" under en-US yields
        /// "2:30 PM".
        /// </summary>
        private string ParseTime(string str)
        {
            DateTime time;

            // The null and empty check runs first so that Trim is never called on null.
            if (!string.IsNullOrEmpty(str) && DateTime.TryParse(str.Trim(), out time))
            {
                return time.ToShortTimeString();
            }

            // An unparsable entry becomes empty rather than being kept, so FormatTime clears a bad
            // value from the box.
            return string.Empty;
        }

        /// <summary>
        /// Leave handler shared by all ten time boxes. It rewrites the sender's text with
        /// ParseTime's result.
        /// </summary>
        private void FormatTime(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Skips any sender that is not a TextBox, so the handler does nothing if it is
            // attached to another kind of control.
            if (tb == null)
            {
                return;
            }

            tb.Text = ParseTime(tb.Text);
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignAPFStripsForm));
            this.label1 = new System.Windows.Forms.Label();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.cbStrips16 = new System.Windows.Forms.ComboBox();
            this.txtTime16 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbStrips8 = new System.Windows.Forms.ComboBox();
            this.txtTime8 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbStrips9to16_1 = new System.Windows.Forms.ComboBox();
            this.txtTime9to16_1 = new System.Windows.Forms.TextBox();
            this.cbStrips9to16_2 = new System.Windows.Forms.ComboBox();
            this.txtTime9to16_2 = new System.Windows.Forms.TextBox();
            this.cbStrips9to16_3 = new System.Windows.Forms.ComboBox();
            this.txtTime9to16_3 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cbStrips5to8_2 = new System.Windows.Forms.ComboBox();
            this.txtTime5to8_2 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbStrips5to8_1 = new System.Windows.Forms.ComboBox();
            this.txtTime5to8_1 = new System.Windows.Forms.TextBox();
            this.cbStripsBronze = new System.Windows.Forms.ComboBox();
            this.txtTimeBronze = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cbStripsSemis = new System.Windows.Forms.ComboBox();
            this.txtTimeSemis = new System.Windows.Forms.TextBox();
            this.cbStripsGold = new System.Windows.Forms.ComboBox();
            this.txtTimeGold = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.panel16 = new System.Windows.Forms.Panel();
            this.panel16.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // cbStrips16
            // 
            resources.ApplyResources(this.cbStrips16, "cbStrips16");
            this.cbStrips16.FormattingEnabled = true;
            this.cbStrips16.Name = "cbStrips16";
            // 
            // txtTime16
            // 
            resources.ApplyResources(this.txtTime16, "txtTime16");
            this.txtTime16.Name = "txtTime16";
            this.txtTime16.Leave += new System.EventHandler(this.FormatTime);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbStrips8
            // 
            resources.ApplyResources(this.cbStrips8, "cbStrips8");
            this.cbStrips8.FormattingEnabled = true;
            this.cbStrips8.Name = "cbStrips8";
            // 
            // txtTime8
            // 
            resources.ApplyResources(this.txtTime8, "txtTime8");
            this.txtTime8.Name = "txtTime8";
            this.txtTime8.Leave += new System.EventHandler(this.FormatTime);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbStrips9to16_1
            // 
            resources.ApplyResources(this.cbStrips9to16_1, "cbStrips9to16_1");
            this.cbStrips9to16_1.FormattingEnabled = true;
            this.cbStrips9to16_1.Name = "cbStrips9to16_1";
            // 
            // txtTime9to16_1
            // 
            resources.ApplyResources(this.txtTime9to16_1, "txtTime9to16_1");
            this.txtTime9to16_1.Name = "txtTime9to16_1";
            this.txtTime9to16_1.Leave += new System.EventHandler(this.FormatTime);
            // 
            // cbStrips9to16_2
            // 
            resources.ApplyResources(this.cbStrips9to16_2, "cbStrips9to16_2");
            this.cbStrips9to16_2.FormattingEnabled = true;
            this.cbStrips9to16_2.Name = "cbStrips9to16_2";
            // 
            // txtTime9to16_2
            // 
            resources.ApplyResources(this.txtTime9to16_2, "txtTime9to16_2");
            this.txtTime9to16_2.Name = "txtTime9to16_2";
            this.txtTime9to16_2.Leave += new System.EventHandler(this.FormatTime);
            // 
            // cbStrips9to16_3
            // 
            resources.ApplyResources(this.cbStrips9to16_3, "cbStrips9to16_3");
            this.cbStrips9to16_3.FormattingEnabled = true;
            this.cbStrips9to16_3.Name = "cbStrips9to16_3";
            // 
            // txtTime9to16_3
            // 
            resources.ApplyResources(this.txtTime9to16_3, "txtTime9to16_3");
            this.txtTime9to16_3.Name = "txtTime9to16_3";
            this.txtTime9to16_3.Leave += new System.EventHandler(this.FormatTime);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cbStrips5to8_2
            // 
            resources.ApplyResources(this.cbStrips5to8_2, "cbStrips5to8_2");
            this.cbStrips5to8_2.FormattingEnabled = true;
            this.cbStrips5to8_2.Name = "cbStrips5to8_2";
            // 
            // txtTime5to8_2
            // 
            resources.ApplyResources(this.txtTime5to8_2, "txtTime5to8_2");
            this.txtTime5to8_2.Name = "txtTime5to8_2";
            this.txtTime5to8_2.Leave += new System.EventHandler(this.FormatTime);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cbStrips5to8_1
            // 
            resources.ApplyResources(this.cbStrips5to8_1, "cbStrips5to8_1");
            this.cbStrips5to8_1.FormattingEnabled = true;
            this.cbStrips5to8_1.Name = "cbStrips5to8_1";
            // 
            // txtTime5to8_1
            // 
            resources.ApplyResources(this.txtTime5to8_1, "txtTime5to8_1");
            this.txtTime5to8_1.Name = "txtTime5to8_1";
            this.txtTime5to8_1.Leave += new System.EventHandler(this.FormatTime);
            // 
            // cbStripsBronze
            // 
            resources.ApplyResources(this.cbStripsBronze, "cbStripsBronze");
            this.cbStripsBronze.FormattingEnabled = true;
            this.cbStripsBronze.Name = "cbStripsBronze";
            // 
            // txtTimeBronze
            // 
            resources.ApplyResources(this.txtTimeBronze, "txtTimeBronze");
            this.txtTimeBronze.Name = "txtTimeBronze";
            this.txtTimeBronze.Leave += new System.EventHandler(this.FormatTime);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // cbStripsSemis
            // 
            resources.ApplyResources(this.cbStripsSemis, "cbStripsSemis");
            this.cbStripsSemis.FormattingEnabled = true;
            this.cbStripsSemis.Name = "cbStripsSemis";
            // 
            // txtTimeSemis
            // 
            resources.ApplyResources(this.txtTimeSemis, "txtTimeSemis");
            this.txtTimeSemis.Name = "txtTimeSemis";
            this.txtTimeSemis.Leave += new System.EventHandler(this.FormatTime);
            // 
            // cbStripsGold
            // 
            resources.ApplyResources(this.cbStripsGold, "cbStripsGold");
            this.cbStripsGold.FormattingEnabled = true;
            this.cbStripsGold.Name = "cbStripsGold";
            // 
            // txtTimeGold
            // 
            resources.ApplyResources(this.txtTimeGold, "txtTimeGold");
            this.txtTimeGold.Name = "txtTimeGold";
            this.txtTimeGold.Leave += new System.EventHandler(this.FormatTime);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // panel16
            // 
            resources.ApplyResources(this.panel16, "panel16");
            this.panel16.Controls.Add(this.cbStrips9to16_3);
            this.panel16.Controls.Add(this.txtTime16);
            this.panel16.Controls.Add(this.cbStrips16);
            this.panel16.Controls.Add(this.label2);
            this.panel16.Controls.Add(this.txtTime9to16_1);
            this.panel16.Controls.Add(this.cbStrips9to16_1);
            this.panel16.Controls.Add(this.label4);
            this.panel16.Controls.Add(this.txtTime9to16_2);
            this.panel16.Controls.Add(this.cbStrips9to16_2);
            this.panel16.Controls.Add(this.txtTime9to16_3);
            this.panel16.Controls.Add(this.label5);
            this.panel16.Controls.Add(this.label6);
            this.panel16.Controls.Add(this.label7);
            this.panel16.Name = "panel16";
            // 
            // AssignAPFStripsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.panel16);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cbStripsGold);
            this.Controls.Add(this.txtTimeGold);
            this.Controls.Add(this.cbStripsBronze);
            this.Controls.Add(this.txtTimeBronze);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cbStripsSemis);
            this.Controls.Add(this.txtTimeSemis);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cbStrips5to8_2);
            this.Controls.Add(this.txtTime5to8_2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cbStrips5to8_1);
            this.Controls.Add(this.txtTime5to8_1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbStrips8);
            this.Controls.Add(this.txtTime8);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AssignAPFStripsForm";
            this.ShowInTaskbar = false;
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
