using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.classes;
using Nbt.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using be.cyladex.print.print;
using System.Drawing.Printing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

namespace be.cyladex.nbtfile.doip
{
    public partial class TTVideoDoorPhone : TTMultiRoomScreenDevice, IPrintable, IXMLWritable, INotifyPropertyChanged, INbtSerializable
    {
        /// <summary>
        /// The number of pages this doip table requires
        /// </summary>
        public int RequiredPages
        {
            get
            {
                // The whole table fits on a single printed page, whatever the device holds.
                return 1;
            }
        }

        public override string Name 
        {
            get { return base.Name; }
            set
            {
                // A null or empty name is ignored. The notification still fires, so a bound view
                // reads back the name that was kept.
                if (value != null && !value.Equals("")) base.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string DTMFDoor
        {
            get { return mDtmfDoor; }
            set
            {
                // Only a changed value triggers the check and the notification.
                if (mDtmfDoor != value)
                {
                    // Text that fails the DTMF check is dropped. The notification below still
                    // fires, so listeners see the old code again.
                    if (DtmfChecker.CheckDtmfText(value)) mDtmfDoor = value;
                    OnPropertyChanged("DTMFDoor");
                }
            }
        }
        public string DTMFStop
        {
            get { return mDtmfStop; }
            set
            {
                if (mDtmfStop != value)
                {
                    if (DtmfChecker.CheckDtmfText(value)) mDtmfStop = value;
                    OnPropertyChanged("DTMFStop");
                }
            }
        }
        public string DTMFTalk
        {
            get { return mDtmfTalk; }
            set
            {
                if (mDtmfTalk != value)
                {
                    if (DtmfChecker.CheckDtmfText(value)) mDtmfTalk = value;
                    OnPropertyChanged("DTMFTalk");
                }
            }
        }

        public string Url
        {
            get
            {
                return mUrl;
            }
            set
            {
                if (mUrl != value)
                {
                    // HasCamera and HasPhoneOrCamera are computed from Url, so their listeners are
                    // told as well.
                    mUrl = value;
                    OnPropertyChanged("Url");
                    OnPropertyChanged("HasCamera");
                    OnPropertyChanged("HasPhoneOrCamera");
                }
            }
        }

        public string CloudPort
        {
            get
            {
                // The port is stored as an int, with 0 meaning none, and exposed as text. So 0
                // reads as "" and 8080 reads as "8080".
                if (mCloudPort == 0) return "";
                return "" + mCloudPort;
            }
            set
            {
                try
                {
                    int newPort = 0;
                    if (value != null && value.Trim().Length > 0)
                    {
                        // Blank or null input leaves newPort at 0, which clears the port. Text
                        // that is not a number throws here and goes to the catch.
                        newPort = int.Parse(value);
                    }
                    // Anything outside 0..65535 is rejected through the same catch as bad text.
                    // For example, "70000" throws and leaves the stored port as it was.
                    if (newPort < 0 || newPort > 65535) throw new Exception();
                    if (newPort != mCloudPort)
                    {
                        mCloudPort = newPort;
                        OnPropertyChanged(CLOUD_PORT_PROPERTY);
                    }
                }
                catch (Exception)
                {
                    // The notification fires even though nothing was stored, so a bound view shows
                    // the kept value instead of the rejected text.
                    OnPropertyChanged(CLOUD_PORT_PROPERTY);
                    return;
                }
            }
        }

        public string CallID
        {
            get
            {
                // -1 is the "no phone" marker and reads as an empty string. That makes HasPhone
                // false.
                if (mCallID == -1) return "";
                return "" + mCallID;
            }
            set
            {
                try
                {
                    int newCallID = -1;
                    // Blank input maps to -1, which removes the phone. Text that is not a number
                    // throws and leaves mCallID unchanged.
                    if (value != null && !value.Trim().Equals("")) newCallID = Int32.Parse(value);
                    if (mCallID != newCallID)
                    {
                        mCallID = newCallID;
                        UpdateCallIDProperties();
                    }
                }
                catch (Exception)
                {
                    UpdateCallIDProperties();
                    return;
                }
            }
        }

        /// <summary>
        /// HasPhone and HasPhoneOrCamera depend on mCallID, so every change to it must notify all
        /// three.
        /// </summary>
        private void UpdateCallIDProperties()
        {
            OnPropertyChanged("CallID");
            OnPropertyChanged("HasPhone");
            OnPropertyChanged("HasPhoneOrCamera");
        }

        public bool IsStillImage
        {
            get { return mCodec == CODEC_STILL; }
            set
            {
                // The two flags act as a radio pair over mCodec. Setting one true selects that
                // codec, and setting either false does nothing.
                if (value)
                {
                    mCodec = CODEC_STILL;
                    UpdateCodec();
                }
            }
        }
        public bool IsJpegStream
        {
            get { return mCodec == CODEC_MJPEG; }
            set
            {
                if (value)
                {
                    mCodec = CODEC_MJPEG;
                    UpdateCodec();
                }
            }
        }

        public string UserName
        {
            get
            {
                return mUsername;
            }
            set
            {
                // Comparison runs on the current value, so the stored string is expected to be
                // non-null. The fields start as "".
                if (!mUsername.Equals(value))
                {
                    mUsername = value;
                    OnPropertyChanged("UserName");
                }
            }
        }

        public string PassWord
        {
            get
            {
                return mPassword;
            }
            set
            {
                if (!mPassword.Equals(value))
                {
                    mPassword = value;
                    OnPropertyChanged("PassWord");
                }
            }
        }

        public bool HasCamera
        {
            // Any non-empty Url counts as a camera, even before CheckUrl adds a scheme.
            get { return Url != ""; }
        }
        public bool HasPhone
        {
            get { return !(mCallID == -1); }
        }
        public bool HasPhoneOrCamera
        {
            get { return HasPhone || HasCamera; }
        }

        private static byte CODEC_STILL = 0;
        private static byte CODEC_MJPEG = 1;

        /// <summary>
        /// This function set is included in the screen packet, printed and saved. It is the only
        /// set GetAllFunctionSets returns.
        /// </summary>
        public TTFncSet mFncSet;
        private byte mCodec = 0;
        private string mDtmfDoor="";
        private string mDtmfStop="";
        private string mDtmfTalk="";
        private string mUrl = "";
        private int mCloudPort = 0;
        public const string CLOUD_PORT_PROPERTY = "CloudPort";
        /// <summary>
        /// -1 means no call ID. The setter, HasPhone and the CallID text all depend on that marker.
        /// </summary>
        private int mCallID = -1;
        private string mUsername = "";
        private string mPassword = "";

        /// <summary>
        /// An empty door phone, to be filled by InitFromNbt.
        /// </summary>
        public TTVideoDoorPhone()
            : this("", 0)
        {
        }

        /// <summary>
        /// A door phone or IP camera (function 218) without camera, phone or function.
        /// </summary>
        public TTVideoDoorPhone(string name, short nr)
            : base(name, 0, 218, nr, 0)
        {
            // Each device owns its function set. Clone replaces it with a copy rather than sharing
            // it.
            mFncSet = new TTFncSet();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter raises its notifications through this method. With no subscribers it does
        /// nothing.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged!=null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }


        public override object Clone()
        {
            // This normalises the source's Url first, which can change the source and notify its
            // listeners before anything is copied.
            CheckUrl();
            TTVideoDoorPhone doorphone = new TTVideoDoorPhone(string.Copy(Name), this.mAdres.mNr);
            // Room numbers are copied one by one, so the clone's list can change without touching
            // this one.
            foreach (int roomnr in this.Room)
            {
                doorphone.Room.Add(roomnr);
            }
            doorphone.mFncSet = this.mFncSet.Clone();
            // Values are copied through the public setters, so the DTMF codes pass the same check
            // again and CallID goes through its text form.
            doorphone.DTMFDoor = string.Copy(this.DTMFDoor);
            doorphone.DTMFTalk = string.Copy(this.DTMFTalk);
            doorphone.DTMFStop = string.Copy(this.DTMFStop);
            doorphone.Url = string.Copy(this.Url);
            doorphone.UserName = string.Copy(this.UserName);
            doorphone.PassWord = string.Copy(this.PassWord);
            doorphone.CallID = this.CallID;
            // The codec and cloud port are assigned straight to the fields, which skips validation
            // and notifications on the new object.
            doorphone.mCodec = this.mCodec;
            doorphone.mCloudPort = this.mCloudPort;
            return doorphone;
        }

        /// <summary>
        /// Produces the room line of the text save: the marker character followed by ",n" for each
        /// room. Rooms 3 and 7 give the marker then ",3,7", and ParseRooms reads it back.
        /// </summary>
        internal string BuildRoomList()
        {
            string roomstring = "º";
            foreach (int nr in this.Room)
            {
                roomstring += "," + nr;
            }
            return roomstring;
        }

        internal void ParseRooms(string[] normals)
        {
            // A line without the leading marker field is not a room list and adds nothing.
            if (normals[0] != "º")
                return;
            for (int i = 1; i < normals.Length; i++)
            {
                try
                {
                    // An entry that is not an integer is skipped, and the remaining rooms are
                    // still read.
                    Room.Add(Int32.Parse(normals[i]));
                }
                catch (Exception)
                {
                }
            }
        }
        public override bool IsScreenAble()
        {
            return HasCamera;
        }

        /// <summary>
        /// Builds up to four data lines for a screen, keyed by address, with line numbers 1..4
        /// under this device's function and load. An empty or relative Url makes the Uri
        /// constructor throw before anything is stored, so the result is then empty.
        /// </summary>
        internal SortedList<TTAdres, List<byte>> BuildScreenPackets()
        {
            SortedList<TTAdres, List<byte>> rawdata = new SortedList<TTAdres, List<byte>>();
            CheckUrl();
            try
            {
                List<byte> line1data = new List<byte>();
                TTAdres lin1adres = new TTAdres(1, this.Fnc, this.Load);
                line1data.AddRange(lin1adres.GetScreenBytes());
                line1data.Add(mCodec);

                Uri myuri = new Uri(Url);
                // Uri.Port gives the scheme's default port when the Url names none, for example 80
                // for http.
                line1data.AddRange(BitConverter.GetBytes((Int16)myuri.Port));
                for (int i = 0; i < 4; i++) line1data.Add(0);//Leave room for future functions

                line1data.AddRange(mFncSet.GetTTAdres().GetScreenBytes());
                line1data.Add(mFncSet.mFnc);

                line1data.Add((byte)UserName.Length);
                line1data.AddRange(System.Text.Encoding.ASCII.GetBytes(UserName));
                line1data.Add((byte)PassWord.Length);
                line1data.AddRange(System.Text.Encoding.ASCII.GetBytes(PassWord));

                rawdata.Add(lin1adres, line1data);

                TTAdres lin2adres = new TTAdres(2, this.Fnc, this.Load);
                List<byte> lin2data = new List<byte>();
                lin2data.AddRange(lin2adres.GetScreenBytes());
                for (int i = 0; i < 3; i++) lin2data.Add(0);//Leave room for future functions
                string evenhost = myuri.Host;
                if (evenhost.StartsWith("http://"))
                {
                    evenhost = evenhost.Substring(7);
                }
                lin2data.AddRange(System.Text.Encoding.ASCII.GetBytes(evenhost));
                rawdata.Add(lin2adres, lin2data);

                TTAdres lin3adres = new TTAdres(3, this.Fnc, this.Load);
                List<byte> lin3data = new List<byte>();
                lin3data.AddRange(lin3adres.GetScreenBytes());
                string pathQuery = myuri.PathAndQuery;
                // The leading slash is dropped, so the stored path starts at its first name.
                if (pathQuery.StartsWith("/"))
                {
                    pathQuery = pathQuery.Substring(1);
                }
                // This byte is the offset of the query inside the stored path, or 255 when there
                // is no query. For "img/a.cgi?r=1" the value is 9.
                lin3data.Add((byte)(pathQuery.Contains("?") ? pathQuery.IndexOf('?') : 255));
                for (int i = 0; i < 2; i++) lin3data.Add(0);//Leave room for future functions

                byte[] local = System.Text.Encoding.ASCII.GetBytes(pathQuery);
                if (local.Length < 100)
                {
                    lin3data.AddRange(local);
                    rawdata.Add(lin3adres, lin3data);
                }
                else
                {
                    byte[] new3Array = new byte[100];
                    Array.Copy(local, new3Array, 100);
                    lin3data.AddRange(new3Array);
                    rawdata.Add(lin3adres, lin3data);

                    TTAdres lin4adres = new TTAdres(4, Fnc, Load);
                    List<byte> lin4data = new List<byte>();
                    lin4data.AddRange(lin4adres.GetScreenBytes());
                    for (int i = 0; i < 3; i++) lin4data.Add(0);//Leave room for future functions

                    byte[] new4Array = new byte[local.Length - 100];
                    Array.Copy(local, 100, new4Array, 0, new4Array.Length);
                    lin4data.AddRange(new4Array);
                    rawdata.Add(lin4adres, lin4data);
                }
            }
            catch (Exception)
            {
            }

            return rawdata;
        }

        public void CheckUrl()
        {
            if (!Url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) & !Url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) & !Url.Trim().Equals(""))
            {
                Url = "http://" + Url;
            }
        }

        /// <summary>
        /// The two codec flags are opposite views of mCodec, so any change must refresh both.
        /// </summary>
        private void UpdateCodec()
        {
            OnPropertyChanged("IsStillImage");
            OnPropertyChanged("IsJpegStream");
        }

        public int getCodec()
        {
            return mCodec;
        }
        
        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // The single function set is returned in a new list each call.
            return new List<TTFncSet>() { mFncSet };
        }

        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            // Labels come from the "Lang" resources of the entry assembly.
            ResourceManager rm = new ResourceManager("Lang", Assembly.GetEntryAssembly());

