/*
 * Acts as the central unit on a loopback TCP link. Frame builds frames and ReadFrame checks them
 * in the byte layout used by Tds_Port and PacketFrame. One test takes a Tds_Port through the
 * timestamp handshake to a FunctionSet frame, and the other feeds PacketFrame a good and a
 * corrupted frame.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using be.cyladex.communication.events;
using be.cyladex.communication.socket;
using Protocol.Frames;
using Xunit;

namespace Belvevik.Tests
{
	public class LinkTests
	{
		// A frame as the central unit sends it: STX, length, the command and payload, checksum.
		internal static byte[] Frame(byte command, byte[] payload, byte crypt = 0)
		{
			// The length byte counts itself, the command, the payload and the checksum, so it is
			// payload + 3. For command 7 and payload {1}, the length is 4 and the frame is 2, 4,
			// 7, 1, 14.
			var frame = new List<byte> { 2, (byte)(payload.Length + 3), command };
			frame.AddRange(payload);
			// The checksum is the low byte of the sum of STX, length, command and payload, taken
			// before encryption.
			int sum = 0;
			foreach (byte b in frame)
			{
				sum += b;
			}
			frame.Add((byte)sum);
			// STX and length stay in clear, and everything from the command on is XORed. With
			// crypt 0 the frame is unchanged.
			for (int i = 2; i < frame.Count; i++)
			{
				frame[i] ^= crypt;
			}
			return frame.ToArray();
		}

		// Reads one frame that Tds_Port sent and takes its encryption off.
		internal static byte[] ReadFrame(NetworkStream stream, byte crypt)
		{
			int stx = stream.ReadByte();
			Assert.Equal(2, stx);
			int length = stream.ReadByte();
			// The length byte counts itself, so length - 1 bytes remain: command, payload and
			// checksum.
			var rest = new byte[length - 1];
			int read = 0;
			while (read < rest.Length)
			{
				read += stream.Read(rest, read, rest.Length - read);
			}
			// Rebuilds the sender's sum from STX (2), the length and each decrypted byte except
			// the checksum.
			int sum = 2 + length;
			for (int i = 0; i < rest.Length - 1; i++)
			{
				rest[i] ^= crypt;
				sum += rest[i];
			}
			Assert.Equal((byte)sum, (byte)(rest[rest.Length - 1] ^ crypt));
			return rest;
		}

		internal static void Send(NetworkStream stream, byte[] frame)
		{
			stream.Write(frame, 0, frame.Length);
		}

		[Fact]
		public void TdsPortAnswersTheTimestampAndSendsAFunctionSet()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			var tds = new Tds_Port("127.0.0.1", port, "1234", true);
			tds.signstr = "sig";
			Assert.True(tds.Connect());
			using (TcpClient unit = listener.AcceptTcpClient())
			{
				NetworkStream stream = unit.GetStream();
				stream.ReadTimeout = 5000;
				byte[] stamp = { 0, 0, 1, 7 };
				// The key is the XOR of the four timestamp bytes: 0 ^ 0 ^ 1 ^ 7 = 6.
				byte crypt = (byte)(stamp[0] ^ stamp[1] ^ stamp[2] ^ stamp[3]);
				// The timestamp frame goes out unencrypted, and Tds_Port encrypts its replies with
				// the key derived from it.
				Send(stream, Frame((byte)FrameCommand.SERVER_TIMESTAMP, stamp));

				byte[] handshake = ReadFrame(stream, crypt);
				Assert.Equal(13, handshake[0]);
				// The text between command and checksum carries the serial "1234" and the signstr
				// "sig" given to Tds_Port.
				Assert.Equal("HS1.21aSerialNumber1234/0//sig", Encoding.ASCII.GetString(handshake, 1, handshake.Length - 2));

				Send(stream, Frame((byte)FrameCommand.KEEP_ALIVE_REPLY, new byte[0]));
				// Waits up to about a second for the keep-alive reply to set mActivated before the
				// function set is sent.
				for (int i = 0; i < 50 && !tds.mActivated; i++)
				{
					Thread.Sleep(20);
				}
				Assert.Equal(0, tds.FunctionSet(1, 4, 300, 1));
				byte[] set = ReadFrame(stream, crypt);
				// 300 is written low byte first as 44, 1 (256 + 44). The 7 is the command byte.
				Assert.Equal(new byte[] { 7, 1, 4, 1, 44, 1 }, new ArraySegment<byte>(set, 0, 6));
				// Seven bytes: the six checked above plus the checksum.
				Assert.Equal(7, set.Length);
			}
			tds.Close();
			listener.Stop();
		}

		[Fact]
		public void PacketFrameRefusesABadChecksum()
		{
			byte[] good = Frame((byte)FrameCommand.LOG_BUFFER, new byte[] { 1, 2, 0, 5, 0, 99 });
			var frame = new PacketFrame();
			foreach (byte b in good)
			{
				frame.AddByte(b);
			}
			Assert.True(frame.IsComplete() && frame.ExceedsDeclaredLength());
			Assert.True(frame.IsChecksumValid());
			Assert.Equal(FrameCommand.LOG_BUFFER, frame.GetCommand());

			var bad = new PacketFrame();
			// Raising the checksum byte by one breaks the sum, and nothing else changes.
			good[good.Length - 1]++;
			foreach (byte b in good)
			{
				bad.AddByte(b);
			}
			Assert.False(bad.IsChecksumValid());
		}
	}
}
