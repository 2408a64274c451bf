using System;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Converts between the function sets of the file (TTFncSet) and those of the editors
	/// (FncSet), and brings a freshly read table up to date.
	/// </summary>
	public static class GConvertor
	{
		/// <summary>
		/// Run once on a fully read table: the clocks are recalculated against the table they now
		/// belong to.
		/// </summary>
		public static DoipTable RecalTable(DoipTable table)
		{
			if (table != null && table.clocks != null)
			{
				table.RecalculateClocks();
			}
			return table;
		}

		/// <summary>
		/// Function, load, central unit and option of a file function set, as the editors use it.
		/// </summary>
		public static FncSet ConvertToFncSet(TTFncSet ttFncSet, bool button, bool uploadZone, DoipTable table)
		{
			FncSet fncSet = new FncSet(ttFncSet.mFnc, ttFncSet.Load, ttFncSet.mCentrale);
			fncSet.SetOpt(ttFncSet.mOpt);
			fncSet.mAutoFilled = ttFncSet.mAutoFilled;
			return fncSet;
		}

		/// <summary>
		/// The file form of an editor function set. With localPosition the load is the local
		/// function address instead. A set without function has nothing to write: it throws when
		/// throwExceptionOnNoMacrosFound is set and gives an empty set otherwise.
		/// </summary>
		public static TTFncSet ConvertToTTFncSetOrLocalFunctionID(FncSet fncSet, bool localPosition, int localPositionAddress, bool pppossible, DoipTable table, bool throwExceptionOnNoMacrosFound)
		{
			if (fncSet == null || fncSet.GetFnc() == 0)
			{
				if (throwExceptionOnNoMacrosFound)
				{
					throw new ArgumentException("no function to convert");
				}
				return new TTFncSet();
			}
			short load = localPosition ? (short)localPositionAddress : (short)fncSet.GetLd();
			return new TTFncSet((byte)fncSet.GetFnc(), load, (byte)fncSet.mCen, 0, 0, (byte)fncSet.GetOpt(), fncSet.mAutoFilled);
		}
	}
}
