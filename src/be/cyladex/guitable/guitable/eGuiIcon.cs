namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The kind of item a GUI button shows, which is also the index of its default icon and of
	/// its image in the item lists. NoIcon stands for all kinds.
	/// </summary>
	public enum eGuiIcon
	{
		NoIcon = 0,
		Light = 1,
		Device = 2,
		Mood = 3,
		Devicemotion2 = 4,
		Sensor = 5,
		Audio = 6,
		Url = 7,
		Devicemotion = 8,
		Video_kamer = 9
	}
}
