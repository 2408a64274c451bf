using System.Collections;
using System.Collections.Generic;
using be.cyladex.irtable.irtable;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Summary description for IRDB_Duplicates_Read_Handler.
	/// </summary>
	public delegate void IRDB_Duplicates_Read_Handler (SortedList<string, SerialBrand> duplicates);
}
