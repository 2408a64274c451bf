using System.Collections.Generic;
using System.ComponentModel;

namespace be.cyladex.dalitable.dalitable
{
	/// <summary>
	/// One dimmer output of a DALI table: a single ballast, or a group of ballasts that dim
	/// together.
	/// </summary>
	public class DaliDimmer
	{
		internal List<int> mBallasts = new List<int>();
		internal bool mGroup;

		public DaliDimmer()
		{
		}

		public DaliDimmer(int ballast)
		{
			mBallasts.Add(ballast);
		}

		public bool isGroup()
		{
			return mGroup;
		}

		/// <summary>
		/// The first ballast, or -1 when the dimmer has none.
		/// </summary>
		public int GetBallastAddress()
		{
			return mBallasts.Count > 0 ? mBallasts[0] : -1;
		}

		public List<int> GetBallastAddresses()
		{
			List<int> ballasts = new List<int>(mBallasts);
			ballasts.Sort();
			return ballasts;
		}

		/// <summary>
		/// The status bytes the central unit reports hold one byte per ballast of this dimmer, in
		/// the order of its ballast addresses.
		/// </summary>
		public BindingList<BallastErrorDescription> GetBallastErrors(byte[] errors)
		{
			BindingList<BallastErrorDescription> list = new BindingList<BallastErrorDescription>();
			List<int> ballasts = GetBallastAddresses();
			for (int i = 0; i < ballasts.Count && errors != null && i < errors.Length; i++)
			{
				list.Add(new BallastErrorDescription(ballasts[i], errors[i]));
			}
			return list;
		}

		public DaliDimmer Clone()
		{
			DaliDimmer clone = new DaliDimmer();
			clone.mBallasts.AddRange(mBallasts);
			clone.mGroup = mGroup;
			return clone;
		}
	}
}
