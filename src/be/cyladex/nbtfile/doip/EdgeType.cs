namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Implicit values start at zero, so an unset field reads as NOT_SET. The dimmer options screen
	/// names the members NOT_SET/LEADING_EDGE/TRAILING_EDGE; the first names stay as other names of
	/// the same values.
	/// </summary>
	public enum EdgeType
	{
		NOT_SET,
		LEADING_EDGE,
		TRAILING_EDGE,
		Undifined = NOT_SET,
		LeadingEdge = LEADING_EDGE,
		TrailingEdg = TRAILING_EDGE
	}
}
