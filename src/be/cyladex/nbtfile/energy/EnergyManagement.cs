using System;
using System.Collections.Generic;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using Nbt.Serialization;

namespace be.cyladex.nbtfile.energy
{
	/// <summary>
	/// The energy management settings of the installation, function 21 of the table file. The
	/// table keeps exactly one; its lines are kept as read and written back in the same order,
	/// after a "FUNCTION;21;number;name" header. A table that never had energy management writes
	/// nothing.
	/// </summary>
	public class EnergyManagement : INbtSerializable
	{
		public const int FUNCTION = 21;

		public int mNr;
		public string Name;
		private readonly List<string> mLines = new List<string>();

		public bool IsDefined
		{
			get { return Name != null || mLines.Count > 0; }
		}

		public IList<string> Lines
		{
			get { return mLines; }
		}

		public void InitFromNbt(string Nbt_file, int table_type)
		{
			string[] fields = Nbt_file.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			mNr = fields.Length > 2 ? int.Parse(fields[2]) : 0;
			Name = fields.Length > 3 ? fields[3] : "";
			mLines.Clear();
		}

		public void ProcesLineFromNbt(string line, int table_type, bool Default = false)
		{
			mLines.Add(line);
		}

		public void WriteToNbt(NbtStreamWriter writer, DoipTable table)
		{
			if (!IsDefined)
			{
				return;
			}
			writer.WriteLine("FUNCTION;" + FUNCTION + ";" + mNr + ";" + (Name ?? ""));
			foreach (string line in mLines)
			{
				writer.WriteLine(line);
			}
		}
	}
}
