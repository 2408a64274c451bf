using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Sorted list of the devices of one kind, keyed as the table keys that kind (a function
	/// number, or a device's hash code where the central unit is part of the key).
	/// </summary>
	public class TTDeviceList<TKey, TValue> : SortedList<TKey, TValue>
		where TValue : TTDevice
	{
		public TTDeviceList()
		{
		}

		/// <summary>
		/// A deep copy: the keys are kept and every device is cloned, so a dialog can edit the copy
		/// and drop it on Cancel.
		/// </summary>
		public TTDeviceList<TKey, TValue> Clone()
		{
			TTDeviceList<TKey, TValue> copy = new TTDeviceList<TKey, TValue>();
			for (int i = 0; i < Count; i++)
			{
				copy.Add(Keys[i], (TValue)Values[i].Clone());
			}
			return copy;
		}
	}
}
