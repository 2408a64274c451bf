/*
 * Serial device type for "other" devices that adds one stored count to what SerialTypeAV keeps.
 * The count feeds the setup string, takes part in equality and is copied by Clone, while the code
 * list offered for the type is a fixed set. SetCounts, Clone and Equals each handle only this
 * count and defer the rest to the base class.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.resources.Resources;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;

namespace be.cyladex.irtable.irtable.serialtype
{

    public class SerialTypeOther : SerialTypeAV
    {
        /// <summary>
        /// Set by the full constructor or by SetCounts; written into the third field of the setup
        /// counts.
        /// </summary>
        public byte mOtherCount;
        
        /// <summary>
        /// Creates a serialtypeother.
        /// </summary>
        /// <param name="name">Name of the SerialType.</param>
        /// <param name="type">Type of carrier</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeOther(string name, CarrierType type) : base(name, type) { }

        /// <summary>
        /// othercount is not passed to the base constructor; it is stored after the base has run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeOther(string name, string protocolAsString, byte serial, byte baud, byte resend,
            byte othercount, byte querry, byte recmess, bool cyladex, byte recstart, byte recstop)
            : base(name, protocolAsString, serial, baud, resend, querry, recmess, cyladex, recstart, recstop)
        {
            this.mOtherCount = othercount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetDeviceType() => DeviceTypeNames.Other;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCounts(byte ampCount, byte sourceCount, byte otherCount)
        {
            this.mOtherCount = otherCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetSetupStringCounts()
        {
            // Zones, sources, others and source control: the other count in decimal, e.g. 12 gives
            // "0;0;12;0".
            return "0;0;" + this.mOtherCount + ";0";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            // The two-argument constructor leaves the count at 0, so it is copied after the base
            // properties.
            SerialTypeOther cloned = new SerialTypeOther(this.mName, this.CarrierType);
            base.AddPropertiesToClone(cloned);
            cloned.mOtherCount = this.mOtherCount;
            return cloned;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            try
            {
                if (!(obj is SerialTypeOther))
                {
                    return false;
                }
                // The count is compared before base.Equals, and any exception during the
                // comparison makes the result false.
                if (((SerialTypeOther)obj).mOtherCount != this.mOtherCount)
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
            // A new ResourceManager is built on each call to read the localized label.
            ResourceManager rm = new ResourceManager(typeof(BelvevikNames).FullName, typeof(BelvevikNames).Assembly);
            return new List<string> { rm.GetString("I18N_BELVEVIK_TYPE_OTHER") };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool SupportsFeedBackCodes()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<CodeCollection> GetCodeCollectionList()
        {
            ResourceManager rm = new ResourceManager(typeof(BelvevikNames).FullName, typeof(BelvevikNames).Assembly);
            var _collections = new List<CodeCollection>();
            CodeCollection _cc1 = new CodeCollection(rm.GetString("I18N_BELVEVIK_BASETYPE_OTHER"), 1);
            _collections.Add(_cc1);
            // There are always forty descriptions, OTHER 1 to OTHER 40, in one collection,
            // whatever mOtherCount holds.
            for (var _i = 1; _i <= 40; _i++)
            {
                _cc1.AddCodeDescription("OTHER " + _i, DeviceTypeNames.Other);
            }
            return _collections;
        }

    }
}
