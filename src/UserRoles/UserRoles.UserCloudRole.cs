using be.cyladex.nbtfile.users;
using be.cyladex.nbtfile.users.cloud;

namespace UserRoles
{
    /// <summary>
    /// User CloudRole implementation
    /// </summary>
    internal class UserCloudRole : be.cyladex.nbtfile.users.cloud.CloudRoleBase
    {
        /// <summary>
        /// Return name used by the backend.
        /// </summary>
        /// <returns></returns>
        public override string GetBackendName()
        {
            // The user role maps to level 1, which lies between no access and owner.
            return "RIGHT_LEVEL_1";
        }

        /// <summary>
        /// Return the CloudRole
        /// </summary>
        /// <returns></returns>
        public override CloudRoles GetCloudRole()
        {
            return CloudRoles.User;
        }
    }
}
