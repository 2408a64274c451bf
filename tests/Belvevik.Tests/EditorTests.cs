using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.Classes;
using be.cyladex.belvevik.forms;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.guitable.guitable;
using be.cyladex.mjpg;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using NBTTABLE;
using Xunit;
using static Belvevik.Tests.Installation;

namespace Belvevik.Tests
{
	// Outputs, functions, hierarchic list, IP cameras: the editors' own handlers on the
	// table of DoipTableManager, as the lists of the main window open them.
	public class EditorTests
	{
		// A name typed into an editor's name box, which takes it when the box is left.
		private static void Name(Control form, string name)
		{
			FieldInfo field = form.GetType().GetField("txbName", BindingFlags.Instance | BindingFlags.NonPublic);
			Control box = field != null ? (Control)field.GetValue(form) : null;
			if (box == null)
			{
				Control definition = Get<Control>(form, "fctDefinition1");
				field = definition.GetType().GetField("txbName", BindingFlags.Instance | BindingFlags.NonPublic) ?? definition.GetType().GetField("infoTextBox1", BindingFlags.Instance | BindingFlags.NonPublic);
				box = (Control)field.GetValue(definition);
			}
			box.Text = name;
			typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
		}

		// An output chosen in a function selector, as picking it in its lists does.
		private static void Choose(FncSelector selector, TTFncSet set)
		{
			selector.setFncSet(set);
			Call(selector, "RaiseChanged");
		}

		// Runs a job on a window thread of its own (no message box is answered).
		private static void OnWindowThread(Action job)
		{
			Exception failure = null;
			Thread window = new Thread(() =>
			{
				try
				{
					job();
				}
				catch (Exception error)
				{
					failure = error;
				}
			});
			window.SetApartmentState(ApartmentState.STA);
			window.Start();
			window.Join();
			Assert.Null(failure);
		}

		// Answers each dialog of type T that a job shows, as long as it is open (a timer of the
		// window thread looks for it).
		private static void WhenShown<T>(Action<T> answer, Action job) where T : Form
		{
			System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
			watch.Tick += (sender, e) =>
			{
				foreach (T dialog in Application.OpenForms.OfType<T>().ToList())
				{
					answer(dialog);
				}
			};
			watch.Start();
			job();
			watch.Stop();
		}

		// The main window on a new installation with two rooms (FormMain.FileMenu NewNBT), and the list
		// with the code list (FormMain.ConnectionAndLists) that the editors are opened from.
		private static FormList List(int list)
		{
			FormMain main = new FormMain();
			DoipTable table = Installation.NewTable();
			table.rooms.Add(table.RoomFree(), new Room("Kitchen"));
			table.rooms.Add(table.RoomFree(), new Room("Hall"));
			main.mCentrale = table.centrales[1];
			return new FormList(main, list);
		}

		private static DoipTable Reopened()
		{
			List<string> messages;
			return Installation.Open(Installation.Save(DoipTableManager.Instance.DoipTable), out messages);
		}

		// Outputs > New (FormList.btnNew_Click, list 204): a TDS13512 relay interface, its name,
		// a relay's name, room and power; OK puts it in the table and the file keeps it.
		[Fact]
		public void NewRelayInterfaceIsNamedRoomedAndOptioned()
		{
			DoipTable opened = null;
			Installation.AnsweringMessageBoxes(() =>
			{
				FormList list = List(204);
				FormOutputDef form = new FormOutputDef((int)Interfaces.NETWORK_8xI, -1, list, DoipTableManager.Instance.DoipTable.centrales[1]);
				Get<TextBox>(form, "txbName").Text = "Hall relays";
				Click(form, "txbName_Leave");
				OutputLoadItem load = Get<OutputLoadList>(form, "normalOutputLoadList")[1];
				Get<TextBox>(load, "txbName0").Text = "Hall lamp";
				ComboBox rooms = Get<ComboBox>(load, "cmbRoom0");
				rooms.SelectedItem = rooms.Items.Cast<CmbObjectIdT<int, Room>>().Single(r => r.DataObject.Name == "Hall");
				Call(form, "SetActiveButton", 1);
				Control options = Get<GroupBox>(form, "grbOption").Controls[0];
				Get<TextBox>(options, "txbPower").Text = "60";
				Click(options, "txbPower_Leave");
				Click(form, "btnOK_Click");
				opened = Reopened();
			});

			OutputInterface relays = opened.ointerfaces.Values.Single();
			Assert.Equal(new object[] { Interfaces.NETWORK_8xI, "Hall relays", 8 }, new object[] { relays.Kind, relays.Name, relays.mRelays.Count });
			TTRelay lamp = relays.mRelays[1];
			Assert.Equal(new object[] { "Hall lamp", 2, 60 }, new object[] { lamp.Name, lamp.Room, lamp.mPower });
		}

