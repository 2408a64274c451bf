using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// A serial or audio interface whose audio zones are driven through its IR table.
	/// OldAudioZoneStart keeps the zone start read from the file, by which the reader tells zone
	/// numbers of old files (below 256) apart.
	/// </summary>
	public class IRSoftInterface : InputInterface
	{
		public int OldAudioZoneStart { get; set; }

		internal IRSoftInterface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
			OldAudioZoneStart = -1;
		}

		/// <summary>
		/// Audio zones and no buttons.
		/// </summary>
		protected override void InitializeCounts()
		{
			mInpCount = 0;
			mAudZoneCount = 8;
		}

		protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
		{
			base.SetStartOffsets_Internal(offsets);
			OldAudioZoneStart = offsets.AudZoneStart;
		}
	}
}
