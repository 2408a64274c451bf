/*
 * Lets a type write itself through an NbtStreamWriter and load itself from Nbt text.
 */
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;

namespace Nbt.Serialization
{
	internal interface INbtSerializable
	{
		void WriteToNbt(NbtStreamWriter writer, DoipTable table);

		void InitFromNbt(string Nbt_file, int table_type);

		void ProcesLineFromNbt(string line, int table_type, bool Default = false);
	}
}
