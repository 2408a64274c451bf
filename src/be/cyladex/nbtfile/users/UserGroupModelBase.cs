/*
 * Wraps a UserGroupBase data object as a view model that exposes its id, name and access rules.
 * Internal code can veto name changes through a registered handler, and subclasses supply the
 * group id.
 */
namespace be.cyladex.nbtfile.users
{
	using System.ComponentModel;
	using be.cyladex.nbtbase.classes;

	public abstract class UserGroupModelBase : ViewModelBase
	{
		public const string NAME_PROPERTY = "Name";
		public const string ACCESS_DEFINED_PROPERTY = "AccessDefined";

		internal UserGroupBase m_DataObject;

		private NameChangedEventHandler m_NameChanged;

		internal void AddNameChanged(NameChangedEventHandler value)
		{
			m_NameChanged += value;
		}

		internal void RemoveNameChanged(NameChangedEventHandler value)
		{
			m_NameChanged -= value;
		}
		
		public string ID
		{
			get { return string.Format("{0}", m_DataObject.mId); }
		}

		public string Name
		{
			get { return m_DataObject.Name; }
			set
			{
				// The handler receives the proposed name and may set Cancel. OnPropertyChanged
				// fires even when the change is cancelled, so bound views re-read and show the
				// unchanged name.
				if (m_DataObject.Name != value)
				{
					CancelEventArgs args = new CancelEventArgs();
					if (m_NameChanged != null)
						m_NameChanged(this, value, args);

					if (args.Cancel == false)
						m_DataObject.Name = value;

					this.OnPropertyChanged(NAME_PROPERTY);
				}
			}
		}

		public AccessRuleList AccesRules
		{
			get { return m_DataObject.AccessRules; }
		}

		/// <summary>
		/// The user or group this model edits.
		/// </summary>
		internal UserGroupBase ModelObject
		{
			get { return m_DataObject; }
		}

		public UserGroupModelBase(UserGroupBase data)
			: base(data) { m_DataObject = data; }

		public int GetId() { return m_DataObject.mId; }

		public abstract int GetGroupId();
	}
}
