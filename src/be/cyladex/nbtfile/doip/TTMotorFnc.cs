using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.motors;
using Nbt.Serialization;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A motor function (function 6): a motor driven by up to three relays (FunctionSet1 to 3,
    /// as its function type needs them). mAfwOmlaag and mAfwOmhoog are the corrections in
    /// seconds for going down and up. It is kept in the table under GetHashCode:
    /// central unit in bits 16 and up, number below.
    /// </summary>
    public class TTMotorFnc : TTMotorBase, INbtSerializable
    {
        public TTFncSet FunctionSet1 = new TTFncSet();
        public TTFncSet FunctionSet2 = new TTFncSet();
        public TTFncSet FunctionSet3 = new TTFncSet();
        public int mAfwOmlaag;
        public int mAfwOmhoog;

        /// <summary>
        /// An empty motor function, to be filled by InitFromNbt.
        /// </summary>
        public TTMotorFnc()
            : this("", 0, 0, 0, 0, 0, 0, 0)
        {
        }

        public TTMotorFnc(string name, int room, int icon, byte centrale, short nr, int afwOmlaag, int afwOmhoog, int runTime)
            : base(name, icon, room, centrale, 6, nr, 0)
        {
            mMotorFunctionType = MotorFunctionTypes.POWER_AND_DIRECTION;
            mAfwOmlaag = afwOmlaag;
            mAfwOmhoog = afwOmhoog;
            mOpenningTime = runTime;
            mClosingTime = runTime;
        }

        /// <summary>
        /// The relay that runs the motor.
        /// </summary>
        public void SetMotor(TTFncSet fncSet)
        {
            FunctionSet1 = fncSet;
        }

        /// <summary>
        /// The second relay (direction, or down).
        /// </summary>
        public void SetLight(TTFncSet fncSet)
        {
            FunctionSet2 = fncSet;
        }

        public override int GetHashCode()
        {
            return Centrale << 16 | (ushort)Load;
        }

        public override object Clone()
        {
            TTMotorFnc other = CopyMotorTo(new TTMotorFnc());
            other.FunctionSet1 = FunctionSet1 == null ? new TTFncSet() : FunctionSet1.Clone();
            other.FunctionSet2 = FunctionSet2 == null ? new TTFncSet() : FunctionSet2.Clone();
            other.FunctionSet3 = FunctionSet3 == null ? new TTFncSet() : FunctionSet3.Clone();
            other.mAfwOmlaag = mAfwOmlaag;
            other.mAfwOmhoog = mAfwOmhoog;
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new TTFncSet[] { FunctionSet1, FunctionSet2, FunctionSet3, FunctionSetSun, FunctionSetWind };
        }

        #region INbtSerializable

        /// <summary>
        /// tag;6;number;name;central unit;room;icon;down;up;type;open;close;feedback;0 text;100 text,
        /// then the sets '1' to '3' and the sun and wind sets.
        /// </summary>
        public void WriteToNbt(NbtStreamWriter writer, DoipTable table)
        {
            List<object> fields = new List<object>() { Nbt.tsfHeader, 6, Load, Name, Centrale, Room, Icon, mAfwOmlaag, mAfwOmhoog };
            fields.AddRange(GetMotorFields());
            writer.WriteValues(fields.ToArray());
            if (FunctionSet1 != null)
            {
                FunctionSet1.WriteToNbt(writer, '1');
            }
            if (FunctionSet2 != null)
            {
                FunctionSet2.WriteToNbt(writer, '2');
            }
            if (FunctionSet3 != null)
            {
                FunctionSet3.WriteToNbt(writer, '3');
            }
            WriteProtection(writer);
        }

        public void InitFromNbt(string line, int version)
        {
            string[] par = line.Split(';');
            Load = Int16.Parse(par[2]);
            Name = par[3];
            if (par.Length > 8)
            {
                Centrale = Byte.Parse(par[4]);
                Room = Int32.Parse(par[5]);
                Icon = Int32.Parse(par[6]);
                mAfwOmlaag = Int32.Parse(par[7]);
                mAfwOmhoog = Int32.Parse(par[8]);
                ReadMotorFields(par, 9);
            }
        }

        public void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false)
        {
            string key;
            TTFncSet fncSet;
            if (!ReadFunctionSetLine(line, out key, out fncSet))
            {
                return;
            }
            switch (key)
            {
                case "1":
                    FunctionSet1 = fncSet;
                    break;
                case "2":
                    FunctionSet2 = fncSet;
                    break;
                case "3":
                    FunctionSet3 = fncSet;
                    break;
            }
        }

        #endregion
    }
}
