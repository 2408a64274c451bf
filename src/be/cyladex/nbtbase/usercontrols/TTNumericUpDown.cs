using System.Windows.Forms;

namespace be.cyladex.nbtbase.usercontrols
{
	/// <summary>
	/// A NumericUpDown that shows a unit after its value ("1.5 V"). A typed value may leave the
	/// unit out.
	/// </summary>
	public class TTNumericUpDown : NumericUpDown
	{
		private string mUnit = "";

		public string Unit
		{
			get
			{
				return mUnit;
			}
			set
			{
				mUnit = value ?? "";
				UpdateEditText();
			}
		}

		protected override void ValidateEditText()
		{
			RemoveTypedUnit();
			base.ValidateEditText();
		}

		protected override void UpdateEditText()
		{
			RemoveTypedUnit();
			base.UpdateEditText();
			if (mUnit.Length > 0 && Text.Length > 0 && !Text.EndsWith(mUnit))
			{
				ChangingText = true;
				Text = Text + " " + mUnit;
			}
		}

		/// <summary>
		/// Takes the unit off a typed text before the base class parses it.
		/// </summary>
		private void RemoveTypedUnit()
		{
			if (UserEdit && mUnit.Length > 0 && Text.EndsWith(mUnit))
			{
				ChangingText = true;
				Text = Text.Substring(0, Text.Length - mUnit.Length).Trim();
				UserEdit = true;
			}
		}
	}
}
