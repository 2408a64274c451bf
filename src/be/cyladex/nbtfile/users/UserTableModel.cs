using System;
using System.Collections.Generic;
using System.Text;
using be.cyladex.nbtfile.users;
using System.Resources;
using be.cyladex.nbtfile.users.cloud;
using be.cyladex.nbtbase.classes;
using System.ComponentModel;
using be.cyladex.nbtbase.usercontrols;
using System.Windows.Forms;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// Model used in the UsersForm
    /// </summary>
    public class UserTableModel : ViewModelBase
    {
        /// <summary>
        /// The user table of the model.
        /// </summary>
        private readonly UserTable Table;

        /// <summary>
        /// Users of the model.
        /// </summary>
        public SortableBindingList<UserModel> Users;

        /// <summary>
        /// Groups of the model.
        /// </summary>
        public SortableBindingList<GroupModel> Groups;

        /// <summary>
        /// All cloudroles of the usertable.
        /// </summary>
        public BindingList<CloudRoleBase> AllCloudRoles;

        /// <summary>
        /// Groups of the model. With a group none. 
        /// Use for combobox.
        /// </summary>
        public SortableBindingList<GroupModel> GroupsWithNone;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="table"></param>
        public UserTableModel(UserTable table)
            : base(table)
        {
            // The four lists are created before anything subscribes to them, so filling them from
            // the table below raises no ListChanged handlers.
            Users = new SortableBindingList<UserModel>();
            Groups = new SortableBindingList<GroupModel>();
            AllCloudRoles = new BindingList<CloudRoleBase>();
            GroupsWithNone = new SortableBindingList<GroupModel>();

            Table = table;
            // AllowNew and AllowRemove let a bound grid add and delete rows, and those edits come
            // back through Users_ListChanged and Groups_ListChanged.
            Users.AllowNew = true;
            Users.AllowRemove = true;
            Groups.AllowRemove = true;
            Groups.AllowNew = true;

            // The none entry is built with id 0 and is never added to Groups or Table.Groups, so
            // users can pick it but it is never saved as a group.
            GroupModel noneGroup = new GroupModel(new Group(Table.Rsm.GetString("GroupNone"), 0));
            GroupsWithNone.Add(noneGroup);

            foreach (CloudRoleBase cloudRole in CloudRoleBase.GetAllCloudRoles())
            {
                AllCloudRoles.Add(cloudRole);
            }

            // UmInit has to run on every loaded user so that each name, card, logging and e-mail
            // edit is checked before it is accepted.
            foreach (User user in Table.Users)
            {
                UserModel um = new UserModel(user);
                UmInit(um);
                Users.Add(um);
            }

            foreach (Group group in Table.Groups)
            {
                // Only groups with an id above 1 can be edited here; ids 0 and 1 stay in
                // Table.Groups but are left out of both lists.
                if (group.mId > 1)
                {
                    GroupModel gm = new GroupModel(group);
                    gm.AddNameChanged(GroupNameChanged);
                    Groups.Add(gm);
                    GroupsWithNone.Add(gm);
                }
            }

            // The ListChanged handlers are attached last, so the users and groups added above are
            // not added to the table a second time.
            Users.RaiseListChangedEvents = true;
            Users.ListChanged += Users_ListChanged;
            Groups.RaiseListChangedEvents = true;
            Groups.ListChanged += Groups_ListChanged;
        }

        /// <summary>
        /// Init for all new usermodel instances
        /// </summary>
        /// <param name="um"></param>
        private void UmInit(UserModel um)
        {
            um.Groups = Groups;
            um.CloudRoles = AllCloudRoles;
            um.AddNameChanged(UserNameChanged);
            um.AddProximityIdChanged(ProximityIdChanged);
            um.AddAllowLoggingEnabled(AllowLoggingEnabledEvent);
            um.AddUserNameChanged(ForwardingEmailChanged);
        }

        /// <summary>
        /// Proximity checks.
        /// </summary>
        /// <param name="userModel"></param>
        /// <param name="newId"></param>
        /// <param name="e"></param>
        private void ProximityIdChanged(UserModel userModel, uint newId, System.ComponentModel.CancelEventArgs e)
        {
            // A new card or tag id is rejected if another user already has it as either a card or
            // a tag, so one id can never identify two users.
            User user = userModel.GetUser();
            foreach (User u in Table.Users)
            {
                // The user being edited is skipped, so giving a user back its own current id is
                // accepted.
                if (u == user)
                    continue;

                if (newId == u.ProximityCard ||
                   newId == u.ProximityTag)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// AllowLogging warning
        /// </summary>
        /// <param name="userModel"></param>
        /// <param name="e"></param>
        private void AllowLoggingEnabledEvent(UserModel userModel, System.ComponentModel.CancelEventArgs e)
        {
            // Button2 is the default, so pressing Enter answers No and leaves logging off.
            if (TTMessageBox.Show(Strings.AllowLoggingEnabledMessage, Strings.AllowLoggingEnabledMessageCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Update group name
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="name"></param>
        private void GroupNameChanged(UserGroupModelBase gm, string name, CancelEventArgs e)
        {
            // A group may not take the reserved name or the name of the none entry, because either
            // would clash with the none choice in group pickers.
            if (Strings.UserGroupDumber.Equals(name) || Table.Rsm.GetString("GroupNone").Equals(name))
            {
                e.Cancel = true;
                return;
            }

            AssignNameResult(gm.ModelObject, name, e, Table.Groups);
        }

        /// <summary>
        /// Update user name
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="name"></param>
        /// <param name="e"></param>
        private void UserNameChanged(UserGroupModelBase gm, string name, CancelEventArgs e)
        {
            AssignNameResult(gm.ModelObject, name, e, Table.Users);
        }


        /// <summary>
        /// Forwarding email changed.
        /// </summary>
        /// <param name="userModel"></param>
        /// <param name="email"></param>
        /// <param name="e"></param>
        private void ForwardingEmailChanged(UserGroupModelBase userModel, string email, CancelEventArgs e)
        {
            // A bad address cancels the edit before the duplicate check below runs.
            if (!EmailHelper.CheckEmailAddress(email, true))
            {
                e.Cancel = true;
                return;
            }

            foreach (User user in Table.Users)
            {
                // ObjectsAreEquals is used rather than Equals, presumably so a user with no
                // address does not fail the check.
                if (userModel.ModelObject != user &&
                    ObjectsAreEquals(user.EmailAddress, email))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Validates wheter a group name is valid and cancels the group name or usergroup name otherwise.
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="name"></param>
        /// <param name="e"></param>
        /// <param name="list"></param>
        private void AssignNameResult<T>(UserGroupBase gm, string name, CancelEventArgs e, List<T> list) where T : UserGroupBase
        {
            // An empty or whitespace-only name is rejected, for example "   ".
            if (name == null || name.Trim().Equals(""))
            {
                e.Cancel = true;
                return;
            }
            foreach (T gmTmp in list)
            {
                UserGroupBase ugb = (UserGroupBase)gmTmp;
                // The comparison is exact and case-sensitive, so "Admin" and "admin" can both
                // exist, and trailing spaces make a name count as different.
                if (ugb != gm && name.Equals(ugb.Name))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Event fired when the user list changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Users_ListChanged(object sender, SortableListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // A row added through the grid gets the same hooks as a loaded user and is then
                // added to the table.
                UserModel newUser = Users[e.NewIndex];
                UmInit(newUser);
                Table.AddUser(newUser.GetUser());
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // Errors from removing a user are ignored so that deleting a row can never throw
                // into the grid.
                try
                {
                    Table.Users.Remove(((UserModel)e.DeletedObject).GetUser());
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Event fired when the group list changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Groups_ListChanged(object sender, SortableListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                GroupModel newGroup = Groups[e.NewIndex];
                newGroup.AddNameChanged(GroupNameChanged);
                Table.AddGroup(newGroup.GetModelObject());
                // New groups are also added to GroupsWithNone so that group pickers show them
                // straight away.
                GroupsWithNone.Add(newGroup);
                return;
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                try
                {
                    Table.Groups.Remove(((GroupModel)e.DeletedObject).GetModelObject());
                    GroupsWithNone.Remove((GroupModel)e.DeletedObject);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Restore model state.
        /// </summary>
        public override void RestoreModelState()
        {
            // ModelState is the snapshot taken earlier, and CopyFrom copies the snapshot into the
            // table before the per-user merge below.
            UserTable resTable = (UserTable)ModelState;
            Table.CopyFrom(resTable);

            // Users are matched by IndexOf and not rebuilt, so a User object that other code still
            // holds keeps its identity. Users missing from the snapshot are removed, and i-- makes
            // sure the entry that moves into that slot is still checked.
            for (int i = 0; i < Table.Users.Count; i++)
            {
                User user = Table.Users[i];
                int resIndex = resTable.Users.IndexOf(user);
                if (resIndex == -1)
                {
                    Table.Users.RemoveAt(i);
                    i--;
                }
                else
                {
                    resTable.Users[resIndex].CopyPropertiesTo(user);
                }
            }
            // Users that exist only in the snapshot are added back after the loop above.
            foreach (User user in resTable.Users)
            {
                if (!Table.Users.Contains(user))
                {
                    Table.Users.Add(user);
                }
            }

            // Groups are replaced as a whole list, and the Groups and GroupsWithNone lists of this
            // model are not rebuilt here.
            Table.Groups = resTable.Groups;
        }

        /// <summary>
        /// Verify data is valid. Removes users and groups without a name.
        /// </summary>
        public void VerifyDataValid()
        {
            VerifyUserGroupModelList(Users);
            VerifyUserGroupModelList(Groups);
        }

        /// <summary>
        /// Remove all entries in groupmodels or usermodels with an empty name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="users"></param>
        private void VerifyUserGroupModelList<T>(SortableBindingList<T> users) where T : UserGroupModelBase
        {
            // i-- after RemoveAt makes sure the entry that moves up into the removed slot is still
            // checked. Each removal goes through ListChanged, so it also removes the item from the
            // table.
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].Name == null ||
                   users[i].Name.Trim().Equals(""))
                {
                    users.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}
