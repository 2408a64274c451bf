/*
 * Turns SignalInput into a digital signal input: IsDigitalInput reports true and input inversion
 * is reported as unavailable, while all other behaviour is inherited from SignalInput.
 */
namespace DigitalSignalInputs
{
	internal class DigitalSignalInput : SignalInputs.SignalInput
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DigitalSignalInput()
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
