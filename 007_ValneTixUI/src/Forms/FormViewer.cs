/*
 * Previews each type in the entry assembly that implements ILocalizable, one at a time, under a
 * chosen UI culture. The list box holds those types sorted by name. Selecting one closes the
 * previous preview, creates a fresh instance, wraps a plain control in a host form, and shows the
 * result beside the viewer. The language combo box and the radio buttons both end in setting the
 * thread's CurrentUICulture. When a preview is open, the combo handler also applies resources and
 * recreates the preview so its InitializeComponent loads strings for the new culture. m_curForm is
 * the single shared handle to the open preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValneTix.Common;

namespace ValneTix.UI.Forms
{
    public class FormViewer : Form
    {
        private Form m_curForm;
        private List<CultureInfo> m_allLangs;

        public FormViewer()
        {
            this.InitializeComponent();

            this.m_allLangs = CultureManager.GetAvailableCultures().ToList();

            this.cbLanguage.Items.AddRange( this.m_allLangs.ToArray() );
            // Setting SelectedItem raises SelectedIndexChanged; with no preview open yet, the
            // handler only sets the thread's UI culture.
            this.cbLanguage.SelectedItem = CultureManager.CurrentCulture;

            this.lbForms.Items.AddRange( this.GetFormList() );

            // setup initial values
            this.rbEn.Checked = true;
        }

        private void lbForms_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if( this.m_curForm != null )
            {
                this.m_curForm.Close();
                this.m_curForm = null;
            }//end if

            // A null selection leaves no preview open, because the previous one has already been
            // closed above.
            Type curType = this.lbForms.SelectedItem as Type;
            if( curType == null )
                return;

            try
            {
                // Uses the public parameterless constructor; a type without one, an abstract type,
                // or a type not derived from Control throws here and is reported by the catch
                // below.
                Control curControl = (Control)Activator.CreateInstance(curType);
                Form newForm;
                if( curType.IsSubclassOf( typeof( Form ) ) )
                {
                    newForm = (Form)curControl;
                }
                else // treat as user control
                {
                    // A non-form control gets a host form whose client area matches the control's
                    // size, with the control anchored on all four sides so it stretches if the
                    // host is resized.
                    newForm = new Form();
                    newForm.SuspendLayout();
                    newForm.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
                    newForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                    newForm.ClientSize = new System.Drawing.Size( curControl.Width, curControl.Height );
                    newForm.Controls.Add( curControl );
                    curControl.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ));
                    newForm.ResumeLayout( false );
                    newForm.Text = curType.FullName;
                }//end if

                newForm.StartPosition = FormStartPosition.Manual;
                // Placed 8 pixels to the right of the viewer's right edge and aligned with its
                // top, so both windows stay visible.
                newForm.Location = new Point( this.Right + 8, this.Top );

                newForm.Show();

                this.m_curForm = newForm;
                // Showing the preview activates it; focus is returned to the list so the arrow
                // keys keep stepping through types.
                this.lbForms.Focus();
            }
            catch( Exception ex )
            {
                Console.WriteLine( ex.Message );
            }//end try-catch
        }

        private void cbLanguage_SelectedIndexChanged(Object sender, EventArgs e)
        {
            CultureInfo curInfo = this.cbLanguage.SelectedItem as CultureInfo;
            if( curInfo == null )
                return;

            // The equality check avoids reassigning an unchanged culture.
            if( !Object.Equals( curInfo, Thread.CurrentThread.CurrentUICulture ) )
                Thread.CurrentThread.CurrentUICulture = curInfo;

            // With no preview open, the culture waits for the next preview opened.
            if( this.m_curForm == null )
                return;

            this.ChangeLanguage( curInfo );

            // Null arguments are fine because the handler reads only lbForms.SelectedItem; it
            // closes the open preview and builds a new instance, whose resources now load under
            // the new culture.
            this.lbForms_SelectedIndexChanged( null, null );
            this.cbLanguage.Focus();
        }

        private void OnRadioChanged(Object sender, EventArgs e)
        {
            Control ctl = (Control)sender;
            // Matches the radio button's Text against the culture Name; if no available culture
            // matches, nothing changes. The handler does not test Checked, so it also runs for the
            // button being unchecked.
            CultureInfo selLang = this.m_allLangs.FirstOrDefault( l => l.Name == ctl.Text );
            if( selLang != null )
            {
                this.cbLanguage.SelectedItem = selLang;
            }//end if
        }

        /// <summary> Get list of forms/types that support viewing in this utility </summary>
        private Type[] GetFormList()
        {
            List<Type> typeList = new List<Type>();
            foreach( Type t in Assembly.GetEntryAssembly().GetTypes() )
            {
                // Looked up by the interface's full name; a type implementing ILocalizable
                // directly or through a base type is included.
                if( t.GetInterface( typeof( ILocalizable ).FullName ) != null )
                    typeList.Add( t );
            }//end foreach

            return typeList.ToArray();
        }

        /// <summary> Change the application language. </summary>
        private void ChangeLanguage(CultureInfo cultureInfo)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Change the language if it's not already changed
                if( !Object.Equals( cultureInfo, Thread.CurrentThread.CurrentUICulture ) )
                {
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;

                    // Resources come from the preview form's type but are applied to this viewer
                    // and its children, keyed by "$this" and by each control's Name.
                    ComponentResourceManager resources = new ComponentResourceManager( this.m_curForm.GetType() );
                    this.SuspendAllLayout( this );
                    resources.ApplyResources( this, "$this" );
                    this.ForEachChildControl( this, resources );
                    this.ResumeAllLayout( this );
                }//end if

                return;
            }
            catch( Exception ex )
            {
                Console.WriteLine( "Error changing language: " + ex.Message );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }//end try-catch
        }

        /// <summary> Applies resources to child controls, recursively.  Used for language changing. </summary>
        private void ForEachChildControl(Control parentControl, ComponentResourceManager resources)
        {
            // Update all my children
            Control.ControlCollection controls = parentControl.Controls;
            // Walks the tree depth-first, applying each control's resources before recursing into
            // its children.
            int count = controls.Count;
            for( int i = 0; i < count; i++ )
            {
                Control control = controls[i];
                resources.ApplyResources( control, control.Name );

                if( control.HasChildren )
                    this.ForEachChildControl( control, resources );
            }//end for
        }

        /// <summary> Suspend layout of all parents and childrent.  Used for language changing. </summary>
        private void SuspendAllLayout(Control parentControl)
        {
            // Each parent is suspended before its children, working top-down.
            parentControl.SuspendLayout();
            foreach( Control child in parentControl.Controls )
                this.SuspendAllLayout( child );
        }

        /// <summary> Resume layout of all parents and childrent.  Used for language changing. </summary>
        private void ResumeAllLayout(Control parentControl)
        {
            // Children resume and lay out before their parent, so the parent's PerformLayout sees
            // the children's final sizes.
            foreach( Control child in parentControl.Controls )
                this.ResumeAllLayout( child );
            parentControl.ResumeLayout( false );
            parentControl.PerformLayout();
        }

        /// <summary> Clean up any resources being used. </summary>
        ///
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (this.components != null) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FormViewer ) );
            this.lbForms = new System.Windows.Forms.ListBox();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.rbEn = new System.Windows.Forms.RadioButton();
            this.rbZh = new System.Windows.Forms.RadioButton();
            this.rbFr = new System.Windows.Forms.RadioButton();
            this.rbDe = new System.Windows.Forms.RadioButton();
            this.rbPl = new System.Windows.Forms.RadioButton();
            this.rbEs = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lbForms
            // 
            resources.ApplyResources( this.lbForms, "lbForms" );
            this.lbForms.DisplayMember = "Name";
            this.lbForms.FormattingEnabled = true;
            this.lbForms.Name = "lbForms";
            this.lbForms.Sorted = true;
            this.lbForms.SelectedIndexChanged += new System.EventHandler( this.lbForms_SelectedIndexChanged );
            // 
            // cbLanguage
            // 
            this.cbLanguage.DisplayMember = "DisplayName";
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            resources.ApplyResources( this.cbLanguage, "cbLanguage" );
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Sorted = true;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler( this.cbLanguage_SelectedIndexChanged );
            // 
            // rbEn
            // 
            resources.ApplyResources( this.rbEn, "rbEn" );
            this.rbEn.Name = "rbEn";
            this.rbEn.TabStop = true;
            this.rbEn.UseVisualStyleBackColor = true;
            this.rbEn.CheckedChanged += new System.EventHandler( this.OnRadioChanged );
            // 
            // rbZh
            // 
            resources.ApplyResources( this.rbZh, "rbZh" );
            this.rbZh.Name = "rbZh";
            this.rbZh.TabStop = true;
            this.rbZh.UseVisualStyleBackColor = true;
            this.rbZh.CheckedChanged += new System.EventHandler( this.OnRadioChanged );
            // 
            // rbFr
            // 
            resources.ApplyResources( this.rbFr, "rbFr" );
            this.rbFr.Name = "rbFr";
            this.rbFr.TabStop = true;
            this.rbFr.UseVisualStyleBackColor = true;
            this.rbFr.CheckedChanged += new System.EventHandler( this.OnRadioChanged );
            // 
            // rbDe
            // 
            resources.ApplyResources( this.rbDe, "rbDe" );
            this.rbDe.Name = "rbDe";
            this.rbDe.TabStop = true;
            this.rbDe.UseVisualStyleBackColor = true;
            this.rbDe.CheckedChanged += new System.EventHandler( this.OnRadioChanged );
            // 
            // rbPl
            // 
            resources.ApplyResources( this.rbPl, "rbPl" );
            this.rbPl.Name = "rbPl";
            this.rbPl.TabStop = true;
            this.rbPl.UseVisualStyleBackColor = true;
            this.rbPl.CheckedChanged += new System.EventHandler( this.OnRadioChanged );
            // 
            // rbEs
            // 
            resources.ApplyResources( this.rbEs, "rbEs" );
            this.rbEs.Name = "rbEs";
            this.rbEs.TabStop = true;
            this.rbEs.UseVisualStyleBackColor = true;
            this.rbEs.CheckedChanged += new System.EventHandler( this.OnRadioChanged );
            // 
            // FormViewer
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.rbEs );
            this.Controls.Add( this.rbPl );
            this.Controls.Add( this.rbDe );
            this.Controls.Add( this.rbFr );
            this.Controls.Add( this.rbZh );
            this.Controls.Add( this.rbEn );
            this.Controls.Add( this.cbLanguage );
            this.Controls.Add( this.lbForms );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormViewer";
            this.ShowIcon = false;
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private ListBox lbForms;
        private ComboBox cbLanguage;
        private RadioButton rbEn;
        private RadioButton rbZh;
        private RadioButton rbFr;
        private RadioButton rbDe;
        private RadioButton rbPl;
        private RadioButton rbEs;

        #endregion Windows Form Designer generated code
    }
}
