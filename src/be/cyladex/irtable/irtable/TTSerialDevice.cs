/*
 * A device record holding lists of zone numbers and source numbers plus brand and type strings.
 * SerialOutput counts these lists to map an output-wide zone or source index onto one device.
 */
using System.Collections.Generic;

namespace be.cyladex.irtable.irtable
{
    public class TTSerialDevice
    {
        public List<int> mZones;
        public List<int> mSources;
        public int mOtherDevice;
        public string mBrand;
        public string mType;

        public TTSerialDevice()
        {
            mZones = new List<int>();
            mSources = new List<int>();
            mBrand = "";
            mType = "";
        }

        public TTSerialDevice(string brand, string type)
        {
            mZones = new List<int>();
            mSources = new List<int>();
            mBrand = "";
            mType = "";
            // The arguments replace the empty defaults as given, null included.
            mBrand = brand;
            mType = type;
        }
    }
}
