namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// The kinds of function the two-function form edits, by their function number (see Functions):
	/// the list form opens that form with the number of the selected table. FNC_STATUS is the list
	/// kind of the helper list form the two-function form makes when it has no list form of its own.
	/// </summary>
	public enum FncTypes
	{
		FNC_STATUS = 0,
		FNC_PROCES = 3,
		FNC_IFELSE = 4,
		FNC_TIMED = 5,
		FNC_FAN = 7,
		FNC_OUTPUT = 11,
		FNC_LIGHTSENSOR = 12
	}
}
