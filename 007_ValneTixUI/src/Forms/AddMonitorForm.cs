using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Asks for the code of a new remote monitor and the kind of device it runs on. The code is
	/// what the monitor is set to poll, so it must be new, of letters and digits only; it is kept
	/// upper-case, as the web service looks it up.
	/// </summary>
	internal class AddMonitorForm : Form, ILocalizable
	{
		private List<string> m_usedCodes;

		private Label lblCode;
		private TextBox txtCode;
		private Label lblDevice;
		private ComboBox cbDevice;
		private Button butOk;
		private Button butCancel;

		public AddMonitorForm(List<string> usedCodes)
		{
			m_usedCodes = usedCodes;
			InitializeComponent();
			FontFixer.FixFonts(this);
			cbDevice.Items.AddRange(new object[] { "Desktop", "iPhone", "Android", "RPI", "Web" });
			cbDevice.SelectedIndex = 0;
		}

		public string Code
		{
			get { return txtCode.Text.Trim().ToUpperInvariant(); }
		}

		public string DeviceType
		{
			get { return cbDevice.SelectedItem as string; }
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			string code = Code;
			if (code.Length == 0)
			{
				UIUtil.ShowWarning(Strings.AddMonitorForm_Please_enter_a_monitor_code_);
				return;
			}
			if (!code.All(char.IsLetterOrDigit))
			{
				UIUtil.ShowWarning(Strings.AddMonitorForm_The_monitor_code_only_can_contain_letters_and_numbers_);
				return;
			}
			if (m_usedCodes.Any(c => string.Equals(c, code, StringComparison.OrdinalIgnoreCase)))
			{
				UIUtil.ShowWarning(Strings.AddMonitorForm_That_monitor_code_is_already_in_use__please_choose_another_);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AddMonitorForm));
			lblCode = new Label();
			txtCode = new TextBox();
			lblDevice = new Label();
			cbDevice = new ComboBox();
			butOk = new Button();
			butCancel = new Button();
			SuspendLayout();

			lblCode.Location = new Point(12, 15);
			lblCode.Size = new Size(100, 20);
			lblCode.Name = "lblCode";
			txtCode.Location = new Point(118, 12);
			txtCode.Size = new Size(150, 20);
			txtCode.MaxLength = 20;
			txtCode.CharacterCasing = CharacterCasing.Upper;
			txtCode.Name = "txtCode";
			lblDevice.Location = new Point(12, 45);
			lblDevice.Size = new Size(100, 20);
			lblDevice.Name = "lblDevice";
			cbDevice.DropDownStyle = ComboBoxStyle.DropDownList;
			cbDevice.Location = new Point(118, 42);
			cbDevice.Size = new Size(150, 21);
			cbDevice.Name = "cbDevice";
			butOk.Location = new Point(112, 80);
			butOk.Size = new Size(75, 25);
			butOk.Text = Strings.Button_OK;
			butOk.Name = "butOk";
			butOk.Click += new EventHandler(butOk_Click);
			butCancel.Location = new Point(193, 80);
			butCancel.Size = new Size(75, 25);
			butCancel.Text = Strings.Button_Cancel;
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";

			resources.ApplyResources(lblCode, "lblCode");
			resources.ApplyResources(lblDevice, "lblDevice");
			Controls.AddRange(new Control[] { lblCode, txtCode, lblDevice, cbDevice, butOk, butCancel });
			AcceptButton = butOk;
			CancelButton = butCancel;
			ClientSize = new Size(282, 117);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "AddMonitorForm";
			resources.ApplyResources(this, "$this");
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
