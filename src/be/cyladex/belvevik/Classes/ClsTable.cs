/*
 * Three small data holders. ClsTable pairs a fixed 65535-byte buffer with a typed list, and gives
 * each its own length counter. MonitorMessage tags an object array with one of three type codes.
 * FncSelectorChangendListener is event data that carries one string.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace be.cyladex.belvevik.classes
{
    public class ClsTable<T>
    {
        /// <summary>
        /// Both counters start at 0, and this class never updates them to match the buffer or the
        /// list.
        /// </summary>
        public int ZendLen;
        public int CompleteLen;

        public byte[] Zend;
	    public List<T> Complete;

	    public ClsTable()
        {
            this.ZendLen = 0;
            this.CompleteLen = 0;
            this.Zend = new byte[65535];
            this.Complete = new List<T>();
        }
    }


    public class MonitorMessage
    {
        public const int CONNECT = 1;
        public const int DISCONNECT = 2;
        public const int SHOWFORM = 3;
  
        public object[] mData;
        public int mType;

        public MonitorMessage(int type, object[] data)
        {
            this.mType = type;
            this.mData = data;
        }
    }
    public class FncSelectorChangendListener : EventArgs
    {
        private String mText;

        public FncSelectorChangendListener(String text)
        {
            this.mText = text;
        }

        public String getText()
        {
            return this.mText;
        }

    }
}
