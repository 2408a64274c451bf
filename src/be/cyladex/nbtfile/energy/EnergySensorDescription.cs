using System.ComponentModel;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.energy
{
    /// <summary>
    /// A sensor in the energy sensor lists: its name, and whether it counts as a producer or as
    /// a consumer of energy. The check boxes of the list bind to IsProducer and IsConsumer.
    /// </summary>
    public class EnergySensorDescription : INotifyPropertyChanged
    {
        private readonly TTSensor mSensor;
        private bool mIsProducer;
        private bool mIsConsumer;

        public event PropertyChangedEventHandler PropertyChanged;

        public EnergySensorDescription(TTSensor sensor, bool isProducer, bool isConsumer)
        {
            mSensor = sensor;
            mIsProducer = isProducer;
            mIsConsumer = isConsumer;
        }

        public string SensName
        {
            get { return mSensor.Name; }
        }

        public bool IsProducer
        {
            get { return mIsProducer; }
            set
            {
                if (mIsProducer == value)
                    return;
                mIsProducer = value;
                OnPropertyChanged("IsProducer");
            }
        }

        public bool IsConsumer
        {
            get { return mIsConsumer; }
            set
            {
                if (mIsConsumer == value)
                    return;
                mIsConsumer = value;
                OnPropertyChanged("IsConsumer");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
