using System.ComponentModel;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// A checkable list item: a text, the value it stands for and whether it is checked. Bound
	/// lists hear of a change of Checked.
	/// </summary>
	public class CheckBoxObject : INotifyPropertyChanged
	{
		private string mText;
		private object mValue;
		private bool mChecked;

		public event PropertyChangedEventHandler PropertyChanged;

		public CheckBoxObject(string text, object value, bool isChecked)
		{
			mText = text;
			mValue = value;
			mChecked = isChecked;
		}

		public string Text
		{
			get
			{
				return mText;
			}
		}

		public object Value
		{
			get
			{
				return mValue;
			}
		}

		public bool Checked
		{
			get
			{
				return mChecked;
			}
			set
			{
				if (mChecked != value)
				{
					mChecked = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("Checked"));
					}
				}
			}
		}

		public override string ToString()
		{
			return mText;
		}
	}
}
