using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The installation-wide settings: heating and cooling systems, temperature steps, delays,
	/// work days, owner and installer, e-mail, password and clock options. Temperatures are kept
	/// in degrees; the file stores them in half degrees, the frost temperature offset by 80.
	/// </summary>
	public class TTGlobalVar : INotifyPropertyChanged, IPrintable
	{
		public const string ENABLE_SUN_FUNCTION_OVERRULE_PROPERTY = "EnableSunFunctionOverrule";
		public const string AUTO_TEMP_ZONE_ON_PROPERTY = "AutoTempZoneON";

		public HeatingSystemType verwarming;
		public CoolingSystemType koeling;

		private float mAnalogDelta = 0.5f;
		private float mDeltaTemp = 3f;
		private float mVriesTemp = 5f;

		public int hysHum = 5;
		public int hysLux = 10;
		public int outpWait;
		public int dlaLong = 6;
		public int fadeIn;
		public int fadeOut;

		/// <summary>
		/// One entry per day, Monday first; a nonzero entry makes the day a work day.
		/// </summary>
		public int[] workdays = new int[] { 1, 1, 1, 1, 1, 0, 0 };
		public int autoZomertijd = 1;

		public string nameKl = "";
		public string nameIns = "";
		public string adres1Kl = "";
		public string adres2Kl = "";
		public string adres1Ins = "";
		public string adres2Ins = "";

		/// <summary>
		/// The six digits of the phone number, one per entry.
		/// </summary>
		public int[] TeltoNummer = new int[6];

		public TTService service = new TTService();
		public bool PcTime = true;
		private string mTimeZone = "Europe/Brussels";
		public bool BlinkOnError;
		public bool EnableLogging;

		public string mSMTPServer = "";
		public int mSMTPPort = 25;
		public string mEmailSenderAdres = "";
		public string mEmailSenderName = "";

		public bool mPwdProtect;
		public bool mEnablePwdReset = true;

		private bool mEnableSunFunctionOverrule;
		private bool mAutoTempZoneON;

		/// <summary>
		/// The function started when the central unit starts.
		/// </summary>
		public TTFncSet outpStart = new TTFncSet();

		public List<Color> mColors = new List<Color>();

		public event PropertyChangedEventHandler PropertyChanged;

		public bool EnableSunFunctionOverrule
		{
			get { return mEnableSunFunctionOverrule; }
			set
			{
				if (mEnableSunFunctionOverrule != value)
				{
					mEnableSunFunctionOverrule = value;
					OnPropertyChanged(ENABLE_SUN_FUNCTION_OVERRULE_PROPERTY);
				}
			}
		}

		public bool AutoTempZoneON
		{
			get { return mAutoTempZoneON; }
			set
			{
				if (mAutoTempZoneON != value)
				{
					mAutoTempZoneON = value;
					OnPropertyChanged(AUTO_TEMP_ZONE_ON_PROPERTY);
				}
			}
		}

		/// <summary>
		/// The sensors may offer the automatic heat/cool mode only when the automatic temperature
		/// zones are switched on for the installation.
		/// </summary>
		public bool AutoModeEnabled
		{
			get { return AutoTempZoneON; }
		}

		public void SetAnalogDelta(float value)
		{
			mAnalogDelta = value;
		}

		public float getAnalogDeltaVal()
		{
			return mAnalogDelta;
		}

		public int getAnalogDeltaTDS()
		{
			return (int)Math.Round(mAnalogDelta * 2);
		}

		public void SetDeltaTemp(float value)
		{
			mDeltaTemp = value;
		}

		public float getDeltaTempVal()
		{
			return mDeltaTemp;
		}

		public int getDeltaTempTDS()
		{
			return (int)Math.Round(mDeltaTemp * 2);
		}

		public void SetVriesTemp(float value)
		{
			mVriesTemp = value;
		}

		public float getVriesTempVal()
		{
			return mVriesTemp;
		}

		public int getVriesTempTDS()
		{
			return (int)Math.Round(mVriesTemp * 2 + 80);
		}

		public void setTimeZone(string timeZone)
		{
			mTimeZone = timeZone;
		}

		public string getTimeZone()
		{
			return mTimeZone;
		}

		/// <summary>
		/// The work days and the other days as day masks, bit 0 for Monday: [0] holds the work days
		/// (clock list 1), [1] the weekend days (clock list 2).
		/// </summary>
		public byte[] GetWorkWeekendDays()
		{
			byte work = 0;
			byte weekend = 0;
			for (int day = 0; day < 7; day++)
			{
				if (workdays[day] != 0)
				{
					work |= (byte)(1 << day);
				}
				else
				{
					weekend |= (byte)(1 << day);
				}
			}
			return new byte[] { work, weekend };
		}

		/// <summary>
		/// The clock list that runs on a day given as a DayOfWeek number (0 is Sunday): 1 on a work
		/// day, 2 on any other day.
		/// </summary>
		public int getClockTable(int dayOfWeek)
		{
			return workdays[(dayOfWeek + 6) % 7] != 0 ? 1 : 2;
		}

		public TTGlobalVar Clone()
		{
			TTGlobalVar copy = (TTGlobalVar)MemberwiseClone();
			copy.PropertyChanged = null;
			copy.workdays = (int[])workdays.Clone();
			copy.TeltoNummer = (int[])TeltoNummer.Clone();
			copy.service = service.Clone();
			copy.outpStart = outpStart.Clone();
			copy.mColors = new List<Color>(mColors);
			return copy;
		}

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public int RequiredPages
		{
			get { return 1; }
		}

		public void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int pageNumber)
		{
			ResourceManager names = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
			element.AddData(names.GetString("GlobalSettings") + ": ", nameKl, 4, 1);
			element.AddBlankLine();
			element.AddText(new string[] { names.GetString("Customer"), nameKl, adres1Kl, adres2Kl }, new int[] { 10, 7, 4, 5 }, 3);
			element.AddText(new string[] { names.GetString("Installer"), nameIns, adres1Ins, adres2Ins }, new int[] { 10, 7, 4, 5 }, 3);
			element.AddText(new string[] { names.GetString("Phone"), string.Concat(TeltoNummer[0], TeltoNummer[1], TeltoNummer[2], TeltoNummer[3], TeltoNummer[4], TeltoNummer[5]) }, new int[] { 10, 7 }, 3);
			element.AddText(new string[] { names.GetString("Heating"), verwarming == null ? "" : verwarming.Alias, names.GetString("Cooling"), koeling == null ? "" : koeling.Alias }, new int[] { 10, 7, 4, 5 }, 3);
			element.AddText(new string[] { names.GetString("DeltaTemp"), getDeltaTempVal().ToString(), names.GetString("FrostTemp"), getVriesTempVal().ToString() }, new int[] { 10, 7, 4, 5 }, 3);
			element.AddText(new string[] { names.GetString("TimeZone"), getTimeZone(), names.GetString("SMTPServer"), mSMTPServer + ":" + mSMTPPort }, new int[] { 10, 7, 4, 5 }, 3);
			element.AddBlankLine();
		}
	}
}
