using System;
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;

namespace NBTTABLE
{
	/// <summary>
	/// A room of the installation: a name, the audio zone that plays in it and up to five sensor
	/// zones. Zones are stored as the keys of the zone tables; 0 means none.
	/// </summary>
	public class Room : TTObject, IPrintable
	{
		public const int SENSOR_ZONE_COUNT = 5;

		private int mAudioZone;
		private readonly int mOldAudioZone;
		private int[] mSensorZones = new int[SENSOR_ZONE_COUNT];

		/// <summary>
		/// Room 0 of every table is the dummy room: devices without a room point to it, and it is
		/// never edited or printed.
		/// </summary>
		public bool IsDummyRoom { get; set; }

		public Room(string name)
			: base(name)
		{
		}

		public Room(string name, int audioZone, int[] sensorZones)
			: base(name)
		{
			mAudioZone = audioZone;
			mOldAudioZone = audioZone;
			if (sensorZones != null)
			{
				Array.Copy(sensorZones, mSensorZones, Math.Min(sensorZones.Length, SENSOR_ZONE_COUNT));
			}
		}

		public int GetAudioZone()
		{
			return mAudioZone;
		}

		public void SetAudioZone(int zone)
		{
			mAudioZone = zone;
		}

		public IEnumerable<int> GetAudioZones()
		{
			return new int[] { mAudioZone };
		}

		/// <summary>
		/// The audio zone as the file gave it: older files number the zones, and reading points
		/// the rooms that name a zone by that number to the zone's key.
		/// </summary>
		public int OldAudioZoneOffset
		{
			get { return mOldAudioZone; }
		}

		public int GetSensorZone(int index)
		{
			return mSensorZones[index];
		}

		public void SetSensorZone(int index, int zone)
		{
			mSensorZones[index] = zone;
		}

		public int[] GetSensorZones()
		{
			return mSensorZones;
		}

		public Room Clone()
		{
			Room room = new Room(Name, mAudioZone, mSensorZones);
			room.IsDummyRoom = IsDummyRoom;
			room.mCentrale = mCentrale;
			return room;
		}

		protected override TTObject CopyObject()
		{
			return Clone();
		}

		public int RequiredPages
		{
			get { return IsDummyRoom ? 0 : 1; }
		}

		public void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int pageNumber)
		{
			ShortNames names = new ShortNames();
			element.AddData(names.FncShort[101] + " " + key + ": ", Name, 4, 1);
			if (mAudioZone != 0)
			{
				element.AddText(new string[] { names.FncShort[31], tabel.GetZoneName(31, mAudioZone) }, new int[] { 10, 80 }, 3);
			}
			foreach (int zone in mSensorZones)
			{
				if (zone != 0)
				{
					element.AddText(new string[] { names.FncShort[20], tabel.GetZoneName(20, zone) }, new int[] { 10, 80 }, 3);
				}
			}
			element.AddBlankLine();
		}
	}
}
