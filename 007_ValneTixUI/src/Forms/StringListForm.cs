/*
 * Shows lines in a read-only text box under a report header and lets the user print, preview or
 * export them as a text file. The header given to the constructor is kept in one field. The load
 * handler uses it for the caption, and the print and export paths use it for their headings. The
 * print and preview buttons share one click handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Shows a list of strings that can be printed or saved.
	/// </summary>
    internal partial class StringListForm : Form, ILocalizable
    {
        private ReportHeader m_header;

		#region ctor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="header">List header</param>
        /// <param name="strs">Input list of strings</param>
        public StringListForm(ReportHeader header, System.Collections.Generic.IEnumerable<string> strs)
		{
            m_header = header;
			InitializeComponent();
            FontFixer.FixFonts(this);

            // Each string becomes one line of the box. Select(0, 0) then puts the caret at the
            // start with no text selected.
            txtStrings.Lines = strs.ToArray();
            txtStrings.Select(0,0);
		}
        #endregion

        #region Event Handlers
        private void StringListForm_Load(object sender, EventArgs e)
        {
            Text = m_header.Title;
        }

		/// <summary>
		/// Print button handler.
		/// </summary>
		/// <param name="sender">Event source</param>
		/// <param name="e">Dummy args</param>
		private void butPrint_Click(object sender, EventArgs e)
		{
            var document = new StringListPrintDocument(m_header, txtStrings.Lines, true);
		    // butPreview is wired to this same handler, so the sender decides between the preview
		    // call and the direct print call.
		    if (sender == butPreview)
            {
                PrintUtil.PrintDocumentWithPreview(document);
            }
            else
            {
                PrintUtil.PrintDocument(document, false);
            }
		}

		/// <summary>
		/// Save button handler.
		/// </summary>
		/// <param name="sender">Event source</param>
		/// <param name="e">Dummy args</param>
		private void butSave_Click(object sender, EventArgs e)
		{
            var dlg = new SaveFileDialog();
			using (dlg)
			{
				dlg.DefaultExt = "txt";
                dlg.Filter = Strings.StringListForm_TextFiles + " (*.txt)|*.txt";
				dlg.RestoreDirectory = true;
                dlg.Title = Strings.StringListForm_SaveTitle;
				dlg.FileName = "";

				// Only Cancel stops here. Any other result goes on, but a name that is blank after
				// trimming also ends without writing.
				if (dlg.ShowDialog() == DialogResult.Cancel) return;

				var fileName = dlg.FileName.Trim();
				if (fileName == "") return;

				SaveTextFile(fileName);
			}
		}
        #endregion // Event Handlers

        /// <summary>
        /// Word wrap state
        /// </summary>
        public bool WordWrap { set { txtStrings.WordWrap = value; } }

		#region Private
		/// <summary>
		/// Writes the title, then a blank line, then the header rows in two aligned columns. A
		/// blank line follows those rows only when there are any, then every line of the text box.
		/// Any exception is shown in an error box rather than thrown.
		/// </summary>
		private void SaveTextFile(string filename)
		{
			try
			{
				var sw = File.CreateText(filename);
				using (sw)
				{
                    sw.WriteLine(m_header.Title);
                    sw.WriteLine();

				    // The first pass finds the widest label so that the second pass can pad every
				    // label to that width.
				    int maxLabelWidth = 0;
				    for (int nR = 0; nR < m_header.NumLines; ++nR)
				    {
				        var label = m_header.GetLabel(nR);
				        if (label.Length > maxLabelWidth)
				        {
				            maxLabelWidth = label.Length;
				        }
				    }

                    if (m_header.NumLines > 0)
                    {
                        for (int nR = 0; nR < m_header.NumLines; ++nR )
                        {
                            var label = m_header.GetLabel(nR);
                            var value = m_header.GetValue(nR);
                            // For a widest label of 10 this builds "{0,-10}  {1}", so "Event" is
                            // left-justified in 10 characters, followed by two spaces and the
                            // value.
                            var fmt = string.Format("{{0,-{0}}}  {{1}}", maxLabelWidth);
                            sw.WriteLine(fmt, label, value);
                        }
                        sw.WriteLine();
                    }

                    foreach (string s in txtStrings.Lines)
                    {
                        sw.WriteLine(s);
                    }
				}
			}
			catch (Exception x)
			{
                UIUtil.ShowError(Strings.StringListForm_Error + " " + x.Message, "SaveReport");
			}
		}
        #endregion Private
    }
}
