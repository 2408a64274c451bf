/*
 * Models one input zone whose behaviour is picked by an integer type code: temperature types (1,
 * 6, 101, 104, 105, 106), light types (3 to 5), type 2, analogue types (7 and 102) and pulse
 * counters (8 and 9). Setpoints are held as floats and turned into the byte and short encodings of
 * that type, and back, by the paired Get/Set Byte and Short methods, GetTDSValueFromLevel and
 * GetSensorValueString. Types 1 and 105 keep two sides, index 0 for heating and index 1 for
 * cooling, each with a function code and up to three loads. SetFunctionSet and
 * ApplyTemperatureFunctionSet fill these sides while reading, and WriteToNbt writes them back
 * under the same tags. The Allow, SpeedCount and StepSize properties derive the modes offered from
 * type and functions and feed Print, GetScreenOptionShort and the preset lists of
 * InitPresetUpDownControl; the type must be changed through SetType so the icon follows it.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

#endregion

namespace be.cyladex.nbtfile.doip
{
    public partial class TTSensor : TTMultiRoomScreenDevice, ICloneable, IPrintable
    {
        #region Fields

        /// <summary>
        /// Picks the raw full scale for types 7 and 102: 880 for signal type 2, 704 for signal type
        /// 3 (whose raw codes start at 176), and 1023 otherwise; GetTDSValueFromLevel encodes a
        /// value only for signal types 0 to 3.
        /// </summary>
        public int mSignalType;
        /// <summary>
        /// Unit label appended to analogue values and to pulse totals; the constructor turns null
        /// into an empty label, so formatting never meets null here.
        /// </summary>
        public string mUnit;
        /// <summary>
        /// Unit label appended to pulse-counter values shown in real-time form.
        /// </summary>
        public string mRTUnit;
        /// <summary>
        /// Lower end of the analogue range for types 7 and 102; for pulse counters the same field
        /// is read and written as PulseCountPerTotalUnit, so changing one name changes the other.
        /// </summary>
        public float mMinimum;
        /// <summary>
        /// Upper end of the analogue range for types 7 and 102; for pulse counters it is the same
        /// storage as RTUnitsPerTotalUnit.
        /// </summary>
        public float mMaximum;
        /// <summary>
        /// Decimals used to round and format analogue and pulse values; the preset labels of
        /// InitPresetUpDownControl round to two more than this.
        /// </summary>
        public int mDecimals;
        /// <summary>
        /// External zone number printed and written for types 6, 101, 104 and 106; for pulse
        /// counters it is also TimeBase, whose codes 2, 3 and 4 give factors 60, 3600 and 86400 and
        /// any other code gives 1.
        /// </summary>
        public int mExternalZoneNr;

        /// <summary>
        /// System number written for types 6 and 104 and shown by GetExternalSensZoneStr for
        /// interface 241; for pulse counters any value above 0 reads as ShowRealTime.
        /// </summary>
        public int mSystemNr;

        /// <summary>
        /// Backing store of SensMaxTemp; the setter keeps it within 20 to 40, while the short
        /// constructor writes 40 to it directly.
        /// </summary>
        private float _sensorsPresentTemp;
        /// <summary>
        /// Type code that nearly every property and conversion switches on; SetType writes it and
        /// also picks the icon from it.
        /// </summary>
        private int _programmingTypeTemp;
        /// <summary>
        /// Day setpoint; for temperature types in degrees, for other types in the unit that
        /// GetByteValue and ToSensorValue convert.
        /// </summary>
        private float _tempDay;
        private float _tempNight;
        /// <summary>
        /// Standby and compensation are offsets rather than levels: they are encoded with delta
        /// set, so the 80 or 2730 base is not added.
        /// </summary>
        private float _tempStandby;
        private float _tempCompensation;
        private float _tempCoolingNight;
        /// <summary>
        /// Two function codes, index 0 for the heating side and index 1 for the cooling side of
        /// types 1 and 105; other types use index 0. Clone, HasIdenticalHeatCoolSettings and the
        /// Allow properties read both entries, so each of these arrays needs at least two.
        /// </summary>
        private int[] _tempFunction;
        /// <summary>
        /// First load of each side; for function 22 it holds the key into the table's fan coil
        /// functions, for function 2 the first channel, for 56 and 57 the first speed.
        /// </summary>
        private int[] _tempLoadDay;
        /// <summary>
        /// Second load of each side: the second channel of function 2 and the second speed of 56
        /// and 57; WriteMainFunctionSet also writes index 0 as the option byte.
        /// </summary>
        private int[] _tempLoadXchangeDay;
        /// <summary>
        /// Third load of each side, used for the third speed of functions 56 and 57.
        /// </summary>
        private int[] _tempLoadNight;
        /// <summary>
        /// Backing store of ChartIndex; the setter keeps it within 0 to 100.
        /// </summary>
        private int _tempChartIndex;
        /// <summary>
        /// Step in tenths of the preset unit, returned by StepSize only for types 101 and 104.
        /// </summary>
        private int _tempStepSize;
        /// <summary>
        /// Stored speed count, filled by SetFanCoilLd, SetIrCookieLd, RefreshFanSpeed and the
        /// SpeedCount setter; SpeedCount returns it only in some type and function cases.
        /// </summary>
        private int _tempSpeedCount;
        /// <summary>
        /// Flags written in front of the heating and cooling system type values by
        /// WriteTemperatureSettings.
        /// </summary>
        private bool _TempHeatingSystemType;
        private bool _TempCoolingSystemType;
        private CoolingSystemType _TempCoolingSystemTypeValue;
        private HeatingSystemType _TempHeatingSystemTypeValue;
        /// <summary>
        /// Swing flag, reported by HasSwing for type 106 and filled from the IR cookie in
        /// SetIrCookieLd.
        /// </summary>
        private bool _tempHasSwing;
        /// <summary>
        /// Auto speed offered by the external unit; it is written for types 101, 104 and 106 and is
        /// what lets type 106 report HasAutoSpeed.
        /// </summary>
        public bool mExternalAutoSpeed;
        /// <summary>
        /// Auto mode flag; here it is only copied by Clone and written for types 101, 104 and 106.
        /// </summary>
        public bool mExternalAutoMode;
        /// <summary>
        /// Mode flags shared by both sides; SetFanCoilLd and SetIrCookieLd overwrite all of them at
        /// once, so the last call wins. The Allow properties return them for types 101, 104 and
        /// 106, and for types 1 and 105 when function 22 is on the matching side.
        /// </summary>
        private bool _tempAllowHeating;
        private bool _tempAllowCooling;
        private bool _tempAllowVentilation;
        private bool _tempAllowDry;

        #endregion

        #region Constructors

        /// <summary>
        /// A new sensor of type 0 with empty function sets; the reader sets the type afterwards. It
        /// follows the installation's heating and cooling types, which the input form then gives it
        /// (SetCoolHeatMode), and its presets may go up to the top of the 20 to 40 range that the
        /// form's maximum list offers.
        /// </summary>
        public TTSensor(string name, int centrale, short nr)
            : this(0, 0f, 0f, 0f, 0f, 0f, new int[2], new int[2], new int[2], new int[2], name, (byte)centrale, nr, 0, "", 0f, 0f, 0, "")
        {
            _TempHeatingSystemType = true;
            _TempCoolingSystemType = true;
            // The field is written directly, so the setter's range check and change event are not
            // involved during construction.
            _sensorsPresentTemp = 40f;
        }

        /// <summary>
        /// Full constructor used by Clone and the short constructor. The four arrays are kept by
        /// reference, not copied, so a caller must not hand the same arrays to two sensors; Clone
        /// builds fresh ones.
        /// </summary>
        public TTSensor(int type, float compensation, float day, float night, float standby, float coolingNight,
            int[] function, int[] loadDay, int[] loadXchangeDay, int[] loadNight, string name, byte centrale, short nr,
            int signalType, string unit, float minimum, float maximum, int decimals, string rtUnit)
            : base(name, centrale, 20, nr, 0)
        {
            _tempCompensation = compensation;
            _tempDay = day;
            _tempNight = night;
            _tempStandby = standby;
            _tempCoolingNight = coolingNight;
            _tempFunction = function;
            _tempLoadDay = loadDay;
            _tempLoadXchangeDay = loadXchangeDay;
            _tempLoadNight = loadNight;
            mSignalType = signalType;
            // Null units become empty labels so later concatenation and writing never see null.
            mUnit = unit ?? "";
            mMinimum = minimum;
            mMaximum = maximum;
            mDecimals = decimals;
            mRTUnit = rtUnit ?? "";
            // SetType runs last; it stores the type and picks icon 11 for temperature types or 3
            // for the rest.
            SetType(type);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Print writes the whole zone block in one pass, so one page is always reported.
        /// </summary>
        public int RequiredPages
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Highest preset offered to types 1 and 105 by GetSensPresetMax and encoded by
        /// GetSensMaxTemp. The setter clamps instead of rejecting: 15 becomes 20, 45 becomes 40,
        /// 25.5 is kept.
        /// </summary>
        public float SensMaxTemp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _sensorsPresentTemp; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Equal values return early, so no change event is raised for them.
                if (_sensorsPresentTemp == value) return;
                
                if (value < 20f)
                    _sensorsPresentTemp = 20f;
                else if (value > 40f)
                {
                    _sensorsPresentTemp = 40f;
                }
                else
                {
                    _sensorsPresentTemp = value;
                }
                OnPropertyChanged("SensMaxTemp");
            }
        }

       

        /// <summary>
        /// Flag written together with HeatingSystemType.Value; the event fires only when the flag
        /// really changes.
        /// </summary>
        public bool UseDefaultHeatingType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _TempHeatingSystemType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_TempHeatingSystemType == value) return;
                
                _TempHeatingSystemType = value;
                OnPropertyChanged("UseDefaultHeatingType");
            }
        }

        /// <summary>
        /// Flag written together with CoolingSystemType.Value in WriteTemperatureSettings; equal
        /// values return without an event.
        /// </summary>
        public bool UseDeafultCoolingType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _TempCoolingSystemType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_TempCoolingSystemType == value) return;
                _TempCoolingSystemType = value;
                OnPropertyChanged("UseDefaultCoolingType");
            }
        }

        /// <summary>
        /// Cooling system type whose Value WriteTemperatureSettings writes after the cooling flag.
        /// </summary>
        public CoolingSystemType CoolingSystemType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _TempCoolingSystemTypeValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_TempCoolingSystemTypeValue == value) return;
                _TempCoolingSystemTypeValue = value;
                OnPropertyChanged("CoolingSystemType");
            }
        }

        /// <summary>
        /// Heating system type whose Value WriteTemperatureSettings writes after the heating flag.
        /// </summary>
        public HeatingSystemType HeatingSystemType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _TempHeatingSystemTypeValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_TempHeatingSystemTypeValue == value) return;

                if (_TempHeatingSystemTypeValue == value) return;
                _TempHeatingSystemTypeValue = value;
                OnPropertyChanged("HeatingSystemType");
            }
        }

        /// <summary>
        /// A value outside 0 to 100 resets the index to 0 instead of clamping it: 150 gives 0, 60
        /// is kept. Any non-zero index makes IsManual true and so sets the lock bit in
        /// GetScreenOptionShort. No change event is raised.
        /// </summary>
        public int ChartIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _tempChartIndex; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (value < 0 || value > 100)
                    _tempChartIndex = 0;
                else
                    _tempChartIndex = value;
            }
        }

        /// <summary>
        /// Step in tenths used by the preset lists and packed by GetScreenOptionShort. Types 101
        /// and 104 return the stored value, type 106 gives 10 (1.0), the other temperature types
        /// give 5 (0.5), and all else gives 1. The setter always stores, but the stored value is
        /// only read back for 101 and 104.
        /// </summary>
        public int StepSize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (_programmingTypeTemp == 104 || _programmingTypeTemp == 101)
                    return _tempStepSize;

                if (_programmingTypeTemp == 106) return 10;
                
                if (IsTemperatureSensor())
                    return 5;
                
                return 1;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _tempStepSize = value;
            }
        }

        public int SpeedCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Non-temperature types and uncontrolled sensors have no speeds at all.
                if (!IsTemperatureSensor()) return 0;
                
                if (!IsControlled()) return 0;

                if (IsCyladexTemperatureSensor())
                {
                    //if 1 off function && 1 fancoil return 3 else return 1
                    //if 1 fancoil return fanspeedsleds
                    if (_tempFunction[0] == 22 || _tempFunction[1] == 22)
                    {
                        // With a fan coil function on either side the count comes from the stored
                        // value that SetFanCoilLd or RefreshFanSpeed took from the fan coil.
                        return _tempSpeedCount;
                    }
                    // Functions 56 and 57 drive three loads, one per speed, so three speeds are
                    // reported.
                    if (_tempFunction[0] == 56 || _tempFunction[0] == 57 || _tempFunction[1] == 56 ||
                        _tempFunction[1] == 57)
                        return 3;
                    return 1;
                }
                // Type 6 has one speed; 101, 104, 106 and any other controlled temperature type
                // report the stored count.
                switch (_programmingTypeTemp)
                {
                    case 6: //LMS
                        return 1;
                    case 106: //IrCookie
                    default:
                        return _tempSpeedCount;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _tempSpeedCount = value;
            }
        }

        /// <summary>
        /// Only type 106 reports no measured value; every other type reports one.
        /// </summary>
        public bool HasMeasuredValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (_programmingTypeTemp == 106) //irCookie
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Auto speed needs at least two speeds; then it is on for every type but 106, where it
        /// follows mExternalAutoSpeed.
        /// </summary>
        public bool HasAutoSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if ((SpeedCount == 0) || (SpeedCount == 1)) return false;
                
                return _programmingTypeTemp != 106 || mExternalAutoSpeed;
            }
        }

        /// <summary>
        /// Type 101 always reports swing, type 106 reports the stored flag, and every other type
        /// reports none; the setter stores whatever it gets.
        /// </summary>
        public bool HasSwing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                switch (_programmingTypeTemp)
                {
                    case 101: return true;
                    case 106: return _tempHasSwing;
                    default: return false;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _tempHasSwing = value; }
        }

        /// <summary>
        /// Dry mode is only possible for types 101, 104 and 106, where it follows the stored flag.
        /// </summary>
        public bool AllowDry
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                switch (_programmingTypeTemp)
                {
                    case 101: //Lighting_5_output
                    case 104: //LightSceneControl64 outputs
                    case 106: //IrCookie
                        return _tempAllowDry;
                }
                return false;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _tempAllowDry = value;
            }
        }

        /// <summary>
        /// Types 101, 104 and 106 report the stored flag and type 6 always allows ventilation.
        /// Types 1 and 105 allow it only through a fan coil function on either side; all other
        /// types report false.
        /// </summary>
        public bool AllowVentilation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                switch (_programmingTypeTemp)
                {
                    case 101: //Lighting_5_output
                    case 104: //LightSceneControl64 outputs
                    case 106: //IrCookie
                        return _tempAllowVentilation;
                    case 6: //LMS
                        return true;
                    case 1: //NTC10K
                    case 105: //PT1000
                        // Either side having function 22 is enough, since the shared flag came
                        // from the fan coil.
                        if (_tempFunction[1] == 22 || _tempFunction[0] == 22)
                        {
                            return _tempAllowVentilation;
                        }
                        return false;
                }
                return false;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _tempAllowVentilation = value;
            }
        }

        /// <summary>
        /// Types 101, 104 and 106 report the stored flag and type 6 always allows cooling; types 1
        /// and 105 decide from the cooling side, index 1.
        /// </summary>
        public bool AllowCooling
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                switch (_programmingTypeTemp)
                {
                    case 101: //Lighting_5_output
                    case 104: //LightSceneControl64 outputs
                    case 106: //IrCookie
                        return _tempAllowCooling;
                    case 6: //LMS
                        return true;
                    case 1: //NTC10K
                    case 105: //PT1000
                        // A fan coil function defers to the fan coil's own flag; any other
                        // non-zero function on the cooling side allows cooling, and function 0
                        // does not.
                        if (_tempFunction[1] == 22)
                        {
                            return _tempAllowCooling;
                        }
                        return (_tempFunction[1] != 0);
                }
                return false;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _tempAllowCooling = value;
            }
        }

        /// <summary>
        /// Same rules as AllowCooling, but on the heating side, index 0.
        /// </summary>
        public bool AllowHeating
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                switch (_programmingTypeTemp)
                {
                    case 101: //Lighting_5_output
                    case 104: //LightSceneControl64 outputs
                    case 106: //IrCookie
                        return _tempAllowHeating;
                    case 6: //LMS
                        return true;
                    case 1: //NTC10K
                    case 105: //PT1000
                        // Function 22 uses the fan coil's heating flag; any other non-zero heating
                        // function allows heating, and 0 does not.
                        if (_tempFunction[0] == 22)
                        {
                            return _tempAllowHeating;
                        }
                        return (_tempFunction[0] != 0);
                }
                return false;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                _tempAllowHeating = value;
            }
        }

        /// <summary>
        /// Auto heat and cool needs both modes. With a fan coil function on either side it also
        /// needs the stored dry flag.
        /// </summary>
        public bool AllowAutoHeatCool
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return AllowCooling && AllowHeating && ((_tempFunction[1] != 22 && _tempFunction[0] != 22) || _tempAllowDry);
            }

        }

        /// <summary>
        /// Pulse-counter view of mMinimum: pulses per total unit, the divisor in every pulse
        /// conversion.
        /// </summary>
        public float PulseCountPerTotalUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return mMinimum; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { mMinimum = value; }
        }

        /// <summary>
        /// Pulse-counter view of mMaximum: real-time units per total unit.
        /// </summary>
        public float RTUnitsPerTotalUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return mMaximum; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { mMaximum = value; }
        }

        /// <summary>
        /// Pulse-counter view of mExternalZoneNr: the code that picks the time factor.
        /// </summary>
        public int TimeBase
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return mExternalZoneNr; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { mExternalZoneNr = value; }
        }

        /// <summary>
        /// Pulse-counter view of mSystemNr: any system number above 0 means values are shown per
        /// time instead of as totals.
        /// </summary>
        public bool ShowRealTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (mSystemNr > 0) return true;
                return false;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // The setter collapses the number to 1 or 0, so a stored system number of 3
                // becomes 1 when set to true.
                if (value)
                {
                    mSystemNr = 1;
                }
                else
                {
                    mSystemNr = 0;
                }
            }
        }

        #endregion

        #region Methods
       
        /// <summary>
        /// Hash built from central unit and address number, so two sensors at the same place hash
        /// alike.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return GetHashCode(this.Centrale, this.mAdres.mNr);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetHashCode(byte cen, short nr)
        {
            // The central unit goes in the top four bits and the number in the low twelve: central
            // 2, number 5 gives 0x2005, which is 8197. getZoneAdres splits a key the same way, and
            // a number above 4095 would spill into the central unit bits.
            return (short)((cen << 12) | nr);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetSensType()
        {
            return _programmingTypeTemp;
        }

        /// <summary>
        /// Types 104 and 106 are shown as 101, and 105 is shown as 1; all other codes are shown
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal int GetDisplayedSensType()
        {
            if (_programmingTypeTemp == 104 || _programmingTypeTemp == 106)
                return 101;
            if (_programmingTypeTemp == 105)
                return 1;
            return _programmingTypeTemp;
        }

        /// <summary>
        /// True when both sides carry the same function with the same loads. For 56 and 57 all
        /// three loads must match, for function 2 only the second loads are compared, and for any
        /// other function only the first loads. Different functions always give false.
        /// WriteTemperatureSettings uses the result to choose its function line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasIdenticalHeatCoolSettings() //double day and night temperature
        {
            if (_tempFunction[0] == _tempFunction[1])
            {
                switch (_tempFunction[0])
                {
                    case 56:
                    case 57:
                        if (_tempLoadDay[0] == _tempLoadDay[1] && _tempLoadXchangeDay[0] == _tempLoadXchangeDay[1] &&
                            _tempLoadNight[0] == _tempLoadNight[1])
                        {
                            return true;
                        }
                        break;
                    case 2:
                        if (_tempLoadXchangeDay[0] == _tempLoadXchangeDay[1])
                            return true;
                        break;
                    default:
                        if (_tempLoadDay[0] == _tempLoadDay[1])
                            return true;
                        break;
                }

            }
            return false;
        }

        /// <summary>
        /// Index 0 is the heating side and 1 the cooling side; an index outside the array throws an
        /// IndexOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetFnc(int index)
        {
            return _tempFunction[index];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetFnc(int index, int fnc)
        {
            _tempFunction[index] = fnc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetCompensation()
        {
            return _tempCompensation;
        }

        /// <summary>
        /// The type switch for the whole class. Temperature types get icon 11 and all others icon
        /// 3; no other field is reset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType(int type)
        {
            _programmingTypeTemp = type;

            if (IsTemperatureSensor())
            {
                this.Icon = 11;
            }
            else
            {
                this.Icon = 3;
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCompensation(float comp)
        {
            _tempCompensation = comp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDay(float day)
        {
            _tempDay = day;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetNight(float night)
        {
            _tempNight = night;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetStandby(float standby)
        {
            _tempStandby = standby;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCoolingNight(float cnight)
        {
            _tempCoolingNight = cnight;
        }

        /// <summary>
        /// Reads the first load of a side; the index follows the same 0 heating and 1 cooling rule
        /// as GetFnc.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetLd1(int ld)
        {
            return _tempLoadDay[ld];
        }

        /// <summary>
        /// Stores the fan coil key as the side's first load and copies the fan coil's abilities
        /// into the shared mode flags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetFanCoilLd(int index, int ld, TTFanCoil fc)
        {
            _tempLoadDay[index] = ld;
            // Without a fan coil, heating, cooling and ventilation are allowed and dry is not; the
            // speed count keeps its old value.
            if (fc == null)
            {
                _tempAllowHeating = true;
                _tempAllowCooling = true;
                _tempAllowVentilation = true;
                _tempAllowDry = false;
            }
            else
            {
                _tempAllowHeating = fc.AllowHeating;
                _tempAllowCooling = fc.AllowCooling;
                _tempAllowVentilation = fc.AllowVentilation;
                // Dry is allowed only for ventilation control type 121. The fan coil's supported
                // speeds become the stored speed count.
                _tempAllowDry = (fc.VentilationControlType == (FanControlType)121);
                _tempSpeedCount = (int)fc.SupportedFanSpeeds;
                
            }
        }

        /// <summary>
        /// Same as SetFanCoilLd for an IR cookie, which also supplies swing and auto speed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetIrCookieLd(int index, int ld, IR_Cookie_HVAC irCookie)
        {
            _tempLoadDay[index] = ld;
            // A null cookie also clears swing and external auto speed; the speed count keeps its
            // old value.
            if (irCookie == null)
            {
                _tempAllowHeating = true;
                _tempAllowCooling = true;
                _tempAllowVentilation = true;
                _tempAllowDry = false;
                _tempHasSwing = false;
                mExternalAutoSpeed = false;

            }
            else
            {
                _tempAllowHeating = irCookie.AllowHeating;
                _tempAllowCooling = irCookie.AllowCooling;
                _tempAllowVentilation = irCookie.AllowVentilation;
                _tempAllowDry = irCookie.AllowDry;
                _tempSpeedCount = irCookie.SupportedFanSpeeds;
                _tempHasSwing = irCookie.HasSwing;
                mExternalAutoSpeed = irCookie.HasAutoSpeed;
            }
        }

        /// <summary>
        /// A side whose function is 22 refuses this call with an exception, because its first load
        /// is a fan coil key that SetFanCoilLd must set together with the mode flags. The function
        /// has to be set first, since the check reads it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetLd1(int index, int ld)
        {
            if (_tempFunction[index] == 22)
                throw new Exception();
            _tempLoadDay[index] = ld;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetLd2(int ld)
        {
            return _tempLoadXchangeDay[ld];
        }

        /// <summary>
        /// Second load of a side; no function check is made here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetLd2(int index, int ld)
        {
            _tempLoadXchangeDay[index] = ld;
        }

        /// <summary>
        /// Third load of a side, only meaningful for functions 56 and 57.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetLd3(int ld)
        {
            return _tempLoadNight[ld];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetLd3(int index, int ld)
        {
            _tempLoadNight[index] = ld;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetStandby()
        {
            return _tempStandby;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetDay()
        {
            return _tempDay;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetNight()
        {
            return _tempNight;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetCoolingNight()
        {
            return _tempCoolingNight;
        }
        /// <summary>
        /// Copy with fresh arrays of two entries, a new name and a copied real-time unit, so
        /// changing the copy's loads leaves this sensor untouched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            TTSensor s = new TTSensor(_programmingTypeTemp, _tempCompensation, _tempDay, _tempNight, _tempStandby,
                _tempCoolingNight, new int[] { _tempFunction[0], _tempFunction[1] }, new int[] { _tempLoadDay[0], _tempLoadDay[1] },
                            new int[] { _tempLoadXchangeDay[0], _tempLoadXchangeDay[1] }, new int[] { _tempLoadNight[0], _tempLoadNight[1] },
                            new string(this.Name.ToCharArray()), Centrale, mAdres.mNr, mSignalType, mUnit, mMinimum, mMaximum,
                                       mDecimals, string.Copy(mRTUnit))
                                            {
                                                // The initializer runs after the constructor, so
                                                // setters apply here: SensMaxTemp is clamped and
                                                // raises its event, ChartIndex is range-checked.
                                                // SpeedCount is read through its getter, so the copy
                                                // stores the derived count, not the raw field.
                                                mExternalZoneNr = mExternalZoneNr, mSystemNr = mSystemNr,
                                                SpeedCount = SpeedCount,
                                                mExternalAutoSpeed = mExternalAutoSpeed, mExternalAutoMode = mExternalAutoMode,
                                                _tempAllowHeating = _tempAllowHeating, _tempAllowCooling = _tempAllowCooling,
                                                _tempAllowVentilation = _tempAllowVentilation,
                                                _tempAllowDry = _tempAllowDry, ChartIndex = ChartIndex,
                                                _tempStepSize = _tempStepSize, HasSwing = _tempHasSwing,
                                                UseDeafultCoolingType = _TempCoolingSystemType,
                                                UseDefaultHeatingType = _TempHeatingSystemType,
                                                CoolingSystemType = _TempCoolingSystemTypeValue,
                                                HeatingSystemType = _TempHeatingSystemTypeValue,
                                                SensMaxTemp = this.SensMaxTemp
                                            };
            return s;
        }

        /// <summary>
        /// Day setpoint as one byte: for a temperature type 21.5 gives 2 × 21.5 + 80 = 123.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte GetDayByte()
        {
            return GetByteValue(_tempDay, false);
        }

        /// <summary>
        /// Types 7, 102, 8 and 9 keep the raw value, truncated: 12.7 gives 12. All others use
        /// tenths plus 2730: 21.5 gives 215 + 2730 = 2945, which ToSensorValue turns back into
        /// 21.5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short GetDayShort()
        {
            if (_programmingTypeTemp == 7 ||
                _programmingTypeTemp == 102 ||
                _programmingTypeTemp == 9 ||
                _programmingTypeTemp == 8)
                return (short)_tempDay;
            
            else
                return (short)((_tempDay * 10) + 2730);
        }

        /// <summary>
        /// Same encoding as GetDayShort: a maximum of 40 gives 400 + 2730 = 3130.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short GetSensMaxTemp()
        {
            if (_programmingTypeTemp == 7 ||
                _programmingTypeTemp == 102 ||
                _programmingTypeTemp == 9 ||
                _programmingTypeTemp == 8)
                return (short)this.SensMaxTemp;

            else
                return (short)((this.SensMaxTemp * 10) + 2730);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte GetNightByte()
        {
            return GetByteValue(_tempNight, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short GetNightShort()
        {
            if (_programmingTypeTemp == 7 ||
                _programmingTypeTemp == 102 ||
                _programmingTypeTemp == 9 ||
                _programmingTypeTemp == 8)
                return (short)_tempNight;
            
            else
                return (short)((_tempNight * 10) + 2730);
        }

        /// <summary>
        /// Always in tenths plus 2730, whatever the type: 26 gives 2990.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short GetCoolingNightShort()
        {
            return (short)((_tempCoolingNight * 10) + 2730);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte GetStandbyByte()
        {
            return GetByteValue(_tempStandby, true);
        }

        /// <summary>
        /// Offset in tenths without the 2730 base, matching ToSensorValue with delta set: 2.5 gives
        /// 25.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short GetStandbyShort()
        {
            return (short)(_tempStandby * 10);
        }

        /// <summary>
        /// Negative values are encoded as their magnitude plus flag 0x10: for a temperature type
        /// -2.5 gives 5 | 0x10 = 21. The compensation presets stay within -5 to 5, so the magnitude
        /// is at most 10 and fits the low four bits that SetCompensationByte reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte GetCompensationByte()
        {
            if (_tempCompensation < 0)
                return (byte)(GetByteValue(_tempCompensation * -1, true) | 0x10);
            return GetByteValue(_tempCompensation, true);
        }

        /// <summary>
        /// Temperature types use half degrees, with 80 added for levels but not for offsets. Light
        /// types use 40 × log10(val + 1). Other types truncate to a byte.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte GetByteValue(float val, bool delta)
        {
            if (IsTemperatureSensor()) // een temperatuursensor
            {
                if (!delta)
                    return (byte)((int)(2 * val) + 80);
                // Offsets are half degrees without a base: 1.5 gives 3.
                return (byte)((int)(2 * val));

            }
            switch (_programmingTypeTemp)
            {
                case 3:  // een I2bit positief/negatief
                case 4:
                case 5:
                    // Log scale: 9 gives log10(10) × 40 = 40, and 0 gives 0.
                    return (byte)(Math.Round((Math.Log10(val + 1) * 40), 0));

            }

            // Other types cast the value straight to a byte, dropping any fraction.
            return (byte)val;
        }

        /// <summary>
        /// Byte decoding is left to GetFloatValue, which takes the type code into account.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDayByte(byte b)
        {
            _tempDay = GetFloatValue(b, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDayShort(short s)
        {
            _tempDay = ToSensorValue(s, false);
        }

        /// <summary>
        /// Decodes the short and passes it through the SensMaxTemp setter, so the result is clamped
        /// to 20 to 40.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetSensMaxTemp(short s)
        {
            this.SensMaxTemp = ToSensorValue(s, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetNightByte(byte b)
        {
            _tempNight = GetFloatValue(b, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetNightShort(short s)
        {
            _tempNight = ToSensorValue(s, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetStandbyByte(byte b)
        {
            _tempStandby = GetFloatValue(b, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetStandbyShort(short s)
        {
            _tempStandby = ToSensorValue(s, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCoolingNightShort(short s)
        {
            _tempCoolingNight = ToSensorValue(s, false);
        }

        /// <summary>
        /// Bit 0x10 is the sign and the low four bits the magnitude: 21 is 0x15, so magnitude 5 is
        /// decoded and negated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCompensationByte(byte b)
        {
            if ((byte)(b & 0x10) == 0x10)
                _tempCompensation = GetFloatValue((byte)(b & 0x0F), true) * -1;
            else
                _tempCompensation = GetFloatValue((byte)(b & 0x0F), true);
        }

        /// <summary>
        /// Passes the sensor's type code along so the shared decoder can pick the matching scale.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetFloatValue(byte b, bool delta)
        {
            return BelvevikClass.GetFloatValue(b, delta, _programmingTypeTemp);
        }

        /// <summary>
        /// Inverse of the short encodings. Temperature levels subtract 2730 and divide by 10 (2945
        /// gives 21.5), temperature offsets just divide by 10, light types undo the log scale, and
        /// all others return the raw number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal float ToSensorValue(short value, bool delta)
        {

            if (IsTemperatureSensor()) // een temperatuursensor
            {
                if (!delta)
                    return (float)((value - 2730) / 10.0);
                return (value / 10.0f);
            }

            switch (_programmingTypeTemp)
            {
                case 3:  // een I2bit positief/negatief
                case 4:
                case 5:
                    // Light codes go back through 10^(value / 40) - 1, rounded to two decimals: 40
                    // gives 9.
                    return (float)(Math.Round((float)(Math.Pow(10, (value / 40.0)) - 1), 2));
            }

            return value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSensorValueString(int val)
        {
            return GetSensorValueString(val, false);
        }

        #region to string value appropriate to sens value type

        /// <summary>
        /// Formats a raw value for display. Raw values above 0x7F00 or below 0 show "o", with the
        /// code added for a few codes. Pulse counters asked for the special form skip that check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSensorValueString(int val, bool special)
        {
            if (val > 0x7F00 || val < 0)
            {
                if (!((_programmingTypeTemp == 8 || _programmingTypeTemp == 9) && special))
                {
                    if (val == 32767)
                        return "o - 32767";
                    if (val == 32766)
                        return "o - 32766";
                    if (val == 32764)
                        return "o - 32764";
                    if (val == 32763)
                        return "o - 32763";
                    if (val == 32762)
                        return "o - 32762";
                    if (val == 32765)
                        return "o - 32765";
                    if (val == 32752)
                        return "o - 32752";
                    return "o";
                }
            }
            // A new NumberFormatInfo is culture-independent, so the text always uses a point as
            // decimal separator, whatever the machine's culture.
            var doludForm = new NumberFormatInfo();
            if (IsTemperatureSensor()) // een temperatuursensor
            {
                // Temperature raw values of 0x3F00 or more show "o".
                if (val >= 0x3F00) //be on the save side
                {
                    return "o";
                }
                doludForm.NumberDecimalDigits = 1;
                // Raw tenths: 2945 gives 294.5, then 273 is taken off unless special is set, so
                // the text is "21.5°C".
                var realVal = val / 10d;
                if (!special)
                    realVal -= 273;
                return realVal.ToString("F", doludForm) + "°C";
            }


            switch (_programmingTypeTemp)
            {
                case 3:  // een I2bit positief/negatief
                case 4:
                case 5:
                    // Light codes above 200 show "o". Lower codes are decoded and rounded to whole
                    // numbers above 20, one decimal from 1, and two decimals below 1. Code 80
                    // gives 99, shown as "99/8".
                    if (val > 200)
                        return "o";
                    double val2 = 0;
                    if (val <= 240)
                    {
                        val2 = (Math.Pow(10, (val / 40.0)) - 1);
                        if (val2 == 255) val2 = 254;
                        if (val2 > 20.0)
                            val2 = Math.Round(val2);
                        else if (val2 >= 1)
                            val2 = Math.Round(val2, 1);
                        else
                            val2 = Math.Round(val2, 2);
                    }
                    return val2 + "/8";

                // Type 2 shows 0 to 100 directly as degrees and shows "o" above 100.
                case 2:
                    if (val > 100)
                        return "o";
                    return val + "°C";

                case 7:
                case 102:
                    if (val > 1023)
                        return "o";
                    // Analogue raw codes above 1023 show "o". The full scale is 1023, or 880 and
                    // 704 for signal types 2 and 3.
                    double valDalMax = 1023d;
                    switch (mSignalType)
                    {
                        case 2:
                            valDalMax = 880;
                            break;
                        case 3:
                            valDalMax = 704;
                            break;
                    }
                    // Linear scaling: minimum 0, maximum 100, signal type 1 and raw 512 give 100 /
                    // 1023 × 512 ≈ 50.05, shown with one decimal as "50.0" plus the unit.
                    var realVal2 = (mMaximum - mMinimum) / valDalMax * val;
                    realVal2 = mMinimum + realVal2;
                    realVal2 = Math.Round(realVal2, mDecimals);
                    doludForm = new NumberFormatInfo();
                    doludForm.NumberDecimalDigits = mDecimals;
                    return realVal2.ToString("F", doludForm) + " " + mUnit;
                case 8:
                case 9:
                    doludForm = new NumberFormatInfo();
                    doludForm.NumberDecimalDigits = mDecimals;
                    double fct = 1;
                    // Same time factors as GetTDSValueFromLevel and InitPresetUpDownControl, so
                    // the three stay in step.
                    switch (TimeBase)
                    {
                        case 1:
                            fct = 1;
                            break;
                        case 2:
                            fct = 60;
                            break;
                        case 3:
                            fct = 3600;
                            break;
                        case 4:
                            fct = 86400;
                            break;
                    }
                    // Real-time form is pulses × real-time units × factor / (3600 × pulses per
                    // unit). With 1000 pulses per unit, 1 real-time unit and factor 3600, raw 1000
                    // gives 1.
                    if (!special)
                    {
                        //RealTime
                        var realTime2 = (val * RTUnitsPerTotalUnit * fct / (3600 * PulseCountPerTotalUnit));
                        realTime2 = Math.Round(realTime2, mDecimals);
                        return realTime2.ToString("F", doludForm) + " " + mRTUnit;
                    }
                    //For minimum/maximum conversion
                    var result = ((val) / PulseCountPerTotalUnit);
                    // Total form: raw 5000 at 1000 pulses per unit gives 5, shown with mDecimals
                    // decimals and mUnit.
                    result = (float)Math.Round(result, mDecimals);
                    return result.ToString("F", doludForm) + " " + mUnit;
                default:
                    return "o";
            }
        }
        #endregion

        /// <summary>
        /// Interface 45 splits zones into two banks of 64, rows of 16 counted from 1, and a
        /// two-digit bit: zone 70 gives "1" + "1/06", zone 35 gives "0" + "3/03". Interface 241
        /// gives system/zone, so system 2 and zone 5 give "2/05". Any other interface gives the
        /// bare zone number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetExternalSensZoneStr(int interfaceType)
        {
            if (interfaceType == 45)
            {
                var valExternalZoneNr = mExternalZoneNr;
                string externalSensAdres = "";
                if (valExternalZoneNr < 64)
                    externalSensAdres += "0";
                else
                {
                    externalSensAdres += "1";
                    valExternalZoneNr -= 64;
                }
                var sensRowNr = valExternalZoneNr / 16 + 1;
                var sensBitNr = String.Concat(valExternalZoneNr % 16);
                sensBitNr = sensBitNr.PadLeft(2, '0');
                externalSensAdres += sensRowNr + "/" + sensBitNr;
                return externalSensAdres;
            }
            if (interfaceType == 241)
            {
                return mSystemNr + "/" + String.Concat(mExternalZoneNr).PadLeft(2, '0');
            }
            return String.Concat(mExternalZoneNr);
        }

        /// <summary>
        /// Prints one zone block: a title with the zone address and name, the interface name, then
        /// temperature settings or the plain comfort, eco and function lines, ending with two blank
        /// lines.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            var shortNames1 = new ShortNames();
            var belvevikNames = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            var mainResourceManager = new ResourceManager("be.cyladex.resources.Resources.MainResources", typeof(BelvevikNames).Assembly);
            // The key is split with the same central unit and number layout that GetHashCode
            // builds.
            element.AddData(belvevikNames.GetString("zone") + " " + getZoneAdres(key, tabel) + ": ", Name, 4, 1);
            element.AddBlankLine();
            //Interface
            var ii = tabel.GetInputInterface(this);
            var interfaceName = "";
            // Interface name by type. For 101 a SlimOut or SlimOutDigital interface overrides the
            // generic name, and for types 1 and 4 an AURUSInterface picks other names. Types 102
            // and 103 keep an empty name.
            switch (_programmingTypeTemp)
            {
                case 101: //lightingInterface
                    tabel.GetInputInterface(this);
                    interfaceName = "lightingInterface";
                    if (ii != null)
                    {
                        if (ii.Kind == Interfaces.TypeSlimOut)
                            interfaceName = mainResourceManager.GetString("relaySlimOut");
                        else if (ii.Kind == Interfaces.TypeSlimOutDigital)
                            interfaceName = mainResourceManager.GetString("relaySlimOutLight");
                    }

                    break;
                case 104:
                    interfaceName = mainResourceManager.GetString("relay64out");
                    break;
                case 6: //lmsInterface
                    interfaceName = mainResourceManager.GetString("loadManagerFunction");
                    break;
                case 2:
                    interfaceName = mainResourceManager.GetString("doubleTemperature");
                    break;
                case 1: //NTS10
                    if (ii is AURUSInterface)
                    { interfaceName = mainResourceManager.GetString("onePointFourK"); }
                    else { interfaceName = mainResourceManager.GetString("ntc10k"); }
                    break;
                case 3: //LII
                    interfaceName = mainResourceManager.GetString("light2"); //light 2
                    break;
                case 4: //LIII
                    if (ii is AURUSInterface)
                        interfaceName = mainResourceManager.GetString("twentyK");
                    else
                    {
                        interfaceName = mainResourceManager.GetString("light3");//light 3
                    }
                    break;
                case 5: //LIV
                    interfaceName = mainResourceManager.GetString("light4");//light 4
                    break;
                case 105: //pt1000
                    interfaceName = mainResourceManager.GetString("pt1000");
                    break;
                case 106: //ir cookie
                    interfaceName = mainResourceManager.GetString("HVAC_IR_Cookie"); //HVAC_IR_Cookie
                    break;
                case 102: //colored led
                    break;
                case 103: //trace
                    break;
            }

            element.AddData(belvevikNames.GetString("interface"), interfaceName, 5, 1);
            if (IsTemperatureSensor())
            {
                //LMS
                var deltaTemp = tabel.glbVar.getDeltaTempVal();
                // LMS zones print their system and zone numbers.
                if (_programmingTypeTemp == 6) //LMS
                {
                    string[] t =
										{
											"systemNr" + mSystemNr,
											"zoneNr" + mExternalZoneNr
										};
                    element.AddText(t, new[] { 10, 4 }, 5);
                    element.AddBlankLine();
                }
                else if (_programmingTypeTemp == 104)
                {
                    string[] t =
										{
											mainResourceManager.GetString("system") + ": " + mSystemNr,
											mainResourceManager.GetString("zone") + mExternalZoneNr
										};
                    element.AddText(t, new[] { 10, 4 }, 5);
                    element.AddBlankLine();
                }
                else if (_programmingTypeTemp == 101)
                {
                    // For 101 on a SlimOut interface the zone is printed in the banked form of
                    // GetExternalSensZoneStr(45); otherwise the plain external zone number is
                    // printed.
                    var ExtZnrStr = "";
                    var typenaam = "";
                    if (ii != null && ii.Kind == Interfaces.TypeSlimOut)
                    {
                        typenaam = mainResourceManager.GetString("relaySlimOut") + ": ";
                        ExtZnrStr = GetExternalSensZoneStr(45);
                    }
                    else if (ii != null && ii.Kind == Interfaces.TypeSlimOutDigital)
                    {
                        typenaam = mainResourceManager.GetString("relaySlimOutLight") + ": ";
                        ExtZnrStr = GetExternalSensZoneStr(45);
                    }
                    else
                    {
                        typenaam = "sensEx";
                        ExtZnrStr = "" + mExternalZoneNr;
                    }
                    element.AddData(typenaam, ExtZnrStr, 5, 10);
                    element.AddBlankLine();
                }
                // With cooling, comfort is the day value and eco adds the global delta; the
                // heating row takes the standby offset off comfort and adds it to eco. The third
                // row shows night and cooling night. Floats joined into these strings follow the
                // current culture.
                if (AllowCooling)
                {
                    string[] t =
										{
											mainResourceManager.GetString("temperature"), mainResourceManager.GetString("comfortC") + ": " + _tempDay + " °C",
											mainResourceManager.GetString("eco") + ": " + (_tempDay + deltaTemp) + " °C"
										};
                    element.AddText(t, new[] { 1, 4, 5 }, 5);
                    t = new[]
										{
											mainResourceManager.GetString("temperature"), mainResourceManager.GetString("comfortW") + ": " + (_tempDay - _tempStandby) + " °C",
											mainResourceManager.GetString("eco") + ": " + (_tempDay + deltaTemp + _tempStandby) + " °C"
										};
                    element.AddText(t, new[] { 1, 4, 5 }, 5);
                    t = new[]
										{
											mainResourceManager.GetString("standbyValue"), mainResourceManager.GetString("comfortC") + ": " + _tempNight + " °C",
											mainResourceManager.GetString("eco") + ": " + _tempCoolingNight + " °C"
										};
                    element.AddText(t, new[] { 1, 4, 5 }, 5);
                }
                else
                {
                    // Without cooling only the comfort values print: the day value, the day value
                    // less standby, and the night value.
                    string[] t =
										{
											mainResourceManager.GetString("temperature"), mainResourceManager.GetString("comfortC") + ": " + _tempDay + " °C"
										};
                    element.AddText(t, new[] { 1, 4 }, 5);
                    t = new[]
										{
											mainResourceManager.GetString("temperature"), mainResourceManager.GetString("comfortW") + ": " + (_tempDay - _tempStandby) + " °C"
										};
                    element.AddText(t, new[] { 1, 4 }, 5);
                    t = new[]
										{
											mainResourceManager.GetString("standbyValue"), mainResourceManager.GetString("comfortC") + ": " + _tempNight + " °C"
										};
                    element.AddText(t, new[] { 1, 4 }, 5);
                }
                var cFncstr = "";
                // Types 1 and 105 list each side's function and loads. The cooling side is listed
                // only when AllowCooling is true. A function with no case here, such as 22, prints
                // only the side heading.
                if (IsCyladexTemperatureSensor())
                {
                    element.AddBlankLine();
                    for (var sgt = 0; sgt < 2; sgt++)
                    {
                        if (sgt == 0)
                        {
                            element.AddText(belvevikNames.GetString("heatingWindow"), 5, 1);
                        }
                        else if (AllowCooling)
                        {
                            element.AddBlankLine();
                            element.AddText(belvevikNames.GetString("coolingWhen"), 5, 1);
                        }
                        else break;
                        // Function 2 prints both channels, 56 and 57 print three speed loads, and
                        // 8 and 15 pass -1 instead of the central unit to MakeString.
                        switch (_tempFunction[sgt])
                        {
                            
                            case 0://OFF
                                cFncstr = mainResourceManager.GetString("off");
                                element.AddData(belvevikNames.GetString("function"), cFncstr, 5, 10);
                                break;
                            case 1://1xOffOn
                                cFncstr = mainResourceManager.GetString("localOnOff");
                                element.AddData(belvevikNames.GetString("function"), cFncstr, 5, 10);
                                element.AddData(belvevikNames.GetString("NormalLDSimple") + ": ", tabel.MakeString(1, _tempLoadDay[sgt], (int)Centrale), 5, 10);
                                break;
                            case 2://2xOffOn
                                cFncstr = mainResourceManager.GetString("twoPinGroup");
                                element.AddData(belvevikNames.GetString("function"), cFncstr, 5, 10);
                                element.AddData(belvevikNames.GetString("NormalLDSimple") + ": ", tabel.MakeString(1, _tempLoadDay[sgt], (int)Centrale), 5, 10);
                                element.AddData("UIT: ", tabel.MakeString(2, _tempLoadXchangeDay[sgt], (int)Centrale), 5, 10);
                                break;
                            case 8://double setpoint
                                cFncstr = mainResourceManager.GetString("doubleSetpointTitle");
                                element.AddData(belvevikNames.GetString("function"), cFncstr, 5, 10);
                                element.AddData(belvevikNames.GetString("NormalLDSimple") + ": ", tabel.MakeString(8, _tempLoadDay[sgt], -1), 5, 10);
                                break;
                            case 15://local blinking
                                cFncstr = mainResourceManager.GetString("localBlinking");
                                element.AddData(belvevikNames.GetString("function"), cFncstr, 5, 10);
                                element.AddData(belvevikNames.GetString("NormalLDSimple") + ": ", tabel.MakeString(15, _tempLoadDay[sgt], -1), 5, 10);
                                break;
                            case 56:
                            case 57:
                                if (_tempFunction[sgt] == 56)
                                    cFncstr = mainResourceManager.GetString("fanCoilFunction");
                                else
                                    cFncstr = mainResourceManager.GetString("doubleTemperatureFunction");
                                element.AddData(belvevikNames.GetString("function"), cFncstr, 5, 10);
                                element.AddData(belvevikNames.GetString("loadSpeed1"), tabel.MakeString(1, _tempLoadDay[sgt], (int)Centrale), 5, 10);
                                element.AddData(belvevikNames.GetString("loadSpeed2"), tabel.MakeString(1, _tempLoadXchangeDay[sgt], (int)Centrale), 5, 10);
                                element.AddData(belvevikNames.GetString("loadSpeed3"), tabel.MakeString(1, _tempLoadNight[sgt], (int)Centrale), 5, 10);
                                break;
                        }
                    }
                }
                else if (_programmingTypeTemp == 104 || _programmingTypeTemp == 101)
                {
                    // Types 104 and 101 print the allowed modes, then the fan speeds, with auto
                    // added when the external unit offers it.
                    element.AddBlankLine();
                    var strr = "";
                    if (AllowHeating)
                        strr += mainResourceManager.GetString("heatingWindow") + ", ";
                    if (AllowCooling)
                        strr += mainResourceManager.GetString("coolingWhen") + ", ";
                    if (AllowVentilation)
                        strr += mainResourceManager.GetString("overviewHvacVentilation") + ", ";
                    if (AllowDry)
                        strr += mainResourceManager.GetString("drySetting") + ", ";
                    // Takes off the trailing ", " when at least one mode was listed.
                    if (strr.Length > 2)
                    {
                        strr = strr.Substring(0, strr.Length - 2);
                    }
                    element.AddData(mainResourceManager.GetString("overviewHvacMode") + ": ", strr, 5, 1);
                    string fanCoilSpeeds = "";
                    switch (_tempSpeedCount)
                    {
                        case (int)FanSpeedsSuported.One: fanCoilSpeeds = mainResourceManager.GetString("oneSpeed"); break;
                        case (int)FanSpeedsSuported.Two: fanCoilSpeeds = mainResourceManager.GetString("twoSpeed"); break;
                        case (int)FanSpeedsSuported.Three: fanCoilSpeeds = mainResourceManager.GetString("threeSpeeds"); break;
                    }
                    if (mExternalAutoSpeed) fanCoilSpeeds += (", " + mainResourceManager.GetString("auto"));
                    element.AddData(mainResourceManager.GetString("overviewHvacFanSpeed") + ": ", fanCoilSpeeds, 5, 1);
                }
            }
            else
            {
                // Non-temperature types print day and night as comfort and eco, in percent, or in
                // degrees for type 2, and the first function through its short name.
                var toevoegstr = "%";
                if (_programmingTypeTemp == 2)
                    toevoegstr = "°C";
                element.AddData(mainResourceManager.GetString("comfort"), _tempDay + toevoegstr, 5, 1);
                element.AddData(mainResourceManager.GetString("eco"), _tempNight + toevoegstr, 5, 1);
                // FncShort is indexed by the function code, so the code must lie within that
                // table.
                element.AddData("function1",
                    shortNames1.FncShort[_tempFunction[0]] + ": " + tabel.MakeString(_tempFunction[0], _tempLoadDay[0], (int)Centrale),
                    5, 1);
            }
            element.AddBlankLine();
            element.AddBlankLine();
        }

        /// <summary>
        /// Decodes a key built as in GetHashCode: key 0x2005 gives central 2 and room 5. The
        /// central unit name is added only when the table has more than one central unit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string getZoneAdres(int key, DoipTable tabel)
        {
            int centralNr = (key & 0xF000) >> 12;
            int roomNr = key & 0xFFF;
            if (tabel.centrales.Count > 1)
                return CentralUnit.GetCentralUnitName(centralNr) + "." + roomNr;
            return String.Concat(roomNr);
        }

        /// <summary>
        /// Packs the display option word. Bits 0 to 6 hold the type code, or the temperature scale
        /// for temperature types. Bits 8 to 11 hold the step, 0x80 marks a controlled sensor and
        /// 0x4000 a manual one. Type 7 with step 1 and a function set gives 7 | 0x100 | 0x80 =
        /// 0x187.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ushort GetScreenOptionShort(bool demo)
        {
            var shortScreenOption = (ushort)_programmingTypeTemp;
            if (IsTemperatureSensor())
                shortScreenOption = ClsGlb.GetTempScale();
            // Only the low four bits of the step survive the mask: 10 gives 0xA00, but 16 would
            // give 0.
            shortScreenOption |= (ushort)((StepSize << 8) & 0xFFF);

            if (IsManual(demo))
            {
                shortScreenOption |= 0x4000;
            }

            if (IsControlled())
            {
                shortScreenOption |= 0x80;
            }
            return shortScreenOption;
        }

        /// <summary>
        /// A non-zero chart index always marks the sensor manual; in demo mode temperature types
        /// and type 9 are marked manual too.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsManual(bool demo) //return true if sens is manual, the lock symbol 
        {
            if (ChartIndex != 0) return true;
            if (!demo) return false;
            if (IsTemperatureSensor() || _programmingTypeTemp == 9) return true;
            return false;
        }

        /// <summary>
        /// Types 1 and 105 are the ones with two function sides that ApplyTemperatureFunctionSet
        /// and WriteTemperatureSettings handle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCyladexTemperatureSensor()
        {
            if (_programmingTypeTemp == 1 ||
                _programmingTypeTemp == 105)
                return true;
            return false;
        }
        /// <summary>
        /// This set of six codes decides half-degree bytes, tenths-plus-2730 shorts, the icon and
        /// the preset rules.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsTemperatureSensor()
        {
            switch (_programmingTypeTemp)
            {
                case 1:
                case 6:
                case 101:
                case 104:
                case 105:
                case 106:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Any temperature type whose speed count is not exactly 1 counts as multi-speed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsMultiSpeed()
        {
            if (!IsTemperatureSensor()) return false;
            if (SpeedCount == 1) return false;
            return true;
        }
        /// <summary>
        /// Counts the allowed heating, cooling, dry and ventilation modes; two or more make a
        /// multi-mode sensor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsMultiMode()
        {
            if (!IsTemperatureSensor()) return false;
            int modesCount = 0;
            if (AllowHeating) modesCount++;
            if (AllowCooling) modesCount++;
            if (AllowDry) modesCount++;
            if (AllowVentilation) modesCount++;
            if (modesCount > 1) return true;
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsLightSensor()
        {
            switch (_programmingTypeTemp)
            {
                case 3:
                case 4:
                case 5:
                    return true;
                default:
                    return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool IsPulseCounter()
        {
            if (_programmingTypeTemp == 8 ||
              _programmingTypeTemp == 9)
                return true;
            return false;
        }

        #region obligatory belvevik methodes

        /// <summary>
        /// The sensor is shown in every room.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override bool IsVisibleInRoom(int roomNr)
        {
            return true;
        }

        /// <summary>
        /// Controlled when either side has a positive function, or the type is 6, 101, 104 or 106,
        /// which are always controlled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsControlled()
        {
            if (_tempFunction[0] > 0 || _tempFunction[1] > 0 || _programmingTypeTemp == 6 || 
                _programmingTypeTemp == 101 || _programmingTypeTemp == 104 || 
                _programmingTypeTemp == 106)
                return true;
            return false;
        }

        /// <summary>
        /// True for a controlled temperature sensor on the given central unit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsThermostatOnCentralUnit(int nr)
        {
            if (IsTemperatureSensor() && IsControlled() && Centrale == nr) return true;
            return false;
        }

        /// <summary>
        /// Turns a user value into the raw code for an action, throwing InvalidValueException when
        /// it falls outside the type's range. Types with no case here return 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetTDSValueFromLevel(float value, byte act)
        {
            int tds = 0;
            float minim;
            float maxim;
            if (IsTemperatureSensor()) // een temperatuursensor
            {
                minim = -40;
                maxim = 80;
                // A manual overrule accepts -40 to 80 degrees; every other action accepts 5 to 30.
                if (act != (int)Actions.MANUAL_OVERRULE)
                {
                    minim = 5;
                    maxim = 30;
                }

                if (value >= minim && value <= maxim)
                {
                    // The three steps round to the nearest half degree before encoding: 21.3 gives
                    // 122.6, then 123, then 21.5, then raw 123. Math.Round rounds halves to even,
                    // so 21.25 gives 122.5, then 122, then 21, then raw 122.
                    value = 2 * (value - 60) + 200;
                    value = (float)System.Math.Round(value, 0);
                    value = ((value - 200) / 2) + 60;
                    tds = (int)((2 * value) + 80);
                }
                else
                    throw new InvalidValueException();
                return tds;
            }

            switch (_programmingTypeTemp)
            {
                case 3:  // een I2bit positief/negatief
                case 4:
                case 5:
                    // Same log scale as GetByteValue: 9 gives 40. Codes outside 0 to 200 are
                    // rejected.
                    int value2 = (int)(Math.Round((Math.Log10(value + 1) * 40), 0));

                    if (value2 < 0 || value2 > 200)
                        throw new InvalidValueException();
                    tds = value2;
                    value = (float)(Math.Pow(10, (tds / 40.0)) - 1);
                    break;

                // Type 2 takes the value rounded to a whole number and accepts 0 to 100.
                case 2: //RF Thermostat  
                    tds = (int)System.Math.Round(value, 0);
                    if (tds < 0 || tds > 100)
                        throw new InvalidValueException();
                    break;

                case 7: //gewone temperatuursensoren
                case 102:
                    // Both ends of the range are excluded, so exactly mMinimum or mMaximum throws.
                    // Minimum 0, maximum 100, signal type 1 and 50 give 50 / (100 / 1023) = 511.5,
                    // which rounds to even as 512. Signal type 3 adds 176 to its code.
                    if (value < mMaximum && value > mMinimum)
                    {
                        if (mSignalType == 1 || mSignalType == 0)
                            tds = (int)System.Math.Round((value - mMinimum) / ((mMaximum - mMinimum) / 1023), 0);
                        else if (mSignalType == 2)
                            tds = (int)System.Math.Round((value - mMinimum) / ((mMaximum - mMinimum) / 880), 0);
                        else if (mSignalType == 3)
                            tds = (int)System.Math.Round(((value - mMinimum) / ((mMaximum - mMinimum) / 704)) + 176, 0);
                        
                        value = tds;

                    }
                    else
                        throw new InvalidValueException();
                    break;

                case 8:
                case 9:
                    // Real-time input must lie in 0 up to 18000, matching the preset list of
                    // InitPresetUpDownControl.
                    if (ShowRealTime)
                    {
                        if (value >= 0.0 && value < 18000)
                        {
                            double minGetalRGB = (double)PulseCountPerTotalUnit;
                            double maxGetalRGB = (double)RTUnitsPerTotalUnit;
                            double fct = 1;
                            switch (TimeBase)
                            {
                                case 1:
                                    fct = 1;
                                    break;
                                case 2:
                                    fct = 60;
                                    break;
                                case 3:
                                    fct = 3600;
                                    break;
                                case 4:
                                    fct = 86400;
                                    break;
                            }
                            // Inverse of the real-time display: 1 with 1000 pulses per unit, 1
                            // real-time unit and factor 3600 gives 1 × 3600 × 1000 / 3600 = 1000.
                            tds = (int)(value * 3600 * minGetalRGB / (maxGetalRGB * fct));
                        }

                        else
                            throw new InvalidValueException();
                    }
                    else
                    {
                        // Totals must stay below 32000 pulses and are cut to whole hundreds: 2.345
                        // at 1000 pulses per unit gives 2345, then 2300, the same steps as the
                        // preset list.
                        int ib = 32000;
                        if (value >= 0 && value < ib / PulseCountPerTotalUnit)
                        {
                            tds = (int)(value * PulseCountPerTotalUnit);
                            tds -= tds % 100;
                        }
                        else
                            throw new InvalidValueException();
                    }
                    break;
            }
            return tds;
        }
        /// <summary>
        /// Numeric display for analogue types, pulse counters and every temperature type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool HasNumericDisplay()
        {
            if (_programmingTypeTemp == 7 || _programmingTypeTemp == 102 ||
              _programmingTypeTemp == 8 || _programmingTypeTemp == 9
              || IsTemperatureSensor())
                return true;
            return false;
        }
        /// <summary>
        /// Writes the sensor's settings lines by type; the field order in each line is the written
        /// format. Types without a case, such as 103, write nothing here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void WriteToNbt(NbtStreamWriter writer, DoipTable table)
        {
            switch (GetSensType())
            {
                case 1: //NTC10K
                case 105: //PT1000
                    WriteTemperatureSettings(writer, table);
                    break;

                case 2:
                case 3:  // I2b
                case 4:
                case 5:
                    WriteMainFunctionSet(writer);
                    break;
                case 6: //LMS     
                    // LMS writes its system number and zone number.
                    writer.WriteLine(BelvevikClass._tag_sensLoadOrFunction + mSystemNr + BelvevikClass._separator + mExternalZoneNr);
                    break;
                case 104:
                    // Type 104 writes its system number, zone, speeds, auto speed, the four mode
                    // flags, auto mode and step. All of these are read through the properties, so
                    // the derived values are written.
                    writer.WriteLine(BelvevikClass._tag_sensLoadOrFunction + mSystemNr + BelvevikClass._separator + mExternalZoneNr +
                        BelvevikClass._separator + SpeedCount + BelvevikClass._separator + mExternalAutoSpeed.ToString() + 
                        BelvevikClass._separator + AllowHeating.ToString() + BelvevikClass._separator + AllowCooling.ToString() +
                        BelvevikClass._separator + AllowVentilation.ToString() + BelvevikClass._separator + AllowDry.ToString() +
                        BelvevikClass._separator + mExternalAutoMode.ToString() + BelvevikClass._separator + StepSize);
                    break;
                case 101:
                case 106:
                    // Types 101 and 106 write the same fields as 104 without a system number, and
                    // add swing at the end. Through the getters, 106 always writes step 10 and 101
                    // always writes swing as true.
                    writer.WriteLine(BelvevikClass._tag_sensLoadOrFunction + mExternalZoneNr + 
                        BelvevikClass._separator + SpeedCount + BelvevikClass._separator + mExternalAutoSpeed.ToString() + 
                        BelvevikClass._separator + AllowHeating.ToString() + BelvevikClass._separator + AllowCooling.ToString() +
                        BelvevikClass._separator + AllowVentilation.ToString() + BelvevikClass._separator + AllowDry.ToString() +
                        BelvevikClass._separator + mExternalAutoMode.ToString() + BelvevikClass._separator + StepSize +
                        BelvevikClass._separator + HasSwing.ToString()
                        );
                    break;
                case 7:
                case 102:
                    // Analogue types write their scale record with culture-invariant bounds, then
                    // the main function set.
                    writer.WriteRecord(new object[]
                        {
                            BelvevikClass._tag_RTSensor,
                            mSignalType, mDecimals, mUnit,
                            NumberHelper.FloatToCultureInvariantString(mMinimum),
                            NumberHelper.FloatToCultureInvariantString(mMaximum)
                        });
                    WriteMainFunctionSet(writer);
                    break;

                case 8:
                case 9:
                    // Pulse counters write pulses per unit, decimals, both units, the real-time
                    // flag, real-time units and time base, then the main function set.
                    writer.WriteRecord(new object[]
                        {
                            BelvevikClass._tag_RTSensor,
                            PulseCountPerTotalUnit, mDecimals, mUnit, mRTUnit, ShowRealTime,
                            RTUnitsPerTotalUnit, TimeBase
                        });
                    WriteMainFunctionSet(writer);
                    break;
            }
        }
        /// <summary>
        /// Writes side 0 as one function set under tag 'f': function, first load and the central
        /// unit, with the second load as the option byte.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteMainFunctionSet(NbtStreamWriter writer)
        {
            WriteFncSet(new TTFncSet((byte)GetFnc(0), (short)GetLd1(0), Centrale, 0, (byte)255, (byte)GetLd2(0)), writer, 'f');
        }
        /// <summary>
        /// Writes the heating and cooling system type lines, then the function line, then the
        /// heating loads and then the cooling loads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteTemperatureSettings(NbtStreamWriter writer, DoipTable table)
        {
            writer.WriteLine(String.Format(BelvevikClass._tag_UseOverrideHeatingType, UseDefaultHeatingType, HeatingSystemType.Value));
            writer.WriteLine(String.Format(BelvevikClass._tag_UseOverrideCoolingType, UseDeafultCoolingType, CoolingSystemType.Value));
            
            // When both sides are identical the fixed code 20 is written in place of the heating
            // function.
            if (HasIdenticalHeatCoolSettings())
            {
                writer.WriteLine(BelvevikClass._tag_sensLoadOrFunction + 20 + BelvevikClass._separator + GetFnc(1) + BelvevikClass._separator +
                    GetCompensationByte() + BelvevikClass._separator + GetSensMaxTemp());
            }
            else
            {
                writer.WriteLine(BelvevikClass._tag_sensLoadOrFunction + GetFnc(0) + BelvevikClass._separator +
                            GetFnc(1) + BelvevikClass._separator + GetCompensationByte() + BelvevikClass._separator + GetSensMaxTemp());
            }
            WriteLoads(writer, true, table);
            WriteLoads(writer, false, table);

        }

        /// <summary>
        /// Writes one side's loads: index 0 under tag 'h' for heating, index 1 under 'c' for
        /// cooling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteLoads(NbtStreamWriter writer, bool heating, DoipTable table)
        {
            int index = 1;
            char tag = 'c';
            if (heating)
            {
                index = 0;
                tag = 'h';
            }
            switch (GetFnc(index))
            {
                case 1:
                case 8:
                case 15:
                case 22:
                    // A first load of -1 is not written.
                    if (GetLd1(index) != -1)
                        WriteFncSet(new TTFncSet((byte)GetFnc(index), (short)GetLd1(index), Centrale), writer, tag);
                    break;
                case 2:	//2 kanaals groep					
                    // The two channels are written as functions 1 and 2 and are skipped when not
                    // positive; ApplyTemperatureFunctionSet reads them back by those codes.
                    if (GetLd1(index) > 0)
                        WriteFncSet(new TTFncSet(1, (short)GetLd1(index), Centrale), writer, tag);
                    if (GetLd2(index) > 0)
                        WriteFncSet(new TTFncSet(2, (short)GetLd2(index), Centrale), writer, tag);
                    break;
                case 56:
                case 57:
                    // Each positive speed load is written as function 1 under its own digit tag
                    // from GetLoadTag.
                    if (GetLd1(index) > 0)
                        WriteFncSet(new TTFncSet(1, (short)GetLd1(index), Centrale), writer, GetLoadTag(1, heating));
                    if (GetLd2(index) > 0)
                        WriteFncSet(new TTFncSet(1, (short)GetLd2(index), Centrale), writer, GetLoadTag(2, heating));
                    if (GetLd3(index) > 0)
                        WriteFncSet(new TTFncSet(1, (short)GetLd3(index), Centrale), writer, GetLoadTag(3, heating));
                    break;
            }
        }
        /// <summary>
        /// Heating loads 1 to 3 get tags '1' to '3', and cooling loads get '4' to '6': load 2 for
        /// cooling gives 0x30 + 5, which is '5'.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private char GetLoadTag(int loadNr, bool heating)
        {
            if (heating)
                return (char)(0x30 + loadNr);
            return (char)(0x30 + (loadNr + 3));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteFncSet(TTFncSet fncSet, NbtStreamWriter writer, char tag)
        {
            fncSet.WriteToNbt(writer, tag);
        }

        /// <summary>
        /// Takes in one function set read for this sensor. Types 1 and 105 route it by tag, the
        /// single-function types store it in side 0, and types 6, 101, 103 and 104 ignore it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SetFunctionSet(FncSet fncSet, String tag, DoipTable table)
        {
            switch (GetSensType())
            {
                case 1: //NTC10K
                case 105: //PT1000
                    ApplyTemperatureFunctionSet(fncSet, tag, table);
                    break;

                case 2:
                case 3:
                case 4:
                case 5:
                    // The function goes in before the load, so SetLd1 checks the incoming
                    // function; an incoming function 22 makes it throw.
                    SetFnc(0, fncSet.GetFnc());
                    SetLd1(0, fncSet.GetLd());
                    SetLd2(0, fncSet.GetOpt());
                    break;

                case 7:
                case 8:
                case 9:
                case 102:
                    SetFnc(0, fncSet.GetFnc());
                    SetLd1(0, fncSet.GetLd());
                    SetLd2(0, fncSet.GetOpt());
                    break;
                case 6: //lms
                case 101:
                case 103:
                case 104:
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyTemperatureFunctionSet(FncSet fncSet, string tag, DoipTable table)
        {
            int index = 0;
            // The tag picks the side: the slave and expansion slave tags mean cooling (1), the
            // rest mean heating (0). Any other tag throws IniFormatException.
            switch (tag)
            {
                case BelvevikClass._tag_slavTmpFunc:
                case BelvevikClass._tag_expSlavTmpFuncOpt:
                case BelvevikClass._tag_expSlavTmpFunc:
                case BelvevikClass._tag_expSlavTmpOpt:
                    index = 1;
                    break;
                case BelvevikClass._tag_slavTmpFuncOpt:
                case BelvevikClass._tag_2Tmp2FuncOpt:
                case BelvevikClass._tag_2TmpFuncOpt:
                case BelvevikClass._tag_2TmpOptOpt:
                    index = 0;
                    break;
                default:
                    throw new IniErrors.IniFormatException();
            }
            // The function already stored on that side decides where the load goes, so the
            // function line has to be read before its loads.
            switch (GetFnc(index))
            {
                case 1:
                case 8:
                case 15:
                    SetLd1(index, fncSet.GetLd());
                    break;
                case 22:
                    // Load 0 is skipped; any other load is looked up among the table's fan coils
                    // and passed to SetFanCoilLd with it.
                    if(fncSet.GetLd() != 0)
                    {
                        SetFanCoilLd(index, fncSet.GetLd(), table.fanCoilFunctions[fncSet.GetLd()]);
                    }
                    
                    break;
                case 2: //2 kanaals groep					
                    // Channel code 1 fills the first load and code 2 the second, mirroring how
                    // WriteLoads writes them; other codes are ignored.
                    if (fncSet.GetFnc() == 1)
                        SetLd1(index, fncSet.GetLd());
                    else if (fncSet.GetFnc() == 2)
                        SetLd2(index, fncSet.GetLd());
                    break;
                case 56:
                case 57:
                    // Tags with a fixed slot put the load into that slot of side 0 or side 1,
                    // whatever the index computed above.
                    if (tag == BelvevikClass._tag_2Tmp2FuncOpt)
                    {
                        SetLd1(0, fncSet.GetLd());
                    }
                    else if (tag == BelvevikClass._tag_2TmpFuncOpt)
                    {
                        SetLd2(0, fncSet.GetLd());
                    }
                    else if (tag == BelvevikClass._tag_2TmpOptOpt)
                    {
                        SetLd3(0, fncSet.GetLd());
                    }
                    else if (tag == BelvevikClass._tag_expSlavTmpFuncOpt)
                    {
                        SetLd1(1, fncSet.GetLd());
                    }
                    else if (tag == BelvevikClass._tag_expSlavTmpFunc)
                    {
                        SetLd2(1, fncSet.GetLd());
                    }
                    else if (tag == BelvevikClass._tag_expSlavTmpOpt)
                    {
                        SetLd3(1, fncSet.GetLd());
                    }
                    else
                    {
                        // The other tags fill the first of the three loads that still holds -1;
                        // when none is left, InvalidValueException is thrown.
                        if (GetLd1(index) == -1)
                            SetLd1(index, fncSet.GetLd());
                        else if (GetLd2(index) == -1)
                            SetLd2(index, fncSet.GetLd());
                        else if (GetLd3(index) == -1)
                            SetLd3(index, fncSet.GetLd());
                        else
                            throw new InvalidValueException();
                    }
                    break;

            }
        }

        /// <summary>
        /// Reloads the speed count from the fan coil of the heating side, or else of the cooling
        /// side. If the lookup or the read throws, the exception is dropped and the count keeps its
        /// old value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RefreshFanSpeed(DoipTable table)
        {           
            if (IsTemperatureSensor())
            {
                try
                {
                    if (_tempFunction[0] == 22)
                    {
                        //find the additonal data on the empty fillzones
                        var tempFanCoil = table.fanCoilFunctions[_tempLoadDay[0]];
                        _tempSpeedCount = (int)tempFanCoil.SupportedFanSpeeds;
                    }
                    else if (_tempFunction[1] == 22)
                    {
                        //find the additonal data on the empty fillzones
                        var tempFanCoil = table.fanCoilFunctions[_tempLoadDay[1]];
                        _tempSpeedCount = (int)tempFanCoil.SupportedFanSpeeds;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Every call returns a new empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {

            return new List<TTFncSet>();
        }

        /// <summary>
        /// Coupled OLED buttons are offered only for up/down, toggle up/down and comfort/eco
        /// toggle, and only when shortFunction is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanUseCoupledOledButtons(Actions act, bool shortFunction)
        {
            if (act == Actions.UP_DOWN || act == Actions.TOGGLE_UP_DOWN || act == Actions.COMFORT_ECO_TOGGLE)
                return shortFunction;
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal int GetDisplayCode()
        {
            if (_programmingTypeTemp == 101 ||
            _programmingTypeTemp == 106)
                return 2890;
            return 2780;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal int GetSecondaryDisplayCode()
        {
            return 3030;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckAndUpdatePresetValues(InputInterface ii)
        {
        }

        /// <summary>
        /// Lowest value offered per preset and type. Standby always starts at 0.5 and compensation
        /// at -5. Cooling night starts at 20, or 21 for type 106. Unknown types get 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetSensPresetMin(Presets prst, InputInterface ii)
        {
            if (prst == Presets.STANDY) return 0.5f;
            if (prst == Presets.COMPENSATION) return -5f;
            switch (GetSensType())
            {
                case 1: //NTC10K
                case 6: //LMS
                case 105: //PT1000
                    if (prst == Presets.COOLNIGHT) return 20;
                    return 5;
                case 106: //IrCookie
                    if (prst == Presets.COOLNIGHT) return 21;
                    return 16;
                case 101:
                case 104:
                    if (prst == Presets.COOLNIGHT) return 20;
                    // For 101 and 104 the interface is read unless the preset is cooling night, so
                    // ii must not be null there.
                    if (ii.Kind == Interfaces.TypeSlimOutDigital) return 17;
                    return 16;
                case 2:
                    return 0;
                case 3:
                case 4:
                case 5:
                    return 0;
                case 7:
                case 102:
                    return mMinimum;
                case 8:
                case 9:
                    return 0;
            }

            return 0;
        }

        /// <summary>
        /// Highest value offered: 5 for standby and compensation, SensMaxTemp for 1 and 105, 32 for
        /// LMS, 239 log codes for light types and mMaximum for analogue types. Unknown types get 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetSensPresetMax(Presets prst, InputInterface ii)
        {
            if (prst == Presets.STANDY) return 5f;
            if (prst == Presets.COMPENSATION) return 5f;
            switch (GetSensType())
            {
                case 1: //NTC10K
                case 105: //PT1000
                    return SensMaxTemp;
                case 6: //LMS
                    return 32;
                case 106: //IrCookie
                    if (prst == Presets.COOLNIGHT) return 30;
                    return 25;
                case 101:
                case 104:
                    // Here the interface is read for every preset, so ii must not be null for
                    // types 101 and 104.
                    if (ii.Kind == Interfaces.TypeSlimOutDigital) return 30;
                    return 32;
                case 2:
                    return 100;
                case 3:
                case 4:
                case 5:
                    return 239;

                case 7:
                case 102:
                    return mMaximum;
                case 8:
                case 9:
                    return 2000000000; //temporary until real time conv can display high enough values
            }

            return 1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitPresetUpDownControl(DomainUpDown dud, Presets prst, InputInterface ii)
        {
            // The selection goes before the items: Mono keeps the index through Clear and moves it
            // on with every Add, past the end of the new list.
            dud.SelectedIndex = -1;
            dud.Items.Clear();
            dud.Text = "";
            float min = GetSensPresetMin(prst, ii);
            float max = GetSensPresetMax(prst, ii);
            var sensType = GetSensType();
            switch (sensType)
            {
                case 1: // NTC
                case 6:
                case 101:
                case 104:
                case 105:
                case 106:
                    {
                        // The step is in tenths: 5 gives 0.5, and 0.5 and 1.0 are exact in binary,
                        // so the list ends exactly on the minimum. Type 106 with maximum 25,
                        // minimum 16 and step 1.0 lists 25 down to 16, ten items. For 101 and 104
                        // the stored step must be above 0, or i never falls below the maximum.
                        float step = StepSize / 10f;
                        for (float i = max; i >= min; i -= step)
                        {
                            dud.Items.Add(new DudObject(i, sensType, true));
                        }
                        break;
                    }
                case 2:
                    // Type 2 lists whole values from maximum down to minimum, 100 to 0 by default.
                    for (float i = max; i >= min; i--)
                    {
                        dud.Items.Add(new DudObject(i, sensType, true));
                    }
                    break;
                case 3:  // een I2bit positief/negatief
                case 4:
                case 5:
                    // Each log code from 239 down to 0 is listed by its decoded value: code 40
                    // shows 9 and code 0 shows 0.
                    for (float i = max; i >= min; i--)
                    {
                        float val = (float)(Math.Pow(10, (i / 40.0)) - 1);
                        val = (float)Math.Round(val, 2);
                        dud.Items.Add(new DudObject(val, sensType, true));
                    }
                    break;
                case 7:
                case 102:
                    {
                        // One item per raw code from the full scale down to 0: 1024 items for
                        // signal type 1, 881 for 2, 705 for 3.
                        double val2max = 1023d;
                        switch(mSignalType)
                        {
                            case 2: val2max = 880; 
                                break;
                            case 3: val2max = 704;
                                break;
                        }
                        string unitStr = mUnit;
                        double realValDif = (max - min) / val2max;
                        for (int i = (int)val2max; i >= 0; i--)
                        {
                            // The label is max - step × (scale - i), which is min + step × i:
                            // minimum 0, maximum 100, signal type 2 and i = 440 give 50.
                            double realVal = (max - realValDif * ((val2max - i)));
                            realVal = Math.Round(realVal, mDecimals + 2);
                            // Signal type 3 items carry codes 880 down to 176, matching the 176
                            // offset of GetTDSValueFromLevel.
                            if (mSignalType == 3) //special start value at 176
                                dud.Items.Add(new DudObject(i + 176, sensType, realVal + " " + unitStr));
                            else
                                dud.Items.Add(new DudObject(i, sensType, realVal + " " + unitStr));
                        }
                    }
                    break;
                case 8:
                case 9:
                    string realRTUnit = mRTUnit;
                    double minGetal = (double)PulseCountPerTotalUnit;
                    double maxGetal = (double)RTUnitsPerTotalUnit;
                    double fct = 1;
                    switch (TimeBase)
                    {
                        case 1:
                            fct = 1;
                            break;
                        case 2:
                            fct = 60;
                            break;
                        case 3:
                            fct = 3600;
                            break;
                        case 4:
                            fct = 86400;
                            break;
                    }
                    if (ShowRealTime)
                    {
                        // Real-time mode lists raw values 18000 down to 0, 18001 items, each
                        // labelled with the same formula as GetSensorValueString.
                        for (int i = 18000; i >= 0; i--)
                        {
                            double realVal = ((double)i * maxGetal * fct) / (3600d * minGetal);

                            realVal = (double)Math.Round(realVal, mDecimals + 2);
                            dud.Items.Add(new DudObject(i, sensType, realVal + " " + realRTUnit));
                        }
                    }
                    else
                    {
                        // Total mode lists 32000 down to 0 in steps of 100, 321 items; with 1000
                        // pulses per unit, 2300 is labelled 2.3.
                        for (int i = 32000; i >= 0; i -= 100)
                        {
                            dud.Items.Add(new DudObject(i, sensType, (i / PulseCountPerTotalUnit + " " + mUnit)));
                        }
                    }
                    break;
            }
        }

        #endregion
        #endregion
    }
}
