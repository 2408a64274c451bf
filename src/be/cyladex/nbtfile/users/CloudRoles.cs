/*
 * Cloud access levels with fixed values: NoAccess 0, Owner 1, User 2.
 */
namespace be.cyladex.nbtfile.users
{
	public enum CloudRoles
	{
		NoAccess = 0,
		Owner = 1,
		User = 2
	}
}
