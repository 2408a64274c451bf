using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// How the fan speeds of the installation map onto the four fan speeds of a Mitsubishi unit.
	/// The grid of the Mitsubishi interface edits mSpeedTable; the mapping is saved as
	/// mitsubishispeeds.txt in the data folder, one "speed;MITSUBISHI SPEED" line per row.
	/// </summary>
	public class MitsubishiSpeeds
	{
		public const string FILE_NAME = "mitsubishispeeds.txt";
		public static readonly string[] SPEEDS = new string[] { "LOW", "MID1", "MID2", "HIGH" };

		/// <summary>
		/// One row of the grid; the property names are the grid's DataPropertyNames.
		/// </summary>
		public class SpeedMapping
		{
			public int mTTSpeed { get; set; }
			public string mMitsubishi { get; set; }
		}

		public BindingList<SpeedMapping> mSpeedTable = new BindingList<SpeedMapping>();

		public MitsubishiSpeeds()
		{
			for (int i = 0; i < SPEEDS.Length; i++)
			{
				mSpeedTable.Add(new SpeedMapping { mTTSpeed = i + 1, mMitsubishi = SPEEDS[i] });
			}
		}

		/// <summary>
		/// Reads the mapping from folder; rows of speeds the table does not know are skipped.
		/// </summary>
		public void Load(string folder)
		{
			string path = Path.Combine(folder, FILE_NAME);
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.ASCII))
			{
				string[] fields = line.Split(';');
				int speed;
				if (fields.Length < 2 || !int.TryParse(fields[0], out speed))
				{
					continue;
				}
				foreach (SpeedMapping row in mSpeedTable)
				{
					if (row.mTTSpeed == speed)
					{
						row.mMitsubishi = fields[1].Trim();
					}
				}
			}
		}

		/// <summary>
		/// Checks that every speed maps onto a Mitsubishi speed and then writes the mapping to
		/// folder. False when a row has no valid speed, or when writing fails.
		/// </summary>
		public bool Validate(string folder)
		{
			StringBuilder text = new StringBuilder();
			foreach (SpeedMapping row in mSpeedTable)
			{
				if (Array.IndexOf(SPEEDS, row.mMitsubishi) < 0)
				{
					return false;
				}
				text.AppendLine(row.mTTSpeed + ";" + row.mMitsubishi);
			}
			try
			{
				File.WriteAllText(Path.Combine(folder, FILE_NAME), text.ToString(), Encoding.ASCII);
			}
			catch (IOException)
			{
				return false;
			}
			return true;
		}
	}
}
