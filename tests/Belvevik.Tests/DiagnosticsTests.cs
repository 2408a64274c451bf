using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.diagnostics;
using be.cyladex.communication.socket;
using be.cyladex.nbtbase.classes;
using CentralUnitStandIn;
using Xunit;

namespace Belvevik.Tests
{
	// The technical GUI's function controls on a Tds_Port to the stand-in unit, joined as FormMain
	// joins them: a click sends the control's setting (device_Click), the unit's reports set the
	// control's state (mPort_ExtReport).
	[Collection("Diagnostics")]
	public class DiagnosticsTests : IDisposable
	{
		private readonly string mFiles = Path.Combine(Path.GetTempPath(), "cu-" + Guid.NewGuid().ToString("N"));
		private readonly UnitState mState;
		private readonly FrameServer mServer;
		private readonly Tds_Port mPort;
		private readonly BlockingCollection<object[]> mReports = new BlockingCollection<object[]>();

		public DiagnosticsTests()
		{
			mState = new UnitState(mFiles, "000000021");
			mServer = new FrameServer(mState, 0);
			mServer.Start();
			mPort = new Tds_Port("127.0.0.1", mServer.Port, "000000021", true);
			mPort.DataReport += text =>
			{
				using (SHA1 sha = SHA1.Create())
				{
					mPort.signstr = Convert.ToBase64String(sha.ComputeHash(text));
				}
			};
			mPort.ExtReport += (cen, fnc, ld, err, data) => mReports.Add(new object[] { new TTAdres((byte)cen, (byte)fnc, (short)ld), err, data });
			Assert.True(mPort.Connect());
			for (int i = 0; i < 50 && !mPort.mActivated; i++)
			{
				Thread.Sleep(100);
				mPort.KeepAlive();
			}
			Assert.True(mPort.mActivated);
		}

		public void Dispose()
		{
			mPort.Close();
			Directory.Delete(mFiles, true);
		}

		// The next report of the unit for the control's function, handed to it as FormMain does.
		private void Deliver(TTDiagDevice device)
		{
			object[] report;
			do
			{
				Assert.True(mReports.TryTake(out report, 5000), "no report from the unit");
			}
			while (((TTAdres)report[0]).CompareTo(device.Address) != 0);
			device.SetState((byte)report[1], (byte[])report[2]);
		}

		internal static T Field<T>(TTDiagDevice device, string name)
		{
			return (T)typeof(TTDiagDevice).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
		}

		internal static void Click(Control control, int x)
		{
			typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });
		}

		[Fact]
		public void ARelayIsSwitchedOnTheUnitAndShowsWhatTheUnitReports()
		{
			TTDiagDevice relay = null;
			relay = new TTOnOffDevice("Kitchen light", 1, 1, 1, adr => mPort.FunctionSet(adr.Centrale, adr.mFnc, adr.mNr, relay.GetSetting()));
			mPort.FunctionGet(1, 1, 1);
			Deliver(relay);
			Assert.False(Field<bool>(relay, "mIsOnState"));

			Click(relay, 10);
			Deliver(relay);
			Assert.Equal(1, mState.GetFunction(1, 1, 1));
			Assert.True(Field<bool>(relay, "mIsOnState"));

			// switched off on the unit's side
			mServer.SetFunction(1, 1, 1, 0);
			Deliver(relay);
			Assert.False(Field<bool>(relay, "mIsOnState"));
		}

		[Fact]
		public void ACalculationShowsTheValueTheUnitReports()
		{
			var calculation = new TTCalculation("Average temperature", 1, 1, null);
			mServer.SetFunction(1, 23, 1, 215);
			Deliver(calculation);
			Assert.Equal("215", typeof(TTCalculation).GetField("mStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(calculation));
		}

		[Fact]
		public void AnAudioZoneIsSwitchedToItsFirstSource()
		{
			TTDiagDevice zone = null;
			zone = new TTAudioZone("Kitchen", 1, 1, new[] { "Radio", "CD", null, null, null, null, null, null }, adr => mPort.FunctionSet(adr.Centrale, adr.mFnc, adr.mNr, zone.GetSetting()));
			mPort.FunctionGet(1, 31, 1);
			Deliver(zone);
			Click(zone, 10);
			Deliver(zone);
			Assert.Equal("Radio", typeof(TTAudioZone).GetField("mStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(zone));
		}
	}

	// The rules of a control's state, without a unit.
	[Collection("Diagnostics")]
	public class DiagnosticsControlTests
	{
		// A click is refused until the unit has reported the function, and outside the feedback zone.
		[Fact]
		public void AClickBeforeAnyReportOrBesideTheFeedbackZoneSendsNothing()
		{
			int sent = 0;
			var relay = new TTOnOffDevice("Garden socket", 1, 1, 3, adr => sent++);
			DiagnosticsTests.Click(relay, 10);
			relay.SetState(1, new byte[] { 0, 0 });
			DiagnosticsTests.Click(relay, 31);
			Assert.Equal(0, sent);
			DiagnosticsTests.Click(relay, 30);
			Assert.Equal(1, sent);
		}

		// The error byte after the data: 0 and 128 are no error, others show their text.
		[Fact]
		public void AnErrorInTheReportShowsItsText()
		{
			var input = new TTDigInput("Garage contact", 1, 2, null);
			input.SetState(1, new byte[] { 2, 4 });
			Assert.True(DiagnosticsTests.Field<bool>(input, "mIsInError"));
			Assert.Equal("ERROR: Overload", DiagnosticsTests.Field<string>(input, "mErrorMessage"));
			input.SetState(1, new byte[] { 2, 128 });
			Assert.False(DiagnosticsTests.Field<bool>(input, "mIsInError"));
			Assert.True(DiagnosticsTests.Field<bool>(input, "mIsOnState"));
		}
	}
}
