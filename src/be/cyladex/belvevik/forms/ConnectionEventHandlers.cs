/*
 * Delegate types matching the UI methods that re-post themselves: such a method, called off the UI
 * thread, wraps itself in one and passes its own arguments to BeginInvoke.
 */
using be.cyladex.belvevik.connections;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
	// The delegates that the forms of the central unit link marshal their calls onto the UI
	// thread with (BeginInvoke).
	public delegate void CentraleConnectionEventHandler(CentraleConnection cc);

	public delegate void CentraleConnectionIndexedEventHandler(be.cyladex.nbtbase.interfaces.IPassWordRequester ipass, int i);

	public delegate void MessageEventHandler(CentraleConnection cc, string message, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon, MessageBoxDefaultButton messageBoxDefaultButton);

	public delegate void CheckedEventHandler(bool p);

	public delegate void CheckedEventHandler1(int servus, bool p);

	public delegate void EmptyEventHandler();

	public delegate void ThreadStringEventHandler(string text);

	public delegate void FormEventHandler();

	/// <summary>
	/// Matches FormCom.SendComReport, which each transmit thread reaches with one unit's report.
	/// </summary>
	public delegate void ComReportEventHandler(ComErrorReport cer, ConnectionDisplay cd);

	/// <summary>
	/// Matches FormCom.SendLogReport, where result 0 shows as done and anything else as failed.
	/// </summary>
	public delegate void LogResultEventHandler(int result, ConnectionDisplay cd);
}
