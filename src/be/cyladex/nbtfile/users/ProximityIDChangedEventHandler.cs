/*
 * Callback passing a UserModel, its new unsigned proximity id and CancelEventArgs.
 */
using System.ComponentModel;

namespace be.cyladex.nbtfile.users
{
	public delegate void ProximityIDChangedEventHandler(UserModel sender, uint newID, CancelEventArgs e);
}
