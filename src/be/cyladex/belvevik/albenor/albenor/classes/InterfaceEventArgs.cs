using System;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.belvevik.albenor.albenor.classes
{
	/// <summary>
	/// An interface's answer to a command: the result it gave, or the error text of a sender that
	/// has no result code for it (TEST_FAIL with the text as Message).
	/// </summary>
	public class InterfaceResultEventArgs : EventArgs
	{
		public InterfaceCommands Command;
		public IRCommandResults Result;
		public string Message;

		public InterfaceResultEventArgs(InterfaceCommands command, IRCommandResults result)
		{
			Command = command;
			Result = result;
			Message = "";
		}

		public InterfaceResultEventArgs(InterfaceCommands command, string message)
		{
			Command = command;
			Result = IRCommandResults.TEST_FAIL;
			Message = message;
		}
	}

	/// <summary>
	/// How far an interface is with a command: Count of Total.
	/// </summary>
	public class InterfaceProgressEventArgs : EventArgs
	{
		public int Count;
		public int Total;

		public InterfaceProgressEventArgs(int count, int total)
		{
			Count = count;
			Total = total;
		}
	}
}
