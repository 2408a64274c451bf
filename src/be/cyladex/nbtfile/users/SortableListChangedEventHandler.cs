/*
 * Standard sender-plus-arguments callback carrying SortableListChangedEventArgs.
 */
namespace be.cyladex.nbtfile.users
{
	public delegate void SortableListChangedEventHandler(object sender, SortableListChangedEventArgs e);
}
