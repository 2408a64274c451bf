/*
 * Parameterless callback signature for a change to the access rule list.
 */
namespace be.cyladex.nbtfile.users
{
	public delegate void AccesRuleListChangedHandler();
}
