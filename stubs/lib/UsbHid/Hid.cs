// Stand-in for the HID helper class that UcDaliAddressing uses to find and query its USB
// DALI interface: the HID class GUID, the device's attributes and report sizes, its input report
// queue. The only HID device here is the interface of DaliAdapter.cs (see there).
using System;
using Microsoft.Win32.SafeHandles;

namespace UsbHid
{
	public class Hid
	{
		/// <summary>
		/// The device interface class of HID devices.
		/// </summary>
		internal static readonly Guid HidGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");

		public HidAttributes DeviceAttributes;
		public HidCapabilities Capabilities;

		public static void HidD_GetHidGuid(ref Guid hidGuid)
		{
			hidGuid = HidGuid;
		}

		/// <summary>
		/// Fills the vendor, product and version of the device that the handle is open on; false
		/// for a handle on anything else.
		/// </summary>
		public static bool HidD_GetAttributes(SafeFileHandle handle, ref HidAttributes attributes)
		{
			DaliAdapter adapter = DaliAdapter.Instance;
			if (adapter == null || !adapter.Owns(handle))
			{
				return false;
			}
			attributes.VendorID = DaliAdapter.VENDOR_ID;
			attributes.ProductID = DaliAdapter.PRODUCT_ID;
			attributes.VersionNumber = 0x0100;
			return true;
		}

		/// <summary>
		/// The report sizes of the device, report ID included; all zero for a handle on anything
		/// else.
		/// </summary>
		public HidCapabilities GetDeviceCapabilities(SafeFileHandle handle)
		{
			HidCapabilities capabilities = new HidCapabilities();
			DaliAdapter adapter = DaliAdapter.Instance;
			if (adapter != null && adapter.Owns(handle))
			{
				capabilities.UsagePage = 0xFF00;
				capabilities.Usage = 0x0001;
				capabilities.InputReportByteLength = DaliAdapter.REPORT_LENGTH;
				capabilities.OutputReportByteLength = DaliAdapter.REPORT_LENGTH;
			}
			return capabilities;
		}

		public string GetHidUsage(HidCapabilities capabilities)
		{
			return "Usage page " + capabilities.UsagePage.ToString("X4") + ", usage " + capabilities.Usage.ToString("X4");
		}

		public bool GetNumberOfInputBuffers(SafeFileHandle handle, ref int numberOfInputBuffers)
		{
			DaliAdapter adapter = DaliAdapter.Instance;
			if (adapter == null || !adapter.Owns(handle))
			{
				return false;
			}
			// The device file queues what it is sent, one report after the other.
			numberOfInputBuffers = 32;
			return true;
		}

		/// <summary>
		/// Drops the input reports that the device sent and nobody read yet.
		/// </summary>
		public bool FlushQueue(SafeFileHandle handle)
		{
			DaliAdapter adapter = DaliAdapter.Instance;
			return adapter != null && adapter.Owns(handle) && DaliAdapter.tcflush((int)handle.DangerousGetHandle(), 0) == 0;
		}
	}

	public struct HidAttributes
	{
		public int Size;
		public ushort VendorID;
		public ushort ProductID;
		public ushort VersionNumber;
	}

	public struct HidCapabilities
	{
		public ushort Usage;
		public ushort UsagePage;
		public short InputReportByteLength;
		public short OutputReportByteLength;
	}
}