		// Functions > New for each kind the list offers (FormList.btnNew_Click, list 206): each
		// editor names its function, takes the outputs it must have and adds it on OK; a flag is
		// then edited as Edit opens it (FunctionSelectorButtonHandler). The file keeps them all.
		[Fact]
		public void EachFunctionKindIsCreatedAndEdited()
		{
			DoipTable opened = null;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				OutputInterface relays = Installation.AddOutput(table, Interfaces.AURUS_TUA4);
				InputInterface display = table.CreateInterface((int)Interfaces.AURUS_TFT, table.centrales[1]);
				table.iinterfaces.Add(display.Address.GetHashCode(), display);
				Func<int, TTFncSet> relay = i => new TTFncSet(1, relays.mRelays[i].Load, 1, 1, 0, 0);

				Form[] forms = { new FormLMD(-1, list, 8), new FormGMD(-1, list), new FormTwoFnc(-1, list, 5), new FormMotors(-1, list),
					new FormFlag(-1, list), new FormMessage(-1, list), new FormVentilation(-1, list), new FormRGB(-1, list),
					new FormCalculation(-1, list), new FormCondition(-1, list) };
				foreach (Form form in forms)
				{
					form.Show();
					Name(form, form.GetType().Name.Substring(4) + " one");
				}
				Choose(Get<FncSelector>(forms[3], "fncSelector1"), relay(0));
				Choose(Get<FncSelector>(forms[3], "fncSelector2"), relay(1));
				((CheckedListBox)Get<Control>(forms[5], "clbInterfaces")).SetItemChecked(0, true);
				int next = 2;
				foreach (FncSelector speed in Get<SortedList<int, FncSelector>>(forms[6], "mRelaisConfigs").Values.Where(s => (int)s.Tag != -1))
				{
					Choose(speed, relay(next++));
				}
				foreach (Form form in forms)
				{
					Call(form, form.GetType().GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic) != null ? "btnOK_Click"
						: form is FormMotors ? "OKButton_Click" : "btnOk_Click", null, EventArgs.Empty);
				}

