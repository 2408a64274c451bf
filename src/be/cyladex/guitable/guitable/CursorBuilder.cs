using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// Makes a mouse cursor from a picture file, with its hot spot at the given point.
	/// </summary>
	public static class CursorBuilder
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct IconInfo
		{
			public bool fIcon;
			public int xHotspot;
			public int yHotspot;
			public IntPtr hbmMask;
			public IntPtr hbmColor;
		}

		[DllImport("user32.dll")]
		private static extern IntPtr CreateIconIndirect(ref IconInfo icon);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool GetIconInfo(IntPtr hIcon, ref IconInfo pIconInfo);

		/// <summary>
		/// The default cursor when the file cannot be read or the system makes no cursors from
		/// pictures.
		/// </summary>
		public static Cursor GetCursor(string file, int hotX, int hotY)
		{
			try
			{
				using (Bitmap bitmap = new Bitmap(file))
				{
					IconInfo info = new IconInfo();
					GetIconInfo(bitmap.GetHicon(), ref info);
					info.xHotspot = hotX;
					info.yHotspot = hotY;
					info.fIcon = false;
					return new Cursor(CreateIconIndirect(ref info));
				}
			}
			catch (Exception)
			{
				return Cursors.Default;
			}
		}
	}
}
