// The stand-in central unit's frame link, the other end of Tds_Port. A frame is STX (2),
// a length byte (or 255 and a two-byte length for long ones), the command and its data, and a
// checksum (the byte sum of all before it). On a new link the unit sends SERVER_TIMESTAMP: four
// bytes whose XOR is the key that both ends XOR the command, data and checksum with from then on
// (the unit only once it has sent its first keep-alive reply, when the program starts decoding).
// The program answers with the handshake (13) "HS1.21aSerialNumber<serial>/<key>//<sign>", sign
// being the Base64 SHA-1 of the same text with the stamp in the empty field (the text Tds_Port
// hands its DataReport listener); a wrong sign or another unit's serial closes the link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace CentralUnitStandIn
{
	internal class FrameServer
	{
		// The command bytes, as in Tds_Port and FrameCommand.
		private const byte SERVER_TIMESTAMP = 1, LOG_MESSAGE = 2, FUNCTION_LOG = 3, LOG_BUFFER = 4,
			INTERFACE_GET = 5, FUNCTION_GET = 6, FUNCTION_SET = 7, FUNCTION_MODE_STATUS = 8,
			FUNCTION_GROUP_GET = 9, UPGRADE = 10, KEEP_ALIVE = 11, KEEP_ALIVE_REPLY = 12, HANDSHAKE = 13,
			INTERFACE_MESSAGE = 14, CLOUD_STATUS_GET = 23, CLOUD_STATUS = 24;

		private readonly UnitState mState;
		private readonly TcpListener mListener;
		private readonly List<Session> mSessions = new List<Session>();
		private readonly Random mRandom = new Random();

		public FrameServer(UnitState state, int port)
		{
			mState = state;
			mListener = new TcpListener(IPAddress.Loopback, port);
		}

		/// <summary>
		/// The port it listens on (the one asked for, or the free one given for 0).
		/// </summary>
		public int Port
		{
			get { return ((IPEndPoint)mListener.LocalEndpoint).Port; }
		}

		public void Start()
		{
			mListener.Start();
			Thread t = new Thread(AcceptLoop);
			t.IsBackground = true;
			t.Start();
		}

		private void AcceptLoop()
		{
			while (true)
			{
				TcpClient client = mListener.AcceptTcpClient();
				byte[] stamp = new byte[4];
				lock (mRandom)
				{
					mRandom.NextBytes(stamp);
				}
				Session s = new Session(this, client, stamp);
				lock (mSessions)
				{
					mSessions.Add(s);
				}
				Thread t = new Thread(s.Run);
				t.IsBackground = true;
				t.Start();
			}
		}

		/// <summary>
		/// A change on the unit's side: stored, and reported to every program that is connected.
		/// </summary>
		public void SetFunction(byte cen, byte fnc, short ld, int value)
		{
			mState.SetFunction(cen, fnc, ld, value);
			foreach (Session s in Sessions())
			{
				s.ReportFunction(cen, fnc, ld);
			}
		}

		/// <summary>
		/// As at a reboot: every link is closed; the programs connect again.
		/// </summary>
		public void DropAll()
		{
			foreach (Session s in Sessions())
			{
				s.Close();
			}
		}

		private List<Session> Sessions()
		{
			lock (mSessions)
			{
				return new List<Session>(mSessions);
			}
		}

		private class Session
		{
			private readonly FrameServer mServer;
			private readonly TcpClient mClient;
			private readonly NetworkStream mStream;
			private readonly byte[] mStamp;
			private readonly byte mKey;
			private bool mHandshake;
			private bool mEncrypt;
			private readonly HashSet<byte> mLoggedFunctions = new HashSet<byte>();

			public Session(FrameServer server, TcpClient client, byte[] stamp)
			{
				mServer = server;
				mClient = client;
				mStream = client.GetStream();
				mStamp = stamp;
				mKey = (byte)(stamp[0] ^ stamp[1] ^ stamp[2] ^ stamp[3]);
			}

			public void Run()
			{
				try
				{
					// A moment after the accept, as over a network: Tds_Port subscribes to the
					// link's bytes only after connecting, and leaves bytes that came earlier
					// until the next one arrives.
					Thread.Sleep(100);
					Send(SERVER_TIMESTAMP, mStamp);
					byte[] frame;
					while ((frame = Read()) != null)
					{
						Handle(frame);
					}
				}
				catch (Exception)
				{
				}
				Close();
			}

			public void Close()
			{
				lock (mServer.mSessions)
				{
					mServer.mSessions.Remove(this);
				}
				mClient.Close();
			}

			private int ReadByte()
			{
				int b = mStream.ReadByte();
				if (b < 0)
				{
					throw new EndOfStreamException();
				}
				return b;
			}

			/// <summary>
			/// The next valid frame from the program, decoded: the command and its data. Bytes
			/// outside a frame and frames with a wrong checksum are passed over. Null at the end.
			/// </summary>
			private byte[] Read()
			{
				while (true)
				{
					if (ReadByte() != 2)
					{
						continue;
					}
					int first = ReadByte();
					int sum = 2 + first;
					int length = first;
					if (first == 255)
					{
						int high = ReadByte(), low = ReadByte();
						sum += high + low;
						length = (high << 8) | low;
						length -= 2;
					}
					// length counts the header bytes, the data and not the checksum
					byte[] data = new byte[length - 2];
					for (int i = 0; i < data.Length; i++)
					{
						data[i] = (byte)(ReadByte() ^ mKey);
						sum += data[i];
					}
					byte check = (byte)(ReadByte() ^ mKey);
					if (check == (byte)sum && data.Length > 0)
					{
						return data;
					}
				}
			}

			private void Send(byte command, byte[] payload)
			{
				List<byte> frame = new List<byte>();
				frame.Add(2);
				int length = payload.Length + 3;
				bool extended = payload.Length + 1 >= 250;
				if (extended)
				{
					length = payload.Length + 5;
					frame.Add(255);
					frame.Add((byte)(length >> 8));
					frame.Add((byte)length);
				}
				else
				{
					frame.Add((byte)length);
				}
				int start = frame.Count;
				frame.Add(command);
				frame.AddRange(payload);
				int sum = 0;
				foreach (byte b in frame)
				{
					sum += b;
				}
				frame.Add((byte)sum);
				byte key = mEncrypt ? mKey : (byte)0;
				for (int i = start; i < frame.Count; i++)
				{
					frame[i] ^= key;
				}
				lock (this)
				{
					mStream.Write(frame.ToArray(), 0, frame.Count);
				}
			}

			private void Handle(byte[] f)
			{
				UnitState state = mServer.mState;
				if (f[0] == HANDSHAKE)
				{
					string text = Encoding.ASCII.GetString(f, 1, f.Length - 1);
					if (!CheckHandshake(text, state.Serial))
					{
						state.Log("handshake refused: " + text);
						Close();
						return;
					}
					mHandshake = true;
					return;
				}
				if (!mHandshake)
				{
					return;
				}
				switch (f[0])
				{
					case KEEP_ALIVE:
						Send(KEEP_ALIVE_REPLY, new byte[0]);
						mEncrypt = true;
						break;
					case FUNCTION_SET:
					{
						short ld = (short)((f[3] << 8) | f[4]);
						state.ApplySet(f[1], f[2], ld, f[5]);
						foreach (Session s in mServer.Sessions())
						{
							s.ReportFunction(f[1], f[2], ld);
						}
						break;
					}
					case FUNCTION_GET:
						ReportFunction(f[1], f[2], (short)((f[3] << 8) | f[4]));
						break;
					case FUNCTION_GROUP_GET:
						for (int i = 3; i + 1 < f.Length; i += 2)
						{
							ReportFunction(f[1], f[2], (short)((f[i] << 8) | f[i + 1]));
						}
						break;
					case FUNCTION_LOG:
						if (f[2] != 0)
						{
							mLoggedFunctions.Add(f[1]);
						}
						else
						{
							mLoggedFunctions.Remove(f[1]);
						}
						break;
					case INTERFACE_GET:
						// one place, or (address 0) every place of the bus, as the unit has them
						for (int a = f[3] == 0 ? 1 : f[3]; a <= (f[3] == 0 ? 199 : f[3]); a++)
						{
							Send(FUNCTION_MODE_STATUS, InterfaceStatus(f[1] == 0 ? state.Number : f[1], f[2], (byte)a));
						}
						break;
					case UPGRADE:
					{
						// an interface upgrade: the progress (percent) with the interface's place,
						// half way and done
						state.Upgrade(f[2], f[3]);
						byte[] reply = new byte[f.Length];
						Array.Copy(f, reply, f.Length);
						foreach (byte progress in new byte[] { 50, 100 })
						{
							reply[0] = progress;
							Send(UPGRADE, reply);
						}
						break;
					}
					case INTERFACE_MESSAGE:
					{
						// the interface's answer: an IR interface's (IrInterface.cs), else the message
						// sent back from its place
						byte[] reply = new byte[f.Length - 1];
						Array.Copy(f, 1, reply, 0, reply.Length);
						foreach (byte[] answer in IrInterface.Answer(state, f) ?? new List<byte[]> { reply })
						{
							Send(INTERFACE_MESSAGE, answer);
						}
						break;
					}
					case CLOUD_STATUS_GET:
						Send(CLOUD_STATUS, state.CloudState());
						break;
				}
			}

			/// <summary>
			/// An interface's status (FUNCTION_MODE_STATUS): cen, bus, address, present, version (2),
			/// TDS (2), error, voltage, the parts the unit can send it (count, then part, version
			/// (2), available version (2), packets (2)) and its registers; big-endian.
			/// </summary>
			private byte[] InterfaceStatus(byte cen, byte bus, byte adres)
			{
				int[] i = mServer.mState.GetInterface(bus, adres);
				if (i == null)
				{
					return new byte[] { cen, bus, adres, 0, 0, 0, 0, 0, 0, 0, 0 };
				}
				List<byte> s = new List<byte> { cen, bus, adres, 1, (byte)(i[0] >> 8), (byte)i[0], (byte)(i[1] >> 8), (byte)i[1], (byte)i[2], (byte)i[3] };
				if (i[5] > 0)
				{
					s.AddRange(new byte[] { 1, 0, (byte)(i[0] >> 8), (byte)i[0], (byte)(i[4] >> 8), (byte)i[4], (byte)(i[5] >> 8), (byte)i[5] });
				}
				else
				{
					s.Add(0);
				}
				for (int r = 6; r < i.Length; r++)
				{
					s.Add((byte)i[r]);
				}
				return s.ToArray();
			}

			/// <summary>
			/// The handshake "HS1.21aSerialNumber<serial>/<key>//<sign>" is accepted when its sign is
			/// the Base64 SHA-1 of "HS1.21aSerialNumber<serial>/<key>/<stamp>" (the stamp this unit
			/// sent, as a big-endian int) and its serial number is this unit's, or none for an
			/// installation not yet bound to a unit.
			/// </summary>
			private bool CheckHandshake(string text, string serial)
			{
				const string head = "HS1.21aSerialNumber";
				int first = text.IndexOf('/');
				int second = first < 0 ? -1 : text.IndexOf('/', first + 1);
				if (!text.StartsWith(head) || second < 0 || text.Length <= second + 1 || text[second + 1] != '/')
				{
					return false;
				}
				int stamp = (mStamp[0] << 24) | (mStamp[1] << 16) | (mStamp[2] << 8) | mStamp[3];
				string signed = text.Substring(0, second + 1) + stamp;
				string expected;
				using (SHA1 sha = SHA1.Create())
				{
					expected = Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(signed)));
				}
				string unitSerial = text.Substring(head.Length, first - head.Length);
				return text.Substring(second + 2) == expected && (unitSerial == "" || unitSerial == serial);
			}

			/// <summary>
			/// The state of one function (LOG_BUFFER): cen, fnc, load (high, low), the number of
			/// error bytes (1), the function's data and its error byte (0); with a log line
			/// ("milliseconds since 1970;text") when the program asked for this function's log or
			/// for all (255).
			/// </summary>
			public void ReportFunction(byte cen, byte fnc, short ld)
			{
				if (!mHandshake)
				{
					return;
				}
				int value = mServer.mState.GetFunction(cen, fnc, ld);
				List<byte> frame = new List<byte> { cen, fnc, (byte)(ld >> 8), (byte)ld, 1 };
				frame.AddRange(FunctionData(fnc, value));
				frame.Add(0);
				try
				{
					Send(LOG_BUFFER, frame.ToArray());
					if (mLoggedFunctions.Contains(fnc) || mLoggedFunctions.Contains(255))
					{
						long ms = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
						Send(LOG_MESSAGE, Encoding.UTF8.GetBytes(ms + ";function " + fnc + " load " + ld + " = " + value));
					}
				}
				catch (Exception)
				{
					Close();
				}
			}

			/// <summary>
			/// A function's data as the program's diagnostics controls read it: a motor its direction,
			/// whether it runs and a byte (no position known); a sensor its value as output and input
			/// (2 bytes each, big-endian), 12 bytes and its pulse count (4); a calculation its value as
			/// a big-endian double; the others one byte.
			/// </summary>
			private static byte[] FunctionData(byte fnc, int value)
			{
				switch (fnc)
				{
					case 6:
						return new byte[] { (byte)value, (byte)(value >> 8), 0 };
					case 20:
						byte[] sensor = new byte[20];
						sensor[0] = sensor[2] = (byte)(value >> 8);
						sensor[1] = sensor[3] = (byte)value;
						for (int i = 0; i < 4; i++)
						{
							sensor[16 + i] = (byte)(value >> (24 - 8 * i));
						}
						return sensor;
					case 23:
						byte[] d = BitConverter.GetBytes((double)value);
						if (BitConverter.IsLittleEndian)
						{
							Array.Reverse(d);
						}
						return d;
					default:
						return new byte[] { (byte)value };
				}
			}
		}
	}
}
