using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Imaging;
using be.cyladex.belvevik.forms;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.guitable.guilibrary;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using Xunit;

namespace Belvevik.Tests
{
	// The GUI designer of the main window (GUISOFT), its dialogs, the GUI files and the
	// licences, driven through FormMain's own handlers on a window thread.
	public class GuiTests
	{
		private const BindingFlags PRIVATE = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, PRIVATE).GetValue(owner);
		}

		private static void Handler(object owner, string name, object sender = null)
		{
			owner.GetType().GetMethod(name, PRIVATE).Invoke(owner, new object[] { sender ?? owner, EventArgs.Empty });
		}

		private static Control Find(Control parent, Func<Control, bool> match)
		{
			foreach (Control child in parent.Controls)
			{
				Control found = match(child) ? child : Find(child, match);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static void Click(Form form, string text)
		{
			((Button)Find(form, c => c is Button && c.Text.Replace("&", "") == text)).PerformClick();
		}

		// Runs a job on a window thread; each dialog it opens is handed once to answer, which
		// fills it in and ends it. Returns the types of the dialogs in the order they came.
		private static List<string> Answering(Action job, Action<Form> answer)
		{
			List<string> dialogs = new List<string>();
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				HashSet<Form> answered = new HashSet<Form>();
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (form.Modal && form.Visible && answered.Add(form))
						{
							dialogs.Add(form.GetType().Name);
							try
							{
								answer(form);
							}
							catch (Exception error)
							{
								failure = failure ?? error;
								form.Close();
							}
						}
					}
				};
				timer.Start();
				try
				{
					job();
				}
				catch (Exception error)
				{
					failure = failure ?? error;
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
			return dialogs;
		}

		private static bool IsMessageBox(Form form)
		{
			return form.GetType().Name == "MessageBoxForm";
		}

		// The main window on the sample installation. Its icon library is what ReadGuiIcons reads
		// from <exe>/GUI Icons, which the tests' host has not: the default icons, each blank.
		private static FormMain Main()
		{
			FormMain main = new FormMain();
			Field<Thread>(main, "GuiThread").Join();
			DoipTableManager.Instance.DoipTable = Installation.Sample();
			SortedList<string, GuiIcon> library = main.mGuiIcons;
			string[] files = { "Lights/SpotLight001-S-on", "Devices/WallSocket001-S-on", "Moods/Mood001-S-on", "Motors/SunShade001-S-opening", "Sensors/Thermostat008-S-on", "Audio/Speaker007-S-on", "Urls/Camera001-S-on", "Motors/Motor001-S-on", "Urls/Camera002-S-on" };
			int[] kinds = { 1, 2, 3, 4, 5, 6, 7, 4, 7 };
			for (int i = 0; i < files.Length; i++)
			{
				string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "GUI Icons", "Cyladex", files[i] + ".gif");
				string name = Path.GetFileName(files[i]);
				library[path] = new GuiIcon(path, name.Substring(0, name.LastIndexOf('-')), new Bitmap(16, 16), kinds[i], true, i == 3, false);
			}
			return main;
		}

		// GUISOFT on an installation without a GUI: yes to make one, a PC or tablet GUI (the
		// licence note only informs), with a second page. Returns the dialogs that came.
		private static List<string> NewGui(FormMain main)
		{
			return Answering(() => Handler(main, "tsbGuisoft_Click"), form =>
			{
				if (form is FormNewGui)
				{
					((RadioButton)form.Controls.Find("rdbPcGUI", true)[0]).Checked = true;
					form.AcceptButton.PerformClick();
				}
				else if (form is FormGui)
				{
					Click(form, "Add");
					Click(form, "OK");
				}
				else
				{
					form.DialogResult = DialogResult.OK;
				}
			});
		}

		// The designer on the sample installation with a new GUI, its first page shown.
		private static FormMain Designer()
		{
			FormMain main = null;
			Answering(() => main = Main(), form => form.Close());
			NewGui(main);
			return main;
		}

		// As lsvGuiRoomItems_ItemDrag and IconButton_MouseDown start a drag and pnlGUI takes the
		// drop: the button lands with its top left corner at the point of the page.
		private static void Drop(FormMain main, GuiButton button, Point onPage, DragDropEffects effect)
		{
			RasteredImagePanel page = main.pnlGUI;
			Point screen = page.PointToScreen(onPage);
			main.panel_DragDrop(page, new DragEventArgs(new DataObject(button), 0, screen.X, screen.Y, effect, effect));
		}

		private static List<GuiButton> RoomItems(FormMain main, int room)
		{
			ComboBox rooms = Field<ComboBox>(main, "cmbRooms");
			return ((GuiRoom)rooms.Items[room]).Items;
		}

		private static GuiPage Page(FormMain main, int index)
		{
			return main.GetActiveGui().mPages[index];
		}

		[Fact]
		public void GuisoftMakesTheFirstGuiWithItsPages()
		{
			FormMain main = null;
			Answering(() => main = Main(), form => form.Close());
			List<string> dialogs = NewGui(main);

			// Asked to make one, then the type, the licence note, and the GUI's properties.
			Assert.Equal(new[] { "MessageBoxForm", "FormNewGui", "MessageBoxForm", "FormGui" }, dialogs);
			DoipGuiTable gui = Assert.Single(DoipTableManager.Instance.DoipTable.guis.Values);
			Assert.Same(gui, main.GetActiveGui());
			Assert.Equal(15100, gui.TDS);
			Assert.Equal("New GUI 1", gui.GetName());
			Assert.Equal(new[] { 1, 2 }, gui.mPages.Select(page => page.GetIndex()));
			// The rooms of the installation offer their items.
			ComboBox rooms = Field<ComboBox>(main, "cmbRooms");
			Assert.Equal(new[] { "Kitchen", "Hall" }, rooms.Items.Cast<GuiRoom>().Select(room => room.ToString()));
		}

		// A doorphone screen's GUI (TDS 15105) offers each room the video doorphone when the
		// library holds its icon; without that icon the rooms are built without it.
		[Fact]
		public void DoorphoneGuiOffersTheDoorphoneOnlyWithItsIcon()
		{
			FormMain main = null;
			Answering(() => main = Main(), form => form.Close());
			Answering(() => Handler(main, "tsbGuisoft_Click"), form =>
			{
				if (form is FormNewGui)
				{
					((RadioButton)form.Controls.Find("rdbTDS15105", true)[0]).Checked = true;
					form.AcceptButton.PerformClick();
				}
				else if (form is FormGui)
				{
					Click(form, "OK");
				}
				else
				{
					form.DialogResult = DialogResult.OK;
				}
			});
			Assert.Equal("Video Doorphone", RoomItems(main, 0).Last().Text);

			main.mGuiIcons.Remove(main.mGuiIcons.Keys.Single(key => key.EndsWith("Camera002-S-on.gif")));
			Answering(() => main.GetType().GetMethod("BuildGuiRoomList", PRIVATE).Invoke(main, null), form => form.Close());
			Assert.DoesNotContain(RoomItems(main, 0), button => button.Text == "Video Doorphone");
		}

		[Fact]
		public void ButtonsDroppedOnThePageLandInTheGui()
		{
			FormMain main = Designer();
			List<GuiButton> kitchen = RoomItems(main, 0);
			Answering(() =>
			{
				Drop(main, kitchen[0], new Point(100, 100), DragDropEffects.Copy);
				Drop(main, kitchen[1], new Point(100, 200), DragDropEffects.Copy);
				Drop(main, kitchen[2], new Point(300, 100), DragDropEffects.Copy);
			}, form => form.Close());

			List<GuiButton> placed = Page(main, 0).mItems;
			Assert.Equal(new[] { "Lamp", "Evening", "Blind" }, placed.Select(button => button.Text));
			// Copies of the room's items, with their addresses.
			Assert.DoesNotContain(kitchen[0], placed);
			Assert.True(placed[0].mFncSet.AddresEquals(1, kitchen[0].mFncSet.mFnc, kitchen[0].mFncSet.Load));
			Assert.Equal(new[] { new Point(100, 100), new Point(100, 200), new Point(300, 100) }, placed.Select(button => button.Location));
			Assert.Empty(Page(main, 1).mItems);

			// Moved on the page, the blind stays the same button in the same place of the list.
			GuiButton blind = placed[2];
			Answering(() => Drop(main, blind, new Point(400, 300), DragDropEffects.Move), form => form.Close());
			Assert.Same(blind, Page(main, 0).mItems[2]);
			Assert.Equal(new Point(400, 300), blind.Location);
		}

		[Fact]
		public void DropOffThePageIsRefusedAndAMoveOffItRemovesTheButton()
		{
			FormMain main = Designer();
			RasteredImagePanel panel = main.pnlGUI;
			GuiButton lamp = RoomItems(main, 0)[0];
			Answering(() =>
			{
				Drop(main, lamp, new Point(panel.Width - 4, 10), DragDropEffects.Copy);
				Drop(main, lamp, new Point(-10, 10), DragDropEffects.Copy);
			}, form => form.Close());
			Assert.Empty(Page(main, 0).mItems);

			Answering(() =>
			{
				Drop(main, lamp, new Point(10, 10), DragDropEffects.Copy);
				GuiButton placed = Page(main, 0).mItems[0];
				main.IconButton_MouseDown(placed, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
				Drop(main, placed, new Point(10, panel.Height), DragDropEffects.Move);
			}, form => form.Close());
			Assert.Empty(Page(main, 0).mItems);
			Assert.Empty(panel.Controls.OfType<GuiButton>());
		}

		[Fact]
		public void EditedItemTakesItsTextSizeAndImage()
		{
			FormMain main = Designer();
			GuiButton lamp = null;
			Answering(() =>
			{
				Drop(main, RoomItems(main, 0)[0], new Point(100, 100), DragDropEffects.Copy);
				lamp = Page(main, 0).mItems[0];
				main.IconButton_MouseDown(lamp, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
				Handler(main, "tsmEditGuiItem_Click");
			}, form =>
			{
				((TextBox)Find(form, c => c is TextBox && c.Text == "Lamp")).Text = "Ceiling lamp";
				Field<NumericUpDown>(form, "nudWidth").Value = 48;
				Field<NumericUpDown>(form, "nudHeight").Value = 40;
				Click(form, "OK");
			});
			Assert.Equal("Ceiling lamp", lamp.Text);
			Assert.Equal(new Size(48, 40), lamp.Size);

			// Change image: a picture of the icon library, chosen by its kind.
			Answering(() => Handler(main, "changeImageToolStripMenuItem_Click"), form =>
			{
				ComboBox kinds = (ComboBox)Find(form, c => c is ComboBox);
				kinds.SelectedIndex = 1;
				ListView icons = (ListView)Find(form, c => c is ListView);
				icons.Items[0].Selected = true;
				Click(form, "OK");
			});
			Assert.Equal("WallSocket001-S-on.gif", lamp.GetImageNameForNbt());
			Assert.True(lamp.mShowImage);
		}

		[Fact]
		public void DeletedItemLeavesThePage()
		{
			FormMain main = Designer();
			List<GuiButton> kitchen = RoomItems(main, 0);
			List<string> dialogs = Answering(() =>
			{
				Drop(main, kitchen[0], new Point(100, 100), DragDropEffects.Copy);
				Drop(main, kitchen[1], new Point(100, 200), DragDropEffects.Copy);
				GuiButton evening = Page(main, 0).mItems[1];
				main.IconButton_MouseDown(evening, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
				Handler(main, "tsmDeleteGuiItem_Click");
			}, form => form.DialogResult = DialogResult.OK);

			Assert.Equal(new[] { "MessageBoxForm" }, dialogs);
			Assert.Equal(new[] { "Lamp" }, Page(main, 0).mItems.Select(button => button.Text));
			RasteredImagePanel panel = main.pnlGUI;
			Assert.Equal(new[] { "Lamp" }, panel.Controls.OfType<GuiButton>().Select(button => button.Text));
		}

		[Fact]
		public void PageButtonShowsTheItemsOfItsPage()
		{
			FormMain main = Designer();
			List<RadioButton> pages = Field<List<RadioButton>>(main, "mPageButtons");
			RasteredImagePanel panel = main.pnlGUI;
			Answering(() =>
			{
				Drop(main, RoomItems(main, 0)[0], new Point(100, 100), DragDropEffects.Copy);
				Handler(main, "PageButton_Click", pages[1]);
			}, form => form.Close());
			Assert.Empty(panel.Controls.OfType<GuiButton>());

			Answering(() =>
			{
				Drop(main, RoomItems(main, 1)[0], new Point(200, 200), DragDropEffects.Copy);
				Handler(main, "PageButton_Click", pages[0]);
			}, form => form.Close());
			Assert.Equal(new[] { "Spots" }, Page(main, 1).mItems.Select(button => button.Text));
			Assert.Equal(new[] { "Lamp" }, panel.Controls.OfType<GuiButton>().Select(button => button.Text));
		}

		// IniWriter.WriteGui as the export calls it: <folder>/<name>_doip holds the pictures of the
		// buttons, gui.tmpl, and gui.nbt, the XML of the GUI with every byte inverted and three key
		// bytes after it.
		[Fact]
		public void WriteGuiWritesTheScreenFilesOfAGui()
		{
			DoipTable table = Installation.NewTable();
			TTRelay lamp = Installation.AddOutput(table, Interfaces.AURUS_TUN1).mRelays[0];
			string picture = Path.Combine(Installation.NewFolder(), "Lamp-on.png");
			new Bitmap(8, 8).Save(picture, ImageFormat.Png);
			DoipGuiTable gui = new DoipGuiTable();
			gui.TDS = 15100;
			gui.SetName("Hall panel");
			gui.mPath = Installation.NewFolder().TrimEnd(Path.DirectorySeparatorChar);
			GuiPage page = new GuiPage("Ground floor", 1);
			gui.mPages.Add(page);
			GuiButton button = new GuiButton(new TTFncSet(1, lamp.Load, 1, 0, 0, 0), 1, "Lamp", "");
			button.SetImage(new GuiIcon(picture, "Lamp", new Bitmap(8, 8), 1, false, false, false));
			button.Location = new Point(40, 60);
			page.mItems.Add(button);
			table.AddGUI(gui);

			bool written = false;
			Assert.Empty(Answering(() => written = new IniWriter(Installation.NewFolder()).WriteGui(gui, 2, table), form => form.Close()));
			Assert.True(written);
			string folder = Path.Combine(gui.mPath, "Hall panel_doip");
			Assert.True(File.Exists(Path.Combine(folder, "Lamp-on.png")));
			Assert.True(File.Exists(Path.Combine(folder, "gui.tmpl")));
			byte[] nbt = File.ReadAllBytes(Path.Combine(folder, "gui.nbt"));
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(Encoding.Unicode.GetString(nbt.Take(nbt.Length - 3).Select(b => (byte)~b).ToArray()).TrimStart('\uFEFF'));
			Assert.Equal("Hall panel", xml.DocumentElement.GetAttribute("NAME"));
			Assert.Equal("Ground floor", ((XmlElement)xml.SelectSingleNode("//PAGE")).GetAttribute("NAME"));
			XmlElement item = (XmlElement)xml.SelectSingleNode("//PAGE/button/item");
			Assert.Equal(new[] { "Lamp", "40", "60", "1", lamp.Load.ToString(), "bitmapImages\\Lamp-on.png" },
				new[] { "text", "x", "y", "fnc", "ld", "img" }.Select(item.GetAttribute));
		}

		// gui.tmpl beside gui.nbt holds the same XML in plain text, readable as XML.
		[Fact]
		public void GuiTemplateIsTheXmlOfTheGui()
		{
			DoipTable table = Installation.NewTable();
			DoipGuiTable gui = new DoipGuiTable();
			gui.TDS = 15100;
			gui.SetName("Hall panel");
			gui.mPath = Installation.NewFolder().TrimEnd(Path.DirectorySeparatorChar);
			gui.mPages.Add(new GuiPage("Ground floor", 1));
			table.AddGUI(gui);

			Assert.Empty(Answering(() => new IniWriter(Installation.NewFolder()).WriteGui(gui, 2, table), form => form.Close()));
			XmlDocument xml = new XmlDocument();
			xml.Load(Path.Combine(gui.mPath, "Hall panel_doip", "gui.tmpl"));
			Assert.Equal("Hall panel", xml.DocumentElement.GetAttribute("NAME"));
			Assert.Equal("Ground floor", ((XmlElement)xml.SelectSingleNode("//PAGE")).GetAttribute("NAME"));
		}

		// Written for the central unit a second time, a GUI's file in unlocked.nbt is replaced by
		// the new one.
		[Fact]
		public void GuiWrittenAgainForTheCentralUnitReplacesItsFile()
		{
			DoipTable table = Installation.NewTable();
			DoipGuiTable gui = new DoipGuiTable();
			gui.TDS = DoipGuiTable.TDS_SW5;
			gui.SetName("Hall panel");
			gui.mPages.Add(new GuiPage("Ground floor", 1));
			table.AddGUI(gui);
			string data = Installation.NewFolder();
			IniWriter writer = new IniWriter(data);

			Assert.Empty(Answering(() => writer.WriteGui(gui, 3, table), form => form.Close()));
			gui.mPages[0].mName = "First floor";
			Assert.Empty(Answering(() => writer.WriteGui(gui, 3, table), form => form.Close()));
			Assert.Equal(File.ReadAllBytes(Path.Combine(data, "Hall panel_doip", "gui.nbt")),
				File.ReadAllBytes(Path.Combine(data, "unlocked.nbt", "doip_Hall panel.nbt")));
		}

		// Communication > Create the GUI files: no licence covers the GUI, so it is made only when
		// the user says it is for testing; the files land in <folder>/<GUI name>_doip.
		[Fact]
		public void UnlicensedGuiFilesAreMadeOnlyForTesting()
		{
			FormMain main = Designer();
			DoipGuiTable gui = main.GetActiveGui();
			gui.mPath = Installation.NewFolder().TrimEnd(Path.DirectorySeparatorChar);
			string files = Path.Combine(gui.mPath, "New GUI 1_doip");

			List<string> refused = Answering(() => Handler(main, "createGUIFilesforActiveGUIToolStripMenuItem_Click"), form =>
			{
				if (IsMessageBox(form))
				{
					form.DialogResult = DialogResult.Yes;
				}
				else
				{
					Click(form, "Cancel");
				}
			});
			Assert.Equal(new[] { "MessageBoxForm", "FormTestLic" }, refused);
			Assert.False(Directory.Exists(files));

			int boxes = 0;
			List<string> dialogs = Answering(() => Handler(main, "createGUIFilesforActiveGUIToolStripMenuItem_Click"), form =>
			{
				if (form is FormTestLic)
				{
					((CheckBox)Find(form, c => c is CheckBox)).Checked = true;
					Click(form, "OK");
				}
				else if (IsMessageBox(form))
				{
					// for testing: yes; open the folder: no
					form.DialogResult = boxes++ == 0 ? DialogResult.Yes : DialogResult.No;
				}
				else
				{
					Click(form, "OK");
				}
			});
			Assert.Equal(new[] { "MessageBoxForm", "FormTestLic", "DialogForm", "MessageBoxForm" }, dialogs);
			Assert.True(File.Exists(Path.Combine(files, "gui.nbt")));
		}
		// Extra > GUI licences > Import: the licence of an activation file counts only when its
		// own check accepts it; this one is refused, and the installation gets no licence.
		[Fact]
		public void ImportedLicenceFileIsRefusedByItsCheck()
		{
			FormMain main = null;
			Answering(() => main = Main(), form => form.Close());
			string file = Path.Combine(Installation.NewFolder(), "panel.act");
			File.WriteAllLines(file, new[] { "TDS15100,15100-ABC123,12345678", "MEUCIQD0c2lnbmF0dXJl" });
			List<string> dialogs = Answering(() => Handler(main, "GuiLicensestoolStripMenuItem_Click"), form =>
			{
				if (form is FormLicentie)
				{
					form.BeginInvoke(new Action(() =>
					{
						Click(form, "Import...");
						Click(form, "OK");
					}));
				}
				else if (IsMessageBox(form))
				{
					form.DialogResult = DialogResult.OK;
				}
				else
				{
					Find(form, c => c is ComboBox && c.Visible && !(c.Parent is ToolStrip) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					Click(form, "Open");
				}
			});
			Assert.Equal(new[] { "FormLicentie", "DialogForm", "MessageBoxForm" }, dialogs);
			Assert.Empty(DoipTableManager.Instance.DoipTable.licenties);
			Assert.Equal("", DoipTableManager.Instance.DoipTable.centrales[1].mSerialNr);
		}

		// File > Import GUI images (gif) > Lights: a picture that can't be put in the icon library
		// (its folder can't be made: a file stands in its place) is told to the user.
		[Fact]
		public void GuiImageNotAddedToTheLibraryIsReported()
		{
			FormMain main = null;
			Answering(() => main = Main(), form => form.Close());
			string pictures = Installation.NewFolder();
			new Bitmap(8, 8).Save(pictures + "Lamp-on.gif", ImageFormat.Gif);
			new Bitmap(8, 8).Save(pictures + "Lamp-off.gif", ImageFormat.Gif);
			string settings = Installation.NewFolder();
			Directory.CreateDirectory(settings + "BELVEVIK");
			File.WriteAllText(Path.Combine(settings, "BELVEVIK", "GUI Icons"), "");
			string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			List<string> messages = new List<string>();
			List<string> dialogs;
			try
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings);
				Assert.StartsWith(settings, GuiImageLibrary.GetLibraryPathForIcon("Lights"));
				dialogs = Answering(() => Handler(main, "lightsToolStripMenuItem_Click"), form =>
				{
					if (IsMessageBox(form))
					{
						messages.Add(Installation.MessageOf(form));
						form.DialogResult = DialogResult.OK;
					}
					else
					{
						Find(form, c => c is ComboBox && c.Visible && !(c.Parent is ToolStrip) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = pictures + "Lamp-on.gif";
						Click(form, "Open");
					}
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			}
			Assert.Equal(new[] { "DialogForm", "MessageBoxForm" }, dialogs);
			Assert.Equal(new[] { "The file could not be read." }, messages);
		}
	}
}
