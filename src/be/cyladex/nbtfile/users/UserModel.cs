/*
 * Adapts a User data object for editing, with each setter comparing the new value to the stored
 * one, asking registered handlers (email, proximity id, logging) whether to allow it, storing it
 * and raising a property-changed notification. Group names and ids are resolved through the Groups
 * list, which callers assign, and cloud roles by display name through CloudRoles. Changes to the
 * user's access rules are forwarded as AccessDefined notifications, so the icon that AccessDefined
 * returns gets re-read.
 */
namespace be.cyladex.nbtfile.users
{
	using System;
	using System.ComponentModel;
	using System.Resources;
	using System.Drawing;

	using be.cyladex.nbtbase.classes;
	using be.cyladex.resources.Resources;

	using be.cyladex.nbtfile.users.cloud;

	public class UserModel : UserGroupModelBase
	{
		public const string PROXIMITY_TAG_PROPERTY = "ProximityTag";
		public const string PROXIMITY_CARD_PROPERTY = "ProximityCard";
		public const string GROUP_PROPERTY = "Group";
		public const string ALLOW_LOGGING_PROPERTY = "AllowLogging";
		public const string EMAIL_ADDRESS_PROPERTY = "EmailAddress";
		public const string CLOUD_ROLE_PROPERTY = "CloudRole";

		private ProximityIDChangedEventHandler m_ProximityIDChanged;
		private AllowLoggingEnabledEventHandler m_AllowLoggingEnabled;
		private NameChangedEventHandler m_EmailAddressChanged;
	    
		private SortableBindingList<GroupModel> m_Groups;

		internal BindingList<CloudRoleBase> CloudRoles;

		internal void AddProximityIdChanged(ProximityIDChangedEventHandler value)
		{
			m_ProximityIDChanged += value;
		}

		internal void RemoveProximityIdChanged(ProximityIDChangedEventHandler value)
		{
			m_ProximityIDChanged -= value;
		}

		internal void AddAllowLoggingEnabled(AllowLoggingEnabledEventHandler value)
		{
			m_AllowLoggingEnabled += value;
		}

		internal void RemoveAllowLoggingEnabled(AllowLoggingEnabledEventHandler value)
		{
			m_AllowLoggingEnabled -= value;
		}

		internal void AddUserNameChanged(NameChangedEventHandler value)
		{
			m_EmailAddressChanged += value;
		}

		internal void RemoveUserNameChanged(NameChangedEventHandler value)
		{
			m_EmailAddressChanged -= value;
		}

		internal SortableBindingList<GroupModel> Groups
		{
			get { return m_Groups; }
			set
			{
				m_Groups = value;
				OnPropertyChanged(GROUP_PROPERTY);
			}
		}

		public string EmailAddress
		{
			get { return GetUser().EmailAddress; }
			set
			{
				// The handler is consulted only when the address actually differs, and an accepted
				// change also notifies CloudRole.
				if (ObjectsAreEquals(value, this.EmailAddress) == false && OnEmailAddressChanged(value))
				{
					GetUser().EmailAddress = value;
					this.OnPropertyChanged(EMAIL_ADDRESS_PROPERTY);
					this.OnPropertyChanged(CLOUD_ROLE_PROPERTY);
				}
			}
		}

		public string ProximityTag
		{
			get
			{
				if (!GetUser().ProximityTag.HasValue)
					return null;

				return GetUser().ProximityTag.ToString();
			}
			set
			{
				// Unparsable or zero input becomes null, which clears the tag without asking the
				// handler. For example, "0" or "abc" stores null, while "1234" asks the handler
				// with 1234.
				uint? tmp = GetProximityValue(value);
				if (tmp != GetUser().ProximityTag && OnProximityIDChanged(tmp))
				{
					GetUser().ProximityTag = tmp;
					this.OnPropertyChanged(PROXIMITY_TAG_PROPERTY);
				}
			}
		}

		public string ProximityCard
		{
			get
			{
				if (!GetUser().ProximityCard.HasValue)
					return null;

				return GetUser().ProximityCard.ToString();
			}
			set
			{
				uint? tmp = GetProximityValue(value);
				// Same rules as ProximityTag, and the same handler is asked, so one handler sees
				// both tag and card values.
				if (tmp != GetUser().ProximityCard && OnProximityIDChanged(tmp))
				{
					GetUser().ProximityCard = tmp;
					this.OnPropertyChanged(PROXIMITY_CARD_PROPERTY);
				}
			}
		}

		public bool AllowLogging
		{
			get { return GetUser().AllowLogging; }
			set
			{
				if (GetUser().AllowLogging != value)
				{
					// Only enabling logging can be cancelled. Disabling leaves cancelArgs null and
					// always applies, and the notification fires even when cancelled so views
					// re-read the stored value.
					CancelEventArgs cancelArgs = null;
					if (value == true)
					{
						cancelArgs = new CancelEventArgs();
						if (m_AllowLoggingEnabled != null)
							m_AllowLoggingEnabled(this, cancelArgs);
					}

					if (cancelArgs == null || cancelArgs.Cancel == false)
						GetUser().AllowLogging = value;

					this.OnPropertyChanged(ALLOW_LOGGING_PROPERTY);
				}
			}
		}

