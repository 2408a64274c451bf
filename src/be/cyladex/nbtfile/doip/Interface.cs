using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// What input and output interfaces share: name, kind, bus address, the start numbers of the
    /// blocks their channels take in the central unit, and the channels themselves. All
    /// collections are keyed by the channel index on the interface (0 up), except mSensors,
    /// mAudZones, mAudSources and mOtherDevs, which map the table key of the sensor, zone, source
    /// or device to its input index. As an NbtObject it reads and writes its interface line.
    /// </summary>
    public abstract class Interface : NbtObject
    {
        /// <summary>
        /// The results of GetIOType.
        /// </summary>
        public const int NONE = 0;
        public const int INPUT = 1;
        public const int OUTPUT = 2;

        public Interfaces Kind { get; protected set; }
        public BusAdres Address { get; set; }
        public int mOption;

        // Start numbers are -1 until known; the file readers take the first channel they meet
        // then.
        public int mRelStart = -1;
        public int mDimStart = -1;
        public int mMotStart = -1;
        public int mFanStart = -1;
        public int mInpStart = -1;
        public int mSensStart = -1;
        public int AudZoneStart { get; set; }
        public int AudSourceStart { get; set; }
        public int OtherDeviceStart { get; set; }

        public int mRelCount;
        public int mDimCount;
        public int mMotCount;
        public int mFanCount;
        public int mInpCount;
        public int mSensCount;
        public int mAudZoneCount;
        public int mAudSourceCount;
        public int mOtherCount;

        public SortedList<int, TTRelay> mRelays = new SortedList<int, TTRelay>();
        public SortedList<int, TTDimmer> mDimmers = new SortedList<int, TTDimmer>();
        public SortedList<int, TTMotor> mMotors = new SortedList<int, TTMotor>();
        public SortedList<int, TTMultiSpeedFanBase> mFans = new SortedList<int, TTMultiSpeedFanBase>();
        /// <summary>
        /// One slot per input; a slot holds null where the input has no button (an input used as
        /// pulse counter).
        /// </summary>
        public SortedList<int, TTButton> mButtons = new SortedList<int, TTButton>();
        public SortedList<int, int> mSensors = new SortedList<int, int>();
        public SortedList<int, int> mAudZones = new SortedList<int, int>();
        public SortedList<int, int> mAudSources = new SortedList<int, int>();
        public SortedList<int, int> mOtherDevs = new SortedList<int, int>();

        protected Interface(int kind)
            : this("", kind)
        {
        }

        protected Interface(String name, int kind)
        {
            Name = name;
            Kind = (Interfaces)kind;
            AudZoneStart = -1;
            AudSourceStart = -1;
            OtherDeviceStart = -1;
        }

        public int GetKind()
        {
            return (int)Kind;
        }

        /// <summary>
        /// Sorts a kind number into INPUT or OUTPUT, NONE for a number that is no interface. The
        /// output kinds are 151 to 239, 242, 243 and 248 to 255 (the output types the lists offer
        /// lie there); the input kinds 1 to 150, 240, 241 and 244 to 247.
        /// </summary>
        public static int GetIOType(int kind)
        {
            if (kind >= 1 && kind <= 150)
                return INPUT;
            if (kind == 240 || kind == 241 || (kind >= 244 && kind <= 247))
                return INPUT;
            if (kind >= 151 && kind <= 255)
                return OUTPUT;
            return NONE;
        }

        /// <summary>
        /// Puts a button in the slot of input key, replacing what was there.
        /// </summary>
        public void AddInput(int key, TTButton button)
        {
            mButtons[key] = button;
        }

        public abstract override Object Clone();

        /// <summary>
        /// The interface line: kind, name, address and the start numbers of all blocks, in the
        /// order IniReader.ReadFileV3 and InitFromNbt read them.
        /// </summary>
        public override void WriteToNbt(NbtStreamWriter writer, DoipTable table)
        {
            writer.WriteValues(IniStringTable.Strings.Get(1876), GetKind(), writer.EscapeText(Name, ""), Address.CentralUnit, Address.Autobus, Address.AutobusAddress,
                mRelStart, mDimStart, mMotStart, mInpStart, mSensStart, AudZoneStart, AudSourceStart, OtherDeviceStart, mFanStart);
        }

        public override void InitFromNbt(string line, int version)
        {
            string[] fields = line.Split(';');
            Kind = (Interfaces)int.Parse(fields[1]);
            Name = fields[2];
            Address = new BusAdres(fields, 3);
            mRelStart = int.Parse(fields[6]);
            mDimStart = int.Parse(fields[7]);
            mMotStart = int.Parse(fields[8]);
            mInpStart = int.Parse(fields[9]);
            mSensStart = int.Parse(fields[10]);
            AudZoneStart = int.Parse(fields[11]);
            AudSourceStart = int.Parse(fields[12]);
            OtherDeviceStart = int.Parse(fields[13]);
            if (fields.Length > 14)
                mFanStart = int.Parse(fields[14]);
        }

        /// <summary>
        /// The option line after the interface line carries mOption.
        /// </summary>
        public override void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false)
        {
            string[] sets = line.Split(';');
            int option;
            if (sets.Length > 1 && int.TryParse(sets[1], out option))
                mOption = option;
        }

        /// <summary>
        /// A clone of this interface at another address.
        /// </summary>
        public virtual Interface CreateCopy(BusAdres address, DoipTable table)
        {
            Interface copy = (Interface)Clone();
            copy.Address = address;
            return copy;
        }

        /// <summary>
        /// A free address for an interface of this kind on the central unit, or null.
        /// </summary>
        public abstract BusAdres CreateAddress(CentralUnit centrale, DoipTable table);

        /// <summary>
        /// Fills what the data of the interface needs before it is written.
        /// </summary>
        protected virtual void PrepareInterfaceForBinaryOrXML(DoipTable tabel)
        {
        }

        /// <summary>
        /// The data block the central unit gets for this interface; null when the kind has none.
        /// </summary>
        protected virtual List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            return null;
        }

        /// <summary>
        /// The data kept in the installation file for this interface; null when the kind has none.
        /// </summary>
        protected virtual IXMLWritable GetInterfaceDataXML()
        {
            return null;
        }

        /// <summary>
        /// Reads back what GetInterfaceDataXML wrote; the default kind keeps no data.
        /// </summary>
        protected virtual void ReadInterfaceData(XmlNode node)
        {
        }

        /// <summary>
        /// Writes the data block to Temp/Devices/&lt;key&gt;/interface.bin under basePath, for the
        /// transmit, and the XML data to Interface&lt;key&gt;.dat in basePath, which the reader
        /// takes back by its key. The device folder is made for every interface: the OLED export
        /// writes its table there. Returns false when writing fails.
        /// </summary>
        public bool WriteInterfaceData(DoipTable table, int tableId, string basePath)
        {
            try
            {
                int key = Address.GetHashCode();
                PrepareInterfaceForBinaryOrXML(table);
                List<byte> data = GetInterfaceDataBinary(table);
                string folder = Path.Combine(basePath, "Temp", "Devices", key.ToString());
                Directory.CreateDirectory(folder);
                if (data != null)
                {
                    File.WriteAllBytes(Path.Combine(folder, "interface.bin"), data.ToArray());
                }
                IXMLWritable xml = GetInterfaceDataXML();
                if (xml != null)
                {
                    using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(basePath, "Interface" + key + ".dat"), Encoding.UTF8))
                    {
                        writer.Formatting = Formatting.Indented;
                        writer.WriteStartDocument();
                        xml.WriteToXml(writer);
                        writer.WriteEndDocument();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a file written by WriteInterfaceData; a file that is no XML throws.
        /// </summary>
        public void ReadInterfaceData(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            ReadInterfaceData(document.DocumentElement);
        }
    }
}
