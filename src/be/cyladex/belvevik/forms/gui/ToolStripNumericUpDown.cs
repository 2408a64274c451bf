using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary>
    /// A NumericUpDown control hosted inside of a ToolStripControlHost
    /// for use with Visual Studio's ToolStrip designer UI
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        /// <summary>
        /// The host is 38 wide around a control pinned at 35 by equal minimum and maximum sizes, so
        /// the tool strip cannot stretch it.
        /// </summary>
        public ToolStripNumericUpDown()
                : base(new NumericUpDown())
        {
            Size = new System.Drawing.Size(38, 23);
            NumericUpDown control = (Control as NumericUpDown);
            control.Size = new System.Drawing.Size(35, 23);
            control.MaximumSize = new System.Drawing.Size(35, 23);
            control.MinimumSize = new System.Drawing.Size(35, 23);
            control.AutoSize = false;
            control.TextAlign = HorizontalAlignment.Right;
        }
        
        // Add all properties you want exposed from the numeric up down control.
        public NumericUpDown NumericUpDownControl
        {
            get { return Control as NumericUpDown; }
        }

        public decimal Value
        {
            get { return NumericUpDownControl.Value; }
            // NumericUpDown rejects values outside Minimum..Maximum with
            // ArgumentOutOfRangeException.
            set { NumericUpDownControl.Value = value; }
        }

        public decimal Maximum
        {
            get { return NumericUpDownControl.Maximum; }
            set { NumericUpDownControl.Maximum = value; }
        }

        public decimal Minimum
        {
            get { return NumericUpDownControl.Minimum; }
            set { NumericUpDownControl.Minimum = value; }
        }

        // Subscribe and unsubscribe the control events you wish to expose. 
        protected override void OnSubscribeControlEvents(Control c)
        {
            // ValueChanged is forwarded only while the control is hosted. It is unhooked again in
            // OnUnsubscribeControlEvents.
            base.OnSubscribeControlEvents(c);
            ((NumericUpDown)c).ValueChanged += new EventHandler(OnValueChanged);
        }

        protected override void OnUnsubscribeControlEvents(Control c)
        {
            base.OnUnsubscribeControlEvents(c);
            ((NumericUpDown)c).ValueChanged -= new EventHandler(OnValueChanged);
        }

        // Raise events on the host for all exposed events.

        public event EventHandler ValueChanged;

        /// <summary>
        /// Re-raises the event with the host item, not the inner control, as sender.
        /// </summary>
        void OnValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }
    }
}
