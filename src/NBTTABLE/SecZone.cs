namespace NBTTABLE
{
	/// <summary>
	/// A security zone of the alarm interfaces, known by its number in the table and its name.
	/// </summary>
	public class SecZone : TTObject
	{
		public SecZone(string name)
			: base(name)
		{
		}

		public SecZone Clone()
		{
			return new SecZone(Name) { mCentrale = mCentrale };
		}

		protected override TTObject CopyObject()
		{
			return Clone();
		}
	}
}
