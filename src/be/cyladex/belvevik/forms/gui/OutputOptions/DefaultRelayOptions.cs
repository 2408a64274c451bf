/*
 * Shows and edits the power value of a relay output in one text box. Assigning a relay through
 * DataModel or Relay copies its mPower into the box, and leaving the box parses the text and
 * writes it back to that same relay. The relay is the only shared state, so it has to be assigned
 * before the box can be left.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using be.cyladex.belvevik.forms.gui.Attributes;
using be.cyladex.belvevik.forms.IInterfaces;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    [OutputOptions(typeof(TTRelay), true)]
    public partial class DefaultRelayOptions : UserControl, TTInterfaceScreenPart
    {
        private TTRelay _relay;

        #region public properties

        public TTRelay Relay
        {
            get
            {
                return _relay;
            }
            set
            {
                // Assigning the same relay again does not refresh the text box.
                if (_relay == value) { return; }
                BeforeRelayChange();
                _relay = value;
                AfterRelayChange();
            }
        }

        #endregion

        #region constructor

        public DefaultRelayOptions()
        {
            InitializeComponent();
        }

        #endregion

        #region private functions

        private void AfterRelayChange()
        {
            if (Relay == null) { return; }

            // A null relay leaves the previous relay's power in the box.
            txbPower.Text = Relay.mPower.ToString();
        }

        private void BeforeRelayChange()
        {
        }

        #endregion

        #region events

        /// <summary>
        /// This runs only when focus leaves the box, so typing alone changes nothing on the relay.
        /// </summary>
        private void txbPower_Leave(object sender, EventArgs e)
        {
            try
            {
                // Empty or non-numeric text throws FormatException, and the box is reset to the
                // stored power.
                int power = Int32.Parse(txbPower.Text);
                // Int32.Parse accepts surrounding spaces and a sign, so " -5 " stores -5 and "12"
                // stores 12. Text beyond the int range throws OverflowException, which this catch
                // does not take.
                Relay.mPower = power;
            }
            catch (FormatException)
            {
                txbPower.Text = Relay.mPower.ToString();
            }
        }

        #endregion

        #region TTInterfaceScreenPart Members

        public Interface TTinterface { get; set; }

        public object DataModel
        {
            get { return Relay; }
            set
            {
                // Null fails this test and throws.
                if (value is TTRelay)
                {
                    // This goes through the Relay setter, so assigning the current relay again
                    // leaves the box as it is.
                    Relay = (TTRelay)value;
                }
                else
                {
                    throw new InvalidCastException(string.Format("Data model must by an instance of {0}", typeof(TTRelay).Name));
                }
            }
        }

        public void OnActivation(params object[] paramaterObject)
        {
        }
        #endregion
    }
}
