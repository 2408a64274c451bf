namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// A fixed-size record of bytes, such as the RS232 setup record of a serial type (12 bytes, all
	/// 0 until set).
	/// </summary>
	public class ByteCode
	{
		public const int LENGTH = 12;

		public byte[] Code;

		public ByteCode()
		{
			Code = new byte[LENGTH];
		}
	}
}
