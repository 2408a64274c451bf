/*
 * An HVAC input interface whose mOption field sets how many extra input interfaces travel with it.
 * mOption starts at 1 in the constructor. AddExtraInterfaces passes mOption - 1 as the count for
 * type 42, and ChangeAddress moves those extras along with the main address. Each extra is created
 * with mOption 0, so it adds no extras of its own.
 */
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.doip.interfaces
{
	public class AirzoneInterface : HVACInputInterface
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal AirzoneInterface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
			mOption = 1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void AddExtraInterfaces(DoipTable table)
		{
			if (mOption != 0)
			{
				// With the default mOption of 1, the value passed here is 0.
				AddExtraInterfaces(table, 42, mOption - 1);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void ChangeAddress(BusAdres address, DoipTable table)
		{
			if (mOption != 0)
			{
				// The extras sit at the addresses just after this one. For example, with mOption
				// 3, old+1 and old+2 move to new+1 and new+2. The loop reads base.Address before
				// base.ChangeAddress is called below.
				for (int i = 1; i <= mOption - 1; i++)
				{
					table.ChangeAddresForInputInterface(base.Address.GetHashCode() + i, address.GetHashCode() + i);
				}
			}
			base.ChangeAddress(address, table);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override InputInterface CreateExtraInterfaceWhithoutAddress(DoipTable table, int type)
		{
			InputInterface inputInterface = base.CreateExtraInterfaceWhithoutAddress(table, type);
			// When the extra is itself an AirzoneInterface, mOption 0 makes its AddExtraInterfaces
			// and ChangeAddress skip their extra-interface branches.
			inputInterface.mOption = 0;
			return inputInterface;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetMaxExtraCount()
		{
			return 3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetTDS()
		{
			return 14060;
		}
	}
}
