/*
 * Each test asks something of the unit through mUnit.Port, hands what comes back to a GUI object
 * through Deliver or Take, then checks the GUI's private fields or rows and the unit's state.
 * Private fields and handlers are reached by reflection, so renaming them breaks these tests.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.diagnostics;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using Log_DataNet2;
using TTDimmer = be.cyladex.belvevik.diagnostics.TTDimmer;
using TTMotor = be.cyladex.belvevik.diagnostics.TTMotor;
using Xunit;

namespace Belvevik.Tests
{
	// The technical GUI's dimmers, motors and interfaces, and the monitor, on the stand-in unit.
	[Collection("Diagnostics")]
	public class DiagnosticsModelTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test and calls Dispose after it, so each test gets
		/// its own UnitLink. The Collection attribute keeps tests of this collection from running
		/// in parallel.
		/// </summary>
		private readonly UnitLink mUnit = new UnitLink();

		public void Dispose()
		{
			mUnit.Dispose();
		}

		[Fact]
		public void ADimmerSetOnScreenReachesTheUnitAndFollowsIt()
		{
			// The variable is declared first so the lambda can use it. The lambda calls
			// dimmer.GetSetting only when it runs, after the assignment.
			TTDimmer dimmer = null;
			dimmer = new TTDimmer("Dining table", 1, 1, adr => mUnit.Port.FunctionSet(adr.Centrale, adr.mFnc, adr.mNr, dimmer.GetSetting()));
			// FunctionGet takes central unit, function and number in the order FunctionSet is
			// called with, here (1, 2, 1).
			mUnit.Port.FunctionGet(1, 2, 1);
			mUnit.Deliver(dimmer);
			LabelSlider slider = UnitLink.Field<LabelSlider>(dimmer, typeof(TTDimmer), "mBar");
			slider.Value = 60;
			// The private key-up handler is invoked by reflection, since setting Value alone is
			// not what the test relies on to send. The unit holding 60 afterwards shows the value
			// went out.
			typeof(LabelSlider).GetMethod("LabelSlider_KeyUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(slider, new object[] { slider, EventArgs.Empty });
			mUnit.Deliver(dimmer);
			Assert.Equal(60, mUnit.State.GetFunction(1, 2, 1));
			Assert.True(slider.Enabled);

			// The reverse direction: a change made at the unit reaches the slider after the next
			// Deliver.
			mUnit.Server.SetFunction(1, 2, 1, 25);
			mUnit.Deliver(dimmer);
			Assert.Equal(25, slider.Value);
		}

		// Up (right button) runs the motor up; the middle stops it.
		[Fact]
		public void AMotorRunsUpAndStops()
		{
			TTMotor motor = null;
			motor = new TTMotor("Living room shutter", 1, 1, 0, adr => mUnit.Port.FunctionSet(adr.Centrale, adr.mFnc, adr.mNr, motor.GetSetting()));
			mUnit.Port.FunctionGet(1, 6, 1);
			mUnit.Deliver(motor);
			UnitLink.Click(motor, 200);
			mUnit.Deliver(motor);
			// The up press leaves mSetting at MTR_UP and the on state set. The middle press then
			// clears the on state.
			Assert.Equal(TTMotor.MTR_UP, UnitLink.Field<byte>(motor, typeof(TTMotor), "mSetting"));
			Assert.True(UnitLink.Field<bool>(motor, typeof(TTDiagDevice), "mIsOnState"));
			UnitLink.Click(motor, 100);
			mUnit.Deliver(motor);
			Assert.False(UnitLink.Field<bool>(motor, typeof(TTDiagDevice), "mIsOnState"));
		}

		[Fact]
		public void AnInterfaceShowsItsStatusAndVersion()
		{
			mUnit.Port.InterfaceGet(1, 1, 101);
			InterfaceStatus status = new InterfaceStatus(UnitLink.Take(mUnit.Interfaces));
			status.SetInterface(new TTInterface(1, 1, 101, 14013, 1, "Relay outputs"));
			DataGridViewRow row = status.GetDataGridViewRow();
			// Cells 1, 2 and 4 hold the name, the status text and the version text. Cell 4's Tag
			// points back to the InterfaceStatus.
			Assert.Equal("Relay outputs", row.Cells[1].Value);
			Assert.Equal("OK", row.Cells[2].Value);
			Assert.Equal("18 (upgrade 20)", row.Cells[4].Value);
			Assert.Same(status, row.Cells[4].Tag);
		}

		// A place where nothing answers gives no row; another type than the installation's is told.
		[Fact]
		public void AMissingOrWrongInterfaceIsTold()
		{
			mUnit.Port.InterfaceGet(1, 1, 50);
			// Nothing answers at 50, so no row is built and the method gives null.
			Assert.Null(new InterfaceStatus(UnitLink.Take(mUnit.Interfaces)).GetDataGridViewRow());
			mUnit.Port.InterfaceGet(1, 1, 103);
			InterfaceStatus status = new InterfaceStatus(UnitLink.Take(mUnit.Interfaces));
			status.SetInterface(new TTInterface(1, 1, 103, 14013, 3, "Motor outputs"));
			Assert.Equal("Wrong type", status.GetDataGridViewRow().Cells[2].Value);
		}

		[Fact]
		public void AFailedInterfaceShowsItsErrorDetail()
		{
			mUnit.Port.InterfaceGet(1, 1, 102);
			InterfaceStatus status = new InterfaceStatus(UnitLink.Take(mUnit.Interfaces));
			status.SetInterface(new TTInterface(1, 1, 102, 14018, 2, "Dimmer outputs"));
			Assert.Equal("ERROR", status.GetDataGridViewRow().Cells[2].Value);
			// The detail form is built from the status list; its grid is then checked against a
			// fixed count of 7 rows.
			var detail = new FormErrorDetail(status.GetRegisterStatusList(), null, "Interface status details", status.mTDS, status.mAdres);
			DataGridView grid = UnitLink.Field<DataGridView>(detail, typeof(FormErrorDetail), "dtgErrors");
			Assert.Contains(status.GetRegisterStatusList(), l => l.Item == "Error" && l.Value == "Overload (4)");
			Assert.Equal(7, grid.Rows.Count);
		}

		// The marked parts are sent; the progress shares out over them and the end is told.
		[Fact]
		public void AnInterfaceUpgradeRunsToItsEnd()
		{
			mUnit.Port.InterfaceGet(1, 1, 101);
			InterfaceStatus status = new InterfaceStatus(UnitLink.Take(mUnit.Interfaces));
			BusAdres finished = null;
			// The start event carries the address and the marked parts; the handler sends them to
			// the unit with each address part cast to byte.
			status.UpgradeStartEvent += (adr, parts) => mUnit.Port.InterfaceUpgrade((byte)adr.CentralUnit, (byte)adr.Autobus, (byte)adr.AutobusAddress, parts);
			status.UpgradeFinishedEvent += adr => finished = adr;
			// No part is marked at first, so the first part is marked by hand before DoUpgrade.
			Assert.False(status.HasPartMarkedForUpgrade());
			status.UpgradeParts[0].IncludeInUpgrade = true;
			status.DoUpgrade();
			status.ProcessUpgradeReport(UnitLink.Take(mUnit.Upgrades));
			Assert.Equal("20/40", status.UpgradeParts[0].Label);
			Assert.Null(finished);
			// Two reports are taken: after the first, part 0 reads 20/40 and the finished event
			// has not been raised. After the second, total progress is 100 and the event has
			// carried this status's address.
			status.ProcessUpgradeReport(UnitLink.Take(mUnit.Upgrades));
			Assert.Equal(100, status.TotalProgress);
			Assert.Equal(status.mAdres, finished);

			mUnit.Port.InterfaceGet(1, 1, 101);
			// A fresh query of the same interface reads version 20 for part 0, so the unit kept
			// the upgrade.
			Assert.Equal(20, new InterfaceStatus(UnitLink.Take(mUnit.Interfaces)).GetVersion(0));
		}

		[Fact]
		public void TheMonitorShowsTheUnitsLogLines()
		{
			var worker = new LogWorker(new CentralUnit { mNr = 1, mName = "Central unit 1" }, mUnit.Port);
			ListBox lines = null;
			foreach (Control c in worker.View.Controls)
			{
				// The last ListBox among the view's direct child controls wins; other controls
				// leave the variable as it was.
				lines = c as ListBox ?? lines;
			}
			worker.StartDownLoadLive();
			// The live download gets 200 ms to start before the change. The loop below then polls
			// up to 50 times 50 ms, that is 2.5 s, for the first line.
			Thread.Sleep(200);
			mUnit.Server.SetFunction(1, 1, 2, 1);
			for (int i = 0; i < 50 && lines.Items.Count == 0; i++)
			{
				Thread.Sleep(50);
			}
			// The line must end with the function 1, load 2 change that SetFunction(1, 1, 2, 1)
			// made above.
			Assert.EndsWith("function 1 load 2 = 1", (string)lines.Items[0]);
		}
	}
}
