using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtbase.usercontrols
{
	/// <summary>
	/// A combo box of CmbObject items, selected and read by their key (CmbObject.Index) rather
	/// than by their position.
	/// </summary>
	public class TTComboBox : ComboBox
	{
		public void AddItem(CmbObject item)
		{
			Items.Add(item);
		}

		public void AddItem(int key, string text)
		{
			Items.Add(new CmbObject(key, text));
		}

		public virtual void ClearItems()
		{
			Items.Clear();
		}

		[Browsable(false)]
		public int ItemCount
		{
			get
			{
				return Items.Count;
			}
		}

		/// <summary>
		/// The selected item, or null.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new CmbObject SelectedItem
		{
			get
			{
				return base.SelectedItem as CmbObject;
			}
			set
			{
				base.SelectedItem = value;
			}
		}

		/// <summary>
		/// The Index of the selected CmbObject, -1 when nothing is selected. Setting it selects the
		/// first item with that Index, or nothing when no item has it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedKey
		{
			get
			{
				CmbObject item = SelectedItem;
				return item == null ? -1 : item.Index;
			}
			set
			{
				SelectedIndex = IndexOfKey(value);
			}
		}

		private int IndexOfKey(int key)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				CmbObject item = Items[i] as CmbObject;
				if (item != null && item.Index == key)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
