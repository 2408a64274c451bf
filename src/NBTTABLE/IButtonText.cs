namespace NBTTABLE
{
	/// <summary>
	/// The "button" numbers of an interface or room that stand for one of its zones rather than a
	/// button, as the usage lists show them: its audio zone, its sensor zone or its RGB zone.
	/// </summary>
	public enum IButtonText
	{
		tRGBBat = 252,
		tDrumS = 253,
		tDrumSS = 253,
		tDrumSL = 253,
		tAudioS = 255,
		tAudioSS = 255,
		tAudioLL = 255
	}
}
