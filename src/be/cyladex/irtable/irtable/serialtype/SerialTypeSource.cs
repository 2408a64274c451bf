/*
 * Serial device type for an audio source that tracks a source count and a list of known source
 * numbers. The counting constructors and SetCounts rebuild the list as 1 to count. It then grows
 * with device numbers seen on added IR codes and on received RS232 codes. The count shapes the
 * setup string, the description, the codes deleted and the code collections, and only the count,
 * not the list, takes part in Equals. An empty list makes source-action lookups return null.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.resources.Resources;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;

namespace be.cyladex.irtable.irtable.serialtype
{
    using System.Collections.Generic;
    using System.Text;
    using be.cyladex.nbtbase.classes;

    public class SerialTypeSource : SerialTypeAV
    {
        public byte mSourceCount;
        /// <summary>
        /// Known source numbers with no duplicates; starts as 1..mSourceCount and may hold higher
        /// numbers taken from codes.
        /// </summary>
        public List<int> mSources;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeSource(string name, CarrierType type) : base(name, type) => this.mSources = new List<int>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeSource(string name, string protocolAsString, byte serial, byte baud, byte resend, byte srccount, byte querry, byte recmess, bool cyladex, byte recstart, byte recstop) : base(name, protocolAsString, serial, baud, resend, querry, recmess, cyladex, recstart, recstop)
        {
            this.mSources = new List<int>();
            this.mSourceCount = srccount;
            this.AddSourcesFromCount();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeSource(string name, string protocolAsString, string portNr, byte driver, byte option, byte sourceCount, byte queryCount, byte receiveCodeCount, bool cyladex, byte[] strRecstart, byte[] strRecstop)
            : base(name, protocolAsString, portNr, driver, option, queryCount, receiveCodeCount, cyladex, strRecstart, strRecstop)
        {
        this.mSources = new List<int>();
        this.mSourceCount = sourceCount;
        this.AddSourcesFromCount();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetCounts(byte ampCount, byte sourceCount, byte otherCount)
        {
            this.mSourceCount = sourceCount;
            // Rebuilding drops any numbers added from codes: a count of 3 after sources 1, 2, 3
            // and 5 leaves 1, 2, 3.
            this.AddSourcesFromCount();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSourcesFromCount()
        {
            this.mSources.Clear();
            // Example: a count of 3 gives 1, 2, 3, and a count of 0 leaves the list empty.
            for (int i = 0; i < this.mSourceCount; i++)
            {
                this.mSources.Add(i + 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override SerialCode AddIRCode(SerialOutputType outputType, string name, string dispname, string device, string direction, string devNr, byte[] bytes, string volgnr)
        {
            // An empty device number adds nothing, but the code itself is still passed on to the
            // base.
            if (!devNr.Equals(""))
            {
                this.AddSourceToList(devNr);
            }
            return base.AddIRCode(outputType, name, dispname, device, direction, devNr, bytes, volgnr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void AddRS232Code(string name, string dispname, string DeviceType, string direction, string volgNr, string devNr, string dataencoding, string p1, string p2, string p3, string p4, string p5, string lengte, byte[] Codebytes)
        {
            // Only codes with direction RECEIVE add to the list; all codes still reach the base.
            if (direction.Equals("RECEIVE") && !devNr.Equals(""))
            {
                this.AddSourceToList(devNr);
            }
            base.AddRS232Code(name, dispname, DeviceType, direction, volgNr, devNr, dataencoding, p1, p2, p3, p4, p5, lengte, Codebytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSourceToList(string devNr)
        {
            try
            {
                // A device number that is not an integer is ignored through the FormatException
                // catch. A number already listed is not added again, so 5 joins 1, 2, 3 only once.
                int _src = int.Parse(devNr);
                if (!this.mSources.Contains(_src))
                {
                    this.mSources.Add(_src);
                }
            }
            catch (FormatException e)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override SerialCode GetSourceCodeForAction(nbtbase.constants.Actions belvevikaction, int sourceNr, bool zeroBased)
        {
            // With no known sources the lookup is skipped and null is returned.
            if (this.mSources.Count <= 0)
            {
                return null;
            }
            return this.GetCodeForSourceAction(belvevikaction, sourceNr, zeroBased);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetDeviceType() => DeviceTypeNames.GenericAudioSource;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetSetupStringCounts()
        {
            // Zones, sources, others and source control; a source has only its source count.
            return "0;" + this.mSourceCount + ";0;0";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override List<SerialCode> GetCodesToDelete()
        {
            var _deletecodes = new List<SerialCode>();
            foreach (var code in this.mSerialCodes)
            {
                // Source codes numbered above the current count are marked for deletion: with a
                // count of 2, a code for source 3 is listed. Codes of other device types never
                // are.
                if (code.mDevType == DeviceTypeNames.GenericAudioSource && code.mZoneSourceNr > this.mSourceCount)
                {
                    _deletecodes.Add(code);
                }
            }
            return _deletecodes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            SerialTypeSource cloned = new SerialTypeSource(this.mName, this.CarrierType);
            base.AddPropertiesToClone(cloned);
            // The clone's own list is emptied and refilled item by item, so later changes to
            // either list do not touch the other.
            cloned.mSources.Clear();
            cloned.mName = this.mName;
            foreach (int sourceNr in this.mSources)
            {
                cloned.mSources.Add(sourceNr);
            }
            cloned.mSourceCount = this.mSourceCount;
            return cloned;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            try
            {
                if (!(obj is SerialTypeSource))
                {
                    return false;
                }
                // Only the count is compared here; differences in mSources do not make instances
                // unequal.
                if (((SerialTypeSource)obj).mSourceCount != this.mSourceCount)
                    return false;
                return base.Equals(obj);
            }
            catch (Exception e)
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IEnumerable<string> GetTypeSpecificDescriptionLines()
        {
            ResourceManager _rm = new ResourceManager(typeof(BelvevikNames).FullName, typeof(BelvevikNames).Assembly);
            // The second line formats the count into the localized template.
            return new List<string> { _rm.GetString("I18N_BELVEVIK_TYPE_SOURCE"), string.Format(_rm.GetString("I18N_BELVEVIK_TYPE_SOURCE_COUNT"), this.mSourceCount) };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetCodeCountForPollingCode()
        {
            return 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<CodeCollection> GetCodeCollectionList()
        {
            // The collections come from the base helper, driven by the count.
            return this.GetSourceCodeCollectionList(this.mSourceCount);
        }

    }
}
