/*
 * Runs a TCP session to a device at IpAddress and the port of the current SerialType, tracking it
 * as NOT_CONNECTED, CONNECTING or CONNECTED. Connect starts an asynchronous connect, and its
 * callback either resets the state or starts a background thread that receives bytes, turns them
 * into text and hands them to the console callbacks. UnsubscribeFromPorts stops that thread,
 * closes the client and waits for the thread to end. Each status change raises PropertyChanged for
 * the button and status-name properties, so bound controls follow the connection. SendSerialCode
 * sends a code over the same TcpClient and shows any reply text as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Net = System.Net;
using System.Net.Sockets;
using Resx = System.Resources;
using Reflect = System.Reflection;

using be.cyladex;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.belvevik.albenor.albenor.communication;
using be.cyladex.belvevik.albenor.albenor.userControls;
using be.cyladex.irtable.irtable;
using be.cyladex.resources.Resources;
using System.Threading;
using be.cyladex.nbtbase.usercontrols;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TelnetComms
{
    class AudioIpSession:SerialCommunicator, INotifyPropertyChanged
    {
        /// <summary>
        /// Looks up the localized status and button strings under the resource base name text12.
        /// </summary>
        private Resx::ResourceManager mResourceManager;
        /// <summary>
        /// Loop flag of the read thread; it is cleared before the client is closed, so the thread's
        /// error handling does not treat the shutdown as a lost connection.
        /// </summary>
        private bool mContinue;
        /// <summary>
        /// Replaced by a new client on every connect attempt, and shared by the read thread and
        /// SendSerialCode.
        /// </summary>
        private Net.Sockets.TcpClient mClient;
        /// <summary>
        /// Multicast console delegate; every added callback gets each received chunk, and the
        /// delegate is also passed to TestCodeOnIP.
        /// </summary>
        private SetTelnetConsoleCallback StInfoCallBack;
        /// <summary>
        /// Second condition of SendButtonAvailable besides being connected.
        /// </summary>
        private bool mAllowSend;
        private Thread mReadThread;
        private AudioIpConnStatus mCurrentStatus;
        /// <summary>
        /// Status display names indexed by the integer value of AudioIpConnStatus.
        /// </summary>
        private String[] mConnStatusNames;
        private SerialType mSerialType;
        private String mIpAddress;
        /// <summary>
        /// Flag read by GetAddCarriageReturn and passed to TestCodeOnIP.
        /// </summary>
        private bool mShortStart;
        /// <summary>
        /// Flag read by GetHexOutput; it picks the text form in Read and is passed to TestCodeOnIP.
        /// </summary>
        private bool mReadBackward;
        /// <summary>
        /// Flag read by GetAppendLineBreak and passed to TestCodeOnIP.
        /// </summary>
        private bool mGenerateSilence;

        public void AddConsoleCallback(SetTelnetConsoleCallback callback)
        {
            StInfoCallBack += callback;
        }

        public void RemoveConsoleCallback(SetTelnetConsoleCallback callback)
        {
            StInfoCallBack -= callback;
        }

        internal SerialType GetSerialType()
        {
            return mSerialType;
        }

        internal void SetSerialType(SerialType value)
        {
            mSerialType = value;
        }

        internal bool GetHexOutput()
        {
            return mReadBackward;
        }

        internal void SetHexOutput(bool value)
        {
            mReadBackward = value;
        }

        public bool GetAddCarriageReturn()
        {
            return mShortStart;
        }

        public void SetAddCarriageReturn(bool value)
        {
            mShortStart = value;
        }

        public bool GetAppendLineBreak()
        {
            return mGenerateSilence;
        }

        public void SetAppendLineBreak(bool value)
        {
            mGenerateSilence = value;
        }

        /// <summary>
        /// Status names are loaded in the order NOT_CONNECTED, CONNECTING, CONNECTED to match the
        /// indexing in ConnStatusName.
        /// </summary>
        internal AudioIpSession()
        {
            mResourceManager = new System.Resources.ResourceManager(be.cyladex.belvevik.albenor.albenor.Properties.Resources.text12, typeof(BelvevikNames).Assembly);
            mIpAddress = "";
            mConnStatusNames = new String[3];
            mConnStatusNames[0] = mResourceManager.GetString(BelvevikNames.IpConnectionStatus_NotConnected);
            mConnStatusNames[1] = mResourceManager.GetString(BelvevikNames.IpConnectionStatus_Connecting);
            mConnStatusNames[2] = mResourceManager.GetString(BelvevikNames.IpConnectionStatus_Connected);
            mContinue = false;
            SetConnStatus(AudioIpConnStatus.NOT_CONNECTED);
        }

        /// <summary>
        /// Works as a toggle: with no address it does nothing, when not connected it starts
        /// connecting, and in any other state, including CONNECTING, it disconnects.
        /// </summary>
        internal void Connect()
        {
            if (mIpAddress == null || mIpAddress == "")
            {
                return;
            }
            if (GetConnStatus() == AudioIpConnStatus.NOT_CONNECTED)
            {
                try
                {
                    // Status goes to CONNECTING before BeginConnect, so the connect button is
                    // disabled while the callback is pending.
                    mClient = new TcpClient();
                    SetConnStatus(AudioIpConnStatus.CONNECTING);
                    mClient.BeginConnect(mIpAddress, GetSerialType().IpPort, new AsyncCallback(ConnectCallback), null);
                }
                catch (Exception e)
                {
                    // If the client or BeginConnect throws, for instance with no SerialType set,
                    // the status goes back so Connect can be tried again.
                    SetConnStatus(AudioIpConnStatus.NOT_CONNECTED);
                }
            }
            else
            {
                UnsubscribeFromPorts();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when the attempt completes, so the status events raised
        /// here come from that thread.
        /// </summary>
        private void ConnectCallback(IAsyncResult result)
        {
            if (!mClient.Connected)
            {
                SetConnStatus(AudioIpConnStatus.NOT_CONNECTED);
                UnsubscribeFromPorts();
                try
                {
                    // EndConnect is called here only to surface the connect error, which is shown
                    // in a message box.
                    mClient.EndConnect(result);
                }
                catch (Exception e)
                {
                    TTMessageBox.Show(e.Message);
                }
                return;
            }
            // mContinue is set before Start so the loop does not exit at once, and the status
            // becomes CONNECTED only after the thread runs.
            mReadThread = new Thread(new ThreadStart(Read));
            mReadThread.Name = "RS232 Audio Read Thread";
            mContinue = true;
            mReadThread.Start();
            SetConnStatus(AudioIpConnStatus.CONNECTED);
        }

        internal void SetSendEnabled(bool value)
        {
            mAllowSend = value;
            FirePropertyChanged("SendButtonAvailable");
        }

        /// <summary>
        /// Blocking receive loop on mReadThread; it exits when mContinue is cleared, when the peer
        /// closes, or when a socket error finds the client disconnected.
        /// </summary>
        private void Read()
        {
            byte[] rec = new byte[1024];
            while (mContinue)
            {
                try
                {
                    int numberReceived = mClient.Client.Receive(rec);
                    // Zero bytes from Receive means the remote side closed the connection.
                    if (numberReceived == 0)
                    {
                        SetConnStatus(AudioIpConnStatus.NOT_CONNECTED);
                        mContinue = false;
                        break;
                    }
                    // Only the first numberReceived bytes are copied, since the rest of the buffer
                    // still holds data from earlier, longer reads; e.g. a 3-byte read gives a
                    // 3-item list.
                    List<byte> actualByteRec = new List<byte>();
                    for (int i = 0; i < numberReceived; i++)
                    {
                        actualByteRec.Add(rec[i]);
                    }
                    // GetHexOutput selects the text form, and received text is always shown in
                    // red.
                    String strReceived = HexConverter.ConvertBytesToText(actualByteRec, GetHexOutput());
                    if (StInfoCallBack != null)
                    {
                        StInfoCallBack(strReceived, Color.Red);
                    }
                }
                catch (SocketException e)
                {
                    // After UnsubscribeFromPorts mContinue is already false, so the error from the
                    // closed socket just ends the loop; a socket error on a client that is still
                    // connected is ignored and receiving resumes.
                    if (mContinue)
                    {
                        if (mClient.Client == null || !mClient.Connected)
                        {
                            SetConnStatus(AudioIpConnStatus.NOT_CONNECTED);
                            mContinue = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the loop flag before closing, then waits at most 10 seconds for the read thread;
        /// the client is closed only when it reports Connected, so a pending attempt is not closed
        /// here.
        /// </summary>
        override internal void UnsubscribeFromPorts()
        {
            mContinue = false;
            SetConnStatus(AudioIpConnStatus.NOT_CONNECTED);
            if (mClient != null)
            {
                if (mClient.Client != null)
                {
                    if (mClient.Connected)
                    {
                        mClient.Close();
                    }
                }
            }
            if (mReadThread != null)
            {
                // wait for the thread to die... (but give it 10 seconds, and not indefinitely)
                mReadThread.Join(10000);
            }
        }

        public AudioIpConnStatus GetConnStatus()
        {
            return mCurrentStatus;
        }

        /// <summary>
        /// Events fire only on an actual change, and they may fire on the connect callback or the
        /// read thread as well as on the caller's thread.
        /// </summary>
        public void SetConnStatus(AudioIpConnStatus value)
        {
            if (mCurrentStatus != value)
            {
                mCurrentStatus = value;
                FirePropertyChanged("ConnectButtonAvailable");
                FirePropertyChanged("ConnectButtonText");
                FirePropertyChanged("SendButtonAvailable");
                FirePropertyChanged("ConnStatusName");
            }
        }

        /// <summary>
        /// While CONNECTING, and for any unknown value, the button shows three dots.
        /// </summary>
        public String ConnectButtonText
        {
            get
            {

                switch (GetConnStatus())
                {
                    case AudioIpConnStatus.CONNECTED:
                        return mResourceManager.GetString(BelvevikNames.ConnectionStatus_Disconnect);
                    case AudioIpConnStatus.NOT_CONNECTED:
                        return mResourceManager.GetString(BelvevikNames.ConnectionStatus_Connect);
                    case AudioIpConnStatus.CONNECTING:
                    default:
                        return "...";
                }
            }
        }

        /// <summary>
        /// Send the Specified Code to the currently connected device
        /// </summary>
        /// <param name="Code">The Code that needs to be sent</param>
        /// <param name="Carrier">The Receiver type to send the Code</param>
        override internal void SendSerialCode(SerialCode Code, CarrierType Carrier)
        {
            // Uses the same client as the read thread; any non-empty reply from TestCodeOnIP is
            // shown as an error.
            String strReply = Code.TestCodeOnIP(GetTcpClient(), GetAddCarriageReturn(), GetAppendLineBreak(), StInfoCallBack, GetHexOutput());
            if (strReply != "")
            {
                TTMessageBox.Show(strReply, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        public TcpClient GetTcpClient()
        {
            return mClient;
        }

        /// <summary>
        /// Offered in both NOT_CONNECTED and CONNECTED, where Connect connects or disconnects.
        /// </summary>
        public bool ConnectButtonAvailable
        {
            get
            {
                return GetConnStatus() != AudioIpConnStatus.CONNECTING;
            }
        }

        public bool SendButtonAvailable
        {
            get
            {
                return GetConnStatus() == AudioIpConnStatus.CONNECTED && mAllowSend;
            }
        }

        public String IpAddress
        {
            get
            {
                return mIpAddress;
            }
            set
            {
                // The event fires only on an actual change, and the next Connect uses the new
                // address.
                if (mIpAddress != value)
                {
                    mIpAddress = value;
                    FirePropertyChanged("IpAddress");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged; // INotifyPropertyChanged implementation
        /// <summary>
        /// Exceptions from any PropertyChanged handler are swallowed, including those from handlers
        /// run on the background threads.
        /// </summary>
        private void FirePropertyChanged(String FieldName)
        {
            try
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(FieldName));
                }
            }
            catch (Exception e)
            {
                //Just don't do anything, it is a work-around.
            }
        }

        public String ConnStatusName
        {
            get
            {
                // Relies on the three statuses having the values 0, 1 and 2 in the order the
                // constructor fills the array; any other value throws IndexOutOfRangeException.
                return mConnStatusNames[(int)GetConnStatus()];
            }
        }
    }
}
