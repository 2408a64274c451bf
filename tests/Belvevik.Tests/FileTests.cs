/*
 * Round-trip tests of the installation file: each test builds a DoipTable (the sample or a new
 * one), changes one part, writes it with Installation.Save and reads it back with
 * Installation.Open, an nbtLezer or an IniReader. Parts are compared as strings projected from
 * both tables, because the opened table holds new objects. Open reports problems in a list of
 * messages, and success is expected to leave that list empty. Message boxes the reader raises are
 * answered and collected by Installation.AnsweringMessageBoxes, so a refused file shows up as
 * returned text rather than a blocked test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.users;
using NBTTABLE;
using Xunit;

namespace Belvevik.Tests
{
	// Save (IniWriter.WriteToDisk) and Open (nbtLezer) of the installation file.
	public class FileTests
	{
		/// <summary>
		/// Turns a sequence of function sets into one comparable string by joining their NBT
		/// strings with "|"; an empty sequence gives "".
		/// </summary>
		private static string Sets(IEnumerable<TTFncSet> sets)
		{
			return string.Join("|", sets.Select(set => set.GetNbtString()));
		}

		/// <summary>
		/// Flattens an output interface into one line: kind, name and address, then the relays,
		/// dimmers and motors in that order, each as load, name, room and icon. A device that is
		/// not a TTScreenDevice makes the cast throw InvalidCastException.
		/// </summary>
		private static string Outputs(OutputInterface output)
		{
			IEnumerable<TTDevice> devices = output.mRelays.Values.Cast<TTDevice>().Concat(output.mDimmers.Values).Concat(output.mMotors.Values);
			return output.GetKind() + " " + output.Name + " " + output.Address + ": "
				+ string.Join(", ", devices.Select(d => d.Load + " " + d.Name + " " + ((TTScreenDevice)d).Room + " " + ((TTScreenDevice)d).Icon));
		}

		[Fact]
		public void SavedInstallationOpensWithEveryPart()
		{
			DoipTable saved = Installation.Sample();
			List<string> messages;
			// Save returns the path of the written file, and Open reads that path back.
			DoipTable opened = Installation.Open(Installation.Save(saved), out messages);

			Assert.Empty(messages);
			Assert.NotNull(opened);
			// Assert.Equal on two sequences compares them element by element, so the order of the
			// collections must also survive the round trip, not only their contents.
			Assert.Equal(saved.centrales.Values.Select(c => c.mNr + c.mName + c.mType), opened.centrales.Values.Select(c => c.mNr + c.mName + c.mType));
			Assert.Equal(saved.rooms.Select(r => r.Key + r.Value.Name), opened.rooms.Select(r => r.Key + r.Value.Name));
			Assert.Equal(saved.ointerfaces.Values.Select(Outputs), opened.ointerfaces.Values.Select(Outputs));
			// Only the first button's function set is compared for each input interface; an
			// interface without buttons would throw here.
			Assert.Equal(saved.iinterfaces.Select(i => i.Key + " " + i.Value.GetKind() + " " + i.Value.Name + " " + i.Value.mButtons[0].getSFncSet().GetNbtString()),
				opened.iinterfaces.Select(i => i.Key + " " + i.Value.GetKind() + " " + i.Value.Name + " " + i.Value.mButtons[0].getSFncSet().GetNbtString()));

			Assert.Equal(saved.localmoods.Select(m => m.Key + m.Value.Name + m.Value.Room + Sets(m.Value.mOutput)),
				opened.localmoods.Select(m => m.Key + m.Value.Name + m.Value.Room + Sets(m.Value.mOutput)));
			Assert.Equal(saved.timedfncs.Select(f => f.Key + f.Value.Name + f.Value.mDelay + f.Value.Room + f.Value.mOutput.GetNbtString()),
				opened.timedfncs.Select(f => f.Key + f.Value.Name + f.Value.mDelay + f.Value.Room + f.Value.mOutput.GetNbtString()));
			Assert.Equal(saved.flags.Select(f => f.Key + f.Value.Name), opened.flags.Select(f => f.Key + f.Value.Name));
			// The light condition and the output are joined as two sets, so a swap between them
			// changes the string.
			Assert.Equal(saved.motionDetectors.Select(f => f.Key + f.Value.Name + f.Value.Delay + Sets(new[] { f.Value.LightCondition, f.Value.Output })),
				opened.motionDetectors.Select(f => f.Key + f.Value.Name + f.Value.Delay + Sets(new[] { f.Value.LightCondition, f.Value.Output })));
			Assert.Equal(saved.ifelsefncs.Select(f => f.Key + f.Value.Name + Sets(new[] { f.Value.mCondition, f.Value.mContrue, f.Value.mConfalse })),
				opened.ifelsefncs.Select(f => f.Key + f.Value.Name + Sets(new[] { f.Value.mCondition, f.Value.mContrue, f.Value.mConfalse })));

			Assert.Equal(saved.clocks.Select(c => c.Key + c.Value.Name + c.Value.Date + c.Value.ClockList + c.Value.mOutput.GetNbtString()),
				opened.clocks.Select(c => c.Key + c.Value.Name + c.Value.Date + c.Value.ClockList + c.Value.mOutput.GetNbtString()));
			// Each user is compared by id, name and the functions of its access rules, not by the
			// rest of each rule.
			Assert.Equal(saved.users.Users.Select(u => u.mId + u.Name + Sets(u.AccessRules.Select(r => r.Function))),
				opened.users.Users.Select(u => u.mId + u.Name + Sets(u.AccessRules.Select(r => r.Function))));
		}

		[Fact]
		public void ProtectedInstallationOpensOnlyWithItsPassword()
		{
			DoipTable table = Installation.Sample();
			table.glbVar.mPwdProtect = true;
			// The file is saved with the password "4711" because the table has password protection
			// switched on.
			string file = Installation.Save(table, "4711");

			List<string> messages;
			// Open tries each given password in turn and returns null when none of them opens the
			// file.
			Assert.Null(Installation.Open(file, out messages, "1234", "0000", "9999"));
			DoipTable opened = Installation.Open(file, out messages, "4711");
			Assert.NotNull(opened);
			// Checks that the opened table has real content: the name of the sample's first local
			// mood.
			Assert.Equal("Evening", opened.localmoods.Values[0].Name);
		}

		// A timed mood's delays stay with their outputs when an output before them is empty.
		[Fact]
		public void TimedMoodDelaysAfterAnEmptyOutputAreSaved()
		{
			DoipTable saved = Installation.Sample();
			TTFncSet lamp = saved.localmoods.Values[0].mOutput[0];
			// The free function address is asked for the same kind, 9, that the new mood is
			// created with.
			short moodNr = (short)saved.GetNextFunctionAdress(9);
			TTLocalMood hall = new TTLocalMood("Hall", moodNr, 9);
			hall.mOutput[0] = lamp.Clone();
			hall.mOutput[2] = lamp.Clone();
			// Outputs 0 and 2 hold a lamp and output 1 is empty, so the delays 5 and 40 belong to
			// the filled outputs.
			hall.mDelay = new[] { 5, 0, 40, 0, 0, 0, 0, 0, 0, 0 };
			saved.timedlmoods.Add(moodNr, hall);
			List<string> messages;
			DoipTable opened = Installation.Open(Installation.Save(saved), out messages);

			// The read mood keeps its delays in the order of its filled outputs: 5 then 40, not 5,
			// 0, 40.
			Assert.Equal(new[] { 5, 40 }, opened.timedlmoods[moodNr].mDelay.Take(2));
		}

		// A cloud identifier beyond the range of an int is read back as it was saved.
		[Fact]
		public void LargeCloudIdentifierIsReadBack()
		{
			DoipTable saved = Installation.Sample();
			// 3000000000 is larger than int.MaxValue (2147483647), so it only survives if it is
			// written and read as a long.
			saved.NbtMetaData.CloudIdentifier = 3000000000L;
			List<string> messages;
			DoipTable opened = Installation.Open(Installation.Save(saved), out messages);

			Assert.NotNull(opened);
			Assert.Equal(3000000000L, opened.NbtMetaData.CloudIdentifier);
		}

		[Fact]
		public void FileThatIsNoInstallationIsRefused()
		{
			string file = Installation.NewFolder() + "notes.nbt";
			File.WriteAllText(file, "Shopping list: bread, milk, a new lamp for the hall");
			nbtLezer lezer = new nbtLezer(Installation.NewFolder());
			// A text file is not recognised as a system, so CheckSystem returns 0, and the only
			// "version" found is the code of its first character, 'S'.
			Assert.Equal(0, lezer.CheckSystem(file));
			Assert.Equal(new[] { (int)'S' }, lezer.CheckFileVersion(file));

			DoipTable opened = null;
			// readTables reports the bad file in a message box rather than throwing; the box is
			// answered and its text is returned.
			List<string> messages = Installation.AnsweringMessageBoxes(() =>
				opened = lezer.readTables(file, null, Installation.Manager.CoolingSystemTypeService, Installation.Manager.HeatingSystemTypeService));
			Assert.Null(opened);
			Assert.Equal(new[] { "This is not an installation file." }, messages);
		}

		[Fact]
		public void SavedFileCarriesTheProgramVersionAndSystem()
		{
			string file = Installation.Save(Installation.NewTable());
			nbtLezer lezer = new nbtLezer(Installation.NewFolder());

			Assert.Equal(new[] { 3, 5, 0, 0 }, lezer.CheckFileVersion(file));
			Assert.Equal(3, lezer.CheckSystem(file));
		}

		// File > Export libraries packs the libraries of the shared folder; Import libraries puts
		// them back.
		[Fact]
		public void ExportedLibrariesComeBackOnImport()
		{
			// The settings file lies in the common application data folder under a name taken from
			// two string table entries.
			string settings = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
				+ StringTable.StringTable.Get(28766) + StringTable.StringTable.Get(28806);
			try
			{
				File.WriteAllText(settings, "language=en");
				string archive = Installation.NewFolder() + "BELVEVIK LIBRARY.zip";
				new IniWriter(Installation.NewFolder()).ExportSettings(archive);
				// The settings are overwritten after the export, so only a working import can
				// bring back "language=en".
				File.WriteAllText(settings, "language=nl");

				new IniReader(Installation.NewFolder()).ImportSettings(archive, Installation.NewTable());

				Assert.Equal("language=en", File.ReadAllText(settings));
			}
			finally
			{
				File.Delete(settings);
			}
		}

		// The Servus screen of an interface is saved with the installation in the form the reader
		// takes it back. (The archive picks the Servus files by names the shipped build hides, so
		// the file is read here from the data folder Save wrote it in.)
		[Fact]
		public void ServusScreenIsWrittenAsTheReaderReadsIt()
		{
			DoipTable table = Installation.Sample();
			int key = table.iinterfaces.Keys[0];
			Servus servus = new Servus();
			// Each value sits in its own slot, so a field read into the wrong place would fail the
			// asserts.
			servus.rooms.fnc[2] = 8;
			servus.rooms.load[2] = 1;
			servus.rooms.options[2] = 3;
			servus.icons[1, 0].fnc[4] = 1;
			servus.icons[1, 0].load[4] = 17;
			servus.icons[1, 0].mCen[4] = 1;
			servus.mSettings.Add(5, 40);
			table.servussen.Add(key, servus);
			// Save writes the Servus file into the data folder beside the installation file.
			string data = Path.GetDirectoryName(Installation.Save(table)) + "/data/";

			DoipTable opened = Installation.Sample();
			// The reader fills a fresh sample table, so whatever Servus data it holds afterwards
			// can only come from the file.
			Assert.Empty(Installation.AnsweringMessageBoxes(() => new IniReader(data).ReadServusV1(opened, data + "servus" + key + ".dat")));

			Servus read = opened.servussen[key];
			Assert.Equal(new[] { 8, 1, 3 }, new[] { read.rooms.fnc[2], read.rooms.load[2], read.rooms.options[2] });
			Assert.Equal(new[] { 1, 17, 1 }, new[] { read.icons[1, 0].fnc[4], read.icons[1, 0].load[4], read.icons[1, 0].mCen[4] });
			Assert.Equal(40, read.mSettings[5]);
		}

		// An installation with a Servus screen opens with it: the Servus file lies among the
		// interface files when the reader takes them. (The archive picks these files by names the
		// shipped build hides, so the .dat files Save wrote are put where Open unpacks.)
		[Fact]
		public void ServusScreenComesBackWhenTheInstallationOpens()
		{
			DoipTable table = Installation.Sample();
			int key = table.iinterfaces.Keys[0];
			Servus servus = new Servus();
			servus.rooms.fnc[2] = 8;
			table.servussen.Add(key, servus);
			string file = Installation.Save(table);
			string data = Installation.NewFolder();
			foreach (string dat in Directory.GetFiles(Path.GetDirectoryName(file) + "/data/", "*.dat"))
			{
				File.Copy(dat, data + Path.GetFileName(dat));
			}

			// The reader is built on the folder the .dat files were copied into, so readTables
			// finds the Servus file among the interface files.
			nbtLezer lezer = new nbtLezer(data);
			DoipTable opened = null;
			List<string> messages = Installation.AnsweringMessageBoxes(() =>
				opened = lezer.readTables(file, null, Installation.Manager.CoolingSystemTypeService, Installation.Manager.HeatingSystemTypeService));

			Assert.Empty(messages);
			Assert.NotNull(opened);
			Assert.Equal(8, opened.servussen[key].rooms.fnc[2]);
		}
	}
}
