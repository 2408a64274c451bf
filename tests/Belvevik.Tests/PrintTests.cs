using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;
using be.cyladex.belvevik.forms;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;
using PrintPrimitives;
using Xunit;

namespace Belvevik.Tests
{
	public class PrintTests
	{
		private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		// File ▸ Print as FormMain opens it: the dialog's lists ticked, its engine prepared as
		// Preview and Print do. The dialog reads only the main window's file name.
		private static PrintEngine PrepareEngine(params int[] lists)
		{
			FormMain main = (FormMain)FormatterServices.GetUninitializedObject(typeof(FormMain));
			GC.SuppressFinalize(main);
			main.mFilename = "home.nbt";
			using (FormPrint form = new FormPrint(main))
			{
				CheckedListBox clbLists = (CheckedListBox)typeof(FormPrint).GetField("clbLists", ANY).GetValue(form);
				for (int i = 0; i < clbLists.Items.Count; i++)
				{
					clbLists.SetItemChecked(i, lists.Contains(((CmbObject)clbLists.Items[i]).Index));
				}
				return (PrintEngine)typeof(FormPrint).GetMethod("PrepareEngine", ANY).Invoke(form, null);
			}
		}

		// The engine's own page rendering, page after page onto a bitmap of a printer page
		// (1/100 inch) with the given margins, as the print document calls it. Returns the pages.
		private static List<Bitmap> Render(PrintEngine engine, Rectangle margins)
		{
			MethodInfo begin = typeof(PrintEngine).GetMethod("Document_BeginPrint", ANY);
			MethodInfo page = typeof(PrintEngine).GetMethod("Document_PrintPage", ANY);
			begin.Invoke(engine, new object[] { null, new PrintEventArgs() });
			List<Bitmap> pages = new List<Bitmap>();
			PrintPageEventArgs args;
			do
			{
				Bitmap bitmap = new Bitmap(margins.Right + 100, margins.Bottom + 100);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.White);
					graphics.PageUnit = GraphicsUnit.Display;
					args = new PrintPageEventArgs(graphics, margins, new Rectangle(0, 0, bitmap.Width, bitmap.Height), null);
					page.Invoke(engine, new object[] { null, args });
				}
				pages.Add(bitmap);
				Assert.True(pages.Count < 50, "the pages do not end");
			}
			while (args.HasMorePages);
			return pages;
		}

		// The lines of each laid-out page.
		private static List<List<IPrintPrimitive>> LaidOut(PrintEngine engine)
		{
			return (List<List<IPrintPrimitive>>)typeof(PrintEngine).GetField("mPages", ANY).GetValue(engine);
		}

		private static TextPrimitive[] Columns(IPrintPrimitive line)
		{
			return (TextPrimitive[])line.GetType().GetField("mColumns", ANY).GetValue(line);
		}

		// The texts of each laid-out page, a line's columns joined by "|".
		private static List<List<string>> Texts(PrintEngine engine)
		{
			return LaidOut(engine).Select(page => page.Select(Text).ToList()).ToList();
		}

		private static string Text(IPrintPrimitive line)
		{
			TextPrimitive text = line as TextPrimitive;
			if (text != null)
			{
				return text.Text;
			}
			return string.Join("|", Columns(line).Select(column => column.Text));
		}

		private static bool Inked(Bitmap page, int top, int bottom)
		{
			for (int y = top; y < bottom; y += 2)
			{
				for (int x = 0; x < page.Width; x += 2)
				{
					if (page.GetPixel(x, y).R < 128)
					{
						return true;
					}
				}
			}
			return false;
		}

		// Rooms, relays and timed functions chosen: each list begins a page of its own, every page has the file name framed on top, its lines and its number at the
		// bottom, and the lists hold the installation's rooms, relays and functions.
		[Fact]
		public void TheChosenListsArePrintedEachOnPagesOfTheirOwn()
		{
			Installation.Sample();
			PrintEngine engine = PrepareEngine(101, 1, 5);
			List<Bitmap> pages = Render(engine, new Rectangle(100, 100, 650, 900));
			List<List<string>> texts = Texts(engine);

			Assert.Equal(3, pages.Count);
			Assert.Equal("3", engine.ReplaceTokens("[PAGES]"));
			foreach (Bitmap page in pages)
			{
				Assert.True(Inked(page, 100, 140), "no framed file name");
				Assert.True(Inked(page, 140, 300), "no lines");
				Assert.True(Inked(page, 960, 1000), "no page number");
				Assert.False(Inked(page, 0, 95), "drawn above the margin");
			}
			Assert.Equal(new[] { "Kitchen", "Hall" }, texts[0].Where(line => line.Contains("|")).Select(line => line.Split('|')[1]));
			Assert.Equal(8, texts[1].Count(line => line.StartsWith("1 ")));
			Assert.Contains("1 1 Lamp|", texts[1]);
			Assert.Contains(texts[2], line => line.Contains("Stairs"));
		}

		// On a short page the relays go over several pages: a relay's lines stay together on one
		// page, no page holds more than fits between header and footer, and no line is lost or
		// out of order.
		[Fact]
		public void AListLongerThanAPageGoesOnWithoutSplittingAnItem()
		{
			Installation.Sample();
			PrintEngine whole = PrepareEngine(1);
			Render(whole, new Rectangle(100, 100, 650, 900));
			List<string> lines = Texts(whole).Single();

			PrintEngine engine = PrepareEngine(1);
			Rectangle shortPage = new Rectangle(100, 100, 650, 260);
			List<Bitmap> pages = Render(engine, shortPage);
			List<List<string>> texts = Texts(engine);

			Assert.True(pages.Count > 2);
			Assert.Equal(lines, texts.SelectMany(page => page));
			List<List<IPrintPrimitive>> laidOut = LaidOut(engine);
			using (Graphics graphics = Graphics.FromImage(pages[0]))
			{
				graphics.PageUnit = GraphicsUnit.Display;
				float header = new Font("Arial", 14f, FontStyle.Bold).GetHeight() + 26;
				float footer = new TextPrimitive("", 1, 3).CalculateHeight(engine, graphics) + 10;
				for (int i = 0; i < texts.Count; i++)
				{
					// The blank line that closes an item may hang below; it prints nothing.
					int drawn = texts[i].FindLastIndex(text => text != "") + 1;
					float height = laidOut[i].Take(drawn).Sum(line => line.CalculateHeight(engine, graphics));
					Assert.True(height <= shortPage.Height - header - footer + 0.01f, "page " + (i + 1) + " runs over its footer");
					// Each page begins with a relay: the item that did not fit moved whole.
					Assert.StartsWith("1 ", texts[i][0]);
				}
			}
		}

		// Input interfaces: each push button prints its number with its short and long press
		// functions; an input that a pulse counter took over prints its sensor zone and name in
		// the button's place.
		[Fact]
		public void AnInputInterfacePrintsItsButtonsAndTheSensorOnAnInput()
		{
			DoipTable table = Installation.Sample();
			InputInterface hall = table.CreateInterface((int)Interfaces.GEN_I8DI_PB, table.centrales[1]);
			hall.Name = "Hall buttons";
			table.iinterfaces.Add(hall.Address.GetHashCode(), hall);
			hall.mButtons[1].SetLFncSet(new TTFncSet(1, table.ointerfaces.Values[0].mRelays[0].Load, 1, 1, 0, 0));
			TTSensor meter = new TTSensor("Hall meter", 1, (short)hall.GetSensNumberForIndex(2));
			meter.SetType(9);
			table.sensors.Add(meter.GetHashCode(), meter);
			hall.AddSensor(meter, 2);

			PrintEngine engine = PrepareEngine(100);
			Render(engine, new Rectangle(100, 100, 650, 900));
			List<string> page = Texts(engine).Single(lines => lines[0].EndsWith("|Hall buttons"));

			int second = page.IndexOf("#46592 2|");
			Assert.Equal("#20628#2278|1 01 Lamp", page[second + 2]);
			Assert.DoesNotContain("#46592 3|", page);
			int sensor = page.IndexOf("#4858#1966" + TTSensor.getZoneAdres(meter.GetHashCode(), table) + "#2278|Hall meter");
			Assert.InRange(sensor, second, page.IndexOf("#46592 4|"));
			Assert.Equal(7, page.Count(line => line.StartsWith("#46592 ")));
		}

		// An AV interface prints each device of an output on one line: "Brand", its brand, "Type",
		// its type, each text whole, left to right and within the page.
		[Fact]
		public void AnAvDevicePrintsItsBrandAndTypeSideBySideWithinThePage()
		{
			DoipTable table = Installation.Sample();
			AlbeNorInterface av = Installation.AddAvInterface(table);
			av.mIRtable.mOutputs[2].mDevices.Add(new TTSerialDevice("Lysa", "TV-2"));

			PrintEngine engine = PrepareEngine(100);
			Rectangle bounds = new Rectangle(100, 100, 650, 900);
			Render(engine, bounds);
			IPrintPrimitive line = LaidOut(engine).SelectMany(page => page).Single(primitive => Text(primitive) == "Brand|Lysa|Type|TV-2");
			float right = bounds.Left;
			foreach (TextPrimitive column in Columns(line))
			{
				using (Bitmap bitmap = new Bitmap(bounds.Right + 100, 300))
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.White);
					graphics.PageUnit = GraphicsUnit.Display;
					column.Draw(engine, 100, graphics, bounds);
					List<int> inked = Enumerable.Range(0, bitmap.Width).Where(x => Enumerable.Range(100, 40).Any(y => bitmap.GetPixel(x, y).R < 128)).ToList();
					Assert.True(inked.Min() > right, column.Text + " overlaps the text before it");
					right = inked.Max();
				}
			}
			Assert.True(right < bounds.Right, "the type runs off the page");
		}

		// Help ▸ Documentation opens each document in a window titled by it, and the documents
		// that the Docs resources name are in the program's Documentation folder (Mono's WebBrowser
		// has no engine here, so the window stays blank); About names the program's version.
		[Fact]
		public void HelpOpensTheProgramsDocumentsAndAbout()
		{
			FormMain main = (FormMain)FormatterServices.GetUninitializedObject(typeof(FormMain));
			GC.SuppressFinalize(main);
			List<string> titles = new List<string>();
			foreach (string item in new[] { "technicalHandbook", "dataSheets", "releaseNotes" })
			{
				typeof(FormMain).GetMethod(item + "ToolStripMenuItem_Click", ANY).Invoke(main, new object[] { null, EventArgs.Empty });
				using (FormDocumentation form = Application.OpenForms.OfType<FormDocumentation>().Single())
				{
					titles.Add(form.Text);
					form.Close();
				}
			}
			Assert.Equal(new[] { "BELVEVIK SUITE Technical handbook", "BELVEVIK SUITE Data sheets", "BELVEVIK SUITE Support & Troubleshooting" }, titles);
			ResourceManager docs = new ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(BelvevikNames).Assembly);
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documentation");
			foreach (string document in new[] { "Tech_HBook", "Data_Sheets", "Release_Notes" })
			{
				Assert.True(File.Exists(Path.Combine(folder, docs.GetString(document))), document);
			}
			using (AboutBox about = new AboutBox())
			{
				Assert.Contains(about.Controls.Cast<Control>(), control => control.Text == "Version " + typeof(FormMain).Assembly.GetName().Version);
			}
		}
	}
}
