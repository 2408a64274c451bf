using System;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// The state of an interface upgrade.
    /// </summary>
    public enum UpgradeSate
    {
        Idle,
        Busy
    }

    /// <summary>
    /// One part of an interface's software that the central unit can send it: part 0 is the
    /// firmware, the others are libraries. The upgrade form binds to IncludeInUpgrade, Label and
    /// Percentage, which tell their changes through their Changed events.
    /// </summary>
    public class InterfaceUpgradePartInfo
    {
        public const string LabelPropertyName = "Label";
        public const string PercentagePropertyName = "Percentage";

        private bool mIncludeInUpgrade;
        private int mSent;

        public event EventHandler IncludeInUpgradeChanged;
        public event EventHandler LabelChanged;
        public event EventHandler PercentageChanged;

        public InterfaceUpgradePartInfo(int partNr, int version, int availableVersion, int packets)
        {
            PartNr = partNr;
            Version = version;
            AvailableVersion = availableVersion;
            Packets = packets;
        }

        public int PartNr { get; private set; }

        /// <summary>
        /// The version on the interface and the one the central unit holds.
        /// </summary>
        public int Version { get; private set; }

        public int AvailableVersion { get; private set; }

        /// <summary>
        /// The size of the part in packets, and how many of them have been sent.
        /// </summary>
        public int Packets { get; private set; }

        public int Sent
        {
            get { return mSent; }
            set
            {
                mSent = value;
                Raise(LabelChanged);
                Raise(PercentageChanged);
            }
        }

        public bool IncludeInUpgrade
        {
            get { return mIncludeInUpgrade; }
            set
            {
                mIncludeInUpgrade = value;
                Raise(IncludeInUpgradeChanged);
            }
        }

        public string Label
        {
            get { return mSent + "/" + Packets; }
        }

        public int Percentage
        {
            get { return Packets == 0 ? 0 : mSent * 100 / Packets; }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
