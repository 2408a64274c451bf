/*
 * Base control for a test panel that offers four click events (record, batch record, test and
 * delete) and a Communicator slot that derived controls fill. A derived control wires its buttons
 * to the protected Raise methods and overrides SetButtonsEnabled to decide which buttons are
 * enabled.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using be.cyladex.belvevik.albenor.albenor.communication;
using be.cyladex.belvevik.albenor.Properties;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
	public class ucTest : UserControl
	{
		public event SerialTesterClickEventHandler ButtonRecord_Clicked;

		public event SerialTesterClickEventHandler ButtonBatchRecord_Clicked;

		public event SerialTesterClickEventHandler ButtonTest_Clicked;

		public event SerialTesterClickEventHandler ButtonDelete_Clicked;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ucTest()
		{
			InitializeComponent();
		}
        /// <summary>
        /// Each Raise method ignores the button's sender and EventArgs and passes this control
        /// instead, so subscribers learn which panel was clicked, not which button. If no handler
        /// is attached, the null-conditional call does nothing.
        /// </summary>
        protected void RaiseButtonRecord_ClickedEvent(object sender, EventArgs e)
        {
            ButtonRecord_Clicked?.Invoke(this);
        }

        protected void RaiseButtonBatchRecord_ClickedEvent(object sender, EventArgs e)
        {
            ButtonBatchRecord_Clicked?.Invoke(this);
        }

        protected void RaiseButtonTest_ClickedEvent(object sender, EventArgs e)
        {
            ButtonTest_Clicked?.Invoke(this);
        }

        protected void RaiseButtonDelete_ClickedEvent(object sender, EventArgs e)
        {
            ButtonDelete_Clicked?.Invoke(this);
        }

		/// <summary>
		/// Has no effect in the base control. A derived control overrides it to gate its own
		/// buttons.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetButtonsEnabled(bool record, bool test, bool delete)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ucTest));
			SuspendLayout();
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Name = Resources.ucTest_Name;
			ResumeLayout(false);
		}
        public SerialCommunicator Communicator { get; set; }

		private IContainer components;
	}
}
