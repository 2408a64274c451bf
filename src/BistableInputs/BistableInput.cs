/*
 * Extends BasicButton so that IsBistable always reads true, while keeping BasicButton's four
 * disabled capabilities.
 */
namespace BistableInputs
{
	internal class BistableInput : BasicButtons.BasicButton
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public BistableInput()
		{
		}

		public override bool IsBistable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// The assigned value is discarded and true is passed to the base setter, so
				// assigning false changes nothing seen through this getter.
				base.IsBistable = true;
			}
		}
	}
}
