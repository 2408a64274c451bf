/*
 * Sends a serial code through a local RS-232 port and reports the outcome through the events
 * inherited from SerialCommunicator. Callers set the port name and baud rate first. Each
 * SendSerialCode call then opens a new port, hands it to the code's own test routine and closes it
 * again.
 */
using System;
using System.IO.Ports;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.constants;
using be.cyladex.belvevik.albenor.albenor.classes;
using be.cyladex.belvevik.albenor.albenor.communication;

namespace SerialTesting
{
    internal class RS232Tester : SerialCommunicator
    {
        /// <summary>
        /// Stays 0 until SetBaudRate is called, and is read only when a send opens the port.
        /// </summary>
        private int baudrate;
        private string comport;

        public string GetPortName()
        {
            return this.comport;
        }

        public void SetPortName(string comport)
        {
            this.comport = comport;
        }

        public void SetBaudRate(int baudrate)
        {
            this.baudrate = baudrate;
        }

        /// <summary>
        /// ActionStarting is raised first and ActionFinished is raised from the finally block, so
        /// listeners get both even when opening or sending throws. A failure is reported as a reply
        /// that carries the exception message.
        /// </summary>
        internal override void SendSerialCode(SerialCode serialCode, CarrierType carrierType)
        {
            RaiseActionStarting();

            SerialPort serialport = null;
            try
            {
                serialport = new SerialPort(GetPortName());
                serialport.BaudRate = this.baudrate;
                serialport.DataBits = 8;
                serialport.Parity = Parity.None;
                serialport.StopBits = StopBits.One;
                serialport.ReadTimeout = 10;
                serialport.Open();

                // Any result other than the exact string "Done" is passed on as a text reply, and
                // "Done" produces no reply at all.
                String result = serialCode.TestCodeOnRS232(serialport);
                if (result != "Done")
                    RaiseInterfaceReplyReceived(InterfaceCommands.SEND_IR_CODE, result);

                serialport.Close();
            }
            catch (Exception ex)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.SendIR, ex.Message);
                // After a failure the port may be unset, closed or open. Only an open port is
                // closed, and an error during that close is ignored so it cannot replace the reply
                // already raised.
                if(serialport != null)
                {
                    if (serialport.IsOpen)
                    {
                        try
                        {
                            serialport.Close();
                        }catch(Exception)
                        {

                        }
                    }
                }
            }
            finally
            {
                RaiseActionFinished();
            }
        }

    }
}
