/*
 * Keeps an audio zone with eight inputs, each pointing to an audio source by central unit and
 * number. GetInputLookUpKeys turns the available inputs into TTAudioSource lookup keys, so a zone
 * can be matched to its sources. The zone also prints its address and name, deep-clones its inputs
 * and limits which actions may use coupled OLED buttons.
 */
using System;
using System.Text;
using System.Resources;
using be.cyladex.resources.Resources;
using be.cyladex.print.print;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    public partial class TTAudioZone : TTMultiRoomScreenDevice, ICloneable, IPrintable
    {
        public int mKind;
        public int mParam;
        /// <summary>
        /// GetInputLookUpKeys reads exactly the first eight entries.
        /// </summary>
        public TTAudZoneInput[] mInputs;

        /// <summary>
        /// The number of inputs (audio sources) a zone can choose from.
        /// </summary>
        public const int INPUT_COUNT = 8;

        public TTAudioZone(string name, int centrale, short nr)
            : this(0, 0, name, centrale, nr)
        {
        }

        /// <summary>
        /// An audio zone (function 31) of the given kind and parameter with no inputs chosen.
        /// </summary>
        public TTAudioZone(int kind, int param, string name, int centrale, short nr)
            : base(name, (byte)centrale, (byte)doip.device.AudioZone, nr, 0)
        {
            mKind = kind;
            mParam = param;
            mInputs = new TTAudZoneInput[INPUT_COUNT];
            // Each slot gets its own object, starting unavailable with number 0 and central -1.
            for (int i = 0; i < INPUT_COUNT; i++)
            {
                mInputs[i] = new TTAudZoneInput(0, false, -1);
            }
        }


        public int RequiredPages
        {
            get
            {
                // A zone always prints on a single page.
                return 1;
            }
        }

        public override int GetHashCode()
        {
            // Same packing as TTAudioSource.GetHashCode; GenerateLookUpKey gives the equal key
            // from a central unit and load.
            return Centrale << 24 | Fnc << 16 | Load;
        }

        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | (int)doip.device.AudioZone << 16 | load;
        }

        #region IPrintable Members



        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ResourceManager res_man = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            // The BelvevikNames "audio_zone" label and the zone address form one line, printed
            // with the zone name.
            element.AddData(res_man.GetString("audio_zone") + " " + getZoneAdres(key, tabel) + "\n", Name, 3, 1);
        }

        #endregion

        public override object Clone()
        {
            TTAudioZone p2 = new TTAudioZone(this.mKind, this.mParam, this.Name, this.Centrale, this.mAdres.mNr);

            // Each input is copied into a new object so the clone's inputs change independently.
            for (int i = 0; i < this.mInputs.Length; i++)
            {
                p2.mInputs[i] = new TTAudZoneInput( mInputs[i].mNr, mInputs[i].mAvailable, mInputs[i].mCentralNr);
            }
            return p2;
        }

        public static String getZoneAdres(int key, DoipTable tabel)
        {
            // Bits 8–15 give the central unit and bits 0–7 the zone number; e.g. key 0x0203 gives
            // central 2's name and " 3" with several centrales, or just "3" with one.
            int nr = (key & 0xFF00) >> 8;
            int nr2 = (key & 0xFF);
            if (tabel.centrales.Count > 1)
            {
                return "" + CentralUnit.GetCentralUnitName(nr) + " " + nr2;
            }
            else
            {
                return "" + nr2;
            }
        }

        internal int[] GetInputLookUpKeys()
        {
            int[] newadres = new int[8];
            for (int i = 0; i < 8; i++)
            {
                // Unavailable slots stay 0 in the result.
                if (mInputs[i].mAvailable)
                {
                    newadres[i] = TTAudioSource.GenerateLookUpKey((byte)mInputs[i].mCentralNr, mInputs[i].mNr);
                }
            }
            return newadres;
        }

        internal override bool AcceptsRoom(int roomNr)
        {
            // Any room number is accepted.
            return true;
        }

        public override bool CanUseCoupledOledButtons(be.cyladex.nbtbase.constants.Actions act, bool shortFunction)
        {
            switch (act)
            {
                case be.cyladex.nbtbase.constants.Actions.AUD_VOLUME_UP:
                case be.cyladex.nbtbase.constants.Actions.AUD_VOLUME_DOWN:
                    // Only volume up and down can use coupled OLED buttons, and only as the short
                    // function.
                    return (shortFunction);
                default:
                    return false;
            }
        }

        public byte[] GetFunctionSelectorLevelValue()
        {
            byte[] ret = new byte[3];
            // Byte 0 holds the central unit and Load's bytes follow in machine order; they fit the
            // three-byte array when Load is two bytes wide.
            byte[] temp = BitConverter.GetBytes(Load);
            ret[0] = Centrale;
            Array.Copy(temp, 0, ret, 1, temp.Length);
            return ret;
        }
    }

    /// <summary>
    /// One zone input: source number, central unit, and whether GetInputLookUpKeys should build a
    /// key for it.
    /// </summary>
    public class TTAudZoneInput
    {
        private int m_mNr;

        public int mNr
        {
            get { return m_mNr; }
            set { m_mNr = value; }
        }
        public bool mAvailable;
        public int mCentralNr;

        public TTAudZoneInput(int nr, bool a, int centralNr)
        {
            this.mNr = nr;
            this.mAvailable = a;
            this.mCentralNr = centralNr;
        }
    }



}
