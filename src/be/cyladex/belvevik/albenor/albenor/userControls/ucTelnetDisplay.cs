/*
 * Shows a console for an AudioIpSession and lets the user connect to it and trigger a test. The
 * constructor creates the session as Communicator and data-binds labels, the text box and both
 * buttons to its properties, so connection state drives the UI. Initialize configures the session,
 * registers SetTelnetConsoleText as its console callback and connects. Text from the session is
 * marshalled to the UI thread and appended in colour. The option properties read and write the
 * session's settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.resources.Resources;
using be.cyladex.irtable.irtable.serialtype;
using System.Resources;
using System.ComponentModel;
using TelnetComms;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
    public partial class ucTelnetDisplay : ucTest, INotifyPropertyChanged, ILineEndingOptions
    {
        private delegate void RaisePropertyChangedHandler(string text);
        private delegate void SetConsoleTextHandler(string text, Color color);
        ResourceManager resources;

        public ucTelnetDisplay()
        {
            // Communicator is assigned before the bindings below and before any call that casts it
            // to AudioIpSession.
            resources = new ResourceManager(Properties.Resources.BelvevikNames, typeof(BelvevikNames).Assembly);

            Communicator = new AudioIpSession();

            InitializeComponent();

            // Bindings run after InitializeComponent because the bound controls are created there.
            // The save button is bound to the session's connect state and text, so it serves as
            // the connect button.
            lblChannel.DataBindings.Add("Text", Communicator, "ConnStatusName");
            txtSpecialCodes.DataBindings.Add("Text", Communicator, "IpAddress");
            btnSaveToFile.DataBindings.Add("Enabled", Communicator, "ConnectButtonAvailable");
            btnSaveToFile.DataBindings.Add("Text", Communicator, "ConnectButtonText");
            btnTest.DataBindings.Add("Enabled", Communicator, "SendButtonAvailable");
            txtSpecialCodes.DataBindings.Add("Enabled", Communicator, "ConnectButtonAvailable");
        }

        /// <summary>
        /// The isAsciiComms flag is passed to SetHexOutput. The console callback is added before
        /// Connect, so output from connecting onward has a place to go.
        /// </summary>
        public void Initialize(string ipAddress, SerialType device, bool isAsciiComms)
        {
            (Communicator as AudioIpSession).IpAddress = ipAddress;
            (Communicator as AudioIpSession).SetSerialType(device);
            (Communicator as AudioIpSession).SetHexOutput(isAsciiComms);
            (Communicator as AudioIpSession).AddConsoleCallback(new SetTelnetConsoleCallback(SetTelnetConsoleText));
            (Communicator as AudioIpSession).Connect();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // A visible control asks for at least 200 pixels of height, replacing the designer's
            // 150. A hidden one asks for none, so it takes no space in its parent's layout.
            if (Visible)
            {
                MinimumSize = new Size(0, 200);
            }
            else
            {
                MinimumSize = new Size(0, 0);
            }
        }

        #region Control event handlers

        void btnSaveToFile_Click(object e, EventArgs f)
        {
            (Communicator as AudioIpSession).Connect();
        }
        #endregion

        /// <summary>
        /// Only the test flag is used, and it controls whether the session may send. The record and
        /// delete flags are ignored.
        /// </summary>
        internal override void SetButtonsEnabled(bool record, bool test, bool delete)
        {
            (Communicator as AudioIpSession).SetSendEnabled(test);
        }

        public void SetTelnetConsoleText(string text, Color color)
        {
            // Invoke blocks the calling thread until the UI thread has appended the text.
            if (reConsoleMessages.InvokeRequired)
            {
                SetConsoleTextHandler d = new SetConsoleTextHandler(SetTelnetConsoleText);
                Invoke(d, new object[] { text, color });
            }
            else
            {
                // Moving the caret to the end with an empty selection makes SelectionColor apply
                // only to the text appended next. Each call adds one line.
                reConsoleMessages.SelectionStart = reConsoleMessages.TextLength;
                reConsoleMessages.SelectionLength = 0;

                reConsoleMessages.SelectionColor = color;
                reConsoleMessages.AppendText(text + Environment.NewLine);
                reConsoleMessages.ScrollToCaret();
            }
        }

        void btnSend_Click(object e, EventArgs f)
        {
            // btnTest is wired to this handler. The click is raised as the base class test event
            // and does not send anything directly.
            RaiseButtonTest_ClickedEvent(e, f);
        }

        #region Getters/setters

        public bool IsAsciiComms
        {
            get { return (Communicator as AudioIpSession).GetHexOutput(); }
            set { (Communicator as AudioIpSession).SetHexOutput(value); }
        }

        public bool AddCarriageReturn
        {
            get { return (Communicator as AudioIpSession).GetAddCarriageReturn(); }
            set { (Communicator as AudioIpSession).SetAddCarriageReturn(value); }
        }

        /// <summary>
        /// Maps to the session's line-break setting.
        /// </summary>
        public bool AddLineFeed
        {
            get { return (Communicator as AudioIpSession).GetAppendLineBreak(); }
            set { (Communicator as AudioIpSession).SetAppendLineBreak(value); }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // The event is raised on the UI thread, because bound controls must be updated on
                // that thread.
                if (InvokeRequired)
                {
                    RaisePropertyChangedHandler d = new RaisePropertyChangedHandler(RaisePropertyChanged);
                    Invoke(d, new object[] { propertyName });
                }
                else
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
