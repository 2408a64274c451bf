using System;
using System.Collections.Generic;
using System.Xml;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// What a motor of a module (TTMotor) and a motor function on relays (TTMotorFnc) share: the
    /// way it is driven, its running times in seconds, the texts of its end positions, position
    /// feedback and the sun and wind protection that can stop it.
    /// </summary>
    public abstract class TTMotorBase : TTOutput
    {
        public MotorFunctionTypes mMotorFunctionType;
        public int mOpenningTime;
        public int mClosingTime;
        public MotorType mMotorType = new MotorType("0%", "100%");
        public TTFncSet FunctionSetSun = new TTFncSet();
        public TTFncSet FunctionSetWind = new TTFncSet();
        protected bool mHasFeedback;

        protected TTMotorBase(string name, int icon, int room, byte centrale, byte fnc, short nr, int power)
            : base(name, icon, room, centrale, fnc, nr, power)
        {
        }

        /// <summary>
        /// Whether the motor reports its position.
        /// </summary>
        public bool HashFeedback()
        {
            return mHasFeedback;
        }

        /// <summary>
        /// A start/stop motor has no direction to choose.
        /// </summary>
        public bool IsDirectionEnabled()
        {
            return mMotorFunctionType != MotorFunctionTypes.START_STOP;
        }

        /// <summary>
        /// The label code of the motor in exports: its function type.
        /// </summary>
        public int GetLabelCode()
        {
            return (int)mMotorFunctionType;
        }

        /// <summary>
        /// The settings of the motor as attributes of the current element.
        /// </summary>
        public void WriteMotorSettings(XmlTextWriter writer)
        {
            writer.WriteAttributeString("TYPE", ((int)mMotorFunctionType).ToString());
            writer.WriteAttributeString("OPENTIME", mOpenningTime.ToString());
            writer.WriteAttributeString("CLOSETIME", mClosingTime.ToString());
            writer.WriteAttributeString("DIRECTION", IsDirectionEnabled().ToString());
            writer.WriteAttributeString("FEEDBACK", mHasFeedback.ToString());
            writer.WriteAttributeString("ZEROTEXT", mMotorType.ZeroText);
            writer.WriteAttributeString("HUNDREDTEXT", mMotorType.HundredText);
        }

        protected T CopyMotorTo<T>(T other) where T : TTMotorBase
        {
            CopyScreenTo(other);
            other.mPower = mPower;
            other.mMotorFunctionType = mMotorFunctionType;
            other.mOpenningTime = mOpenningTime;
            other.mClosingTime = mClosingTime;
            other.mMotorType = mMotorType.Clone();
            other.FunctionSetSun = FunctionSetSun.Clone();
            other.FunctionSetWind = FunctionSetWind.Clone();
            other.mHasFeedback = mHasFeedback;
            return other;
        }

        /// <summary>
        /// Sets a function set read from a set line: '4' sun, '5' wind; other keys belong to the
        /// kind. False when the line is no set line.
        /// </summary>
        protected bool ReadFunctionSetLine(string line, out string key, out TTFncSet fncSet)
        {
            string[] par = IniReader.SplitRecord(line);
            key = null;
            fncSet = null;
            if (par.Length < 9 || par[0] != Nbt.tsfLogFnc)
            {
                return false;
            }
            key = par[1];
            fncSet = new TTFncSet(par);
            if (key == "4")
            {
                FunctionSetSun = fncSet;
            }
            else if (key == "5")
            {
                FunctionSetWind = fncSet;
            }
            return true;
        }

        protected void WriteProtection(NbtStreamWriter writer)
        {
            FunctionSetSun.WriteToNbt(writer, '4');
            FunctionSetWind.WriteToNbt(writer, '5');
        }

        /// <summary>
        /// The settings after name, central unit, room and icon in the file: type, times,
        /// feedback and the texts.
        /// </summary>
        protected object[] GetMotorFields()
        {
            return new object[] { (int)mMotorFunctionType, mOpenningTime, mClosingTime, mHasFeedback, mMotorType.ZeroText, mMotorType.HundredText };
        }

        protected void ReadMotorFields(string[] par, int start)
        {
            if (par.Length < start + 6)
            {
                return;
            }
            mMotorFunctionType = (MotorFunctionTypes)Int32.Parse(par[start]);
            mOpenningTime = Int32.Parse(par[start + 1]);
            mClosingTime = Int32.Parse(par[start + 2]);
            mHasFeedback = Boolean.Parse(par[start + 3]);
            mMotorType = new MotorType(par[start + 4], par[start + 5]);
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            base.PrintSettings(element, tabel);
            element.AddText(new string[] { "Type", mMotorFunctionType.ToString() }, new int[] { 10, 80 }, 3);
            element.AddText(new string[] { "Open / close", mOpenningTime + " s / " + mClosingTime + " s" }, new int[] { 10, 80 }, 3);
        }
    }
}
