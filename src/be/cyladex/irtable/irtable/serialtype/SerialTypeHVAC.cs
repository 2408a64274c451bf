/*
 * Describes an HVAC unit whose codes are derived from its mode and speed settings. The string
 * constructor reads those settings from a BRAND line and WriteSetup writes them back in the same
 * order, so a written line reads back to the same settings. GetCodeCollectionList generates every
 * code name from the heating, cooling, ventilation, dry, swing and speed choices, and
 * GetCodesToDelete marks any stored code whose name is not among them. Changing ModeAndSpeed
 * therefore changes which codes are kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.IO;
using System.Runtime.CompilerServices;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.irtable;
using be.cyladex.resources.Resources;

namespace be.cyladex.irtable.irtable.serialtype
{
    public class SerialTypeHVAC : SerialType
    {
        #region Fields (2) 

        /// <summary>
        /// The device type field of an HVAC line in the code library.
        /// </summary>
        public const string DEVICE_TYPE = "10005";
        /// <summary>
        /// Holds the flags every code name is derived from; both constructors set it.
        /// </summary>
        private HvacModeAndSpeedProperties mModeAndSpeed;
        #endregion Fields 

        #region Constructors (2) 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeHVAC(string name, CarrierType type)
            : base(name, type)
        {
            // Starts with default settings; Clone replaces them with a copy of the source's
            // settings.
            ModeAndSpeed = new HvacModeAndSpeedProperties();
        } 

        /// <summary>
        /// Builds the type from the fields of its BRAND line in the code library (see WriteSetup):
        /// type name 2, protocol 3, then from field 5 heating, cooling, ventilation, dry, swing,
        /// speed count and auto speed. An IR protocol gives the IR cookie carrier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeHVAC(string[] args, bool cyladex)
            : base(args[2], args[3], 5, BAUD_19200, 1, 0, 0, cyladex, 0, 0)
        {
            ModeAndSpeed = new HvacModeAndSpeedProperties();
            // bool.Parse and int.Parse throw on text that is not a boolean or an integer, and a
            // line with fewer than twelve fields throws IndexOutOfRangeException.
            ModeAndSpeed.SetMode(Sensors.NO, bool.Parse(args[5]));
            ModeAndSpeed.SetMode(Sensors.TEMP, bool.Parse(args[6]));
            ModeAndSpeed.SetMode(Sensors.VOCHT, bool.Parse(args[7]));
            ModeAndSpeed.SetMode(Sensors.DARK, bool.Parse(args[8]));
            ModeAndSpeed.HasSwing = bool.Parse(args[9]);
            // The integer from the line is cast to SensorSpeeds; GetSpeedPartsForHeatingOrCooling
            // later compares it only with NONE and THREE.
            ModeAndSpeed.SpeedCount = (SensorSpeeds)int.Parse(args[10]);
            ModeAndSpeed.HasAutoSpeed = bool.Parse(args[11]);
        }
        #endregion Constructors 

        #region Properties (2) 

        public HvacModeAndSpeedProperties ModeAndSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mModeAndSpeed; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { mModeAndSpeed = value; }
        }

        public override SerialFunctionType SerialFunctionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SerialFunctionType.HVAC;
            }
        }  
        #endregion Properties 

        #region Methods 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteSetup(StreamWriter w, string brandName, string typeName)
        {
            // The HVAC BRAND line uses the fixed device type field 10005, followed by the seven
            // mode and speed values in the order GetHvacModeSettingsAsStringForSetup writes them.
            w.WriteLine("BRAND;" + brandName + ";" +
                typeName + ";" +
                mProtocolAsString + ";" + DEVICE_TYPE + ";" + GetHvacModeSettingsAsStringForSetup());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetHvacModeSettingsAsStringForSetup()
        {
            StringBuilder sbModeSetting = new StringBuilder();
            // Booleans are appended as "True" or "False", which bool.Parse in the string
            // constructor reads back; the speed count is written as its integer.
            sbModeSetting.Append(ModeAndSpeed.HasHeating);
            sbModeSetting.Append(";");
            sbModeSetting.Append(ModeAndSpeed.HasCooling);
            sbModeSetting.Append(";");
            sbModeSetting.Append(ModeAndSpeed.HasVentilation);
            sbModeSetting.Append(";");
            sbModeSetting.Append(ModeAndSpeed.HasDry);
            sbModeSetting.Append(";");
            sbModeSetting.Append(ModeAndSpeed.HasSwing);
            sbModeSetting.Append(";");
            sbModeSetting.Append((int)ModeAndSpeed.SpeedCount);
            sbModeSetting.Append(";");
            sbModeSetting.Append(ModeAndSpeed.HasAutoSpeed);
            return sbModeSetting.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object Clone()
        {
            // The copy gets the shared properties from AddPropertiesToClone, then its default
            // ModeAndSpeed is replaced by a clone of this instance's.
            SerialTypeHVAC type = new SerialTypeHVAC(mName, this.CarrierType);
            AddPropertiesToClone(type);
            type.ModeAndSpeed = (HvacModeAndSpeedProperties)ModeAndSpeed.Clone();
            return type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IEnumerable<string> GetTypeSpecificDescriptionLines()
        {
            return new List<string>() { BelvevikNames.HVAC };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<CodeCollection> GetCodeCollectionList()
        {
            ResourceManager pManager = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);		
            List<CodeCollection> codeCollectionList = new List<CodeCollection>();
            // All HVAC codes go into this one collection numbered 1; GetCodesToDelete checks only
            // the first entry of the list.
            CodeCollection codeCollection = new CodeCollection(BelvevikNames.HVAC, 1);
            codeCollectionList.Add(codeCollection);

            // On/off is always offered; the dry code only when HasDry is set.
            codeCollection.AddCodeDescription("HVACONOFF", BelvevikNames.HVAC);

            if (ModeAndSpeed.HasDry)
            {
                codeCollection.AddCodeDescription("HVACDRY", BelvevikNames.HVAC);
            }

            AddVentilationCodes(codeCollection);
            AddHeatingCodes(codeCollection);
            AddCoolingCodes(codeCollection);
        
            return codeCollectionList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCoolingCodes(CodeCollection codeCollection)
        {
            if (!ModeAndSpeed.HasCooling)
            {
                return;
            }
            const string COOLING = "HVACCOOL";
            // Cooling spans 21 to 30 degrees, ten codes for each speed and swing combination.
            const int STARTTEMPERATURE = 21;
            const int ENDTEMPERATURE = 30;
            AddHeatingOrCoolingCode(codeCollection, COOLING, STARTTEMPERATURE, ENDTEMPERATURE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddHeatingCodes(CodeCollection codeCollection)
        {
            if (!ModeAndSpeed.HasHeating)
            {
                return;
            }
            const string HEATING = "HVACHEAT";
            // Heating spans 16 to 25 degrees, ten codes for each speed and swing combination.
            const int STARTTEMPERATURE = 16;
            const int ENDTEMPERATURE = 25;
            AddHeatingOrCoolingCode(codeCollection, HEATING, STARTTEMPERATURE, ENDTEMPERATURE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddHeatingOrCoolingCode(CodeCollection codeCollection, string type, int startTemperature, int endTemperature)
        {
            foreach (string swingPart in GetSwingParts())
            {
                foreach (string speedPart in GetSpeedPartsForHeatingOrCooling(true))
                {
                    for (int temperature = startTemperature; temperature <= endTemperature; temperature++)
                    {
                        // A name is mode, temperature, "WITH", speed letter, a comma and the swing
                        // part, trimmed of end commas and spaces. With swing: HVACHEAT16WITHL,NS;
                        // without swing: HVACHEAT16WITHL; with no speeds and no swing:
                        // HVACHEAT16WITH. With swing, three speeds and auto speed, a mode yields 2
                        // × 4 × 10 = 80 names.
                        codeCollection.AddCodeDescription((type + temperature + "WITH" + speedPart + "," + swingPart).Trim(new char[] { ',', ' ' }), BelvevikNames.HVAC);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVentilationCodes(CodeCollection codeCollection)
        {
            if (!ModeAndSpeed.HasVentilation)
            {
                return;
            }
            foreach (string speedPart in GetSpeedPartsForHeatingOrCooling(false))
            {
                // Passing false leaves out the auto letter, so the names are HVACVENTL, HVACVENTM
                // and HVACVENTH, or HVACVENT alone when there are no speeds.
                codeCollection.AddCodeDescription(("HVACVENT" + speedPart).Trim(), BelvevikNames.HVAC);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetSpeedPartsForHeatingOrCooling(bool incAuto)
        {
            List<string> speedPartList = new List<string>();
            if (ModeAndSpeed.SpeedCount == SensorSpeeds.NONE)
            {
                // One empty part keeps the callers' loops running once when the unit has no
                // speeds.
                speedPartList.Add("");
            }
            else
            {
                speedPartList.Add("L");
                // Any speed count other than NONE and THREE gives only L and H.
                if (ModeAndSpeed.SpeedCount == SensorSpeeds.THREE)
                {
                    speedPartList.Add("M");
                }
                speedPartList.Add("H");
                if ((ModeAndSpeed.HasAutoSpeed) && (incAuto))
                {
                    speedPartList.Add("A");
                }
            }
            return speedPartList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetSwingParts()
        {
            List<string> swingPartList = new List<string>();
            // With swing each code exists twice, with NS and with S; without it one empty part
            // keeps the loop running once.
            if (ModeAndSpeed.HasSwing)
            {
                swingPartList.Add("NS");
                swingPartList.Add("S");
            }
            else
            {
                swingPartList.Add("");
            }
            return swingPartList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override List<SerialCode> GetCodesToDelete()
        {
            // The list is generated from the current settings, so codes for modes or speeds that
            // are now off are marked.
            List<CodeCollection> codeCollectionList = GetCodeCollectionList();
            List<SerialCode> codesToDelete = new List<SerialCode>();
            foreach (SerialCode oCode in mSerialCodes)
            {
                try
                {
                    // Names must match exactly, case included; Find returns null when no
                    // description matches.
                    if (codeCollectionList[0].CodeDescriptions.Find(cdd => cdd.Name.Equals(oCode.mName)) == null)
                    {
                        codesToDelete.Add(oCode);
                    }
                }
                catch (Exception)
                {
                    // Any exception during the check also marks the code for deletion.
                    codesToDelete.Add(oCode);
                }
            }
            return codesToDelete;
        } 
        #endregion Methods 
    }
}
