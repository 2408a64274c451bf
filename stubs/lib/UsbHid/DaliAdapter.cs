// Stand-in for the USB-HID DALI interface and the DALI lamps behind it, which UcDaliAddressing
// drives through Hid, DeviceManagement and FileIo: a device that can't be had here.
// The interface shows itself as a device file, a pseudo-terminal in raw mode (Linux), so the
// program's own FileStream writes and reads its reports. Each output report is report ID 0, then
// the two bytes of a DALI forward frame; for each query frame the interface sends an input report
// of report ID 0, a status (1 no answer, 2 answer, 3 answers of several lamps at once) and the
// answer byte. The lamps are kept in memory: each has a random 24-bit address and answers the
// DALI commands that UcDaliAddressing sends (initialise, randomise, search address, compare,
// withdraw, program short address, DTR, group removal, levels and the queries of type,
// version and presence).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace UsbHid
{
	internal sealed class DaliAdapter
	{
		internal const ushort VENDOR_ID = 1228;
		internal const ushort PRODUCT_ID = 2050;
		internal const short REPORT_LENGTH = 3;

		private const byte NO_SHORT_ADDRESS = 0xFF;
		private const byte STATUS_NO_ANSWER = 1;
		private const byte STATUS_ANSWER = 2;
		private const byte STATUS_COLLISION = 3;

		private static readonly object sLock = new object();
		private static DaliAdapter sInstance;
		private static bool sTried;

		private readonly int mMaster;
		private readonly int mSlave;
		private readonly List<DaliLamp> mLamps = new List<DaliLamp>();
		private readonly Random mRandom = new Random();
		private uint mSearchAddress = 0xFFFFFF;

		internal readonly string DevicePath;

		/// <summary>
		/// The one interface of this machine, made on first use; null where no pseudo-terminal
		/// can be opened.
		/// </summary>
		internal static DaliAdapter Instance
		{
			get
			{
				lock (sLock)
				{
					if (!sTried)
					{
						sTried = true;
						try
						{
							sInstance = new DaliAdapter();
						}
						catch (Exception)
						{
							sInstance = null;
						}
					}
					return sInstance;
				}
			}
		}

		private DaliAdapter()
		{
			mMaster = posix_openpt(O_RDWR | O_NOCTTY);
			if (mMaster < 0 || grantpt(mMaster) != 0 || unlockpt(mMaster) != 0)
			{
				throw new InvalidOperationException("no pseudo-terminal");
			}
			byte[] termios = new byte[256];
			tcgetattr(mMaster, termios);
			cfmakeraw(termios);
			tcsetattr(mMaster, 0, termios);
			DevicePath = Marshal.PtrToStringAnsi(ptsname(mMaster));
			// A slave end held open keeps the master readable while the program has the device
			// closed.
			mSlave = open(DevicePath, O_RDWR | O_NOCTTY);

			// Four lamps: one was given short address 5 before, the others have none yet.
			mLamps.Add(new DaliLamp(NextRandom(), 5, 6));
			mLamps.Add(new DaliLamp(NextRandom(), NO_SHORT_ADDRESS, 6));
			mLamps.Add(new DaliLamp(NextRandom(), NO_SHORT_ADDRESS, 0));
			mLamps.Add(new DaliLamp(NextRandom(), NO_SHORT_ADDRESS, 8));

			Thread thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Name = "DALI interface stand-in";
			thread.Start();
		}

		/// <summary>
		/// True when the handle is open on this interface's device file.
		/// </summary>
		internal bool Owns(Microsoft.Win32.SafeHandles.SafeFileHandle handle)
		{
			if (handle == null || handle.IsInvalid || handle.IsClosed)
			{
				return false;
			}
			IntPtr name = ttyname((int)handle.DangerousGetHandle());
			return name != IntPtr.Zero && Marshal.PtrToStringAnsi(name) == DevicePath;
		}

		private uint NextRandom()
		{
			return (uint)mRandom.Next(0x1000000);
		}

		private void Run()
		{
			byte[] buffer = new byte[64];
			List<byte> report = new List<byte>();
			while (true)
			{
				int count = (int)read(mMaster, buffer, (IntPtr)buffer.Length);
				if (count <= 0)
				{
					Thread.Sleep(20);
					continue;
				}
				for (int i = 0; i < count; i++)
				{
					report.Add(buffer[i]);
					if (report.Count == REPORT_LENGTH)
					{
						byte[] answer;
						lock (mLamps)
						{
							answer = Frame(report[1], report[2]);
						}
						report.Clear();
						if (answer != null)
						{
							write(mMaster, answer, (IntPtr)answer.Length);
						}
					}
				}
			}
		}

		/// <summary>
		/// Carries out one forward frame on the lamps. Returns the input report for a query
		/// frame, null for any other.
		/// </summary>
		private byte[] Frame(byte address, byte data)
		{
			if (address >= 0xA1 && address <= 0xCB && (address & 1) == 1)
			{
				return Special(address, data);
			}
			List<DaliLamp> targets = Targets(address);
			if ((address & 1) == 0)
			{
				// Direct arc power: the second byte is the level, 0xFF leaves it.
				foreach (DaliLamp lamp in targets)
				{
					if (data != 0xFF)
					{
						lamp.Level = data;
					}
				}
				return null;
			}
			bool query = (data >= 144 && data <= 223) || data == 255;
			List<byte> answers = new List<byte>();
			foreach (DaliLamp lamp in targets)
			{
				int answer = Command(lamp, data);
				if (answer >= 0)
				{
					answers.Add((byte)answer);
				}
			}
			return query ? Answer(answers) : null;
		}

		/// <summary>
		/// Broadcast (0xFE, 0xFF), a group (100GGGGx) or a short address (0AAAAAAx).
		/// </summary>
		private List<DaliLamp> Targets(byte address)
		{
			List<DaliLamp> targets = new List<DaliLamp>();
			foreach (DaliLamp lamp in mLamps)
			{
				if (address >= 0xFE
					|| ((address & 0x80) == 0 && lamp.ShortAddress == (address >> 1))
					|| ((address & 0xE0) == 0x80 && (lamp.Groups & (1 << ((address >> 1) & 0x0F))) != 0))
				{
					targets.Add(lamp);
				}
			}
			return targets;
		}

		/// <summary>
		/// An addressed command on one lamp; returns its answer, or -1 for none.
		/// </summary>
		private int Command(DaliLamp lamp, byte command)
		{
			if (command >= 96 && command <= 111)
			{
				lamp.Groups |= (ushort)(1 << (command - 96));
			}
			else if (command >= 112 && command <= 127)
			{
				lamp.Groups &= (ushort)~(1 << (command - 112));
			}
			switch (command)
			{
				case 46: lamp.FadeTime = (byte)(lamp.Dtr & 0x0F); break;
				case 128: lamp.ShortAddress = lamp.Dtr == 0xFF ? NO_SHORT_ADDRESS : (byte)((lamp.Dtr >> 1) & 0x3F); break;
				case 145: return 0xFF;
				case 151: return lamp.Version;
				case 153: return lamp.DeviceType;
			}
			return -1;
		}

		/// <summary>
		/// The special commands, sent to every lamp; the ones of the addressing search act only on
		/// lamps in the initialise state.
		/// </summary>
		private byte[] Special(byte command, byte data)
		{
			List<byte> answers = new List<byte>();
			foreach (DaliLamp lamp in mLamps)
			{
				bool selected = lamp.Initialised && lamp.RandomAddress == mSearchAddress;
				switch (command)
				{
					case 0xA1:
						lamp.Initialised = false;
						lamp.Withdrawn = false;
						break;
					case 0xA3:
						lamp.Dtr = data;
						break;
					case 0xA5:
						if (data == 0 || (data == 0xFF && lamp.ShortAddress == NO_SHORT_ADDRESS)
							|| ((data & 0x81) == 1 && lamp.ShortAddress == ((data >> 1) & 0x3F)))
						{
							lamp.Initialised = true;
							lamp.Withdrawn = false;
						}
						break;
					case 0xA7:
						if (lamp.Initialised)
						{
							lamp.RandomAddress = NextRandom();
						}
						break;
					case 0xA9:
						if (lamp.Initialised && !lamp.Withdrawn && lamp.RandomAddress <= mSearchAddress)
						{
							answers.Add(0xFF);
						}
						break;
					case 0xAB:
						if (selected)
						{
							lamp.Withdrawn = true;
						}
						break;
					case 0xB7:
						if (selected)
						{
							lamp.ShortAddress = data == 0xFF ? NO_SHORT_ADDRESS : (byte)((data >> 1) & 0x3F);
						}
						break;
					case 0xBB:
						if (selected)
						{
							answers.Add(lamp.ShortAddress == NO_SHORT_ADDRESS ? (byte)0xFF : (byte)((lamp.ShortAddress << 1) | 1));
						}
						break;
				}
			}
			switch (command)
			{
				case 0xB1:
					mSearchAddress = (mSearchAddress & 0x00FFFF) | ((uint)data << 16);
					break;
				case 0xB3:
					mSearchAddress = (mSearchAddress & 0xFF00FF) | ((uint)data << 8);
					break;
				case 0xB5:
					mSearchAddress = (mSearchAddress & 0xFFFF00) | data;
					break;
				case 0xA9:
				case 0xBB:
					return Answer(answers);
			}
			return null;
		}

		private static byte[] Answer(List<byte> answers)
		{
			if (answers.Count == 0)
			{
				return new byte[] { 0, STATUS_NO_ANSWER, 0 };
			}
			return new byte[] { 0, answers.Count == 1 ? STATUS_ANSWER : STATUS_COLLISION, answers[0] };
		}

		private sealed class DaliLamp
		{
			internal uint RandomAddress;
			internal byte ShortAddress;
			internal readonly byte DeviceType;
			internal readonly byte Version = 1;
			internal ushort Groups;
			internal byte Level = 254;
			internal byte FadeTime;
			internal byte Dtr;
			internal bool Initialised;
			internal bool Withdrawn;

			internal DaliLamp(uint randomAddress, byte shortAddress, byte deviceType)
			{
				RandomAddress = randomAddress;
				ShortAddress = shortAddress;
				DeviceType = deviceType;
			}
		}

		private const int O_RDWR = 2;
		private const int O_NOCTTY = 0x100;

		[DllImport("libc", SetLastError = true)]
		private static extern int posix_openpt(int flags);

		[DllImport("libc", SetLastError = true)]
		private static extern int grantpt(int fd);

		[DllImport("libc", SetLastError = true)]
		private static extern int unlockpt(int fd);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr ptsname(int fd);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr ttyname(int fd);

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string path, int flags);

		[DllImport("libc", SetLastError = true)]
		private static extern int tcgetattr(int fd, byte[] termios);

		[DllImport("libc", SetLastError = true)]
		private static extern int tcsetattr(int fd, int action, byte[] termios);

		[DllImport("libc")]
		private static extern void cfmakeraw(byte[] termios);

		[DllImport("libc", SetLastError = true)]
		internal static extern int tcflush(int fd, int queue);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
	}
}
