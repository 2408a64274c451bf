using System.Collections.Generic;

namespace be.cyladex.dalitable.dalitable
{
	/// <summary>
	/// One row of the ballast error list: the ballast, its status byte and the status bits that
	/// are set, as the DALI status query reports them.
	/// </summary>
	public class BallastErrorDescription
	{
		private static readonly string[] mStatusBits =
		{
			"Control gear failure", "Lamp failure", "Lamp on", "Limit error",
			"Fade running", "Reset state", "Missing short address", "Power failure"
		};

		private int mBallast;
		private byte mStatus;

		public BallastErrorDescription(int ballast, byte status)
		{
			mBallast = ballast;
			mStatus = status;
		}

		public string Ballast
		{
			get { return "BAL " + mBallast.ToString().PadLeft(2); }
		}

		public byte Status
		{
			get { return mStatus; }
		}

		public string Description
		{
			get
			{
				List<string> bits = new List<string>();
				for (int i = 0; i < mStatusBits.Length; i++)
				{
					if ((mStatus & (1 << i)) != 0)
					{
						bits.Add(mStatusBits[i]);
					}
				}
				return bits.Count == 0 ? "OK" : string.Join(", ", bits);
			}
		}
	}
}
