// Part of the stand-in central unit: the IR interfaces on its buses (the IR cookie, TDS 14065, a
// device that can't be had here) as IRsoft's IrCommunicator talks to them through
// interface messages. A message to such a place is its command byte and data:
//   2 and a code: "sends" the code and keeps it; answered SEND SUCCESS;
//   1: record; answered RECORD SUCCESS (waiting for a code), then the code it was last sent,
//      as RECORD CodeAvailable and the code's bytes (RECORD NOTHING_RECORDED when none was sent);
//   anything else: NO_CMD.
// An answer is the place (unit, bus, address), the command and the result, then any data.
using System.Collections.Generic;

namespace CentralUnitStandIn
{
	internal static class IrInterface
	{
		private const int TDS = 14065;
		private const byte RECORD = 1, SEND = 2;
		private const byte SUCCESS = 0, CODE_AVAILABLE = 1, NOTHING_RECORDED = 3, NO_CMD = 8;

		private static readonly Dictionary<int, byte[]> mLastSent = new Dictionary<int, byte[]>();

		/// <summary>
		/// The answers to the interface message f (INTERFACE_MESSAGE, unit, bus, address, data), or
		/// null when no IR interface is at that place.
		/// </summary>
		public static List<byte[]> Answer(UnitState state, byte[] f)
		{
			int[] place = f.Length > 4 ? state.GetInterface(f[2], f[3]) : null;
			if (place == null || place[1] != TDS)
			{
				return null;
			}
			int key = f[2] << 8 | f[3];
			List<byte[]> answers = new List<byte[]>();
			switch (f[4])
			{
				case SEND:
					byte[] code = new byte[f.Length - 5];
					System.Array.Copy(f, 5, code, 0, code.Length);
					lock (mLastSent)
					{
						mLastSent[key] = code;
					}
					state.Log("IR interface " + f[2] + "." + f[3] + " sends " + System.BitConverter.ToString(code));
					answers.Add(Reply(f, SEND, SUCCESS, null));
					break;
				case RECORD:
					answers.Add(Reply(f, RECORD, SUCCESS, null));
					byte[] last;
					lock (mLastSent)
					{
						mLastSent.TryGetValue(key, out last);
					}
					answers.Add(last == null ? Reply(f, RECORD, NOTHING_RECORDED, null) : Reply(f, RECORD, CODE_AVAILABLE, last));
					break;
				default:
					answers.Add(Reply(f, f[4], NO_CMD, null));
					break;
			}
			return answers;
		}

		private static byte[] Reply(byte[] f, byte command, byte result, byte[] data)
		{
			List<byte> reply = new List<byte> { f[1], f[2], f[3], command, result };
			if (data != null)
			{
				reply.AddRange(data);
			}
			return reply.ToArray();
		}
	}
}
