using System;
using System.Collections.Generic;
using System.ComponentModel;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The base of every device and function of the table: its address (central unit, function
    /// code and number) and its name.
    /// </summary>
    public abstract class TTDevice : ICloneable, IDeviceSearchable, INotifyPropertyChanged, IPrintable
    {
        public TTAdres mAdres;
        private string mName = "";

        public event PropertyChangedEventHandler PropertyChanged;

        protected TTDevice(string name, byte centrale, byte fnc, short nr)
        {
            mAdres = new TTAdres(centrale, fnc, nr);
            mName = name ?? "";
        }

        /// <summary>
        /// The name shown in lists; a change raises PropertyChanged("Name").
        /// </summary>
        public virtual string Name
        {
            get { return mName; }
            set
            {
                if (mName != value)
                {
                    mName = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public byte Centrale
        {
            get { return mAdres.Centrale; }
            set { mAdres.Centrale = value; }
        }

        public byte Fnc
        {
            get { return mAdres.mFnc; }
            set { mAdres.mFnc = value; }
        }

        /// <summary>
        /// The number of the device within its function code.
        /// </summary>
        public short Load
        {
            get { return mAdres.mNr; }
            set { mAdres.mNr = value; }
        }

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public abstract object Clone();

        /// <summary>
        /// Copies the name and address of this device into a clone.
        /// </summary>
        protected T CopyBaseTo<T>(T other) where T : TTDevice
        {
            other.mName = String.Copy(mName);
            other.mAdres = new TTAdres(Centrale, Fnc, Load);
            return other;
        }

        /// <summary>
        /// Every function set this device points at; the search for users of a device walks them.
        /// </summary>
        internal virtual IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>();
        }

        /// <summary>
        /// True when one of the function sets of this device addresses the given device; a central
        /// unit of -1 matches any.
        /// </summary>
        public bool SearchDeviceInFunctionSets(int cen, int fnc, int ld)
        {
            foreach (TTFncSet fncSet in GetAllFunctionSets())
            {
                if (fncSet != null && fncSet.AddresEquals(cen, fnc, ld))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether an OLED button pair can be coupled for this action; no kind allows it unless it
        /// says so.
        /// </summary>
        public virtual bool CanUseCoupledOledButtons(Actions act, bool isShort)
        {
            return false;
        }

        /// <summary>
        /// Whether the device has its own screen on a touch panel.
        /// </summary>
        public virtual bool IsScreenAble()
        {
            return false;
        }

        /// <summary>
        /// True for devices with one room and one icon (TTScreenDevice).
        /// </summary>
        public virtual bool IsSingleRoomDevice()
        {
            return false;
        }

        internal virtual bool IsVisibleInRoom(int roomNr)
        {
            return false;
        }

        /// <summary>
        /// Whether the device may be placed in the given room.
        /// </summary>
        internal virtual bool AcceptsRoom(int roomNr)
        {
            return IsVisibleInRoom(roomNr);
        }

        /// <summary>
        /// The text of this device in lists and prints: optionally the central unit and the short
        /// function name with the number, then the name; e.g. "CU1 TMR 3 Garden".
        /// </summary>
        public string GetDisplayString(bool withNumber, bool withCentrale, DoipTable table)
        {
            string s = "";
            if (withCentrale && table != null && table.centrales.Count > 1)
            {
                s += CentralUnit.GetCentralUnitName(Centrale) + " ";
            }
            if (withNumber)
            {
                s += new ShortNames().FncShort[Fnc] + " " + Load + " ";
            }
            return s + Name;
        }

        /// <summary>
        /// A copy of this device under another number.
        /// </summary>
        public TTDevice CreateCopy(short nr)
        {
            TTDevice copy = (TTDevice)Clone();
            copy.Load = nr;
            return copy;
        }

        /// <summary>
        /// A device prints on one page.
        /// </summary>
        public int RequiredPages
        {
            get { return 1; }
        }

        /// <summary>
        /// Prints the title, the settings of the kind (PrintSettings) and every function set the
        /// device points at.
        /// </summary>
        public virtual void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            PrintSettings(element, tabel);
            element.AddBlankLine(6);
            foreach (TTFncSet fncSet in GetAllFunctionSets())
            {
                PrintFncSet(element, tabel, fncSet);
            }
        }

        /// <summary>
        /// The settings of the kind, printed under the title; screen devices print room and icon.
        /// </summary>
        protected virtual void PrintSettings(PrintElement element, DoipTable tabel)
        {
        }

        /// <summary>
        /// One line for a function set that is in use: the short function name and the device.
        /// </summary>
        protected static void PrintFncSet(PrintElement element, DoipTable tabel, TTFncSet fncSet)
        {
            if (fncSet == null || fncSet.mFnc == 0)
            {
                return;
            }
            element.AddText(new string[] { new ShortNames().FncShort[fncSet.mFnc], tabel.GetDisplayString(fncSet) }, new int[] { 10, 80 }, 3);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
