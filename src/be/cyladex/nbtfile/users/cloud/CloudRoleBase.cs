using System.Collections.Generic;
using System.Text;
using System.Resources;
using be.cyladex.resources.Resources;
using System.Collections.ObjectModel;

namespace be.cyladex.nbtfile.users.cloud
{
    /// <summary>
    /// CloudRole base class.
    /// </summary>
    public abstract class CloudRoleBase
    {
        /// <summary>
        /// All CloudRoles that are subclass of this class.
        /// </summary>
        private static List<CloudRoleBase> allCloudRoles;

        /// <summary>
        /// Return the backend name
        /// </summary>
        /// <returns></returns>
        public abstract string GetBackendName();

        /// <summary>
        /// Return the CloudRole
        /// </summary>
        /// <returns></returns>
        public abstract CloudRoles GetCloudRole();

        /// <summary>
        /// The name of the CloudRole
        /// </summary>
        public string DisplayName
        {
            get
            {
                return GetDisplayName(GetCloudRole());
            }
        }

        /// <summary>
        /// Returns display name.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Gets the display name of the cloudrole.
        /// </summary>
        /// <param name="cloudRole"></param>
        /// <returns></returns>
        protected virtual string GetDisplayName(CloudRoles cloudRole)
        {
            // A new ResourceManager is created on every call, and the lookup follows the current
            // UI culture.
            var resources = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            switch (cloudRole)
            {
                case CloudRoles.Owner:
                    return resources.GetString("CloudRoleOwner");
                case CloudRoles.User:
                    return resources.GetString("CloudRoleUser");
                case CloudRoles.NoAccess:
                // Any unknown role value is shown as no access, which is the lowest level.
                default:
                    return resources.GetString("CloudRoleNoAccess");
            }
        }

        /// <summary>
        /// Finds and returns a CloudRoleBase that corresponds with the cloudRole.
        /// </summary>
        /// <param name="cloudRole"></param>
        /// <returns></returns>
        public static CloudRoleBase CreateCloudRole(CloudRoles cloudRole)
        {
            // Roles are shared, one instance per role, so the same role object is handed out every
            // time.
            FillCloudRoles();
            foreach (CloudRoleBase cr in allCloudRoles)
            {
                if (cr.GetCloudRole() == cloudRole)
                {
                    return cr;
                }
            }
            // Not found => return the lowest level CloudRole
            return new NoAccessRoles.NoAccessCloudRole();
        }

        /// <summary>
        /// Add CloudRole instances to the allCloudRoles list.
        /// </summary>
        private static void FillCloudRoles()
        {
            // The list is filled lazily without a lock, so the first call is only reliable from a
            // single thread such as the UI thread.
            if (allCloudRoles == null)
            {
                allCloudRoles = new List<CloudRoleBase>();
                // This order sets the order of the roles in AllCloudRoles, which is no access,
                // owner, then user.
                allCloudRoles.Add(new NoAccessRoles.NoAccessCloudRole());
                allCloudRoles.Add(new OwnerRoles.OwnerCloudRole());
                allCloudRoles.Add(new UserRoles.UserCloudRole());
            }
        }

        /// <summary>
        /// Returns all cloudroles supported by the sql/rules server.
        /// </summary>
        /// <returns></returns>
        public static ReadOnlyCollection<CloudRoleBase> GetAllCloudRoles()
        {
            FillCloudRoles();
            return allCloudRoles.AsReadOnly();
        }
    }
}
