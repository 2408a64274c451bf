/*
 * A TTButton variant that reports button enable, edge triggering and input inversion as
 * unavailable; unlike BasicButton it does not override HasRemoteEnable, so remote enable is
 * whatever TTButton reports.
 */
namespace SimpleButtons
{
	internal class SimpleButton : be.cyladex.nbtfile.doip.TTButton
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SimpleButton()
		{
		}

		public override bool HasButtonEnbable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		public override bool HasEdgeTriggered
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		public override bool HasInputInverted
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}
	}
}
