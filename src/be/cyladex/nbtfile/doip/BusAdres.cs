using System;
using System.ComponentModel;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The address of an interface: central unit, autobus and address on that bus, plus the IP
    /// address, port and UUID of an interface reached over the network. GetHashCode is the key of
    /// the interface in the table: (central unit &lt;&lt; 16) | (autobus &lt;&lt; 8) | address, so
    /// the next address on the same bus is the hash plus one; GetHashCodeNC leaves the central
    /// unit out.
    /// </summary>
    public class BusAdres : IComparable, IComparable<BusAdres>
    {
        private int mCentralUnit;
        private int mAutobus;
        private int mAutobusAddress;
        private string mIpAddress = "";
        private int mIpPort;
        private string mUUID = "";

        public BusAdres(int centralUnit, int autobus, int autobusAddress)
        {
            mCentralUnit = centralUnit;
            mAutobus = autobus;
            mAutobusAddress = autobusAddress;
        }

        /// <summary>
        /// Rebuilds the address from a key made by GetHashCode.
        /// </summary>
        public BusAdres(int hashCode)
            : this((hashCode >> 16) & 0xFF, (hashCode >> 8) & 0xFF, hashCode & 0xFF)
        {
        }

        /// <summary>
        /// Reads central unit, autobus and address from three fields of a file line, starting at
        /// start; the reverse of GetNbtString.
        /// </summary>
        public BusAdres(string[] fields, int start)
            : this(int.Parse(fields[start]), int.Parse(fields[start + 1]), int.Parse(fields[start + 2]))
        {
        }

        public int CentralUnit
        {
            get { return mCentralUnit; }
            set { mCentralUnit = value; }
        }

        public int Autobus
        {
            get { return mAutobus; }
            set { mAutobus = value; }
        }

        public int AutobusAddress
        {
            get { return mAutobusAddress; }
            set { mAutobusAddress = value; }
        }

        public string IpAddress
        {
            get { return mIpAddress; }
            set { mIpAddress = value ?? ""; }
        }

        public int IpPort
        {
            get { return mIpPort; }
            set { mIpPort = value; }
        }

        /// <summary>
        /// A change is broadcast, so interfaces that share a driver can take the new UUID over.
        /// Setting the same value again broadcasts nothing.
        /// </summary>
        public string UUID
        {
            get { return mUUID; }
            set
            {
                string uuid = value ?? "";
                if (uuid == mUUID)
                    return;
                mUUID = uuid;
                DoipEventBroadCast.FirePropertyChanged(this, new PropertyChangedEventArgs("UUID"));
            }
        }

        // The setters below take the text of the input boxes; text that is no number throws a
        // FormatException.
        public void SetCentralUnit(string centralUnit)
        {
            mCentralUnit = int.Parse(centralUnit.Trim());
        }

        public void SetAutobusNr(string autobus)
        {
            mAutobus = int.Parse(autobus.Trim());
        }

        public void SetAutobusAddress(string address)
        {
            mAutobusAddress = int.Parse(address.Trim());
        }

        public void SetIpAddress(string ipAddress)
        {
            IpAddress = ipAddress == null ? "" : ipAddress.Trim();
        }

        public void SetIpPort(string port)
        {
            mIpPort = int.Parse(port.Trim());
        }

        public void SetIpPort(int port)
        {
            mIpPort = port;
        }

        public bool HasUuid()
        {
            return !string.IsNullOrEmpty(mUUID);
        }

        /// <summary>
        /// An interface reached over the network has an IP address or a UUID.
        /// </summary>
        public bool IsIpAddress()
        {
            return mIpAddress.Trim() != "" || HasUuid();
        }

        public override int GetHashCode()
        {
            return (mCentralUnit << 16) | GetHashCodeNC();
        }

        /// <summary>
        /// The key without the central unit: (autobus &lt;&lt; 8) | address, small enough for a
        /// short load.
        /// </summary>
        public int GetHashCodeNC()
        {
            return ((mAutobus & 0xFF) << 8) | (mAutobusAddress & 0xFF);
        }

        public override bool Equals(object obj)
        {
            BusAdres other = obj as BusAdres;
            if (other == null)
                return false;
            return other.mCentralUnit == mCentralUnit && other.mAutobus == mAutobus && other.mAutobusAddress == mAutobusAddress;
        }

        public int CompareTo(BusAdres other)
        {
            if (other == null)
                return 1;
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as BusAdres);
        }

        /// <summary>
        /// "central.bus.address", e.g. "1.2.05".
        /// </summary>
        public override string ToString()
        {
            return ToString(true);
        }

        /// <summary>
        /// Without the central unit, "bus.address"; used where the table holds one central unit.
        /// </summary>
        public string ToString(bool withCentralUnit)
        {
            string text = mAutobus + "." + mAutobusAddress.ToString("00");
            return withCentralUnit ? mCentralUnit + "." + text : text;
        }

        /// <summary>
        /// The three address fields as a file line writes them; BusAdres(fields, start) reads them
        /// back.
        /// </summary>
        public string GetNbtString()
        {
            return mCentralUnit + ";" + mAutobus + ";" + mAutobusAddress;
        }

        public BusAdres Clone()
        {
            BusAdres copy = new BusAdres(mCentralUnit, mAutobus, mAutobusAddress);
            copy.mIpAddress = mIpAddress;
            copy.mIpPort = mIpPort;
            copy.mUUID = mUUID;
            return copy;
        }
    }
}
