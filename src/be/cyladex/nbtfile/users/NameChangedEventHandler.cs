/*
 * Callback passing a target group model, its new name and CancelEventArgs.
 */
using System.ComponentModel;

namespace be.cyladex.nbtfile.users
{
	public delegate void NameChangedEventHandler(UserGroupModelBase target, string newName, CancelEventArgs e);
}
