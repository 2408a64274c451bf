using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.connections;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// Communication ▸ Transmit and Receive: one ConnectionDisplay per central unit of the
	/// installation. Transmit sends the saved installation (with the software of bin/TDS10012 when
	/// a unit needs it, and the checked screens) to every unit whose tables are checked; Receive
	/// fetches the installation a unit holds and opens it. In receive mode each unit also has its
	/// maintenance buttons (logs, SD check and format, reboot).
	/// </summary>
	public class FormCom : Form
	{
		public FormMain FrmMain;
		public RadioButton rdbUSBCom;
		private RadioButton rdbIPCom;
		private FlowLayoutPanel pnlConnections;
		private Panel pnlTop;
		private Panel pnlBottom;
		private Button btnStart;
		private Button btnClose;
		private Label lblResult;

		private bool mSend;
		private CentraleConnection mReceiveOnShown;
		private readonly List<ConnectionDisplay> mDisplays = new List<ConnectionDisplay>();
		private readonly List<ConnectionDisplay> mPending = new List<ConnectionDisplay>();
		private bool mCodeEvent;
		private string mReceivedFile;

		public FormCom(FormMain frm) : this(frm, true)
		{
		}

		public FormCom(FormMain frm, bool send)
		{
			FrmMain = frm;
			InitializeComponent();
			mCodeEvent = true;
			bool usb = true;
			foreach (CentraleConnection c in FrmMain.mConnector.GetConnections())
			{
				ConnectionDisplay cd = new ConnectionDisplay(c, this, c.mCentral.mUSBCom, send);
				cd.Dock = DockStyle.Top;
				mDisplays.Add(cd);
				usb = c.mCentral.mUSBCom;
			}
			mDisplays.Sort();
			foreach (ConnectionDisplay cd in mDisplays)
			{
				pnlConnections.Controls.Add(cd);
			}
			rdbUSBCom.Checked = usb;
			rdbIPCom.Checked = !usb;
			mCodeEvent = false;
			SetSend(send);
		}

		/// <summary>
		/// Transmit (true) or receive mode.
		/// </summary>
		public void SetSend(bool send)
		{
			mSend = send;
			Text = "CYLADEX " + (send ? "Transmit" : "Receive");
			btnStart.Text = send ? "Transmit" : "Receive";
			foreach (ConnectionDisplay cd in mDisplays)
			{
				cd.SetTransmit(send);
				cd.SetEnabled(true, true);
			}
		}

		/// <summary>
		/// Once shown, the form receives from this connection at once (the version conflict prompt).
		/// </summary>
		public void StartReceiveOnShown(CentraleConnection connection)
		{
			mReceiveOnShown = connection;
		}

		private ConnectionDisplay DisplayOf(CentraleConnection cc)
		{
			foreach (ConnectionDisplay cd in mDisplays)
			{
				if (cd.mConnection == cc)
				{
					return cd;
				}
			}
			return null;
		}

		/// <summary>
		/// A connection's state changed (called by FormMain.Update from any thread).
		/// </summary>
		public void UpdateConnections(CentraleConnection cc)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new CentraleConnectionEventHandler(UpdateConnections), cc);
				return;
			}
			ConnectionDisplay cd = DisplayOf(cc);
			if (cd != null && !mPending.Contains(cd))
			{
				cd.SetlblStatusText(cc.getStatusText());
				if (mSend)
				{
					cd.UpdateClbTables();
				}
			}
		}

		private void rdbCom_CheckedChanged(object sender, EventArgs e)
		{
			if (mCodeEvent || !((RadioButton)sender).Checked)
			{
				return;
			}
			foreach (ConnectionDisplay cd in mDisplays)
			{
				cd.SetIpChecked(rdbIPCom.Checked);
				cd.mConnection.Resume(true);
			}
		}

		/// <summary>
		/// Stores the edited addresses and has each connection connect with them.
		/// </summary>
		private void ApplyAddresses()
		{
			foreach (ConnectionDisplay cd in mDisplays)
			{
				cd.LeaveForm();
				cd.mConnection.Resume(true);
			}
		}

		/// <summary>
		/// Waits (at most 15 s, keeping the form alive) until the connection runs.
		/// </summary>
		private bool WaitForRunning(CentraleConnection cc)
		{
			for (int i = 0; i < 150 && cc.ConnectionStatus != ConnectionStatus.RUNNING; i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			return cc.ConnectionStatus == ConnectionStatus.RUNNING;
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			if (mSend)
			{
				ApplyAddresses();
				TransmitNbtFile();
			}
			else
			{
				ReceiveNbtFile();
			}
		}

		/// <summary>
		/// Saves the installation (Save As for a new one) and sends that file to each unit whose
		/// tables, screens or software are checked, each on its own thread; the reports come back
		/// through SendComReport.
		/// </summary>
		private void TransmitNbtFile()
		{
			FrmMain.saveToolStripMenuItem_Click(null, null);
			string file = FrmMain.mFilename;
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
			{
				TTMessageBox.Show("The installation must be saved before it is transmitted.");
				return;
			}
			lblResult.Text = "";
			foreach (ConnectionDisplay cd in mDisplays)
			{
				bool nbt = cd.getNbt();
				SortedList<int, int> servus = cd.GetServus();
				if (!nbt && !servus.ContainsValue(2) && !cd.mConnection.mUpgrade)
				{
					continue;
				}
				if (!WaitForRunning(cd.mConnection))
				{
					cd.SetlblStatusText("Not connected: not transmitted");
					continue;
				}
				mPending.Add(cd);
				cd.SetEnabled(false, false);
				ConnectionDisplay display = cd;
				Thread thread = new Thread(delegate ()
				{
					display.mConnection.Transmit(display, file, nbt, servus);
				});
				thread.Name = "Transmit " + cd.mConnection.mCentral.mNr;
				thread.Start();
			}
			btnStart.Enabled = mPending.Count == 0;
		}

		/// <summary>
		/// The result of one unit's transmit.
		/// </summary>
		public void SendComReport(ComErrorReport cer, ConnectionDisplay cd)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ComReportEventHandler(SendComReport), cer, cd);
				return;
			}
			mPending.Remove(cd);
			cd.SetEnabled(true, true);
			string text;
			if (cer.StartUpError != ComErrorReport.T_SUCCES)
			{
				text = "Could not reach the central unit";
			}
			else if (cer.hasErrors())
			{
				text = "Transmit failed";
				if (cer.TransmitUpgradeError == ComErrorReport.T_FAILED || cer.InstallUpgradeError == ComErrorReport.T_FAILED)
				{
					text += ": the software could not be installed";
				}
				else if (cer.DownloadError == ComErrorReport.T_FAILED || cer.WriteFileError == ComErrorReport.T_FAILED)
				{
					text += ": the installation could not be written";
				}
				else if (cer.ServusCreateErrors.Count > 0 || cer.ServusTransmitErros.Count > 0)
				{
					text += ": a screen could not be transmitted";
				}
				if (cer.RecommendSDFormat)
				{
					text += " (a format of the SD card is recommended)";
				}
			}
			else
			{
				text = "Transmitted";
			}
			cd.SetlblStatusText(text);
			lblResult.Text = cd.mConnection.mCentral.mName + ": " + text;
			if (mPending.Count == 0)
			{
				btnStart.Enabled = true;
				TTMessageBox.Show(text);
			}
		}

		/// <summary>
		/// Fetches the installation that the unit holds and opens it in the main window.
		/// </summary>
		public void ReceiveNbtFile()
		{
			// also when started by the version prompt: the form paused the links when it showed
			// their addresses
			ApplyAddresses();
			CentraleConnection connection = mReceiveOnShown;
			if (connection == null)
			{
				foreach (ConnectionDisplay cd in mDisplays)
				{
					if (cd.mConnection.ConnectionStatus == ConnectionStatus.RUNNING || connection == null)
					{
						connection = cd.mConnection;
						if (connection.ConnectionStatus == ConnectionStatus.RUNNING)
						{
							break;
						}
					}
				}
			}
			if (connection == null || !WaitForRunning(connection) || !FrmMain.ReadyToOpen())
			{
				return;
			}
			string file = FormMain.mDirName + "\\received.nbt";
			Cursor = Cursors.WaitCursor;
			bool received = connection.Receive(file);
			Cursor = Cursors.Default;
			if (!received)
			{
				TTMessageBox.Show("The central unit holds no installation file.");
				return;
			}
			// opened once this form is closed: opening stops and rebuilds the connections
			mReceivedFile = file;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The result (0 done) of a maintenance action of one unit.
		/// </summary>
		public void SendLogReport(int result, ConnectionDisplay cd)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new LogResultEventHandler(SendLogReport), result, cd);
				return;
			}
			cd.SetEnabled(true, true);
			TTMessageBox.Show(cd.mConnection.mCentral.mName + ": " + (result == 0 ? "done" : "failed"));
		}

		private void FormCom_Shown(object sender, EventArgs e)
		{
			if (mReceiveOnShown != null)
			{
				ReceiveNbtFile();
			}
		}

		private void FormCom_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (mPending.Count > 0)
			{
				e.Cancel = true;
				return;
			}
			if (mReceivedFile != null)
			{
				return;
			}
			foreach (ConnectionDisplay cd in mDisplays)
			{
				cd.LeaveForm();
				cd.mConnection.Resume(cd.mConnection.mDataChanged);
			}
		}

		private void FormCom_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (mReceivedFile != null)
			{
				FrmMain.OpenFile(mReceivedFile, false);
			}
		}

		private void InitializeComponent()
		{
			this.pnlTop = new Panel();
			this.rdbUSBCom = new RadioButton();
			this.rdbIPCom = new RadioButton();
			this.pnlConnections = new FlowLayoutPanel();
			this.pnlBottom = new Panel();
			this.lblResult = new Label();
			this.btnStart = new Button();
			this.btnClose = new Button();
			this.pnlTop.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.rdbIPCom);
			this.pnlTop.Controls.Add(this.rdbUSBCom);
			this.pnlTop.Dock = DockStyle.Top;
			this.pnlTop.Height = 36;
			this.pnlTop.Name = "pnlTop";
			// 
			// rdbUSBCom
			// 
			this.rdbUSBCom.AutoSize = true;
			this.rdbUSBCom.Location = new Point(12, 9);
			this.rdbUSBCom.Name = "rdbUSBCom";
			this.rdbUSBCom.Text = "USB";
			this.rdbUSBCom.CheckedChanged += new EventHandler(this.rdbCom_CheckedChanged);
			// 
			// rdbIPCom
			// 
			this.rdbIPCom.AutoSize = true;
			this.rdbIPCom.Location = new Point(100, 9);
			this.rdbIPCom.Name = "rdbIPCom";
			this.rdbIPCom.Text = "Ethernet";
			this.rdbIPCom.CheckedChanged += new EventHandler(this.rdbCom_CheckedChanged);
			// 
			// pnlConnections
			// 
			this.pnlConnections.AutoScroll = true;
			this.pnlConnections.BackColor = Color.White;
			this.pnlConnections.Dock = DockStyle.Fill;
			this.pnlConnections.FlowDirection = FlowDirection.TopDown;
			this.pnlConnections.WrapContents = false;
			this.pnlConnections.Name = "pnlConnections";
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.lblResult);
			this.pnlBottom.Controls.Add(this.btnStart);
			this.pnlBottom.Controls.Add(this.btnClose);
			this.pnlBottom.Dock = DockStyle.Bottom;
			this.pnlBottom.Size = new Size(584, 44);
			this.pnlBottom.Name = "pnlBottom";
			// 
			// lblResult
			// 
			this.lblResult.AutoEllipsis = true;
			this.lblResult.Location = new Point(12, 14);
			this.lblResult.Size = new Size(340, 20);
			this.lblResult.Name = "lblResult";
			// 
			// btnStart
			// 
			this.btnStart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnStart.Location = new Point(366, 9);
			this.btnStart.Size = new Size(100, 26);
			this.btnStart.Name = "btnStart";
			this.btnStart.Click += new EventHandler(this.btnStart_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(472, 9);
			this.btnClose.Size = new Size(100, 26);
			this.btnClose.Name = "btnClose";
			this.btnClose.Text = "Close";
			// 
			// FormCom
			// 
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(584, 420);
			this.Controls.Add(this.pnlConnections);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlTop);
			this.MinimumSize = new Size(600, 300);
			this.Name = "FormCom";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Shown += new EventHandler(this.FormCom_Shown);
			this.FormClosing += new FormClosingEventHandler(this.FormCom_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.FormCom_FormClosed);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
