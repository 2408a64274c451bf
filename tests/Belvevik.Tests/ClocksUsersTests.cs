using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using be.cyladex.belvevik.cardsoft;
using be.cyladex.belvevik.classes;
using be.cyladex.belvevik.forms;
using be.cyladex.belvevik.usercontrols;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtfile.users;
using NBTTABLE;
using Xunit;

namespace Belvevik.Tests
{
	// Clocks (the Timesoft mode of FormMain, FormClock) and users with cards and access
	// rules (Extra > Users: FormUsers; Cardsoft: FormCardSoft), through the forms' own handlers.
	public class ClocksUsersTests
	{
		private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, ANY).GetValue(owner);
		}

		private static object Call(object owner, string name, params object[] args)
		{
			return owner.GetType().GetMethod(name, ANY).Invoke(owner, args);
		}

		// The main window on the sample installation in the Timesoft mode, as the toolbar button
		// opens it; the first central unit is the one shown.
		private static FormMain Timesoft(DoipTable table)
		{
			FormMain main = new FormMain();
			Installation.Manager.DoipTable = table;
			main.mCentrale = table.centrales.Values[0];
			Call(main, "tsbTimesoft_Click", null, EventArgs.Empty);
			return main;
		}

		private static TTRelay Lamp(DoipTable table)
		{
			return table.ointerfaces.Values.SelectMany(o => o.mRelays.Values).First(r => r.Name == "Lamp");
		}

		// Picks a function and its first item in a function selector, as the user does in its two
		// combo boxes.
		private static void Choose(FncSelector selector, int fnc)
		{
			ComboBox functions = Field<ComboBox>(selector, "cmbFunction");
			functions.SelectedIndex = functions.Items.Cast<CmbObject>().ToList().FindIndex(item => item.Index == fnc);
			Field<ComboBox>(selector, "cmbLoad").SelectedIndex = 0;
		}

		// Presses a button of a dialog from its own message loop, so that a box it shows can be
		// answered.
		private static void Press(Form form, string handler)
		{
			form.BeginInvoke((Action)(() => Call(form, handler, form, EventArgs.Empty)));
		}

		// Answers the dialogs that a handler opens: fill fills a form of type T and presses its OK
		// once; a message box is closed and its text kept; a form left open after that is closed.
		private static List<string> Answering<T>(Form main, Action<T> fill, Action job) where T : Form
		{
			List<string> messages = new List<string>();
			List<Form> filled = new List<Form>();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f != main && f.Visible).ToList();
				Form box = open.FirstOrDefault(f => !(f is T));
				if (box != null)
				{
					// the text of a message box: the longest text it holds
					messages.Add(box.GetType().GetFields(ANY).Select(f => f.GetValue(box) as string).Where(t => t != null).OrderByDescending(t => t.Length).First());
					box.Close();
				}
				else if (open.Count > 0 && !filled.Contains(open[0]))
				{
					filled.Add(open[0]);
					fill((T)open[0]);
				}
				else if (open.Count > 0)
				{
					open[0].Close();
				}
			};
			timer.Start();
			job();
			timer.Stop();
			return messages;
		}

		// A work day clock from the Timesoft toolbar: the lamp switched on at 07:30 on the work
		// days but Wednesday.
		private static List<string> AddWorkdayClock(FormMain main)
		{
			return Answering<FormClock>(main, form =>
			{
				Choose(Field<FncSelector>(form, "fncSelector1"), 1);
				Field<DateTimePicker>(form, "dateTimePicker2").Value = DateTime.Today.AddHours(7.5);
				Call(form, "dateTimePicker2_ValueChanged", form, EventArgs.Empty);
				Field<CheckBox>(form, "chbWednesday").Checked = false;
				Press(form, "btnOK_Click");
			}, () => Call(main, "newWorkClocktoolStripButton_Click", new ToolStripButton(), EventArgs.Empty));
		}

		[Fact]
		public void WorkdayClockAddedInTimesoftLandsInTheTableWithItsDays()
		{
			DoipTable table = Installation.Sample();
			table.clocks.Clear();
			FormMain main = Timesoft(table);

			Assert.Empty(AddWorkdayClock(main));

			TTClockLine clock = Assert.Single(table.clocks.Values);
			Assert.Equal(1, clock.ClockList);
			Assert.Equal(new TimeSpan(7, 30, 0), clock.Date.TimeOfDay);
			Assert.Equal(Lamp(table).Load, clock.mOutput.Load);
			Assert.Equal(new[] { true, true, false, true, true, false, false }, new[] { 1, 2, 3, 4, 5, 6, 0 }.Select(clock.GetExecuteOnDay));
			main.Dispose();
		}

		// TIMESOFT > File > Import clocks puts what nbtLezer.ReadKlokken returns in place
		// of the table's clocks: a file the clock reader refuses (an installation file) keeps them,
		// a clock file as Save writes it (IniWriter.WriteClockFile) replaces them.
		[Fact]
		public void ImportOfARefusedFileKeepsTheClocks()
		{
			DoipTable table = Installation.Sample();
			Installation.Manager.DoipTable = table;
			string refused = Installation.Save(table);
			string data = Installation.NewFolder();
			Call(new IniWriter(data), "WriteClockFile", table);
			string clockFile = System.IO.Directory.GetFiles(data).Single();
			nbtLezer lezer = new nbtLezer(Installation.NewFolder());

			Assert.Single(Installation.AnsweringMessageBoxes(() => table.clocks = lezer.ReadKlokken(refused, table)));
			Assert.Equal("Wake", Assert.Single(table.clocks.Values).Name);
			table.clocks.Clear();
			Assert.Empty(Installation.AnsweringMessageBoxes(() => table.clocks = lezer.ReadKlokken(clockFile, table)));
			Assert.Equal("Wake", Assert.Single(table.clocks.Values).Name);
		}

		// A work day clock of the thermostat zone shown, at 06:30 or the hours given, from the
		// toolbar.
		private static List<string> AddZoneClock(FormMain main, double hours = 6.5)
		{
			return Answering<FormClock>(main, form =>
			{
				Field<DateTimePicker>(form, "dateTimePicker2").Value = DateTime.Today.AddHours(hours);
				Call(form, "dateTimePicker2_ValueChanged", form, EventArgs.Empty);
				Press(form, "btnOK_Click");
			}, () => Call(main, "newWorkClocktoolStripButton_Click", new ToolStripButton(), EventArgs.Empty));
		}

		// The Timesoft window in its thermostat view on the table, with one clock at 06:30 for a
		// thermostat zone (a controlled temperature sensor on the push-button interface).
		private static FormMain ThermostatView(DoipTable table)
		{
			table.clocks.Clear();
			InputInterface buttons = table.iinterfaces.Values.First();
			TTSensor living = new TTSensor("Living", 1, (short)(buttons.mSensStart + 3));
			living.SetType(6);
			table.sensors.Add(living.GetHashCode(), living);
			buttons.AddSensor(living, 3);
			FormMain main = Timesoft(table);
			Call(main, "SetViewMode", 1);
			AddZoneClock(main);
			return main;
		}

		// A thermostat zone (a controlled temperature sensor on the push-button interface) keeps
		// its clock through Save and Open, and a second one at its time is refused.
		[Fact]
		public void ThermostatClockStaysInItsZoneAfterSaveAndOpen()
		{
			DoipTable table = Installation.Sample();
			FormMain main = ThermostatView(table);
			Assert.Single(table.clocks);

			List<string> messages;
			Installation.Manager.DoipTable = Installation.Open(Installation.Save(table), out messages);
			Call(main, "FillThermostatViewMenu");
			Field<ComboBox>(main, "cmbThermostatZone").SelectedIndex = 0;

			TTClockLine clock = Assert.Single(((SortedList<int, TTClockLine>)Call(main, "GetClocksForCurrentView")).Values);
			Assert.Equal(TTClockLine.FNC_SENSOR, clock.mOutput.mFnc);
			Assert.Contains("06:30", Assert.Single(AddZoneClock(main)));
			Assert.Single(Installation.Manager.DoipTable.clocks);
			main.Dispose();
		}

		// The first thermostat clock of a day also shows the end of the clock before it: a click
		// there, at 06:00 before the first clock's 06:30, picks the 18:00 clock.
		[Fact]
		public void ClickBeforeTheFirstThermostatClockOfADayPicksTheClockBefore()
		{
			DoipTable table = Installation.Sample();
			FormMain main = ThermostatView(table);
			AddZoneClock(main, 18);
			int evening = table.clocks.Single(c => c.Value.Date.Hour == 18).Key;

			TIMESOFT_Day_Panel day = Field<TIMESOFT_Day_Panel[]>(main, "mDayPanels").First(p => Field<SortedList<int, TIMESOFT_ClockPanel>>(p, "mDrawnClocks").Count == 2);
			float offset = (float)typeof(TIMESOFT_Day_Panel).GetField("mOffSet", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			float interval = (float)Call(day, "GetInterval");
			Assert.Equal(new[] { evening }, (List<int>)Call(day, "GetClocksAtX", offset + interval * 7, false));
			main.Dispose();
		}

		[Fact]
		public void ClockAtTheTimeAnotherSwitchesTheSameOutputIsRefused()
		{
			DoipTable table = Installation.Sample();
			table.clocks.Clear();
			FormMain main = Timesoft(table);
			AddWorkdayClock(main);

			List<string> messages = AddWorkdayClock(main);

			Assert.Single(table.clocks);
			Assert.Contains("07:30", Assert.Single(messages));
			main.Dispose();
		}

		// The sample installation with two card readers.
		private static DoipTable WithReaders()
		{
			DoipTable table = Installation.Sample();
			foreach (string name in new[] { "Front door", "Garage" })
			{
				InputInterface reader = table.CreateInterface((int)Interfaces.RFID, table.centrales[1]);
				reader.Name = name;
				table.iinterfaces.Add(reader.Address.GetHashCode(), reader);
			}
			return table;
		}

		// Extra > Users on the main window, answered by fill.
		private static List<string> Users(FormMain main, Action<FormUsers, UserTableModel> fill)
		{
			return Answering<FormUsers>(main, form =>
			{
				fill(form, Field<UserTableModel>(form, "mTableModel"));
				Press(form, "btnOK_Click");
			}, () => Call(main, "ShowFormUsers"));
		}

		// Types a text into a cell of a grid as the user does: the cell made current, its edit
		// begun, the text typed and the edit ended.
		private static void Type(DataGridView grid, int column, int row, string text)
		{
			grid.CurrentCell = grid.Rows[row].Cells[column];
			grid.BeginEdit(true);
			grid.EditingControl.Text = text;
			grid.EndEdit();
		}

		[Fact]
		public void UsersAndAGroupTypedIntoTheGridsNewRowsKeepTheirCardAndRuleThroughSaveAndOpen()
		{
			DoipTable table = WithReaders();
			int frontDoor = table.iinterfaces.Values.First(i => i.Name == "Front door").Address.GetHashCode();
			FormMain main = Timesoft(table);
			Call(main, "tsbCardsoft_Click", null, EventArgs.Empty);

			// Advanced; Bob and Carl typed into the users grid's new row, Bob's card into his row,
			// Staff into the groups grid's new row
			Users(main, (form, model) =>
			{
				Field<RadioButton>(form, "rdbAdvanced").Checked = true;
				DataGridView users = Field<DataGridView>(form, "dtgUsers");
				Type(users, 0, users.NewRowIndex, "Bob");
				Type(users, 0, users.NewRowIndex, "Carl");
				int card = users.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "ProximityCard").Index;
				Type(users, card, users.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem is UserModel && ((UserModel)r.DataBoundItem).Name == "Bob").Index, "12345");
				Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
				DataGridView groups = Field<DataGridView>(form, "dtgGroups");
				Type(groups, 0, groups.NewRowIndex, "Staff");
			});
			// a double click on Bob in the Cardsoft view, the front door chosen as his reader
			UsersOverviewVisual overview = Field<UsersOverviewVisual>(main, "usersOverviewVisual1");
			DataGridView grid = Field<DataGridView>(overview, "dtgUsers");
			int row = grid.Rows.Cast<DataGridViewRow>().First(r => ((UserModel)r.DataBoundItem).Name == "Bob").Index;
			Answering<FormCardSoft>(main, form =>
			{
				AccessRuleListVisual rules = Field<AccessRuleListVisual>(form, "accesRuleVisual1");
				Field<be.cyladex.nbtbase.usercontrols.TTLineSeparatedComboBox>(rules, "cmbReader").SelectedKey = frontDoor;
				Press(form, "OKButton_Click");
			}, () => Call(overview, "dtgUsers_CellDoubleClick", grid, new DataGridViewCellEventArgs(0, row)));

			List<string> messages;
			table = Installation.Open(Installation.Save(table), out messages);
			Assert.Equal(new[] { "Ann", "Bob", "Carl" }, table.users.Users.Select(u => u.Name).OrderBy(n => n));
			Assert.Contains("Staff", table.users.Groups.Select(g => g.Name));
			User bob = table.users.Users.Single(u => u.Name == "Bob");
			Assert.Equal(12345u, bob.ProximityCard);
			AccessRule rule = Assert.Single(bob.AccessRules);
			Assert.Equal(frontDoor, rule.ReaderKey);
			Assert.True(rule.UserHasAccess);
			main.Dispose();
		}

		[Fact]
		public void EmptyUserNameIsRefusedAndAUserLeftWithoutOneIsDropped()
		{
			DoipTable table = WithReaders();
			FormMain main = Timesoft(table);

			Users(main, (form, model) =>
			{
				model.Users.Single(u => u.Name == "Ann").Name = " ";
				model.Users.EndNew(model.Users.IndexOf(model.Users.AddNew()));
			});

			Assert.Equal(new[] { "Ann" }, table.users.Users.Select(u => u.Name));
			main.Dispose();
		}

		// Advanced chosen, then the form closed without OK: the installation keeps Basic.
		[Fact]
		public void CancelledUsersFormKeepsThePasswordManagement()
		{
			DoipTable table = WithReaders();
			FormMain main = Timesoft(table);

			Answering<FormUsers>(main, form => Field<RadioButton>(form, "rdbAdvanced").Checked = true, () => Call(main, "ShowFormUsers"));

			Assert.Equal(1, table.users.PassWordManagement);
			main.Dispose();
		}

		// A click on a row's first cell in the users grid: the grid's own mouse handling, then the
		// form's.
		private static void Click(FormUsers form, DataGridView grid, int row, MouseButtons button)
		{
			System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(0, row, false);
			MouseEventArgs click = new MouseEventArgs(button, 1, cell.X + 5, cell.Y + 5, 0);
			Call(grid, "OnMouseDown", click);
			Call(form, "dtgUsers_MouseClick", grid, click);
		}

		[Fact]
		public void UserDeletedFromTheUsersGridMenuLeavesTheTable()
		{
			DoipTable table = WithReaders();
			FormMain main = Timesoft(table);
			Users(main, (form, model) => model.Users.AddNew().Name = "Bob");

			// Advanced; a right click on Bob, the bottom row, Delete user of the menu it opens, a click
			// where he stood, then OK (pressed here, not from the dialog's loop, so that what it
			// throws fails the test)
			Answering<FormUsers>(main, form =>
			{
				Field<RadioButton>(form, "rdbAdvanced").Checked = true;
				DataGridView grid = Field<DataGridView>(form, "dtgUsers");
				Click(form, grid, grid.NewRowIndex - 1, MouseButtons.Right);
				Field<ToolStripMenuItem>(form, "tsmDeleteUser").PerformClick();
				Click(form, grid, grid.NewRowIndex, MouseButtons.Left);
				Call(form, "btnOK_Click", form, EventArgs.Empty);
			}, () => Call(main, "ShowFormUsers"));

			Assert.Equal(new[] { "Ann" }, table.users.Users.Select(u => u.Name));
			main.Dispose();
		}

		// A card file of the old Cardsoft: the header ('C', 'R', 'T', version 1, header size 16),
		// then what it holds, binary serialized.
		private static string CardFile(object cards)
		{
			string file = Installation.NewFolder() + "cards.crt";
			using (FileStream stream = File.Create(file))
			{
				stream.Write(new byte[] { (byte)'C', (byte)'R', (byte)'T', 1, 16 }, 0, 5);
				new BinaryFormatter().Serialize(stream, cards);
			}
			return file;
		}

		// Cardsoft's File > Import cards (a hidden menu item), the file chosen in the open dialog;
		// the texts of the message boxes it shows come back.
		private static List<string> ImportCards(FormMain main, string file)
		{
			List<string> messages = new List<string>();
			Field<OpenFileDialog>(main, "DlgOpen").FileName = file;
			Answering<Form>(main, form =>
			{
				if (form.GetType().Name == "DialogForm")
				{
					form.AcceptButton.PerformClick();
				}
				else
				{
					messages.Add(Installation.MessageOf(form));
					form.Close();
				}
			}, () => Call(main, "importCardsToolStripMenuItem_Click", null, EventArgs.Empty));
			return messages;
		}

		[Fact]
		public void CardsImportedFromACardFileJoinTheCardsOfTheInstallation()
		{
			DoipTable table = WithReaders();
			table.cards.Add(new TTCard("Ann", 7));
			FormMain main = Timesoft(table);
			Call(main, "tsbCardsoft_Click", null, EventArgs.Empty);
			ClsCards cards = new ClsCards();
			cards.mCards.Add(12345, "Bob");
			cards.mCards.Add(7, "Ann");

			Assert.Empty(ImportCards(main, CardFile(cards)));

			Assert.Equal(new[] { "Ann 7", "Bob 12345" }, table.cards.Select(c => c.Name + " " + c.mNumber));
			main.Dispose();
		}

		// A card file that holds something else than cards: what it holds is refused by its type,
		// before it is built.
		[Fact]
		public void CardFileHoldingAnotherTypeIsRefusedByItsType()
		{
			DoipTable table = WithReaders();
			FormMain main = Timesoft(table);
			Call(main, "tsbCardsoft_Click", null, EventArgs.Empty);

			List<string> messages = ImportCards(main, CardFile(new System.Drawing.Point(3, 4)));

			Assert.Equal(2, messages.Count);
			Assert.Contains("System.Drawing.Point", messages[0]);
			Assert.Empty(table.cards);
			main.Dispose();
		}

		// Basic password management: the password box passed through on the way to OK leaves
		// the password of the default group as it was.
		[Fact]
		public void PasswordBoxLeftUntouchedKeepsTheBasicPassword()
		{
			DoipTable table = WithReaders();
			table.users.SetPassWordForGroup(Group.DEFAULT_GROUP, "2468");
			FormMain main = Timesoft(table);

			Users(main, (form, model) => Field<TextBox>(form, "txbPassword").Focus());

			Assert.Equal(UserTable.GetEncrypted("2468"), table.users.GetMasterCode());
			main.Dispose();
		}
	}
}
