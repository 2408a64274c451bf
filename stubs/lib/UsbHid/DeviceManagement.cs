// Stand-in for the device management helper class that UcDaliAddressing uses to list the
// HID devices and to follow their arrival and removal. The only HID device here is the DALI
// interface of stubs/lib/UsbHid/DaliAdapter.cs; nothing here plugs or unplugs it.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using UsbHid;

namespace UsbDeviceManagement
{
	public class DeviceManagement
	{
		/// <summary>
		/// Puts the device paths of the class's devices in the array, from index 0; false when
		/// there is none.
		/// </summary>
		public bool FindDeviceFromGuid(Guid classGuid, ref string[] devicePathName)
		{
			DaliAdapter adapter = DaliAdapter.Instance;
			if (classGuid != Hid.HidGuid || adapter == null || devicePathName.Length == 0)
			{
				return false;
			}
			devicePathName[0] = adapter.DevicePath;
			return true;
		}

		/// <summary>
		/// Registers the window for the arrival and removal messages of the device; the handle
		/// that identifies the registration is the window's.
		/// </summary>
		public bool RegisterForDeviceNotifications(string devicePathName, IntPtr formHandle, Guid classGuid, ref IntPtr deviceNotificationHandle)
		{
			DaliAdapter adapter = DaliAdapter.Instance;
			if (adapter == null || devicePathName != adapter.DevicePath || formHandle == IntPtr.Zero)
			{
				return false;
			}
			deviceNotificationHandle = formHandle;
			return true;
		}

		/// <summary>
		/// True when a device-change message names the device at the path: its lParam points at
		/// a device-interface broadcast (size, type 5, reserved, class GUID, then the name).
		/// </summary>
		public bool DeviceNameMatch(Message m, string devicePathName)
		{
			if (m.LParam == IntPtr.Zero || Marshal.ReadInt32(m.LParam, 4) != 5)
			{
				return false;
			}
			string name = Marshal.PtrToStringUni(IntPtr.Add(m.LParam, 28));
			return string.Equals(name, devicePathName, StringComparison.OrdinalIgnoreCase);
		}
	}
}
