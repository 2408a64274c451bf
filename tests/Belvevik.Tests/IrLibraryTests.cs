/*
 * Tests the serial and IR code library. It covers brands saved to an IRDB file and read back,
 * Pronto hex text turned into code bytes, single codes written and parsed, types reloaded as
 * duplicates, part numbering, conversion of a flasher type to the IR cookie, and the line ends of
 * ASCII codes. The brands live in the static SerialLibrary.mSerialBrands, so every test that uses
 * it clears it first. The shared "IRDB" collection keeps these tests from running alongside
 * IrSoftFormTests, which fills the same library. Files get random names in the temporary folder
 * and are deleted once read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using Xunit;

namespace Belvevik.Tests
{
	// The code library is static (SerialLibrary.mSerialBrands): its tests run one after another.
	[Collection("IRDB")]
	public class IrLibraryTests
	{
		/// <summary>
		/// A Pronto code in its raw form: preamble 0000, carrier word 006D, then the counts of two
		/// once pairs and one repeat pair, followed by those three on/off pairs.
		/// </summary>
		internal const string PRONTO = "0000 006D 0002 0001 0157 00AC 0015 0016 0015 0689";

		/// <summary>
		/// Each space-separated token goes through CodeTextConverter.ParseHex; the tests write
		/// tokens both bare ("50") and with a 0x prefix ("0x0D").
		/// </summary>
		internal static byte[] Hex(string text)
		{
			return text.Split(' ').Select(CodeTextConverter.ParseHex).ToArray();
		}

		/// <summary>
		/// A random file name in the temporary folder, so runs never read or overwrite each other's
		/// files.
		/// </summary>
		private static string TempFile()
		{
			return Path.Combine(Path.GetTempPath(), "belvevik-" + Path.GetRandomFileName() + ".irdb");
		}

		[Fact]
		public void BrandWithCodesFromHexIsSavedAndLoadedBackEqual()
		{
			SerialLibrary.mSerialBrands.Clear();
			SerialBrand brand = new SerialBrand("Acme");
			SerialTypeSource player = new SerialTypeSource("DVD-100", CarrierType.RS232);
			player.SetCounts(0, 1, 0);
			player.mComments.Add("front panel port");
			SerialCode power = player.AddSerialCode("SOURCEV", DeviceTypeNames.GenericAudioSource, "1");
			power.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Hex("50 57 0x0D"), false);
			SerialTypeAmplifier amplifier = new SerialTypeAmplifier("AMP-2", CarrierType.IR_36_TDS14042);
			amplifier.SetCounts(2, 0, 0);
			SerialCode volume = amplifier.AddSerialCode("VOLUP", DeviceTypeNames.Amplifier, "2");
			// The code has no part yet when the Pronto text is converted, so its bytes come out in
			// the same form as for the part-less code in
			// ProntoTextBecomesTheBytesOfTheCodesOutput.
			volume.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.OUTPUT, 1, volume.GetIRCodeFromHexString(PRONTO).ToArray(), false);
			brand.mTypes.Add(player.mName, player);
			brand.mTypes.Add(amplifier.mName, amplifier);
			SerialLibrary.mSerialBrands.Add(brand.mName, brand);

			string file = TempFile();
			new SerialLibrary().SaveIRDB(file, false);
			// Emptying the library before the read ensures that everything asserted below came
			// from the file.
			SerialLibrary.mSerialBrands.Clear();
			// ReadIrdbFile adds the file's brands to the static library and gives back the ones
			// whose types clash with types already loaded; with the library empty there are none.
			SortedList<string, SerialBrand> duplicates = new SerialLibrary().ReadIrdbFile(new StreamReader(file), false);
			File.Delete(file);

			Assert.Empty(duplicates);
			SerialBrand loaded = SerialLibrary.mSerialBrands["Acme"];
			Assert.Equal(player, loaded.mTypes["DVD-100"]);
			Assert.Equal(amplifier, loaded.mTypes["AMP-2"]);
			Assert.Equal(CarrierType.IR_36_TDS14042, loaded.mTypes["AMP-2"].CarrierType);
			// The RS-232 code's bytes, given as hex text, come back byte for byte under the same
			// code name and part number.
			Assert.Equal(new byte[] { 0x50, 0x57, 0x0D }, loaded.mTypes["DVD-100"].GetSerialCode("SOURCEV", 1, false).GetBytesForSerialCodePart(1));
		}

		[Fact]
		public void ProntoTextBecomesTheBytesOfTheCodesOutput()
		{
			SerialCode flasher = new SerialCode("PLAY", "", DeviceTypeNames.GenericAudioSource, "1");
			// This code has no part, and its result differs in form and length from the cookie's
			// below. The two calls on the same text show that the output format follows the code's
			// own part.
			Assert.Equal(new byte[] { 142, 133, 35, 36, 35, 210, 35, 210, 35, 210, 35 }, flasher.GetIRCodeFromHexString(PRONTO).ToArray());

			// The IR cookie takes the carrier byte (0x26: 38 kHz) and two-byte times; a pasted text
			// broken over lines and tabs reads the same.
			SerialCode cookie = new SerialCode("PLAY", "", DeviceTypeNames.GenericAudioSource, "1");
			// A part of type IR, even one with no bytes, makes the conversion give IR cookie
			// bytes.
			cookie.AddSerialCodePart(SerialOutputType.IR, ProtocolDirection.OUTPUT, 1, null, false);
			// Times are scaled and stored high byte first: the first Pronto word 0x0157 (343)
			// becomes 3, 134, that is 902, and 0x00AC (172) becomes 1, 196, that is 452.
			Assert.Equal(new byte[] { 0x26, 3, 134, 1, 196, 0, 55, 0, 58, 0, 55, 17, 47, 0, 55, 17, 47, 0, 55, 17, 47, 0, 55, 17 },
				cookie.GetIRCodeFromHexString("0000 006D 0002 0001\r\n0157 00AC\t0015 0016 0015 0689").ToArray());
			// A 455 kHz carrier word gives the carrier byte 0xFF.
			Assert.Equal(0xFF, cookie.GetIRCodeFromHexString("0000 0009 0002 0000 0157 00AC 0015 0016")[0]);
		}

		[Fact]
		public void CodeWrittenWithWriteCodeIsParsedBack()
		{
			SerialLibrary.mSerialBrands.Clear();
			SerialTypeOther type = new SerialTypeOther("Screen", CarrierType.IR_36_TDS14042);
			type.SetCounts(0, 0, 1);
			SerialCode code = new SerialCode("DOWN", "Screen; down", DeviceTypeNames.Other, "1");
			code.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.OUTPUT, 1, new byte[] { 0x3C, 0x81, 0x10 }, false);
			code.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.WAIT, 2, null, false);

			MemoryStream stream = new MemoryStream();
			StreamWriter writer = new StreamWriter(stream);
			// WriteSetup writes the type's line with the brand and type names that the reader
			// later files the code under.
			type.WriteSetup(writer, "Acme", "Screen");
			code.WriteCode(writer, type.mProtocolAsString, SerialOutputType.IR_TDS14042);
			writer.Flush();
			// The text is split on either line end and empty lines are dropped, so the count below
			// counts only written lines.
			string[] lines = Encoding.UTF8.GetString(stream.ToArray()).Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

			// One line a part; a ';' of a name can't stand in the file, and flasher bytes stand
			// there with their halves swapped.
			Assert.Equal(3, lines.Length);
			// The ';' in the name comes out as ',', since ';' separates the fields.
			Assert.StartsWith("DOWN;Screen, down;", lines[1]);
			// Each flasher byte is written with its halves swapped: 0x3C as 0xC3 = 195, 0x81 as
			// 0x18 = 24, and 0x10 as 0x01 = 1.
			Assert.EndsWith(";1;1;3;195;24;1", lines[1]);

			// Reading the text back files the code under "Acme" and "Screen", the names WriteSetup
			// wrote, and swaps the byte halves back.
			new SerialLibrary().ReadIrdbFile(new StreamReader(new MemoryStream(stream.ToArray())), false);
			SerialCode read = SerialLibrary.mSerialBrands["Acme"].mTypes["Screen"].GetSerialCode("DOWN", 1, false);
			Assert.Equal(new byte[] { 0x3C, 0x81, 0x10 }, read.GetBytesForSerialCodePart(1));
			Assert.True(read.GetCodeForNr(2).IsWaitCode);
			// The wait part was added without bytes and reads back with a time of 100.
			Assert.Equal(100, read.GetTimeForSerialCodePart(2));
		}

		[Fact]
		public void ATypeLoadedAgainWithOtherCodesIsReportedAsADuplicate()
		{
			SerialLibrary.mSerialBrands.Clear();
			SerialTypeSource tuner = new SerialTypeSource("Tuner", CarrierType.RS232);
			tuner.SetCounts(0, 1, 0);
			tuner.AddSerialCode("SOURCEA", DeviceTypeNames.GenericAudioSource, "1")
				.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Hex("41 0D"), false);
			SerialBrand brand = new SerialBrand("Acme");
			brand.mTypes.Add("Tuner", tuner);
			SerialLibrary.mSerialBrands.Add("Acme", brand);
			string file = TempFile();
			new SerialLibrary().SaveIRDB(file, false);

			// The same file again: nothing to ask about.
			Assert.Empty(new SerialLibrary().ReadIrdbFile(new StreamReader(file), false));
			// The loaded type got another code since: the file's version comes back for the user to
			// keep or replace, and the loaded one stays.
			tuner.GetSerialCode("SOURCEA", 1, false).SetCodeBytesForSerialCodePart(1, Hex("42 0D"));
			SortedList<string, SerialBrand> duplicates = new SerialLibrary().ReadIrdbFile(new StreamReader(file), false);
			File.Delete(file);
			// The returned brand holds the file's version of the type, still with 41 0D.
			Assert.Equal(Hex("41 0D"), duplicates["Acme"].mTypes["Tuner"].GetSerialCode("SOURCEA", 1, false).GetBytesForSerialCodePart(1));
			// Assert.Same checks that the library kept the very object the test changed, not a
			// copy read from the file.
			Assert.Same(tuner, SerialLibrary.mSerialBrands["Acme"].mTypes["Tuner"]);
		}

		[Fact]
		public void PartsKeepTheirNumbersInSendingOrder()
		{
			SerialCode code = new SerialCode("ON", "", DeviceTypeNames.Amplifier, "1");
			code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Hex("01"), false);
			code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 2, Hex("03"), false);
			// Inserting at 2 moves the old part 2 to 3; replacing keeps the count.
			code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 2, Hex("02"), true);
			// With false on a number already in use, the part there is replaced: 01 at 1 becomes
			// 10, giving 10, 02, 03.
			code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Hex("10"), false);
			Assert.Equal(new[] { "10", "02", "03" }, code.GetSerialCodePartList().Select(p => p.GetCodeBytes()[0].ToString("X2")));
			// Part numbers stay consecutive from 1 in sending order.
			Assert.Equal(new[] { 1, 2, 3 }, code.GetSerialCodePartList().Select(p => p.mVolgNr));
			// Deleting part 1 moves the others down one number.
			code.DeleteCodePart(1);
			Assert.Equal(Hex("02"), code.GetBytesForSerialCodePart(1));
			Assert.Equal(Hex("03"), code.GetBytesForSerialCodePart(2));
			// Only two parts remain, so number 3 doesn't exist and DeleteCodePart throws instead
			// of doing nothing.
			Assert.Throws<be.cyladex.irtable.Exceptions.NoSuchCodePartException>(() => code.DeleteCodePart(3));
		}

		[Fact]
		public void FlasherCodeConvertedForTheIrCookieLastsAsLong()
		{
			SerialTypeSource flasherType = new SerialTypeSource("Sat", CarrierType.IR_455_TDS14042);
			SerialCode code = flasherType.AddSerialCode("SOURCED1", DeviceTypeNames.GenericAudioSource, "1");
			// As in the save test, the code has no part yet, so the Pronto text comes out in
			// flasher form.
			code.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.OUTPUT, 1, code.GetIRCodeFromHexString(PRONTO).ToArray(), false);
			code.AddSerialCodePart(SerialOutputType.IR_TDS14042, ProtocolDirection.WAIT, 2, null, false);

			// ConvertToIrCookie returns a new type, and the flasher type keeps its own carrier, as
			// the asserts below check.
			SerialTypeAV cookieType = flasherType.ConvertToIrCookie();
			SerialCode converted = cookieType.GetSerialCode("SOURCED1", 1, false);

			Assert.Equal(CarrierType.IR, cookieType.CarrierType);
			Assert.Equal(CarrierType.IR_455_TDS14042, flasherType.CarrierType);
			// The first cookie byte is the carrier byte. For a type of carrier IR_455_TDS14042 it
			// is 0xFF, the same as for the carrier word 0009 in
			// ProntoTextBecomesTheBytesOfTheCodesOutput.
			Assert.Equal(0xFF, converted.GetBytesForSerialCodePart(1)[0]);
			// Although the byte form changes, part 1 lasts as long as before, and the wait part's
			// bytes are taken over unchanged.
			Assert.Equal(code.GetTimeForSerialCodePart(1), converted.GetTimeForSerialCodePart(1));
			Assert.Equal(code.GetBytesForSerialCodePart(2), converted.GetBytesForSerialCodePart(2));
		}

		[Fact]
		public void LineEndsOfAnAsciiCodeAreFoundAndSet()
		{
			SerialCode code = new SerialCode("MUTE", "", DeviceTypeNames.Amplifier, "1");
			code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 1, Encoding.ASCII.GetBytes("MU\r\n"), false);
			code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.WAIT, 2, null, false);
			code.AddSerialCodePart(SerialOutputType.RS232, ProtocolDirection.OUTPUT, 3, Encoding.ASCII.GetBytes("ON\r"), false);
			bool cr = true, lf = true;
			// Part 1 ends in CR LF and part 3 in CR alone, while the wait part carries no bytes.
			// The result is CR set and LF cleared, which is the ending both output parts share.
			code.GetCarriageReturnAndLineFeed(ref cr, ref lf);
			Assert.True(cr);
			Assert.False(lf);

			// Asking for LF without CR rewrites the end of every output part to a lone "\n",
			// whatever it ended with before, and the wait part stays a wait part.
			code.CheckCarriageReturnAndLineFeed(false, true);
			Assert.Equal("MU\n", Encoding.ASCII.GetString(code.GetBytesForSerialCodePart(1)));
			Assert.Equal("ON\n", Encoding.ASCII.GetString(code.GetBytesForSerialCodePart(3)));
			Assert.True(code.GetCodeForNr(2).IsWaitCode);
		}
	}
}
