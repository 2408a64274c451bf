// Stand-in for the IR flasher that IRsoft records and tests infrared codes with (a device that
// can't be had here). It sits on one end of a socat pseudo-terminal pair; the program opens the
// other end as its IR port (ClsCom). It answers the flasher commands that ClsCom sends
// (Irtable.cs, ComCmd): a command byte and its data, answered OK or Error.
//   Test (9): address, carrier, length, code: "sends" the code when the address is a flasher's
//             (1 to 8) and keeps it; answers OK, else Error.
//   Record (0): carrier: answers OK, then gives back as the recorded code the code it was last
//             sent to test, closed with 255 (only 255 when none was tested yet).
//   Stop (4): no answer. Reset (11): OK. Anything else: Error.
// Usage: IrFlasher.exe --port PATH (the pseudo-terminal's end, e.g. a socat link)
using System;
using System.IO;

namespace IrFlasherStandIn
{
	internal class Flasher
	{
		internal const byte RECORD = 0, STOP = 4, OK = 5, ERROR = 6, TEST = 9, RESET = 11;
		internal const byte END_OF_CODE = 255;

		private readonly Stream mPort;
		private readonly Stream mAnswers;
		private byte[] mLastTested;

		/// <summary>
		/// The port is read through one stream and answered through another: a file stream of
		/// Mono that is read and written in turn writes what it read back.
		/// </summary>
		internal Flasher(Stream port, Stream answers)
		{
			mPort = port;
			mAnswers = answers;
		}

		/// <summary>
		/// Answers commands until the port closes.
		/// </summary>
		internal void Run()
		{
			int command;
			while ((command = mPort.ReadByte()) >= 0)
			{
				switch (command)
				{
					case TEST:
						Test();
						break;
					case RECORD:
						Record();
						break;
					case STOP:
						Console.WriteLine("stop");
						break;
					case RESET:
						mLastTested = null;
						Answer(OK);
						break;
					default:
						Console.WriteLine("unknown command " + command);
						Answer(ERROR);
						break;
				}
			}
		}

		private void Test()
		{
			byte address = Read();
			byte carrier = Read();
			byte[] code = new byte[Read()];
			for (int i = 0; i < code.Length; i++)
			{
				code[i] = Read();
			}
			Console.WriteLine("test on flasher " + address + ", carrier " + carrier + ": " + BitConverter.ToString(code));
			if (address < 1 || address > 8)
			{
				Answer(ERROR);
				return;
			}
			mLastTested = code;
			Answer(OK);
		}

		private void Record()
		{
			byte carrier = Read();
			Console.WriteLine("record, carrier " + carrier);
			Answer(OK);
			if (mLastTested != null)
			{
				mAnswers.Write(mLastTested, 0, mLastTested.Length);
			}
			Answer(END_OF_CODE);
		}

		private byte Read()
		{
			int b = mPort.ReadByte();
			if (b < 0)
			{
				throw new EndOfStreamException();
			}
			return (byte)b;
		}

		private void Answer(byte b)
		{
			mAnswers.WriteByte(b);
			mAnswers.Flush();
		}
	}

	internal static class Program
	{
		private static int Main(string[] args)
		{
			if (args.Length != 2 || args[0] != "--port")
			{
				Console.Error.WriteLine("usage: IrFlasher.exe --port PATH");
				return 2;
			}
			using (FileStream port = new FileStream(args[1], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
			using (FileStream answers = new FileStream(args[1], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
			{
				Console.WriteLine("IR flasher on " + args[1]);
				try
				{
					new Flasher(port, answers).Run();
				}
				catch (EndOfStreamException)
				{
				}
			}
			return 0;
		}
	}
}
