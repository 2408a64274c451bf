/*
 * Sends IR codes and record requests to one bus device through TDS port connections, and turns the
 * messages those ports report into SerialCommunicator events. SetConnectionsInfo must be called
 * first, because it stores the ports by central unit and subscribes to their reports.
 * CurrentAddress picks the single device that is both written to and listened to.
 * UnsubscribeFromPorts detaches the handlers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.communication.socket;
using System.Windows.Forms;
using System.IO.Ports;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.irtable;
using System.Threading;
using be.cyladex.nbtbase.constants;
using be.cyladex.belvevik.albenor.albenor.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.albenor.albenor.communication
{
    public delegate void IrCookieInterfaceStatusReceivedEventHandler(IrCommunicator sender, InterfaceStatus status);

    public class IrCommunicator : SerialCommunicator
    {
        public event IrCookieInterfaceStatusReceivedEventHandler IrCookieStatusReceived;

        /// <summary>
        /// Ports are keyed by central-unit number. While this is null, nothing is sent.
        /// </summary>
        SortedList<int, TdsPortWrapper> connections;
        BusAdres busAdres;

        /// <summary>
        /// This is the target of every send and the only sender whose messages are handled. When it
        /// is null, sends are dropped.
        /// </summary>
        public BusAdres CurrentAddress
        {
            get { return this.busAdres; }
            set { this.busAdres = value; }
        }



        /// <summary>
        /// Parts are numbered from 1 up to the part count, inclusive. A wait part blocks the
        /// calling thread for its wait byte times 50 ms, so a wait byte of 4 sleeps 200 ms. Any
        /// other part is sent at once, so parts go out in order with the waits between them.
        /// </summary>
        internal override void SendSerialCode(SerialCode serialCode, CarrierType carrierType)
        {
            for (int i = 1; i <= serialCode.GetCodePartCount(); i++)
            {
                SerialCodePart serialCodePart = serialCode.GetCodeForNr(i);
                if (serialCodePart.IsWaitCode)
                {
                    Thread.Sleep(serialCodePart.GetWaitByte() * 50);
                }
                else
                {
                    SentCodePartNetwork(MakeSenNetworkCodeBytes(serialCodePart));
                }
            }
        }

        public void SetConnectionsInfo(SortedList<int, TdsPortWrapper> connections)
        {
            this.connections = connections;

            RegisterEvents();
        }

        /// <summary>
        /// Each handler is removed before it is added, so repeated calls do not subscribe twice.
        /// Ports that are null or not connected are skipped and get no handlers or InterfaceGet(0)
        /// call.
        /// </summary>
        void RegisterEvents()
        {
            foreach (TdsPortWrapper wpr in connections.Values)
            {
                if (wpr.TdsPort != null && wpr.TdsPort.IsConnected())
                {
                    wpr.TdsPort.InterfaceMessageReport -= new TDSPortReportEventHandler(TdsPortInterfaceMessageReport);
                    wpr.TdsPort.InterfaceMessageReport += new TDSPortReportEventHandler(TdsPortInterfaceMessageReport);
                    wpr.TdsPort.InterfaceReport -= new TDSPortReportEventHandler(DebugPortInterfaceStatus);
                    wpr.TdsPort.InterfaceReport += new TDSPortReportEventHandler(DebugPortInterfaceStatus);
                    wpr.TdsPort.InterfaceGet((byte)0);
                }
            }
        }

        /// <summary>
        /// Bytes 0 to 2 hold the sender's central unit, autobus and autobus address, byte 3 holds
        /// the command and byte 4 the result. Messages shorter than 5 bytes, or from any address
        /// other than CurrentAddress, are ignored.
        /// </summary>
        private void TdsPortInterfaceMessageReport(byte[] busAlarm)
        {
            if (busAlarm.Length < 5)
                return;

            Console.WriteLine(String.Concat("RSP-Message: ", busAlarm.Length));

            BusAdres fromAdres = new BusAdres(busAlarm[0], busAlarm[1], busAlarm[2]);

            if (fromAdres.Equals(CurrentAddress))
            {
                if (IsProgressMessage(busAlarm))
                    RaiseProgressReceived(busAlarm[4], busAlarm[5]);

                // A recorded code goes to CodeRecorded instead of a reply. Every other message,
                // progress messages included, is also reported as a command and result reply.
                if (IsCodeRecorded(busAlarm))
                    HandleCodeRecordedEvent(busAlarm);
                else
                    RaiseInterfaceReplyReceived((InterfaceCommands)busAlarm[3], (IRCommandResults)busAlarm[4]);
            }
        }

        /// <summary>
        /// Exceptions from parsing the status or from the subscribed handler are swallowed here.
        /// </summary>
        private void DebugPortInterfaceStatus(byte[] busAlarm)
        {
            try
            {
                InterfaceStatus status = new InterfaceStatus(busAlarm);

                if(status.mTDS == 14065)
                    if (IrCookieStatusReceived != null)
                    {
                        IrCookieStatusReceived(this,status);
                    }
            }catch(Exception)
            {
            }
        }

        /// <summary>
        /// Command byte 255 marks a progress message, whose bytes 4 and 5 are passed on as the
        /// count and total.
        /// </summary>
        private bool IsProgressMessage(byte[] busAlarm)
        {
            if (busAlarm[3] == 255)
                return true;

            return false;
        }

        private bool IsCodeRecorded(byte[] busAlarm)
        {
            if (busAlarm[3] == (byte)InterfaceCommands.RECORD_IR_CODE && busAlarm[4] == (byte)IRCommandResults.CodeAvailable)
                return true;
            return false;
        }

        /// <summary>
        /// Everything after the 5-byte header is the recorded code, so a 12-byte message yields 7
        /// code bytes.
        /// </summary>
        private void HandleCodeRecordedEvent(byte[] busAlarm)
        {
            byte[] recordBytes = new byte[busAlarm.Length - 5];
            Array.Copy(busAlarm, 5, recordBytes, 0, recordBytes.Length);

            RaiseCodeRecordedEvent(recordBytes);
        }

        internal override void UnsubscribeFromPorts()
        {
            foreach (TdsPortWrapper wpr in connections.Values)
            {
                if (wpr.TdsPort != null && wpr.TdsPort.IsConnected())
                {
                    wpr.TdsPort.InterfaceMessageReport -= new TDSPortReportEventHandler(TdsPortInterfaceMessageReport);
                    wpr.TdsPort.InterfaceReport -= new TDSPortReportEventHandler(DebugPortInterfaceStatus);
                }
            }
        }

        internal override void RecordIr(CarrierType carrierType)
        {
            byte[] recordCommand = GetRecordIrCommand();
            SentCodePartNetwork(recordCommand);
        }

        /// <summary>
        /// The port is chosen by the address's central unit, and the full three-part address is
        /// sent with the payload.
        /// </summary>
        private void SentCodePartNetwork(byte[] p)
        {
            if (CurrentAddress == null)
                return;

            Tds_Port tds = GetTds(CurrentAddress);
            if (tds == null)
                return;

            byte CU = (byte)CurrentAddress.CentralUnit;
            byte AB = (byte)CurrentAddress.Autobus;
            byte AA = (byte)CurrentAddress.AutobusAddress;

            tds.InterfaceMessage(CU, AB, AA, p);
        }

        private Tds_Port GetTds(BusAdres busAdres)
        {
            if (connections == null)
                return null;

            if (connections.ContainsKey(busAdres.CentralUnit))
                return connections[busAdres.CentralUnit].TdsPort;

            return null;
        }

        private byte[] GetRecordIrCommand()
        {
            byte[] retValue = new byte[] { 0x01 };
            return retValue;
        }

        /// <summary>
        /// Prefixes the code with 0x02, so code bytes {A, B} become {0x02, A, B}. The record
        /// command uses the single byte 0x01 instead.
        /// </summary>
        private byte[] MakeSenNetworkCodeBytes(SerialCodePart serialCodePart)
        {
            byte[] codeBytes = serialCodePart.GetCodeBytes();
            byte[] returnBytes = new byte[codeBytes.Length + 1];
            returnBytes[0] = 0x02;
            Array.Copy(codeBytes, 0, returnBytes, 1, codeBytes.Length);

            return returnBytes;
        }
    }
}
