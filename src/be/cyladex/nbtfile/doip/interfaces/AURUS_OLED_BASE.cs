/*
 * Adds a display timeout to an Aurus panel's option line. GetOptionLine appends the timeout after
 * the base fields with a ';'. ProcesOptionLineFromNbt lets the base read its fields first, then
 * takes the timeout from index 12 of the split fields, passing the current value to ReadInt as its
 * third argument. IsMessageTP is always true for this panel.
 */
namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// An Aurus panel with a display, which switches off after the display timeout (0: never).
	/// </summary>
	public class AURUS_OLED_BASE : AURUSInterface
	{
		private int mDisplayTimeOut;

		internal AURUS_OLED_BASE(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		public int GetDisplayTimeOut()
		{
			return mDisplayTimeOut;
		}

		public void SetDisplayTimeOut(int timeOut)
		{
			mDisplayTimeOut = timeOut;
		}

		public override bool IsMessageTP()
		{
			return true;
		}

		protected override string GetOptionLine()
		{
			return base.GetOptionLine() + ";" + mDisplayTimeOut;
		}

		protected override void ProcesOptionLineFromNbt(string[] sets, int version, bool fixAudioZoneLoad = false)
		{
			base.ProcesOptionLineFromNbt(sets, version, fixAudioZoneLoad);
			mDisplayTimeOut = ReadInt(sets, 12, mDisplayTimeOut);
		}
	}
}
