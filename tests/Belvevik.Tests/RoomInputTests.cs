using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using Xunit;
using static Belvevik.Tests.Installation;

namespace Belvevik.Tests
{
	// Rooms and inputs: the lists of the main window (FormList) and the editors they open,
	// FormRoom and FormInputDef, driven through their own handlers on the table of DoipTableManager.
	public class RoomInputTests
	{
		// Text typed into a box of a form, which the form takes when the box is left.
		private static void Type(object form, string box, string text)
		{
			Get<TextBox>(form, box).Text = text;
			Click(form, box + "_Leave");
		}

		// The main window on a new installation and one of its lists, shown as FormMain.ConnectionAndLists shows it.
		private static FormList List(int list)
		{
			FormMain main = new FormMain();
			DoipTable table = Installation.NewTable();
			main.mCentrale = table.centrales[1];
			FormList form = new FormList(main, list);
			form.Show();
			return form;
		}

		// Runs a job on a window thread; each message box it shows is answered, its text kept.
		private static List<string> Answering(DialogResult answer, Action job)
		{
			List<string> texts = new List<string>();
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (sender, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						texts.Add(box.Controls.Count > 0 ? string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) : box.Text);
						box.DialogResult = answer;
					}
				};
				timer.Start();
				try
				{
					job();
				}
				catch (Exception error)
				{
					failure = error;
				}
				timer.Stop();
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					form.Dispose();
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null)
			{
				throw new TargetInvocationException(failure);
			}
			return texts;
		}

		private static DoipTable Reopened()
		{
			List<string> messages;
			return Installation.Open(Installation.Save(DoipTableManager.Instance.DoipTable), out messages);
		}

		private static string[] Rows(FormList list)
		{
			return Get<DataGridView>(list, "dtgList").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["name"].Value.ToString()).ToArray();
		}

		// Rooms > New, Edit, Delete (FormList list 101 and FormRoom): the room is added under its
		// name, renamed, an emptied name gives the old one back, and Delete answered OK takes out
		// the room the list selects, the one just edited. The list shows each change and keeps the
		// row it selects current, which Edit reads.
		[Fact]
		public void RoomIsAddedRenamedAndDeleted()
		{
			string[] added = null, renamed = null, deleted = null;
			string refused = null;
			bool editable = false;
			DoipTable opened = null;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(101);
				FormRoom kitchen = new FormRoom(list, list.FrmMain.GlbVar, list.Rsm, list.RsmPS, -1);
				Type(kitchen, "txbName", "Kitchen");
				Click(kitchen, "btnOK_Click");
				FormRoom hall = new FormRoom(list, list.FrmMain.GlbVar, list.Rsm, list.RsmPS, -1);
				Type(hall, "txbName", "Hall");
				Click(hall, "btnOK_Click");
				added = Rows(list);
				editable = Get<DataGridView>(list, "dtgList").CurrentRow != null;

				int key = DoipTableManager.Instance.DoipTable.rooms.Single(r => r.Value.Name == "Kitchen").Key;
				FormRoom edit = new FormRoom(list, list.FrmMain.GlbVar, list.Rsm, list.RsmPS, key);
				Type(edit, "txbName", "");
				refused = Get<TextBox>(edit, "txbName").Text;
				Type(edit, "txbName", "Dining room");
				Click(edit, "btnOK_Click");
				renamed = Rows(list);
				opened = Reopened();

				Click(list, "btnDelete_Click");
				deleted = Rows(list);
			});

			Assert.Equal(new[] { "Kitchen", "Hall" }, added);
			Assert.True(editable);
			Assert.Equal("Kitchen", refused);
			Assert.Equal(new[] { "Dining room", "Hall" }, renamed);
			Assert.Equal(new[] { "Hall" }, deleted);
			Assert.Equal(new[] { "Dining room", "Hall" }, opened.rooms.Values.Skip(1).Select(r => r.Name));
		}

		// Inputs > New (FormList list 203, FormInputDef): a push-button interface (TDS12116) whose
		// first button gets a flag on its short press. The button shows its function tabs, OK puts
		// the interface in the table and the list, and the file keeps the button's function.
		[Fact]
		public void PushButtonInterfaceGetsAButtonFunction()
		{
			bool buttonTab = false;
			string[] rows = null;
			TTFncSet flag = null;
			DoipTable opened = null;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				short nr = (short)table.GetNextFunctionAdress(15);
				table.flags.Add(nr, new TTFlag("Away", nr));
				flag = new TTFncSet(15, nr, 1, 1, 0, 0);

				FormInputDef form = new FormInputDef((int)Interfaces.TDS12116, -1, list, table.centrales[1]);
				form.Show();
				Type(form, "txbName", "Door buttons");
				buttonTab = Get<TabControl>(form, "TBC_functions").TabPages.Contains(Get<TabPage>(form, "tab_buttonFncs"));
				FncSelector shortPress = Get<FncSelector>(Get<be.cyladex.nbtfile.userControls.DualFncSelector>(form, "dualFncSelectorButton"), "fncShort");
				shortPress.setFncSet(flag);
				Call(shortPress, "RaiseChanged");
				Click(form, "btnOK_Click");
				rows = Rows(list);
				opened = Reopened();
			});

			Assert.True(buttonTab);
			Assert.Contains("Door buttons", rows);
			InputInterface buttons = opened.iinterfaces.Values.Single(i => i.Kind == Interfaces.TDS12116);
			TTFncSet press = buttons.GetButtonForKey(0).getSFncSet();
			Assert.Equal(new[] { flag.mFnc, flag.Load }, new[] { press.mFnc, press.Load });
		}

		// An AURUS OLED and a sensor on an analog input (TDS12309, its fifth input) are added the
		// same way; the sensor follows the installation's heating type and the file keeps both.
		[Fact]
		public void OledAndSensorInterfacesAreAdded()
		{
			DoipTable opened = null;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				FormInputDef oled = new FormInputDef((int)Interfaces.AURUS_OLED, -1, list, table.centrales[1]);
				oled.Show();
				Type(oled, "txbName", "Hall OLED");
				Click(oled, "btnOK_Click");

				FormInputDef analog = new FormInputDef((int)Interfaces.TypeIm1ShRe, -1, list, table.centrales[1]);
				analog.Show();
				Type(analog, "txbName", "Climate");
				analog.SetActiveInput(4, DefForm.DEFFORM_SENSOR);
				Get<be.cyladex.nbtbase.usercontrols.TTComboBox>(analog, "cmbSensorType").SelectedKey = 1;
				Click(analog, "btnOK_Click");
				opened = Reopened();
			});

			Assert.IsAssignableFrom<AURUS_OLED_Interface>(opened.iinterfaces.Values.Single(i => i.Name == "Hall OLED"));
			InputInterface climate = opened.iinterfaces.Values.Single(i => i.Name == "Climate");
			TTSensor sensor = opened.sensors[climate.mSensors.Keys.Single()];
			Assert.Equal(new object[] { 4, 1, true }, new object[] { climate.mSensors.Values.Single(), sensor.GetSensType(), sensor.UseDefaultHeatingType });
			Assert.Equal(opened.glbVar.verwarming.Id, sensor.HeatingSystemType.Id);
		}

		// The input form refuses an address another interface takes and an empty name: both boxes
		// give the old value back.
		[Fact]
		public void InputInterfaceRefusesATakenAddressAndAnEmptyName()
		{
			string[] kept = null;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				InputInterface taken = table.CreateInterface((int)Interfaces.TypeIm1ShRe, table.centrales[1]);
				table.iinterfaces.Add(taken.Address.GetHashCode(), taken);
				FormInputDef form = new FormInputDef((int)Interfaces.TypeIm1ShRe, -1, list, table.centrales[1]);
				string address = Get<TextBox>(form, "txbAdress").Text;
				string name = Get<TextBox>(form, "txbName").Text;
				Type(form, "txbAdress", "" + taken.Address.AutobusAddress);
				Type(form, "txbName", "");
				kept = new[] { address, Get<TextBox>(form, "txbAdress").Text, name, Get<TextBox>(form, "txbName").Text };
			});

			Assert.Equal(kept[0], kept[1]);
			Assert.Equal(kept[2], kept[3]);
		}

		// Inputs > Copy (FormList.btnCopie_Click): the copy of the selected interface takes the
		// next free address on a bus of its central unit.
		[Fact]
		public void CopiedInterfaceTakesAFreeAddressOnABus()
		{
			BusAdres[] addresses = null;
			List<int> buses = null;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				InputInterface analog = table.CreateInterface((int)Interfaces.TypeIm1ShRe, table.centrales[1]);
				table.iinterfaces.Add(analog.Address.GetHashCode(), analog);
				typeof(FormList).GetMethod("FillDataGrid", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int) }, null).Invoke(list, new object[] { analog.Address.GetHashCode() });
				Click(list, "btnCopie_Click");
				addresses = table.iinterfaces.Values.Select(i => i.Address).ToArray();
				buses = table.centrales[1].GetAvailableAutobusNumbers();
			});

			Assert.Equal(2, addresses.Length);
			Assert.All(addresses, address => Assert.Contains(address.Autobus, buses));
		}

		// A light scene interface keeps its scenes when its address box is left on the address it has.
		[Fact]
		public void SceneInterfaceKeepsItsScenesOnItsOwnAddress()
		{
			NBTTABLE.Servus scenes = new NBTTABLE.Servus(), kept = null;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				InputInterface scene = table.CreateInterface((int)Interfaces.LICHTSCENE, table.centrales[1]);
				table.iinterfaces.Add(scene.Address.GetHashCode(), scene);
				table.servussen.Add(scene.Address.GetHashCode(), scenes);
				FormInputDef form = new FormInputDef(scene.Address.GetHashCode(), list);
				Type(form, "txbAdress", "" + scene.Address.AutobusAddress);
				kept = table.servussen[scene.Address.GetHashCode()];
			});

			Assert.Same(scenes, kept);
		}

		// An AURUS TFT panel takes a display timeout typed into its box.
		[Fact]
		public void TftPanelTakesATypedDisplayTimeout()
		{
			int timeout = -1;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				FormInputDef form = new FormInputDef((int)Interfaces.AURUS_TFT, -1, list, DoipTableManager.Instance.DoipTable.centrales[1]);
				form.Show();
				ComboBox box = Get<ComboBox>(form, "cmbTftDisplayOFFTimeout");
				box.SelectedIndex = -1;
				box.Text = "25";
				Click(form, "cmbTftDisplayOFFTimeout_Leave");
				timeout = Get<AURUS_TFT_Interface>(form, "mIInterface").GetDisplayTimeOut();
			});

			Assert.Equal(25, timeout);
		}

		// A new audio interface (Micro Serial Interface) in the input form: the name typed for
		// its first audio zone makes the zone, and OK puts it in the table.
		[Fact]
		public void NewAudioInterfaceGetsANamedAudioZone()
		{
			string[] zones = null;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				FormInputDef form = new FormInputDef((int)Interfaces.Micro_Serial_Interface, -1, list, table.centrales[1]);
				form.Show();
				Type(form, "txbName", "Audio");
				form.SetActiveInput(0, DefForm.DEFFORM_AUDIO);
				Type(form, "txbAudio", "Living");
				Click(form, "btnOK_Click");
				zones = DoipTableManager.Instance.DoipTable.audiozones.Values.Select(z => z.Name).ToArray();
			});

			Assert.Equal(new[] { "Living" }, zones);
		}

		// A temperature sensor whose stored maximum (22.3, as a file can hold it) lies between the
		// steps of the input form's list opens there with the nearest step shown.
		[Fact]
		public void SensorWithAMaximumBetweenTheStepsOpens()
		{
			float shown = 0;
			Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				InputInterface analog = table.CreateInterface((int)Interfaces.TypeIm1ShRe, table.centrales[1]);
				table.iinterfaces.Add(analog.Address.GetHashCode(), analog);
				TTSensor sensor = new TTSensor("Living", 1, (short)(analog.mSensStart + 4));
				sensor.SetType(1);
				sensor.SensMaxTemp = 22.3f;
				table.sensors.Add(sensor.GetHashCode(), sensor);
				analog.AddSensor(sensor, 4);
				FormInputDef form = new FormInputDef((int)Interfaces.TypeIm1ShRe, analog.Address.GetHashCode(), list, table.centrales[1]);
				form.Show();
				form.SetActiveInput(4, DefForm.DEFFORM_SENSOR);
				shown = ((DudObject)Get<DomainUpDown>(form, "txtMaxTemperature").SelectedItem).GetFloatIndex();
			});

			Assert.Equal(22.5f, shown);
		}

		// A Daikin zone's day setpoint typed with a decimal point (21.5) is taken, not refused as
		// out of the Daikin's range and set back.
		[Fact]
		public void DaikinDaySetpointTypedWithADecimalPointIsTaken()
		{
			float day = 0;
			List<string> messages = Answering(DialogResult.OK, () =>
			{
				FormList list = List(203);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				InputInterface daikin = table.CreateInterface((int)Interfaces.PSU_DAIKIN_CONTROL, table.centrales[1]);
				table.iinterfaces.Add(daikin.Address.GetHashCode(), daikin);
				TTSensor zone = new TTSensor("Living", 1, (short)daikin.mSensStart);
				zone.SetType(101);
				zone.StepSize = 5;
				zone.SetDay(20);
				zone.SetNight(16);
				zone.SetStandby(2.5f);
				table.sensors.Add(zone.GetHashCode(), zone);
				daikin.AddSensor(zone, 0);

				FormInputDef form = new FormInputDef(daikin.Address.GetHashCode(), list);
				form.Show();
				form.SetActiveInput(0, DefForm.DEFFORM_SENSOR);
				DomainUpDown preset = Get<DomainUpDown>(form, "udPresetDay");
				preset.SelectedIndex = -1;
				preset.Text = "21.5";
				Click(form, "udPresetDay_Leave");
				day = ((TTSensor)Call(form, "GetCurrentSensor")).GetDay();
			});

			Assert.Empty(messages);
			Assert.Equal(21.5f, day);
		}

		// An AURUS 4 TEMP panel that shows another sensor of the installation has its display
		// sensor, also after Save and Open, so the input form does not ask again.
		[Fact]
		public void AurusFourTempKeepsAnotherSensorForItsDisplay()
		{
			DoipTable table = Installation.NewTable();
			InputInterface analog = table.CreateInterface((int)Interfaces.TypeIm1ShRe, table.centrales[1]);
			table.iinterfaces.Add(analog.Address.GetHashCode(), analog);
			TTSensor other = new TTSensor("Living", 1, (short)(analog.mSensStart + 4));
			other.SetType(1);
			other.HeatingSystemType = table.glbVar.verwarming;
			other.CoolingSystemType = table.glbVar.koeling;
			table.sensors.Add(other.GetHashCode(), other);
			analog.AddSensor(other, 4);
			AURUS_4_TEMP_Interface panel = (AURUS_4_TEMP_Interface)table.CreateInterface((int)Interfaces.AURUS_4_TEMP, table.centrales[1]);
			table.iinterfaces.Add(panel.Address.GetHashCode(), panel);
			panel.SetDisplaySensor(other.GetHashCode());

			List<string> messages;
			DoipTable opened = Installation.Open(Installation.Save(table), out messages);

			Assert.True(panel.HasDisplaySensor());
			Assert.True(((AURUS_4_TEMP_Interface)opened.iinterfaces[panel.Address.GetHashCode()]).HasDisplaySensor());
		}
	}
}
