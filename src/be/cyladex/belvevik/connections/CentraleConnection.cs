using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.forms;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.metadata;
using Renci.SshNet;

namespace be.cyladex.belvevik.connections
{
	/// <summary>
	/// The link to one central unit: a thread that keeps its Tds_Port (mIpAdres:mPortNr) open and
	/// running, and the unit's files over SFTP (port mPortNr + 2, user root, the user's own SSH key)
	/// for transmit, receive and maintenance. A maintenance request is a file put in /cyladex/cmd
	/// that the unit answers with NAME.done.
	/// </summary>
	public class CentraleConnection : IComparable
	{
		private const string UNIT_NBT = "/cyladex/nbt/doip.nbt";
		private const string UNIT_CONFIG = "/cyladex/config/";
		private const string UNIT_CMD = "/cyladex/cmd/";
		private const string UNIT_LOGS = "/cyladex/logs/";
		private const string UNIT_UPGRADE = "/cyladex/upgrade/";

		public CentralUnit mCentral;
		public CentraleConnector mParent;

		/// <summary>
		/// The unit asks a password (its hash is in /cyladex/config/pwd), and a reset to factory
		/// settings keeps it (/cyladex/config/noreset).
		/// </summary>
		public bool mProtected;
		public bool mRooted;
		public bool mDataChanged;
		/// <summary>
		/// [0] the unit's software is older than bin/TDS10012, [1] newer; mUpgrade: either.
		/// </summary>
		public bool[] mUpdownGrade = new bool[2];
		public bool mUpgrade;
		/// <summary>
		/// The unit's address on its USB link (the DHCP server of the PC's USB network interface).
		/// </summary>
		public string mUSB_DHCP_ADR = "";

		/// <summary>
		/// Set by FormMain.ShowMessageBox: the answer, then DIALOG_WAIT cleared.
		/// </summary>
		public volatile bool DIALOG_YES;
		public volatile bool DIALOG_WAIT;

		public event ReferencedCentraleActionDelegate PwdUpdateCompleteEvent;

		private readonly TdsPortWrapper mWrapper = new TdsPortWrapper();
		private ConnectionStatus mStatus = ConnectionStatus.IDLE;
		private CloudConnectionStatus mCloudStatus = CloudConnectionStatus.CLOUD_NOT_CONFIGURED;
		private int mCloudProgress;
		private Thread mThread;
		private volatile bool mStop;
		private volatile bool mPause;
		private volatile bool mClosed;
		private readonly AutoResetEvent mWake = new AutoResetEvent(false);
		private Tds_Port mPort;
		private NbtVersionReader mVersionReader;
		private bool mVersionChanged;
		private Dictionary<string, string> mUnitVersions = new Dictionary<string, string>();

		public CentraleConnection(CentralUnit central, CentraleConnector parent)
		{
			mCentral = central;
			mParent = parent;
			Resume(false);
		}

		/// <summary>
		/// By unit number: CentraleConnector keeps the results of a password action in a sorted list.
		/// </summary>
		public int CompareTo(object obj)
		{
			return mCentral.mNr.CompareTo(((CentraleConnection)obj).mCentral.mNr);
		}

		public TdsPortWrapper TdsPortWrapper
		{
			get { return mWrapper; }
		}

		/// <summary>
		/// The running link's port, null while the unit is not running.
		/// </summary>
		public Tds_Port TdsPort
		{
			get { return mWrapper.TdsPort; }
		}

		public ConnectionStatus ConnectionStatus
		{
			get { return mStatus; }
		}

		public CloudConnectionStatus CloudConnectionStatus
		{
			get { return mCloudStatus; }
		}

		public bool IsConnectedOrRunning
		{
			get { return mStatus == ConnectionStatus.CONNECTED || mStatus == ConnectionStatus.RUNNING; }
		}

