/*
 * Base class for the interface testers, owning the five events and the protected helpers that
 * raise them. Its virtual record, send and unsubscribe operations do nothing until a subclass
 * overrides them. Subclasses do the actual I/O and call the Raise methods to report starts,
 * finishes, progress, replies and recorded codes.
 */
using System;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using be.cyladex.belvevik.albenor.albenor.classes;

namespace be.cyladex.belvevik.albenor.albenor.communication
{
    public delegate void SerialTesterCodeRecordedEventHandler(SerialCommunicator sender, byte[] codeBytes);
    public delegate void SerialTesterEventHandler(SerialCommunicator sender);
    public delegate void SerialTesterProgressHandler(SerialCommunicator sender, InterfaceProgressEventArgs args);
    public delegate void SerialTesterInterfaceResponse(SerialCommunicator sender, InterfaceResultEventArgs args);
    public class SerialCommunicator
    {
        public event SerialTesterCodeRecordedEventHandler CodeRecorded;
        public event SerialTesterEventHandler ActionStarting;
        public event SerialTesterEventHandler ActionFinished;
        public event SerialTesterProgressHandler ProgressReceived;
        public event SerialTesterInterfaceResponse InterfaceReplyReceived;

        /// <summary>
        /// Each Raise method checks for subscribers first, so it does nothing when none are
        /// attached. Handlers run synchronously on the thread that raised them.
        /// </summary>
        protected void RaiseCodeRecordedEvent(byte[] codeBytes)
        {
            if (CodeRecorded != null)
                CodeRecorded(this, codeBytes);
        }
        protected void RaiseInterfaceReplyReceived(InterfaceCommands command, IRCommandResults result)
        {
            if (InterfaceReplyReceived != null)
                InterfaceReplyReceived(this, new InterfaceResultEventArgs(command, result));
        }
        /// <summary>
        /// This overload takes text instead of a result code, for example an exception message.
        /// </summary>
        protected void RaiseInterfaceReplyReceived(InterfaceCommands command, String message)
        {
            if (InterfaceReplyReceived != null)
                InterfaceReplyReceived(this, new InterfaceResultEventArgs(command, message));
        }
        protected void RaiseProgressReceived(int count, int total)
        {
            if (ProgressReceived != null)
                ProgressReceived(this, new InterfaceProgressEventArgs(count, total));
        }

        #region sub-access methods

        /// <summary>
        /// These are default no-ops, so calling them on the base class, or on a subclass that does
        /// not override them, has no effect.
        /// </summary>
        internal virtual void RecordIr(CarrierType carrierType)
        {

        }

        internal virtual void SendSerialCode(SerialCode serialCode, CarrierType carrierType)
        {

        }

        internal virtual void UnsubscribeFromPorts()
        {

        }

        internal void RaiseActionStarting()
        {
            if (ActionStarting != null)
                ActionStarting(this);
        }

        internal void RaiseActionFinished()
        {
            if (ActionFinished != null)
                ActionFinished(this);
        }
        #endregion
    }
}
