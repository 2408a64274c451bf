/*
 * Writes parts of a DoipTable to separate files in the data directory (clocks, sensors, licenses,
 * users and a password file), and provides helpers that write function sets to an NbtStreamWriter.
 * Each Write*File method builds its path from EnsureDataDirectory() plus a string-table entry and
 * writes line-based records. On an IOException it shows a message and returns false; otherwise it
 * returns true. Clock and sensor files start and end with the same string-table entry (12822), and
 * a version line follows the opening one. All function-set helpers end in WriteTtFncSetWithType.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using System;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.metadata;
using be.cyladex.nbtfile.users;
using System.IO;
using be.cyladex.nbtbase.interfaces;
namespace be.cyladex.nbtfile.doip
{
    public partial class IniWriter
    {

		#region Methods

		/// <summary>
		/// Builds the whole file in memory and writes it with one File.WriteAllText call, which
		/// replaces any existing file. With a null clocks collection the file still gets its
		/// framing lines and version.
		/// </summary>
		private bool WriteClockFile(DoipTable table)
		{
			StringBuilder text;
			try
			{
				text = new StringBuilder(200);
				text.AppendLine(StringTable.StringTable.Get(12822));
				text.AppendLine(table.NbtMetaData.GetFileVersion(FileVersionTypes.Clocks).ToString());
				if (table.clocks != null)
				{
					foreach (TTClockLine cla in table.clocks.Values)
					{
						// The converted function set supplies the seven fields from mFnc to mOpt
						// on each clock line.
						TTFncSet fset = cla.mOutput.CheckTTFncSetForWrite();
						// Date parts are not zero-padded, so 5 March 2024 at 09:07 becomes
						// "5/3/2024 9:7:0", the day/month/year hour:minute:second IniReader.ReadClockV2
						// splits.
						string dateString = cla.Date.Day + "/" + cla.Date.Month + "/" + cla.Date.Year + " " + cla.Date.Hour + ":" + cla.Date.Minute + ":" + cla.Date.Second;
						// One line per clock, fields joined by ';' in the order ReadClockV2 reads
						// them, the clock address after the central unit.
						text.AppendLine(StringTable.StringTable.Get(8426) + ";" + cla.mAdres.Centrale + ";" + cla.mAdres.mNr + ";" + dateString + ";" + cla.ClockList + ";" + cla.repCount + ";" + cla.repInterval + ";" + fset.mFnc + ";" + fset.mCentrale + ";" + fset.Load + ";" + fset.Act + ";" + fset.Lvl + ";" + fset.mOpt + ";" + cla.ExtendedParameterString() + ";" + cla.AllowUserChanges.ToString() + ";" + cla.Name);
					}
				}
				text.AppendLine(StringTable.StringTable.Get(12822));
				// UTF8Encoding(false) writes no byte order mark, so the file starts directly with
				// the marker.
				UTF8Encoding utf8 = new UTF8Encoding(false);
				File.WriteAllText(EnsureDataDirectory() + StringTable.StringTable.Get(29458), text.ToString(), utf8);
			}
			catch (IOException)
			{
				MessageBox.Show(Resources.Resources.SaveFailed);
				return false;
			}
			return true;
		}



		/// <summary>
		/// Keys[index] and Values[index] are read at the same position, so each line pairs a sensor
		/// with its own key.
		/// </summary>
		private bool WriteSensorFile(DoipTable table)
		{
			try
			{
				StreamWriter sw = new StreamWriter(EnsureDataDirectory() + StringTable.StringTable.Get(29552), false, Encoding.ASCII);
				sw.WriteLine(StringTable.StringTable.Get(12822));
				sw.WriteLine(table.NbtMetaData.GetFileVersion(FileVersionTypes.Sensors));
				for (int index = 0; index < table.sensors.Count; index++)
				{
					TTSensor sensor = table.sensors.Values[index];
					int nType = sensor.GetSensType();
					// The temperature check comes before the type switch, so a temperature sensor
					// always writes four short values (day, standby, night, cooling night),
					// whatever its type.
					if (sensor.IsTemperatureSensor())
					{
						sw.WriteLine(StringTable.StringTable.Get(4476) + ";" + table.sensors.Keys[index] + ";" + sensor.GetDayShort() + ";" + sensor.GetStandbyShort() + ";" + sensor.GetNightShort() + ";" + sensor.GetCoolingNightShort());
					}
					else
					{
						switch (nType)
						{
							// Types 102, 7, 8 and 9 write day and night as shorts. Every other
							// type writes the same two fields through the byte getters.
							case 102:
							case 7:
							case 8:
							case 9:
								sw.WriteLine(StringTable.StringTable.Get(4476) + ";" + table.sensors.Keys[index] + ";" + sensor.GetDayShort() + ";" + sensor.GetNightShort());
								break;
							default:
								sw.WriteLine(StringTable.StringTable.Get(4476) + ";" + table.sensors.Keys[index] + ";" + sensor.GetDayByte() + ";" + sensor.GetNightByte());
								break;
						}
					}
				}
				sw.WriteLine(StringTable.StringTable.Get(12822));
				sw.Flush();
				sw.Close();
			}
			catch (IOException)
			{
				MessageBox.Show(Resources.Resources.SaveFailed);
				return false;
			}
			return true;
		}



		/// <summary>
		/// Non-encrypted licenses are always written. Encrypted ones are written only when
		/// onlyEncrypted is true. So true writes every license, and false skips the encrypted ones.
		/// </summary>
		private bool WriteLicenseFile(DoipTable table, bool onlyEncrypted)
		{
			try
			{
				NbtStreamWriter sw = new NbtStreamWriter(EnsureDataDirectory() + StringTable.StringTable.Get(29602), Encoding.ASCII);
				foreach (TTLicense license in table.licenties)
				{
					if (license.getType().Equals(Resources.Resources.Encrypted))
					{
						if (onlyEncrypted)
						{
							license.WriteToNbt(sw, table);
						}
						continue;
					}
					license.WriteToNbt(sw, table);
				}
				sw.Close();
			}
			catch (IOException)
			{
				MessageBox.Show(Resources.Resources.SaveFailed);
				return false;
			}
			return true;
		}



		private bool WriteUserFile(DoipTable table)
		{
			NbtStreamWriter sw = null;
			try
			{
				// UTF-8 without a byte order mark, as in the clock file.
				sw = new NbtStreamWriter(EnsureDataDirectory() + StringTable.StringTable.Get(29646), new UTF8Encoding(false));
				// The version line follows the marker, as IniReader.ReadUsers reads it.
				sw.WriteLine(table.NbtMetaData.GetFileVersion(FileVersionTypes.Users));
				table.users.WriteToNbt(sw, table);
				sw.Close();
			}
			catch (IOException)
			{
				MessageBox.Show(Resources.Resources.FailedToWriteUsers);
				// sw stays null if the constructor itself threw, so Close is only called on a
				// writer that was opened.
				if (sw != null)
				{
					sw.Close();
				}
				return false;
			}
			return true;
		}



		private bool WritePasswordFile()
		{
			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(EnsureDataDirectory() + StringTable.StringTable.Get(29294), false, Encoding.ASCII);
				sw.WriteLine("[ACCESSCONTROL]");
				// The password is stored through UserTable.GetEncrypted and appended directly
				// after the resource prefix, with no separator.
				sw.WriteLine(Resources.Resources.ACINI_SECPASSWD + UserTable.GetEncrypted(mPwd));
				sw.WriteLine("[END]");
				sw.Flush();
				sw.Close();
			}
			catch (IOException)
			{
				MessageBox.Show(Resources.Resources.FailedToWriteUsers);
				if (sw != null)
				{
					sw.Close();
				}
				return false;
			}
			return true;
		}



		private bool WriteFncSet(FncSet fSet, NbtStreamWriter stream, DoipTable t)
		{
			// Uses 'f' as the record identifier, no local position, and pppossible set to true.
			return ConvertAndWriteFncSet(fSet, stream, 'f', false, 0, true, t);
		}

		private bool WriteFncSetWithType(FncSet fSet, NbtStreamWriter stream, char nID, DoipTable t)
		{
			return ConvertAndWriteFncSet(fSet, stream, nID, false, 0, true, t);
		}

		private bool ConvertAndWriteFncSet(FncSet fSet, NbtStreamWriter stream, char nID, bool localPosition, int localPositionAddress, bool pppossible, DoipTable t)
		{
			TTFncSet tts = null;
			try
			{
				// Any exception from the conversion falls back to an empty TTFncSet. This covers
				// more than the missing-macro case that the flag requests, and it means a record
				// is still written instead of the save aborting.
				tts = GConvertor.ConvertToTTFncSetOrLocalFunctionID(fSet, localPosition, localPositionAddress, pppossible, t, throwExceptionOnNoMacrosFound: true);
			}
			catch (Exception)
			{
				tts = new TTFncSet();
			}
			return WriteTtFncSetWithType(tts, stream, nID);
		}

		private bool WriteTtFncSet(TTFncSet tts, NbtStreamWriter stream)
		{
			return WriteTtFncSetWithType(tts, stream, 'f');
		}

		private bool WriteTtFncSetWithType(TTFncSet tts, NbtStreamWriter stream, char nID)
		{
			// A null set writes nothing and returns false. Otherwise the result comes from
			// TTFncSet.WriteToNbt.
			if (tts == null)
			{
				return false;
			}
			return tts.WriteToNbt(stream, nID);
		}
        #endregion
    }
}