		public string getStatusText()
		{
			switch (mStatus)
			{
				case ConnectionStatus.SEARCHING: return "Searching";
				case ConnectionStatus.CONNECTING: return "Connecting";
				case ConnectionStatus.CONNECTED: return "Connected";
				case ConnectionStatus.RUNNING: return "Running";
				case ConnectionStatus.REFUSED: return "Password refused";
				default: return "Not connected";
			}
		}

		public string getCloudStatusText()
		{
			switch (mCloudStatus)
			{
				case CloudConnectionStatus.CLOUD_CONNECTING: return "Cloud connecting";
				case CloudConnectionStatus.CLOUD_CONNECTED: return "Cloud connected";
				case CloudConnectionStatus.CLOUD_DISCONNECTED: return "Cloud disconnected";
				default: return "Not configured";
			}
		}

		/// <summary>
		/// The progress (0-100) of the unit's cloud link while it connects.
		/// </summary>
		public int GetConnectingStatus()
		{
			return mCloudProgress;
		}

		#region The link's thread

		/// <summary>
		/// Starts the link, or starts it again; with reconnect an open link is closed first, so the
		/// unit's address and port are read anew.
		/// </summary>
		public void Resume(bool reconnect)
		{
			lock (mWake)
			{
				mPause = false;
				mStop = false;
				if (reconnect)
				{
					ClosePort();
				}
				if (mThread == null || !mThread.IsAlive)
				{
					mThread = new Thread(Run);
					mThread.Name = "CentraleConnection " + mCentral.mNr;
					mThread.IsBackground = true;
					mThread.Start();
				}
				mWake.Set();
			}
		}

		/// <summary>
		/// Closes the link until Resume, as while the unit's address is being edited.
		/// </summary>
		public void Pause()
		{
			if (mPause)
			{
				return;
			}
			mPause = true;
			ClosePort();
			mWake.Set();
		}

		public void Stop(bool waitForJoin)
		{
			mStop = true;
			ClosePort();
			mWake.Set();
			Thread thread = mThread;
			if (waitForJoin && thread != null && thread != Thread.CurrentThread)
			{
				thread.Join(5000);
			}
		}

		private void ClosePort()
		{
			Tds_Port port = mPort;
			mClosed = true;
			if (port != null)
			{
				port.Close();
			}
		}

		private void SetStatus(ConnectionStatus status)
		{
			if (mStatus != status)
			{
				mStatus = status;
				Notify();
			}
		}

		/// <summary>
		/// Tells the main window (status bar, menus, an open FormCom); from the link's thread, where
		/// an error of a closing window must not end the program.
		/// </summary>
		private void Notify()
		{
			try
			{
				mParent.Update(this);
			}
			catch (Exception e)
			{
				Console.WriteLine("central unit " + mCentral.mNr + ": " + e.Message);
			}
		}

		private void Run()
		{
			while (!mStop)
			{
				if (mPause)
				{
					SetStatus(ConnectionStatus.IDLE);
					mWake.WaitOne(1000);
					continue;
				}
				string address = GetAddress();
				if (address == null)
				{
					SetStatus(ConnectionStatus.SEARCHING);
					mWake.WaitOne(2000);
					continue;
				}
				SetStatus(ConnectionStatus.CONNECTING);
				try
				{
					RunLink(address);
				}
				catch (Exception e)
				{
					Console.WriteLine("central unit " + mCentral.mNr + ": " + e.Message);
				}
				mWrapper.TdsPort = null;
				if (mPort != null)
				{
					mPort.Close();
					mPort = null;
				}
				if (!mStop && !mPause)
				{
					if (mStatus != ConnectionStatus.REFUSED)
					{
						SetStatus(ConnectionStatus.CONNECTING);
					}
					mWake.WaitOne(3000);
				}
			}
			SetStatus(ConnectionStatus.IDLE);
		}

