/*
 * Speaks a framed byte protocol to a device over a TcpConnection. Commands are built as small byte
 * arrays, and ProtocolDataSend wraps each one in a start byte, a length and a checksum,
 * XOR-scrambling it with the current crypt byte. Incoming bytes arrive through
 * SocketDataReceivedHandler. In library mode they pass through the ByteReceived state machine,
 * which assembles PacketFrame objects and raises an event for each complete, valid frame. A server
 * timestamp frame replaces the crypt byte and starts a reply on its own thread, and a keep-alive
 * reply sets mActivated, which most senders require. Connect must run before any send.
 */
using System;
using System.Text;
using be.cyladex.communication.events;
using be.cyladex.nbtbase.classes;
using System.Threading;
using System.Collections.Generic;
using Network.Transport;
using Protocol.Frames;
namespace be.cyladex.communication.socket
{
	public class Tds_Port
	{
		public string mServerName;

		public int mServerPort;

		public int mBaudRate;

		private TcpConnection mSocket;

		/// <summary>
		/// When true, received bytes are parsed at once by ByteReceived; otherwise they only pile
		/// up in mDataBuffer.
		/// </summary>
		private bool mLibrary;

		private bool mSerial;

		/// <summary>
		/// True while ByteReceived is inside a frame, from the start byte until the frame
		/// completes.
		/// </summary>
		private bool mRetr;

		private bool mAckOK;

		private PacketFrame mTp;

		private List<byte> mDataBuffer;

		public bool mActivated = false;

		private string SrNr = "";

		public string signstr;

		/// <summary>
		/// XOR key applied to outgoing payload and checksum bytes and to incoming bytes after a
		/// frame header once activated; replaced by each SERVER_TIMESTAMP frame.
		/// </summary>
		private byte crypt;

		/// <summary>
		/// Key that was in force before the latest SERVER_TIMESTAMP; it is written into the
		/// timestamp reply text.
		/// </summary>
		private byte lastcrypt_init = 0;

		public int actNr;

		public event ExtReportEventHandler ExtReport;

		public event TDSPortReportEventHandler InterfaceReport;

		public event TDSPortReportEventHandler UpgradeReport;

		public event TDSPortReportEventHandler InterfaceMessageReport;

		public event LogReportEventHandler LogReport;

		public event TDSPortReportEventHandler DataReport;

		public event TDSPortReportEventHandler CloudStatusReport;

		public event SocketClosedEventHandler TdsPortClosed;

		public bool AckReceived
		{
			get;
			set;
		}

		public Tds_Port(string SrvName, int SrvPort, string srnr, bool lib)
		{
			this.mBaudRate = 19200;
			this.mTp = new PacketFrame();
			this.mDataBuffer = new List<byte>();
			this.SrNr = srnr;
			this.mServerName = SrvName;
			this.mServerPort = SrvPort;
			this.mSerial = false;
			this.mLibrary = lib;
		}

		public Tds_Port(int portnr, bool lib)
		{
			this.mBaudRate = 19200;
			this.mTp = new PacketFrame();
			this.mDataBuffer = new List<byte>();
			this.SrNr = "";
			this.mServerName = "";
			this.mServerPort = portnr;
			this.mSerial = true;
			this.mLibrary = lib;
		}

		/// <summary>
		/// Leaves server name, port and mSerial at their defaults, so Connect would try a TCP
		/// connection to an empty host name.
		/// </summary>
		public Tds_Port(bool lib)
		{
			this.mBaudRate = 19200;
			this.mTp = new PacketFrame();
			this.mDataBuffer = new List<byte>();
			this.SrNr = "";
			this.mLibrary = lib;
		}

		public bool IsConnected()
		{
			return this.mSocket != null && this.mSocket.IsConnected();
		}

