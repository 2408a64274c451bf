using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.metadata;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// The users and groups of the card system, with their passwords and the way the card system
	/// is managed (per user, per group or both). The users file holds a SETTINGS line, the group
	/// passwords, then each group and each user after a GROUP or USER line, and ends with [END].
	/// </summary>
	public class UserTable : ICloneable, INotifyPropertyChanged, IPrintable
	{
		public const int MANAGE_BY_USERS = 0;
		public const int MANAGE_BY_GROUPS = 1;
		public const int MANAGE_BY_USERS_AND_GROUPS = 2;
		public const int MIN_PASSWORD_LENGTH = 4;
		public const int MAX_PASSWORD_LENGTH = 8;
		private const int USERS_PER_PAGE = 40;

		private const string TAG_SETTINGS = "SETTINGS";
		private const string TAG_PASSWORD = "PASSWORD";
		private const string TAG_GROUP = "GROUP";
		private const string TAG_USER = "USER";
		private const string TAG_END = "[END]";

		public List<User> Users = new List<User>();
		public List<Group> Groups = new List<Group>();
		public string CardsoftMailRecepients = "";

		/// <summary>
		/// 1: one password for every user (that of the default group); 2: passwords per group.
		/// </summary>
		public int PassWordManagement = 1;

		private int mManageCardSoft = MANAGE_BY_USERS_AND_GROUPS;

		/// <summary>
		/// The passwords per group id, as GetEncrypted stores them.
		/// </summary>
		private SortedList<int, string> mPasswords = new SortedList<int, string>();

		public readonly ResourceManager Rsm = new ResourceManager("be.cyladex.resources.Resources.CardSoftRes", typeof(BelvevikNames).Assembly);

		public event PropertyChangedEventHandler PropertyChanged;

		public UserTable()
		{
			Groups.Add(new Group(Strings.UserGroupDumber, Group.DEFAULT_GROUP));
		}

		public bool ManageCardSoftByUsers
		{
			get { return mManageCardSoft == MANAGE_BY_USERS; }
			set { SetManageCardSoft(MANAGE_BY_USERS, value); }
		}

		public bool ManageCardSoftByGroups
		{
			get { return mManageCardSoft == MANAGE_BY_GROUPS; }
			set { SetManageCardSoft(MANAGE_BY_GROUPS, value); }
		}

		public bool ManageCardSoftByUsersAndGroups
		{
			get { return mManageCardSoft == MANAGE_BY_USERS_AND_GROUPS; }
			set { SetManageCardSoft(MANAGE_BY_USERS_AND_GROUPS, value); }
		}

		/// <summary>
		/// The three modes exclude each other, like their radio buttons: checking one switches the
		/// others off, unchecking changes nothing.
		/// </summary>
		private void SetManageCardSoft(int mode, bool value)
		{
			if (!value || mManageCardSoft == mode)
			{
				return;
			}
			mManageCardSoft = mode;
			OnPropertyChanged("ManageCardSoftByUsers");
			OnPropertyChanged("ManageCardSoftByGroups");
			OnPropertyChanged("ManageCardSoftByUsersAndGroups");
		}

		public void AddUser(User user)
		{
			if (user.mId <= 0)
			{
				user.mId = GetFreeId(Users);
			}
			Users.Add(user);
		}

		public void AddGroup(Group group)
		{
			if (group.mId <= Group.DEFAULT_GROUP)
			{
				group.mId = Math.Max(GetFreeId(Groups), Group.DEFAULT_GROUP + 1);
			}
			Groups.Add(group);
		}

		private static int GetFreeId<T>(List<T> list) where T : UserGroupBase
		{
			int id = 1;
			foreach (T item in list)
			{
				id = Math.Max(id, item.mId + 1);
			}
			return id;
		}

		public Group GetGroup(int id)
		{
			foreach (Group group in Groups)
			{
				if (group.mId == id)
				{
					return group;
				}
			}
			return null;
		}

		public IEnumerable<string> GetGroups()
		{
			List<string> names = new List<string>();
			foreach (Group group in Groups)
			{
				names.Add(group.Name);
			}
			return names;
		}

		/// <summary>
		/// Stores the password of a group. A password is 4 to 8 digits, as keyed in on a keypad.
		/// </summary>
		public void SetPassWordForGroup(int groupId, string password)
		{
			bool valid = password != null && password.Length >= MIN_PASSWORD_LENGTH && password.Length <= MAX_PASSWORD_LENGTH;
			for (int i = 0; valid && i < password.Length; i++)
			{
				valid = char.IsDigit(password[i]);
			}
			if (!valid)
			{
				throw new InvalidPassWordException(Strings.Get("InvalidPassword"));
			}
			mPasswords[groupId] = GetEncrypted(password);
		}

		/// <summary>
		/// The master code is the password of the default group, "" while it has none.
		/// </summary>
		public string GetMasterCode()
		{
			string code;
			return mPasswords.TryGetValue(Group.DEFAULT_GROUP, out code) ? code : "";
		}

		/// <summary>
		/// The form in which a password is stored and sent: the SHA-1 hash of its ASCII text, in
		/// Base64.
		/// </summary>
		public static string GetEncrypted(string password)
		{
			using (SHA1 sha1 = SHA1.Create())
			{
				return Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(password ?? "")));
			}
		}

		public UserTableModel getModel()
		{
			return new UserTableModel(this);
		}

		/// <summary>
		/// The users and groups with a rule that uses the given function.
		/// </summary>
		public List<UserGroupBase> SearchDeviceInFunctionSets(int cen, int fnc, int ld)
		{
			List<UserGroupBase> found = new List<UserGroupBase>();
			foreach (Group group in Groups)
			{
				if (group.SearchDeviceInFunctionSets(cen, fnc, ld))
				{
					found.Add(group);
				}
			}
			foreach (User user in Users)
			{
				if (user.SearchDeviceInFunctionSets(cen, fnc, ld))
				{
					found.Add(user);
				}
			}
			return found;
		}

		/// <summary>
		/// Takes over the settings of other; the users and groups stay as they are.
		/// </summary>
		public void CopyFrom(UserTable other)
		{
			CardsoftMailRecepients = other.CardsoftMailRecepients;
			PassWordManagement = other.PassWordManagement;
			mManageCardSoft = other.mManageCardSoft;
			mPasswords = new SortedList<int, string>(other.mPasswords);
		}

		public object Clone()
		{
			UserTable copy = new UserTable();
			copy.CopyFrom(this);
			copy.Groups.Clear();
			foreach (Group group in Groups)
			{
				copy.Groups.Add((Group)group.Clone());
			}
			foreach (User user in Users)
			{
				copy.Users.Add((User)user.Clone());
			}
			return copy;
		}

		public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
		{
			stwr.WriteLine(IniStringTable.Strings.Get(12822));
			stwr.WriteLine(table.NbtMetaData.GetFileVersion(FileVersionTypes.Users).ToString());
			stwr.WriteLine(TAG_SETTINGS + ";" + PassWordManagement + ";" + mManageCardSoft + ";" + CardsoftMailRecepients);
			foreach (KeyValuePair<int, string> password in mPasswords)
			{
				stwr.WriteLine(TAG_PASSWORD + ";" + password.Key + ";" + password.Value);
			}
			foreach (Group group in Groups)
			{
				stwr.WriteLine(TAG_GROUP);
				group.WriteToNbt(stwr, table);
			}
			foreach (User user in Users)
			{
				stwr.WriteLine(TAG_USER);
				user.WriteToNbt(stwr, table);
			}
			stwr.WriteLine(TAG_END);
		}

		/// <summary>
		/// Reads what follows the header and version lines of the users file. A file that stops
		/// before [END] throws IncompleteIniFileException carrying what was read.
		/// </summary>
		public static UserTable Read(StreamReader sr, int version)
		{
			UserTable table = new UserTable();
			table.Groups.Clear();
			UserGroupBase current = null;
			bool headerNext = false;
			while (!sr.EndOfStream)
			{
				string line = sr.ReadLine();
				if (line == TAG_END)
				{
					table.AddDefaultGroup();
					return table;
				}
				if (headerNext)
				{
					current.InitFromNbt(line, version);
					headerNext = false;
					continue;
				}
				string[] fields = line.Split(';');
				switch (fields[0])
				{
					case TAG_SETTINGS:
						table.PassWordManagement = int.Parse(fields[1]);
						table.mManageCardSoft = int.Parse(fields[2]);
						table.CardsoftMailRecepients = fields.Length > 3 ? fields[3] : "";
						break;
					case TAG_PASSWORD:
						table.mPasswords[int.Parse(fields[1])] = fields[2];
						break;
					case TAG_GROUP:
						Group group = new Group();
						table.Groups.Add(group);
						current = group;
						headerNext = true;
						break;
					case TAG_USER:
						User user = new User();
						table.Users.Add(user);
						current = user;
						headerNext = true;
						break;
					default:
						if (current != null)
						{
							current.ProcesLineFromNbt(line, version);
						}
						break;
				}
			}
			table.AddDefaultGroup();
			IncompleteIniFileException incomplete = new IncompleteIniFileException();
			incomplete.mObject = table;
			throw incomplete;
		}

		private void AddDefaultGroup()
		{
			if (GetGroup(Group.DEFAULT_GROUP) == null)
			{
				Groups.Insert(0, new Group(Strings.UserGroupDumber, Group.DEFAULT_GROUP));
			}
		}

		public void WriteToXml(XmlTextWriter xW)
		{
			xW.WriteStartElement("USERS");
			foreach (User user in Users)
			{
				xW.WriteStartElement("USER");
				xW.WriteAttributeString("ID", user.mId + "");
				xW.WriteAttributeString("NAME", user.Name ?? "");
				xW.WriteAttributeString("GROUP", user.Group + "");
				xW.WriteAttributeString("CARD", user.ProximityCard.HasValue ? user.ProximityCard.Value + "" : "");
				xW.WriteAttributeString("TAG", user.ProximityTag.HasValue ? user.ProximityTag.Value + "" : "");
				xW.WriteAttributeString("EMAIL", user.EmailAddress ?? "");
				xW.WriteEndElement();
			}
			xW.WriteEndElement();
			xW.WriteStartElement("GROUPS");
			foreach (Group group in Groups)
			{
				xW.WriteStartElement("GROUP");
				xW.WriteAttributeString("ID", group.mId + "");
				xW.WriteAttributeString("NAME", group.Name ?? "");
				xW.WriteEndElement();
			}
			xW.WriteEndElement();
		}

		public int RequiredPages
		{
			get { return 1 + (Users.Count + Groups.Count) / USERS_PER_PAGE; }
		}

		/// <summary>
		/// Page n lists the groups and users from position (n - 1) * 40 on, each followed by its
		/// rules.
		/// </summary>
		public void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int pageNumber)
		{
			List<UserGroupBase> all = new List<UserGroupBase>();
			all.AddRange(Groups);
			all.AddRange(Users);
			int first = (Math.Max(pageNumber, 1) - 1) * USERS_PER_PAGE;
			for (int i = first; i < all.Count && i < first + USERS_PER_PAGE; i++)
			{
				element.AddData((all[i] is Group ? Rsm.GetString("Group") : Rsm.GetString("User")) + " " + all[i].mId + ": ", all[i].Name, 4, 1);
				all[i].PrintAccessRules(element, tabel);
			}
			element.AddBlankLine();
		}

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
