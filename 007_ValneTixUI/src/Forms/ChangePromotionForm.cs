/*
 * Modal dialog that wraps a PoolPromotionControl so the caller can choose how many competitors to
 * promote and whether a barrage is used. The constructor hands the starting values to the control.
 * The caller reads NumToPromote and Barrage back from it after the dialog closes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Summary description for ChangePromotionForm.
	/// </summary>
	public class ChangePromotionForm : System.Windows.Forms.Form, ILocalizable
	{
        #region Private Members

        /// <summary>
        /// Required designer variable.
        /// </summary> 
        private System.ComponentModel.Container components = null;

        private PoolPromotionControl promoCtl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
       
        #endregion 

        #region Constructor 

        public ChangePromotionForm(int numComps, int numToPromote, bool bBarrage, bool bAllowBarrage)
		{

			InitializeComponent();
            FontFixer.FixFonts(this);  

            // This must follow InitializeComponent, which creates promoCtl.
            promoCtl.Initialize( numComps, numToPromote, bBarrage, bAllowBarrage );
		}
		#endregion

        #region Public Members 

        /// <summary>
        /// Read straight from the control on every access; the form caches nothing itself.
        /// </summary>
        public int NumToPromote
        {
            get { return promoCtl.NumToPromote; }
        }

        public bool Barrage 
        {
            get { return promoCtl.Barrage; }
        }
        #endregion

        #region Dispose & Designer Generated 
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePromotionForm));
            this.promoCtl = new PoolPromotionControl();
            this.label1 = new System.Windows.Forms.Label();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promoCtl
            // 
            resources.ApplyResources(this.promoCtl, "promoCtl");
            this.promoCtl.Name = "promoCtl";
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
            // ChangePromotionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.promoCtl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ChangePromotionForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #endregion
    
    }
}
