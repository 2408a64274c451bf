using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.connections;
using be.cyladex.belvevik.forms;
using be.cyladex.guitable.guitable;
using NBTTABLE;
using be.cyladex.nbtfile.doip;
using Xunit;

namespace Belvevik.Tests
{
	// New, Open and Save of the main window, and the GUI icons it reads at its start.
	public class StartTests
	{
		private const BindingFlags MEMBERS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static T Field<T>(FormMain main, string name)
		{
			return (T)typeof(FormMain).GetField(name, MEMBERS).GetValue(main);
		}

		// A menu item's or tool button's handler, as its Click calls it.
		private static void Click(FormMain main, string handler)
		{
			typeof(FormMain).GetMethod(handler, MEMBERS, null, new[] { typeof(object), typeof(EventArgs) }, null).Invoke(main, new object[] { main, EventArgs.Empty });
		}

		private static object Call(FormMain main, string method, params object[] args)
		{
			return typeof(FormMain).GetMethod(method, MEMBERS).Invoke(main, args);
		}

		// The main window as ShowForm makes it, before it shows FormOpen or a file.
		private static FormMain Main()
		{
			FormMain main = new FormMain();
			main.mConnector = new CentraleConnector(main);
			return main;
		}

		private static DoipTable Table
		{
			get { return DoipTableManager.Instance.DoipTable; }
		}

		// File > New > MICROS, NANOS and PICOS: each a table with its one central unit, under the
		// system's name.
		[Fact]
		public void NewMakesAnInstallationWithItsCentralUnit()
		{
			FormMain main = Main();
			List<string> made = new List<string>();
			foreach (string handler in new[] { "mICROSToolStripMenuItem_Click", "dOIPToolStripMenuItem_Click", "PicosToolStripMenuItem_Click" })
			{
				Click(main, handler);
				Assert.Equal(1, Table.centrales.Count);
				made.Add(main.Text.Substring(main.Text.LastIndexOf(' ') + 1) + " " + Table.centrales.Values[0].mType + " " + main.TDSSystem);
			}
			Assert.Equal(new[] { "MICROS.nbt 3 3", "NANOS.nbt 5 5", "PICOS.nbt 6 6" }, made);
		}

		// SaveNBT, then OpenFile on the same path, as Save As and File > Open do: the same
		// installation, under that path, read from the program's data folder.
		[Fact]
		public void SavedInstallationOpensTheSame()
		{
			string file = Installation.NewFolder() + "house.nbt";
			FormMain main = Main();
			DoipTableManager.Instance.DoipTable = Installation.Sample();
			Table.centrales.Values[0].mName = "Villa";
			List<string> rooms = new List<string>();
			foreach (Room room in Table.rooms.Values)
			{
				rooms.Add(room.Name);
			}
			Call(main, "SaveNBT", file);
			Call(main, "NewNBT", 6);
			Call(main, "OpenFile", file, true);
			Assert.Equal(3, main.TDSSystem);
			Assert.EndsWith(" - " + file, main.Text);
			Assert.Equal("Villa", Table.centrales.Values[0].mName);
			Assert.Contains("Kitchen", rooms);
			foreach (Room room in Table.rooms.Values)
			{
				rooms.Remove(room.Name);
			}
			Assert.Empty(rooms);
			Assert.Equal("Evening", Table.localmoods.Values[0].Name);
			Assert.Equal("Ann", Table.users.Users[0].Name);
		}

		// The start dialog's "Open an installation...", a saved file opened in the file
		// dialog: the start dialog ends, the main window is usable with the file open.
		[Fact]
		public void StartDialogOpenEndsItWithTheFileOpen()
		{
			string file = Installation.Save(Installation.Sample());
			bool ended = false;
			bool enabled = false;
			string title = null;
			Thread thread = new Thread(() =>
			{
				FormMain main = Main();
				main.Show();
				FormOpen start = new FormOpen(main);
				Field<OpenFileDialog>(main, "DlgOpen").FileName = file;
				int ticks = 0;
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form != main && form != start && form.Visible)
						{
							form.AcceptButton.PerformClick();
							break;
						}
					}
					if (++ticks == 100)
					{
						start.Close();
					}
				};
				start.Shown += (sender, e) => start.BeginInvoke(new Action(Installation.Get<Button>(start, "btnOpen").PerformClick));
				timer.Start();
				start.ShowDialog();
				ended = ticks < 100;
				timer.Stop();
				enabled = main.Enabled;
				title = main.Text;
				main.Dispose();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			Assert.True(ended);
			Assert.True(enabled);
			Assert.EndsWith(" - " + file, title);
			Assert.Contains(Table.rooms.Values, room => room.Name == "Kitchen");
		}

		// The GUI icons of the program's folder, joined with backslashes as ReadGuiIcons joins it:
		// each icon with both its state files is taken.
		[Fact]
		public void GuiIconsOfTheProgramFolderAreRead()
		{
			string folder = Installation.NewFolder();
			string lights = folder + "GUI Icons" + Path.DirectorySeparatorChar + "Cyladex" + Path.DirectorySeparatorChar + "Lights" + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(lights);
			using (Bitmap blank = new Bitmap(16, 16))
			{
				blank.Save(lights + "Lamp-S-on.gif", ImageFormat.Gif);
				blank.Save(lights + "Lamp-S-off.gif", ImageFormat.Gif);
				blank.Save(lights + "Spot-S-on.gif", ImageFormat.Gif);
			}
			FormMain main = new FormMain();
			Field<Thread>(main, "GuiThread").Join();
			main.mGuiIcons.Clear();
			Call(main, "readGuiIconsFolder", folder.TrimEnd(Path.DirectorySeparatorChar) + "\\GUI Icons\\Cyladex", true);
			List<string> read = new List<string>();
			foreach (GuiIcon icon in main.mGuiIcons.Values)
			{
				read.Add(icon.mName + " " + icon.mIcon);
			}
			Assert.Equal(new[] { "Lamp-S 1" }, read);
		}
	}
}
