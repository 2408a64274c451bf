namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Implicit values start at zero, so an unset field reads as Undifined.
	/// </summary>
	public enum EdgeType
	{
		Undifined,
		LeadingEdge,
		TrailingEdg
	}
}
