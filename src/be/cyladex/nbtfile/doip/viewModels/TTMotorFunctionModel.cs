using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip.viewModels
{
    /// <summary>
    /// A motor function driven by relays: its function type says how many relays it uses and
    /// what each one does. FunctionNVisible and FunctionNText follow the type, so the relay
    /// selectors and their labels bound to them show and name only the relays in use.
    /// </summary>
    public class TTMotorFunctionModel : TTMotorBaseModel
    {
        public TTMotorFunctionModel(TTMotorFnc motorFunction)
            : base(motorFunction)
        {
        }

        public override MotorFunctionTypes MotorFunctionType
        {
            get { return base.MotorFunctionType; }
            set
            {
                if (base.MotorFunctionType == value)
                    return;
                base.MotorFunctionType = value;
                for (int i = 1; i <= 3; i++)
                {
                    OnPropertyChanged("Function" + i + "Visible");
                    OnPropertyChanged("Function" + i + "Text");
                }
            }
        }

        public bool Function1Visible
        {
            get { return GetRelayTexts().Length > 0; }
        }

        public bool Function2Visible
        {
            get { return GetRelayTexts().Length > 1; }
        }

        public bool Function3Visible
        {
            get { return GetRelayTexts().Length > 2; }
        }

        public string Function1Text
        {
            get { return GetRelayText(0); }
        }

        public string Function2Text
        {
            get { return GetRelayText(1); }
        }

        public string Function3Text
        {
            get { return GetRelayText(2); }
        }

        private string GetRelayText(int index)
        {
            string[] texts = GetRelayTexts();
            return index < texts.Length ? texts[index] : "";
        }

        /// <summary>
        /// The job of each relay, in the order of FunctionSet1 to 3.
        /// </summary>
        private string[] GetRelayTexts()
        {
            switch (MotorFunctionType)
            {
                case MotorFunctionTypes.POWER_AND_DIRECTION:
                    return new string[] { "Power", "Direction" };
                case MotorFunctionTypes.UP_DOWN:
                    return new string[] { "Up", "Down" };
                case MotorFunctionTypes.UP_DOWN_STOP:
                    return new string[] { "Up", "Down", "Stop" };
                case MotorFunctionTypes.START_STOP:
                    return new string[] { "Start/stop" };
                default:
                    return new string[0];
            }
        }
    }
}
