/*
 * Models one output interface on a bus, driven entirely by its kind code. Construction stores the
 * address and the relay, dimmer, motor and fan start numbers. It then derives the per-kind counts
 * and fills keyed collections of relay, dimmer and motor objects numbered from those starts. The
 * same kind code selects the TDS string, the resource-based default name, the group value, the
 * table code and the minimum dim level mode. Only the AURUS_TDEX kind carries extra serialized
 * data, a DaliTable that is prepared, written as bytes or XML, read back from XML and copied in
 * Clone.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Resources;
using System.Xml;
using be.cyladex.dalitable.dalitable;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    public class OutputInterface : Interface, ICloneable, IPrintable
    {
        /// <summary>
        /// Used only for AURUS_TDEX. It is created in PrepareInterfaceForBinaryOrXML when still
        /// null, replaced in ReadInterfaceData, and deep-copied by Clone when present.
        /// </summary>
        public DaliTable mDaliTable;
        /// <summary>
        /// Het technisch datasheet nummer (TDS)
        /// </summary>
        public String TdsNumber { get; private set; }

        /// <summary>
        /// Nodig voor het afdrukken
        /// </summary>
        public int RequiredPages { get { return 1; } }

        /// <summary>
        /// Haalt het TDS nummer op van de soort interface.
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        public static String GetTDS(int kind)
        {
            // Maps each supported kind code to its TDS string. For example, kind 152 yields "402",
            // which GetInterfaceDefaultName then uses as its resource key.
            switch (kind)
            {
                case 152: return "402";
                case 154: return "404";
                case 252: return "824";
                case 204: return "808";
                case 250: return "829";
                case 159: return "407";
                case 242: return "841";
                case 157: return "461";
                case 155: return "405";
                case 158: return "463";
                case 156: return "403";
                case 202: return "821";
                case 206: return "826";
                case 203: return "853";
                case 205: return "851";
                case 151: return "401";
                case 248: return "840";
                case 243: return "842";
                case 201: return "820";
                case 253: return "869";
                case 251: return "825";

                // Any kind without an entry throws here, so the kind-based constructor cannot
                // build an instance for such a kind.
                default: throw new NotImplementedException(string.Format("Interfacetype {0} wordt nog niet ondersteund", kind));
            }
        }

        /// <summary>
        /// Constructor voor een nieuwe uitganginterface
        /// </summary>
        /// <param name="Kind"></param>
        /// <param name="ba"></param>
        /// <param name="relStart"></param>
        /// <param name="dimStart"></param>
        /// <param name="motStart"></param>
        /// <param name="fanStart"></param>
        /// <param name="defaultNamePostFix"></param>
        public OutputInterface(int Kind, BusAdres ba, int relStart, int dimStart, int motStart, int fanStart, String defaultNamePostFix)
            : base(Kind)
        {
            // Here Kind is the constructor parameter, not the property. This is the only
            // assignment of TdsNumber in this class, since the setter is private.
            TdsNumber = GetTDS(Kind);
            // Address and the start numbers must be set before the two calls below, because the
            // list builder reads Address.CentralUnit and the starts for every element it creates.
            Address = ba;
            mRelStart = relStart;
            mMotStart = motStart;
            mDimStart = dimStart;
            mFanStart = fanStart;
            // Counts must be filled before the lists are built, since every loop in
            // InitRelayOrDimmerListsOrMotorList runs up to these counts.
            DetermineCountsForOutput();
            InitRelayOrDimmerListsOrMotorList();
            // The name is resolved last, after TdsNumber is known, because the resource lookup
            // uses the TDS string as its key.
            Name = GetInterfaceDefaultName();
            if (!string.IsNullOrEmpty(defaultNamePostFix))
            {
                // For example, a default name "X" with postfix "hall" becomes "X - hall"; a null
                // or empty postfix leaves the default name unchanged.
                Name = Name + " - " + defaultNamePostFix;
            }
        }

        /// <summary>
        /// Constructor waarbij de naam van de interface al gekend is.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Kind"></param>
        /// <param name="ba"></param>
        /// <param name="relStart"></param>
        /// <param name="dimStart"></param>
        /// <param name="motStart"></param>
        /// <param name="fanStart"></param>
        public OutputInterface(String Name, int Kind, BusAdres ba, int relStart, int dimStart, int motStart, int fanStart)
            : base(Name, Kind)
        {
            // Unlike the kind-based constructor, this one keeps the given name and does not look
            // up TdsNumber. Otherwise it follows the same order: address and starts, then counts,
            // then lists.
            Address = ba;
            mRelStart = relStart;
            mMotStart = motStart;
            mDimStart = dimStart;
            mFanStart = fanStart;
            DetermineCountsForOutput();
            InitRelayOrDimmerListsOrMotorList();
        }

        /// <summary>
        /// Zet het adres van de interface
        /// </summary>
        /// <param name="address"></param>
        public void SetOutputInterfaceAddress(BusAdres address)
        {
            // Only the address is replaced. Relays, dimmers and motors already in the lists were
            // given the central unit as a byte when they were created, and they are not updated
            // here.
            Address = address;
        }

        /// <summary>
        /// Om een standaardnaam te kunnen meegeven
        /// </summary>
        /// <returns></returns>
        public virtual String GetInterfaceDefaultName()
        {
            // Resourcemanager aanmaken
            var rm = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            // Builds a ResourceManager over the resource set named here on every call, then
            // delegates to the overload so subclasses can override the lookup.
            return GetInterfaceDefaultName(rm);
        }


        /// <summary>
        /// Om een standaardnaam te kunnen meegeven
        /// </summary>
        /// <returns></returns>
        protected virtual String GetInterfaceDefaultName(ResourceManager RsmInt)
        {
            // The resource key is the TDS string, so kind 152 looks up "402". The result is
            // whatever the resource set holds for that key.
            return RsmInt.GetString(TdsNumber);
        }

        /// <summary>
        /// Om de lijsten van relais, dimmers en motoren te initialiseren
        /// </summary>
        private void InitRelayOrDimmerListsOrMotorList()
        {
            // Each element gets key i, running from 0 to count−1, and bus number start+i. For
            // example, mDimStart 40 with 8 dimmers gives keys 0 to 7 for numbers 40 to 47. Kinds
            // without a case here, such as AURUS_TUNX1 and AURUS_TDEX, get no elements, even
            // though GetTotalCounts gives them dimmers.
            switch (Kind)
            {
                // AURUS_TUN is the only kind that fills both dimmers and relays, matching its
                // counts of 8 and 8.
                case Interfaces.AURUS_TUN:
                    for (int i = 0; i < mDimCount; i++)
                        mDimmers.Add(i, new TTDimmer("", 0, 0, (byte)Address.CentralUnit, (short)(mDimStart + i), 0, true, 0));
                    for (int i = 0; i < mRelCount; i++)
                        mRelays.Add(i, new TTRelay("", 0, 0, (byte)Address.CentralUnit, (short)(mRelStart + i), 0, true));
                    break;

                // These kinds use the longer TTDimmer constructor with the trailing true and 0
                // arguments. AURUS_TSA, AURUS_TSL and AURUS_TSC below use the shorter one.
                case Interfaces.AURUS_TSF:
                case Interfaces.AURUS_TSM:
                case Interfaces.AURUS_TSS:
                case Interfaces.CZCOMP_TSC:
                case Interfaces.AURUS_TSH:
                case Interfaces.AURUS_TAV:
                    for (int i = 0; i < mDimCount; i++)
                        mDimmers.Add(i, new TTDimmer("", 0, 0, (byte)Address.CentralUnit, (short)(mDimStart + i), 0, true, 0));
                    break;

                case Interfaces.AURUS_TSA:
                case Interfaces.AURUS_TSL:
                    for (int i = 0; i < mDimCount; i++)
                        mDimmers.Add(i, new TTDimmer("", 0, 0, (byte)Address.CentralUnit, (short)(mDimStart + i), 0));
                    break;

                // These two kinds use TTPowerFetDimmer objects, stored in the same dimmer
                // collection.
                case Interfaces.AURUS_TSR:
                case Interfaces.AURUS_TSJ:
                    for (int i = 0; i < mDimCount; i++)
                        mDimmers.Add(i, new TTPowerFetDimmer("", 0, 0, (byte)Address.CentralUnit, (short)(mDimStart + i), 0));
                    break;

                case Interfaces.AURUS_TSC:
                    for (int i = 0; i < mDimCount; i++)
                        mDimmers.Add(i, new TTDimmer("", 0, 0, (byte)Address.CentralUnit, (short)(mDimStart + i), 0));
                    break;

                // These relay kinds pass false as the last TTRelay argument. AURUS_TUN, CZCOMP_TSM
                // and the TSO kinds pass true.
                case Interfaces.AURUS_TUN1:
                case Interfaces.AURUS_TUN2:
                case Interfaces.AURUS_TUN3:
                case Interfaces.AURUS_TUN4:
                case Interfaces.AURUS_TUN5:
                case Interfaces.AURUS_TUS1:
                case Interfaces.AURUS_TUS2:
                case Interfaces.AURUS_TUS3:
                case Interfaces.AURUS_TUS4:
                case Interfaces.AURUS_TUA1:
                case Interfaces.AURUS_TUA2:
                case Interfaces.AURUS_TUA3:
                case Interfaces.AURUS_TUA4:
                case Interfaces.CZCOMP_TSM3:
                case Interfaces.CZCOMP_TSM4:
                    for (int i = 0; i < mRelCount; i++)
                        mRelays.Add(i, new TTRelay("", 0, 0, (byte)Address.CentralUnit, (short)(mRelStart + i), 0, false));
                    break;

                case Interfaces.CZCOMP_TSM:
                    for (int i = 0; i < mRelCount; i++)
                        mRelays.Add(i, new TTRelay("", 0, 0, (byte)Address.CentralUnit, (short)(mRelStart + i), 0, true));
                    break;

                // Motor kinds differ only in the default flag handed to every motor. AURUS_TSP and
                // AURUS_TSE use false, and AURUS_TSV uses true.
                case Interfaces.AURUS_TSP:
                case Interfaces.AURUS_TSE:
                    DoMotors(false);
                    break;

                case Interfaces.AURUS_TSV:
                    DoMotors(true);
                    break;

                // Relays of the TSO kinds get a generated name, for example "TSO Vent 0" for the
                // first one. Their fans are not created here.
                case Interfaces.CZCOMP_TSO:
                case Interfaces.CZCOMP_TSO2:
                    for (int i = 0; i < mRelCount; i++)
                        mRelays.Add(i, new TTRelay("TSO Vent " + i, 0, 0, (byte)Address.CentralUnit, (short)(mRelStart + i), 0, true));
                    break;

            }
        }

        /// <summary>
        /// Creates mMotCount motors through the kind-aware factory, keyed 0..n−1 with bus numbers
        /// mMotStart+i, all sharing the same default flag.
        /// </summary>
        private void DoMotors(bool defValue)
        {
            for (int i = 0; i < mMotCount; i++)
            {
                TTMotor motor = TTMotor.CreateMotorOfKind(Kind, (byte)Address.CentralUnit, (short)(mMotStart + i), defValue);
                this.mMotors.Add(i, motor);
            }
        }

        /// <summary>
        /// Om het aantal relais dimmers en motoren per interface te bepalen
        /// </summary>
        private void DetermineCountsForOutput()
        {
            // The array order is relays, dimmers, motors, fans, as returned by GetTotalCounts.
            int[] counts = GetTotalCounts(GetKind());
            // For AURUS_TSC the instance uses 8 dimmers, although GetTotalCounts reports 32 for
            // that kind. Callers of the static method therefore see a different count than an
            // instance holds.
            if (Kind == Interfaces.AURUS_TSC)
                counts[1] = 8;

            mRelCount = counts[0];
            mDimCount = counts[1];
            mMotCount = counts[2];
            mFanCount = counts[3];
        }

        /// <summary>
        /// Geeft het aantal op het scherm te zien relais, dimmers en motoren van een soort
        /// interface terug.
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        public static int[] GetTotalCounts(int kind)
        {
            // Kinds that no case matches fall through with every count at 0, so the result is {0,
            // 0, 0, 0}.
            int relCount = 0;
            int dimCount = 0;
            int motCount = 0;
            int fanCount = 0;

            switch (kind)
            {
                case (int)Interfaces.AURUS_TSM:
                case (int)Interfaces.AURUS_TUNX1:
                case (int)Interfaces.AURUS_TSS:
                case (int)Interfaces.AURUS_TSH:
                case (int)Interfaces.AURUS_TAV:
                    dimCount = 8; break;
                case (int)Interfaces.AURUS_TSF:
                case (int)Interfaces.AURUS_TSA:
                case (int)Interfaces.AURUS_TSR:
                    dimCount = 4; break;
                case (int)Interfaces.AURUS_TSL:
                case (int)Interfaces.AURUS_TSJ:
                    dimCount = 2; break;
                case (int)Interfaces.AURUS_TUN: dimCount = 8; relCount = 8; break;
                case (int)Interfaces.CZCOMP_TSC: dimCount = 8; break;
                case (int)Interfaces.AURUS_TSC: dimCount = 32; break;

                case (int)Interfaces.AURUS_TUN1:
                case (int)Interfaces.AURUS_TUN2:
                case (int)Interfaces.AURUS_TUN3:
                case (int)Interfaces.AURUS_TUN4:
                case (int)Interfaces.AURUS_TUN5:
                case (int)Interfaces.AURUS_TUS1:
                case (int)Interfaces.AURUS_TUS2:
                case (int)Interfaces.AURUS_TUS3:
                case (int)Interfaces.AURUS_TUS4:
                case (int)Interfaces.AURUS_TUA1:
                case (int)Interfaces.AURUS_TUA2:
                case (int)Interfaces.AURUS_TUA3:
                case (int)Interfaces.AURUS_TUA4:
                case (int)Interfaces.CZCOMP_TSM3:
                case (int)Interfaces.CZCOMP_TSM4:
                case (int)Interfaces.CZCOMP_TSM:
                    relCount = 8; break;

                case (int)Interfaces.AURUS_TSP:
                case (int)Interfaces.AURUS_TSE:
                case (int)Interfaces.AURUS_TSV:
                    motCount = 4; break;

                case (int)Interfaces.AURUS_TDEX: dimCount = 64; break;
                // Only the two TSO kinds report fans. For example, CZCOMP_TSO returns {6, 0, 0,
                // 2}.
                case (int)Interfaces.CZCOMP_TSO: relCount = 6; fanCount = 2; break;
                case (int)Interfaces.CZCOMP_TSO2: relCount = 5; fanCount = 1; break;
            }
            // Returns a new array on each call, so DetermineCountsForOutput can change an element
            // without affecting other callers.
            return new int[] { relCount, dimCount, motCount, fanCount };
        }

        /// <summary>
        /// Om het soort interface in te stellen
        /// </summary>
        /// <param name="k"></param>
        public void SetKind(int k)
        {
            // Only Kind changes here. Counts, lists, TdsNumber and Name already derived from the
            // previous kind stay as they were.
            Kind = (Interfaces)k;
        }

        /// <summary>
        /// Om het relais te bereiken aan de hand van het totaalnummer
        /// </summary>
        /// <param name="totalNumber"></param>
        /// <returns></returns>
        public TTRelay GetRelayFromTotal(int totalNumber)
        {
            try
            {
                // The total number is turned into a list key by subtracting the relay start. For
                // example, start 16 and total 19 give key 3.
                TTRelay rel = mRelays[totalNumber - mRelStart];
                return rel;
            }
            catch (Exception)
            {
                // Any failure of the lookup, such as a key that is not present, yields null
                // instead of an exception, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// Om de dimmer te bereiken aan de hand van het totaalnummer
        /// </summary>
        /// <param name="totalNumber"></param>
        /// <returns></returns>
        public TTDimmer GetDimmerFromTotal(int totalNumber)
        {
            try
            {
                // Works like the relay lookup but offsets by mDimStart. A number outside the
                // dimmer range yields null.
                TTDimmer dimmer = mDimmers[totalNumber - mDimStart];
                return dimmer;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Om een motor te bereiken aan de hand van het totaalnummer
        /// </summary>
        /// <param name="totalNumber"></param>
        /// <returns></returns>
        public TTMotor GetMotorFromTotal(int totalNumber)
        {
            try
            {
                // Works the same way, offset by mMotStart. Interfaces without motors return null
                // for every number.
                TTMotor motor = mMotors[totalNumber - mMotStart];
                return motor;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Om te weten of een interface het minimum dimlevel ondersteund
        /// en of het in spanning of in procent moet uitgedrukt worden
        /// </summary>
        /// <returns></returns>
        public MinDimLevelSupport SupportsMinimumDimLevel()
        {
            // Only AURUS_TSS and AURUS_TUN express the minimum dim level as a voltage.
            if (this.Kind == Interfaces.AURUS_TSS || this.Kind == Interfaces.AURUS_TUN)
            {
                return MinDimLevelSupport.VOLTAGE;
            }
            // These four kinds express it as a percentage. Every other kind reports NONE.
            if (this.Kind == Interfaces.AURUS_TSL || this.Kind == Interfaces.AURUS_TSA || this.Kind == Interfaces.AURUS_TSR || this.Kind == Interfaces.AURUS_TSJ)
            {
                return MinDimLevelSupport.PROCENT;
            }
            return MinDimLevelSupport.NONE;
        }

        /// <summary>
        /// Om het aantal externe gegevens die van belang zijn per interface te zien
        /// </summary>
        /// <returns></returns>
        public int GetGroup()
        {
            // Kinds that no case matches keep the initial 0.
            var res = 0;
            switch (this.Kind)
            {
                case Interfaces.AURUS_TUN1:
                case Interfaces.AURUS_TUN2:
                case Interfaces.AURUS_TUN3:
                case Interfaces.AURUS_TUN4:
                case Interfaces.AURUS_TUN5:
                case Interfaces.AURUS_TUS1:
                case Interfaces.AURUS_TUS2:
                case Interfaces.AURUS_TUS3:
                case Interfaces.AURUS_TUS4:
                case Interfaces.AURUS_TUA1:
                case Interfaces.AURUS_TUA2:
                case Interfaces.AURUS_TUA3:
                case Interfaces.AURUS_TUA4:
                case Interfaces.CZCOMP_TSM3:
                case Interfaces.CZCOMP_TSM4:
                case Interfaces.CZCOMP_TSM:
                    {
                        res = 2;
                        break;
                    }
                case Interfaces.AURUS_TSP:
                case Interfaces.AURUS_TSE:
                case Interfaces.AURUS_TSV:
                    {
                        res = 4;
                        break;
                    }
                case Interfaces.AURUS_TUN:
                    {
                        res = 13;
                        break;
                    }
                case Interfaces.AURUS_TSF:
                case Interfaces.AURUS_TSM:
                case Interfaces.AURUS_TUNX1:
                case Interfaces.AURUS_TSA:
                case Interfaces.AURUS_TSR:
                case Interfaces.AURUS_TSL:
                case Interfaces.AURUS_TSJ:
                case Interfaces.AURUS_TSS:
                case Interfaces.AURUS_TDEX:
                case Interfaces.CZCOMP_TSC:
                case Interfaces.AURUS_TSH:
                case Interfaces.AURUS_TAV:
                case Interfaces.AURUS_TSC:
                    {
                        res = 3;
                        break;
                    }
                case Interfaces.CZCOMP_TSO:
                case Interfaces.CZCOMP_TSO2:
                    {
                        res = 5;
                        break;
                    }
            }

            return res;
        }

        internal int GetDoipTableCode(DoipTable table)
        {
            // Returns a per-kind code, or 0 for kinds without one, such as AURUS_TUN, AURUS_TSF
            // and AURUS_TUN1 through AURUS_TUN5.
            switch (Kind)
            {
                case Interfaces.AURUS_TUS1:
                case Interfaces.AURUS_TUS2:
                case Interfaces.AURUS_TUS3:
                case Interfaces.AURUS_TUS4:
                case Interfaces.AURUS_TSM:
                    // For these five kinds the code depends on table.mOldCentral: 1 gives 15017, 0
                    // gives 15018, and any other value breaks out and returns 0.
                    if (table.mOldCentral == 1)
                        return 15017;
                    else if (table.mOldCentral == 0)
                        return 15018;
                    break;

                case Interfaces.CZCOMP_TSO2:
                    return 13530;
                case Interfaces.CZCOMP_TSO:
                    return 13522;

                case Interfaces.CZCOMP_TSM:
                    return 13610;

                case Interfaces.AURUS_TUA1:
                    return 13500;

                case Interfaces.CZCOMP_TSM4:
                    return 13501;

                case Interfaces.CZCOMP_TSM3:
                    return 13502;

                case Interfaces.AURUS_TUA2:
                    return 13510;

                case Interfaces.AURUS_TUA3:
                    return 13511;

                case Interfaces.AURUS_TUA4:
                    return 13512;

                case Interfaces.AURUS_TSP:
                    return 13524;

                case Interfaces.AURUS_TSE:
                    return 13525;

                case Interfaces.AURUS_TSV:
                    return 13526;

                case Interfaces.AURUS_TSH:
                    return 13608;

                case Interfaces.AURUS_TSS:
                    return 13609;

                case Interfaces.AURUS_TSC:
                    return 13603;

                case Interfaces.AURUS_TSL:
                    return 13632;

                case Interfaces.AURUS_TSA:
                    return 13634;

                case Interfaces.AURUS_TSR:
                    return 13644;

                case Interfaces.AURUS_TSJ:
                    return 13642;

                // CZCOMP_TSC returns the same code as CZCOMP_TSM.
                case Interfaces.CZCOMP_TSC:
                    return 13610;

                case Interfaces.AURUS_TDEX:
                    return 13620;
                default:
                    break;
            }
            return 0;
        }

        public override Interface CreateCopy(BusAdres address, DoipTable table)
        {
            // The base copy is then given fresh relay, dimmer and motor starts from the table for
            // this kind on the copy's central unit. The fan start is not reassigned here.
            Interface a = base.CreateCopy(address, table);
            int[] starts = table.GetNextOLatch(GetKind(), a.Address.CentralUnit);
            a.mRelStart = starts[0];
            a.mDimStart = starts[1];
            a.mMotStart = starts[2];
            return a;
        }

        public override Object Clone()
        {
            // The name constructor rebuilds the default lists for this kind. The loops below then
            // overwrite each matching key with a clone of the source element, and add keys the
            // fresh instance does not have.
            var clone = new OutputInterface(Name, GetKind(), Address.Clone(), mRelStart, mDimStart, mMotStart, mFanStart);
            foreach (KeyValuePair<Int32, TTRelay> pair in this.mRelays)
            {
                // Keys that exist only in the freshly built clone keep their default elements,
                // because the loop walks the source keys only.
                if (clone.mRelays.ContainsKey(pair.Key))
                {
                    clone.mRelays[pair.Key] = (TTRelay)pair.Value.Clone();
                }
                else
                {
                    clone.mRelays.Add(pair.Key, (TTRelay)pair.Value.Clone());
                }
            }

            foreach (KeyValuePair<Int32, TTDimmer> pair in this.mDimmers)
            {
                if (clone.mDimmers.ContainsKey(pair.Key))
                {
                    clone.mDimmers[pair.Key] = (TTDimmer)pair.Value.Clone();
                }
                else
                {
                    clone.mDimmers.Add(pair.Key, (TTDimmer)pair.Value.Clone());
                }
            }

            foreach (KeyValuePair<Int32, TTMotor> pair in this.mMotors)
            {
                if (clone.mMotors.ContainsKey(pair.Key))
                {
                    clone.mMotors[pair.Key] = (TTMotor)pair.Value.Clone();
                }
                else
                {
                    clone.mMotors.Add(pair.Key, (TTMotor)pair.Value.Clone());
                }
            }

            // Fans are copied the same way, although neither constructor fills mFans. Any fan
            // entries therefore come from the source's collection.
            foreach (KeyValuePair<Int32, TTMultiSpeedFanBase> pair in this.mFans)
            {
                if (clone.mFans.ContainsKey(pair.Key))
                {
                    clone.mFans[pair.Key] = (TTMultiSpeedFanBase)pair.Value.Clone();
                }
                else
                {
                    clone.mFans.Add(pair.Key, (TTMultiSpeedFanBase)pair.Value.Clone());
                }
            }

            // mOption is assigned directly, while the DaliTable is cloned, so only the table
            // becomes a separate object.
            clone.mOption = this.mOption;
            if (mDaliTable != null)
            {
                clone.mDaliTable = this.mDaliTable.Clone();
            }
            return clone;
        }
        public void Print(PrintElement element, DoipTable tabel, Int32 key, Boolean extended, Int32 page)
        {
            var si = new ShortNames();
            // The full address is used only when the table has more than one central. Otherwise
            // ToString(false) is used.
            var addr = tabel.centrales.Count > 1 ? Address.ToString() : Address.ToString(false);
            // The first text combines the address and the short name looked up by kind, and the
            // second text is the interface name.
            var texts = new string[] { addr + " - " + si.IntShort[GetKind()], Name, };
            element.AddText(texts, new[] { 1, 7 }, 3);
        }

        protected override void PrepareInterfaceForBinaryOrXML(DoipTable tabel)
        {
            try
            {
                switch (this.Kind)
                {
                    // Only AURUS_TDEX needs preparation. It gets a new DaliTable built from
                    // mDimStart and 4, unless one already exists.
                    case Interfaces.AURUS_TDEX:
                        if (mDaliTable == null)
                            mDaliTable = new DaliTable(mDimStart, 4);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                // Any exception during preparation is reported as this TTException, without the
                // original exception attached.
                throw new TTException("Cannot prepare binary");
            }
        }

        protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            try
            {
                // default(List<byte>) is null, so every kind other than AURUS_TDEX returns null.
                var b = default(List<byte>);
                switch (this.Kind)
                {
                    case Interfaces.AURUS_TDEX:
                        // GetDaliBytes dereferences mDaliTable, so for AURUS_TDEX the preparation
                        // step must have created or read the table first. If it did not, the
                        // failure surfaces as a TTException.
                        b = GetDaliBytes();
                        break;
                    default:
                        break;
                }
                return b;

            }
            catch (TTException e)
            {
                throw e;
            }
        }

        protected override IXMLWritable GetInterfaceDataXML()
        {
            try
            {
                var ixw = default(IXMLWritable);
                switch (Kind)
                {
                    case Interfaces.AURUS_TDEX:
                        // For AURUS_TDEX the table itself is returned as the XML writer, which is
                        // null if it was never prepared or read. Other kinds return null.
                        ixw = mDaliTable;
                        break;
                    default:
                        break;
                }
                return ixw;
            }
            catch (Exception)
            {
                throw new TTException("Cannot prepare binary");
            }
        }

        protected override void ReadInterfaceData(XmlNode node)
        {
            try
            {
                switch (Kind)
                {
                    case Interfaces.AURUS_TDEX:
                        // Any existing table is replaced by a new one built from mDimStart, which
                        // is then filled from the node. The dimmer start must therefore already be
                        // correct before this runs.
                        mDaliTable = new DaliTable(mDimStart);
                        mDaliTable.ReadFromXml(node);
                        break;
                }
            }
            catch (TTException e)
            {
                throw e;
            }
        }

        private List<byte> GetDaliBytes()
        {
            try
            {
                // Every failure while producing the bytes, including a null table, is turned into
                // a TTException.
                return mDaliTable.GetDaliTableBytes();
            }
            catch (Exception)
            {
                throw new TTException("Cannot write DaliTable");
            }
        }

        public override BusAdres CreateAddress(CentralUnit centrale, DoipTable table)
        {
            // The table picks a free interface address on the given central unit, called with the
            // arguments true and 0.
            return table.FreeCuIAddressUnit(centrale, true, 0);
        }

        public bool IsSpecialRelayInterface()
        {
            return IsSpecialRelayKind(GetKind());
        }

        internal static Boolean IsSpecialRelayKind(Int32 kind)
        {
            // Only the two TSO kinds count as special relay interfaces. These are also the only
            // kinds given a fan count in GetTotalCounts.
            var k = (Interfaces)kind;
            switch (k)
            {
                case Interfaces.CZCOMP_TSO:
                case Interfaces.CZCOMP_TSO2:
                    return true;
                default:
                    return false;
            }
        }
    }
}
