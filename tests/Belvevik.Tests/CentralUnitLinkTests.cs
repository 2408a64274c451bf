using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.connections;
using be.cyladex.belvevik.forms;
using be.cyladex.nbtfile.doip;
using CentralUnitStandIn;
using Xunit;

namespace Belvevik.Tests
{
	// The stand-in central unit as stubs/CentralUnit/start.sh starts it, on free loopback ports: its
	// frames on Port, its maintenance requests, and Debian's sshd serving its files over SFTP on
	// Port + 2 to the user's own key (a shell ends sshd once the tests' host is gone).
	public sealed class StandInUnit : IDisposable
	{
		internal readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "unit-" + Guid.NewGuid().ToString("N")) + "/";
		internal readonly UnitState State;
		internal readonly FrameServer Server;
		private readonly Process mSshd;

		public StandInUnit()
		{
			State = new UnitState(Folder + "files", "000000021");
			do
			{
				Server = new FrameServer(State, 0);
				Server.Start();
			}
			while (!Listens(Server.Port + 2, false));
			new CommandWatcher(State, Server).Start();
			string key = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ssh", "id_ed25519");
			Directory.CreateDirectory(Path.GetDirectoryName(key));
			Shell("[ -f " + key + " ] || ssh-keygen -q -t ed25519 -N '' -f " + key + "; ssh-keygen -q -t ed25519 -N '' -f " + Folder + "host_key").WaitForExit();
			File.Copy(key + ".pub", Folder + "authorized_keys");
			Directory.CreateDirectory("/run/sshd");
			File.WriteAllText(Folder + "sshd_config", "ListenAddress 127.0.0.1:" + (Server.Port + 2) + "\nHostKey " + Folder + "host_key\nPidFile none\n"
				+ "AuthorizedKeysFile " + Folder + "authorized_keys\nStrictModes no\nPermitRootLogin prohibit-password\nUsePAM no\n"
				+ "PasswordAuthentication no\nAllowUsers root\nSubsystem sftp internal-sftp\nForceCommand internal-sftp\nChrootDirectory " + State.Root + "\n");
			mSshd = Shell("/usr/sbin/sshd -D -f " + Folder + "sshd_config & read x; kill $!");
			for (int i = 0; i < 100 && !Listens(Server.Port + 2, true); i++)
			{
				Thread.Sleep(50);
			}
		}

		private static Process Shell(string command)
		{
			return Process.Start(new ProcessStartInfo("sh", "-c \"" + command + "\"") { UseShellExecute = false, RedirectStandardInput = true });
		}

		private static bool Listens(int port, bool connect)
		{
			try
			{
				if (connect)
				{
					new TcpClient("127.0.0.1", port).Close();
					return true;
				}
				var listener = new TcpListener(IPAddress.Loopback, port);
				listener.Start();
				listener.Stop();
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			mSshd.StandardInput.Close();
			mSshd.WaitForExit();
			Server.DropAll();
			Directory.Delete(Folder, true);
		}
	}

	// The link to the central unit through the CentraleConnector that FormMain makes and
	// fills from the opened installation, whose central unit is the stand-in unit. The tests pump
	// the main window's messages themselves; a timer closes each message box the program shows.
	public class CentralUnitLinkTests : IClassFixture<StandInUnit>, IDisposable
	{
		private readonly StandInUnit mUnit;
		private readonly FormMain mMain = new FormMain();
		private readonly System.Windows.Forms.Timer mBoxes = new System.Windows.Forms.Timer { Interval = 100 };

