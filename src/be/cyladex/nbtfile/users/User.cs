/*
 * Holds one user's access settings: optional proximity card and tag numbers, a group number, a
 * logging flag, an e-mail address and a cloud role, on top of the id, name and access rules from
 * UserGroupBase. The e-mail and role setters both run VerifCloudRole, so a user with a blank
 * address ends up with a NoAccess role. WriteToNbt emits an id-and-name line and an option line
 * before the base class writes the rules, and ProcessOptionLineFromNbt reads the option line back.
 * Equality, hashing and CompareTo depend only on mId.
 */
using System;
using System.Text.RegularExpressions;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.users.cloud;

namespace be.cyladex.nbtfile.users
{
    public class User : UserGroupBase, IComparable<User>
    {
        public const string PROXIMITYCARD_PROPERTY = "ProximityCard";

        private uint? proximityCardValue = null;
        internal uint? ProximityCard
        {
            get
            {
                return proximityCardValue;
            }
            set
            {
                // Assigns only on change; null means no card number, and a blank field on load
                // leaves the current value as it is.
                if (!Nullable.Equals(proximityCardValue, value))
                {
                    proximityCardValue = value;
                }
            }
        }

        private uint? proximityTagValue = null;
        internal uint? ProximityTag
        {
            get
            {
                return proximityTagValue;
            }
            set
            {
                if (!Nullable.Equals(proximityTagValue, value))
                {
                    proximityTagValue = value;
                }
            }
        }
        private string emailAddress;
        internal string EmailAddress
        {
            get
            {
                return emailAddress;
            }
            set
            {
                if (emailAddress != value)
                {
                    emailAddress = value;
                    // Re-checks the current role, so blanking the address, for example to "  ",
                    // drops it to a new NoAccess role.
                    CloudRole = VerifCloudRole(CloudRole);
                }
            }
        }
        private CloudRoleBase VerifCloudRole (CloudRoleBase pcloudRole)
        {
            // Each call without an address makes a fresh NoAccess role object.
            if (!HasEmailAddress())
                return CloudRoleBase.CreateCloudRole(CloudRoles.NoAccess);

            return pcloudRole;
        }
        internal bool HasEmailAddress()
        {
            // A whitespace-only address counts as no address.
            return (EmailAddress != null && !EmailAddress.Trim().Equals(""));
        }
        private CloudRoleBase cloudRole;
        internal CloudRoleBase CloudRole
        {
            get
            {
                return cloudRole;
            }
            set
            {
                value = VerifCloudRole(value);
                // Reference comparison: an equal but distinct role object still replaces the
                // current one.
                if ((object)value != (object)this.CloudRole)
                {
                    this.cloudRole = value;
                }
            }
        }

        private bool allowLogging;
        internal bool AllowLogging
        {
            get
            {
                return allowLogging;
            }
            set
            {
                allowLogging = value;
            }
        }
        public int Group;

        public User() : base()
        {
            // The field is set directly; the setter would give NoAccess too, as there is no
            // address yet.
            this.cloudRole = CloudRoleBase.CreateCloudRole(CloudRoles.NoAccess);
            this.Group = 1;
            this.AllowLogging = false;
        }

        internal User(int id, string name)
            : base()
        {
            this.cloudRole = CloudRoleBase.CreateCloudRole(CloudRoles.NoAccess);
            this.Group = 1;
            this.mId = id;
            this.Name = name;
            AllowLogging = false;
        }

        public override object Clone()
        {
            User newUser = new User();
            // The id is copied here because CopyPropertiesTo carries everything except mId.
            newUser.mId = this.mId;
            this.CopyPropertiesTo(newUser);
            return newUser;
        }

        internal void CopyPropertiesTo(User newUser)
        {
            base.CopyStateTo(newUser);
            newUser.ProximityCard = this.ProximityCard;
            newUser.ProximityTag = this.ProximityTag;
            newUser.Group = this.Group;
            newUser.AllowLogging = this.AllowLogging;
            // The address must come before CloudRole: in the other order the role would meet a
            // blank address and fall back to NoAccess. The role object is shared by reference, not
            // cloned.
            newUser.EmailAddress = this.EmailAddress;
            newUser.CloudRole = this.CloudRole;
        }

        public override bool Equals(object obj)
        {
            // Users with the same id are equal whatever their names, consistent with GetHashCode
            // and CompareTo.
            return (obj is User && ((User)obj).mId.Equals(this.mId));
        }

        public override int GetHashCode()
        {
            return mId;
        }

        public override void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            stwr.writeln(new object[] { ";", this.mId, this.Name });
            // Field order must match indexes 1 to 6 read by ProcessOptionLineFromNbt; the role is
            // stored as its integer CloudRoles value.
            stwr.writeln(new object[] { ";", this.ProximityCard, this.ProximityTag, this.Group, this.AllowLogging, this.EmailAddress, (int)this.CloudRole.GetCloudRole() });
            base.WriteToNbt(stwr, table);
        }

        private string GetCloudRoleName()
        {
            return CloudRole.GetBackendName();
        }

        protected override void ProcessOptionLineFromNbt(string line, int version)
        {
            try
            {
                // Field 0 is the text before the first ';'. Any missing field or bad number stops
                // parsing silently: a line with fields only up to index 4 sets card, tag, group
                // and logging but keeps the old address and role.
                string[] splittedLine = line.Split(new char[]{';'});
                if (!splittedLine[1].Trim().Equals(""))
                {
                    this.ProximityCard = uint.Parse(splittedLine[1]);
                }
                if (!splittedLine[2].Trim().Equals(""))
                {
                    this.ProximityTag = uint.Parse(splittedLine[2]);
                }
                this.Group = int.Parse(splittedLine[3]);
                this.AllowLogging = bool.Parse(splittedLine[4]);
                this.EmailAddress = splittedLine[5];
                // Read after the address so the role is judged against the loaded address.
                this.CloudRole = CloudRoleBase.CreateCloudRole((CloudRoles)int.Parse(splittedLine[6]));
            }
            catch (Exception)
            {
            }
        }

        public int CompareTo(User other)
        {
            // A null other throws NullReferenceException.
            return this.mId.CompareTo(other.mId);
        }

        internal void CloneAccessRulesFrom(Group newGroup)
        {
            // Replaces this user's rules with a clone of the group's list rather than merging
            // them.
            this.AccessRules = (AccessRuleList) newGroup.AccessRules.Clone();
        }
    }
}