				WhenShown<FormFlag>(edit =>
				{
					Name(edit, "Away");
					Click(edit, "btnOK_Click");
				}, () => FunctionSelectorButtonHandler.Handle_Edit_Press(table, list, 15, table.flags.Keys[0], 1));
				opened = Reopened();
			});

			Assert.Equal(new[] { "LMD one", "GMD one", "TwoFnc one", "Motors one", "Away", "Message one", "Ventilation one", "RGB one", "Calculation one", "Condition one" },
				new TTDevice[] { opened.localmoods.Values.Single(), opened.generalmoods.Values.Single(), opened.timedfncs.Values.Single(), opened.motorfncs.Values.Single(),
					opened.flags.Values.Single(), opened.messages.Values.Single(), opened.ventfncs.Values.Single(), opened.rgbDimmers.Values.Single(),
					opened.calculations.Values.Single(), opened.conditions.Values.Single() }.Select(f => f.Name));
		}

		// Functions > Local moods > New (FormLMD): a relay's value typed into its row's value box
		// (one keystroke, 1 over the 0 it shows) is kept on OK, Save and Open.
		[Fact]
		public void ValueTypedIntoALocalMoodRowIsKept()
		{
			DoipTable opened = null;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				OutputInterface relays = Installation.AddOutput(DoipTableManager.Instance.DoipTable, Interfaces.AURUS_TUA4);
				FormLMD form = new FormLMD(-1, list, 8);
				form.Show();
				FncSelector row = Get<FncSelector>(form, "fncSelector0");
				Choose(row, new TTFncSet(1, relays.mRelays[0].Load, 1, 0, 0, 0));
				NumericUpDown value = Get<NumericUpDown>(row, "nudAction");
				value.Focus();
				Installation.Type(value, "1");
				Click(form, "btnOK_Click");
				opened = Reopened();
			});

			Assert.Equal(1, opened.localmoods.Values.Single().mOutput[0].Act);
		}

		// A ventilation function without its outputs and a message without a display are refused
		// on OK; Cancel takes a new ventilation and motor function out of the table again; an
		// empty name gives the old one back.
		[Fact]
		public void FunctionEditorsRefuseWhatTheyLack()
		{
			int[] left = null;
			string flag = null;
			List<string> messages = Installation.AnsweringMessageBoxes(() =>
			{
				FormList list = List(206);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				FormVentilation fan = new FormVentilation(-1, list);
				Click(fan, "btnOk_Click");
				Click(fan, "btnCancel_Click");
				Click(new FormMessage(-1, list), "btnOk_Click");
				Click(new FormMotors(-1, list), "CancelButton_Click");
				FormFlag away = new FormFlag(-1, list);
				Name(away, " ");
				Click(away, "btnOK_Click");
				left = new[] { table.ventfncs.Count, table.messages.Count, table.motorfncs.Count };
				flag = table.flags.Values.Single().Name;
			});

			Assert.Equal(new[] { "Fill in all the fields of the ventilation.", "Select at least one interface." }, messages);
			Assert.Equal(new[] { 0, 0, 0 }, left);
			Assert.Equal("Flag 1", flag);
		}

		// Functions > New, closed by the title-bar box: the function or mood that the dialog added
		// on opening leaves the table again (timed function, ventilation, motor, local and general
		// mood); one kept by OK, and an existing one edited and closed so, stay.
		[Fact]
		public void NewFunctionClosedByTheTitleBarBoxIsNotKept()
		{
			int[] counts = null;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				table.ventfncs.Add(1, new TTVentilation("Hall fan", 1, 0, 11, 1, FanControlType.STAND_ALONE, FanSupportedSpeeds.THREE_SPEED_FAN));
				table.localmoods.Add(1, new TTLocalMood("Evening", 1, 8));
				WhenShown<FormTwoFnc>(form => form.Close(), () => new FormTwoFnc(-1, list, 5).ShowDialog());
				int closed = table.timedfncs.Count;
				WhenShown<FormTwoFnc>(form => Click(form, "btnOK_Click"), () => new FormTwoFnc(-1, list, 5).ShowDialog());
				WhenShown<FormTwoFnc>(form => form.Close(), () => new FormTwoFnc(table.timedfncs.Keys[0], list, 5).ShowDialog());
				WhenShown<FormVentilation>(form => form.Close(), () => new FormVentilation(-1, list).ShowDialog());
				WhenShown<FormVentilation>(form => form.Close(), () => new FormVentilation(1, list).ShowDialog());
				WhenShown<FormMotors>(form => form.Close(), () => new FormMotors(-1, list).ShowDialog());
				WhenShown<FormLMD>(form => form.Close(), () => new FormLMD(-1, list, 8).ShowDialog());
				WhenShown<FormLMD>(form => form.Close(), () => new FormLMD(1, list, 8).ShowDialog());
				WhenShown<FormGMD>(form => form.Close(), () => new FormGMD(-1, list).ShowDialog());
				counts = new[] { closed, table.timedfncs.Count, table.ventfncs.Count, table.motorfncs.Count, table.localmoods.Count, table.generalmoods.Count };
			});

			Assert.Equal(new[] { 0, 1, 1, 0, 1, 0 }, counts);
		}

		// Functions > General moods > New (FormGMD), dimmers: a dimmer left uncoupled is coupled
		// again by unticking its box, which sets it ON.
		[Fact]
		public void DimmerCoupledAgainInAGeneralMoodIsOn()
		{
			int level = -1;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				TTDimmer spots = Installation.AddOutput(DoipTableManager.Instance.DoipTable, Interfaces.AURUS_TSM).mDimmers.Values.First();
				spots.Name = "Spots";
				FormGMD form = new FormGMD(-1, list);
				form.Show();
				Get<DataGridView>(form, "dtgDList").Rows[0].Selected = true;
				Get<CheckBox>(form, "chbDUncoupled").Checked = false;
				level = Get<TTGeneralMood>(form, "mGMD").GetDlvl(spots.Load, 1);
				form.Close();
			});

			Assert.Equal(100, level);
		}

		// Functions > General moods > Edit (FormGMD): each relay row chosen in turn shows its own
		// level.
		[Fact]
		public void GeneralMoodShowsTheLevelOfTheRowChosen()
		{
			object[] shown = null;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				TTRelay[] relays = Installation.AddOutput(table, Interfaces.AURUS_TUA4).mRelays.Values.Take(2).ToArray();
				relays[0].Name = "Lamp";
				relays[1].Name = "Heater";
				TTGeneralMood evening = new TTGeneralMood("Evening", 1, 1, false);
				evening.SetRlvl(relays[1].Load, 0, 1);
				table.generalmoods.Add(1, evening);
				FormGMD form = new FormGMD(1, list);
				DataGridView rows = Get<DataGridView>(form, "dtgRList");
				DomainUpDown level = Get<DomainUpDown>(form, "dudRLevel");
				rows.CurrentCell = rows.Rows[1].Cells[1];
				object heater = ((CmbObject)level.SelectedItem).Index;
				rows.CurrentCell = rows.Rows[0].Cells[1];
				shown = new object[] { heater, ((CmbObject)level.SelectedItem).Index };
			});

			Assert.Equal(new object[] { 0, 3 }, shown);
		}

		// Functions > General moods > Edit (FormGMD), dimmers: a percentage typed into the level
		// box of two dimmers at different levels is given to both when the box is left.
		[Fact]
		public void PercentageTypedForDimmersInAGeneralMoodIsKept()
		{
			int[] levels = null;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				TTDimmer[] dimmers = Installation.AddOutput(DoipTableManager.Instance.DoipTable, Interfaces.AURUS_TSM).mDimmers.Values.Take(2).ToArray();
				dimmers[0].Name = "Spots";
				dimmers[1].Name = "Wall";
				TTGeneralMood evening = new TTGeneralMood("Evening", 1, 1, false);
				evening.SetDlvl(dimmers[0].Load, 50, 1);
				DoipTableManager.Instance.DoipTable.generalmoods.Add(1, evening);
				FormGMD form = new FormGMD(1, list);
				form.Show();
				foreach (DataGridViewRow row in Get<DataGridView>(form, "dtgDList").Rows)
				{
					row.Selected = true;
				}
				Get<DomainUpDown>(form, "dudDLevel").Text = "40";
				Click(form, "dudDLevel_Leave");
				TTGeneralMood mood = Get<TTGeneralMood>(form, "mGMD");
				levels = dimmers.Select(d => mood.GetDlvl(d.Load, 1)).ToArray();
				form.Close();
			});

			Assert.Equal(new[] { 40, 40 }, levels);
		}

		// Functions > General moods > New (FormGMD): Edit beside the room opens the room, and on
		// coming back the room box lists each room once and keeps the room chosen.
		[Fact]
		public void RoomsAreListedOnceAfterEditingTheRoomOfAGeneralMood()
		{
			string[] rooms = null;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				FormGMD form = new FormGMD(-1, list);
				ComboBox box = Get<ComboBox>(form, "cmbRooms");
				box.SelectedIndex = box.Items.Cast<CmbObject>().ToList().FindIndex(room => room.Index == 2);
				WhenShown<FormRoom>(room => room.Close(), () => Click(form, "btnEdit_Click"));
				rooms = box.Items.Cast<CmbObject>().Select(room => room.ToString()).Concat(new[] { box.SelectedItem.ToString() }).ToArray();
			});

			Assert.Equal(new[] { "-", "Kitchen", "Hall", "Hall" }, rooms);
		}

		// Functions > Local moods and General moods > Edit (FormLMD, FormGMD) on a mood whose room
		// is gone: no room is chosen, so Edit beside the room box can't be pressed.
		[Fact]
		public void MoodWithoutAKnownRoomOffersNoRoomToEdit()
		{
			bool[] canEdit = null;
			OnWindowThread(() =>
			{
				FormList list = List(206);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				table.localmoods.Add(1, new TTLocalMood("Evening", 1, 8) { Room = 7 });
				table.generalmoods.Add(1, new TTGeneralMood("Away", 1, 1, false) { Room = 7 });
				Form[] forms = { new FormLMD(1, list, 8), new FormGMD(1, list) };
				canEdit = forms.Select(form =>
				{
					form.Show();
					Button edit = Get<Button>(form, "btnEdit");
					edit.PerformClick();
					form.Close();
					return edit.Enabled;
				}).ToArray();
			});

			Assert.Equal(new[] { false, false }, canEdit);
		}

		// Functions > Messages > New (FormMessage): a message shown on a doorphone GUI keeps that
		// GUI ticked on OK, under the GUI's key, and when it is edited again.
		[Fact]
		public void MessageKeepsTheGuiItIsShownOn()
		{
			bool kept = false, ticked = false;
			Installation.AnsweringMessageBoxes(() =>
			{
				FormList list = List(206);
				DoipTable table = DoipTableManager.Instance.DoipTable;
				DoipGuiTable gui = new DoipGuiTable { TDS = 15105 };
				table.AddGUI(gui);
				FormMessage form = new FormMessage(-1, list);
				Get<CheckedListBox>(form, "clbInterfaces").SetItemChecked(0, true);
				Click(form, "btnOk_Click");
				kept = table.messages.Values.Single().mInterfaces.ContainsKey(gui.mKey) && table.messages.Values.Single().mInterfaces[gui.mKey].mVisible;
				ticked = Get<CheckedListBox>(new FormMessage(table.messages.Keys[0], list), "clbInterfaces").GetItemChecked(0);
			});

			Assert.True(kept);
			Assert.True(ticked);
		}

		// Extra > Hierarchic list (FormMain.FillHList): a local mood that reaches no output shows
		// under "No outputs"; Delete function (FormMain.ConnectionAndLists) takes it out of the table and the list.
		[Fact]
		public void UnusedFunctionIsShownAndDeletedInTheHierarchicList()
		{
			List<string> shown = new List<string>();
			int[] moods = null;
			bool listedAfter = true;
			Installation.AnsweringMessageBoxes(() =>
			{
				FormMain main = List(206).FrmMain;
				DoipTable table = DoipTableManager.Instance.DoipTable;
				OutputInterface relays = Installation.AddOutput(table, Interfaces.AURUS_TUA4);
				TTLocalMood evening = new TTLocalMood("Evening", 1, 8);
				relays.mRelays[0].Name = "Lamp";
				evening.mOutput[0] = new TTFncSet(1, relays.mRelays[0].Load, 1, 1, 0, 0);
				table.localmoods.Add(1, evening);
				table.localmoods.Add(2, new TTLocalMood("Spare", 2, 8));
				main.FillHList();
				foreach (TreeNode kind in Get<TreeNode>(main, "nodeNoOutputs").Nodes)
				{
					shown.AddRange(kind.Nodes.Cast<TreeNode>().Select(node => node.Text));
				}
				Get<TreeView>(main, "trvList").SelectedNode = Get<TreeNode>(main, "nodeNoOutputs").Nodes[0].Nodes[0];
				Click(main, "deleteFunctionToolStripMenuItem_Click");
				moods = table.localmoods.Keys.ToArray();
				listedAfter = Get<TreeView>(main, "trvList").Nodes.Contains(Get<TreeNode>(main, "nodeNoOutputs"));
			});

			Assert.Equal(new[] { "8 02 Spare" }, shown);
			Assert.Equal(new[] { 1 }, moods);
			Assert.False(listedAfter);
		}

		// Extra > IP cameras > New (FormIPCamera): a camera with a name, the address of the
		// stand-in camera and a room (FormSelectRoom); Test video shows its pictures, and OK adds
		// it to the table, which the file keeps.
		[Fact]
		public void IpCameraWithARoomShowsTheVideoOfTheCamera()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			new Thread(() => CameraStandIn.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();

			string status = null;
			DoipTable opened = null;
			OnWindowThread(() => status = TestVideo(port, out opened));

			Assert.True(status != null && status.StartsWith("320 x 240"), status);
			TTVideoDoorPhone saved = opened.videoDoorPhones.Values.Single();
			Assert.Equal(new object[] { "Front door", "http://127.0.0.1:" + port + "/video.mjpg", true, 2 }, new object[] { saved.Name, saved.Url, saved.IsJpegStream, saved.Room.Single() });
		}

		// The camera editor as the program runs it, on a window thread of its own: the window of
		// Test video is closed once it tells the size of a picture (or after ten seconds), with
		// the text it shows then.
		private static string TestVideo(int port, out DoipTable opened)
		{
			string status = null;
			FormList list = List(218);
			FormIPCamera form = new FormIPCamera(list, -1);
			form.Show();
			Get<TextBox>(form, "txbName").Text = "Front door";
			Get<TextBox>(form, "txbUrl").Text = "http://127.0.0.1:" + port + "/video.mjpg";
			Get<RadioButton>(form, "rdbServerStreaming").Checked = true;
			form.ValidateChildren();
			TTVideoDoorPhone camera = Get<TTVideoDoorPhone>(form, "mIPCamera");
			FormSelectRoom rooms = new FormSelectRoom(camera.Room, DoipTableManager.Instance.DoipTable.rooms);
			DataGridView grid = Get<DataGridView>(Get<Control>(rooms, "roomSelector1"), "dtgRooms");
			grid.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[1].Value == "Hall").Cells[0].Value = true;
			Click(rooms, "OKButton_Click");

			DateTime until = DateTime.Now.AddSeconds(10);
			WhenShown<Camera>(video =>
			{
				status = Get<Label>(video, "lblStatus").Text;
				if (status.Contains(" x ") || DateTime.Now > until)
				{
					video.Close();
				}
			}, () => Click(form, "btnTestVideo_Click"));
			Call(form, "OKButton_Click", null, EventArgs.Empty);
			opened = Reopened();
			return status;
		}

		// The address and the name of an output interface are refused as the form refuses them:
		// an address another interface has and an empty name give the old ones back.
		[Fact]
		public void OutputInterfaceKeepsItsAddressAndNameWhenRefused()
		{
			string[] kept = null;
			Installation.AnsweringMessageBoxes(() =>
			{
				FormList list = List(204);
				OutputInterface taken = Installation.AddOutput(DoipTableManager.Instance.DoipTable, Interfaces.AURUS_TUA2);
				FormOutputDef form = new FormOutputDef((int)Interfaces.NETWORK_8xI, -1, list, DoipTableManager.Instance.DoipTable.centrales[1]);
				TextBox address = Get<TextBox>(form, "txbAdress");
				string free = address.Text;
				address.Text = "" + (taken.Address.AutobusAddress - 100);
				Click(form, "txbAdress_Leave");
				TextBox name = Get<TextBox>(form, "txbName");
				string defaultName = name.Text;
				name.Text = " ";
				Click(form, "txbName_Leave");
				kept = new[] { address.Text, free, name.Text, defaultName };
			});

			Assert.Equal(kept[1], kept[0]);
			Assert.Equal(kept[3], kept[2]);
		}

		// Each output interface the list offers to add has the outputs of its group (relays,
		// dimmers, motors, fans), which its editor shows and numbers from its first free number.
		[Fact]
		public void OfferedOutputKindsHaveTheOutputsOfTheirGroup()
		{
			List<InterfaceGroup> groups = null;
			Installation.AnsweringMessageBoxes(() => groups = (List<InterfaceGroup>)Call(List(204), "GetOInterfaceListGroup"));

			for (int group = 0; group < groups.Count; group++)
			{
				foreach (KeyValuePair<int, string> kind in groups[group].mItems.Where(item => item.Key != DoipTable.KIND_DIRECT_DIMMER))
				{
					int[] counts = OutputInterface.GetTotalCounts(kind.Key);
					Assert.True(group < 4 ? counts[group] > 0 : counts.Sum() > 0, kind.Value);
				}
			}
		}
	}
}
