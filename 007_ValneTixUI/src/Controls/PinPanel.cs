/*
 * A side panel that collapses to a narrow bar. Shown, it is ShowWidth wide with a hide button.
 * Collapsed, only the 24-pixel bar remains, with a show button and the caption drawn vertically.
 * Visibility of the bar is the only collapsed-state flag. With CollapseRight and a LeftPanel set,
 * the neighbouring panel widens or narrows by the freed width and this control moves to that
 * panel's right edge.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ValneTix.UI.Controls 
{
	/// <summary>
	/// ParentControlDesigner lets child controls be dropped into this control in the designer.
	/// </summary>
	[System.ComponentModel.DesignerAttribute("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))] 
	internal class PinPanel : System.Windows.Forms.UserControl
	{
		//--- members ---
		int m_showWidth;
		/// <summary>
		/// True when the panel sits to the right of LeftPanel and gives its space to that panel
		/// when hidden.
		/// </summary>
		bool m_bCollapseRight;
		Control m_leftPanel;
		string m_caption = "";
		
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button butHide;
		private System.Windows.Forms.Button butShow;
		private System.Windows.Forms.Panel collapsedBar;

		public PinPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			FontFixer.FixFonts(this);

			// Initialize the control
			//
			collapsedBar.Visible = false;
			butHide.Visible = true;
			UpdateControl();
		}

		/// <summary>
		/// Swaps the arrow images and places the hide button. With CollapseRight it sits at x 2;
		/// otherwise it sits at ShowWidth - 16 - 2, so 182 for a ShowWidth of 200.
		/// </summary>
		private void UpdateControl()
		{
			if(m_bCollapseRight)
			{
				butHide.Image = Properties.Graphics.RightArrow;
				butShow.Image = Properties.Graphics.LeftArrow;
				collapsedBar.Location = new Point(m_showWidth - collapsedBar.Width, 0);
				butHide.Left = 2;
			}
			else
			{
				butHide.Image = Properties.Graphics.LeftArrow;
				butShow.Image = Properties.Graphics.RightArrow;
				collapsedBar.Location = new Point(0, 0);
				butHide.Left = m_showWidth - butHide.Width - 2;
			}

		}

		//--- properties---
		public Control LeftPanel
		{
			get { return m_leftPanel; }
			set { m_leftPanel = value; }
		}

		public Font CaptionFont
		{
			get { return collapsedBar.Font; }
			set { collapsedBar.Font = value;}
		}

		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value; }
		}

		public bool CollapseRight
		{
			get { return m_bCollapseRight; }
			set 
			{ 
				m_bCollapseRight = value; 
				UpdateControl();
			}
		}

		public int ShowWidth
		{
			get { return m_showWidth; }
			set 
			{ 
				m_showWidth = value;
				this.Width = m_showWidth;
				UpdateControl();
			}
		}

		public bool IsCollapsed
		{
			get{ return collapsedBar.Visible;}
		}

		/// <summary>
		/// Goes through the click handlers, which return early when already in the requested state,
		/// so repeated calls never resize LeftPanel twice.
		/// </summary>
		public void SetCollapsed(bool bCollapse)
		{
			if(bCollapse)
				butHide_Click(null, null);
			else
				butShow_Click(null, null);
		}

		//--- event handlers ---
		private void butShow_Click(object sender, System.EventArgs e)
		{
			if(!collapsedBar.Visible)
				return;
			
			collapsedBar.Visible = false;
			butHide.Visible = true;
			this.Width = m_showWidth;
			if(m_bCollapseRight && m_leftPanel != null)
			{
				// With ShowWidth 200 and a 24-pixel bar, LeftPanel gives back the 176 pixels it
				// gained on hide, and this control then moves to LeftPanel's new right edge.
				m_leftPanel.Width -= (m_showWidth - collapsedBar.Width);
				this.Left = m_leftPanel.Right;
			}
		}

		private void butHide_Click(object sender, System.EventArgs e)
		{
			if(collapsedBar.Visible)
				return;
			
			collapsedBar.Visible = true;
			butHide.Visible = false;
			if(m_bCollapseRight && m_leftPanel != null)
			{
				m_leftPanel.Width += (m_showWidth - collapsedBar.Width);
				this.Left = m_leftPanel.Right;
			}
			// The shrink comes after LeftPanel is widened and this control is moved, mirroring the
			// order used in showing.
			this.Width = collapsedBar.Width;
		}

		private void collapsedBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(m_caption != "")
			{
				//measure the string so we can center it
				SizeF size = e.Graphics.MeasureString(m_caption, collapsedBar.Font);
				// After the 90-degree rotation, text runs down the bar and its height extends
				// toward smaller device x. For a 24-pixel bar and a text height of 18, xOffset is
				// 18 + 3 = 21, so the text spans x 3 to 21, starting 24 pixels down.
				float xOffset = size.Height + ((collapsedBar.Width - size.Height)/2);
				e.Graphics.RotateTransform(90);
				e.Graphics.DrawString(m_caption, collapsedBar.Font, Brushes.Black, 24, -xOffset);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.butHide = new System.Windows.Forms.Button();
			this.butShow = new System.Windows.Forms.Button();
			this.collapsedBar = new System.Windows.Forms.Panel();
			this.collapsedBar.SuspendLayout();
			this.SuspendLayout();

			this.butHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butHide.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.butHide.ForeColor = System.Drawing.SystemColors.Highlight;
			this.butHide.Location = new System.Drawing.Point(108, 4);
			this.butHide.Name = "butHide";
			this.butHide.Size = new System.Drawing.Size(16, 16);
			this.butHide.TabIndex = 1;
			this.butHide.TabStop = false;
			this.butHide.Click += new System.EventHandler(this.butHide_Click);

			this.butShow.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.butShow.Location = new System.Drawing.Point(4, 4);
			this.butShow.Name = "butShow";
			this.butShow.Size = new System.Drawing.Size(16, 16);
			this.butShow.TabIndex = 2;
			this.butShow.TabStop = false;
			this.butShow.Click += new System.EventHandler(this.butShow_Click);

			this.collapsedBar.Controls.Add(this.butShow);
			this.collapsedBar.Dock = System.Windows.Forms.DockStyle.Left;
			this.collapsedBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.collapsedBar.Location = new System.Drawing.Point(0, 0);
			this.collapsedBar.Name = "collapsedBar";
			this.collapsedBar.Size = new System.Drawing.Size(24, 440);
			this.collapsedBar.TabIndex = 3;
			this.collapsedBar.Paint += new System.Windows.Forms.PaintEventHandler(this.collapsedBar_Paint);

			this.Controls.Add(this.collapsedBar);
			this.Controls.Add(this.butHide);
			this.Name = "PinPanel";
			this.Size = new System.Drawing.Size(200, 440);
			this.collapsedBar.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
