/*
 * Marks a TTButton as a touch-panel button and reports edge triggering and input inversion as
 * unavailable, while HasButtonEnbable and HasRemoteEnable keep TTButton's answers.
 */
namespace TouchPanelButtons
{
	internal class TouchPanelButton : be.cyladex.nbtfile.doip.TTButton
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TouchPanelButton()
		{
		}

		public override bool IsTouchPanelButton
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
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
