using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
	/// <summary>
	/// Chooses the serial port of a test panel: the ports the machine lists, or a port name typed
	/// in (such as a device path that is not listed).
	/// </summary>
	public class ucComPortSelector : UserControl
	{
		private ComboBox cmbPort;

		public ucComPortSelector()
		{
			cmbPort = new ComboBox();
			cmbPort.Dock = DockStyle.Fill;
			cmbPort.DropDownStyle = ComboBoxStyle.DropDown;
			cmbPort.DropDown += new EventHandler(cmbPort_DropDown);
			Controls.Add(cmbPort);
			Height = cmbPort.Height;
			FillPorts();
			if (cmbPort.Items.Count > 0)
			{
				cmbPort.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The chosen port name.
		/// </summary>
		public string AynbfoKGUE()
		{
			return cmbPort.Text.Trim();
		}

		/// <summary>
		/// Shows the given port name as the choice, listed or not.
		/// </summary>
		public void SelectPort(string name)
		{
			cmbPort.Text = name;
		}

		private void FillPorts()
		{
			cmbPort.Items.Clear();
			string[] ports = SerialPort.GetPortNames();
			Array.Sort(ports);
			cmbPort.Items.AddRange(ports);
		}

		private void cmbPort_DropDown(object sender, EventArgs e)
		{
			string text = cmbPort.Text;
			FillPorts();
			cmbPort.Text = text;
		}
	}
}
