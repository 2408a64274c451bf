using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// One line of the clock table: at Date (and then every repCount minutes, hours or days, or on
	/// the chosen week days) the central unit runs mOutput. ClockList is the list the line belongs
	/// to: 0 continuous, 1 work days, 2 weekend days, 3 simulation, 4 special days. Lists 1 and 2
	/// run on week days, kept as a mask with bit 0 for Monday.
	/// </summary>
	public class TTClockLine : ICloneable, IPrintable
	{
		public const int FNC_CLOCK = 69;
		public const int FNC_SENSOR = 20;
		public const int REPEAT_ONCE = 0;
		public const int REPEAT_MINUTE = 1;
		public const int REPEAT_HOUR = 2;
		public const int REPEAT_DAY = 3;
		public const byte ALL_DAYS = 0x7F;

		public TTAdres mAdres;
		public TTFncSet mOutput = new TTFncSet();
		public int ClockList;
		public DateTime Date;
		public int repCount = 1;
		public int repInterval;
		public string Name = "";
		public bool AllowUserChanges;

		private byte mDays = ALL_DAYS;

		public TTClockLine(int clockList, int centrale, short adres)
			: this(clockList, DateTime.Now, centrale, adres)
		{
		}

		public TTClockLine(int clockList, DateTime date, int centrale, short adres)
		{
			ClockList = clockList;
			Date = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
			mAdres = new TTAdres((byte)centrale, (byte)FNC_CLOCK, adres);
		}

		public byte Centrale
		{
			get { return mAdres.Centrale; }
		}

		public bool IsDayList
		{
			get { return ClockList == 1 || ClockList == 2; }
		}

		/// <summary>
		/// Sets the week days of the line; bit 0 is Monday.
		/// </summary>
		public void SetDays(byte days)
		{
			mDays = (byte)(days & ALL_DAYS);
		}

		/// <summary>
		/// Sets the days from the installation's work and weekend masks: a work-day line gets the
		/// work days, a weekend line the weekend days, any other line every day.
		/// </summary>
		public void SetDays(byte[] workWeekendDays)
		{
			SetDays(GetListDays(workWeekendDays));
		}

		/// <summary>
		/// Drops the days that no longer belong to the line's list. A line left without any day
		/// gets all days of its list.
		/// </summary>
		public void CheckDays(byte[] workWeekendDays)
		{
			byte allowed = GetListDays(workWeekendDays);
			mDays = (byte)(mDays & allowed);
			if (mDays == 0)
			{
				mDays = allowed;
			}
		}

		/// <summary>
		/// Used when the work days change. A line that ran on all days of the old set moves to the
		/// new set and true is returned. Otherwise the line keeps its days, and false is returned
		/// when some of them fall outside the new set.
		/// </summary>
		public bool CheckReplaceDays(byte oldDays, byte newDays)
		{
			if (mDays == oldDays)
			{
				mDays = newDays;
				return true;
			}
			return (mDays & ~newDays & ALL_DAYS) == 0;
		}

		private byte GetListDays(byte[] workWeekendDays)
		{
			if (ClockList == 1)
			{
				return workWeekendDays[0];
			}
			if (ClockList == 2)
			{
				return workWeekendDays[1];
			}
			return ALL_DAYS;
		}

		private static int DayBit(int dayOfWeek)
		{
			return 1 << ((dayOfWeek + 6) % 7);
		}

		/// <summary>
		/// Whether the line runs on a day given as a DayOfWeek number (0 is Sunday).
		/// </summary>
		public bool GetExecuteOnDay(int dayOfWeek)
		{
			return (mDays & DayBit(dayOfWeek)) != 0;
		}

		public void SetExecuteOnDay(int dayOfWeek, bool execute)
		{
			if (execute)
			{
				mDays |= (byte)DayBit(dayOfWeek);
			}
			else
			{
				mDays &= (byte)~DayBit(dayOfWeek);
			}
		}

		/// <summary>
		/// Whether the line runs on date: day lines on their week days of a matching day type,
		/// one-shot lines on their own date, repeating lines from their start date on.
		/// </summary>
		public bool OnDay(DateTime date, bool workDay)
		{
			if (IsDayList)
			{
				return (ClockList == 1) == workDay && GetExecuteOnDay((int)date.DayOfWeek);
			}
			if (repInterval == REPEAT_ONCE)
			{
				return Date.Date == date.Date;
			}
			return Date.Date <= date.Date;
		}

		/// <summary>
		/// A thermostat clock sets a temperature sensor of the table.
		/// </summary>
		public bool IsThermoStatClock(DoipTable table)
		{
			if (mOutput == null || mOutput.mFnc != FNC_SENSOR)
			{
				return false;
			}
			return table.sensors.ContainsKey(TTSensor.GetHashCode(mOutput.mCentrale, mOutput.Load));
		}

		/// <summary>
		/// The load of a sensor's set carries its central unit in the top bits once read
		/// (TTFncSet.CheckTTFncSet), the sensor's own address does not: both are compared without.
		/// </summary>
		public bool IsThermoStatForSensor(TTAdres sensor)
		{
			return mOutput != null && mOutput.mFnc == FNC_SENSOR && mOutput.GetTTAdres().GetBasicHashCode() == sensor.GetBasicHashCode();
		}

		/// <summary>
		/// Moves the start of the line to its last run that is not in the future, so the central
		/// unit picks up the cycle at the right point: a day line to today (or yesterday) at its
		/// time, a repeating line back by whole periods. A one-shot line keeps its date.
		/// </summary>
		public void RecalToPast()
		{
			DateTime now = DateTime.Now;
			if (IsDayList)
			{
				Date = now.Date.Add(Date.TimeOfDay);
				if (Date > now)
				{
					Date = Date.AddDays(-1);
				}
				return;
			}
			TimeSpan period = GetPeriod();
			if (period <= TimeSpan.Zero || Date <= now)
			{
				return;
			}
			long steps = (Date - now).Ticks / period.Ticks + 1;
			Date = Date.AddTicks(-steps * period.Ticks);
		}

		private TimeSpan GetPeriod()
		{
			int count = Math.Max(repCount, 1);
			switch (repInterval)
			{
				case REPEAT_MINUTE:
					return TimeSpan.FromMinutes(count);
				case REPEAT_HOUR:
					return TimeSpan.FromHours(count);
				case REPEAT_DAY:
					return TimeSpan.FromDays(count);
			}
			return TimeSpan.Zero;
		}

		public void StepUp()
		{
			Date = Date.AddMinutes(1);
		}

		public void StepDown()
		{
			Date = Date.AddMinutes(-1);
		}

		/// <summary>
		/// The week days as written in the clock file.
		/// </summary>
		public string ExtendedParameterString()
		{
			return mDays.ToString();
		}

		public string MakeNodeText(DoipTable table)
		{
			return MakeNodeText(table, false);
		}

		/// <summary>
		/// Time, then the week days or the date, then the clock's name or else its output. With
		/// withDate the start date is always shown.
		/// </summary>
		public string MakeNodeText(DoipTable table, bool withDate)
		{
			StringBuilder text = new StringBuilder(Date.ToString("HH:mm"));
			if (IsDayList)
			{
				text.Append(" ").Append(GetDayLetters());
			}
			if (withDate || !IsDayList)
			{
				text.Append(" ").Append(Date.ToString("dd/MM/yyyy"));
			}
			text.Append(" ");
			text.Append(string.IsNullOrEmpty(Name) ? table.GetDisplayString(mOutput) : Name);
			return text.ToString();
		}

		private string GetDayLetters()
		{
			string[] names = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
			StringBuilder days = new StringBuilder();
			for (int day = 1; day <= 7; day++)
			{
				int dayOfWeek = day % 7;
				days.Append(GetExecuteOnDay(dayOfWeek) ? names[dayOfWeek].Substring(0, 1) : "-");
			}
			return days.ToString();
		}

		private class TimeOfDayComparer : IComparer<TTClockLine>
		{
			public int Compare(TTClockLine x, TTClockLine y)
			{
				return x.Date.TimeOfDay.CompareTo(y.Date.TimeOfDay);
			}
		}

		/// <summary>
		/// Orders lines by their time of day, whatever their date.
		/// </summary>
		public static IComparer<TTClockLine> sortClockOnTimeOfDay()
		{
			return new TimeOfDayComparer();
		}

		public object Clone()
		{
			TTClockLine copy = new TTClockLine(ClockList, Date, mAdres.Centrale, mAdres.mNr);
			copy.mOutput = mOutput == null ? null : mOutput.Clone();
			copy.repCount = repCount;
			copy.repInterval = repInterval;
			copy.Name = Name;
			copy.AllowUserChanges = AllowUserChanges;
			copy.mDays = mDays;
			return copy;
		}

		public int RequiredPages
		{
			get { return 1; }
		}

		/// <summary>
		/// key holds the central unit in the low byte; a high byte marks the first line of a list,
		/// which then gets the list's heading.
		/// </summary>
		public void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int pageNumber)
		{
			if ((key & 0xFF00) != 0)
			{
				ResourceManager names = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
				element.AddBlankLine();
				element.AddData(names.GetString("ClockList" + ClockList) + " ", CentralUnit.GetCentralUnitName(key & 0xFF), 4, 1);
			}
			element.AddText(new string[] { Date.ToString("HH:mm"), IsDayList ? GetDayLetters() : Date.ToString("dd/MM/yyyy"), MakeNodeText(tabel).Substring(6) }, new int[] { 10, 40, 100 }, 3);
		}
	}
}
