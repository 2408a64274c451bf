using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// An Aurus panel with a motion and a light sensor. The motion detector it drives is either
	/// its own (DefineMotionDetector) or the one of another such panel (DetectorLinkedWithOther);
	/// MotionDetectorAddress points at it in the table.
	/// </summary>
	public class AURUS_SENSE_Interface : AURUS_OLED_BASE
	{
		private bool mDefineMotionDetector = true;

		public TTAdres MotionDetectorAddress { get; set; }
		public bool MotionDetectorFeedbackOnIRLed { get; set; }

		internal AURUS_SENSE_Interface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		/// <summary>
		/// Eight buttons and two sensor zones (the light sensor is the second).
		/// </summary>
		protected override void InitializeCounts()
		{
			mInpCount = 8;
			mSensCount = 2;
		}

		public bool DefineMotionDetector
		{
			get { return mDefineMotionDetector; }
			set { mDefineMotionDetector = value; }
		}

		/// <summary>
		/// The other choice of DefineMotionDetector.
		/// </summary>
		public bool DetectorLinkedWithOther
		{
			get { return !mDefineMotionDetector; }
			set { mDefineMotionDetector = !value; }
		}

		public override System.Collections.Generic.List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
		{
			System.Collections.Generic.List<ConfigurableInputFunctions> functions = base.ConfigurableFunctionsForInput(inputNr, inputType);
			functions.Insert(0, ConfigurableInputFunctions.MOTION);
			return functions;
		}

		protected override string GetOptionLine()
		{
			string detector = MotionDetectorAddress == null ? "" : MotionDetectorAddress.Centrale + "," + MotionDetectorAddress.mFnc + "," + MotionDetectorAddress.mNr;
			return base.GetOptionLine() + ";" + mDefineMotionDetector + ";" + MotionDetectorFeedbackOnIRLed + ";" + detector;
		}

		protected override void ProcesOptionLineFromNbt(string[] sets, int version, bool fixAudioZoneLoad = false)
		{
			base.ProcesOptionLineFromNbt(sets, version, fixAudioZoneLoad);
			mDefineMotionDetector = ReadBool(sets, 13, mDefineMotionDetector);
			MotionDetectorFeedbackOnIRLed = ReadBool(sets, 14, MotionDetectorFeedbackOnIRLed);
			if (sets.Length > 15 && sets[15] != "")
			{
				string[] parts = sets[15].Split(',');
				MotionDetectorAddress = new TTAdres(byte.Parse(parts[0]), byte.Parse(parts[1]), short.Parse(parts[2]));
			}
		}
	}
}
