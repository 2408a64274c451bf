using System;
using System.Collections.Generic;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A message (function 54): two lines of text shown on the displays in mInterfaces (type 0
    /// message, 1 alarm) with a number of beeps, or an e-mail (type 2) with a subject (text 1),
    /// a body (text 2) and the addresses in mEMailAdressen.
    /// </summary>
    public class TTMessage : TTDevice
    {
        public byte mMessageType;
        /// <summary>
        /// The displays of the message, keyed by interface key.
        /// </summary>
        public SortedList<int, LcdInfo> mInterfaces = new SortedList<int, LcdInfo>();
        public List<string> mEMailAdressen = new List<string>();
        private string mText1 = "";
        private string mText2 = "";
        private int mBeeps;

        public TTMessage(string name, short nr)
            : base(name, 0, 54, nr)
        {
        }

        public string GetText1()
        {
            return mText1;
        }

        public void SetText1(string text)
        {
            mText1 = text ?? "";
        }

        public string GetText2()
        {
            return mText2;
        }

        public void SetText2(string text)
        {
            mText2 = text ?? "";
        }

        public int GetBeeps()
        {
            return mBeeps;
        }

        public void SetBeeps(int beeps)
        {
            mBeeps = beeps;
        }

        /// <summary>
        /// Gives every interface and GUI that can show messages an entry (not shown until chosen);
        /// with removeUnknown, entries of displays that are gone are dropped.
        /// </summary>
        public void CheckLcdInfo(IDictionary<int, InputInterface> iinterfaces, IDictionary<int, DoipGuiTable> guis, bool removeUnknown)
        {
            List<int> known = new List<int>();
            foreach (KeyValuePair<int, InputInterface> pair in iinterfaces)
            {
                if (pair.Value.IsMessageTP())
                {
                    known.Add(pair.Key);
                }
            }
            foreach (KeyValuePair<int, DoipGuiTable> pair in guis)
            {
                if (pair.Value.SupportsMessages())
                {
                    known.Add(pair.Key);
                }
            }
            foreach (int key in known)
            {
                if (!mInterfaces.ContainsKey(key))
                {
                    mInterfaces.Add(key, new LcdInfo(key, false));
                }
            }
            if (removeUnknown)
            {
                for (int i = mInterfaces.Count - 1; i >= 0; i--)
                {
                    if (!known.Contains(mInterfaces.Keys[i]))
                    {
                        mInterfaces.RemoveAt(i);
                    }
                }
            }
        }

        public override object Clone()
        {
            TTMessage other = CopyBaseTo(new TTMessage("", 0));
            other.mMessageType = mMessageType;
            other.mText1 = mText1;
            other.mText2 = mText2;
            other.mBeeps = mBeeps;
            foreach (LcdInfo info in mInterfaces.Values)
            {
                other.mInterfaces.Add(info.mKey, new LcdInfo(info.mKey, info.mVisible));
            }
            other.mEMailAdressen.AddRange(mEMailAdressen);
            return other;
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            element.AddText(new string[] { "Text 1", mText1 }, new int[] { 10, 80 }, 3);
            element.AddText(new string[] { "Text 2", mText2 }, new int[] { 10, 80 }, 3);
            if (mMessageType == 2)
            {
                element.AddText(new string[] { "E-mail", String.Join(", ", mEMailAdressen.ToArray()) }, new int[] { 10, 80 }, 3);
            }
            else
            {
                element.AddText(new string[] { "Beeps", mBeeps.ToString() }, new int[] { 10, 80 }, 3);
            }
        }
    }
}
