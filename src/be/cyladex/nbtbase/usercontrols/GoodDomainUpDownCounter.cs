using System;
using System.Windows.Forms;

namespace be.cyladex.nbtbase.usercontrols
{
	/// <summary>
	/// A DomainUpDown for a list that counts upwards: Up goes to the next item and Down to the one
	/// before, where a DomainUpDown goes the other way. SelectedIndexChanged tells a binding of
	/// SelectedIndex that the selection changed.
	/// </summary>
	public class GoodDomainUpDownCounter : DomainUpDown
	{
		public event EventHandler SelectedIndexChanged;

		public GoodDomainUpDownCounter()
		{
			SelectedItemChanged += (sender, e) =>
			{
				if (SelectedIndexChanged != null)
				{
					SelectedIndexChanged(this, e);
				}
			};
		}

		public override void UpButton()
		{
			base.DownButton();
		}

		public override void DownButton()
		{
			base.UpButton();
		}
	}
}
