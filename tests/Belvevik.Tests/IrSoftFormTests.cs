/*
 * Opens the IRsoft dialogs and panels modally, drives them through their own controls and private
 * fields (read by reflection), then checks the serial types, the library and the bytes those
 * dialogs change or send. Run shows a form with ShowDialog and runs the test's actions from its
 * Shown event, so every step happens inside the dialog's own message loop. A failure there is
 * stored, the form is closed, and the failure is asserted after ShowDialog returns. WhenShown
 * hooks Application.Idle to act on a nested dialog that a later click opens. OnlyInLibrary empties
 * and refills the static SerialLibrary brand list that these tests share.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using be.cyladex.belvevik.albenor;
using be.cyladex.belvevik.albenor.albenor;
using be.cyladex.belvevik.albenor.albenor.forms;
using be.cyladex.belvevik.albenor.albenor.userControls;
using be.cyladex.belvevik.forms;
using be.cyladex.communication.socket;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces.audio;
using Xunit;

namespace Belvevik.Tests
{
	// The IRsoft dialogs driven through their own handlers, shown as the program shows them.
	[Collection("IRDB")]
	public class IrSoftFormTests
	{
		// Shows the form modally, runs act once it is shown and gives back what it closed with.
		private static DialogResult Run(Form form, Action act)
		{
			// Keeps an exception thrown by act so it is reported after ShowDialog returns, on the
			// test's own stack, rather than inside the form's event handler.
			Exception error = null;
			// Shown fires once, after the form is first displayed, so act runs with the handles
			// created and the layout done; act must close the form itself or ShowDialog never
			// returns.
			form.Shown += (sender, e) =>
			{
				try
				{
					act();
				}
				catch (Exception ex)
				{
					error = ex;
					// Closing ends the modal loop, so a failed act does not leave the test waiting
					// on an open dialog.
					form.Close();
				}
			};
			// Blocks until the form closes; a form closed with Close and no result set gives
			// Cancel, while an accept button's click gives whatever that button sets.
			DialogResult result = form.ShowDialog();
			Assert.Null(error);
			return result;
		}

		/// <summary>
		/// Depth-first and pre-order: each control is tested before its own children, and the next
		/// sibling is searched only after them; null when nothing matches.
		/// </summary>
		private static T Find<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				T found = control as T ?? Find<T>(control);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		// Runs act on the first form of type T that opens, once it is shown.
		private static void WhenShown<T>(Action<T> act) where T : Form
		{
			// Declared first so the lambda can refer to itself and unsubscribe.
			EventHandler idle = null;
			idle = (sender, e) =>
			{
				// Idle is also raised by the nested loop of a dialog opened with ShowDialog, so
				// this finds the dialog soon after it opens; until then the handler finds nothing
				// and stays hooked.
				T form = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (form != null)
				{
					// Unhooked before act so act runs at most once, even when act pumps messages
					// or opens another dialog whose loop raises Idle again.
					Application.Idle -= idle;
					act(form);
				}
			};
			// Must be hooked before the click that opens the dialog, since that click only returns
			// after the dialog closes.
			Application.Idle += idle;
		}

		// The library holds this brand with this one type and nothing else.
		internal static SerialBrand OnlyInLibrary(string name, SerialType type)
		{
			// Every brand, including any left by another test, is dropped from the static library,
			// so the dialogs see only this one.
			SerialLibrary.mSerialBrands.Clear();
			SerialBrand brand = new SerialBrand(name);
			// Types are keyed by their name within the brand, and brands by their name in the
			// library.
			brand.mTypes.Add(type.mName, type);
			SerialLibrary.mSerialBrands.Add(brand.mName, brand);
			return brand;
		}

		private static T Field<T>(object owner, string name)
		{
			// GetField on the runtime type with these flags finds private and protected instance
			// fields declared on that type; a name that is not found gives a null FieldInfo and so
			// a NullReferenceException here.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		// UPnP discovery as ucIP opens it (an IP amplifier's Add or Search) with the stand-in
		// MediaRenderer of stubs/Ssdp answering: the renderer is listed below the status line, not
		// under it, and choosing it gives back its address, port and UUID.
		[Fact]
		public void UPnPDiscoveryListsTheRendererAndGivesItsAddressBack()
		{
			// Random.Next(20000) gives 0 to 19999, so the port falls in 40000 to 59999.
			int port = 40000 + new Random().Next(20000);
			string uuid = Guid.NewGuid().ToString();
			// Ssdp.exe is expected beside the test assembly and is run under mono with the port
			// and the uuid as arguments.
			string ssdp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ssdp.exe");
			using (Process renderer = Process.Start(new ProcessStartInfo("mono", ssdp + " --port " + port + " --uuid " + uuid) { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				// Waits for the first line the process writes before discovery starts.
				renderer.StandardOutput.ReadLine();
				FrmUPnPDiscovery form = new FrmUPnPDiscovery();
				ListBox list = Field<ListBox>(form, "lbAddresses");
				// Stays true unless the renderer's row is found and measured.
				bool covered = true;
				// Discovery gets 15 seconds; after that the timer closes the form even without a
				// match.
				DateTime until = DateTime.Now.AddSeconds(15);
				DialogResult result = Run(form, () =>
				{
					// A WinForms timer ticks on the dialog's own thread, so it can read the list
					// and click buttons directly; it polls every 100 ms.
					Timer wait = new Timer { Interval = 100 };
					wait.Tick += (sender, e) =>
					{
						// The row text is the address, a colon, the port and the uuid in brackets;
						// FindStringExact gives -1 while that row is absent.
						int row = list.FindStringExact("127.0.0.1:" + port + " (" + uuid + ")");
						if (row >= 0)
						{
							// The item and the label belong to different controls, so both
							// rectangles are taken to screen coordinates before they are compared.
							Rectangle shown = list.RectangleToScreen(list.GetItemRectangle(row));
							Label status = Field<Label>(form, "lblstatus");
							covered = shown.IntersectsWith(status.RectangleToScreen(status.ClientRectangle));
							// The row is selected before the accept click, which is what sets
							// SelectedUPnPDevice and the OK result.
							list.SelectedIndex = row;
							form.AcceptButton.PerformClick();
						}
						if (row >= 0 || DateTime.Now > until)
						{
							// The timer is stopped before closing so it does not tick again into a
							// closed form.
							wait.Stop();
							form.Close();
						}
					};
					wait.Start();
				});
				// The renderer is ended before the asserts, so a failing assert does not leave the
				// process running.
				renderer.Kill();

				Assert.Equal(DialogResult.OK, result);
				Assert.False(covered, "the status line covers the renderer found");
				BusAdres found = form.SelectedUPnPDevice;
				// Compared as one array so a mismatch shows all three values together.
				Assert.Equal(new object[] { "127.0.0.1", port, uuid }, new object[] { found.IpAddress, found.IpPort, found.UUID });
			}
		}

		[Fact]
		public void ATypeChosenInFrmSelectDeviceShowsItsDescriptionLines()
		{
			// With only this type in the library, the list view's first item is RX-20.
			OnlyInLibrary("Nordhav", new SerialTypeAmplifier("RX-20", CarrierType.RS232));

			// Edit > IR database opens FrmSelectDevice without an output
			using (FrmSelectDevice form = new FrmSelectDevice(null, 0, false, null, null))
			{
				string[] lines = null;
				Run(form, () =>
				{
					// Selecting the item raises the list's selection handler, which fills the
					// properties box read on the next line.
					Field<ListView>(form, "lvSortie").Items[0].Selected = true;
					lines = Field<SerialTypePropertiesTextBox>(form, "tbxListBoxProperties").Lines;
					form.Close();
				});
				// the carrier's and the library's texts are hidden: their placeholders
				Assert.Equal(new[] { "#2574", "#2674" }, lines.Take(2));
			}
		}

		// FrmNewDevice's OK opens FrmRecord on the new type; act runs once it is shown, and OK
		// closes it.
		private static void InFrmRecord(SerialType type, Action<FrmRecord, DataGridView> act)
		{
			// The brand passed here is a new object, not the one held by the library.
			using (FrmRecord form = new FrmRecord(type, new SerialBrand("Nordhav"), true, null, null))
			{
				Run(form, () =>
				{
					act(form, (DataGridView)Field<TabControl>(form, "dgwCodes").SelectedTab.Controls[0]);
					// OK is clicked after act, so the edits made in act go through the form's own
					// accept path.
					form.AcceptButton.PerformClick();
				});
			}
		}

		[Fact]
		public void ANewFlasherTypeOpensInFrmRecordWithItsCodeRowsDrawn()
		{
			string[] lines = null;
			InFrmRecord(new SerialTypeAmplifier("AMP-7", CarrierType.IR_36_TDS14042), (form, grid) =>
			{
				// the button column draws its pictures
				grid.DrawToBitmap(new Bitmap(grid.Width, grid.Height), new Rectangle(0, 0, grid.Width, grid.Height));
				lines = Field<SerialTypePropertiesTextBox>(form, "serialPropertiesBox").Lines;
			});
			// a flasher's carrier text is hidden: its placeholder
			Assert.Equal("#2620", lines[0]);
		}

		[Fact]
		public void AnRs232CodeTypedInFrmRecordIsKeptWithItsLineEnd()
		{
			SerialTypeAmplifier amp = new SerialTypeAmplifier("RX-20", CarrierType.RS232);
			InFrmRecord(amp, (form, grid) =>
			{
				// Column 2 of row 0: the cell whose text ends up as part 1 of the first serial
				// code, as the assert below reads it.
				grid.CurrentCell = grid[2, 0];
				grid.BeginEdit(false);
				grid.EditingControl.Text = "PWON";
				// EndEdit commits the editing control's text to the cell and raises the grid's
				// edit handlers as a user's edit would.
				grid.EndEdit();
			});
			// The typed text gets CR LF added: "PWON" becomes six bytes, P W O N 13 10.
			Assert.Equal(Encoding.ASCII.GetBytes("PWON\r\n"), amp.mSerialCodes[0].GetBytesForSerialCodePart(1));
		}

		[Fact]
		public void TheSerialSettingsTabLeadsToFrmReceiveCodes()
		{
			// All three stay empty if FrmReceiveCodes never opens, and the Contains assert then
			// fails.
			Rectangle add = Rectangle.Empty, codes = Rectangle.Empty, dialog = Rectangle.Empty;
			InFrmRecord(new SerialTypeAmplifier("RX-20", CarrierType.RS232), (form, grid) =>
			{
				CheckBox answers = Field<CheckBox>(form, "chkAttemptToReceiveCodes");
				// The checkbox's bounds must fall inside the tab page's client area.
				Assert.True(Field<TabPage>(form, "displaysTab").ClientRectangle.Contains(answers.Bounds));
				answers.Checked = true;
				// Hooked before the click below, which returns only once FrmReceiveCodes has
				// closed.
				WhenShown<FrmReceiveCodes>(open =>
				{
					add = Field<Button>(open, "BtnAdd").Bounds;
					codes = Field<TabControl>(open, "tabControl1").Bounds;
					dialog = open.ClientRectangle;
					open.Close();
				});
				form.btnReceiveCodes.PerformClick();
			});
			// its list and its buttons side by side
			Assert.True(dialog.Contains(add) && dialog.Contains(codes));
			// The Add button and the tab control must not overlap.
			Assert.False(add.IntersectsWith(codes));
		}

		[Fact]
		public void ACopyMadeInFrmNewDeviceLandsInTheIrdbWithTheDialogsCounts()
		{
			SerialTypeAmplifier amp = new SerialTypeAmplifier("AMP-2", CarrierType.IR_36_TDS14042);
			// Of these counts, the 1 is what the copy's mInternalSourceCount keeps below, while
			// its zone count is replaced by the 4 set in the dialog.
			amp.SetCounts(2, 1, 0);
			// The original is marked as a library type; the copy must not be, and the original
			// must not be written to the saved IRDB.
			amp.mCyladex = true;
			amp.AddSerialCode("VOLUP", DeviceTypeNames.Amplifier, "1")
				.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.OUTPUT, 1, new byte[] { 0x3C, 0x81 }, false);
			SerialBrand brand = OnlyInLibrary("Acme", amp);

			// Edit in FrmSelectDevice opens FrmNewDevice on the selected type: a copy, named
			// "<type> copy" unless the user names it.
			using (FrmNewDevice form = new FrmNewDevice(brand, amp, null, null))
			{
				string proposed = null;
				DialogResult result = Run(form, () =>
				{
					// Read before the test renames the type: this is the name the dialog proposes.
					proposed = form.txbType.Text;
					form.txbType.Text = "AMP-4";
					// Setting Value raises ValueChanged as a user's change would.
					Field<NumericUpDown>(form, "nudZoneCount").Value = 4;
					Field<CommentTextBox>(form, "txbComments").Text = "hall";
					form.AcceptButton.PerformClick();
				});
				Assert.Equal(DialogResult.OK, result);
				Assert.Equal("AMP-2" + NewDeviceLoc.copy, proposed);
			}
			// A new temporary file for each run.
			string file = Path.Combine(Path.GetTempPath(), "belvevik-" + Path.GetRandomFileName() + ".irdb");
			// Round trip: the library is saved, emptied and read back, so the asserts see only
			// what the file holds.
			new SerialLibrary().SaveIRDB(file, false);
			SerialLibrary.mSerialBrands.Clear();
			new SerialLibrary().ReadIrdbFile(new StreamReader(file), false);
			// The cast fails if the type read back is not an amplifier.
			SerialTypeAmplifier copy = (SerialTypeAmplifier)SerialLibrary.GetSerialType("Acme", "AMP-4");
			Assert.Equal(4, copy.mZoneCount);
			Assert.Equal(1, copy.mInternalSourceCount);
			Assert.False(copy.mCyladex);
			Assert.Equal(new[] { "hall" }, copy.mComments);
			Assert.Equal(new byte[] { 0x3C, 0x81 }, copy.GetSerialCode("VOLUP", 1, false).GetBytesForSerialCodePart(1));
			// the library's own type is not written to the user's IRDB
			Assert.Null(SerialLibrary.GetSerialType("Acme", "AMP-2"));
		}

		// The IR test panel on a link to the stand-in unit with an IR cookie (TDS 14065) at bus 0,
		// place 110: the panel lists it once the unit reports it.
		private static ucTestIR IrPanel(UnitLink unit)
		{
			// Appends a line to the unit's interfaces configuration under its root folder; its
			// first two numbers are the bus 0 and place 110 that the panel is expected to list.
			File.AppendAllText(Path.Combine(unit.State.Root, "cyladex/config/interfaces"), "0 110 12 14065 0 240\n");
			// Connections are keyed by number; this key 1 is also the first number of the BusAdres
			// expected below.
			SortedList<int, TdsPortWrapper> connections = new SortedList<int, TdsPortWrapper>();
			connections.Add(1, new TdsPortWrapper() { TdsPort = unit.Port });
			ucTestIR panel = new ucTestIR();
			panel.CreateControl();
			// Reading Handle makes sure the window handle exists, so updates invoked on the panel
			// from other threads can be delivered although no form shows it.
			IntPtr handle = panel.Handle;
			panel.SetConnectionsInfo(connections);
			ComboBox interfaces = Field<ComboBox>(panel, "comboBoxSelectedInterface");
			// Up to 100 rounds of 50 ms, about 5 seconds, pumping messages so the panel can fill
			// its combo box; stops as soon as one item appears.
			for (int i = 0; i < 100 && interfaces.Items.Count == 0; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			// SelectedItem is null, and this fails, if no interface was listed in time.
			Assert.Equal(new BusAdres(1, 0, 110), interfaces.SelectedItem);
			return panel;
		}

		private static SerialCode Code(string name, byte[] bytes)
		{
			// One IR output part, numbered 1, holding the given bytes.
			SerialCode code = new SerialCode(name, "", DeviceTypeNames.Other, "1");
			code.AddSerialCodePart(SerialOutputType.IR, ProtocolDirection.OUTPUT, 1, bytes, false);
			return code;
		}

		[Fact]
		public void ABusIrInterfaceSendsACodeAndRecordsItBack()
		{
			using (UnitLink unit = new UnitLink())
			{
				ucTestIR panel = IrPanel(unit);
				// Test sends the selected code; Record opens FormBatchRecord for one code.
				panel.Communicator.SendSerialCode(Code("DOWN", new byte[] { 0x26, 3, 134, 1, 196 }), CarrierType.IR);
				CodeCollection collection = new CodeCollection("Screen", 0);
				collection.AddCodeDescription("DOWN", DeviceTypeNames.Other);
				// No act is run: ShowDialog returns only once the form closes on its own, after
				// its single code is recorded.
				using (FormBatchRecord form = new FormBatchRecord(panel.Communicator, collection, 0, false, CarrierType.IR))
				{
					form.ShowDialog();
					Assert.Equal(new[] { new byte[] { 0x26, 3, 134, 1, 196 } }, form.RecordedCodes);
				}
			}
		}

		[Fact]
		public void BatchRecordTakesACodeForEachPressOfSpaceAndClosesAfterTheLast()
		{
			using (UnitLink unit = new UnitLink())
			{
				ucTestIR panel = IrPanel(unit);
				CodeCollection collection = new CodeCollection("Screen", 0);
				collection.AddCodeDescription("UP", DeviceTypeNames.Other);
				collection.AddCodeDescription("DOWN", DeviceTypeNames.Other);
				collection.AddCodeDescription("STOP", DeviceTypeNames.Other);
				// Starts at index 1 of UP, DOWN, STOP, so the form asks for DOWN and then STOP,
				// and two presses finish the collection.
				using (FormBatchRecord form = new FormBatchRecord(panel.Communicator, collection, 1, true, CarrierType.IR))
				{
					// OnPreviewKeyDown is protected on Control; calling it by reflection delivers
					// a Space to the form without it needing keyboard focus.
					MethodInfo key = typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
					List<string> names = new List<string>();
					Run(form, () =>
					{
						// the interface gives back the code it was last sent: one a button
						foreach (byte b in new byte[] { 0x11, 0x12 })
						{
							// The name the form asks for is taken before each press.
							names.Add(form.CurrentCodeName);
							panel.Communicator.SendSerialCode(Code("X", new byte[] { 0x26, b }), CarrierType.IR);
							key.Invoke(form, new object[] { new PreviewKeyDownEventArgs(Keys.Space) });
							// Waits, up to about 5 seconds, until one more code is recorded than
							// names taken: after the first press, a count of 1.
							for (int i = 0; i < 100 && form.RecordedCodes.Count < names.Count; i++)
							{
								Application.DoEvents();
								System.Threading.Thread.Sleep(50);
							}
						}
					});
					Assert.Equal(new[] { "DOWN", "STOP" }, names);
					Assert.Equal(new[] { new byte[] { 0x26, 0x11 }, new byte[] { 0x26, 0x12 } }, form.RecordedCodes);
					// After STOP, the last name, the form has closed itself, which also ends Run's
					// ShowDialog.
					Assert.False(form.Visible);
				}
			}
		}

		[Fact]
		public void FormAudioSourceNamesOnlyThePresetsTheSourcesTypeHasCodesFor()
		{
			SerialTypeSource tuner = new SerialTypeSource("Tuner", CarrierType.RS232);
			// The type gets only the code PRESETSRC1, so only preset 1 has a code.
			tuner.SetCounts(0, 1, 0);
			tuner.AddSerialCode("PRESETSRC1", DeviceTypeNames.GenericAudioSource, "1")
				.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, new byte[] { 0x50, 0x31 }, false);
			OnlyInLibrary("Acme", tuner);
			// The source refers to the library's type by its brand and type names, Acme and Tuner.
			TTAudioSource source = new TTAudioSource("Tuner", 1, 1, false, false, 1, "Acme", "Tuner");

			// a double click on the source in the IRsoft panel's list opens it
			using (FormAudioSource form = new FormAudioSource(source))
			{
				// Start values that make the asserts fail if act never reads the controls.
				bool secondEnabled = true, apart = false;
				string secondText = null;
				Run(form, () =>
				{
					TextBox first = Field<TextBox>(form, "txtName01"), second = Field<TextBox>(form, "txtName02");
					secondEnabled = second.Enabled;
					secondText = second.Text;
					apart = !first.Bounds.IntersectsWith(second.Bounds);
					// Only preset 1 is named; the close button then writes the names back to the
					// source and sets DataChanged.
					first.Text = "Radio 1";
					Field<Button>(form, "btnClose").PerformClick();
				});
				Assert.True(form.DataChanged);
				Assert.False(secondEnabled);
				Assert.Equal("not set", secondText);
				Assert.True(apart);
			}
			Assert.Equal("Radio 1", source.GetPresetRealName(1));
			Assert.Equal("", source.GetPresetRealName(2));
		}

		[Fact]
		public void AnAmplifierOnAnRs232OutputShowsItsSourcesAndEachZone()
		{
			SerialTypeAmplifier amp = new SerialTypeAmplifier("RX-20", CarrierType.RS232);
			amp.SetCounts(2, 2, 0);
			// an amplifier's inputs are its codes named SOURCEINPT<n>
			foreach (string input in new[] { "SOURCEINPT1", "SOURCEINPT2" })
			{
				SerialCode code = amp.AddSerialCode(input, DeviceTypeNames.Amplifier, "1");
				code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, new byte[] { 0x41 }, false);
				// The display names Tuner and DVD are what the panel shows as the amplifier's
				// sources.
				amp.SetDisplayNameForCode(code, input == "SOURCEINPT1" ? "Tuner" : "DVD");
			}
			SerialBrand brand = OnlyInLibrary("Nordhav", amp);
			DoipTable table = Installation.NewTable();
			AlbeNorInterface av = Installation.AddAvInterface(table);
			// as the RS-232 output's Add puts the chosen type on the interface
			SerialOutput rs232 = av.mIRtable.mOutputs[0];
			rs232.mDevices.Add(new TTSerialDevice(brand.mName, amp.mName));
			// Zones are added for the device on the output, then sources for the output itself,
			// with an empty final argument.
			Installation.Manager.AddAudioZones(av, brand, amp, rs232.mDevices[0]);
			Installation.Manager.AddAudioSources(av, brand, amp, rs232, "");

			using (Form host = new Form())
			{
				FrmALBENOR panel = new FrmALBENOR();
				panel.Dock = DockStyle.Fill;
				host.Controls.Add(panel);
				Rectangle sources = Rectangle.Empty, zones = Rectangle.Empty, rows = Rectangle.Empty, lastZone = Rectangle.Empty;
				Run(host, () =>
				{
					// Activated inside the shown host, so the panel is laid out at its final size
					// before the bounds are read.
					panel.ActivateIRsoft(av, table, null);
					// The first ucAmpDevice found by Find's depth-first search.
					ucAmpDevice device = Find<ucAmpDevice>(panel);
					sources = Field<GroupBox>(device, "pnlSelectedSourceName").Bounds;
					zones = Field<GroupBox>(device, "grpMultiZone").Bounds;
					FlowLayoutPanel zoneRows = Field<FlowLayoutPanel>(device, "flowPnlCBoxMultiZone");
					rows = zoneRows.ClientRectangle;
					// Bounds of a child are relative to the flow panel, so the last row must lie
					// inside its client area and not be cut off.
					lastZone = zoneRows.Controls[zoneRows.Controls.Count - 1].Bounds;
					host.Close();
				});
				Assert.False(sources.IntersectsWith(zones));
				Assert.True(rows.Contains(lastZone));
			}
		}

		// Flasher 1's Add ▸ New…: FrmRecord's OK asks the IRsoft panel to refresh its outputs while
		// the dialogs are open; after OK the new device is in Flasher 1's panel on the form.
		[Fact]
		public void ADeviceMadeThroughNewShowsInItsFlashersPanel()
		{
			// An empty library, so FrmSelectDevice starts with no brands until Add creates one.
			SerialLibrary.mSerialBrands.Clear();
			DoipTable table = Installation.NewTable();
			AlbeNorInterface av = Installation.AddAvInterface(table);
			// the dialogs save the library in the program's data folder: the machine's file is kept
			string irdb = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "irtable", "TTIrTable.irdb");
			// The machine's IRDB bytes are read before the dialogs run and written back in the
			// finally block below.
			byte[] kept = File.Exists(irdb) ? File.ReadAllBytes(irdb) : null;
			using (Form host = new Form())
			{
				FrmALBENOR panel = new FrmALBENOR();
				panel.Dock = DockStyle.Fill;
				host.Controls.Add(panel);
				FlowLayoutPanel outputs = Field<FlowLayoutPanel>(panel, "flpOutputs");
				int rows = -1;
				try
				{
					Run(host, () =>
					{
						panel.ActivateIRsoft(av, table, null);
						// The three handlers wait for dialogs of different types, so each acts on
						// its own dialog as the chain FrmSelectDevice, FrmNewDevice, FrmRecord
						// opens.
						WhenShown<FrmSelectDevice>(select =>
						{
							Field<Button>(select, "btnAdd").PerformClick();
							select.AcceptButton.PerformClick();
						});
						WhenShown<FrmNewDevice>(form =>
						{
							form.cmbBrand.Text = "Fjord";
							form.txbType.Text = "TV-9";
							form.AcceptButton.PerformClick();
						});
						WhenShown<FrmRecord>(form => form.AcceptButton.PerformClick());
						// The second output's panel; its Add returns only after the whole chain of
						// dialogs has closed.
						Field<Button>(outputs.Controls[1], "btnAdd").PerformClick();
						// Counted after the dialogs close, as the refreshed panel shows them.
						rows = Field<TableLayoutPanel>(outputs.Controls[1], "pnAudSources").Controls.OfType<ucAmpDevice>().Count();
						host.Close();
					});
				}
				finally
				{
					if (kept != null)
					{
						File.WriteAllBytes(irdb, kept);
					}
				}
				Assert.Equal(new[] { "Fjord TV-9" }, av.mIRtable.mOutputs[1].mDevices.Select(d => d.mBrand + " " + d.mType));
				Assert.Equal(1, rows);
			}
		}

		[Fact]
		public void APollingCodeAddedInFrmReceiveCodesBecomesACodeOfTheType()
		{
			// an RS-232 amplifier of the ACP protocol with a start byte, as read from an IRDB
			SerialTypeAmplifier amp = new SerialTypeAmplifier("AMP-2", CarrierType.RS232);
			amp.SetCounts(2, 0, 0);
			amp.mProtocolAsString = "ACP";
			amp.mRecByteStart = 0x02;
			using (FrmReceiveCodes form = new FrmReceiveCodes(amp))
			{
				Run(form, () =>
				{
					Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPollingCodes");
					// Add opens FrmPollingCodes: one line a zone
					WhenShown<FrmPollingCodes>(open =>
					{
						DataGridView lines = Field<DataGridView>(open, "dgvCodes");
						lines.Rows.Add("?Z1");
						lines.Rows.Add("?Z2");
						open.AcceptButton.PerformClick();
					});
					Field<Button>(form, "BtnAdd").PerformClick();
					// The two lines entered in FrmPollingCodes make a single row here.
					Assert.Equal(1, Field<DataGridView>(form, "dgvPollingCodes").RowCount);
					form.AcceptButton.PerformClick();
				});
			}
			// That one row becomes one query and two codes both named Poll1, the second holding
			// "?Z2".
			Assert.Equal(1, amp.mQuerryCount);
			List<SerialCode> polls = amp.mSerialCodes.FindAll(c => c.mName == "Poll1");
			Assert.Equal(2, polls.Count);
			Assert.Equal(System.Text.Encoding.ASCII.GetBytes("?Z2"), polls[1].GetBytesForSerialCodePart(1));
		}

		// An RS-232 amplifier of the ACP protocol whose polling codes are Poll2 ("?A") and Poll3
		// ("?B"), as read from an IRDB whose Poll1 was removed.
		private static SerialTypeAmplifier PolledAmp()
		{
			SerialTypeAmplifier amp = new SerialTypeAmplifier("AMP-2", CarrierType.RS232);
			amp.SetCounts(2, 0, 0);
			amp.mProtocolAsString = "ACP";
			amp.mRecByteStart = 0x02;
			amp.AddSerialCode("Poll2", DeviceTypeNames.Amplifier, "1").AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Encoding.ASCII.GetBytes("?A"), false);
			amp.AddSerialCode("Poll3", DeviceTypeNames.Amplifier, "1").AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Encoding.ASCII.GetBytes("?B"), false);
			// Two queries, whose codes are numbered from 2 rather than 1.
			amp.mQuerryCount = 2;
			return amp;
		}

		[Fact]
		public void EditingTheSecondPollingCodeInFrmReceiveCodesChangesThatCode()
		{
			SerialTypeAmplifier amp = PolledAmp();
			using (FrmReceiveCodes form = new FrmReceiveCodes(amp))
			{
				Run(form, () =>
				{
					Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPollingCodes");
					DataGridView polls = Field<DataGridView>(form, "dgvPollingCodes");
					// Row 1 is the second polling code; the asserts check that the edit reaches
					// Poll3 and leaves Poll2 as it was.
					polls.CurrentCell = polls.Rows[1].Cells[0];
					WhenShown<FrmPollingCodes>(open =>
					{
						Field<DataGridView>(open, "dgvCodes").Rows[0].Cells[0].Value = "?C";
						open.AcceptButton.PerformClick();
					});
					Field<Button>(form, "btnEdit").PerformClick();
					form.AcceptButton.PerformClick();
				});
			}
			Assert.Equal(Encoding.ASCII.GetBytes("?A"), amp.mSerialCodes.Find(c => c.mName == "Poll2").GetBytesForSerialCodePart(1));
			Assert.Equal(Encoding.ASCII.GetBytes("?C"), amp.mSerialCodes.Find(c => c.mName == "Poll3").GetBytesForSerialCodePart(1));
		}

		[Fact]
		public void FrmReceiveCodesClosedWithoutOkLeavesTheTypeAsItWas()
		{
			SerialTypeAmplifier amp = PolledAmp();
			using (FrmReceiveCodes form = new FrmReceiveCodes(amp))
			{
				Run(form, () =>
				{
					Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPollingCodes");
					DataGridView polls = Field<DataGridView>(form, "dgvPollingCodes");
					polls.CurrentCell = polls.Rows[0].Cells[0];
					// The grid drops the row at once, but closing without OK must leave the count
					// and both codes on the type.
					Field<Button>(form, "BtnRemove").PerformClick();
					Assert.Equal(1, polls.RowCount);
					form.Close();
				});
			}
			Assert.Equal(2, amp.mQuerryCount);
			Assert.Equal(new[] { "Poll2", "Poll3" }, amp.mSerialCodes.Select(c => c.mName));
		}

		// FrmRecord's test panel for an IP device (FrmRecord itself binds its port box to a hidden
		// property name, so it is driven as FrmRecord drives it): with only "add a carriage
		// return" ticked, a tested code goes out to the device with a CR after it.
		[Fact]
		public void AnIpCodeTestedOnTheTelnetPanelEndsWithTheTickedCarriageReturn()
		{
			// Port 0 lets the system pick a free port, read back from LocalEndpoint on the next
			// lines.
			TcpListener device = new TcpListener(IPAddress.Loopback, 0);
			device.Start();
			SerialTypeAmplifier amp = new SerialTypeAmplifier("AV-9", CarrierType.IP);
			amp.IPPortNr = ((IPEndPoint)device.LocalEndpoint).Port.ToString();
			SerialCode code = amp.AddSerialCode("PWON", DeviceTypeNames.Amplifier, "1");
			code.AddSerialCodePart(SerialOutputType.IP, ProtocolDirection.OUTPUT, 1, Encoding.ASCII.GetBytes("PWON"), false);
			byte[] buffer = new byte[64];
			int count = 0;
			using (ucTelnetDisplay panel = new ucTelnetDisplay())
			{
				panel.Initialize("127.0.0.1", amp, true);
				using (TcpClient client = device.AcceptTcpClient())
				{
					// Up to 100 checks 50 ms apart, about 5 seconds, for the session to report
					// CONNECTED.
					for (int i = 0; i < 100 && ((TelnetComms.AudioIpSession)panel.Communicator).GetConnStatus() != AudioIpConnStatus.CONNECTED; i++)
					{
						System.Threading.Thread.Sleep(50);
					}
					// Only CR is added, so "PWON" goes out as five bytes ending in 13.
					panel.AddCarriageReturn = true;
					panel.AddLineFeed = false;
					panel.Communicator.SendSerialCode(code, CarrierType.IP);
					// A read that gets nothing within 5 seconds throws instead of waiting forever.
					client.ReceiveTimeout = 5000;
					// One Read is taken as the whole message, and count bytes of it are compared.
					count = client.GetStream().Read(buffer, 0, buffer.Length);
				}
				// The panel's communicator is unsubscribed from its ports before the panel is
				// disposed.
				panel.Communicator.UnsubscribeFromPorts();
			}
			device.Stop();
			Assert.Equal(Encoding.ASCII.GetBytes("PWON\r"), buffer.Take(count).ToArray());
		}

		// FrmRecord's flasher panel, wired as FrmRecord wires it, with the stand-in flasher on a
		// pseudo-terminal: the port picked in the panel's selector is the one Test and Record use.
		[Fact]
		public void TheFlasherPanelTestsAndRecordsOnThePortPickedInItsSelector()
		{
			// A unique path for the port; the other end is the same path followed by "-flasher".
			string port = Path.Combine(Path.GetTempPath(), "irport-" + Path.GetRandomFileName());
			using (IrSoftTests.PtyPair pair = new IrSoftTests.PtyPair(port, port + "-flasher"))
			using (FileStream end = new FileStream(pair.B, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
			using (FileStream answers = new FileStream(pair.B, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
			using (Form host = new Form())
			{
				// The flasher runs on a background thread, so it cannot keep the process alive;
				// its exceptions are dropped once the streams close.
				System.Threading.Thread flasher = new System.Threading.Thread(() =>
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
				SerialCode play = new SerialCode("PLAY", "", DeviceTypeNames.GenericAudioSource, "1");
				// The code's bytes come from IrLibraryTests.PRONTO, parsed by
				// GetIRCodeFromHexString.
				play.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.OUTPUT, 1, play.GetIRCodeFromHexString(IrLibraryTests.PRONTO).ToArray(), false);
				ucTestTDS14042 panel = new ucTestTDS14042();
				host.Controls.Add(panel);
				List<IRCommandResults> replies = new List<IRCommandResults>();
				byte[] recorded = null;
				// Hooked before Run, so every reply and recorded code during the dialog is caught.
				panel.Communicator.InterfaceReplyReceived += (sender, args) => replies.Add(args.Result);
				panel.Communicator.CodeRecorded += (sender, code) => recorded = code;
				// The Test and Record buttons raise these events, and the handlers send and record
				// on the panel's own communicator.
				panel.ButtonTest_Clicked += sender => sender.Communicator.SendSerialCode(play, CarrierType.IR_36_TDS14042);
				panel.ButtonRecord_Clicked += sender => sender.Communicator.RecordIr(CarrierType.IR_36_TDS14042);
				Run(host, () =>
				{
					// The port path is typed into the selector's combo box before Test and Record
					// are clicked.
					Field<ComboBox>(Field<ucComPortSelector>(panel, "comPortSelector"), "cmbPort").Text = port;
					Field<Button>(panel, "btnTest").PerformClick();
					Field<Button>(panel, "btnRecord").PerformClick();
					host.Close();
				});
				// Across Test and Record exactly one reply is expected, WAITING_FOR_CODE.
				Assert.Equal(new[] { IRCommandResults.WAITING_FOR_CODE }, replies.ToArray());
				// The recorded bytes must be the ones Test sent.
				Assert.Equal(play.GetBytesForSerialCodePart(1), recorded);
			}
		}

		// Batch record from FrmRecord on the bus IR interface, started on the second code while
		// the first has two parts: each recorded code lands in its own code, the first untouched.
		[Fact]
		public void BatchRecordInFrmRecordStoresEachCodeInItsOwnCode()
		{
			using (UnitLink unit = new UnitLink())
			{
				File.AppendAllText(Path.Combine(unit.State.Root, "cyladex/config/interfaces"), "0 110 12 14065 0 240\n");
				SortedList<int, TdsPortWrapper> connections = new SortedList<int, TdsPortWrapper>();
				connections.Add(1, new TdsPortWrapper() { TdsPort = unit.Port });
				SerialTypeOther tv = new SerialTypeOther("TV-1", CarrierType.IR);
				SerialCode first = tv.AddSerialCode("OTHER 1", DeviceTypeNames.Other, "1");
				first.AddSerialCodePart(SerialOutputType.IR, ProtocolDirection.OUTPUT, 1, new byte[] { 0x26, 1 }, false);
				first.AddSerialCodePart(SerialOutputType.IR, ProtocolDirection.OUTPUT, 2, new byte[] { 0x26, 2 }, false);
				// Passing the connections lets FrmRecord's IR test panel reach the unit's
				// interface.
				using (FrmRecord form = new FrmRecord(tv, new SerialBrand("Nordhav"), false, null, connections))
				{
					Run(form, () =>
					{
						ucTestIR panel = Field<ucTestIR>(form, "ucTestIRGeneral");
						DataGridView grid = (DataGridView)Field<TabControl>(form, "dgwCodes").SelectedTab.Controls[0];
						ComboBox interfaces = Field<ComboBox>(panel, "comboBoxSelectedInterface");
						for (int i = 0; i < 100 && interfaces.Items.Count == 0; i++)
						{
							Application.DoEvents();
							System.Threading.Thread.Sleep(50);
						}
						// the row of OTHER 2, below the two parts of OTHER 1
						grid.CurrentCell = grid[2, 2];
						MethodInfo key = typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
						WhenShown<FormBatchRecord>(batch =>
						{
							foreach (byte b in new byte[] { 0x11, 0x12 })
							{
								// The count before each press; the loop below waits until it
								// grows.
								int count = batch.RecordedCodes.Count;
								panel.Communicator.SendSerialCode(Code("X", new byte[] { 0x26, b }), CarrierType.IR);
								key.Invoke(batch, new object[] { new PreviewKeyDownEventArgs(Keys.Space) });
								for (int i = 0; i < 100 && batch.RecordedCodes.Count == count; i++)
								{
									Application.DoEvents();
									System.Threading.Thread.Sleep(50);
								}
							}
							// Closed here because the batch is left open after two codes.
							batch.Close();
						});
						// Hooked above before this click, which opens FormBatchRecord and returns
						// once it closes.
						Field<Button>(panel, "button2").PerformClick();
						form.AcceptButton.PerformClick();
					});
				}
				// Part 2 of OTHER 1 keeps its bytes 0x26 2.
				Assert.Equal(new byte[] { 0x26, 2 }, first.GetBytesForSerialCodePart(2));
				Assert.Equal(new byte[] { 0x26, 0x11 }, tv.GetSerialCode("OTHER 2", 1, false).GetBytesForSerialCodePart(1));
				// The second recorded code goes to OTHER 3, the code after the one the batch
				// started on.
				Assert.Equal(new byte[] { 0x26, 0x12 }, tv.GetSerialCode("OTHER 3", 1, false).GetBytesForSerialCodePart(1));
			}
		}
	}
}
