using System.Globalization;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// An item of a DomainUpDown: a sensor value and the text shown for it. The type is the
	/// sensor type of the value (1, 6, 101, 104, 105, 106: temperature; 2: percent; others: a plain
	/// number), which gives the unit when the text is made from the value.
	/// </summary>
	public class DudObject
	{
		private float mValue;
		private int mType;
		private string mText;

		/// <summary>
		/// The text is the bare value.
		/// </summary>
		public DudObject(float value, int type)
			: this(value, type, false)
		{
		}

		/// <summary>
		/// The text is the value, followed by the unit of the type when showUnit is set.
		/// </summary>
		public DudObject(float value, int type, bool showUnit)
		{
			mValue = value;
			mType = type;
			mText = MakeText(value, type, showUnit);
		}

		/// <summary>
		/// The text is given (a value already scaled to its own unit).
		/// </summary>
		public DudObject(float value, int type, string text)
		{
			mValue = value;
			mType = type;
			mText = text;
		}

		/// <summary>
		/// The value the item stands for.
		/// </summary>
		public float GetFloatIndex()
		{
			return mValue;
		}

		public override string ToString()
		{
			return mText;
		}

		private static string MakeText(float value, int type, bool showUnit)
		{
			if (!showUnit)
			{
				return value.ToString(CultureInfo.InvariantCulture);
			}
			switch (type)
			{
				case 1:
				case 6:
				case 101:
				case 104:
				case 105:
				case 106:
					// One decimal and a point, as the temperature fields parse it back.
					return value.ToString("0.0", CultureInfo.InvariantCulture) + "°C";
				case 2:
					return value.ToString(CultureInfo.InvariantCulture) + "%";
				default:
					return value.ToString(CultureInfo.InvariantCulture);
			}
		}
	}
}
