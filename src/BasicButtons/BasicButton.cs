/*
 * A TTButton variant that reports no button-enable, edge-trigger, input-inversion or remote-enable
 * capability; BistableInput derives from it and inherits all four false answers.
 */
namespace BasicButtons
{
	internal class BasicButton : be.cyladex.nbtfile.doip.TTButton
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public BasicButton()
		{
		}

		/// <summary>
		/// The override has to keep the base member's spelling HasButtonEnbable, because renaming
		/// only this side stops it from compiling as an override.
		/// </summary>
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

		public override bool HasRemoteEnable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}
	}
}
