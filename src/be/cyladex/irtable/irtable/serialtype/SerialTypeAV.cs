/*
 * Serves as the common base of the audio/video serial types, whose subclasses are an amplifier, a
 * source and an "other" device. The static factories pick the subclass from a one-letter device
 * type, and the constructors pass the serial or the IP settings straight on to SerialType. Source
 * actions map to fixed code names, and GetSourceCodeCollectionList builds, for each source,
 * descriptions under those same names, so the two lists must stay in step. The type also writes
 * its BRAND setup line and a setup byte code, and can make an IR cookie copy of itself with its
 * codes converted to byte code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.IO;
using System.Runtime.CompilerServices;
using be.cyladex.irtable;
using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.irtable.irtable.serialtype
{
    public abstract class SerialTypeAV : SerialType
    {	// this abstract class forces implementation on children for following methods
        // The field separator of a code library line, and the separators around the unused "others"
        // count that an amplifier writes between its source count and its source control.
        protected const string SETUPFILE_DELIM = ";";
        protected const string SETUPFILE_IP_DELIM = ";0;";
        protected const string SETUPFILE_OTHER_DELIM = ";0;";
        public abstract void SetCounts(byte ampCount, byte sourceCount, byte otherCount);
        /// <summary>
        /// GetDeviceType fills the device type field of the BRAND line and GetSetupStringCounts its
        /// counts block; WriteSetup joins both with ";" between the other fields, so their text
        /// decides the positions of every later field.
        /// </summary>
        protected abstract string GetDeviceType();
        protected abstract string GetSetupStringCounts();

        /// <summary>
        /// Every AV subclass reports the AV function type unless it overrides this property again.
        /// </summary>
        public override SerialFunctionType SerialFunctionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SerialFunctionType.AV;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeAV(string name, CarrierType type) : base(name, type)
        {
        }

        /// <summary>
        /// Builds a serial-line type from the fields of a code library line. The match on devtype
        /// is exact and case-sensitive: "A" gives an amplifier with zone and source counts plus the
        /// link, all-off and source control bytes, "S" a source with srccount, and "O" an other
        /// device with othercount. Any other value, lower case or null included, returns null, so
        /// callers must check the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SerialTypeAV CreateSerialTypeAV(string name, string protocolAsString, byte serial, byte baud, byte links, byte alloff, byte resend, byte zncount, byte srccount, byte othercount, byte sourcecontrol, byte querry, byte recmess, Boolean cyladex, string devtype, byte recstart, byte recstop)
        {
            if (devtype == "A")
                return new SerialTypeAmplifier(name, protocolAsString, serial, baud, links, alloff, resend, zncount, srccount, sourcecontrol, querry, recmess, cyladex, recstart, recstop);
            else if (devtype == "S")
                return new SerialTypeSource(name, protocolAsString, serial, baud, resend, srccount, querry, recmess, cyladex, recstart, recstop);
            else if (devtype == "O")
                return new SerialTypeOther(name, protocolAsString, serial, baud, resend, othercount, querry, recmess, cyladex, recstart, recstop);
            else
                return null;
        }

        /// <summary>
        /// The IP counterpart of the factory above, taking port, driver and option instead of
        /// serial and baud settings. It only knows "A" and "S"; "O" or any other value returns
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SerialTypeAV CreateSerialTypeAV(string name, string protocolAsString, string devtype, string portNr, byte driver, byte option, byte zonecnt, byte srccnt, byte srcCntrl, byte querycnt, byte rcvcodecnt, Boolean cyladex, byte[] strRecstart, byte[] strRecstop)
        {
            if (devtype == "A")
                return new SerialTypeAmplifier(name, protocolAsString, portNr, driver, option, zonecnt, srccnt, srcCntrl, querycnt, rcvcodecnt, cyladex, strRecstart, strRecstop);
            else if (devtype == "S")
                return new SerialTypeSource(name, protocolAsString, portNr, driver, option, srccnt, querycnt, rcvcodecnt, cyladex, strRecstart, strRecstop);
            else
                return null;
        }

        /// <summary>
        /// Serial-line constructor; every setting goes to SerialType unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeAV(string name, string protocolAsString, byte serial, byte baud, byte resend, byte querry, byte recmess, Boolean cyladex,  byte recstart,  byte recstop) 
            : base(name, protocolAsString, serial, baud, resend, querry, recmess, cyladex, recstart, recstop)
        {
        } 

        /// <summary>
        /// IP constructor; port, driver and option go to SerialType unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeAV(string modelname, string protocolasstring, string portNr, byte driver, byte option, byte querycnt, byte rcvcodecnt, Boolean cyladex, byte[] strRecstart, byte[] strRecstop)
            : base (modelname, protocolasstring, portNr, driver, option, querycnt, rcvcodecnt, cyladex, strRecstart, strRecstop)
        {
        }

        /// <summary>
        /// Returns 0 unless a subclass overrides it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetCodeCountForPollingCode()
        {
            return 0;
        }

        /// <summary>
        /// Returns null unless a subclass overrides it, so callers must handle a missing code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SerialCode GetSourceCodeForAction(Actions belvevikaction, int sourceNr, bool zeroBased)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<CodeCollection> GetSourceCodeCollectionList(int sourceCount)
        {
            ResourceManager pManager = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);		
            List<CodeCollection> codeCollectionList = new List<CodeCollection>();
            // Sources are numbered from 1 up to sourceCount; a count of 0 or less gives an empty
            // list.
            for (int sourceNr = 1; sourceNr <= sourceCount; sourceNr++)
            {
                // The title is the "SEChannel" resource string formatted with the source number,
                // and the collection carries the same number.
                CodeCollection codeCollection = new CodeCollection(string.Format(pManager.GetString("SEChannel"), sourceNr), sourceNr);
                // Each collection gets 24 descriptions: four input codes, the digits SOURCED0 to
                // SOURCED9 and PRESETSRC1 to PRESETSRC10, all under the generic audio source
                // device type. These are exactly the names GetCodeForSourceAction asks for.
                codeCollection.AddCodeDescription("SOURCEV", DeviceTypeNames.GenericAudioSource);
                codeCollection.AddCodeDescription("SOURCEA", DeviceTypeNames.GenericAudioSource);
                codeCollection.AddCodeDescription("SOURCEU", DeviceTypeNames.GenericAudioSource);
                codeCollection.AddCodeDescription("SOURCELCN", DeviceTypeNames.GenericAudioSource);
                for (int digit = 0; digit < 10; digit++)
                {
                    codeCollection.AddCodeDescription("SOURCED" + digit, DeviceTypeNames.GenericAudioSource);
                }
                for (int preset = 1; preset <= 10; preset++)
                {
                    codeCollection.AddCodeDescription("PRESETSRC" + preset, DeviceTypeNames.GenericAudioSource);
                }
                codeCollectionList.Add(codeCollection);
            }
            return codeCollectionList;
        }

        /// <summary>
        /// Maps a user action to its named source code and fetches it through GetSerialCode with
        /// the given number and zeroBased flag; an action without a source code returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected SerialCode GetCodeForSourceAction(Actions belvevikaction, int zonenr, bool zeroBased)
        {
            switch (belvevikaction)
            {
                case Actions.SERIALIN_INPUT1:
                    return GetSerialCode("SOURCEV", zonenr, zeroBased);
                case Actions.SERIALIN_INPUT2:
                    return GetSerialCode("SOURCEA", zonenr, zeroBased);
                case Actions.SF_SOURCE_TOUCHSCREEN:
                    return GetSerialCode("SOURCEU", zonenr, zeroBased);
                case Actions.SF_SOURCE_LIGHTCONTROL:
                    return GetSerialCode("SOURCELCN", zonenr, zeroBased);
                case Actions.NUM_0:
                    return GetSerialCode("SOURCED0", zonenr, zeroBased);
                case Actions.NUM_1:
                    return GetSerialCode("SOURCED1", zonenr, zeroBased);
                case Actions.NUM_2:
                    return GetSerialCode("SOURCED2", zonenr, zeroBased);
                case Actions.NUM_3:
                    return GetSerialCode("SOURCED3", zonenr, zeroBased);
                case Actions.NUM_4:
                    return GetSerialCode("SOURCED4", zonenr, zeroBased);
                case Actions.NUM_5:
                    return GetSerialCode("SOURCED5", zonenr, zeroBased);
                case Actions.NUM_6:
                    return GetSerialCode("SOURCED6", zonenr, zeroBased);
                case Actions.NUM_7:
                    return GetSerialCode("SOURCED7", zonenr, zeroBased);
                case Actions.NUM_8:
                    return GetSerialCode("SOURCED8", zonenr, zeroBased);
                case Actions.NUM_9:
                    return GetSerialCode("SOURCED9", zonenr, zeroBased);
                // Scenarios are numbered from 0 but the preset codes from 1: SHORTPREDEFSCENARIO0
                // gives PRESETSRC1 and SHORTPREDEFSCENARIO9 gives PRESETSRC10.
                case Actions.SHORTPREDEFSCENARIO0:
                    return GetSerialCode("PRESETSRC1", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO1:
                    return GetSerialCode("PRESETSRC2", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO2:
                    return GetSerialCode("PRESETSRC3", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO3:
                    return GetSerialCode("PRESETSRC4", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO4:
                    return GetSerialCode("PRESETSRC5", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO5:
                    return GetSerialCode("PRESETSRC6", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO6:
                    return GetSerialCode("PRESETSRC7", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO7:
                    return GetSerialCode("PRESETSRC8", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO8:
                    return GetSerialCode("PRESETSRC9", zonenr, zeroBased);
                case Actions.SHORTPREDEFSCENARIO9:
                    return GetSerialCode("PRESETSRC10", zonenr, zeroBased);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Writes the single BRAND line of the type, in the field layout SerialLibrary.ReadIrdbFile
        /// reads: BRAND;brand;type;protocol;device type, six unused fields, then from field 11 the
        /// communication (6 fields), the counts (zones, sources, others, source control), the query
        /// and receive code counts and the start and stop bytes. The field order is the file format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteSetup(StreamWriter w, string brandName, string typeName)
        {
            // The query and receive code counts are cast to byte, the same casts GetRS232SetupCode
            // uses for its bytes 8 and 9.
            w.WriteLine("BRAND;" + brandName + ";" + typeName + ";" + mProtocolAsString + ";" + GetDeviceType() + ";;;;;;;" +
                GetSetupStringCommunication() + ";" + GetSetupStringCounts() + ";" + (byte)GetQueryCount() + ";" + (byte)GetSerialRcvCodesCount() + ";" +
                mRecByteStart + ";" + mRecByteStop);
        }

        /// <summary>
        /// The first field selects the carrier: 0 for IP, 5 for IR, 4 for all others. IP writes the
        /// port, driver and option; the others write baud rate, two unused fields (link and all
        /// off of an amplifier) and resend cycles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string GetSetupStringCommunication()
        {
            // Each branch yields six fields, so the counts written after it in WriteSetup keep the
            // same positions whatever the carrier.
            switch (this.CarrierType)
            {
                case CarrierType.IP:
                    // The IP block ends with the literal CRLF and a zero to fill the six positions
                    // the serial block uses.
                    return 0 + ";" + IPPortNr + ";" + (byte)mDriver + ";" + mOption + ";CRLF;0";
                case CarrierType.IR:
                    // IR and the default branch differ only in the first field.
                    return 5 + ";" + mBaudRate + ";0;0;" + mResendCycles + ";" + 0;
                default:
                    return 4 + ";" + mBaudRate + ";0;0;" + mResendCycles + ";" + 0;
            }
        }

        /// <summary>
        /// The generic audio source device type selects source codes; GetSerialCodePartAMP makes
        /// the same lookup for amplifier zones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialCodePart GetSerialCodePartSRC(string codeName, int srcNr, int partNr)
        {
            return GetSerialCodePart(codeName, srcNr, partNr, DeviceTypeNames.GenericAudioSource);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialCodePart GetSerialCodePartAMP(string codeName, int zoneNr, int partNr)
        {
            return GetSerialCodePart(codeName, zoneNr, partNr, DeviceTypeNames.Amplifier);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeAV ConvertToIrCookie()
        {
            // Works on a clone so this instance keeps its codes; a type whose output type is not
            // IR_TDS14042 comes back as a plain copy.
            SerialTypeAV type = (SerialTypeAV)Clone();
            if (type.SerialOutputType != SerialOutputType.IR_TDS14042)
                return type;

            // The copy becomes a plain IR carrier and loses its codes, which are rebuilt below
            // from this instance's list.
            type.CarrierType = CarrierType.IR;
            type.ClearCodes();

            byte frequency = 0x26; //0x26 = 38 kHz
            // The carrier is read from this instance, because the copy's carrier has already been
            // set to IR above.
            if (this.CarrierType == CarrierType.IR_455_TDS14042)
                frequency = 0xff; //0xff = 455 kHz

            // Every code of the original is converted with the chosen frequency and added to the
            // copy in the same order.
            foreach (SerialCode oSC in mSerialCodes) type.mSerialCodes.Add(oSC.ConvertToBytecode(frequency));

            return type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ByteCode GetRS232SetupCode()
        {
            // Fills the serial setup bytes: 0x04 first, the same value the setup line writes for
            // carriers other than IP and IR, then baud rate at 1, resend cycles at 4, a zero at 5,
            // query and receive counts at 8 and 9 and the start and stop bytes at 10 and 11.
            // Positions not set here keep what ByteCode starts with.
            ByteCode byteCode = new ByteCode();
            byteCode.Code[0] = 0x04;
            byteCode.Code[1] = mBaudRate;
            byteCode.Code[4] = mResendCycles;
            byteCode.Code[5] = 0x00;
            byteCode.Code[8] = (byte)GetQueryCount();
            byteCode.Code[9] = (byte)GetSerialRcvCodesCount();
            byteCode.Code[10] = mRecByteStart;
            byteCode.Code[11] = mRecByteStop;

            return byteCode;
        }

    }
}