		public CentralUnitLinkTests(StandInUnit unit)
		{
			mUnit = unit;
			GC.KeepAlive(mMain.Handle); // the link's thread tells the window by BeginInvoke
			FormMain.mDirName = Installation.NewFolder(); // not a numbered one that another run may clear
			mMain.mConnector = new CentraleConnector(mMain);
			mBoxes.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType().Name.Contains("MessageBox"))
					{
						form.Close();
						break;
					}
				}
			};
			mBoxes.Start();
		}

		public void Dispose()
		{
			mBoxes.Dispose();
			mMain.mConnector.Stop();
			mMain.Dispose();
		}

		private static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		private static bool WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 400 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			return condition();
		}

		// The saved installation with its central unit on the stand-in unit, opened as File > Open
		// does; returns the connection once it has the given status.
		private CentraleConnection Open(ConnectionStatus status)
		{
			DoipTable table = Installation.Sample();
			CentralUnit unit = table.centrales[1];
			unit.mUSBCom = false;
			unit.mIpAdres = "127.0.0.1";
			unit.mPortNr = mUnit.Server.Port;
			unit.mSerialNr = mUnit.State.Serial;
			mMain.OpenFile(Installation.Save(table), true);
			CentraleConnection connection = mMain.mConnector.GetConnectionForKey(1);
			Assert.True(WaitFor(() => connection.ConnectionStatus == status), connection.getStatusText());
			return connection;
		}

		private string StatusBarText
		{
			get { return Field<StatusStrip[]>(mMain, "mConStates")[0].Items[2].Text; }
		}

		[Fact]
		public void TheLinkHandshakesAndRunsAndTheStatusBarTellsIt()
		{
			CentraleConnection connection = Open(ConnectionStatus.RUNNING);
			Assert.True(connection.TdsPort.mActivated);
			Assert.True(WaitFor(() => StatusBarText == "Running"));
		}

		[Fact]
		public void AFunctionSetOverTheLinkIsReadBack()
		{
			var port = Open(ConnectionStatus.RUNNING).TdsPort;
			int reported = -1;
			port.ExtReport += (cen, fnc, ld, err, data) => reported = cen == 1 && fnc == 4 && ld == 300 ? data[0] : reported;
			Assert.Equal(0, port.FunctionSet(1, 4, 300, 77));
			Assert.True(WaitFor(() => mUnit.State.GetFunction(1, 4, 300) == 77 && reported == 77));
			reported = -1;
			Assert.Equal(0, port.FunctionGet(1, 4, 300));
			Assert.True(WaitFor(() => reported == 77));
		}

		// Communication > Transmit, then Receive: the unit holds the saved file, and what comes back
		// is that file.
		[Fact]
		public void ATransmittedInstallationIsReceivedByteForByte()
		{
			Open(ConnectionStatus.RUNNING);
			FormCom transmit = new FormCom(mMain);
			GC.KeepAlive(transmit.Handle);
			mMain.mFrmSsh = transmit;
			typeof(FormCom).GetMethod("btnStart_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(transmit, new object[] { null, EventArgs.Empty });
			Assert.True(WaitFor(() => Field<Label>(transmit, "lblResult").Text.EndsWith("Transmitted")), Field<Label>(transmit, "lblResult").Text);
			Assert.Equal(File.ReadAllBytes(mMain.mFilename), File.ReadAllBytes(mUnit.State.PathOf("cyladex/nbt/doip.nbt")));

			FormCom receive = new FormCom(mMain, false);
			mMain.mFrmSsh = receive;
			receive.ReceiveNbtFile();
			Assert.Equal(DialogResult.OK, receive.DialogResult);
			Assert.Equal(File.ReadAllBytes(mMain.mFilename), File.ReadAllBytes(FormMain.mDirName + "\\received.nbt"));
		}

		// The unit keeps a password (its hash) that the opened installation does not have.
		[Fact]
		public void AUnitWithAnotherPasswordRefusesTheLink()
		{
			File.WriteAllText(mUnit.State.PathOf("cyladex/config/pwd"), "c2VjcmV0IG9mIGFub3RoZXI=\n");
			try
			{
				Assert.Null(Open(ConnectionStatus.REFUSED).TdsPort);
				Assert.True(WaitFor(() => StatusBarText == "Password refused"));
			}
			finally
			{
				File.Delete(mUnit.State.PathOf("cyladex/config/pwd"));
			}
		}
	}
}
