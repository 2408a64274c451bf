using System;
using Nbt.Serialization;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Base of the objects that write themselves to the installation file and read themselves back
	/// from it: the INbtSerializable contract with a name and a copy. InitFromNbt reads the header
	/// line of an object, ProcesLineFromNbt every line after it, WriteToNbt writes both.
	/// </summary>
	public abstract class NbtObject : INbtSerializable, ICloneable
	{
		private string mName;

		public virtual string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public abstract void WriteToNbt(NbtStreamWriter writer, DoipTable table);

		public abstract void InitFromNbt(string line, int version);

		public abstract void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false);

		/// <summary>
		/// A field by field copy; objects that hold lists override it to copy those too.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}
	}
}
