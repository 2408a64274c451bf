/*
 * Turns InputButton into a digital input by reporting IsDigitalInput as true and input inversion
 * as unavailable, with every other behaviour inherited from InputButton.
 */
namespace DigitalInputs
{
	internal class DigitalInput : InputButtons.InputButton
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DigitalInput()
		{
		}

		public override bool HasInputInverted
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		public override bool IsDigitalInput
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
	}
}
