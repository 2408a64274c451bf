using be.cyladex.nbtfile.users;
using be.cyladex.nbtfile.users.cloud;

namespace NoAccessRoles
{
    /// <summary>
    /// NoAccess CloudRole implementation
    /// </summary>
    internal class NoAccessCloudRole : be.cyladex.nbtfile.users.cloud.CloudRoleBase
    {
        /// <summary>
        /// Return name used by the backend.
        /// </summary>
        /// <returns></returns>
        public override string GetBackendName()
        {
            // The backend name is matched against what the server expects, so it must not change.
            // Level 0 is the lowest level.
            return "RIGHT_LEVEL_0";
        }

        /// <summary>
        /// Return the CloudRole
        /// </summary>
        /// <returns></returns>
        public override CloudRoles GetCloudRole()
        {
            return CloudRoles.NoAccess;
        }
    }
}
