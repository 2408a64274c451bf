using be.cyladex.guitable.guitable;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Summary description for GUI_Button_V1_Read_Handler.
	/// </summary>
	public delegate void GUI_Button_V1_Read_Handler(int skin, GuiButton gb, DoipTable tabel);
}
