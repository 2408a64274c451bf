namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// A proximity card of the card system: its number and owner name, and the reader (255 is
	/// any reader) and input on which it is learnt, with the central unit and bus of that reader.
	/// Two cards are the same card when their number and reader match.
	/// </summary>
	public class TTCard
	{
		public const byte ANY_READER = 255;

		public string Name;
		public uint mNumber;
		public byte Reader = ANY_READER;
		public byte Input;
		public byte mCentrale;
		public byte mBus;

		public TTCard(string name, uint number)
		{
			Name = name;
			mNumber = number;
		}

		public override bool Equals(object obj)
		{
			TTCard other = obj as TTCard;
			return other != null && other.mNumber == mNumber && other.Reader == Reader;
		}

		public override int GetHashCode()
		{
			return (int)mNumber ^ (Reader << 24);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