            CheckUrl();
            element.AddText(Name, DrawFontStyle.Header0, 1);
            element.AddBlankLine(6);
            if (HasCamera)
            {
                element.AddText(rm.GetString("TVDP_Camera_url"), DrawFontStyle.Header2, 1);
                element.AddText(new string[] {rm.GetString("TVDP_Camera_url"), Url }, new int[] { 10, 150 }, 5);
                element.AddText(new string[] { rm.GetString("TTVD_Cloud_port"), CloudPort }, new int[] { 10, 150 }, 5);
                String codec = rm.GetString("TTVD_Still_Cam");
                // Any codec other than MJPEG is printed with the still-image label.
                if (mCodec == CODEC_MJPEG) codec = rm.GetString("TTVD_MJPEG");
                element.AddText(new string[] {rm.GetString("TTVD_Camera_codec"),codec}, new int[] { 10, 150 }, 5);
                element.AddBlankLine(6);
            }
            if (HasPhoneOrCamera)
            {
                element.AddText(rm.GetString("TVDP_call_parameters"), DrawFontStyle.Header2, 1);
                if (HasPhone)
                {
                    element.AddText(new string[] { rm.GetString("TVDP_Call_ID"), CallID }, new int[] { 10, 150 }, 5);
                    // Empty DTMF codes are left out of the printout rather than printed blank.
                    if (!DTMFTalk.Equals(""))
                        element.AddText(new string[] { rm.GetString("TVDP_DTMF_start"), DTMFTalk }, new int[] { 10, 150 }, 5);
                    if (!DTMFStop.Equals(""))
                        element.AddText(new string[] { rm.GetString("TVDP_DTMF_stop"), DTMFStop }, new int[] { 10, 150 }, 5);
                    if (!DTMFDoor.Equals(""))
                        element.AddText(new string[] { rm.GetString("TVDP_DTMF_door"), DTMFDoor }, new int[] { 10, 150 }, 5);
                }
                // A function number of 0 means no function is assigned, so no function row is
                // printed.
                if (mFncSet.mFnc != 0)
                    element.AddText(new string[] { rm.GetString("IRT_Function"), tabel.GetDisplayString(mFncSet) }, new int[] { 10, 150 }, 5);
                element.AddBlankLine(6);
            }

