/*
 * A small fixed dialog that edits the IP address, port and, for the Sonos variant, the UUID of a
 * BusAdres in place. The constructor copies the address into the fields, and OK writes them back
 * only after the IP text parses. The plain constructor hides the UUID row; the subclass passes
 * true to show it.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.albenor.albenor.forms
{
	/// <summary>
	/// The network address of a dedicated AV device that is set by hand: its IP address and port,
	/// and (Sonos) the player's id. OK writes them into the interface's address.
	/// </summary>
	public class FrmDenonConfig : Form
	{
		private readonly BusAdres mAddress;
		private TableLayoutPanel tlpFields;
		private TextBox txtIpAddress;
		private NumericUpDown nudPort;
		protected TextBox txtUuid;
		private OKCancelPanel okCancelPanel;

		public FrmDenonConfig(BusAdres address)
			: this(address, false)
		{
			Text = "Denon AVR";
		}

		/// <summary>
		/// withUuid decides whether the UUID row is added and shown and how tall the dialog is. The
		/// port stays at its default of 23 unless the address has a port above 0.
		/// </summary>
		protected FrmDenonConfig(BusAdres address, bool withUuid)
		{
			mAddress = address;
			InitializeComponent(withUuid);
			txtIpAddress.Text = address.IpAddress ?? "";
			if (address.IpPort > 0)
			{
				nudPort.Value = address.IpPort;
			}
			txtUuid.Text = address.UUID ?? "";
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			IPAddress ip;
			if (!IPAddress.TryParse(txtIpAddress.Text.Trim(), out ip))
			{
				TTMessageBox.Show("IP address?", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Setting the form's result to None keeps the dialog open, so the user can correct
				// the text. Nothing is written to the address until the IP parses.
				DialogResult = DialogResult.None;
				return;
			}
			// The address is stored as the parsed IPAddress prints it, not as it was typed.
			mAddress.IpAddress = ip.ToString();
			mAddress.IpPort = (int)nudPort.Value;
			// The UUID is written back only when its row is shown, so the Denon dialog leaves an
			// existing UUID untouched. A blank or whitespace-only entry is stored as null.
			if (txtUuid.Visible)
			{
				mAddress.UUID = txtUuid.Text.Trim().Length == 0 ? null : txtUuid.Text.Trim();
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void AddField(string caption, Control input, int row)
		{
			Label label = new Label();
			label.Text = caption;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			input.Dock = DockStyle.Fill;
			tlpFields.Controls.Add(label, 0, row);
			tlpFields.Controls.Add(input, 1, row);
		}

		private void InitializeComponent(bool withUuid)
		{
			tlpFields = new TableLayoutPanel();
			txtIpAddress = new TextBox();
			nudPort = new NumericUpDown();
			txtUuid = new TextBox();
			okCancelPanel = new OKCancelPanel();
			SuspendLayout();
			tlpFields.Dock = DockStyle.Fill;
			tlpFields.ColumnCount = 2;
			tlpFields.Padding = new Padding(8);
			tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			nudPort.Maximum = 65535;
			nudPort.Minimum = 1;
			nudPort.Value = 23;
			AddField("IP address:", txtIpAddress, 0);
			AddField("Port:", nudPort, 1);
			txtUuid.Visible = withUuid;
			if (withUuid)
			{
				AddField("UUID:", txtUuid, 2);
			}
			okCancelPanel.Dock = DockStyle.Bottom;
			okCancelPanel.CancelVisible = true;
			okCancelPanel.OKButton.Click += OKButton_Click;
			Controls.Add(tlpFields);
			Controls.Add(okCancelPanel);
			AcceptButton = okCancelPanel.OKButton;
			CancelButton = okCancelPanel.CancelButton;
			ClientSize = new Size(360, withUuid ? 170 : 140);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}

	public class FrmSonosConfig : FrmDenonConfig
	{
		public FrmSonosConfig(BusAdres address)
			: base(address, true)
		{
			Text = "Sonos";
		}
	}
}
