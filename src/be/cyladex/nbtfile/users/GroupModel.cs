namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// View model of a group in the users form.
	/// </summary>
	public class GroupModel : UserGroupModelBase
	{
		/// <summary>
		/// A new group, as the groups grid adds one through its list.
		/// </summary>
		public GroupModel()
			: this(new Group())
		{
		}

		public GroupModel(Group group)
			: base(group)
		{
		}

		public Group GetModelObject()
		{
			return (Group)m_DataObject;
		}

		public override int GetGroupId()
		{
			return m_DataObject.mId;
		}

		public override void RestoreModelState()
		{
			((Group)ModelState).CopyStateTo(m_DataObject);
		}
	}
}
