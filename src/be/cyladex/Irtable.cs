/*
 * Declares callback delegate signatures and numbered enumerations for commands, output and carrier
 * types, drivers, function types and zone links, spread over several namespaces; none of it holds
 * logic.
 */
namespace be.cyladex {
	public delegate void SetTelnetConsoleCallback (string text, System.Drawing.Color c);
}

namespace be.cyladex.irtable.communication {
	public delegate void ReadyToRecordCode_Handler ();

	public delegate void TestMemory_Handler (string mess);

	/// <summary>
	/// Values skip 1 to 3 and 7, and casting an unlisted number still yields an unnamed ComCmd
	/// without error.
	/// </summary>
	public enum ComCmd {
		Record = 0,
		Stop = 4,
		OK = 5,
		Error = 6,
		Program = 8,
		Test = 9,
		Version = 10,
		Reset = 11,
	}
}

namespace be.cyladex.irtable.irtable {
	public delegate void ImportIrdbError_Handler (string brand, string type);

	public delegate void SaveIRDB_Completed_Handler ();

	public enum SerialOutputType {
		IR_TDS14042 = 1,
		RS232 = 3,
		IP = 4,
		IR = 5,
	}
}

namespace be.cyladex.irtable.irtable.convertors {
	public interface IActionConvertor {
		short GetActionFromSerialCode (SerialCode code);
	}
}

namespace be.cyladex.irtable.irtable.serialtype {
	public delegate void Serial_Code_Written_Handler ();

	/// <summary>
	/// Values 3 to 5 match SerialOutputType, but its single entry 1 is split here into 1 and 2.
	/// </summary>
	public enum CarrierType {
		IR_36_TDS14042 = 1,
		IR_455_TDS14042 = 2,
		RS232 = 3,
		IP = 4,
		IR = 5,
	}

	public enum DedicatedDriver {
		/// <summary>
		/// No dedicated driver: the type's own codes drive the device, whatever carries them.
		/// </summary>
		UNIVERSAL = 0,
		NUVO_PX = 1,
		DENON_HEOS = 2,
		SONOS = 3,
		DENON_AVR = 4,
		UNCONTROLLED_SOURCE = 255,
	}

	public enum SerialFunctionType {
		AV = 1,
		HVAC = 2,
		HEATER = 3,
	}

	public enum ZoneLinkType {
		NONE = 0,
		NUVO_PX = 1,
		DENON_HEOS = 2,
		SONOS = 3,
		MULTI_ZONE = 4,
	}
}
