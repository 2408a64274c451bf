/*
 * Column positions from zero: Generic 0, ProximityTag 1, ProximityCard 2.
 */
namespace be.cyladex.nbtfile.users
{
	public enum UserPropertyColumnIndex
	{
		Generic,
		ProximityTag,
		ProximityCard
	}
}
