namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// An Aurus panel with four temperature sensor zones, one of which its display shows.
	/// </summary>
	public class AURUS_4_TEMP_Interface : AURUSInterface
	{
		/// <summary>
		/// The key of the shown sensor in the table, -1 for none: one of the panel's own sensors or
		/// another sensor of the installation.
		/// </summary>
		private int mDisplaySensor = -1;

		internal AURUS_4_TEMP_Interface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		protected override void InitializeCounts()
		{
			mInpCount = 4;
			mSensCount = 4;
		}

		public bool HasDisplaySensor()
		{
			return mDisplaySensor != -1;
		}

		public void SetDisplaySensor(int sensorKey)
		{
			mDisplaySensor = sensorKey;
		}

		public void ClearDisplaySensor()
		{
			mDisplaySensor = -1;
		}

		protected override string GetOptionLine()
		{
			return base.GetOptionLine() + ";" + mDisplaySensor;
		}

		protected override void ProcesOptionLineFromNbt(string[] sets, int version, bool fixAudioZoneLoad = false)
		{
			base.ProcesOptionLineFromNbt(sets, version, fixAudioZoneLoad);
			mDisplaySensor = ReadInt(sets, 12, mDisplaySensor);
		}
	}
}