		public string Group
		{
			get
			{
				// Any exception in the lookup, including a null result from GetGroupById, falls
				// back to the localized GROUP_NONE text.
				try
				{
					return Groups.GetGroupById<Group>(GetUser().Group).Name;
				}
				catch (Exception) { }

				return new ResourceManager(NameSpaceManager.GENERIC, typeof(BelvevikNames).Assembly).GetString("GROUP_NONE");
			}
			set
			{
				// Null or "GG_None" maps to group id 1, and any other name is looked up in Groups
				// by name.
				int tmpGroupID = 1;

				if (value != null && value != "GG_None")
					tmpGroupID = Groups.GetGroupByName<Group>(value).mId;

				if (tmpGroupID != GetUser().Group)
				{
					GetUser().Group = tmpGroupID;
					this.OnPropertyChanged(GROUP_PROPERTY);
				}
			}
		}

		public string CloudRole
		{
			get { return GetUser().CloudRole.DisplayName; }
			set
			{
				if (GetUser().CloudRole.DisplayName != value)
				{
					GetUser().CloudRole = GetCloudRole(value);
					this.OnPropertyChanged(CLOUD_ROLE_PROPERTY);
				}
			}
		}

		private CloudRoleBase GetCloudRole(string cloudRole)
		{
			// Returns the role whose display name matches. Otherwise it returns the first listed
			// role, or a new NoAccess role when CloudRoles is empty.
			foreach (CloudRoleBase role in CloudRoles)
			{
				if (role.DisplayName == cloudRole)
					return role;
			}

			if (CloudRoles.Count > 0)
				return CloudRoles[0];

			return CloudRoleBase.CreateCloudRole(global::be.cyladex.nbtfile.users.CloudRoles.NoAccess);
		}

		public Image AccessDefined
		{
			get
			{
				ResourceManager resource_manager = new ResourceManager(NameSpaceManager.IMAGE, typeof(BelvevikNames).Assembly);

				// If the user's group has rules, the user's own rules choose between the advanced
				// and inherited icons. Without group rules, only the user's own rules give an
				// icon, otherwise null.
				var group = Groups.GetGroupById<Group>(this.GetUser().Group);
				bool groupHasAccessDescription = (group != null) ? group.AccessRules.HasAccessRules() : false;

				if (groupHasAccessDescription)
				{
					if (this.AccesRules.HasAccessRules())
						return (Image)resource_manager.GetObject("USER_ACCESS_ADV");
					else
						return (Image)resource_manager.GetObject("USER_ACCESS_INHERITED");
				}
				else if (this.AccesRules.HasAccessRules())
				{
					return (Image)resource_manager.GetObject("USER_ACCESS_DEFINED");
				}

				return null;
			}
		}

		/// <summary>
		/// A new user, as the users grid adds one through its list.
		/// </summary>
		public UserModel()
			: this(new User())
		{
		}

		internal UserModel(User user)
			: base(user)
		{
			// Both lists start empty, so Group, AccessDefined and CloudRole find nothing until
			// callers fill them.
			m_Groups = new SortableBindingList<GroupModel>();
			CloudRoles = new BindingList<CloudRoleBase>();

			// Subscribing here makes every access-rule change on this user raise an AccessDefined
			// notification.
			user.AccessRules.AccessRulesChanged += new AccesRuleListChangedHandler(OnAccessRulesChanged);
		}

		internal User GetUser()
		{
			return ((User)m_DataObject);
		}

		private uint? GetProximityValue(string value)
		{
			try
			{
				uint? retVal = uint.Parse(value);
				if (retVal == 0)
					retVal = null;

				return retVal;
			}
			catch (Exception)
			{
			}

			return null;
		}

		private bool OnEmailAddressChanged(string value)
		{
			// Blank addresses skip the handler and are accepted. Other addresses reach the handler
			// trimmed, though the setter stores the untrimmed value.
			if (value == null || value.Trim() == "")
				return true;

			CancelEventArgs cancel = new CancelEventArgs();
			if (m_EmailAddressChanged != null)
				m_EmailAddressChanged(this, value.Trim(), cancel);

			return cancel.Cancel == false;
		}

		private bool OnProximityIDChanged(uint? value)
		{
			// Clearing the value is always allowed without asking the handler.
			if (value == null)
				return true;

			CancelEventArgs cancel = new CancelEventArgs();
			if (m_ProximityIDChanged != null)
				m_ProximityIDChanged(this, value.Value, cancel);

			return cancel.Cancel == false;
		}

		/// <summary>
		/// Copies the properties of ModelState, cast to User, back onto the wrapped user.
		/// </summary>
		public override void RestoreModelState()
		{
			((User)this.ModelState).CopyPropertiesTo(this.GetUser());
		}

		public override int GetGroupId()
		{
			return this.GetUser().Group;
		}

		private void OnAccessRulesChanged()
		{
			this.OnPropertyChanged(UserGroupModelBase.ACCESS_DEFINED_PROPERTY);
		}

		/// <summary>
		/// Looks the group up in the given table rather than in the Groups list, and returns false
		/// when no group has that id.
		/// </summary>
		public bool HasGroupDefinedRules(UserTable table)
		{
			var group = table.GetGroup(this.GetGroupId());
			return group != null ? group.AccessRules.HasAccessRules() : false;
		}

		public bool HasValidEmailAddress()
		{
			return this.GetUser().HasEmailAddress();
		}
	}
}
