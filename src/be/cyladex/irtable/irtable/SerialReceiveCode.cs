/*
 * Holds an ordered list of receive-code parts and answers lookups by part name: "string",
 * "sample", "zone", "source", "power", "volume", "endofline" and "endofline2". Each Get accessor
 * finds the first part with that name and returns its display name, data or payload encoding,
 * bytes or length, or null (0 for lengths) when no part matches. Parts come in through the first
 * constructor and the add methods. Equals compares them position by position, Clone copies them
 * into a new list, and WriteRcvCode writes them in list order with the shared VolgNr.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace be.cyladex.irtable.irtable
{
    public class SerialReceiveCode
    {
        /// <summary>
        /// List order matters: Equals compares by position, FindPart returns the first part with a
        /// name, and WriteRcvCode writes parts in this order.
        /// </summary>
        private List<ReceiveCodePart> mRcvCodeParts;
        /// <summary>
        /// Passed to every part by WriteRcvCode and copied by Clone, but Equals does not compare
        /// it, so codes with different VolgNr but matching parts are equal.
        /// </summary>
        public int VolgNr;

        /// <summary>
        /// Starts the list with exactly one part. lengte goes through Int32.Parse, which throws
        /// FormatException on non-numeric text, OverflowException outside the int range and
        /// ArgumentNullException on null.
        /// </summary>
        public SerialReceiveCode(string name, string dispname, string device, string volgNr, string znNr, string dataencoding, string payloadEncoding, string p2, string p3, string p4, string p5, string lengte, byte[] bytes)
        {
            mRcvCodeParts = new List<ReceiveCodePart>();
            ReceiveCodePart rrp = new ReceiveCodePart(name, dispname, device, znNr, dataencoding, payloadEncoding, p2, p3, p4, p5, Int32.Parse(lengte), bytes);
            mRcvCodeParts.Add(rrp);
        }

        public SerialReceiveCode()
        {
            mRcvCodeParts = new List<ReceiveCodePart>();
        }

        /// <summary>
        /// Appends one part to the end of the list, using the same Int32.Parse rules for lengte as
        /// the constructor.
        /// </summary>
        public void AddRS232ReceiveCodePart(string name, string dispname, string device, string volgNr, string znNr, string dataencoding, string payloadEncoding, string p2, string p3, string p4, string p5, string lengte, byte[] bytes)
        {
            ReceiveCodePart rrp = new ReceiveCodePart(name, dispname, device, znNr, dataencoding, payloadEncoding, p2, p3, p4, p5, Int32.Parse(lengte), bytes);
            mRcvCodeParts.Add(rrp);
        }

        public override Boolean Equals(Object obj)
        {
            //Check for null and compare run-time types.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }
            SerialReceiveCode smrc = (SerialReceiveCode)obj;
            // Comparing counts first keeps the loop index below the count of both lists, so the
            // indexing below cannot go out of range.
            if (smrc.GetRcvCodePartCount() != this.GetRcvCodePartCount())
            {
                return false;
            }
            for (int i = 0; i < this.GetRcvCodePartCount(); i++)
            {
                // Parts are compared with ReceiveCodePart.Equals in order, so the same parts in a
                // different order make the codes unequal.
                if (!this.mRcvCodeParts[i].Equals(smrc.mRcvCodeParts[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a new list, so adding or removing parts on the copy leaves the original list
        /// unchanged; each entry is whatever the part's own Clone returns.
        /// </summary>
        public SerialReceiveCode Clone()
        {
            SerialReceiveCode smrc = new SerialReceiveCode();
            smrc.VolgNr = this.VolgNr;
            for (int i = 0; i < this.mRcvCodeParts.Count; i++)
            {
                smrc.mRcvCodeParts.Add(this.mRcvCodeParts[i].Clone());
            }
            return smrc;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// List.RemoveAt throws ArgumentOutOfRangeException for i below 0 or at or above the count.
        /// Later parts each shift down one index.
        /// </summary>
        public void RemoveRcvCodePart(int i)
        {
            this.mRcvCodeParts.RemoveAt(i);
        }

        public void DeleteAllCodeParts()
        {
            this.mRcvCodeParts.Clear();
        }

        public void AddSerialRcvCodePartToList(ReceiveCodePart rcvp)
        {
            // A null part is silently skipped, so the list never gains a null entry through this
            // method.
            if (rcvp != null)
            {
                this.mRcvCodeParts.Add(rcvp);
            }
        }

        public int GetRcvCodePartCount()
        {
            return this.mRcvCodeParts.Count;
        }

        public ReceiveCodePart GetRcvCodePart(int i)
        {
            // An index at or past the end returns null, but a negative index still reaches the
            // list indexer, which throws ArgumentOutOfRangeException.
            if (i >= this.mRcvCodeParts.Count)
            {
                return null;
            }
            return this.mRcvCodeParts[i];
        }

        public ReceiveCodePart GetStringPart()
        {
            // Every named accessor goes through FindPart, so with duplicate names only the
            // earliest part in the list is ever returned.
            return this.FindPart("string");
        }

        public ReceiveCodePart GetSamplePart()
        {
            // The sample part is reached only through this method and GetSampleCodebytes; there
            // are no display name, encoding or length accessors for it.
            return this.FindPart("sample");
        }

        public ReceiveCodePart GetZonePart()
        {
            return this.FindPart("zone");
        }

        public ReceiveCodePart GetSrcPart()
        {
            return this.FindPart("source");
        }

        public ReceiveCodePart GetPwrPart()
        {
            return this.FindPart("power");
        }

        public ReceiveCodePart GetVolPart()
        {
            return this.FindPart("volume");
        }

        public ReceiveCodePart GetLine1Part()
        {
            return this.FindPart("endofline");
        }

        /// <summary>
        /// FindPart uses exact string equality, so "endofline" never matches a part named
        /// "endofline2", and the reverse is also true.
        /// </summary>
        public ReceiveCodePart GetLine2Part()
        {
            return this.FindPart("endofline2");
        }

        private ReceiveCodePart FindPart(string c)
        {
            // A linear scan in list order; an empty list or an unknown name falls through and
            // returns null.
            foreach (ReceiveCodePart rrp in this.mRcvCodeParts)
            {
                if (rrp.mName.Equals(c))
                {
                    return rrp;
                }
            }
            return null;
        }

        public String GetStringDispName()
        {
            return this.GetDispName(this.GetStringPart());
        }

        public String GetZoneDispName()
        {
            return this.GetDispName(this.GetZonePart());
        }

        public String GetSrcDispName()
        {
            return this.GetDispName(this.GetSrcPart());
        }

        public String GetPwrDispName()
        {
            return this.GetDispName(this.GetPwrPart());
        }

        public String GetVolDispName()
        {
            return this.GetDispName(this.GetVolPart());
        }

        public String GetLine1DispName()
        {
            return this.GetDispName(this.GetLine1Part());
        }

        public String GetLine2DispName()
        {
            return this.GetDispName(this.GetLine2Part());
        }

        private String GetDispName(ReceiveCodePart rrp)
        {
            // A missing part gives null here, and so does every Get…DispName accessor, so callers
            // must handle null.
            if (rrp != null)
            {
                return rrp.mDispname;
            }
            return null;
        }

        public string GetStringDataEncoding()
        {
            return this.GetDataEncoding(this.GetStringPart());
        }

        public string GetZoneDataEncoding()
        {
            return this.GetDataEncoding(this.GetZonePart());
        }

        public string GetSrcDataEncoding()
        {
            return this.GetDataEncoding(this.GetSrcPart());
        }

        public string GetPwrDataEncoding()
        {
            return this.GetDataEncoding(this.GetPwrPart());
        }

        public string GetVolDataEncoding()
        {
            return this.GetDataEncoding(this.GetVolPart());
        }

        public string GetLine1DataEncoding()
        {
            return this.GetDataEncoding(this.GetLine1Part());
        }

        public string GetLine2DataEncoding()
        {
            return this.GetDataEncoding(this.GetLine2Part());
        }

        /// <summary>
        /// Same null rule as GetDispName: an absent part yields a null encoding, not an empty
        /// string.
        /// </summary>
        private string GetDataEncoding(ReceiveCodePart rrp)
        {
            if (rrp != null)
            {
                return rrp.mDataencoding;
            }
            return null;
        }

        public string GetStringPayloadEncoding()
        {
            return this.GetPayloadEncoding(this.GetStringPart());
        }

        public string GetZonePayloadEncoding()
        {
            return this.GetPayloadEncoding(this.GetZonePart());
        }

        public string GetSrcPayloadEncoding()
        {
            return this.GetPayloadEncoding(this.GetSrcPart());
        }

        public string GetPwrPayloadEncoding()
        {
            return this.GetPayloadEncoding(this.GetPwrPart());
        }

        public string GetVolPayloadEncoding()
        {
            return this.GetPayloadEncoding(this.GetVolPart());
        }

        public string GetLine1PayloadEncoding()
        {
            return this.GetPayloadEncoding(this.GetLine1Part());
        }

        public string GetLine2PayloadEncoding()
        {
            return this.GetPayloadEncoding(this.GetLine2Part());
        }

        private string GetPayloadEncoding(ReceiveCodePart rrp)
        {
            if (rrp != null)
            {
                return rrp.mPayloadEncoding;
            }
            return null;
        }

        public byte[] GetStringCodebytes()
        {
            return this.GetCodebytes(this.GetStringPart());
        }

        public byte[] GetSampleCodebytes()
        {
            return this.GetCodebytes(this.GetSamplePart());
        }

        public byte[] GetZoneCodebytes()
        {
            return this.GetCodebytes(this.GetZonePart());
        }

        public byte[] GetSrcCodebytes()
        {
            return this.GetCodebytes(this.GetSrcPart());
        }

        public byte[] GetPwrCodebytes()
        {
            return this.GetCodebytes(this.GetPwrPart());
        }

        public byte[] GetVolCodebytes()
        {
            return this.GetCodebytes(this.GetVolPart());
        }

        public byte[] GetLine1Codebytes()
        {
            return this.GetCodebytes(this.GetLine1Part());
        }

        public byte[] GetLine2Codebytes()
        {
            return this.GetCodebytes(this.GetLine2Part());
        }

        private byte[] GetCodebytes(ReceiveCodePart rrp)
        {
            // Returns the part's Code property for the matching part, or null when no part has the
            // name.
            if (rrp != null)
            {
                return rrp.Code;
            }
            return null;
        }

        public int GetStringLength()
        {
            return this.GetLength(this.GetStringPart());
        }

        public int GetZoneLength()
        {
            return this.GetLength(this.GetZonePart());
        }

        public int GetSrcLength()
        {
            return this.GetLength(this.GetSrcPart());
        }

        public int GetPwrLength()
        {
            return this.GetLength(this.GetPwrPart());
        }

        public int GetVolLength()
        {
            return this.GetLength(this.GetVolPart());
        }

        public int GetLine1Length()
        {
            return this.GetLength(this.GetLine1Part());
        }

        public int GetLine2Length()
        {
            return this.GetLength(this.GetLine2Part());
        }

        /// <summary>
        /// An absent part returns 0, so a missing part and a part of length 0 give the same result.
        /// </summary>
        private int GetLength(ReceiveCodePart rrp)
        {
            if (rrp != null)
            {
                return rrp.mLength;
            }
            return 0;
        }

        public void WriteRcvCode(StreamWriter w, string mProtocolAsString, byte mRecByteStart, byte mRecByteStop)
        {
            // An empty list writes nothing. Otherwise each part writes itself in list order with
            // the same protocol string, VolgNr and start and stop bytes.
            foreach (ReceiveCodePart rrp in this.mRcvCodeParts)
            {
                rrp.WriteCode(w, mProtocolAsString, this.VolgNr, mRecByteStart, mRecByteStop);
            }
        }
    }
}
