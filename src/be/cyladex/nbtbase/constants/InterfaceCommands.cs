namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Commands to an IR interface; the interface repeats the command byte in its answer.
	/// RecordIR and LEARN are the names the interface replies and the batch recorder use for
	/// recording a code, SendIR the name the RS232 tester uses for sending one. The numbers are the
	/// command bytes IrCommunicator sends (1 record, 2 send a code).
	/// </summary>
	public enum InterfaceCommands : byte
	{
		SEND_IR_CODE = 2,
		RECORD_IR_CODE = 1,
		TESTBRT = 3,
		SendIR = SEND_IR_CODE,
		RecordIR = RECORD_IR_CODE,
		LEARN = RECORD_IR_CODE
	}
}