		/// <summary>
		/// One link: connect, the handshake (signed in the DataReport handler), keep-alives until
		/// the unit answers, the unit's files, then running until the link closes.
		/// </summary>
		private void RunLink(string address)
		{
			mClosed = false;
			Tds_Port port = new Tds_Port(address, mCentral.mPortNr, mCentral.mSerialNr ?? "", true);
			port.DataReport += delegate (byte[] text)
			{
				using (SHA1 sha = SHA1.Create())
				{
					port.signstr = Convert.ToBase64String(sha.ComputeHash(text));
				}
			};
			port.TdsPortClosed += delegate (object sender)
			{
				mClosed = true;
				mWake.Set();
			};
			port.CloudStatusReport += CloudStatusReceived;
			mPort = port;
			if (!port.Connect() || !port.IsConnected())
			{
				return;
			}
			for (int i = 0; i < 50 && !port.mActivated && !mClosed; i++)
			{
				Thread.Sleep(100);
				port.KeepAlive();
			}
			if (!port.mActivated || mClosed)
			{
				return;
			}
			string unitHash = ReadUnitFiles();
			if (mProtected && !mParent.FrmMain.CheckPwdHash(unitHash))
			{
				SetStatus(ConnectionStatus.REFUSED);
				return;
			}
			// connected once the password is known to match: the main window reconciles the
			// unit's and the file's password settings on this status
			SetStatus(ConnectionStatus.CONNECTED);
			mVersionReader = new NbtVersionReader(mCentral);
			mWrapper.TdsPort = port;
			SetStatus(ConnectionStatus.RUNNING);
			while (!mStop && !mPause && !mClosed && port.IsConnected())
			{
				port.KeepAlive();
				port.RequestCloudStatus();
				if (mVersionReader.EnsureDataClean())
				{
					mVersionChanged = true;
					Notify();
				}
				mWake.WaitOne(2000);
			}
		}

