// Stand-in for the file helper class that UcDaliAddressing uses to open its USB DALI
// interface. It opens the device file of stubs/lib/UsbHid/DaliAdapter.cs through the runtime's
// own file calls, so the program's FileStream can read and write it.
using System;
using System.IO;
using Microsoft.Win32.SafeHandles;
using UsbHid;

namespace UsbFileIo
{
	public class FileIo
	{
		private const uint GENERIC_READ = 0x80000000;
		private const uint GENERIC_WRITE = 0x40000000;

		/// <summary>
		/// Opens a device path for the access asked (none: for its attributes only); an invalid
		/// handle for a path that is no device here.
		/// </summary>
		public static SafeFileHandle CreateFile(string fileName, uint desiredAccess, int shareMode, IntPtr securityAttributes, int creationDisposition, int flagsAndAttributes, int templateFile)
		{
			DaliAdapter adapter = DaliAdapter.Instance;
			if (adapter == null || fileName != adapter.DevicePath)
			{
				return new SafeFileHandle(new IntPtr(-1), true);
			}
			FileAccess access = FileAccess.Read;
			if ((desiredAccess & GENERIC_WRITE) != 0)
			{
				access = (desiredAccess & GENERIC_READ) != 0 ? FileAccess.ReadWrite : FileAccess.Write;
			}
			try
			{
				FileStream stream = new FileStream(fileName, FileMode.Open, access, FileShare.ReadWrite);
				// The handle goes to the caller, who closes it; the stream that opened it lets go.
				SafeFileHandle handle = new SafeFileHandle(stream.SafeFileHandle.DangerousGetHandle(), true);
				stream.SafeFileHandle.SetHandleAsInvalid();
				GC.SuppressFinalize(stream);
				return handle;
			}
			catch (IOException)
			{
				return new SafeFileHandle(new IntPtr(-1), true);
			}
			catch (UnauthorizedAccessException)
			{
				return new SafeFileHandle(new IntPtr(-1), true);
			}
		}
	}
}
