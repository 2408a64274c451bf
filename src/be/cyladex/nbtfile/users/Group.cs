using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// A group of users that share access rules. Group 1 is the default group of every user; id 0
	/// is the "no group" entry of the pickers and is never stored.
	/// </summary>
	public class Group : UserGroupBase
	{
		public const int DEFAULT_GROUP = 1;

		public Group()
			: base()
		{
		}

		public Group(string name, int id)
			: base()
		{
			Name = name;
			mId = id;
		}

		public override object Clone()
		{
			Group copy = new Group();
			copy.mId = mId;
			CopyStateTo(copy);
			return copy;
		}

		public override bool Equals(object obj)
		{
			return obj is Group && ((Group)obj).mId == mId;
		}

		public override int GetHashCode()
		{
			return mId;
		}

		public override void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
		{
			stwr.writeln(new object[] { ";", mId, Name });
			base.WriteToNbt(stwr, table);
		}
	}
}
