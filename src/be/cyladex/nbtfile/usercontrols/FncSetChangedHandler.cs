/*
 * Callback receiving the short and long function sets and a new-set flag.
 */
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.userControls
{
	public delegate void FncSetChangedHandler(TTFncSet fsShort, TTFncSet fsLong, bool fsNew);
}
