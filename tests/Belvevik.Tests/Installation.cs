using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.Classes;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.users;
using NBTTABLE;
using Xunit;

// The tests share the program's one table manager.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belvevik.Tests
{
	// An installation as the program builds it: the table manager made from the embedded type
	// lists (FormMain.Clocks), a new table (FormMain.FileMenu NewNBT) and the parts the editors add to it.
	internal static class Installation
	{
		private static readonly object mLock = new object();

		internal static DoipTableManager Manager
		{
			get
			{
				lock (mLock)
				{
					if (DoipTableManager.Instance == null)
					{
						Assembly program = typeof(DoipTable).Assembly;
						const string CONFIG = "be.cyladex.resources.Resources.Configurations.";
						LampRepository lamps;
						using (Stream curves = program.GetManifestResourceStream(CONFIG + "CurveType.xml"))
						using (Stream types = program.GetManifestResourceStream(CONFIG + "LampType.xml"))
						{
							lamps = new LampRepository(curves, types);
						}
						CoolHeatingSystemRepository systems;
						using (Stream cooling = program.GetManifestResourceStream(CONFIG + "CoolingSystemTypes.xml"))
						using (Stream heating = program.GetManifestResourceStream(CONFIG + "HeatingSystemTypes.xml"))
						{
							systems = new CoolHeatingSystemRepository(cooling, heating);
						}
						DoipTableManager.Instance = new DoipTableManager(lamps, lamps, systems, systems);
					}
					return DoipTableManager.Instance;
				}
			}
		}

		internal static DoipTable NewTable()
		{
			Manager.DoipTable = new DoipTable(3);
			DoipTable table = Manager.DoipTable;
			table.InitTabel();
			return table;
		}

		internal static OutputInterface AddOutput(DoipTable table, Interfaces kind)
		{
			BusAdres address = table.GetNextIOAdress(table.centrales[1], true);
			int[] latch = table.GetNextOLatch((int)kind, 1);
			OutputInterface output = new OutputInterface(kind.ToString(), (int)kind, address, latch[0], latch[1], latch[2], latch[3]);
			table.ointerfaces.Add(address.GetHashCode(), output);
			return output;
		}

		// An AV interface (RS-232 and eight flashers) on the first central unit, with its outputs.
		internal static AlbeNorInterface AddAvInterface(DoipTable table)
		{
			AlbeNorInterface av = (AlbeNorInterface)table.CreateInterface((int)Interfaces.CONFORTO_AV, table.centrales[1]);
			table.iinterfaces.Add(av.Address.GetHashCode(), av);
			av.mIRtable = new SerialTable(av.GetKind());
			return av;
		}

		// Rooms, a relay, a dimmer and a motor module, a push-button interface, a local mood, a
		// timed function, a flag, an if-else and a motion detector on them, a clock and a user
		// allowed the mood.
		internal static DoipTable Sample()
		{
			DoipTable table = NewTable();
			table.rooms.Add(table.RoomFree(), new Room("Kitchen"));
			table.rooms.Add(table.RoomFree(), new Room("Hall"));
			TTRelay lamp = AddOutput(table, Interfaces.AURUS_TUN1).mRelays[0];
			lamp.Name = "Lamp";
			lamp.Room = 1;
			lamp.Icon = 2;
			TTDimmer spots = AddOutput(table, Interfaces.AURUS_TSM).mDimmers[3];
			spots.Name = "Spots";
			spots.Room = 2;
			TTMotor blind = AddOutput(table, Interfaces.AURUS_TSP).mMotors[1];
			blind.Name = "Blind";
			blind.Room = 1;
			InputInterface buttons = table.CreateInterface((int)Interfaces.GEN_I20DI_PB, table.centrales[1]);
			buttons.Name = "Door buttons";
			table.iinterfaces.Add(buttons.Address.GetHashCode(), buttons);
			buttons.mButtons[0].SetSFncSet(new TTFncSet(1, lamp.Load, 1, 1, 0, 0));

			short moodNr = (short)table.GetNextFunctionAdress(8);
			TTLocalMood mood = new TTLocalMood("Evening", moodNr, 8);
			mood.mOutput[0] = new TTFncSet(1, lamp.Load, 1, 1, 0, 0);
			mood.mOutput[1] = new TTFncSet(2, spots.Load, 1, 2, 60, 0);
			mood.Room = 1;
			table.localmoods.Add(moodNr, mood);
			short timedNr = (short)table.GetNextFunctionAdress(5);
			TTTimedFnc stairs = new TTTimedFnc("Stairs", timedNr, 2, 0);
			stairs.mOutput = new TTFncSet(1, lamp.Load, 1, 1, 0, 0);
			stairs.mDelay = 30;
			table.timedfncs.Add(timedNr, stairs);
			short flagNr = (short)table.GetNextFunctionAdress(15);
			table.flags.Add(flagNr, new TTFlag("Away", flagNr));
			short ifNr = (short)table.GetNextFunctionAdress(4);
			TTIfElseFnc night = new TTIfElseFnc("Night", ifNr);
			night.mCondition = new TTFncSet(15, flagNr, 1, 1, 0, 0);
			night.mContrue = new TTFncSet(8, moodNr, 1, 1, 0, 0);
			night.mConfalse = new TTFncSet(1, lamp.Load, 1, 2, 0, 0);
			table.ifelsefncs.Add(ifNr, night);
			short motionNr = (short)table.GetNextFunctionAdress(12);
			TTMotionDetector hall = new TTMotionDetector("Hall motion", motionNr);
			hall.LightCondition = new TTFncSet(15, flagNr, 1, 2, 0, 0);
			hall.Output = new TTFncSet(1, lamp.Load, 1, 1, 0, 0);
			hall.Delay = 90;
			table.motionDetectors.Add(motionNr, hall);

			TTClockLine wake = new TTClockLine(4, new DateTime(2024, 3, 4, 7, 30, 0), 1, 1);
			wake.mOutput = new TTFncSet(8, moodNr, 1, 1, 0, 0);
			wake.Name = "Wake";
			table.clocks.Add(wake.mAdres.GetHashCode(), wake);

			User ann = new User();
			ann.Name = "Ann";
			ann.mId = 1;
			ann.AccessRules.Add(new AccessRule(AccessRule.ALL_READERS, true, new TTFncSet(), new TTFncSet(8, moodNr, 1, 1, 0, 0)));
			table.users.AddUser(ann);
			return table;
		}

		internal static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "belvevik-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(folder);
			return folder;
		}

		// FormMain.FileMenu SaveNBT: a writer on the program's data folder, the project password set.
		internal static string Save(DoipTable table, string password = "")
		{
			string folder = NewFolder();
			string file = folder + "test.nbt";
			IniWriter writer = new IniWriter(folder + "data" + Path.DirectorySeparatorChar);
			writer.mPwd = password;
			if (!writer.WriteToDisk(file, table))
			{
				throw new IOException("the installation was not saved");
			}
			return file;
		}

		// FormMain.FileMenu TableFromFile: the reader of the data folder, the password asked for by the
		// Protected_File_Read event. The reader waits a minute after three wrong passwords; the
		// answer to the last call ends that wait, as closing the program would. The texts of the
		// message boxes it shows come back in messages.
		internal static DoipTable Open(string file, out List<string> messages, params string[] passwords)
		{
			nbtLezer lezer = new nbtLezer(NewFolder());
			List<string> answers = new List<string>(passwords);
			lezer.Protected_File_Read += (requester, attempt) =>
			{
				if (attempt < answers.Count)
				{
					requester.SetPwd(answers[attempt]);
				}
				else if (attempt == 3)
				{
					Thread.CurrentThread.Interrupt();
				}
			};
			DoipTable table = null;
			messages = AnsweringMessageBoxes(() => table = lezer.readTables(file, null, Manager.CoolingSystemTypeService, Manager.HeatingSystemTypeService));
			return table;
		}

		// Runs a job on a window thread and closes each message box it shows; returns the texts
		// of the boxes.
		internal static List<string> AnsweringMessageBoxes(Action job)
		{
			List<string> texts = new List<string>();
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						texts.Add(MessageOf(form));
						form.Close();
						break;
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

		// A form's field, method and handler (as its control calls it), whatever their access.
		internal static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		internal static object Call(object owner, string method, params object[] args)
		{
			return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
		}

		internal static void Click(object owner, string handler)
		{
			Call(owner, handler, null, EventArgs.Empty);
		}

		// A number typed into a number box: its text box gets the text as one keystroke gives it.
		internal static void Type(NumericUpDown box, string text)
		{
			box.Controls.OfType<TextBox>().Single().Text = text;
		}

		// The message of a message box: the longest text the form holds.
		internal static string MessageOf(Form form)
		{
			string message = form.Text;
			foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				string text = field.GetValue(form) as string;
				if (text != null && text.Length > message.Length)
				{
					message = text;
				}
			}
			return message;
		}
	}
}
