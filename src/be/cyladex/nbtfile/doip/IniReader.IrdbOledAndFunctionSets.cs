/*
 * Reads exported device data back into the program: an IR database file, an OLED page and button
 * layout, a folder of OLED icons, and the pieces of the settings file that describe buttons and
 * their function sets. Several readers do not return what they read; they pass it to the handler
 * delegates irdbReadHandler, oledIconsReadHandler and guiImageReadHandler, and skip them when
 * nothing needs reporting. The OLED layout file and the icon folder are deleted after reading,
 * with any delete error ignored. Function set records starting with "@MAIN" become FncSet objects
 * through GConvertor. The IPassWordRequester members only set the shared password and
 * passwordCancelled fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.guitable.guitable;
using be.cyladex.oledtable.oledtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using System.Collections;

namespace be.cyladex.nbtfile.doip {
	public partial class IniReader : IPassWordRequester {
		
		

		/// <summary>
		/// Does nothing when the file is missing. The handler only receives a non-empty parse
		/// result, and the SaveIRDB call afterwards swallows every exception.
		/// </summary>
		public void ReadIrdb(String filename, DoipTable table) {
			if(File.Exists(filename)) {
				StreamReader reader = new StreamReader(filename);
				SortedList<string, SerialBrand> lst = new SerialLibrary().ReadIrdbFile(reader, false);
				if(lst.Count > 0) {
					if(irdbReadHandler != null)
						irdbReadHandler(lst);
				}
                try
                {
                    new SerialLibrary().SaveIRDB(string.Empty, false);
                }
                catch
                {
                }
			}
		}

		
		public bool ReadOLEDV1(DoipTable tabel, String filename) {
			StreamReader sr = null;
			bool fout = false;
			try {
				OLEDTable mOledTable = new OLEDTable();
				sr = new StreamReader(filename, Encoding.Unicode);
				String temp = sr.ReadLine();
				if(!temp.Equals("@OLED")) {
					sr.Close();
					return true;
				}


				bool read = false;
				int oledpage = 0;
				// A PAGE line sets the current page for the BUTTON lines after it. Buttons that
				// come before any PAGE line go to page 0. Unknown tags are ignored.
				while(!sr.EndOfStream) {
					String[] data = sr.ReadLine().Split(';');
					switch(data[0]) {
						case "PAGE": {
							oledpage = int.Parse(data[1]);
							if(data.Length > 2) {
								mOledTable.mPages[oledpage].mName = data[2];
							}
							mOledTable.mPages[oledpage].Key = oledpage;
							break;
						}
						// A BUTTON line needs at least six fields, or the index error lands in the
						// catch. The first text line is always added, the second only when it is
						// not blank after trimming.
						case "BUTTON": {
							int key = int.Parse(data[1]);
							OLEDButton btn = mOledTable.mPages[oledpage].mButtons[key];
							btn.mCoupled = int.Parse(data[2]);
							if(data[3].Trim() != "") btn.mImageName = data[3];

							String line1 = data[4].Trim();
							String line2 = data[5].Trim();
							btn.mText.Add(line1);
							if(line2 != "") {
								btn.mText.Add(line2);
							}

							if(data.Length > 6 && data[6].Trim() != "") {
								btn.mArrowName = data[6].Trim();
							}
							break;
						}
						case "@OLED": {
							read = true;
							break;
						}
						case "ORIENTATION": {
							mOledTable.setVertical(bool.Parse(data[1]));
							break;
						}
					}
				}
				sr.Close();
				if(!read) return true;
				FileInfo infos = new FileInfo(filename);
				// The interface index is the part of the file name from the sixth character up to
				// the first '.'. For example, "abcde12.x" gives Substring(5, 7 - 5) = "12", so
				// index 12.
				int index = int.Parse(infos.Name.Substring(5, infos.Name.IndexOf('.') - 5));
				((AURUS_OLED_Interface)tabel.iinterfaces[index]).mOledTable = mOledTable;
			} catch(Exception) {
				fout = true;
				if(sr != null)
					sr.Close();
			}
			try {
				File.Delete(filename);
			} catch(Exception) {
			}
			return fout;
		}

		public void ReadOledIcons(String dirname, DoipTable table) {
			OLEDLibrary lib = new OLEDLibrary();
			var result = lib.readOLEDIcons(dirname, false);
			try {
				// The icons are already in memory, so the folder can be deleted before they are
				// merged.
				Directory.Delete(dirname, true);
			} catch(Exception) {
			}
			// Icons whose key is new are added to the shared library, saved and dropped from the
			// result. Icons equal to the stored one are also dropped. What is left are keys whose
			// icon differs, and those go to the handler. The i-- keeps the loop on the entry that
			// RemoveAt shifted into place.
			for(var i = 0; i < result.Count; i++) {
				if(!OLEDLibrary.mOledIcons.ContainsKey(result.Keys[i])) {
					OLEDLibrary.mOledIcons.Add(result.Keys[i], result.Values[i]);
					result.Values[i].Save();
					result.RemoveAt(i);
					i--;
				} else if(OLEDLibrary.mOledIcons[result.Keys[i]].Equals(result.Values[i])) {
					result.RemoveAt(i);
					i--;
				}
			}
			if(result.Count > 0 && oledIconsReadHandler != null)
				oledIconsReadHandler(result);
		}

		void IPassWordRequester.CancelProtectedAction() {
			passwordCancelled = true;
		}

		/// <summary>
		/// Links each button with function 216 and action 101 to the page whose GetIndex equals its
		/// numeric mTarget, then clears mTarget. If no page matches, mTarget stays as it is. A
		/// non-numeric mTarget makes Int32.Parse throw.
		/// </summary>
		private void LinkPageTargets(DoipGuiTable a) {
			foreach(GuiPage i in a.mPages) {
				foreach(GuiButton j in i.mItems) {
					if(j.mFncSet.mFnc == 216 && j.mFncSet.Act == 101) {
						foreach(GuiPage k in a.mPages) {
							if(k.GetIndex() == Int32.Parse(j.mTarget)) {
								j.mPageTarget = k;
								j.mTarget = "";
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// GetNamedItem gives null for a missing attribute, so reading Value throws and the default
		/// is returned.
		/// </summary>
		private string GetAttributeOrDefault(XmlNamedNodeMap node, string valueName, string defaultValue) {
            try
            {
                return node.GetNamedItem(valueName).Value;
            }
            catch (Exception)
            {
                return defaultValue;
            }
		}

		void IPassWordRequester.Resume(bool b) {
		}

		/// <summary>
		/// Returns a stream over the gui.nbt file IniWriter.WriteGui writes, with every byte XOR-ed
		/// with 255 and the last three bytes dropped, positioned at 0; returns null on any read
		/// failure. A file shorter than three bytes makes the array size negative and lands in the
		/// catch.
		/// </summary>
		MemoryStream ReadXorFileStream(DirectoryInfo inDir) {
			FileStream file = null;
			MemoryStream ms = null;
			try {
				file = new FileStream(inDir.FullName + "/gui.nbt", FileMode.Open, FileAccess.Read);

				ms = new MemoryStream();
				byte[] b = new byte[file.Length - 3];
				file.Read(b, 0, b.Length);
				for(int i = 0; i < b.Length; i++) {
					b[i] = (byte)(b[i] ^ 255);
				}
				ms.Write(b, 0, b.Length);
				ms.Position = 0;
				file.Close();
				return ms;
			} catch(Exception) {
				if(file != null)
					file.Close();
				if(ms != null)
					ms.Close();
			}
			return null;
		}

		void IPassWordRequester.SetPwd(string pwd) {
			password = pwd;
		}

		public TTFncSet ReadTTFncSet(string[] pars) {
			return new TTFncSet(pars);
		}

		/// <summary>
		/// The tags that the writer glues to the first field of a record (device, settings and
		/// colour lines); the fields of those records are separated by the looked-up separator.
		/// </summary>
		private static readonly int[] GluedRecordTags = { 32450, 32442, 32434 };

		/// <summary>
		/// The fields of a line of the settings file, its tag first. A record glued to a looked-up
		/// tag keeps that tag as its first field; a function set line as TTFncSet writes it
		/// (tab-separated, its type letter second) becomes a function set record with that letter;
		/// other records are split at ';'.
		/// </summary>
		internal static string[] SplitRecord(string line) {
			foreach(int tag in GluedRecordTags) {
				string prefix = IniStringTable.Strings.Get(tag);
				if(line.StartsWith(prefix)) {
					List<string> fields = new List<string> { prefix };
					fields.AddRange(line.Substring(prefix.Length).Split(new string[] { IniStringTable.Strings.Get(24444) }, StringSplitOptions.None));
					return fields.ToArray();
				}
			}
			if(line.StartsWith("\t")) {
				string[] fields = line.Split('\t');
				// A line starting with a tab splits to an empty first field. It is replaced by the
				// looked-up tag so callers can switch on field 0 as for other records.
				fields[0] = IniStringTable.Strings.Get(8420);
				return fields;
			}
			return line.Split(';');
		}

		private void ApplyButtonFunction(GuiButton btn, int fncN, int fncAct, List<byte> data, DoipTable tabel) {
			//besloten om alle knoppen die niet functies hebben (zoals bv interlock) oplossen op een preview van blacklamp
			switch(fncN) {
				case 1001:
					if(fncAct == 112) {
						btn.mFncSet.mFnc = 216;
						btn.mFncSet.Act = 112;
					}
					break;
				case 1005:
					btn.mFncSet.mFnc = 216;
					btn.mFncSet.Act = 110;
					break;
				case 1009:
					btn.mFncSet.mFnc = 216;
					btn.mFncSet.Act = 111;
					break;
				case 1010:
					// Moves mCentrale to Lvl and the old mFnc to mOpt, and packs the low 12 bits
					// of Load into two bytes. For example, Load 0x0ABC gives {0x0A, 0xBC}.
					// Centrale and Load are then cleared.
					btn.mFncSet.Lvl = btn.mFncSet.mCentrale;
					btn.mFncSet.mOpt = btn.mFncSet.mFnc;
					btn.mFncSet.mData = new byte[] { (byte)((btn.mFncSet.Load & 0x0F00) >> 8), (byte)(btn.mFncSet.Load & 0xFF) };
					btn.mFncSet.mFnc = 216;
					btn.mFncSet.Act = 112;
					btn.mFncSet.mCentrale = 0;
					btn.mFncSet.Load = 0;
					break;
				case 1003:
					btn.mFncSet.mFnc = 218;
					btn.mFncSet.Act = 113;
					// A positive Load is kept; only a zero or negative one is looked up from the
					// button target.
					if(btn.mFncSet.Load <= 0) {
						btn.mFncSet.Load = tabel.GetVideoDoorPhoneLoad(btn.mTarget);
					}
					break;
				case 218:
				case 1011:
					btn.mFncSet.mFnc = 216;
					btn.mFncSet.Act = 218;
					break;
				case 216: {
					// An action of -1 means none was given, and it defaults to 101.
					if(fncAct == -1)
						fncAct = 101;
					btn.mFncSet.mFnc = 216;
					btn.mFncSet.Act = (byte)fncAct;
					break;
				}
				case 1002: {
					btn.mFncSet.mFnc = 216;
					btn.mFncSet.Act = 101;
					break;
				}
				case 1004: {
					//bestaat niet --> terug converteren naar gewone converteren
					break;
				}
				case 1006: {
					//bestaat niet --> terug converteren naar gewone converteren
					break;
				}
				case 1007: {
					//bestaat nog niet
					break;
				}
				case 1008: {
					break;
				}
			}
			// Non-empty data replaces mData after the switch, including the bytes case 1010
			// packed.
			if(data != null && data.Count > 0) {
				btn.mFncSet.mData = data.ToArray();
			}
		}

		private void ValidateImageFromFolder(GuiButton btn, DirectoryInfo folder) {
			// The handler is attached only while CheckImageInLibrary runs, so duplicate-image
			// events raised during the check reach guiImageReadHandler. Removing it with a new
			// delegate instance works because delegates compare by target and method.
			btn.GUI_Duplicate_Image_Read += new GUI_Duplicate_Image_Read_Handler(ForwardImageRead);
			btn.CheckImageInLibrary(folder.FullName);
			btn.GUI_Duplicate_Image_Read -= new GUI_Duplicate_Image_Read_Handler(ForwardImageRead);
		}

		private void ForwardImageRead(GuiButton btn, string imageName, string imagePath, bool duplicate, string libraryPath) {
			if(guiImageReadHandler != null)
				guiImageReadHandler(btn, imageName, imagePath, duplicate, libraryPath);
		}

		public FncSet ReadFncSet(string[] pars, bool button, DoipTable tabel) {

			if(!pars[0].Equals("@MAIN")) {
				return null;
			}
			bool uploadZone = false;
			if(pars[1].Equals("UPLOAD")) {
				uploadZone = true;
			}
			if(pars.Length == 9) {

				FncSet fset = GConvertor.ConvertToFncSet(new TTFncSet(byte.Parse(pars[2]), short.Parse(pars[4]), byte.Parse(pars[3]), byte.Parse(pars[5]), byte.Parse(pars[6]), byte.Parse(pars[7])), button, uploadZone, tabel);
				fset.mAutoFilled = bool.Parse(pars[8]);
				return fset;
			}
			// Every field after index 8 is a data byte. For example, an 11-field record gives two
			// bytes, taken from fields 9 and 10.
			byte[] data = new byte[pars.Length - 9];
			for(int i = 0; i < data.Length; i++) {
				data[i] = byte.Parse(pars[9 + i]);
			}
			FncSet fset2 = GConvertor.ConvertToFncSet(new TTFncSet(byte.Parse(pars[2]), short.Parse(pars[4]), byte.Parse(pars[3]), byte.Parse(pars[5]), byte.Parse(pars[6]), byte.Parse(pars[7]), data), button, uploadZone, tabel);
			fset2.mAutoFilled = bool.Parse(pars[8]);
			return fset2;
		}
	}
}
