using System.ComponentModel;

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
    /// Percentage.
    /// </summary>
    public class InterfaceUpgradePartInfo : INotifyPropertyChanged
    {
        public const string LabelPropertyName = "Label";
        public const string PercentagePropertyName = "Percentage";

        private bool mIncludeInUpgrade;
        private int mSent;

        public event PropertyChangedEventHandler PropertyChanged;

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
                OnPropertyChanged(LabelPropertyName);
                OnPropertyChanged(PercentagePropertyName);
            }
        }

        public bool IncludeInUpgrade
        {
            get { return mIncludeInUpgrade; }
            set
            {
                mIncludeInUpgrade = value;
                OnPropertyChanged("IncludeInUpgrade");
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

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
