using be.cyladex.nbtfile.doip.metadata;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Summary description for Protected_File_Handler.
	/// </summary>
   public delegate void Protected_File_Handler(IPassWordRequester ipass, int i);   
}
