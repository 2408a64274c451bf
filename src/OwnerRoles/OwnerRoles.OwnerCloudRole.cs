using be.cyladex.nbtfile.users;
using be.cyladex.nbtfile.users.cloud;

namespace OwnerRoles
{
    /// <summary>
    /// Owner CloudRole implemenation
    /// </summary>
    internal class OwnerCloudRole : be.cyladex.nbtfile.users.cloud.CloudRoleBase
    {
        /// <summary>
        /// Return name used by the backend.
        /// </summary>
        /// <returns></returns>
        public override string GetBackendName()
        {
            // The owner role maps to level 2, the highest of the three, even though it is added
            // second.
            return "RIGHT_LEVEL_2";
        }

        /// <summary>
        /// Return the CloudRole
        /// </summary>
        /// <returns></returns>
        public override CloudRoles GetCloudRole()
        {
            return CloudRoles.Owner;
        }
    }
}
