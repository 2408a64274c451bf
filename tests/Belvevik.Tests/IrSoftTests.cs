using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using be.cyladex.belvevik.albenor.albenor.classes;
using be.cyladex.belvevik.albenor.albenor.userControls;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces.audio;
using IrCodeRecorder;
using SerialTesting;
using TelnetComms;
using Xunit;

namespace Belvevik.Tests
{
	/// <summary>
	/// xUnit runs tests of one collection one at a time, so the tests here do not change the static
	/// brand library at the same moment as other tests in the IRDB collection.
	/// </summary>
	[Collection("IRDB")]
	public class IrSoftTests
	{
		// A socat pseudo-terminal pair; the links are made where asked.
		internal sealed class PtyPair : IDisposable
		{
			/// <summary>
			/// The socat process keeps both pseudo-terminals alive; they last only until Dispose
			/// kills it.
			/// </summary>
			private readonly Process mSocat;
			internal readonly string A, B;

			internal PtyPair(string a, string b)
			{
				A = a;
				B = b;
				// Two raw pseudo-terminals with echo off are linked at a and b, so bytes written
				// to one link come out of the other unchanged.
				mSocat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b) { UseShellExecute = false });
				// socat makes the links some time after it starts, so this polls up to 100 times
				// at 50 ms, about five seconds in all.
				for (int i = 0; i < 100 && !(File.Exists(a) && File.Exists(b)); i++)
				{
					Thread.Sleep(50);
				}
				Assert.True(File.Exists(a) && File.Exists(b), "socat made no pseudo-terminal pair");
			}

