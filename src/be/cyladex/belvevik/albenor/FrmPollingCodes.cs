/*
 * Edits the polling codes of one device type, one grid row per zone. The constructor shows part 1
 * of each code as text, and OK parses the rows back into new SerialCode objects. GetResult returns
 * the list given to the constructor until OK succeeds, and the newly built list after that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.albenor
{
	/// <summary>
	/// One polling code of a device type ("Poll" and its number): the query the central unit sends
	/// to ask the device its state, one line a zone, as hex bytes ("0D 41") for a hex protocol and
	/// as text otherwise.
	/// </summary>
	public class FrmPollingCodes : Form
	{
		private readonly SerialType mDevice;
		private readonly string mName;
		private readonly string mDevType;
		private List<SerialCode> mResult;
		private DataGridView dgvCodes;
		private OKCancelPanel okCancelPanel;

		/// <summary>
		/// number names the codes and titles the dialog, for example "Poll3". A code that has no
		/// part 1 shows as an empty row.
		/// </summary>
		public FrmPollingCodes(List<SerialCode> codes, SerialType device, int number)
		{
			mDevice = device;
			mName = "Poll" + number;
			mDevType = device is SerialTypeAmplifier ? DeviceTypeNames.Amplifier : device is SerialTypeSource ? DeviceTypeNames.GenericAudioSource : DeviceTypeNames.Other;
			mResult = codes;
			InitializeComponent();
			Text = mName;
			foreach (SerialCode code in codes)
			{
				dgvCodes.Rows.Add(ToText(code.GetBytesForSerialCodePart(1) ?? new byte[0]));
			}
		}

		public List<SerialCode> GetResult()
		{
			return mResult;
		}

		private string ToText(byte[] bytes)
		{
			return HexConverter.ConvertBytesToText(new List<byte>(bytes), mDevice.IsHexProtocol);
		}

		/// <summary>
		/// In hex mode the text is split on spaces and each token is parsed, so "0D  41" gives 0x0D
		/// and 0x41. A bad token throws HexParseException, which OKButton_Click catches.
		/// </summary>
		private byte[] ToBytes(string text)
		{
			if (!mDevice.IsHexProtocol)
			{
				return Encoding.ASCII.GetBytes(text);
			}
			List<byte> bytes = new List<byte>();
			foreach (string part in text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				bytes.Add(CodeTextConverter.ParseHex(part));
			}
			return bytes.ToArray();
		}

		/// <summary>
		/// Each line that is not empty becomes the code of the next zone; a line that is no hex
		/// keeps the dialog open.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			// The result is built in a new list, so a row that fails to parse leaves mResult
			// unchanged.
			List<SerialCode> result = new List<SerialCode>();
			foreach (DataGridViewRow row in dgvCodes.Rows)
			{
				string text = row.Cells[0].Value == null ? "" : row.Cells[0].Value.ToString();
				if (text.Trim().Length == 0)
				{
					continue;
				}
				byte[] bytes;
				try
				{
					bytes = ToBytes(text);
				}
				catch (HexParseException)
				{
					dgvCodes.CurrentCell = row.Cells[0];
					TTMessageBox.Show(text + "?", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// With DialogResult None the form stays open, so the user can correct the cell
					// that is now current.
					DialogResult = DialogResult.None;
					return;
				}
				// Zones are numbered by the codes kept, not by the grid rows. Rows "0D", "" and
				// "41" give zones 1 and 2.
				SerialCode code = new SerialCode(mName, mName, mDevType, (result.Count + 1).ToString());
				code.AddSerialCodePart(mDevice.SerialOutputType, ProtocolDirection.OUTPUT, 1, bytes, false);
				result.Add(code);
			}
			mResult = result;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			dgvCodes = new DataGridView();
			okCancelPanel = new OKCancelPanel();
			SuspendLayout();
			dgvCodes.Dock = DockStyle.Fill;
			dgvCodes.AllowUserToAddRows = true;
			dgvCodes.RowHeadersVisible = false;
			dgvCodes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dgvCodes.Columns.Add("colCode", "Code");
			okCancelPanel.Dock = DockStyle.Bottom;
			okCancelPanel.CancelVisible = true;
			okCancelPanel.OKButton.Click += OKButton_Click;
			Controls.Add(dgvCodes);
			Controls.Add(okCancelPanel);
			AcceptButton = okCancelPanel.OKButton;
			CancelButton = okCancelPanel.CancelButton;
			ClientSize = new Size(420, 260);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
