namespace be.cyladex.belvevik.albenor.albenor.userControls
{
	/// <summary>
	/// A test panel that ends each sent code part with a carriage return and/or a line feed.
	/// </summary>
	public interface ILineEndingOptions
	{
		bool AddCarriageReturn { get; set; }

		bool AddLineFeed { get; set; }
	}

	/// <summary>
	/// A button of a test panel was clicked; sender is the panel, whose Communicator does the work.
	/// </summary>
	public delegate void SerialTesterClickEventHandler(ucTest sender);
}
