using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.motors;
using Nbt.Serialization;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A motor of a motor module (kind 103 in the file). Its function type follows the module:
    /// the TDS motor modules drive their motors their own way, other modules up/down.
    /// </summary>
    public class TTMotor : TTMotorBase, INbtSerializable
    {
        private const byte MOTOR_FNC = 103;

        /// <summary>
        /// The time in seconds the motor keeps running after reaching its end position.
        /// </summary>
        public int mSettlingTime;
        private int mNumber;

        private TTMotor(MotorFunctionTypes type, string name, int icon, int room, byte centrale, short nr, int power)
            : base(name, icon, room, centrale, MOTOR_FNC, nr, power)
        {
            mMotorFunctionType = type;
        }

        /// <summary>
        /// The function type of the motors of a module kind.
        /// </summary>
        private static MotorFunctionTypes GetMotorFunctionType(Interfaces kind)
        {
            switch (kind)
            {
                case Interfaces.AURUS_TSP:
                    return MotorFunctionTypes.TDS13524;
                case Interfaces.AURUS_TSE:
                    return MotorFunctionTypes.TDS13525;
                case Interfaces.AURUS_TSV:
                    return MotorFunctionTypes.TDS13526;
                default:
                    return MotorFunctionTypes.UP_DOWN;
            }
        }

        /// <summary>
        /// A motor of a module read from a file, with running time and settling time.
        /// </summary>
        public static TTMotor CreateTTMotor(Interfaces kind, string name, int icon, int room, byte centrale, short nr, int power, int runTime, int settlingTime)
        {
            TTMotor motor = new TTMotor(GetMotorFunctionType(kind), name, icon, room, centrale, nr, power);
            motor.mOpenningTime = runTime;
            motor.mClosingTime = runTime;
            motor.mSettlingTime = settlingTime;
            return motor;
        }

        /// <summary>
        /// An empty motor of a module kind, to be filled by InitFromNbt.
        /// </summary>
        public static TTMotor CreateInstance(Interfaces kind)
        {
            return new TTMotor(GetMotorFunctionType(kind), "", 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// A new, unnamed motor of a module kind; hasFeedback tells whether the module reports
        /// the position of its motors.
        /// </summary>
        public static TTMotor CreateMotorOfKind(Interfaces kind, byte centrale, short nr, bool hasFeedback)
        {
            TTMotor motor = new TTMotor(GetMotorFunctionType(kind), "", 0, 0, centrale, nr, 0);
            motor.mHasFeedback = hasFeedback;
            return motor;
        }

        /// <summary>
        /// The index of the motor on its module, written as the device index.
        /// </summary>
        public void SetNumber(int number)
        {
            mNumber = number;
        }

        public override object Clone()
        {
            TTMotor other = CopyMotorTo(new TTMotor(mMotorFunctionType, "", 0, 0, 0, 0, 0));
            other.mSettlingTime = mSettlingTime;
            other.mNumber = mNumber;
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new TTFncSet[] { FunctionSetSun, FunctionSetWind };
        }

        #region INbtSerializable

        /// <summary>
        /// A device line (index;103;number;name;icon;room;power;settling;type;open;close;feedback;
        /// 0 text;100 text) and the sun and wind sets. A motor without a name gets the empty name.
        /// </summary>
        public void WriteToNbt(NbtStreamWriter writer, DoipTable table)
        {
            List<object> fields = new List<object>() { Load, Name.Trim().Length == 0 ? Nbt.tsfEmpty : Name, Icon, Room, mPower, mSettlingTime };
            fields.AddRange(GetMotorFields());
            writer.Simple(Nbt.tsfEmpty, mNumber, MOTOR_FNC, fields.ToArray());
            WriteProtection(writer);
        }

        public void InitFromNbt(string line, int version)
        {
            string[] par = IniReader.SplitRecord(line);
            mNumber = Int32.Parse(par[1]);
            Load = Int16.Parse(par[3]);
            Name = par[4] == Nbt.tsfEmpty ? "" : par[4];
            if (par.Length > 8)
            {
                Icon = Int32.Parse(par[5]);
                Room = Int32.Parse(par[6]);
                mPower = Int32.Parse(par[7]);
                mSettlingTime = Int32.Parse(par[8]);
                ReadMotorFields(par, 9);
            }
        }

        public void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false)
        {
            string key;
            TTFncSet fncSet;
            ReadFunctionSetLine(line, out key, out fncSet);
        }

        #endregion
    }
}
