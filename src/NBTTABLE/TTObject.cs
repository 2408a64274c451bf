using System;

namespace NBTTABLE
{
	/// <summary>
	/// Base of the named objects of the table that are no device: rooms, security zones and the
	/// Servus panels. A central unit of 0 or below marks an object shared by all central units.
	/// </summary>
	public abstract class TTObject : ICloneable
	{
		public int mCentrale;

		public string Name { get; set; }

		protected TTObject(string name)
		{
			Name = name ?? "";
		}

		/// <summary>
		/// The typed copy that Clone hands out; each kind copies its own fields.
		/// </summary>
		protected abstract TTObject CopyObject();

		object ICloneable.Clone()
		{
			return CopyObject();
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