		/// <summary>
		/// The unit's address: its IP address, or over USB the address found on the USB link;
		/// null while there is none.
		/// </summary>
		private string GetAddress()
		{
			if (!mCentral.mUSBCom)
			{
				return string.IsNullOrEmpty(mCentral.mIpAdres) ? null : mCentral.mIpAdres;
			}
			try
			{
				foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
				{
					string name = (nic.Description + " " + nic.Name).ToUpperInvariant();
					if (nic.OperationalStatus != OperationalStatus.Up || !(name.Contains("USB") || name.Contains("RNDIS")))
					{
						continue;
					}
					foreach (IPAddress dhcp in nic.GetIPProperties().DhcpServerAddresses)
					{
						if (dhcp.AddressFamily == AddressFamily.InterNetwork)
						{
							mUSB_DHCP_ADR = dhcp.ToString();
							return mUSB_DHCP_ADR;
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private void CloudStatusReceived(byte[] data)
		{
			if (data.Length < 2)
			{
				return;
			}
			CloudConnectionStatus status = (CloudConnectionStatus)data[0];
			if (status != mCloudStatus || mCloudProgress != data[1])
			{
				mCloudStatus = status;
				mCloudProgress = data[1];
				Notify();
			}
		}

		/// <summary>
		/// Reads the unit's password state, software versions and IP setup (into FormMain.mDirName,
		/// ipsetupN.cf and resolvN.conf, as FormConfigIP reads them); returns the unit's password hash.
		/// </summary>
		private string ReadUnitFiles()
		{
			string hash = "";
			using (SftpClient sftp = OpenSftp())
			{
				mProtected = sftp.Exists(UNIT_CONFIG + "pwd");
				if (mProtected)
				{
					hash = sftp.ReadAllText(UNIT_CONFIG + "pwd").Trim();
				}
				mRooted = sftp.Exists(UNIT_CONFIG + "noreset");
				Dictionary<string, string> versions = new Dictionary<string, string>();
				if (sftp.Exists(UNIT_CONFIG + "versions"))
				{
					foreach (string line in sftp.ReadAllLines(UNIT_CONFIG + "versions"))
					{
						int eq = line.IndexOf('=');
						if (eq > 0)
						{
							versions[line.Substring(0, eq)] = line.Substring(eq + 1).Trim();
						}
					}
				}
				mUnitVersions = versions;
				Download(sftp, UNIT_CONFIG + "ipsetup.cf", FormMain.mDirName + "\\ipsetup" + mCentral.mNr + ".cf");
				Download(sftp, UNIT_CONFIG + "resolv.conf", FormMain.mDirName + "\\resolv" + mCentral.mNr + ".conf");
			}
			GetUpDownGrade();
			return hash;
		}

		#endregion

		#region Versions

		/// <summary>
		/// Whether the unit's software differs from the packages in bin/TDS10012, older
		/// (mUpdownGrade[0]) or newer ([1]); false when those packages are not all there.
		/// </summary>
		public bool GetUpDownGrade()
		{
			mUpdownGrade[0] = false;
			mUpdownGrade[1] = false;
			if (!mParent.UpgradeFilesNotOk && mUnitVersions.Count > 0)
			{
				CompareVersion("belvevik", mParent.CBelvevik_ver);
				CompareVersion("modules", mParent.CModules_ver);
				CompareVersion("system", mParent.CSystem_ver);
				CompareVersion("http", mParent.CHttp_ver);
			}
			mUpgrade = mUpdownGrade[0] || mUpdownGrade[1];
			return mUpgrade;
		}

		private void CompareVersion(string part, string available)
		{
			string unit;
			Version u, a;
			if (mUnitVersions.TryGetValue(part, out unit) && Version.TryParse(unit, out u) && Version.TryParse(available, out a))
			{
				if (u < a)
				{
					mUpdownGrade[0] = true;
				}
				else if (u > a)
				{
					mUpdownGrade[1] = true;
				}
			}
		}

		/// <summary>
		/// True once after the unit's version.txt changed.
		/// </summary>
		public bool MustCheckVersionInfo()
		{
			bool changed = mVersionChanged;
			mVersionChanged = false;
			return changed;
		}

		public IList<FileVersionTypes> GetConflictingFileTypes(NbtMetaData metaData)
		{
			return metaData.GetFileVersionTypsWithOldFileData(mVersionReader == null ? null : mVersionReader.VersionInfo);
		}

		#endregion

		#region Files

		private SftpClient OpenSftp()
		{
			string address = GetAddress();
			if (address == null)
			{
				throw new IOException("central unit " + mCentral.mName + " has no address");
			}
			List<PrivateKeyFile> keys = new List<PrivateKeyFile>();
			string ssh = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ssh");
			foreach (string name in new[] { "id_ed25519", "id_ecdsa", "id_rsa" })
			{
				if (File.Exists(Path.Combine(ssh, name)))
				{
					keys.Add(new PrivateKeyFile(Path.Combine(ssh, name)));
				}
			}
			ConnectionInfo info = new ConnectionInfo(address, mCentral.mPortNr + 2, "root", new PrivateKeyAuthenticationMethod("root", keys.ToArray()));
			info.Timeout = TimeSpan.FromSeconds(10);
			SftpClient sftp = new SftpClient(info);
			sftp.Connect();
			return sftp;
		}

		private static void Download(SftpClient sftp, string remote, string local)
		{
			using (FileStream fs = File.Create(local))
			{
				sftp.DownloadFile(remote, fs);
			}
		}

		private static void Upload(SftpClient sftp, string local, string remote)
		{
			using (FileStream fs = File.OpenRead(local))
			{
				sftp.UploadFile(fs, remote, true);
			}
		}

		/// <summary>
		/// A file of the unit copied to this PC; throws when it can't be had.
		/// </summary>
		public void GetFile(string remote, string local)
		{
			using (SftpClient sftp = OpenSftp())
			{
				Download(sftp, remote, local);
			}
		}

		/// <summary>
		/// Puts a maintenance request on the unit and waits (at most timeout ms) for its result:
		/// "OK ..." or "ERROR ...".
		/// </summary>
		private string Request(SftpClient sftp, string name, int timeout)
		{
			if (sftp.Exists(UNIT_CMD + name + ".done"))
			{
				sftp.DeleteFile(UNIT_CMD + name + ".done");
			}
			sftp.WriteAllText(UNIT_CMD + name, name + "\n");
			for (int waited = 0; waited < timeout; waited += 250)
			{
				if (sftp.Exists(UNIT_CMD + name + ".done"))
				{
					string result = sftp.ReadAllText(UNIT_CMD + name + ".done").Trim();
					sftp.DeleteFile(UNIT_CMD + name + ".done");
					return result;
				}
				Thread.Sleep(250);
			}
			return "ERROR no answer";
		}

		private string Request(string name, int timeout)
		{
			using (SftpClient sftp = OpenSftp())
			{
				return Request(sftp, name, timeout);
			}
		}

		/// <summary>
		/// Asks the user (through FormMain, on its thread) and waits for the answer.
		/// </summary>
		private bool AskUser(string message)
		{
			DIALOG_WAIT = true;
			mParent.ShowMessageBox(this, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			while (DIALOG_WAIT && !mStop)
			{
				Thread.Sleep(100);
			}
			return DIALOG_YES;
		}

		/// <summary>
		/// Transmit: the software packages when the unit needs an up or downgrade, the installation
		/// file (the unit's old one kept as a backup) and the checked screens' GUI files; then the
		/// unit restarts with them. The report goes to FormMain.SendComReport.
		/// </summary>
		internal ComErrorReport Transmit(ConnectionDisplay cd, string nbtFile, bool nbt, SortedList<int, int> servus)
		{
			ComErrorReport cer = new ComErrorReport();
			cer.TransmitUpgradeError = ComErrorReport.T_NOT_DONE;
			cer.InstallUpgradeError = ComErrorReport.T_NOT_DONE;
			cer.TranmitInterfaceBinaries = ComErrorReport.T_NOT_DONE;
			try
			{
				using (SftpClient sftp = OpenSftp())
				{
					cer.StartUpError = ComErrorReport.T_SUCCES;
					if (GetUpDownGrade() && AskUser(mCentral.mName + ": the central unit's software will be " + (mUpdownGrade[0] ? "upgraded" : "downgraded") + " to " + mParent.CBelvevik_ver + ". Continue?"))
					{
						cd.SetlblStatusText("Transmitting the software");
						cer.TransmitUpgradeError = ComErrorReport.T_SUCCES;
						foreach (FileInfo package in new[] { mParent.mBelvevikFile, mParent.mModulesFile, mParent.mSystemFile, mParent.mHttpFile })
						{
							try
							{
								Upload(sftp, package.FullName, UNIT_UPGRADE + package.Name);
							}
							catch (Exception)
							{
								cer.TransmitUpgradeError = ComErrorReport.T_FAILED;
							}
						}
						if (cer.TransmitUpgradeError == ComErrorReport.T_SUCCES)
						{
							cd.SetlblStatusText("Installing the software");
							cer.InstallUpgradeError = Request(sftp, "upgrade", 60000).StartsWith("OK") ? ComErrorReport.T_SUCCES : ComErrorReport.T_FAILED;
							cer.UpgradeDriversFailed = cer.InstallUpgradeError != ComErrorReport.T_SUCCES;
						}
					}
					if (nbt)
					{
						cd.SetlblStatusText("Transmitting the installation");
						cer.BackUpError = ComErrorReport.T_NOT_DONE;
						if (sftp.Exists(UNIT_NBT))
						{
							if (sftp.Exists(UNIT_NBT + ".bak"))
							{
								sftp.DeleteFile(UNIT_NBT + ".bak");
							}
							sftp.RenameFile(UNIT_NBT, UNIT_NBT + ".bak");
							cer.BackUpError = ComErrorReport.T_SUCCES;
						}
						Upload(sftp, nbtFile, UNIT_NBT);
						cer.DownloadError = ComErrorReport.T_SUCCES;
						cer.WriteFileError = sftp.GetAttributes(UNIT_NBT).Size == new FileInfo(nbtFile).Length ? ComErrorReport.T_SUCCES : ComErrorReport.T_FAILED;
					}
					else
					{
						cer.BackUpError = ComErrorReport.T_NOT_DONE;
						cer.DownloadError = ComErrorReport.T_NOT_DONE;
						cer.WriteFileError = ComErrorReport.T_NOT_DONE;
					}
					TransmitScreens(sftp, cer, servus);
					if (!cer.hasErrors())
					{
						cd.SetlblStatusText("Restarting");
						Request(sftp, "reboot", 10000);
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("transmit to central unit " + mCentral.mNr + ": " + e.Message);
				cer.RecommendSDFormat = cer.StartUpError == ComErrorReport.T_SUCCES;
			}
			mParent.FrmMain.SendComReport(cer, cd);
			return cer;
		}

		/// <summary>
		/// The GUI file of each checked screen (a servus: value 2) of this unit, from the GUI whose
		/// TDS is that screen, to the unit's gui_files.
		/// </summary>
		private void TransmitScreens(SftpClient sftp, ComErrorReport cer, SortedList<int, int> servus)
		{
			if (servus == null)
			{
				return;
			}
			foreach (KeyValuePair<int, int> screen in servus)
			{
				if (screen.Value != 2)
				{
					continue;
				}
				string file = null;
				foreach (be.cyladex.guitable.guitable.DoipGuiTable gui in DoipTableManager.Instance.DoipTable.guis.Values)
				{
					if (gui.TDS == screen.Key && !string.IsNullOrEmpty(gui.mSavePath))
					{
						file = gui.mSavePath;
					}
				}
				if (file == null)
				{
					cer.ServusCreateErrors[screen.Key] = ComErrorReport.NO_SCREEN_DEFINED_IN_NBT;
					continue;
				}
				if (!File.Exists(file))
				{
					cer.ServusCreateErrors[screen.Key] = ComErrorReport.COULD_NOT_READ_FILE;
					continue;
				}
				cer.ServusCreateErrors[screen.Key] = ComErrorReport.T_SUCCES;
				try
				{
					Upload(sftp, file, "/cyladex/httpdir/gui_files/" + screen.Key + "_" + Path.GetFileName(file));
					cer.ServusTransmitErros[screen.Key] = ComErrorReport.T_SUCCES;
				}
				catch (Exception)
				{
					cer.ServusTransmitErros[screen.Key] = ComErrorReport.COULD_NOT_TRANSMIT;
				}
			}
		}

		/// <summary>
		/// Receive: the installation file the unit holds, to localFile; false when it has none.
		/// </summary>
		internal bool Receive(string localFile)
		{
			try
			{
				using (SftpClient sftp = OpenSftp())
				{
					if (!sftp.Exists(UNIT_NBT))
					{
						return false;
					}
					Download(sftp, UNIT_NBT, localFile);
					return true;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("receive from central unit " + mCentral.mNr + ": " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// The unit's log files, zipped into fileName; the result (0 done) goes to
		/// FormMain.SendLogReport. With boolResp the call waits for the end.
		/// </summary>
		public void getLogs(ConnectionDisplay cd, string fileName, bool boolResp)
		{
			RunMaintenance(cd, boolResp, delegate (SftpClient sftp)
			{
				using (FileStream fs = File.Create(fileName))
				using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
				{
					foreach (Renci.SshNet.Sftp.ISftpFile file in sftp.ListDirectory(UNIT_LOGS))
					{
						if (file.IsRegularFile)
						{
							using (Stream entry = zip.CreateEntry(file.Name).Open())
							{
								sftp.DownloadFile(file.FullName, entry);
							}
						}
					}
				}
				return true;
			});
		}

		public void CheckSD(ConnectionDisplay cd)
		{
			RunMaintenance(cd, false, delegate (SftpClient sftp)
			{
				string result = Request(sftp, "checksd", 30000);
				cd.SetlblStatusText(result);
				return result.StartsWith("OK");
			});
		}

		public void FormatSD(ConnectionDisplay cd)
		{
			RunMaintenance(cd, false, delegate (SftpClient sftp)
			{
				return Request(sftp, "formatsd", 60000).StartsWith("OK");
			});
		}

		public void Reboot()
		{
			new Thread(delegate ()
			{
				try
				{
					Request("reboot", 10000);
				}
				catch (Exception e)
				{
					Console.WriteLine("reboot of central unit " + mCentral.mNr + ": " + e.Message);
				}
			}).Start();
		}

		private void RunMaintenance(ConnectionDisplay cd, bool wait, Func<SftpClient, bool> action)
		{
			Thread thread = new Thread(delegate ()
			{
				int result = 1;
				try
				{
					using (SftpClient sftp = OpenSftp())
					{
						result = action(sftp) ? 0 : 1;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("central unit " + mCentral.mNr + ": " + e.Message);
				}
				mParent.FrmMain.SendLogReport(result, cd);
			});
			thread.Start();
			if (wait)
			{
				thread.Join();
			}
		}

		/// <summary>
		/// The IP setup that FormConfigIP wrote (newipsetup.cf, newdnssetup.conf for a static
		/// address; an empty newip is DHCP) to the unit, which restarts with it. Within the PC's
		/// subnet (subnet) the link follows the new address.
		/// </summary>
		public void WriteIpConfig(string newip, bool subnet)
		{
			try
			{
				using (SftpClient sftp = OpenSftp())
				{
					Upload(sftp, FormMain.mDirName + "\\newipsetup.cf", UNIT_CONFIG + "ipsetup.cf");
					if (newip != "" && File.Exists(FormMain.mDirName + "\\newdnssetup.conf"))
					{
						Upload(sftp, FormMain.mDirName + "\\newdnssetup.conf", UNIT_CONFIG + "resolv.conf");
					}
					Request(sftp, "ipsetup", 10000);
				}
				if (newip != "" && subnet && !mCentral.mUSBCom)
				{
					mCentral.mIpAdres = newip;
					mDataChanged = true;
				}
				Resume(true);
			}
			catch (Exception e)
			{
				Console.WriteLine("IP setup of central unit " + mCentral.mNr + ": " + e.Message);
			}
		}

		#endregion

		#region Password

		/// <summary>
		/// Sets the unit's password to the hash pwd (change: replacing the one it has); false when
		/// the unit is not connected, else the result comes with PwdUpdateCompleteEvent.
		/// </summary>
		public bool SetPwd(string pwd, bool change)
		{
			return PasswordAction(delegate (SftpClient sftp)
			{
				sftp.WriteAllText(UNIT_CONFIG + "pwd", pwd + "\n");
				mProtected = true;
			});
		}

		public bool ClearPwd()
		{
			return PasswordAction(delegate (SftpClient sftp)
			{
				if (sftp.Exists(UNIT_CONFIG + "pwd"))
				{
					sftp.DeleteFile(UNIT_CONFIG + "pwd");
				}
				mProtected = false;
			});
		}

		/// <summary>
		/// root: a reset to factory settings no longer removes the password; else it does again.
		/// </summary>
		public bool RootPwd(bool root)
		{
			return PasswordAction(delegate (SftpClient sftp)
			{
				if (root)
				{
					sftp.WriteAllText(UNIT_CONFIG + "noreset", "1\n");
				}
				else if (sftp.Exists(UNIT_CONFIG + "noreset"))
				{
					sftp.DeleteFile(UNIT_CONFIG + "noreset");
				}
				mRooted = root;
			});
		}

		private bool PasswordAction(Action<SftpClient> action)
		{
			if (!IsConnectedOrRunning)
			{
				return false;
			}
			new Thread(delegate ()
			{
				int result = 1;
				try
				{
					using (SftpClient sftp = OpenSftp())
					{
						action(sftp);
						result = 0;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("password of central unit " + mCentral.mNr + ": " + e.Message);
				}
				ReferencedCentraleActionDelegate handler = PwdUpdateCompleteEvent;
				if (handler != null)
				{
					handler(result, this);
				}
				Notify();
			}).Start();
			return true;
		}

		#endregion
	}
}
