/*
 * Holds one function setting (central unit, function code, load, action, level, option byte,
 * autofill flag and optional data bytes) and converts it to and from a tab-separated text line.
 * The string-array constructor parses a line into a temporary object, normalises it with
 * CheckTTFncSet and copies it into itself. WriteToNbt goes the other way: CheckTTFncSetForWrite
 * re-maps a clone and GetNbtString formats it. Setting the function code or action re-evaluates
 * whether a condition applies and raises PropertyChanged. The condition value itself is stored in
 * the first data byte.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.ComponentModel;

using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtbase.classes
{
    public class TTFncSet : INotifyPropertyChanged
    {
        private byte mFncB;
        private byte mActB;
        private byte mLvlB;
        /// <summary>
        /// Besides its own use, this byte holds the extra function's code for SetExtraFunctionSet
        /// and is what GetFunctionSelectorFunction returns for code 216 with action 112.
        /// </summary>
        public byte mOpt;
        public byte mCentrale;
        /// <summary>
        /// A load of -1 is the "no device" marker tested by HasDevice; every constructor starts
        /// from it.
        /// </summary>
        private short mLoadS;
        public byte[] mData;
        public bool mAutoFilled;
        /// <summary>
        /// Only remembers the last value that was notified; the EnableCondition getter recomputes
        /// rather than reading this.
        /// </summary>
        private bool mEnableCondition;

        public const string ENABLE_CONDITION_PROPERTY = "EnableCondition";
        public const string CONDITION_STRING_PROPERTY = "ConditionString";

        public byte mFnc
        {
            get { return mFncB; }
            // For codes 2 and 217 the condition check runs through the Act setter; all other codes
            // run it directly here.
            set
            {
                mFncB = value;
                switch (mFncB)
                {
                    case 2:
                        mOpt = 49;  // force ASCII TO OFF
                        Act = 2;
                        break;
                    case 217:
                        if (mFnc == 217)
                        {
                            mOpt = 49;  // force ASCII TO OFF
                        }
                        Act = 2;
                        // Replaces any existing data, so set data after the code when both are
                        // assigned.
                        mData = new byte[3] { (byte)7, (byte)7, (byte)7 };
                        break;
                    default:
                        EnableCondition = checkConditionEnable();
                        break;
                }
            }
        }
        public bool IsMotorFunctionSet
        {
            get
            {
                // Builds a fresh TTAdres from centrale, code and load on every read.
                return GetTTAdres().IsMotorFunction;
            }
        }

        public byte Act
        {
            get { return mActB; }
            set
            {
                if (mActB != value)
                {
                    mActB = value;
                }

                // Re-evaluated even when the action is unchanged, so a code written straight to
                // mFncB, as the full constructor does, is still reflected.
                EnableCondition = checkConditionEnable();
            }
        }

        public byte Lvl
        {
            get { return mLvlB; }
            set { mLvlB = value; }
        }

        public short Load
        {
            get { return mLoadS; }
            set { mLoadS = value; }
        }

        /// <summary>
        /// With code 0 and load -1, HasDevice reports false for a default instance.
        /// </summary>
        public TTFncSet()
        {
            mCentrale = 1;
            mLoadS = -1;
        }

        /// <summary>
        /// Routes the code through the mFnc setter, so codes 2 and 217 get their forced option,
        /// action and data. The centrale is assigned last, overriding the default of 1.
        /// </summary>
        public TTFncSet(byte fnc, short ld, byte centrale)
        {
            mCentrale = 1;
            mLoadS = -1;
            mFnc = fnc;
            Load = ld;
            Lvl = 255;
            mCentrale = centrale;
        }

        public TTFncSet(byte fnc, short ld, byte centrale, byte act, byte lvl, byte opt)
            : this(fnc, ld, centrale, act, lvl, opt, null)
        {
        }

        public TTFncSet(TTAdres adres, byte act, byte lvl, byte opt)
            : this(adres, act, lvl, opt, null)
        {
        }

        public TTFncSet(TTAdres adres, byte act, byte lvl, byte opt, byte[] data)
            : this(adres.mFnc, adres.mNr, adres.Centrale, act, lvl, opt, data)
        {
        }

        /// <summary>
        /// Writes mFncB directly, skipping the setter's forced values for codes 2 and 217. The
        /// later Act assignment still recomputes the condition flag with the new code.
        /// </summary>
        public TTFncSet(byte fnc, short ld, byte centrale, byte act, byte lvl, byte opt, byte[] data, bool autoFilled)
        {
            mCentrale = 1;
            mLoadS = -1;
            mFncB = fnc;
            Load = ld;
            Lvl = lvl;
            Act = act;
            mCentrale = centrale;
            mOpt = opt;
            mData = data;
            mAutoFilled = autoFilled;
        }

        public TTFncSet(byte fnc, short ld, byte centrale, byte act, byte lvl, byte opt, byte[] data)
            : this(fnc, ld, centrale, act, lvl, opt, data, false)
        {
        }

        public TTFncSet(byte fnc, short ld, byte centrale, byte act, byte lvl, byte opt, bool autofilled)
            : this(fnc, ld, centrale, act, lvl, opt, null, autofilled)
        {
        }

        /// <summary>
        /// Field layout after splitting on tabs: [0] is empty (the line starts with a tab), [1]
        /// type, [2] code, [3] centrale, [4] load, [5] action, [6] level, [7] option, [8] autofill,
        /// then [9..] data bytes. Any parse failure is caught and leaves the defaults (centrale 1,
        /// load -1).
        /// </summary>
        public TTFncSet(string[] nbtLine)
        {
            mCentrale = 1;
            mLoadS = -1;

            try
            {
                TTFncSet tempFncSet = new TTFncSet(byte.Parse(nbtLine[2]), short.Parse(nbtLine[4]), byte.Parse(nbtLine[3]),
                    byte.Parse(nbtLine[5]), byte.Parse(nbtLine[6]), byte.Parse(nbtLine[7]));

                if (nbtLine.Length > 9)
                {
                    // Example: 12 fields give a 3-byte data array from fields 9, 10 and 11.
                    tempFncSet.mData = new byte[nbtLine.Length - 9];
                    for (int i = 0; i < tempFncSet.mData.Length; i++)
                    {
                        tempFncSet.mData[i] = byte.Parse(nbtLine[9 + i]);
                    }
                }

                tempFncSet.mAutoFilled = bool.Parse(nbtLine[8]);

                // Runs after the data is filled in because code 18 reads the third data byte.
                tempFncSet.CheckTTFncSet();

                if (tempFncSet.Act == 60)
                {
                    tempFncSet.ConvertArgonautSenSetToExtraFuncSettings();
                }

                // Copy goes through the mFnc setter, but the action, option and non-empty data
                // copied afterwards override what that setter forced.
                Copy(tempFncSet);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs only when there is no data. It packs option and level into three bytes: byte 0 is
        /// the option and bytes 1–2 are the level as a short in BitConverter byte order. Example on
        /// little-endian: option 3, level 200 gives {3, 200, 0}. Level and option are then cleared.
        /// </summary>
        private void ConvertArgonautSenSetToExtraFuncSettings()
        {
            if (mData == null || mData.Length == 0)
            {
                // convert argonaut settings to argonaut settings data
                mData = new byte[3];
                mData[0] = mOpt;
                byte[] tempLoad = BitConverter.GetBytes((short)Lvl);
                Array.Copy(tempLoad, 0, mData, 1, tempLoad.Length);

                // reset argonaut settings
                Lvl = 0;
                mOpt = 0;
            }
        }

        /// <summary>
        /// Turns values read from a line into the in-memory form. CheckTTFncSetForWrite applies the
        /// reverse mappings when writing.
        /// </summary>
        public void CheckTTFncSet()
        {
            switch (mFnc)
            {
                case 5:
                    if ((Act == 5) || (Act == 12))
                    {
                        // Example: code 5 with action 12 becomes code 12 with action 0.
                        mFnc = Act;
                        Act = 0;
                    }
                    break;
                case 14:
                case 30:
                    if (Act != 0)
                    {
                        // On write, the load is moved back into the action, and load and centrale
                        // are zeroed.
                        Load = Act;
                        Act = 0;
                    }
                    break;
                case 18:
                    mFnc = 216;
                    if (Act == 101 || Act == 109)
                    {
                        // Needs at least three data bytes; the write side produces {218, 0, level}
                        // for these actions.
                        Lvl = mData[2];
                    }
                    break;
                case 20:
                case 51:
                    // Folds the centrale into bits 12 and up of the load. Example: centrale 2,
                    // load 5 gives 0x2005 = 8197; writing masks it back with 0x0FFF.
                    Load = (short)(Load | (mCentrale << 12));
                    break;
                case 103:
                    mFnc = 6;
                    break;
                case 118:
                    // Write reverses this: action = level, and level becomes 0xFF.
                    Lvl = Act;
                    Act = 0;
                    break;
                case 216:
                    if (mData != null)
                    {
                        // Restores the action and level that the write side stored as data
                        // {action, level} for centrale 0.
                        Act = mData[0];
                        Lvl = mData[1];
                    }
                    break;
                case 53:
                    if ((Load == 0) || (Load == 1))
                    {
                        Act = (byte)Load;
                        Load = 2;
                    }
                    break;
            }
        }

        ///<summary>
        /// Create and deep copy of the object
        ///</summary>
        public TTFncSet Clone()
        {
            // Data is copied into a new array, so the clone shares no bytes with the source;
            // PropertyChanged subscribers are not carried over.
            var ttf = new TTFncSet();
            ttf.Copy(this);

            return ttf;
        }

        ///<summary>
        /// Private deep copy method
        ///</summary>
        private void Copy(TTFncSet tfs)
        {
            mFnc = tfs.mFnc;
            Load = tfs.Load;
            mCentrale = tfs.mCentrale;
            Act = tfs.Act;
            Lvl = tfs.Lvl;
            mOpt = tfs.mOpt;
            mAutoFilled = tfs.mAutoFilled;
            // Null or empty source data leaves the target's data as it was.
            if (tfs.mData != null && tfs.mData.Length > 0)
            {
                mData = new byte[tfs.mData.Length];
                Array.Copy(tfs.mData, mData, tfs.mData.Length);
            }
        }

        public TTAdres GetTTAdres()
        {
            return new TTAdres(mCentrale, mFnc, Load);
        }

        public bool AddresEquals(int cen, int fnc, int ld)
        {
            if (ld != Load) return false;
            if (fnc != mFnc) return false;
            // Passing -1 as cen ignores the centrale and matches on code and load only.
            if (cen != -1)
            {
                if (cen != mCentrale) return false;
            }

            return true;
        }

        /// <summary>
        /// Data bytes (including the condition) and the autofill flag are not compared, so sets
        /// differing only there count as equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (!(obj is TTFncSet)) return false;

            TTFncSet tt = (TTFncSet)obj;

            if (mCentrale != tt.mCentrale) return false;
            if (mFnc != tt.mFnc) return false;
            if (Load != tt.Load) return false;
            if (Lvl != tt.Lvl) return false;
            if (mActB != tt.mActB) return false;
            if (mOpt != tt.mOpt) return false;

            return true;
        }

        public byte GetFunctionSelectorFunction()
        {
            switch (mFnc)
            {
                case 13: return 8;
                case 216:
                    if (Act == 112)
                    {
                        return mOpt;
                    }
                    else
                    {
                        return 216;
                    }
                case 119: return 129;
                default: return mFnc;
            }

        }

        public TTFncSet GetExtraFncSet()
        {
            if (mData == null || mData.Length < 2)
            {
                return new TTFncSet();
            }

            // Option is the extra code, level the centrale, and data bytes 0–1 the load in
            // big-endian order. Example: data {1, 44} gives load 300. With fewer than two bytes, a
            // default set (load -1) is returned.
            return new TTFncSet((byte)(mOpt), (short)((mData[0] << 8) | mData[1]), (byte)(Lvl), 0, 0, 0);
        }

        public void SetExtraFunctionSet(byte cen, byte fnc, short load)
        {
            mOpt = fnc;
            Lvl = cen;
            // Inverse of GetExtraFncSet. Example: load 300 gives {1, 44}, and load -1 gives {255,
            // 255}, which decodes back to -1.
            mData = new byte[] { (byte)((load & (0xFF00)) >> 8), (byte)(load & (0xFF)) };
        }

        /// <summary>
        /// Example with no data: code 20, centrale 1, load 5, action 0, level 255, option 0 gives
        /// "\tf\t20\t1\t5\t0\t255\t0\tFalse". The bool prints as True/False, which bool.Parse in
        /// the string-array constructor reads back.
        /// </summary>
        public string GetNbtString(char type = 'f')
        {
            if (mData == null)
            {
                return ("\t" + type.ToString() + "\t" + mFnc + "\t" + mCentrale + "\t" + Load + "\t"  +
                        Act + "\t" + Lvl + "\t" + mOpt + "\t" + mAutoFilled);
            }

            string dataString = "";

            for (int i = 0; i < mData.Length; i++)
            {
                dataString = dataString + "\t" + mData[i];
            }

            return ("\t" + type.ToString() + "\t" + mFnc + "\t" + mCentrale + "\t" + Load + "\t" + 
                    Act + "\t" + Lvl + "\t" + mOpt + "\t" + mAutoFilled + dataString);
        }

        public byte Condition
        {
            get
            {
                // Reading can create a one-byte data array and clear byte 0 when the current code
                // and action allow no condition.
                if (mData == null)
                {
                    mData = new byte[1];
                }

                if (!checkConditionEnable())
                {
                    mData[0] = (byte)0;
                }

                return mData[0];
            }
            set
            {
                if (mData == null)
                {
                    mData = new byte[1];
                }

                // The change event fires only when the stored byte actually changes; the setter
                // does not check whether conditions are enabled.
                if (mData[0] != value)
                {
                    mData[0] = value;
                    OnNotifyPropertyChanged("Condition");
                }
            }
        }
       
        public bool EnableCondition
        {
            get
            {
                return checkConditionEnable();
            }
            // Raises the change event only when the computed value differs from the last notified
            // one.
            private set
            {
                if (mEnableCondition != value)
                {
                    mEnableCondition = value;
                    OnNotifyPropertyChanged(ENABLE_CONDITION_PROPERTY);
                }
            }
        }

        /// <summary>
        /// True for codes 2 and 23, code 20 with action 28 or 87, code 31 with action 59 or 60, and
        /// code 6 with action 11; false otherwise.
        /// </summary>
        private bool checkConditionEnable()
        {
            switch (mFnc)
            {
                case 2:
                case 23:
                    {
                        return true;
                    }
                case 20:
                    {
                        if (Act == 28 || Act == 87)
                        {
                            return true;
                        }
                        break;
                    }
                case 31:
                    {
                        if (Act == 59 || Act == 60)
                        {
                            return true;
                        }
                        break;
                    }
                case 6:
                    {
                        if (Act == 11)
                        {
                            return true;
                        }
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }
            return false;
        }

        public void NextCondtion()
        {
            // next condition
            byte newCondition = Condition;
            // Cycles 0→1→2→3→4→0; any stored value above 4 also restarts at 0. It reads through
            // the getter, so a disabled set starts from 0.
            if (newCondition < 4)
            {
                newCondition++;
            }
            else
            {
                newCondition = 0;
            }
            Condition = newCondition;
        }

        public string ConditionString
        {
            get
            {

                switch (Condition)
                {
                    case 0: return "-";
                    case 1: return "Ge/Dg";
                    case 2: return "Ge+Dg";
                    case 3: return "Sc";
                    case 4: return "Men";
                    // Stored values above 4 have no label and show as an empty string.
                    default: return "";
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnNotifyPropertyChanged(string property)
        {
            // Without subscribers the event is null, so the check avoids invoking it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public bool HasDevice()
        {
            // Code 0 or the load marker -1 both mean nothing is assigned.
            if ((mFnc == 0) || (Load == -1))
                return false;

            return true;
        }

        public bool IsEdgeTriggeredRequired()
        {
            switch ((Functions)mFnc)
            {
                // trans start/trans stop requires an eddge of the function
                case Functions.TRANS:
                    return true;
                //start/stop motor
                case Functions.MOTOR:
                    // For MOTOR only action 14 needs an edge; other motor actions fall through to
                    // false.
                    if (Act == 14)
                    {
                        return true;
                    }
                    break;
                //lower/higher mode select is edge triggered
                case Functions.MOTION:
                    return true;
                //set alarm; clr alarm is controlled by writing value
                case Functions.SENSOR:
                case Functions.SENSEXT:
                    if (Act == 92) return true;
                    break;
            }

            return false;
        }

        public bool WriteToNbt(StreamWriter stwr, char type)
        {
            // Code 0 writes nothing and returns false. Otherwise a converted clone is written,
            // leaving this object unchanged.
            if (mFnc == 0)
            {
                return false;
            }

            // do PKTP special settings
            var t = CheckTTFncSetForWrite();
            stwr.WriteLine(t.GetNbtString(type));

            return true;
        }

        public TTFncSet CheckTTFncSetForWrite()
        {
            // Works on a clone so the in-memory object keeps its read-side form.
            var t = Clone();

            switch (t.mFnc)
            {
                // special logic door = prog relais:
                case 6:
                case 55:
                    // Code 103 is turned back into 6 when read; code 55 is not restored to 55.
                    t.mFnc = 103;
                    break;
                case 20:
                    // Strips the centrale bits added on read. Example: 0x2005 becomes 5.
                    t.Load = (short)(t.Load & (0x0FFF));
                    break;
                case 31:
                case 119:
                case 129:
                    // Keeps only the low byte. Example: 0x0305 becomes 5.
                    t.Load = (short)(t.Load & (0xFF));
                    break;
                // argonaut square hold time
                case 118:
                    t.Act = t.Lvl;
                    t.Lvl = 0xFF;
                    break;
                // special logic shutter:
                case 51:
                    t.Load = (short)(t.Load & (0x0FFF));
                    break;
                // map start to input action start in preconfigured modules
                case 14:
                case 30:
                    t.Act = (byte)(t.Load);
                    t.Load = 0;
                    t.mCentrale = 0;
                    break;
                // special logic sense sets rauwe data
                case 216:
                    if (t.mCentrale != 0)
                    {
                        // Becomes code 18, which the read side maps back to 216, taking level from
                        // data byte 2.
                        t.mFnc = 18;
                        if ((t.Act == 101) || (t.Act == 109))
                        {
                            t.mData = new byte[] { 218, 0, t.Lvl };
                            t.Lvl = (byte)0xFF;
                        }
                    }
                    else
                    {
                        if (t.Load != 0)
                        {
                            // Action and level move into data for code 216 to restore on read;
                            // action becomes 101, and level and option become 0.
                            t.mData = new byte[] { t.Act, t.Lvl };
                            t.Lvl = 0;
                            t.Act = 101;
                            t.mOpt = 0;
                        }
                    }
                    break;
                // no writing functionset, general writing idle
                case 0: break;
            }
            return t;
        }
    }
}
