namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// A GUI read from a file uses an image that the library holds under the same name with other
	/// pictures: the folder and name of the file's image, whether it is a motor image (four
	/// states) and the library folder of its kind.
	/// </summary>
	public delegate void GUI_Duplicate_Image_Read_Handler(GuiButton btn, string dir, string name, bool motor, string iconFolder);
}
