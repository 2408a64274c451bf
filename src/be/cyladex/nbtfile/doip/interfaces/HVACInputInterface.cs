using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// The link to an outside air-conditioning system: each input is an indoor unit (a sensor zone
	/// with an external group and zone number). For a Modbus interface mOption holds the slave
	/// type.
	/// </summary>
	public class HVACInputInterface : InputInterface
	{
		internal HVACInputInterface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		/// <summary>
		/// Sixteen indoor units and no buttons.
		/// </summary>
		protected override void InitializeCounts()
		{
			mInpCount = 0;
			mSensCount = 16;
		}

		public override bool IsExternalHvacInterface()
		{
			return true;
		}

		public string GetHVACBrandName()
		{
			if (this is AirzoneInterface)
				return "Airzone";
			if (Kind == Interfaces.NBT_HVAC_DAIKIN || Kind == Interfaces.PSU_DAIKIN_CONTROL || Kind == Interfaces.DAIKIN_IF_BUS)
				return "Daikin";
			if (Kind == Interfaces.MITSUBISHI || Kind == Interfaces.PSU_MITSUBISHI_CONTROL || Kind == Interfaces.MITSUBISHI_IF_BUS)
				return "Mitsubishi";
			if (IsModbus())
				return "Modbus";
			if (Kind == Interfaces.NBT_HVAC_DALI)
				return "DALI";
			return "HVAC";
		}

		private bool IsModbus()
		{
			return Kind == Interfaces.NBT_HVAC_MODBUS || Kind == Interfaces.PSU_MODBUS_INTERFACE;
		}

		/// <summary>
		/// The lowest and highest group (system) number and the lowest and highest zone number the
		/// indoor units of this interface can have: { minGroup, maxGroup, minZone, maxZone }.
		/// </summary>
		public byte[] GetGroupZoneBounds()
		{
			if (this is AirzoneInterface)
			{
				// One system per Airzone address, up to eight zones in it.
				return new byte[] { 1, 1, 1, 8 };
			}
			if (IsModbus())
				return new byte[] { 1, 16, 1, 16 };
			if (Kind == Interfaces.NBT_HVAC_DAIKIN || Kind == Interfaces.PSU_DAIKIN_CONTROL)
			{
				// Zones 0 to 127 on two lines of 64, as TTSensor.GetExternalSensZoneStr shows them.
				return new byte[] { 0, 0, 0, 127 };
			}
			return new byte[] { 0, 0, 0, 15 };
		}

		/// <summary>
		/// Modbus spreads the units over several systems; its first system is the lowest group.
		/// </summary>
		public override int GetFirstGroupNr()
		{
			if (Kind == Interfaces.NBT_HVAC_MODBUS)
				return GetGroupZoneBounds()[0];
			return 0;
		}

		/// <summary>
		/// The name of a Modbus slave type (mOption of a Modbus interface).
		/// </summary>
		public static string GetModbusSlaveName(int slaveType)
		{
			return "Modbus slave type " + slaveType;
		}
	}
}
