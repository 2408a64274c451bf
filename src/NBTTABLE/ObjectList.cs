using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace NBTTABLE
{
	/// <summary>
	/// Sorted list of table objects that tells its listeners what was added, removed or replaced,
	/// so combo boxes bound to the rooms follow the table. Only changes made through this type
	/// are announced.
	/// </summary>
	public class ObjectList<TKey, TValue> : SortedList<TKey, TValue>, INotifyCollectionChanged
		where TValue : TTObject
	{
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public ObjectList()
		{
		}

		public new void Add(TKey key, TValue value)
		{
			base.Add(key, value);
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
		}

		public new bool Remove(TKey key)
		{
			TValue old;
			if (!TryGetValue(key, out old))
			{
				return false;
			}
			base.Remove(key);
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(key, old)));
			return true;
		}

		public new void RemoveAt(int index)
		{
			Remove(Keys[index]);
		}

		public new void Clear()
		{
			base.Clear();
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public new TValue this[TKey key]
		{
			get { return base[key]; }
			set
			{
				TValue old;
				bool replaced = TryGetValue(key, out old);
				base[key] = value;
				if (replaced)
				{
					OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, old)));
				}
				else
				{
					OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
				}
			}
		}

		/// <summary>
		/// A deep copy: every object is cloned, the listeners are not taken along.
		/// </summary>
		public ObjectList<TKey, TValue> Clone()
		{
			ObjectList<TKey, TValue> copy = new ObjectList<TKey, TValue>();
			for (int i = 0; i < Count; i++)
			{
				copy.Add(Keys[i], (TValue)((ICloneable)Values[i]).Clone());
			}
			return copy;
		}

		protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			NotifyCollectionChangedEventHandler handler = CollectionChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
