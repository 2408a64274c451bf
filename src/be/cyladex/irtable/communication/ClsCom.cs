using System;
using System.Collections.Generic;
using System.IO.Ports;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.irtable.communication
{
	public delegate void CommunicationInProgress_Handler ();

	/// <summary>
	/// The serial link to the IR flasher. A command goes out as its ComCmd byte followed by its
	/// data; the flasher answers OK or Error. To record, it answers OK when it is ready and then
	/// sends the recorded code, which ends with 255.
	/// </summary>
	public class ClsCom
	{
		private const int REPLY_TIMEOUT = 2000;
		private const int RECORD_TIMEOUT = 15000;
		private const int MAX_CODE_LENGTH = 253;
		private const byte END_OF_CODE = 255;

		public SerialPort ComLib;
		private bool mBusy;

		public event ReadyToRecordCode_Handler ReadyToRecordCode;
		public event CommunicationInProgress_Handler CommunicationInProgress;

		public ClsCom()
		{
			ComLib = new SerialPort();
			ComLib.DataBits = 8;
			ComLib.Parity = Parity.None;
			ComLib.StopBits = StopBits.One;
		}

		public bool PortOK
		{
			get { return ComLib.IsOpen; }
		}

		/// <summary>
		/// Opens the port if it is closed; a port that cannot be opened leaves PortOK false.
		/// </summary>
		public void ensureOpen()
		{
			try
			{
				if (!ComLib.IsOpen)
				{
					ComLib.Open();
				}
			}
			catch (Exception)
			{
			}
		}

		public void Close()
		{
			try
			{
				if (ComLib.IsOpen)
				{
					ComLib.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Tells the flasher to stop what it is doing (a recording that waits for a code).
		/// </summary>
		public void StopInt()
		{
			try
			{
				if (ComLib.IsOpen)
				{
					ComLib.Write(new byte[] { (byte)ComCmd.Stop }, 0, 1);
				}
			}
			catch (Exception)
			{
			}
			mBusy = false;
		}

		/// <summary>
		/// Records one code on the given carrier. Gives the flasher's answer: the OK byte, then the
		/// code up to and with the closing 255.
		/// </summary>
		public byte[] RecordCode(CarrierType carrier)
		{
			StartCommunication();
			try
			{
				Send(ComCmd.Record, new byte[] { (byte)carrier });
				List<byte> answer = new List<byte>() { ReadReply() };
				if (ReadyToRecordCode != null)
				{
					ReadyToRecordCode();
				}
				byte b;
				do
				{
					b = ReadByte(RECORD_TIMEOUT);
					answer.Add(b);
				}
				while (b != END_OF_CODE);
				return answer.ToArray();
			}
			finally
			{
				mBusy = false;
			}
		}

		/// <summary>
		/// Has the flasher at address send a code on the given carrier.
		/// </summary>
		public void TestCode(byte address, CarrierType carrier, byte[] code)
		{
			if (code == null || code.Length > MAX_CODE_LENGTH)
			{
				throw new CodeTooLongException();
			}
			StartCommunication();
			try
			{
				byte[] data = new byte[code.Length + 3];
				data[0] = address;
				data[1] = (byte)carrier;
				data[2] = (byte)code.Length;
				code.CopyTo(data, 3);
				Send(ComCmd.Test, data);
				ReadReply();
			}
			finally
			{
				mBusy = false;
			}
		}

		private void StartCommunication()
		{
			if (mBusy)
			{
				if (CommunicationInProgress != null)
				{
					CommunicationInProgress();
				}
				throw new ComException();
			}
			mBusy = true;
		}

		private void Send(ComCmd command, byte[] data)
		{
			ComLib.DiscardInBuffer();
			byte[] message = new byte[data.Length + 1];
			message[0] = (byte)command;
			data.CopyTo(message, 1);
			ComLib.Write(message, 0, message.Length);
		}

		/// <summary>
		/// OK gives its byte; Error throws ComException, and any other answer means that no flasher
		/// is listening (NoAVInterfaceException).
		/// </summary>
		private byte ReadReply()
		{
			byte reply = ReadByte(REPLY_TIMEOUT);
			if (reply == (byte)ComCmd.Error)
			{
				throw new ComException();
			}
			if (reply != (byte)ComCmd.OK)
			{
				throw new NoAVInterfaceException();
			}
			return reply;
		}

		private byte ReadByte(int timeout)
		{
			ComLib.ReadTimeout = timeout;
			try
			{
				return (byte)ComLib.ReadByte();
			}
			catch (TimeoutException)
			{
				throw new ComTimeOutException();
			}
		}
	}
}
