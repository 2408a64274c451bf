using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Finds the rooms that still point at an audio zone by its old number.
	/// </summary>
	internal class AudioZoneMatcher
	{
		public int oldNr;

		public bool MatchesAudioZone(Room room)
		{
			return room.OldAudioZoneOffset.Equals(oldNr);
		}
	}
}
