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
	// A Tds_Port on the stand-in unit, with the reports it hands on.
	internal class UnitLink : IDisposable
	{
		private readonly string mFiles = Path.Combine(Path.GetTempPath(), "cu-" + Guid.NewGuid().ToString("N"));
		internal readonly UnitState State;
		internal readonly FrameServer Server;
		internal readonly Tds_Port Port;
		internal readonly BlockingCollection<object[]> Functions = new BlockingCollection<object[]>();
		internal readonly BlockingCollection<byte[]> Interfaces = new BlockingCollection<byte[]>();
		internal readonly BlockingCollection<byte[]> Upgrades = new BlockingCollection<byte[]>();

		internal UnitLink()
		{
			State = new UnitState(mFiles, "000000021");
			Server = new FrameServer(State, 0);
			Server.Start();
			Port = new Tds_Port("127.0.0.1", Server.Port, "000000021", true);
			Port.DataReport += text =>
			{
				using (SHA1 sha = SHA1.Create())
				{
					Port.signstr = Convert.ToBase64String(sha.ComputeHash(text));
				}
			};
			Port.ExtReport += (cen, fnc, ld, err, data) => Functions.Add(new object[] { new TTAdres((byte)cen, (byte)fnc, (short)ld), err, data });
			Port.InterfaceReport += data => Interfaces.Add(data);
			Port.UpgradeReport += data => Upgrades.Add(data);
			Assert.True(Port.Connect());
			for (int i = 0; i < 50 && !Port.mActivated; i++)
			{
				Thread.Sleep(100);
				Port.KeepAlive();
			}
			Assert.True(Port.mActivated);
		}

		public void Dispose()
		{
			Port.Close();
			Directory.Delete(mFiles, true);
		}

		// The next report of the unit for the control's function, handed to it as FormMain's
		// mPort_ExtReport does.
		internal void Deliver(TTDiagDevice device)
		{
			object[] report;
			do
			{
				Assert.True(Functions.TryTake(out report, 5000), "no report from the unit");
			}
			while (((TTAdres)report[0]).CompareTo(device.Address) != 0);
			device.SetState((byte)report[1], (byte[])report[2]);
		}

		internal static byte[] Take(BlockingCollection<byte[]> reports)
		{
			byte[] report;
			Assert.True(reports.TryTake(out report, 5000), "no report from the unit");
			return report;
		}

		internal static T Field<T>(object control, Type type, string name)
		{
			return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
		}

		internal static void Click(Control control, int x)
		{
			typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });
		}
	}

	// The technical GUI's function controls on a Tds_Port to the stand-in unit, joined as FormMain
	// joins them: a click sends the control's setting (device_Click), the unit's reports set the
	// control's state (mPort_ExtReport).
	[Collection("Diagnostics")]
	public class DiagnosticsTests : IDisposable
	{
		private readonly UnitLink mUnit = new UnitLink();

		public void Dispose()
		{
			mUnit.Dispose();
		}

		private static bool IsOn(TTDiagDevice device)
		{
			return UnitLink.Field<bool>(device, typeof(TTDiagDevice), "mIsOnState");
		}

		[Fact]
		public void ARelayIsSwitchedOnTheUnitAndShowsWhatTheUnitReports()
		{
			TTDiagDevice relay = null;
			relay = new TTOnOffDevice("Kitchen light", 1, 1, 1, adr => mUnit.Port.FunctionSet(adr.Centrale, adr.mFnc, adr.mNr, relay.GetSetting()));
			mUnit.Port.FunctionGet(1, 1, 1);
			mUnit.Deliver(relay);
			Assert.False(IsOn(relay));

			UnitLink.Click(relay, 10);
			mUnit.Deliver(relay);
			Assert.Equal(1, mUnit.State.GetFunction(1, 1, 1));
			Assert.True(IsOn(relay));

			// switched off on the unit's side
			mUnit.Server.SetFunction(1, 1, 1, 0);
			mUnit.Deliver(relay);
			Assert.False(IsOn(relay));
		}

		// The calculation's value comes as a double before the error byte.
		[Fact]
		public void ACalculationShowsTheValueTheUnitReports()
		{
			var calculation = new TTCalculation("Average temperature", 1, 1, null);
			mUnit.Server.SetFunction(1, 23, 1, 215);
			mUnit.Deliver(calculation);
			Assert.Equal("215", UnitLink.Field<string>(calculation, typeof(TTCalculation), "mStatus"));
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
			UnitLink.Click(relay, 10);
			relay.SetState(1, new byte[] { 0, 0 });
			UnitLink.Click(relay, 31);
			Assert.Equal(0, sent);
			UnitLink.Click(relay, 30);
			Assert.Equal(1, sent);
		}

		// The error byte after the data: 0 and 128 are no error, others show their text.
		[Fact]
		public void AnErrorInTheReportShowsItsText()
		{
			var input = new TTDigInput("Garage contact", 1, 2, null);
			input.SetState(1, new byte[] { 2, 4 });
			Assert.True(UnitLink.Field<bool>(input, typeof(TTDiagDevice), "mIsInError"));
			Assert.Equal("ERROR: Overload", UnitLink.Field<string>(input, typeof(TTDiagDevice), "mErrorMessage"));
			input.SetState(1, new byte[] { 2, 128 });
			Assert.False(UnitLink.Field<bool>(input, typeof(TTDiagDevice), "mIsInError"));
			Assert.True(UnitLink.Field<bool>(input, typeof(TTDiagDevice), "mIsOnState"));
		}
	}
}
