/*
 * Keeps one audio source on a central unit together with the names of its presets. Whether an
 * action has a serial code is found by looking up the serial brand and type in SerialLibrary for
 * this source's number. Preset names are reported only for presets with a code, and changes fire a
 * PresetNames property-changed event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.irtable;
using System.Resources;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    public partial class TTAudioSource : TTDevice
    {
        public bool mControlled;
        public bool mInternal;
        private string mSerialBrand;
        private string mSerialType;
        /// <summary>
        /// Source number on the serial device; GetCodeFor passes it to the serial type to pick this
        /// source's codes.
        /// </summary>
        public int mNrOnDev;
        /// <summary>
        /// Keyed by preset number; the setters keep keys in 0..9, use key 0 for preset 10 and store
        /// names trimmed.
        /// </summary>
        private SortedList<int, String> m_PresetNames = new SortedList<int, string>();

        /// <summary>
        /// An audio source (function 119) on an audio interface: whether it is controlled by the
        /// serial device, whether it is internal to it, its number on that device and the serial
        /// brand and type of the device.
        /// </summary>
        public TTAudioSource(string name, int load, int centrale, bool controlled, bool isInternal, int nrOnDev, string serialBrand, string serialType)
            : base(name, (byte)centrale, (byte)device.AudioSource, (short)load)
        {
            mControlled = controlled;
            mInternal = isInternal;
            mNrOnDev = nrOnDev;
            mSerialBrand = serialBrand;
            mSerialType = serialType;
        }

        public override object Clone()
        {
            // The clone gets its own sorted list and new string instances, so renaming presets on
            // it leaves this source unchanged.
            TTAudioSource other = new TTAudioSource(String.Copy(Name), Load, Centrale, mControlled, mInternal, mNrOnDev, mSerialBrand, mSerialType);
            SortedList<int, string> newnaam = new SortedList<int, string>();
            foreach (KeyValuePair<int, string> p in m_PresetNames)
            {
                newnaam.Add(p.Key, String.Copy(p.Value));
            }
            other.m_PresetNames = newnaam;

            return other;
        }

        public SortedList<int, String> PresetNames
        {
            get
            {
                return m_PresetNames;
            }
            // Fires PresetNames only when a different list instance is assigned; editing entries
            // of the returned list fires nothing.
            private set
            {
                if (m_PresetNames != value)
                {
                    m_PresetNames = value;
                    DoipEventBroadCast.FirePropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("PresetNames"));
                }
            }
        }

        /// <summary>
        /// Stores the code's display name, or the preset number as text when that name is null or
        /// empty; SortedList.Add throws if the preset already has an entry.
        /// </summary>
        private void addPreset(Actions act, int preset)
        {
            if (!this.HasCodeFor(act)) return;
            String name = this.GetCodeFor(act).DispName;
            if (name == null || name == "")
                m_PresetNames.Add(preset, String.Concat(preset));
            else
                m_PresetNames.Add(preset, name);
        }

        public override String ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            // Central unit goes in bits 24–31, function in bits 16–23 and load below;
            // GenerateLookUpKey builds the same key from a central unit and load, so a source can
            // be found without an instance.
            return Centrale << 24 | Fnc << 16 | Load;
        }

        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | (int)device.AudioSource << 16 | load;
        }

        public bool HasPresetCodeFor(int preset)
        {
            // Preset 0 and preset 10 both map to PRESET_10, matching key 0 used for preset 10; any
            // number outside 0..10 has no code.
            switch (preset)
            {
                case 1: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_1);
                case 2: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_2);
                case 3: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_3);
                case 4: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_4);
                case 5: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_5);
                case 6: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_6);
                case 7: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_7);
                case 8: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_8);
                case 9: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_9);
                case 0:
                case 10: return this.HasCodeFor(be.cyladex.nbtbase.constants.Actions.PRESET_10);
                default: break;
            }
            return false;
        }

        public bool HasCodeFor(Actions belvevikaction)
        {
            return (GetCodeFor(belvevikaction) != null);
        }

        public SerialCode GetCodeFor(Actions belvevikaction)
        {
            return ((SerialTypeAV)SerialLibrary.mSerialBrands[mSerialBrand].mTypes[mSerialType]).GetSourceCodeForAction(belvevikaction, mNrOnDev, false);
        }

        public string GetPresetRealName(int nr)
        {
            try
            {
                // Preset 10 is stored under key 0. A preset without a serial code reports no name
                // even if one is stored, and any exception, including one from the serial lookup,
                // yields "".
                if (nr == 10) nr = 0;
                if (!HasPresetCodeFor(nr)) return "";
                if (m_PresetNames.ContainsKey(nr)) return m_PresetNames[nr].Trim(); else return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public String GetPresetDisplayName(int nr)
        {
            try
            {
                if (nr == 10) nr = 0;
                String s = GetPresetRealName(nr);
                if (s != "") return s;
                // An unnamed preset gets a single space when a later preset up to 10 has a name,
                // else "". E.g. with only preset 5 named, presets 1–4 give " " and 6–9 give "".
                if (nr == 0) return "";
                for (int i = nr + 1; i <= 10; i++)
                {
                    if (!GetPresetRealName(i).Equals("")) return " ";
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public void SetPresetName(int nr, String name)
        {
            try
            {
                // Only keys 0..9 are accepted, so preset 10 must be passed as 0 here. A blank name
                // removes the entry without an event, and a null name is ignored.
                if (nr > 9 || nr < 0) return;
                if (name.Trim().Equals(""))
                {
                    m_PresetNames.Remove(nr);
                    return;
                }

                if (m_PresetNames.ContainsKey(nr))
                {
                    m_PresetNames[nr] = name.Trim();
                }
                else
                {
                    m_PresetNames.Add(nr, name.Trim());
                }
                // Fires even when the stored name was already equal; TrySetPresetName skips that
                // case.
                DoipEventBroadCast.FirePropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("PresetNames"));

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Changes the preset name and returns true if a change was made, returns false if a change was attempted but no change was made.
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool TrySetPresetName(int nr, String name)
        {
            try
            {
                // Blank names still remove the entry but return false with no event; null names
                // also return false.
                if (nr > 9 || nr < 0) return false;
                if (name.Trim().Equals(""))
                {
                    m_PresetNames.Remove(nr);
                    return false;
                }

                if (m_PresetNames.ContainsKey(nr))
                {
                    if (m_PresetNames[nr] == name.Trim())
                    {
                        return false;
                    }
                    m_PresetNames[nr] = name.Trim();
                }
                else
                {
                    m_PresetNames.Add(nr, name.Trim());
                }
                DoipEventBroadCast.FirePropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("PresetNames"));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal List<byte> BuildNamePacket()
        {
            List<byte> data = new List<byte>();
            // Two bytes hold the central unit in the top four bits and the load in the low twelve,
            // in machine byte order; e.g. central 1, load 5 gives 0x1005. The function byte and
            // three zero bytes complete a six-byte header.
            data.AddRange(BitConverter.GetBytes((ushort)((Centrale << 12) | Load)));
            data.Add((byte)device.AudioSource);
            data.Add(0);
            data.Add(0);
            data.Add(0);
            // The UTF-16 little-endian name is cut or zero-padded so the packet is exactly 106
            // bytes, leaving room for 50 characters.
            data.AddRange(System.Text.UnicodeEncoding.Unicode.GetBytes(this.Name));
            if (data.Count > 106) data = data.GetRange(0, 106);
            data.AddRange(new byte[106 - data.Count]);
            return data;
        }

    }
}
