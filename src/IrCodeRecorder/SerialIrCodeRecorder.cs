/*
 * Drives a serial IR device through one ClsCom connection: SendSerialCode plays a SerialCode on
 * the flasher at the stored address, and RecordIr captures a code and checks its bytes before
 * handing it on. Each action opens the port on demand, reports failures as command results through
 * RaiseInterfaceReplyReceived, closes the port and then calls RaiseActionFinished. When the port
 * cannot be opened, the action returns right after the COMMUNICATION_ERROR reply. While a call
 * runs, ClsCom events are forwarded as progress replies. The port name and baud rate are set at
 * construction, and the port name and flasher address can be changed between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.belvevik.albenor.albenor.communication;
using be.cyladex.irtable.irtable;
using be.cyladex.belvevik.albenor.albenor;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.communication;

namespace IrCodeRecorder
{
    class SerialIrCodeRecorder:SerialCommunicator
    {
        /// <summary>
        /// Single connection reused by every send and record; each action opens it if needed and
        /// closes it at its end.
        /// </summary>
        private ClsCom mClsCom;
        /// <summary>
        /// Flasher address passed to TestCodeOnFlasher; it stays 0 until SetFlasherAddress is
        /// called.
        /// </summary>
        private byte mComNr;

        internal SerialIrCodeRecorder()
        {
            InitMembers();
        }

        /// <summary>
        /// Stops ClsCom's interrupt handling only while the port reports itself open, and leaves
        /// the port open.
        /// </summary>
        override internal void UnsubscribeFromPorts()
        {
            if (mClsCom.PortOK)
            {
                mClsCom.StopInt();
            }
        }
        /// <param name="Code">The Code that needs to be sent</param>
        /// <param name="Carrier">The Receiver type to send the Code</param>
        override internal void SendSerialCode(SerialCode Code, CarrierType Carrier)
        {
            // The port is opened lazily, and PortOK is checked again because ensureOpen can leave
            // it closed.
            if (!mClsCom.PortOK)
            {
                mClsCom.ensureOpen();
            }
            if (!mClsCom.PortOK)
            {
                // This path returns before any handler is attached, so no ActionFinished is raised
                // for it.
                RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, IRCommandResults.COMMUNICATION_ERROR);
                return;
            }
            // Progress events during the test become RECORDING_ALREADY_IN_PROGRESS replies; the
            // handler is detached after the catch blocks whatever the outcome.
            mClsCom.CommunicationInProgress += CommunicationInProgress;
            try
            {
                Code.TestCodeOnFlasher(GetFlasherAddress(), mClsCom, Carrier);
            }
            catch (NoAVInterfaceException nAVie)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, IRCommandResults.UNKNOWN_AV_INSTALLER);
            }
            catch (NullReferenceException nre)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, IRCommandResults.NULL_REFERENCE_CODE_LUIE);
            }
            catch (CodeTooLongException cte)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, IRCommandResults.CODE_TOO_LONG);
            }
            catch (ComTimeOutException cte)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, IRCommandResults.COM_TIME_OUT);
            }
            catch (ComException ce)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, IRCommandResults.COM_ERROR);
            }
            catch (Exception e)
            {
                // Any other exception maps to UNKNOWN_ERROR, so the teardown below always runs
                // once the port was open.
                RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, IRCommandResults.UNKNOWN_ERROR);
            }
            // Teardown order: detach, stop interrupts, close, and only then signal that the action
            // finished.
            mClsCom.CommunicationInProgress -= CommunicationInProgress;
            mClsCom.StopInt();
            mClsCom.Close();
            RaiseActionFinished();
        }
        override internal void RecordIr(CarrierType ToRecord)
        {
            if (!mClsCom.PortOK)
            {
                mClsCom.ensureOpen();
            }
            if (!mClsCom.PortOK)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.COMMUNICATION_ERROR);
                return;
            }
            try
            {
                // Handlers are attached before RecordCode, which returns the captured reply;
                // WAITING_FOR_CODE and in-progress replies arrive through them while it waits.
                mClsCom.ReadyToRecordCode += ReadyToRecordCode_Recording;
                mClsCom.CommunicationInProgress += CommunicationInProgress;
                byte[] bResult = mClsCom.RecordCode(ToRecord);
                mClsCom.ReadyToRecordCode -= ReadyToRecordCode_Recording;
                mClsCom.CommunicationInProgress -= CommunicationInProgress;
                // Byte 0 of the reply is skipped and copying stops at the first 255; e.g. {7, 40,
                // 12, 3, 5, 6, 9, 1, 2, 255, 0} gives the eight bytes 40 to 2, and {7, 40, 255}
                // gives just {40}.
                List<byte> lCodeList = new List<byte>();
                for (int i = 1; i < bResult.Length; i++)
                {
                    if (bResult[i] == 255)
                    {
                        break;
                    }
                    lCodeList.Add(bResult[i]);
                }
                // Up to 253 code bytes are accepted; 254 or more is reported as CODE_TOO_LONG.
                if (lCodeList.Count > 253)
                { // Code too long
                    RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.CODE_TOO_LONG);
                }
                else
                {
                    // The count of at least 8 is tested first, so the first 8 bytes can be read.
                    if (lCodeList.Count < 8 ||
                        lCodeList[0] == 255 ||
                        lCodeList[1] == 255 ||
                        lCodeList[2] == 255 ||
                        lCodeList[3] == 255 ||
                        lCodeList[4] == 255 ||
                        lCodeList[5] == 255 ||
                        lCodeList[6] == 255 ||
                        lCodeList[7] == 255)
                    { // Code must be at least 8 bytes, first digit of counter must be the carrier frequency (<255), the counters must be smaller than 255, if not, nothing got recorded.
                        // A short result such as the {40} above is reported as NOTHING_RECORDED
                        // rather than as a code.
                        RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.NOTHING_RECORDED);
                    }
                    else
                    {
                        // The code handed on has neither the skipped leading byte nor the 255 end
                        // marker.
                        RaiseCodeRecordedEvent(lCodeList.ToArray());
                    }
                }
                // StopInt runs only when RecordCode returned normally; after an exception only the
                // Close below runs.
                mClsCom.StopInt();
            }
            catch (NoAVInterfaceException nAVie)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.UNKNOWN_AV_INSTALLER);
            }
            catch (ComTimeOutException cte)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.COM_TIME_OUT);
            }
            catch (ComException ce)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.COM_ERROR);
            }
            catch (Exception e)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.UNKNOWN_ERROR);
            }
            mClsCom.Close();
            RaiseActionFinished();
        }
        // Event handler
        private void CommunicationInProgress()
        {
            RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.RECORDING_ALREADY_IN_PROGRESS);
        }

        // Event handler
        private void ReadyToRecordCode_Recording()
        {
            RaiseInterfaceReplyReceived(InterfaceCommands.RECORD_IR_CODE, IRCommandResults.WAITING_FOR_CODE);
        }

        /// <summary>
        /// The port name is resource text10 followed by ClsGlb.mIrSoftPort, at 19200 baud; if
        /// either assignment throws, the name falls back to resource text11 and the baud rate may
        /// be left unset.
        /// </summary>
        private void InitMembers()
        {
            mClsCom = new ClsCom();
            try
            {
                mClsCom.ComLib.PortName = be.cyladex.belvevik.albenor.albenor.Properties.Resources.text10 + ClsGlb.mIrSoftPort;
                mClsCom.ComLib.BaudRate = 19200;
            }
            catch (Exception e)
            {
                mClsCom.ComLib.PortName = be.cyladex.belvevik.albenor.albenor.Properties.Resources.text11;
            }
        }

        public string GetPortName()
        {
            return mClsCom.ComLib.PortName;
        }

        /// <summary>
        /// The port that the next test or recording opens; a name the port refuses (an empty one)
        /// leaves the port as it was.
        /// </summary>
        public void SetPortName(string value)
        {
            try
            {
                mClsCom.ComLib.PortName = value;
            }
            catch (Exception e)
            {
            }
        }

        public byte GetFlasherAddress()
        {
            return mComNr;
        }

        public void SetFlasherAddress(byte value)
        {
            mComNr = value;
        }
    }
}
