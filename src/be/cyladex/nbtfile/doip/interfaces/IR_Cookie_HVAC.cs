/*
 * An analog input interface of kind 59 bound to an IR-controlled HVAC unit. hvacDevice holds the
 * brand and type keys, and hvacType holds the matching entry from SerialLibrary, which SetHVAC
 * looks up. The capability properties all read hvacType.ModeAndSpeed. GetInterfaceDataBinary
 * serializes the type's IR codes and records their checksum. GetOptionLine then writes brand, type
 * and that checksum, so the binary data must be built first for the line to carry a current
 * checksum. When the option line is read back, only brand and type are restored, and SetHVAC is
 * called again.
 */
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.irtable.convertors;
using be.cyladex.nbtfile.classes;

using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.doip.interfaces
{
	public class IR_Cookie_HVAC : AnalogInputInterface
	{
		/// <summary>
		/// Starts as an empty IR type and is replaced by SetHVAC. Clone shares this reference
		/// instead of copying it.
		/// </summary>
		private SerialTypeHVAC hvacType;

		/// <summary>
		/// Brand and type keys into SerialLibrary; GetOptionLine and GetBrandTypeString also print
		/// them.
		/// </summary>
		private TTSerialDevice hvacDevice;

		/// <summary>
		/// Checksum of the most recently serialized IR code bytes; it stays 0 until
		/// GetInterfaceDataBinary runs.
		/// </summary>
		private int checksum;

		/// <summary>
		/// This and the following capability properties reflect the library type after SetHVAC, or
		/// the empty IR type created in the constructor before that.
		/// </summary>
		public bool AllowCooling
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hvacType.ModeAndSpeed.HasCooling;
			}
		}

		public bool AllowHeating
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hvacType.ModeAndSpeed.HasHeating;
			}
		}

		public bool AllowVentilation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hvacType.ModeAndSpeed.HasVentilation;
			}
		}

		public bool AllowDry
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hvacType.ModeAndSpeed.HasDry;
			}
		}

		public int SupportedFanSpeeds
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (int)hvacType.ModeAndSpeed.SpeedCount;
			}
		}

		public bool HasSwing
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hvacType.ModeAndSpeed.HasSwing;
			}
		}

		public bool HasAutoSpeed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hvacType.ModeAndSpeed.HasAutoSpeed;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IR_Cookie_HVAC(bool fillDefaults)
			: base(59, fillDefaults)
		{
			// Ensures the capability properties and GetInterfaceDataBinary have a non-null
			// hvacType before any SetHVAC call.
			hvacType = new SerialTypeHVAC("", CarrierType.IR);
			hvacDevice = new TTSerialDevice();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void InitializeCounts()
		{
			mSensCount = 1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetTDS()
		{
			return 14065;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetInterfaceDefaultName(ResourceManager RsmInt)
		{
			return RsmInt.GetString(global::StringTable.StringTable.Get(45042));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetHVAC(TTSerialDevice hvacDevice)
		{
			this.hvacDevice = hvacDevice;
			// The device is stored first, and then its type is looked up by brand and then by type
			// key. The cast requires that library entry to be a SerialTypeHVAC.
			hvacType = (SerialTypeHVAC)SerialLibrary.mSerialBrands[hvacDevice.mBrand].mTypes[hvacDevice.mType];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void SetSensor(TTSensor sensor, int index)
		{
			base.SetSensor(sensor, index);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void CollectSerialDevices(SortedList<string, List<string>> backupList, SortedList<string, List<string>> centralUnitList)
		{
			if (hvacType != null)
			{
				// Only backupList receives the device; centralUnitList is left unchanged.
				AddSerialDeviceToList(hvacDevice, backupList);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetOptionLine()
		{
			// The fields are a leading marker, then brand, type and checksum, each followed by the
			// same separator. ProcesOptionLineFromNbt reads brand and type back from sets[1] and
			// sets[2].
			return global::StringTable.StringTable.Get(32442) + hvacDevice.mBrand + global::StringTable.StringTable.Get(24444) + hvacDevice.mType + global::StringTable.StringTable.Get(24444) + checksum + global::StringTable.StringTable.Get(24444);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void ProcesOptionLineFromNbt(string[] sets, int version, bool fixAudioZoneLoad = false)
		{
			// The checksum field is not read back; the HVAC type comes again from the serial
			// library through SetHVAC.
			TTSerialDevice hVACDevice = new TTSerialDevice
			{
                mBrand = sets[1],
				mType = sets[2]
			};
			SetHVAC(hVACDevice);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
		{
			// The same byte list is returned and checksummed, so the checksum written by
			// GetOptionLine matches the bytes produced here.
			List<byte> list = IrCommands.IrCodeSerializer.SerializeCodes(hvacType.mSerialCodes, new HvacActionConvertor());
			checksum = Checksum.Calculate(list);
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object Clone()
		{
			IR_Cookie_HVAC iR_Cookie_HVAC = (IR_Cookie_HVAC)base.Clone();
			// The clone gets its own device object, so later changes to its brand or type leave
			// the original's untouched.
			TTSerialDevice hvacDevice = new TTSerialDevice
			{
				mBrand = this.hvacDevice.mBrand,
				mType = this.hvacDevice.mType
			};
			iR_Cookie_HVAC.hvacDevice = hvacDevice;
			iR_Cookie_HVAC.hvacType = this.hvacType;
			return iR_Cookie_HVAC;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetBrandTypeString()
		{
			return hvacDevice.mBrand + global::StringTable.StringTable.Get(19094) + hvacDevice.mType;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TTSerialDevice GetHVACDevice()
		{
			return hvacDevice;
		}
	}
}