			public void Dispose()
			{
				// Waiting for the exit after Kill means socat is gone before its links are
				// deleted.
				mSocat.Kill();
				mSocat.WaitForExit();
				File.Delete(A);
				File.Delete(B);
			}
		}

		private static string TempPath(string name)
		{
			// The random suffix keeps links and files of separate runs apart, giving names like
			// "rs232-" followed by a random file name in the temp folder.
			return Path.Combine(Path.GetTempPath(), name + "-" + Path.GetRandomFileName());
		}

		private static FileStream OpenEnd(string path, FileAccess access)
		{
			// FileShare.ReadWrite lets a reading stream and a writing stream stay open on the same
			// pseudo-terminal, and the one-byte buffer hands bytes over without holding them back.
			return new FileStream(path, FileMode.Open, access, FileShare.ReadWrite, 1);
		}

		[Fact]
		public void DeviceTypeMadeAsFrmNewDeviceDoesLandsInTheIrdbAndLoadsBack()
		{
			// FrmNewDevice.OkButton_Click for a new amplifier on a flasher: the brand typed in is
			// added, the type is made with the counts and comments of the dialog and saved.
			SerialLibrary.mSerialBrands.Clear();
			// The brand must be in the static dictionary before a type can be added to its mTypes.
			SerialLibrary.mSerialBrands.Add("Acme", new SerialBrand("Acme"));
			SerialTypeAmplifier type = new SerialTypeAmplifier("AMP-4", CarrierType.IR_36_TDS14042);
			((SerialTypeAV)type).SetCounts(4, 2, 0);
			type.AmplifierControlsSources = false;
			type.mComments = new List<string>() { "living room" };
			SerialLibrary.mSerialBrands["Acme"].mTypes.Add("AMP-4", type);
			string file = TempPath("belvevik") + ".irdb";
			// SaveIRDB writes out the static library, which at this point holds only the Acme
			// brand.
			new SerialLibrary().SaveIRDB(file, false);

			// Clearing the library means the type found next can only have come from the file.
			SerialLibrary.mSerialBrands.Clear();
			new SerialLibrary().ReadIrdbFile(new StreamReader(file), false);
			File.Delete(file);
			SerialTypeAmplifier loaded = (SerialTypeAmplifier)SerialLibrary.GetSerialType("Acme", "AMP-4");
			Assert.Equal(type, loaded);
			Assert.Equal(4, loaded.mZoneCount);
			Assert.Equal(2, loaded.mInternalSourceCount);
			Assert.Equal(new[] { "living room" }, loaded.mComments);
		}

		// Save writes each zone with its device's brand, type and output (IniWriter); Open puts
		// the device back on that output.
		[Fact]
		public void AnAmplifierWithAZoneOnAnAvInterfaceIsOnItsOutputAfterSaveAndOpen()
		{
			SerialTypeAmplifier amp = new SerialTypeAmplifier("TV-2", CarrierType.IR_36_TDS14042);
			((SerialTypeAV)amp).SetCounts(1, 0, 0);
			SerialBrand brand = IrSoftFormTests.OnlyInLibrary("Lysa", amp);
			DoipTable table = Installation.NewTable();
			AlbeNorInterface av = Installation.AddAvInterface(table);
			// as a flasher's Add puts the chosen type on the interface (ucFlasher.btnAdd_Click)
			SerialOutput flasher = av.mIRtable.mOutputs[2];
			flasher.mDevices.Add(new TTSerialDevice("Lysa", amp.mName));
			Installation.Manager.AddAudioZones(av, brand, amp, flasher.mDevices[0]);

			List<string> messages;
			DoipTable opened = Installation.Open(Installation.Save(table), out messages);

			// The opened table keys its interfaces by the hash of the address, the same key used
			// when building the original table.
			InputInterface openedAv = opened.iinterfaces[av.Address.GetHashCode()];
			// The expected "Lysa TV-2 1" is the brand, the type and one zone, from SetCounts(1, 0,
			// 0).
			Assert.Equal(new[] { "Lysa TV-2 1" }, openedAv.mIRtable.mOutputs[2].mDevices.Select(d => d.mBrand + " " + d.mType + " " + d.mZones.Count));
		}

		// A player on a second AV interface takes the address after the first interface's source;
		// a player added to the first then gets a free address, not that taken one.
		[Fact]
		public void ASourceAddedAfterAnotherInterfacesSourceGetsAFreeAddress()
		{
			SerialTypeSource player = new SerialTypeSource("BD-1", CarrierType.IR_36_TDS14042);
			player.SetCounts(0, 1, 0);
			SerialBrand brand = IrSoftFormTests.OnlyInLibrary("Lysa", player);
			DoipTable table = Installation.NewTable();
			AlbeNorInterface first = Installation.AddAvInterface(table);
			AlbeNorInterface second = Installation.AddAvInterface(table);
			// The first interface is visited twice, so three players are added in turn: first,
			// second, then first again.
			foreach (AlbeNorInterface av in new[] { first, second, first })
			{
				SerialOutput flasher = av.mIRtable.mOutputs[2];
				flasher.mDevices.Add(new TTSerialDevice("Lysa", player.mName));
				Installation.Manager.AddAudioSources(av, brand, player, flasher, "");
			}

			// Three distinct loads for three sources means no address was handed out twice.
			Assert.Equal(3, table.Audsources.Values.Select(s => s.Load).Distinct().Count());
		}

		[Fact]
		public void FlasherStandInGivesBackTheTestedCodeAsTheRecordedOne()
		{
			// SerialIrCodeRecorder opens "COM" + the IRsoft port of the settings; Mono opens that
			// name in the working folder, where the pair's link stands.
			ClsGlb.mIrSoftPort = 40 + new Random().Next(50);
			string port = Path.Combine(Environment.CurrentDirectory, "COM" + ClsGlb.mIrSoftPort);
			using (PtyPair pair = new PtyPair(port, TempPath("irflasher")))
			using (FileStream end = OpenEnd(pair.B, FileAccess.Read))
			using (FileStream answers = OpenEnd(pair.B, FileAccess.Write))
			{
				Thread flasher = new Thread(() =>
				{
					try
					{
						new IrFlasherStandIn.Flasher(end, answers).Run();
					}
					catch (Exception)
					{
					}
				});
				flasher.IsBackground = true;
				flasher.Start();

				SerialIrCodeRecorder recorder = new SerialIrCodeRecorder();
				List<InterfaceResultEventArgs> replies = new List<InterfaceResultEventArgs>();
				byte[] recorded = null;
				recorder.InterfaceReplyReceived += (sender, args) => replies.Add(args);
				recorder.CodeRecorded += (sender, code) => recorded = code;
				SerialCode play = new SerialCode("PLAY", "", DeviceTypeNames.GenericAudioSource, "1");
				play.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.OUTPUT, 1, play.GetIRCodeFromHexString(IrLibraryTests.PRONTO).ToArray(), false);

				// Recording before any test: the flasher has nothing to give.
				recorder.RecordIr(CarrierType.IR_36_TDS14042);
				Assert.Null(recorded);
				Assert.Equal(IRCommandResults.NOTHING_RECORDED, replies[replies.Count - 1].Result);

				// Address 9 makes the send end in a COM_ERROR reply, while address 3 sends without
				// any reply and lets recording return the code.
				recorder.SetFlasherAddress(9);
				recorder.SendSerialCode(play, CarrierType.IR_36_TDS14042);
				Assert.Equal(IRCommandResults.COM_ERROR, replies[replies.Count - 1].Result);

				recorder.SetFlasherAddress(3);
				// Clearing here makes replies[0] the first reply after the send with address 3.
				replies.Clear();
				recorder.SendSerialCode(play, CarrierType.IR_36_TDS14042);
				Assert.Empty(replies);
				recorder.RecordIr(CarrierType.IR_36_TDS14042);
				Assert.Equal(InterfaceCommands.RECORD_IR_CODE, replies[0].Command);
				Assert.Equal(IRCommandResults.WAITING_FOR_CODE, replies[0].Result);
				// The recorded bytes must equal part 1 of the PLAY code, the PRONTO code that was
				// sent.
				Assert.Equal(play.GetBytesForSerialCodePart(1), recorded);
			}
		}

		[Fact]
		public void Rs232TesterBytesArriveAtTheOtherEndOfAPtyPair()
		{
			using (PtyPair pair = new PtyPair(TempPath("rs232"), TempPath("device")))
			using (FileStream device = OpenEnd(pair.B, FileAccess.Read))
			{
				RS232Tester tester = new RS232Tester();
				tester.SetPortName(pair.A);
				tester.SetBaudRate(9600);
				// This counts ActionFinished events; one is expected for the whole code, not one
				// per part.
				int finished = 0;
				tester.ActionFinished += sender => finished++;
				SerialCode code = new SerialCode("POWER", "", DeviceTypeNames.Amplifier, "1");
				code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Encoding.ASCII.GetBytes("PW"), false);
				// The WAIT part carries no bytes, so the device sees "PW" and "ON\r" run together.
				code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.WAIT, 2, null, false);
				code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 3, Encoding.ASCII.GetBytes("ON\r"), false);

				tester.SendSerialCode(code, CarrierType.RS232);

				// Five bytes are expected: "PW" is 2 and "ON\r" is 3.
				byte[] arrived = new byte[5];
				int count = 0;
				// A single Read may return fewer bytes than asked for, so this loops until all
				// five have come.
				while (count < arrived.Length)
				{
					count += device.Read(arrived, count, arrived.Length - count);
				}
				Assert.Equal("PWON\r", Encoding.ASCII.GetString(arrived));
				Assert.Equal(1, finished);
			}
		}

		[Fact]
		public void AudioIpSessionSendsACodeWithCrLfToTheDevice()
		{
			// Port 0 lets the system pick a free port, which is then read back from LocalEndpoint
			// for the type's IPPortNr.
			TcpListener device = new TcpListener(IPAddress.Loopback, 0);
			device.Start();
			try
			{
				SerialTypeSource type = new SerialTypeSource("Streamer", CarrierType.IP);
				type.IPPortNr = ((IPEndPoint)device.LocalEndpoint).Port.ToString();
				AudioIpSession session = new AudioIpSession();
				session.IpAddress = "127.0.0.1";
				session.SetSerialType(type);
				// The carriage return and the line break add "\r\n", so the six bytes read below
				// are "PLAY" (4) plus 2.
				session.SetAddCarriageReturn(true);
				session.SetAppendLineBreak(true);
				List<string> changed = new List<string>();
				session.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);

				session.Connect();
				// AcceptTcpClient blocks until the session's Connect reaches the listener.
				using (TcpClient client = device.AcceptTcpClient())
				{
					// The session reports CONNECTED on its own schedule, so this polls for up to
					// about five seconds.
					for (int i = 0; i < 100 && session.GetConnStatus() != AudioIpConnStatus.CONNECTED; i++)
					{
						Thread.Sleep(50);
					}
					Assert.Equal(AudioIpConnStatus.CONNECTED, session.GetConnStatus());
					Assert.Contains("ConnectButtonAvailable", changed);
					Assert.Equal("Connected", session.ConnStatusName);

					SerialCode code = new SerialCode("PLAY", "", DeviceTypeNames.GenericAudioSource, "1");
					code.AddSerialCodePart(SerialOutputType.IP, ProtocolDirection.OUTPUT, 1, Encoding.ASCII.GetBytes("PLAY"), false);
					session.SendSerialCode(code, CarrierType.IP);

					byte[] arrived = new byte[6];
					int count = 0;
					NetworkStream stream = client.GetStream();
					// With the five-second timeout, a code that never comes fails the read instead
					// of hanging the test.
					stream.ReadTimeout = 5000;
					while (count < arrived.Length)
					{
						count += stream.Read(arrived, count, arrived.Length - count);
					}
					Assert.Equal("PLAY\r\n", Encoding.ASCII.GetString(arrived));
					// Unsubscribing from the ports drops the connection, and the status falls back
					// to NOT_CONNECTED.
					session.UnsubscribeFromPorts();
					Assert.Equal(AudioIpConnStatus.NOT_CONNECTED, session.GetConnStatus());
				}
			}
			finally
			{
				// Stopping in finally frees the listener's port even when an assertion above has
				// failed.
				device.Stop();
			}
		}
	}
}
