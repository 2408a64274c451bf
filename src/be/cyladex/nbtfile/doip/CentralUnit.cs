/*
 * Describes one central unit: its number, type, network and USB settings, extension and baud
 * settings. It also turns that data into JSON, into printed report rows, and into debug and log
 * text. Json.NET writes only the four opt-in members, and it rebuilds an object through the
 * parameterless constructor and the SerialNumber and TdsType setters. The type code mType drives
 * the TDS number, the printed type label and the bus count, together with the extension flag.
 */
using System;
using System.Resources;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Net;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Only members marked JsonProperty are serialized: idInBelvevik, password, serialNumber and
    /// tdsNumber. The other fields never reach the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class CentralUnit : IPrintable, IComparable
    {
        /// <summary>
        /// NO_EXT and AUTO_2 are the only values the extention field keeps, because SetExtention
        /// turns anything else into NO_EXT.
        /// </summary>
        public static int NO_EXT = 0;
        public static int AUTO_2 = 1;
        /// <summary>
        /// Baud codes stored in mBaudRates, whose default fills slots 1 to 4 with BAUD_9600 and
        /// leaves slot 0 at zero.
        /// </summary>
        public static int BAUD_9600 = 101;
        public static int BAUD_57600 = 102;

        /// <summary>
        /// GetCentralUnitName maps this number to a display name, and CompareTo orders units by it.
        /// </summary>
        [JsonProperty("idInBelvevik")] 
        public byte mNr; //1-10 pc(1)
        public int mType; //BS(2);AT(3); OP(4); atMicro(5); atEliteC(6)
        public int mPortNr;
        int extention;
        public String mName;
        public String mSerialNr; // 20-00000021
        public String mIpAdres; //10.0.0.1
        public String mMacAdres; //00-ce-f9-00-00-14
        /// <summary>
        /// ToDebugString reads indexes 0 to 4, so this array must keep at least five entries.
        /// </summary>
        public int[] mBaudRates;
        public String mUSBAdres; //af.tvoice.uvoice.999
        public bool mUSBCom = true;

        /// <summary>
        /// Every unit reports a single page to the print layout.
        /// </summary>
        public int RequiredPages
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The getter returns the Base64 form of the SHA-1 hash of the ASCII bytes of mSerialNr,
        /// with null treated as empty. It has no setter, so Json.NET only writes this value.
        /// </summary>
        [JsonProperty("password")]//hack to ensure password is send as PasswordSHA1
        string PasswordSHA1
        {
            get
            {
                var sha1 = new SHA1CryptoServiceProvider();
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(mSerialNr ?? "")));
            }
        }

        [JsonProperty("serialNumber")]
        public int SerialNumber
        {
            get
            {
                // Parsing fails for an empty, null or dashed serial such as "20-00000021", and the
                // getter then returns 0.
                try
                {
                    return Int32.Parse(mSerialNr);
                }
                catch (Exception) { }

                return 0;
            }
            set
            {
                // Pads to nine digits, so 21 becomes "000000021", which parses back to 21.
                mSerialNr = value.ToString().PadLeft(9, '0');                
            }
        }
        [JsonProperty("tdsNumber")]
        public int TdsType
        {
            get
            {
                // Types 5 and 6 get their own numbers, and every other type maps to 10012. The
                // setter maps 10012 back to type 3, so a type 2 or 4 does not survive a round
                // trip.
                if (mType == 5) return 10200;
                if (mType == 6) return 10009;
                return 10012; //CU based on POE
            }
            set
            {
                if (value == 10009)
                    this.mType = 6;
                else if (value == 10200)
                    this.mType = 5;
                else //10012
                    this.mType = 3;
            }
        }

        public String TdsTypeString
        {
            get
            {
                return "TD" + TdsType;
            }
        }

        /// <summary>
        /// Only SetConnected writes this field.
        /// </summary>
        private bool mConnected = false;
        /// <summary>
        /// Json.NET starts from these defaults and then fills in the opt-in members. Port 55955 and
        /// the five-slot baud array apply until they are overwritten.
        /// </summary>
        [JsonConstructor]
        public CentralUnit()
        {
            mPortNr = 55955;
            mName = "";
            mSerialNr = "";
            mIpAdres = "";
            mMacAdres = "";
            mBaudRates = new int[] { 0, BAUD_9600, BAUD_9600, BAUD_9600, BAUD_9600 };
        }
        /// <summary>
        /// Sets the same defaults as the parameterless constructor without chaining to it, then
        /// applies the number, type and name.
        /// </summary>
        public CentralUnit(byte nr, int type, String name)
        {
            mPortNr = 55955;
            mName = "";
            mSerialNr = "";
            mIpAdres = "";
            mMacAdres = "";
            mBaudRates = new int[] { 0, BAUD_9600, BAUD_9600, BAUD_9600, BAUD_9600 };
            mNr = nr;
            mType = type;
            this.mName = name;
            extention = NO_EXT;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the baud array exists, then overwrites the
        /// fields. mUSBCom keeps its default of true.
        /// </summary>
        public CentralUnit(byte nr, int type, String name, String serial, String mac, String ip, int port, int ext)
            : this()
        {

            this.mNr = nr;
            this.mType = type;
            this.mName = name;
            this.mSerialNr = serial;
            this.mMacAdres = mac;
            this.mIpAdres = ip;
            this.mPortNr = port;
            this.extention = ext;
        }

        /// <summary>
        /// Returns an empty string when mNr is outside 1 to 10.
        /// </summary>
        public String ToString()
        {
            return GetCentralUnitName(this.mNr);
        }

        public static String GetCentralUnitName(int id)
        {
            switch (id)
            {
                case 1:
                    return "Bellstream";
                case 2:
                    return "Aurus";
                case 3:
                    return "Elite";
                case 4:
                    return "Operator";
                case 5:
                    return "Centraal Micro";
                case 6:
                    return "Elite C";
                case 7:
                    return "Diamond CG8";
                case 8:
                    return "Diamond SG8";
                case 9:
                    return "Aurus Touch";
                case 10:
                    return "Aurus CG10";
            }
            return "";
        }

        public String ToLongString()
        {
            return this.ToString() + " - " + this.mName;
        }

        /// <summary>
        /// The copy gets the default baud array and an unconnected state, because neither
        /// mBaudRates nor mConnected is passed along.
        /// </summary>
        public CentralUnit Clone()
        {
            return new CentralUnit(this.mNr,  this.mType, this.mName, this.mSerialNr, this.mMacAdres, this.mIpAdres, this.mPortNr, this.extention)
            {
                mUSBAdres = this.mUSBAdres,
                mUSBCom = this.mUSBCom
            };
        }

        /// <summary>
        /// Types 3 and 5 allow 4 buses with AUTO_2 and 2 without it, type 6 allows 1, and every
        /// other type allows 0.
        /// </summary>
        public int GetMaxAutobusNumber()
        {
            if (this.mType == 3 || this.mType == 5) //Elite and Centraal Micro
                return extention == AUTO_2 ? 4 : 2;
            if (this.mType == 6) //Centraal EliteC
                return 1;
            return 0;
        }
       
        /// <summary>
        /// Lists 1 up to the maximum. For example, type 5 with AUTO_2 gives [1,2,3,4], and type 4
        /// gives an empty list.
        /// </summary>
        public List<int> GetAvailableAutobusNumbers()
        {
            List<int> Output = new List<int>();
            for (int i = 1; i <= GetMaxAutobusNumber(); i++)
            {
                Output.Add(i);
            }
            return Output;
        }

        public String getIpAdres()
        {
            // Resolves mIpAdres through DNS and keeps the first address, so a host name becomes a
            // literal address.
            string ret = Dns.GetHostAddresses(this.mIpAdres)[0].ToString();
            return ret != null ? ret : "";
        }

        public void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int page) // a paint function
        {
            ResourceManager rm = new ResourceManager("be.cyladex.resources.Print.Belvevik", Assembly.GetEntryAssembly());
            ResourceManager EnduserNames = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);

            // With only one unit in the table, the unit's name is left blank.
            if (tabel.centrales.Count == 1)
            {
                element.AddData(EnduserNames.GetString("PrintCentrale"), "", 4, 1);
            }
            else
            {
                element.AddData(EnduserNames.GetString("PrintCentrale"), this.ToString(), 4, 1);
            }
            element.AddBlankLine();
            // Any type other than 5 or 6 falls back to the SmartServer label.
            String type = rm.GetString("SmartServer");
            if (mType == 5)
                type = rm.GetString("CentraalMicro");
            if (mType == 6)
                type = rm.GetString("CentraalEliteC");
            element.AddData(EnduserNames.GetString("PrivateSetCUType"), type, 3, 10);
            element.AddData(EnduserNames.GetString("PrivateName"), mName, 3, 10);
            // Type 6 skips the bus-count row, which fits its fixed maximum of one bus.
            if (mType != 6)
            {
                var autobus = rm.GetString("1Autobus");
                if (this.extention == CentralUnit.AUTO_2)
                    autobus = rm.GetString("4autobussen");
                element.AddData(rm.GetString("NbrOfAutobusLine"), autobus, 3, 10);
            }
            element.AddData(rm.GetString("NetwerkSN"), mSerialNr, 3, 10);
            if (!this.mUSBCom)//Alleen printen als het geen USB commectie is
            {
                element.AddData(rm.GetString("NetwerkIP"), this.mIpAdres, 3, 10);
                element.AddData(rm.GetString("NetwerkPort"), "" + mPortNr, 3, 10);
            }
            element.AddData(rm.GetString("NetwerkEthernetAdres"), mMacAdres, 3, 10);
            element.AddBlankLine();
        }

        /// <summary>
        /// A larger mNr in the other unit returns 1, so sorting puts higher numbers first. For
        /// example, this.mNr=2 against 5 returns 1. Any object that is not a CentralUnit returns
        /// -1.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj is CentralUnit)
            {
                CentralUnit cu = obj as CentralUnit;
                if (cu.mNr > this.mNr)
                { return 1; }
                else if (cu.mNr == this.mNr)
                { return 0; }

            }
            return -1;
        }
        internal String ToDebugString(int number)
        {
            return "CentralUnit["
            + "number=" + number
            + ", name=" + this.mName
            + ", nr=" + this.mNr
            + ", serial=" + this.mSerialNr
            + ", type=" + this.mType
            + ", mac=" + this.mMacAdres
            + ", ip=" + this.mIpAdres
            + ", port=" + this.mPortNr
            + ", ext=" + this.extention
            + ", usbadres=" + this.mUSBAdres
            + ", usbcom=" + this.mUSBCom.ToString()
            + ", baud=" + this.mBaudRates[0]
            + ", " + this.mBaudRates[1]
            + ", " + this.mBaudRates[2]
            + ", " + this.mBaudRates[3]
            + ", " + this.mBaudRates[4];
        }

        public bool HasExtention()
        {
            if (this.extention == AUTO_2)
                return true;
            return false;
        }

        /// <summary>
        /// Any value other than AUTO_2, including invalid ones, becomes NO_EXT.
        /// </summary>
        public void SetExtention(int extention)
        {
            if (extention == AUTO_2)
                this.extention = AUTO_2;
            else
                this.extention = NO_EXT;
        }
        /// <summary>
        /// Uses TdsTypeString, so the log shows the type as "TD" plus the TDS number, for example
        /// "TD10200" for type 5.
        /// </summary>
        internal String ToLogString()
        {
            return "TdsEthernet[nr=" + this.mNr + ", mac=" + this.mMacAdres + ", serial=" + this.mSerialNr +
            ", tdstype=" + this.TdsTypeString + ", ip=" + this.mIpAdres + ", port=" + this.mPortNr;
        }
        public void SetConnected(bool connected)
        {
            this.mConnected = connected;
        }
    }
}
