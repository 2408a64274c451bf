/*
 * A TTButton that reports itself as a digital input with a pulse counter and without remote
 * enable, and whose constructor sets its enable switches to match those answers.
 */
namespace PulseCounterButtons
{
	internal class PulseCounterButton : be.cyladex.nbtfile.doip.TTButton
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PulseCounterButton()
		{
			// The starting state matches the capability flags: remote enable is off because
			// HasRemoteEnable reports false, and local button enable is on.
			EnableRemote = false;
			EnableButton = true;
		}

		public override bool IsDigitalInput
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public override bool HasRemoteEnable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		public override bool HasPulseCounter
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
	}
}
