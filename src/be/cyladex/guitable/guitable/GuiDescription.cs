namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The screen of a GUI: its size in pixels and its major type.
	/// </summary>
	public class GuiDescription
	{
		public int mWidth = 800;
		public int mHeight = 480;
		private int mMaiorType;

		public int GetMaiorType()
		{
			return mMaiorType;
		}

		public void SetMaiorType(int maiorType)
		{
			mMaiorType = maiorType;
		}

		public GuiDescription Clone()
		{
			return (GuiDescription)MemberwiseClone();
		}
	}
}
