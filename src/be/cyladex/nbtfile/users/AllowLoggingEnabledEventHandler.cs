/*
 * Callback for a UserModel, carrying CancelEventArgs whose Cancel a handler may set.
 */
using System.ComponentModel;

namespace be.cyladex.nbtfile.users
{
	public delegate void AllowLoggingEnabledEventHandler(UserModel sender, CancelEventArgs e);
}
