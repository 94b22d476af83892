/*
 * Lists every type in the entry assembly that implements ILocalizable and previews the selected
 * one in a window beside the viewer. The language can be picked from the combo box or from a radio
 * button. A radio button selects the matching culture in the combo, and the combo handler sets the
 * UI culture and reopens the preview. m_curForm holds the single open preview, and each handler
 * closes it before building a new one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Globalization;
using ValneTix.Common;

/// <summary>
/// This form is for testing purposes 
/// it lists the Windows forms sorted in a a list box
/// selecting a windows form opens the form lists the form names and reflects the partitial class 
/// </summary>
///
namespace NorroRel
{
    public partial class FormViewer : Form
    {
        private Form m_curForm = null;
        /// <summary>
        /// Cultures offered in the combo box. The radio buttons are matched against this list by
        /// culture Name.
        /// </summary>
        private List<System.Globalization.CultureInfo> m_allLangs = null;

        public FormViewer()
        {
            InitializeComponent();
            m_allLangs = CultureManager.GetAvailableCultures().ToList();
            cbLanguage.Items.AddRange(m_allLangs.ToArray());
            // This fires cbLanguage_SelectedIndexChanged, which sets the UI culture and returns
            // early because no preview exists yet.
            cbLanguage.SelectedItem = CultureManager.CurrentCulture;
          
            // The list box is sorted and shows each Type by its Name, without the namespace.
            lbForms.Items.AddRange(GetFormList().ToArray());
        }

        private void lbForms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Closing the previous preview first keeps at most one open. The language handler
            // relies on this when it reopens the same selection.
            if(m_curForm != null)
            { 
                m_curForm.Close();
                m_curForm = null;
            }

            Type type = lbForms.SelectedItem as Type;

            if (type == null)
                return;
            try
            {
                // This needs a public parameterless constructor and a Control type. FeedStateForm,
                // whose only constructor takes a string, ends up in the catch below.
                Control control = (Control)Activator.CreateInstance(type);

                Form form;
                if (type.IsSubclassOf(typeof(Form)))
                {
                    form = (Form)control;
                }
                else
                {
                    // Non-Form controls are hosted in a plain form sized to the control. The
                    // control is anchored on all sides so it stretches with the form.
                    form = new Form();
                    form.SuspendLayout();
                    form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                    form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                    form.ClientSize = new System.Drawing.Size(control.Width, control.Height);
                    form.Controls.Add(control);
                    control.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom; ;
                    form.ResumeLayout(false);
                    form.Text = type.FullName;
                }

                form.StartPosition = FormStartPosition.Manual;
                // The preview is placed 8 pixels to the right of the viewer, aligned with its top
                // edge.
                form.Location = new Point(this.Right + 8, this.Top);
                form.Show();
                m_curForm = form;
                // Focus goes back to the list so the arrow keys keep browsing.
                lbForms.Focus();
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, and m_curForm stays null.
                Console.WriteLine(ex.Message);
            }
        }

        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            CultureInfo ci = cbLanguage.SelectedItem as CultureInfo;

            if (ci == null)
                return;

            // Because the culture is already set here, ChangeLanguage sees it as equal and does
            // not reapply resources. The new language reaches the preview through the reopen
            // below, or the next preview opened if none is open yet.
            if(!object.Equals(ci, Thread.CurrentThread.CurrentUICulture))
                 Thread.CurrentThread.CurrentUICulture = ci;

            // With no preview open there is nothing to reload.
            if (m_curForm == null)
                return;

            ChangeLanguage(ci);
            // The list handler ignores sender and e, so calling it with nulls reruns it for the
            // current selection.
            lbForms_SelectedIndexChanged(null, null);
            cbLanguage.Focus();
        }

        void OnRadioChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // The Checked state is not tested, so this runs for both the button turning on and the
            // one turning off. A button whose Text equals a culture Name, for example "fr",
            // selects that culture, which fires the combo handler. An unmatched text does nothing.
            var cultInfo = (from l in m_allLangs where l.Name == rb.Text select l).FirstOrDefault();
            if (cultInfo != null)
            {
                cbLanguage.SelectedItem = cultInfo;
            }
        }

        private Type[] GetFormList()
        {
            List<Type> fList = new List<Type>();

            Assembly assm = Assembly.GetEntryAssembly();
            Type[] types = assm.GetTypes();

            foreach (Type type in types)
            {
                // Types are matched by the interface's full name, so abstract types or ones
                // without a usable constructor are listed too. They then fail in the list
                // handler's catch.
                if (type.GetInterface(typeof(ILocalizable).FullName) != null)
                    fList.Add(type);                
            }

            return fList.ToArray();
        }

        private void ChangeLanguage(CultureInfo cultureInfo)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!object.Equals(cultureInfo, Thread.CurrentThread.CurrentUICulture))
                {
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    ComponentResourceManager resources = new ComponentResourceManager(m_curForm.GetType());
                    // Layout is suspended across the whole control tree, resources are applied to
                    // the form ("$this") and then to every descendant, and layout is resumed.
                    SuspendAllLayout(this);
                    resources.ApplyResources(this, "$this");
                    ForEachChildControl(this, resources);
                    ResumeAllLayout(this);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error changing language: " + e.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void ForEachChildControl(Control parentControl, ComponentResourceManager resources)
        {
            int i = 0;
            Control.ControlCollection controls = parentControl.Controls;
            int count = controls.Count;
            while (i < count)
            {
                Control control = controls[i];
                // Each control's resource key is its Name, such as "lbForms", the same key the
                // designer code uses.
                resources.ApplyResources(control, control.Name);
                if (control.HasChildren)
                {
                    ForEachChildControl(control, resources);
                }
                i++;
            }
        }

        private void SuspendAllLayout(Control parentControl)
        {
            parentControl.SuspendLayout();
            foreach (Control control in parentControl.Controls)
                SuspendAllLayout(control);
        }

        private void ResumeAllLayout(Control parentControl)
        {
            // Children resume before their parent, so the parent lays out last, after its children
            // are settled.
            foreach (Control control in parentControl.Controls)
                ResumeAllLayout(control);

            parentControl.ResumeLayout(false);
            parentControl.PerformLayout();
        }
    }
}
