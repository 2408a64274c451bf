/*
 * Reports its page count and prints a numbered page from a DoipTable by key, optionally extended.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.print.print
{
	/// <summary>
	/// Summary description for IPrintable.
	/// </summary>
	public interface IPrintable
	{
		int RequiredPages { get; }
        void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int pageNumber);
	}
}
