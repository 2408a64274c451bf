using be.cyladex.aurustft.table;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.screentables;

namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// An Aurus touch screen: the screen table, built from the table's rooms and functions, holds
	/// what its pages show.
	/// </summary>
	public class AURUS_TFT_Interface : AURUSInterface
	{
		private int mDisplayTimeOut;
		private TftTable mScreenTable;

		internal AURUS_TFT_Interface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		/// <summary>
		/// The screen table as last built, null before the first build.
		/// </summary>
		public IScreenTable GetScreenTable()
		{
			return mScreenTable;
		}

		/// <summary>
		/// Builds the screen table again from the table, making it on first use.
		/// </summary>
		public IScreenTable GetScreenTable(DoipTable table)
		{
			if (mScreenTable == null)
				mScreenTable = new TftTable();
			new ScreenBuilder(table).CheckScreenTable(mScreenTable);
			return mScreenTable;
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

		/// <summary>
		/// The copy builds its own screen table.
		/// </summary>
		public override object Clone()
		{
			AURUS_TFT_Interface copy = (AURUS_TFT_Interface)base.Clone();
			copy.mScreenTable = null;
			return copy;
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
