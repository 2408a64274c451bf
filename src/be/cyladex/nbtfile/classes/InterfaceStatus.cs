using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// An interface's status from the central unit's report (FUNCTION_MODE_STATUS):
    /// cen, bus, address, present (0: nothing answers there), firmware version (2 bytes), TDS
    /// number (2), error code, autobus voltage (tenths of a volt), the number n of software parts
    /// the unit can send the interface and n times (part, version (2), available version (2),
    /// packets (2)); the rest are the interface's status registers, one byte each. Big-endian.
    /// IRsoft's IR cookie is the interface of TDS number 14065.
    /// </summary>
    public partial class InterfaceStatus
    {
        public const string TotalProgressPropertyName = "TotalProgress";

        public BusAdres mAdres;
        public int mTDS;
        public UpgradeSate mUpgrading = UpgradeSate.Idle;
        public List<InterfaceUpgradePartInfo> UpgradeParts = new List<InterfaceUpgradePartInfo>();

        public event UpgradeStartReportHandler UpgradeStartEvent;
        public event UpgradeFinishedHandler UpgradeFinishedEvent;
        public event EventHandler TotalProgressChanged;

        private bool mPresent;
        private int mVersion;
        private byte mError;
        private int mVoltage;
        private byte[] mRegisters;
        private TTInterface mInterface;
        private int mTotalProgress;

        public InterfaceStatus(byte[] data)
        {
            mAdres = new BusAdres(data[0], data[1], data[2]);
            mPresent = data[3] != 0;
            mVersion = data[4] << 8 | data[5];
            mTDS = data[6] << 8 | data[7];
            mError = data[8];
            mVoltage = data[9];
            int i = 11;
            for (int n = 0; n < data[10]; n++, i += 7)
            {
                UpgradeParts.Add(new InterfaceUpgradePartInfo(data[i], data[i + 1] << 8 | data[i + 2], data[i + 3] << 8 | data[i + 4], data[i + 5] << 8 | data[i + 6]));
            }
            mRegisters = new byte[data.Length - i];
            System.Array.Copy(data, i, mRegisters, 0, mRegisters.Length);
        }

        /// <summary>
        /// The progress of a running upgrade, 0 to 100 (the upgrade form binds to it).
        /// </summary>
        public int TotalProgress
        {
            get { return mTotalProgress; }
            private set
            {
                mTotalProgress = value;
                EventHandler handler = TotalProgressChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The interface of the installation at this place (null when it has none).
        /// </summary>
        public void SetInterface(TTInterface i)
        {
            mInterface = i;
        }

        public string GetName()
        {
            return mInterface != null ? mInterface.mName : "TDS" + mTDS;
        }

        /// <summary>
        /// The version of a part on the interface: 0 the firmware, others a library the unit
        /// reported; 0 for a part it did not report.
        /// </summary>
        public int GetVersion(int part)
        {
            if (part == 0)
            {
                return mVersion;
            }
            foreach (InterfaceUpgradePartInfo p in UpgradeParts)
            {
                if (p.PartNr == part)
                {
                    return p.Version;
                }
            }
            return 0;
        }

        /// <summary>
        /// The firmware version the central unit can send, or the interface's own when it has none.
        /// </summary>
        public int GetAvailableVersion()
        {
            foreach (InterfaceUpgradePartInfo p in UpgradeParts)
            {
                if (p.PartNr == 0)
                {
                    return p.AvailableVersion;
                }
            }
            return mVersion;
        }

        private bool IsUpgradeAvailable()
        {
            foreach (InterfaceUpgradePartInfo p in UpgradeParts)
            {
                if (p.AvailableVersion != p.Version)
                {
                    return true;
                }
            }
            return false;
        }

        private string GetStatusText()
        {
            if (mUpgrading != UpgradeSate.Idle)
            {
                return "Upgrading";
            }
            if (mInterface == null)
            {
                return "Not in installation";
            }
            if (mInterface.mTDS != mTDS)
            {
                return "Wrong type";
            }
            return (mError & 0x7F) != 0 ? "ERROR" : "OK";
        }

        /// <summary>
        /// The row of the technical GUI's interface list: address, name, status, info, version,
        /// autobus voltage, details; null when no interface answers at this place. The version
        /// cell carries this status (opens the upgrade) when the unit holds other software for
        /// the interface, the details cell always.
        /// </summary>
        public DataGridViewRow GetDataGridViewRow()
        {
            if (!mPresent)
            {
                return null;
            }
            int adres = mAdres.AutobusAddress;
            string place = mAdres.Autobus + " - " + (adres < 100 ? "I" + adres : "O" + (adres - 100));
            string info = "";
            if ((mError & 0x7F) != 0)
            {
                info = GetErrorString(mError, true);
            }
            else if (mInterface != null && mInterface.mTDS != mTDS)
            {
                info = "TDS" + mTDS + " in place of TDS" + mInterface.mTDS;
            }
            string version = "" + mVersion;
            if (IsUpgradeAvailable())
            {
                version += " (upgrade " + GetAvailableVersion() + ")";
            }
            DataGridViewRow row = new DataGridViewRow();
            foreach (object value in new object[] { place, GetName(), GetStatusText(), info, version, (mVoltage / 10.0).ToString("0.0") + " V", "Details" })
            {
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                cell.Value = value;
                row.Cells.Add(cell);
            }
            if (IsUpgradeAvailable())
            {
                row.Cells[4].Tag = this;
            }
            row.Cells[6].Tag = this;
            return row;
        }

        /// <summary>
        /// The details of the interface's status: its kind, firmware, voltage, error and registers.
        /// </summary>
        public BindingList<InterfaceStatusLine> GetRegisterStatusList()
        {
            BindingList<InterfaceStatusLine> list = new BindingList<InterfaceStatusLine>();
            list.Add(new InterfaceStatusLine("Type", "TDS" + mTDS));
            list.Add(new InterfaceStatusLine("Firmware", "" + mVersion));
            list.Add(new InterfaceStatusLine("Autobus voltage", (mVoltage / 10.0).ToString("0.0") + " V"));
            list.Add(new InterfaceStatusLine("Error", (mError & 0x7F) != 0 ? GetErrorString(mError, true) : "None"));
            for (int i = 0; i < mRegisters.Length; i++)
            {
                list.Add(new InterfaceStatusLine("Register " + i, "0x" + mRegisters[i].ToString("X2")));
            }
            return list;
        }

        public bool HasPartMarkedForUpgrade()
        {
            foreach (InterfaceUpgradePartInfo p in UpgradeParts)
            {
                if (p.IncludeInUpgrade)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks for the marked parts to be sent: the parameter has bit n set for part n.
        /// </summary>
        public void DoUpgrade()
        {
            int parts = 0;
            foreach (InterfaceUpgradePartInfo p in UpgradeParts)
            {
                if (p.IncludeInUpgrade)
                {
                    parts |= 1 << p.PartNr;
                }
            }
            mUpgrading = UpgradeSate.Busy;
            TotalProgress = 0;
            UpgradeStartReportHandler handler = UpgradeStartEvent;
            if (handler != null)
            {
                handler(mAdres, (short)parts);
            }
        }

        /// <summary>
        /// The unit's upgrade report: progress of the whole upgrade in percent, then the
        /// interface's place. The packets sent are shared out over the marked parts in order; at
        /// 100 the upgrade is finished.
        /// </summary>
        public void ProcessUpgradeReport(byte[] data)
        {
            int progress = System.Math.Min((int)data[0], 100);
            int total = 0;
            foreach (InterfaceUpgradePartInfo p in UpgradeParts)
            {
                if (p.IncludeInUpgrade)
                {
                    total += p.Packets;
                }
            }
            int sent = total * progress / 100;
            foreach (InterfaceUpgradePartInfo p in UpgradeParts)
            {
                if (p.IncludeInUpgrade)
                {
                    p.Sent = System.Math.Min(sent, p.Packets);
                    sent -= p.Sent;
                }
            }
            TotalProgress = progress;
            if (progress == 100)
            {
                mUpgrading = UpgradeSate.Idle;
                UpgradeFinishedHandler handler = UpgradeFinishedEvent;
                if (handler != null)
                {
                    handler(mAdres);
                }
            }
        }
    }
}
