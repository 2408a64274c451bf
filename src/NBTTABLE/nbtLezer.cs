using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;

namespace NBTTABLE
{
	/// <summary>
	/// Opens an installation file. The file IniWriter.WriteToDisk writes starts with the three
	/// marker bytes, four version bytes and the system byte, and ends with the marker bytes again;
	/// the archive between them is read by IniReader.ReadFromDisk.
	/// </summary>
	public class nbtLezer
	{
		private const int HEADER_LENGTH = 8;

		private static readonly byte[] MARKER = new byte[] { 75, 38, 78 };

		private readonly string mDataDir;

		public event IRDB_Duplicates_Read_Handler IRDB_Duplicates_Read;

		public event OLED_Duplicates_Read_Handler OLED_Duplicates_Read;

		public event GUI_Button_V1_Read_Handler GUI_Button_V1_Read;

		public event GUI_Duplicate_Image_Read_Handler GUI_Duplicate_Image_Read;

		/// <summary>
		/// Raised for a password-protected file: with the try number 0 to 2 to ask for the
		/// password, and with 3 once the three tries failed.
		/// </summary>
		public event Protected_File_Handler Protected_File_Read;

		/// <param name="dataDir">the folder the archive is unpacked in, ending in a separator</param>
		public nbtLezer(string dataDir)
		{
			mDataDir = dataDir;
		}

		/// <summary>
		/// The system byte of the file, or 0 when the file has no installation file header.
		/// </summary>
		public int CheckSystem(string filename)
		{
			byte[] header = ReadHeader(filename);
			if (header == null || !HasMarker(header))
			{
				return 0;
			}
			return header[7];
		}

		/// <summary>
		/// The four parts of the program version that wrote the file. A file without the header
		/// of this format is an older one: its first byte tells which, and is returned alone. Null
		/// when the file cannot be read.
		/// </summary>
		public int[] CheckFileVersion(string filename)
		{
			byte[] header = ReadHeader(filename);
			if (header == null)
			{
				return null;
			}
			if (!HasMarker(header))
			{
				return new int[] { header[0] };
			}
			return new int[] { header[3], header[4], header[5], header[6] };
		}

		public DoipTable readTables(string filename, IniReader reader, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
		{
			return readTables(filename, false, reader, coolingSystemTypes, heatingSystemTypes);
		}

		/// <summary>
		/// Reads the whole installation, or with import only its settings table. Without a reader
		/// one is made on the data folder. The events of this object are raised by the reader
		/// while it reads.
		/// </summary>
		public DoipTable readTables(string filename, bool import, IniReader reader, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
		{
			if (reader == null)
			{
				reader = new IniReader(mDataDir);
			}
			Attach(reader, true);
			try
			{
				return reader.ReadFromDisk(filename, HEADER_LENGTH, import, coolingSystemTypes, heatingSystemTypes);
			}
			finally
			{
				Attach(reader, false);
			}
		}

		/// <summary>
		/// The clocks of a clock file, read as the clock part of an installation. The table keeps
		/// its own clocks; the caller puts the returned ones in their place. A file that the reader
		/// refuses for its first line (not a clock file) gives the table's own clocks back.
		/// </summary>
		public SortedList<int, TTClockLine> ReadKlokken(string filename, DoipTable table)
		{
			string clockFile = mDataDir + IniStringTable.Strings.Get(29458);
			File.Copy(filename, clockFile, true);
			SortedList<int, TTClockLine> tableClocks = table.clocks;
			try
			{
				table.clocks = new SortedList<int, TTClockLine>();
				new IniReader(mDataDir).ReadClockV2(table);
				return File.ReadLines(clockFile).FirstOrDefault() == IniStringTable.Strings.Get(12822) ? table.clocks : tableClocks;
			}
			finally
			{
				table.clocks = tableClocks;
				File.Delete(clockFile);
			}
		}

		private void Attach(IniReader reader, bool attach)
		{
			if (attach)
			{
				reader.IRDB_Duplicates_Read += IRDB_Duplicates_Read;
				reader.OLED_Duplicates_Read += OLED_Duplicates_Read;
				reader.GUI_Button_V1_Read += GUI_Button_V1_Read;
				reader.GUI_Duplicate_Image_Read += GUI_Duplicate_Image_Read;
				reader.Protected_File_Read += Protected_File_Read;
			}
			else
			{
				reader.IRDB_Duplicates_Read -= IRDB_Duplicates_Read;
				reader.OLED_Duplicates_Read -= OLED_Duplicates_Read;
				reader.GUI_Button_V1_Read -= GUI_Button_V1_Read;
				reader.GUI_Duplicate_Image_Read -= GUI_Duplicate_Image_Read;
				reader.Protected_File_Read -= Protected_File_Read;
			}
		}

		private static bool HasMarker(byte[] header)
		{
			return header[0] == MARKER[0] && header[1] == MARKER[1] && header[2] == MARKER[2];
		}

		private static byte[] ReadHeader(string filename)
		{
			try
			{
				using (FileStream fs = File.OpenRead(filename))
				{
					byte[] header = new byte[HEADER_LENGTH];
					if (fs.Read(header, 0, HEADER_LENGTH) < HEADER_LENGTH)
					{
						return null;
					}
					return header;
				}
			}
			catch (IOException)
			{
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				return null;
			}
		}
	}
}
