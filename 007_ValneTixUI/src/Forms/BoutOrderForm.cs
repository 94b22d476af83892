/*
 * Dialog that shows a pool's bout order as a read-only list and lets the user switch between
 * standard and teammate order. A BoutOrderPresenter holds the current order and the competitor
 * data, and the form asks it for every value it displays. The presenter calls back through the
 * IBoutOrderView methods to warn the user or ask for confirmation. Each change request goes to the
 * presenter first, and UpdateForm then rebuilds the list. OK asks the presenter to accept the
 * changes, and its answer decides the dialog result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix;
using ValneTix.Model.Repository;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Summary description for BoutOrderForm.
    /// </summary>
    internal class BoutOrderForm : FTForm, IBoutOrderView, ILocalizable
    {
        #region Private Members

        private BoutOrderPresenter m_pres;

        /// <summary>
        /// Affiliation display flags, passed unchanged to AffiliationBuilder.Build for both fencers
        /// of every bout.
        /// </summary>
        bool m_bShowClubs;
        bool m_bShowDivs;
        bool m_bShowCountries;
       
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListBox lbBouts;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Label lblTitle;
        private Button butCancel;
        private System.Windows.Forms.Button butChangeOrder;

        #endregion

        #region Constructor

        /// <summary>
        /// The presenter is built before InitializeComponent, and UpdateForm must come after it
        /// because it writes to lbBouts, lblTitle and butChangeOrder.
        /// </summary>
        public BoutOrderForm(IUnitOfWork uow, PoolData pool,
            bool bShowClubs, bool bShowDivs, bool bShowCountries)
		{
            m_bShowClubs = bShowClubs;
            m_bShowDivs = bShowDivs;
            m_bShowCountries = bShowCountries;
            m_pres = new BoutOrderPresenter(this, uow, pool);
            SetPresenter(m_pres);

			InitializeComponent();
            FontFixer.FixFonts(this);
 
            UpdateForm();
        
            // A read-only presenter disables switching; the NCAA check below can only disable the
            // button further, never re-enable it.
            butChangeOrder.Enabled = !m_pres.ReadOnly;
            
            // For NCAA, don't allow teammate orders.
            //
            if( pool.ParentRound.ParentEvent.Authority.Abbreviation == "NCAA" )
                butChangeOrder.Enabled = false;
        
        }

        #endregion
     
        #region Private Methods

        /// <summary>
        /// Sets the title and button caption from the current order's kind, then refills lbBouts;
        /// it can run again after each order change because the list is cleared first.
        /// </summary>
        private void UpdateForm()
        {
            // set heading label
            if(m_pres.CurBoutOrder.IsTeammateOrder)
            {
                lblTitle.Text = Strings.BoutOrderForm_TeammateOrder;
                butChangeOrder.Text = Strings.BoutOrderForm_ChangeToStandardOrder;
            }
            else
            {
                if(m_pres.CurBoutOrder.IsWheelchairOrder)
                    lblTitle.Text = Strings.BoutOrderForm_WheellchairOrder;
                else
                    lblTitle.Text = Strings.BoutOrderForm_StandardOrder;

                butChangeOrder.Text = Strings.BoutOrderForm_ChangeToTeammateOrder;
            }

            List<string> strips = m_pres.StripNums;

            // iStrip indexes strips for the next divider; iBoutNum counts every bout in the order,
            // skipped ones included, so it stays aligned with IndexStartStrip2 and
            // IndexStartStrip3.
            int iStrip = 0;
            int iBoutNum = 0;

            // fill in the listbox
            lbBouts.Items.Clear();
            foreach (PoolBoutPair bp in m_pres.CurBoutOrder.Bouts)
            {
                // Possible strip divider
                //
                if (strips.Count > 1)
                {
                    // With three strips, IndexStartStrip2 = 5 and IndexStartStrip3 = 10, dividers
                    // go before bouts 0, 5 and 10, naming strips[0], strips[1] and strips[2] in
                    // turn. The divider is added before the withdrawal check, so it still appears
                    // when the first bout of a strip is skipped.
                    if (iBoutNum == 0
                        || iBoutNum == m_pres.CurBoutOrder.IndexStartStrip2
                        || iBoutNum == m_pres.CurBoutOrder.IndexStartStrip3)
                    {
                        this.lbBouts.Items.Add(
                                        string.Format("--- {0} {1} ---", Strings.General_Strip, strips[iStrip])
                                    );
                        iStrip++;
                    }
                }

                int cn1 = bp.CompetitorNum1;
                int cn2 = bp.CompetitorNum2;
                Competitor c1 = m_pres.GetPoolCompetitor(cn1);
                Competitor c2 = m_pres.GetPoolCompetitor(cn2);

                // skip this bout if one of the fencers has withdrawn
                if (m_pres.IsWDX(c1) || m_pres.IsWDX(c2))
                {
                    // The counter still advances here so that later strip boundaries land on the
                    // right bouts.
                    iBoutNum++;
                    continue;
                }

                string affil1 = AffiliationBuilder.Build(c1, true, m_bShowClubs, m_bShowDivs, m_bShowCountries);
                string affil2 = AffiliationBuilder.Build(c2, true, m_bShowClubs, m_bShowDivs, m_bShowCountries);

                // Put the lefty first.
                string sBout; 

                // Ties, including no lefties on either side, keep the stored order; for example,
                // if c1 has 0 and c2 has 1, c2's number and name come first.
                if (c2.NumLeftys > c1.NumLeftys)
                {
                    // Both competitor numbers come first, then the name and affiliation of the
                    // first-listed fencer, then those of the second.
                    sBout = string.Format(Strings.BoutOrderForm_OrderItem,
                       cn2, cn1,
                       NameBuilder.BuildName(c2, false), affil2,
                       NameBuilder.BuildName(c1, false), affil1);
                }
                else
                {
                    sBout = string.Format(Strings.BoutOrderForm_OrderItem,
                        cn1, cn2,
                        NameBuilder.BuildName(c1, false), affil1,
                        NameBuilder.BuildName(c2, false), affil2);
                }

                lbBouts.Items.Add(sBout);

                iBoutNum++;
            }        
        }

        #endregion 

        #region Event Handlers

        /// <summary>
        /// The presenter may prompt or warn through the IBoutOrderView methods before the list is
        /// rebuilt.
        /// </summary>
        private void butChangeOrder_Click(object sender, System.EventArgs e)
        {
            m_pres.OnChangeOrder();
            UpdateForm();
        }

        /// <summary>
        /// Setting DialogResult closes the modal form; a false result from AcceptChanges closes it
        /// as Cancel.
        /// </summary>
        private void butOk_Click(object sender, System.EventArgs e)
        {
            if( m_pres.AcceptChanges() )
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        #endregion 

        #region IBoutOrderView Members

        /// <summary>
        /// Wheelchair pools get a fixed message; otherwise the message is formatted with the pool
        /// size limits minSize and maxSize.
        /// </summary>
        public void AnnounceNoTeammateOrder(int minSize, int maxSize, bool bChair)
        {
            string msg;

            if (bChair)
                msg = Strings.BoutOrderForm_NoChairTeammate;
            else
                msg = string.Format(Strings.BoutOrderForm_TeammateOrderLimits, minSize, maxSize);

            UIUtil.ShowWarning(msg);
        }

        public bool ConfirmChangeToTeammateOrder()
        {
            return UIUtil.ShowYesNoPrompt(Strings.BoutOrderForm_ConfirmTeammateOrder
                        , Strings.BoutOrderForm_ConfirmTeammateOrderTitle, true);
        }

        public void AnnounceTeammateOrderNotSelected()
        {
            UIUtil.ShowWarning(Strings.BoutOrderForm_NoTeammateOrderFound);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoutOrderForm));
            this.lbBouts = new System.Windows.Forms.ListBox();
            this.butOk = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.butChangeOrder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbBouts
            // 
            resources.ApplyResources(this.lbBouts, "lbBouts");
            this.lbBouts.Name = "lbBouts";
            this.lbBouts.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butOk.Name = "butOk";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            // 
            // butChangeOrder
            // 
            resources.ApplyResources(this.butChangeOrder, "butChangeOrder");
            this.butChangeOrder.Name = "butChangeOrder";
            this.butChangeOrder.UseVisualStyleBackColor = true;
            this.butChangeOrder.Click += new System.EventHandler(this.butChangeOrder_Click);
            // 
            // BoutOrderForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butChangeOrder);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.lbBouts);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BoutOrderForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion
    }
}
