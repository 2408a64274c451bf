/*
 * Callback signature that passes along the FncSelector raising the event.
 */
namespace be.cyladex.nbtfile.usercontrols
{
	public delegate void FncSelectorHandler(FncSelector sender);
}