            if (Room.Count > 0)
            {
                element.AddText(rm.GetString("IRT_Zones"), DrawFontStyle.Header2, 1);
                String s = "";
                int roomCounter = 0;
                // Room names are printed eight to a line. A room whose lookup in the table throws
                // is skipped and not counted.
                foreach (int nr in Room)
                {
                    try
                    {
                        s += tabel.rooms[nr].Name + ", ";
                        roomCounter++;
                        if (roomCounter == 8)
                        {
                            element.AddText(s, 5, 10);
                            roomCounter = 0;
                            s = "";
                        }
                    }
                    catch (Exception) { }
                }
                if (roomCounter > 0)
                {
                    // The last, shorter line loses its trailing separator. Lines that hold a full
                    // eight are printed as built.
                    element.AddText(s.TrimEnd(new char[] { ' ', ',' }), 5, 10);
                }
                element.AddBlankLine(6);
            }
            element.AddBlankLine(6);

        }
        #region NbtWritable Members

        /// <summary>
        /// Writes three lines: the device line, the room list and the function set. InitFromNbt and
        /// ProcesLineFromNbt read them back in that order.
        /// </summary>
        public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            CheckUrl();
            String watriemen = "videodoorphone;" + mAdres.mNr;
            // Field order after the tag is number, name, url, raw call ID (-1 when none), door,
            // talk, user, password, codec, stop and cloud port. This matches the indices that
            // InitFromNbt reads.
            watriemen += ";" + Name + ";" + Url + ";" + mCallID + ";" + DTMFDoor + ";" + DTMFTalk + ";" + UserName + ";" + PassWord + ";" + mCodec + ";" + DTMFStop + ";" + CloudPort;
            stwr.WriteLine(watriemen);
            stwr.WriteLine(BuildRoomList());
            TTFncSet fie = mFncSet.CheckTTFncSetForWrite();
            stwr.WriteLine(fie.GetNbtString('f'));
        }

        /// <summary>
        /// Field 0 is the record tag and is not checked here. Fields 1 to 4 must be present, and a
        /// missing one throws.
        /// </summary>
        public void InitFromNbt(string line, int version)
        {

            string[] argline = line.Split(';');
            mAdres.mNr = Int16.Parse(argline[1]);//adres toekennen
            // The Name setter ignores an empty field, so the name from the default constructor
            // remains.
            Name = argline[2];
            Url = argline[3].Trim();
            // The call ID is assigned straight to the field, which skips the setter's blank
            // handling and its notifications.
            mCallID = Int32.Parse(argline[4]);
            // Shorter lines carry fewer fields, so each group is read only when the line is long
            // enough.
            if (argline.Length > 5)
            {
                DTMFDoor = argline[5].Trim();
            }
            // A line longer than six fields must also contain fields 7 to 9, or the index throws.
            if (argline.Length > 6)
            {
                DTMFTalk = argline[6].Trim();
                UserName = argline[7].Trim();
                PassWord = argline[8].Trim();
                mCodec= Byte.Parse(argline[9]);
            }
            if (argline.Length > 10) DTMFStop = argline[10].Trim();
            // An empty port field goes through the setter and clears the port to 0. Out-of-range
            // text is rejected and leaves the port as it is.
            if (argline.Length > 11) CloudPort = argline[11].Trim();
            CheckUrl();
        }

        /// <summary>
        /// Reads the lines after the door phone's own: the room list and its function set.
        /// </summary>
        public void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false)
        {
            // The line type is chosen by its prefix. A line with no known prefix is ignored.
            if (line.StartsWith("º"))
            {
                ParseRooms(line.Split(','));
            }
            else if (line.StartsWith("\t"))
            {
                // A tab-led line is split on tabs, and the other function set form on semicolons.
                // Either way the new set replaces the current one.
                mFncSet = new TTFncSet(line.Split('\t'));
            }
            else if (line.StartsWith(Nbt.tsfLogFnc))
            {
                mFncSet = new TTFncSet(line.Split(';'));
            }
        }
        #endregion
        #region XmlWritable Members

        /// <summary>
        /// Writes one element with attributes only, and no child nodes.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer)
        {
            CheckUrl();
            writer.WriteStartElement("TTVideoDoorPhone");
            writer.WriteAttributeString("Nr", string.Concat(mAdres.mNr));
            // The raw field is written, so a device without a phone gets CallID "-1".
            writer.WriteAttributeString("CallID", string.Concat(mCallID));
            writer.WriteAttributeString("Url", Url);
            writer.WriteAttributeString("Name", Name);
            // The function set is checked and written through the result of CheckTTFncSetForWrite,
            // not through mFncSet itself.
            TTFncSet funcSet = this.mFncSet.CheckTTFncSetForWrite();
            writer.WriteAttributeString("FncSetC", string.Concat(funcSet.mCentrale));
            writer.WriteAttributeString("FncSetF", string.Concat(funcSet.mFnc));
            writer.WriteAttributeString("FncSetL", string.Concat(funcSet.Load));
            writer.WriteAttributeString("DTMFcam", DTMFDoor);
            writer.WriteAttributeString("DTMFcall", DTMFTalk);
            writer.WriteAttributeString("DTMFcam_end", DTMFStop);
            writer.WriteAttributeString("Username", UserName);
            writer.WriteAttributeString("Password", PassWord);
            writer.WriteAttributeString("Codec", string.Concat(mCodec));
            // A port of 0 is written as an empty attribute, through the CloudPort getter.
            writer.WriteAttributeString("CloudPort", CloudPort);
            writer.WriteEndElement();
        }
        #endregion
    }
}
