using System.Collections;
using System.Collections.Generic;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Summary description for OLED_Duplicates_Read_Handler.
	/// </summary>
	public delegate void OLED_Duplicates_Read_Handler(SortedList<string, OLEDIcon> duplicates);
}