		/// <summary>
		/// A first call creates the socket and wires the handlers; later calls only ask the
		/// existing socket to reconnect and take mActivated from its result. Any exception during
		/// setup yields false.
		/// </summary>
		public bool Connect()
		{
			if (this.mSocket == null)
			{
				try
				{
					if (!this.mSerial)
					{
						this.mSocket = new TcpConnection(this.mServerName, this.mServerPort);
						if (this.mSocket == null)
						{
							return false;
						}
					}
					this.mSocket.AddDataReceived(new DataReceivedHandler(this.SocketDataReceivedHandler));
					this.mSocket.AddSocketClosed(new SocketClosedEventHandler(this.onSocketClosed));
					// The socket reads from its creation on: bytes that came before the handler was
					// added wait in its buffer.
					this.SocketDataReceivedHandler();
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
			bool activated = false;
			bool result = this.mSocket.TryReconnect(ref activated);
			this.mActivated = activated;
			return result;
		}

		private void onSocketClosed(object s)
		{
			SocketClosedEventHandler socketClosedEventHandler = this.TdsPortClosed;
			if (socketClosedEventHandler != null)
			{
				socketClosedEventHandler(this);
			}
		}

		public void Close()
		{
			try
			{
				// Unhooking onSocketClosed before Disconnect means a close caused by this call is
				// not passed on through TdsPortClosed. Exceptions are swallowed, including when
				// Connect never ran.
				this.mSocket.RemoveSocketClosed(new SocketClosedEventHandler(this.onSocketClosed));
				this.mActivated = false;
				this.mSocket.Disconnect();
			}
			catch (Exception)
			{
			}
		}

		public int InterfaceGet(byte cen, byte bus, byte adres)
		{
			return this.InterfaceGet(cen, bus, adres, 1);
		}

		public int InterfaceGet(byte bus)
		{
			return this.InterfaceGet(0, bus, 0, 1);
		}

		public int InterfaceGet(byte cen, byte bus, byte adres, byte active)
		{
			byte[] data = new byte[]
			{
				5,
				cen,
				bus,
				adres,
				active
			};
			return this.ProtocolDataSend(data);
		}

		/// <summary>
		/// Like the other gated senders, returns 0 without sending when not activated, the same
		/// value as a successful send.
		/// </summary>
		public int FunctionSet(byte cen, byte Fnc, int ld, byte set)
		{
			if (!this.mActivated)
			{
				return 0;
			}
			byte[] data = new byte[]
			{
				7,
				cen,
				Fnc,
				0,
				0,
				set
			};
			// The load number is truncated to 16 bits and stored big-endian in bytes 3 and 4.
			this.ints2bts((short)ld, data, 3);
			return this.ProtocolDataSend(data);
		}

		public int FunctionGet(byte cen, byte Fnc, int ld)
		{
			if (!this.mActivated)
			{
				return 0;
			}
			Console.WriteLine("Request function");
			byte[] data = new byte[]
			{
				6,
				cen,
				Fnc,
				0,
				0
			};
			this.ints2bts((short)ld, data, 3);
			return this.ProtocolDataSend(data);
		}

		/// <summary>
		/// Splits the loads into frames of at most 100, each 3 header bytes plus 2 bytes per load.
		/// For example, 250 loads send frames of 203, 203 and 103 bytes. Results are OR-ed, so one
		/// failed send (-1) makes the total -1.
		/// </summary>
		public int FunctionGroupGet(byte cen, byte Fnc, List<int> loads)
		{
			if (!this.mActivated)
			{
				return 0;
			}
			Console.WriteLine("Request functiongroup");
			int num = 0;
			int i = 0;
			while (i < loads.Count)
			{
				byte[] data;
				if (loads.Count - i > 100)
				{
					data = new byte[203];
				}
				else
				{
					data = new byte[3 + (loads.Count - i) * 2];
				}
				data[0] = 9;
				data[1] = cen;
				data[2] = Fnc;
				int num2;
				for (num2 = 0; num2 < loads.Count - i && num2 < 100; num2++)
				{
					int ld = loads[num2 + i];
					this.ints2bts((short)ld, data, 2 * num2 + 3);
				}
				i += num2;
				num |= this.ProtocolDataSend(data);
			}
			return num;
		}

		public int FunctionLog(int Fnc, int State)
		{
			if (!this.mActivated)
			{
				return 0;
			}
			byte[] data = new byte[]
			{
				3,
				(byte)Fnc,
				(byte)State
			};
			return this.ProtocolDataSend(data);
		}

		public int KeepAlive()
		{
			byte[] data = new byte[]
			{
				11
			};
			return this.ProtocolDataSend(data);
		}

		public int InterfaceUpgrade(byte cen, byte bus, byte nr, short param)
		{
			byte[] array = new byte[2];
			this.ints2bts(param, array, 0);
			return this.InterfaceSet(FrameCommand.UPGRADE, cen, bus, nr, array);
		}

		public int InterfaceMessage(byte cen, byte bus, byte nr, byte[] data)
		{
			return this.InterfaceSet(FrameCommand.INTERFACE_MESSAGE, cen, bus, nr, data);
		}

		private int InterfaceSet(FrameCommand command, byte cen, byte bus, byte nr, byte[] data)
		{
			if (!this.mActivated)
			{
				return 0;
			}
			int num = 0;
			if (data != null)
			{
				num = data.Length;
			}
			byte[] array = new byte[4 + num];
			array[0] = (byte)command;
			array[1] = cen;
			array[2] = bus;
			array[3] = nr;
			if (num > 0)
			{
				Array.Copy(data, 0, array, 4, num);
			}
			return this.ProtocolDataSend(array);
		}

		public void ClearBuffer()
		{
			this.mDataBuffer.Clear();
		}

		public void SetNoDelay(bool del)
		{
			if (this.mSerial)
			{
				return;
			}
			this.mSocket.ActiveSocket.NoDelay = del;
		}

		public void SaveLogNow()
		{
		}

		/// <summary>
		/// Frame layout: start byte 2, a length, the XOR-ed payload, then a checksum. The checksum
		/// is 2 plus the length bytes plus the plain payload bytes, truncated to a byte and XOR-ed.
		/// For KeepAlive's {11}, the frame is 2, 3, 11^crypt, 16^crypt. Returns 0, or -1 on any
		/// exception.
		/// </summary>
		private int ProtocolDataSend(byte[] data)
		{
			try
			{
				int num = 2;
				int num2 = 2;
				// Payloads of 250 bytes or more use a long header: marker 255 followed by a
				// two-byte length, which moves the payload start to index 4.
				if (data.Length >= 250)
				{
					num2 = 4;
				}
				int num3 = data.Length + num2;
				this.mAckOK = false;
				byte[] array = new byte[num3 + 1];
				array[0] = 2;
				if (data.Length >= 250)
				{
					array[1] = 255;
					NumberHelper.AddShortToByteArray((short)num3, array, 2);
					for (int i = 1; i < 4; i++)
					{
						num += (int)array[i];
					}
				}
				else
				{
					array[1] = (byte)num3;
					num += num3;
				}
				for (int j = 0; j < num3 - num2; j++)
				{
					array[num2 + j] = (byte)((int)data[j] ^ (int)this.crypt);
					num += (int)data[j];
				}
				array[num3] = (byte)(num ^ (int)this.crypt);
				this.mSocket.Send(array);
				// Spins for at most 5,000,000 ticks (0.5 s) while PollStatus reports a positive
				// value, holding up the calling thread.
				long ticks = DateTime.Now.Ticks;
				bool flag = false;
				while (!flag && this.mSocket.PollStatus() > 0)
				{
					flag = (DateTime.Now.Ticks - ticks > 5000000L);
				}
			}
			catch (Exception)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Busy-waits until an ack byte sets mAckOK or the timeout passes; the timeout is in
		/// milliseconds, since one millisecond is 10,000 ticks.
		/// </summary>
		private void WaitForAck(int timeout)
		{
			long ticks = DateTime.Now.Ticks;
			bool flag = false;
			while (!flag && !this.mAckOK)
			{
				flag = (DateTime.Now.Ticks - ticks > 10000L * (long)timeout);
			}
		}

		private void WaitTm(int tijd)
		{
			long ticks = DateTime.Now.Ticks;
			bool flag = false;
			while (!flag)
			{
				flag = (DateTime.Now.Ticks - ticks > 10000L * (long)tijd);
			}
		}

		/// <summary>
		/// Outside a frame, byte 2 starts one and byte 10 or 13 counts as an acknowledgement; other
		/// bytes are dropped. Inside a frame, header bytes are kept raw and later bytes are decoded
		/// only after activation.
		/// </summary>
		private void ByteReceived(byte data)
		{
			if (this.mRetr)
			{
				if (this.mTp.HasHeader() && this.mActivated)
				{
					this.mTp.AddByte((byte)(data ^ this.crypt));
				}
				else
				{
					this.mTp.AddByte(data);
				}
				if (this.mTp.IsComplete() && this.mTp.ExceedsDeclaredLength())
				{
					if (!this.mTp.IsChecksumValid())
					{
						Console.WriteLine("----------------------");
					}
					else
					{
						switch (this.mTp.GetCommand())
						{
						case FrameCommand.SERVER_TIMESTAMP:
						{
							byte[] data2 = this.mTp.GetPayload();
							// The first four payload bytes give both actNr and the new key. The
							// key is their XOR, so it changes before the reply is sent and that
							// reply is scrambled with it.
							this.actNr = NumberHelper.GetIntFromByteArray(data2, 0);
							this.lastcrypt_init = this.crypt;
							this.crypt = (byte)(data2[0] ^ data2[1] ^ data2[2] ^ data2[3]);
							// The reply is sent from a separate thread, so ProtocolDataSend's
							// polling wait does not run inside the receive loop.
							Thread thread = new Thread(new ThreadStart(this.ReplyTimestampGeneration));
							try
							{
								thread.Name = "TimestampGeneration";
							}
							catch (Exception)
							{
							}
							thread.Start();
							break;
						}
						case FrameCommand.LOG_BUFFER:
							this.LogReceived();
							break;
						case FrameCommand.FUNCTION_MODE_STATUS:
							this.InterfaceReceived();
							break;
						case FrameCommand.INTERFACE_MESSAGE:
							this.InterfaceMessageReceived();
							break;
						case FrameCommand.UPGRADE:
							this.InterfaceUpgradeReceived();
							break;
						case FrameCommand.LOG_MESSAGE:
							this.LogMessageReceived();
							break;
						case FrameCommand.KEEP_ALIVE_REPLY:
							this.mActivated = true;
							break;
						case FrameCommand.CLOUD_STATUS:
							this.CloudStatusReceived();
							break;
						}
					}
					// Runs whether or not the checksum held, so an invalid frame is simply
					// discarded and parsing restarts at the next start byte.
					this.mRetr = false;
					this.mTp = new PacketFrame();
				}
				return;
			}
			if (data == 2)
			{
				Console.WriteLine();
				this.mRetr = true;
				this.mTp.AddByte(data);
				return;
			}
			if (data == 10 || data == 13)
			{
				this.mAckOK = true;
				this.AckReceived = true;
			}
		}

		/// <summary>
		/// Writes the value big-endian, so 300 becomes 1 and 44. It does nothing if the two bytes
		/// would not fit at the offset.
		/// </summary>
		private void ints2bts(short param, byte[] sendData, int offset)
		{
			if (offset < 0)
			{
				return;
			}
			if (offset + 2 > sendData.Length)
			{
				return;
			}
			sendData[offset] = (byte)(((int)param & 65280) >> 8);
			sendData[offset + 1] = (byte)(param & 255);
		}

		private void SocketDataReceivedHandler()
		{
			// Connect drains what came before it listened while the socket's thread may deliver more.
			lock (this.mDataBuffer)
			{
				while (this.mSocket.GetAvailableBytes() > 0)
				{
					byte data = this.mSocket.ReadByte();
					if (this.mLibrary)
					{
						this.ByteReceived(data);
					}
					else
					{
						this.mDataBuffer.Add(data);
					}
				}
			}
		}

		/// <summary>
		/// Expects a payload of at least 5 bytes: two single bytes, a short at offset 2, a sub byte
		/// at 4, and the rest passed on as an array.
		/// </summary>
		private void LogReceived()
		{
			byte[] message = this.mTp.GetPayload();
			int bytesToShort = NumberHelper.BytesToShort(message, 2);
			byte sub = message[4];
			byte[] array = new byte[message.Length - 5];
			for (int i = 0; i < array.Length; i++)
			{
				if (message[5 + i] < 0)
				{
					array[i] = (byte)((int)message[5 + i] + 256);
				}
				else
				{
					array[i] = message[5 + i];
				}
			}
			ExtReportEventHandler extReportEventHandler = this.ExtReport;
			if (extReportEventHandler != null)
			{
				extReportEventHandler(message[0], message[1], bytesToShort, sub, array);
			}
		}

		private void InterfaceReceived()
		{
			TDSPortReportEventHandler interfaceReportR = this.InterfaceReport;
			if (interfaceReportR != null)
			{
				interfaceReportR(this.mTp.GetPayload());
			}
		}

		private void InterfaceMessageReceived()
		{
			TDSPortReportEventHandler interfaceMessageReportR = this.InterfaceMessageReport;
			if (interfaceMessageReportR != null)
			{
				interfaceMessageReportR(this.mTp.GetPayload());
			}
		}

		private void InterfaceUpgradeReceived()
		{
			TDSPortReportEventHandler upgradeReportR = this.UpgradeReport;
			if (upgradeReportR != null)
			{
				upgradeReportR(this.mTp.GetPayload());
			}
		}

		private void CloudStatusReceived()
		{
			try
			{
				TDSPortReportEventHandler cloudStatusReportR = this.CloudStatusReport;
				if (cloudStatusReportR != null)
				{
					cloudStatusReportR(this.mTp.GetPayload());
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Drops the first three bytes and the last one of the buffered response; a 10-byte list
		/// gives the 6 bytes from index 3.
		/// </summary>
		private byte[] InterfaceGet(List<byte> resp)
		{
			byte[] array = new byte[resp.Count - 4];
			Array.Copy(resp.ToArray(), 3, array, 0, array.Length);
			return array;
		}

		private void LogMessageReceived()
		{
			UTF8Encoding uTF8Encoding = new UTF8Encoding();
			string message = uTF8Encoding.GetString(this.mTp.GetPayload());
			LogReportEventHandler logReportR = this.LogReport;
			if (logReportR != null)
			{
				logReportR(message);
			}
		}

		/// <summary>
		/// Builds a fixed prefix, SrNr, the previous key and actNr joined by '/', and reports that
		/// through DataReport. The sent frame is command 13 followed by the same text without actNr
		/// and with signstr appended.
		/// </summary>
		private void ReplyTimestampGeneration()
		{
			string text = new string(new char[]
			{
				'H',
				'S',
				'1',
				'.',
				'2',
				'1',
				'a',
				'S',
				'e',
				'r',
				'i',
				'a',
				'l',
				'N',
				'u',
				'm',
				'b',
				'e',
				'r'
			});
			text = text + this.SrNr + new string(new char[]
			{
				'/'
			});
			text = text + this.lastcrypt_init + new string(new char[]
			{
				'/'
			});
			string str = text + this.actNr;
			byte[] bytes = Encoding.ASCII.GetBytes(str);
			TDSPortReportEventHandler dataReportR = this.DataReport;
			if (dataReportR != null)
			{
				dataReportR(bytes);
			}
			string s = text + new string(new char[]
			{
				'/'
			}) + this.signstr;
			byte[] array = new byte[s.Length + 1];
			array[0] = 13;
			Encoding.ASCII.GetBytes(s).CopyTo(array, 1);
			this.ProtocolDataSend(array);
		}

		/// <summary>
		/// For a multicast event, Delegate.Target gives the target of the last subscriber only, so
		/// only that subscriber's type is compared.
		/// </summary>
		public bool HasExtReportListener(object parent)
		{
			return this.ExtReport != null && this.ExtReport.Target.GetType() == parent.GetType();
		}

		public bool HasIntReportListener(object parent)
		{
			return this.InterfaceReport != null && this.InterfaceReport.Target.GetType() == parent.GetType();
		}

		public bool HasUpgradeReportListener(object parent)
		{
			return this.UpgradeReport != null && this.UpgradeReport.Target.GetType() == parent.GetType();
		}

		public bool HasLogReportListener(object parent)
		{
			return this.LogReport != null && this.LogReport.Target.GetType() == parent.GetType();
		}

		public void RequestCloudStatus()
		{
			byte[] data = new byte[]
			{
				23
			};
			this.ProtocolDataSend(data);
		}
	}
}
