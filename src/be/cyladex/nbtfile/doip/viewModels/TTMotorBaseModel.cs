/*
 * Wraps one motor for data binding. Every getter reads a field of the motor or of its mMotorType,
 * and every setter writes it back at once, so the motor never lags the view. The four value
 * setters return early when the value is unchanged and otherwise raise PropertyChanged with the
 * property's own name. The function set setters assign straight through without that check and
 * raise no event.
 */
using System.ComponentModel;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip.viewModels
{
    /// <summary>
    /// The settings of a motor that the motor editor (MotorDefinition) binds to: running times,
    /// the texts of the end positions and the sun and wind protection. Every change is written
    /// straight into the motor.
    /// </summary>
    public class TTMotorBaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Readonly and never null-checked. A null motor, or a motor whose mMotorType is null,
        /// throws NullReferenceException on the first property access.
        /// </summary>
        private readonly TTMotorBase mMotor;

        public event PropertyChangedEventHandler PropertyChanged;

        public TTMotorBaseModel(TTMotorBase motor)
        {
            mMotor = motor;
        }

        public TTMotorBase Motor
        {
            get { return mMotor; }
        }

        public virtual MotorFunctionTypes MotorFunctionType
        {
            get { return mMotor.mMotorFunctionType; }
            set
            {
                // Because of this early return, a binding that writes back the value it just read
                // raises no second PropertyChanged.
                if (mMotor.mMotorFunctionType == value)
                    return;
                mMotor.mMotorFunctionType = value;
                // The string must match the property name exactly, or a binding listening for it
                // is not refreshed.
                OnPropertyChanged("MotorFunctionType");
            }
        }

        public int OpeningTime
        {
            get { return mMotor.mOpenningTime; }
            set
            {
                if (mMotor.mOpenningTime == value)
                    return;
                mMotor.mOpenningTime = value;
                OnPropertyChanged("OpeningTime");
            }
        }

        public int ClosingTime
        {
            get { return mMotor.mClosingTime; }
            set
            {
                if (mMotor.mClosingTime == value)
                    return;
                mMotor.mClosingTime = value;
                OnPropertyChanged("ClosingTime");
            }
        }

        public string ZeroText
        {
            // ZeroText and HundredText live on mMotorType, not on the motor itself, so any other
            // holder of that same object sees these writes too.
            get { return mMotor.mMotorType.ZeroText; }
            set
            {
                if (mMotor.mMotorType.ZeroText == value)
                    return;
                mMotor.mMotorType.ZeroText = value;
                OnPropertyChanged("ZeroText");
            }
        }

        public string HundredText
        {
            get { return mMotor.mMotorType.HundredText; }
            set
            {
                if (mMotor.mMotorType.HundredText == value)
                    return;
                mMotor.mMotorType.HundredText = value;
                OnPropertyChanged("HundredText");
            }
        }

        public TTFncSet FunctionSetSun
        {
            get { return mMotor.FunctionSetSun; }
            // Unlike the properties above, this has no equality check and raises no
            // PropertyChanged.
            set { mMotor.FunctionSetSun = value; }
        }

        public TTFncSet FunctionSetWind
        {
            get { return mMotor.FunctionSetWind; }
            set { mMotor.FunctionSetWind = value; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null while nothing is subscribed, so the check keeps a change
            // made before binding from throwing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
