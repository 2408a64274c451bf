/*
 * Handles the main form's file menu: new projects, opening .nbt files or tables received from a
 * central unit, saving, closing, and importing or exporting libraries. ReadyToOpen guards every
 * action that would replace the current table by offering to save unsaved changes first. OpenFile
 * drives TableFromFile, which picks a reader path from the file's version, then installs the
 * result in DoipTableManager.Instance.DoipTable and refreshes the central unit list and toolbar.
 * The Saved property keeps the save buttons and the hierarchic list in step with the dirty state.
 * The flags mNew, mOldFile, mHalfOldFile and mReceivedFile decide whether a save writes in place
 * or goes through save-as.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Resources;
using Renci.SshNet;

using be.cyladex.belvevik.diagnostics;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.belvevik.connections;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.guitable.guitable;
using be.cyladex.guitable.guilibrary;
using be.cyladex.belvevik.albenor;
using be.cyladex.irtable.irtable;
using NBTTABLE;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip.metadata;

namespace be.cyladex.belvevik.forms
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// fnc selects the action, ld is the item number and cen is a central unit filter where -1
		/// accepts any unit; an fnc value without a case does nothing.
		/// </summary>
		private void HandleTrvList_DoubleClick (int fnc, int ld, int cen)
		{
			switch(fnc)
			{
				//here the handling of a dubble click on a button/flag comes
				
				#region clock
				case 69: //clock
					FormClock fklok = new FormClock (ld, 0, this);
					fklok.ShowDialog();
					return;
				#endregion
					#region option
				case 53: //option
					FormOption fo = new FormOption(this);
					fo.ShowDialog();
					return;
				#endregion
					#region pictures
				case 100: //pictures
					// Opens the first interface whose input range [mInpStart, mInpStart +
					// mInpCount) holds ld, with the input index relative to that range; e.g.
					// mInpStart 32 and mInpCount 16 cover ld 32..47, so ld 40 opens input 8 of
					// that interface.
					foreach (InputInterface inpinf in DoipTableManager.Instance.DoipTable.iinterfaces.Values)
					{
						if (ld >= inpinf.mInpStart && ld < inpinf.mInpStart + inpinf.mInpCount)
						{
							if(cen == -1 || cen == inpinf.Address.CentralUnit)
							{
								// The definition form is keyed by the hash code of the interface
								// address.
								FormInputDef fq = new FormInputDef(inpinf.Address.GetHashCode(), this);
								fq.SetActiveInput(ld - inpinf.mInpStart, DefForm.Button);
								fq.ShowDialog();
								return;
							}
						}
					}
					return;
					#endregion
					#region sensors
				// Only interfaces whose list group contains 2 are searched; ld is matched against
				// their sensor keys, and the matching sensor's value becomes the active
				// light-sensor input.
				case 20: //sensors
					SortedList<int, InputInterface> tmp = DoipTableManager.Instance.DoipTable.iinterfaces;

					for ( int i = 0; i < tmp.Count; i++)
					{
						if (BelvevikClass.GetListGroup(tmp.Values[i].GetKind()).Contains(2))
						{
							for(int j = 0; j < tmp.Values[i].mSensors.Count; j++)
							{
								if (tmp.Values[i].mSensors.Keys[j] == ld)
								{
									// tmp.Keys[i] is the interface's own key in the sorted list,
									// not an address hash.
									FormInputDef fr = new FormInputDef(tmp.Keys[i], this);
									fr.SetActiveInput(tmp.Values[i].mSensors.Values[j] ,DefForm.LightSensor);
									fr.ShowDialog();
									return;
								}
							}
						}
					}

					return;																												
					#endregion
			}

		}

		private void GuiLicensestoolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The project is marked unsaved after the dialog closes, whatever was done in it.
			FormLicentie f = new FormLicentie(this);
			f.ShowDialog();
			Saved = false;
		}

		/// <summary>
		/// Builds a test project on a new system 5 table: 1001 flags numbered 1..1001, grouped nine
		/// to a local mood.
		/// </summary>
		private void HugeProjectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(ReadyToOpen()){
				NewNBT(5);
				
				TTLocalMood mood = null;
				
				for(short i=0; i<=1000; i++){
					// Every ninth flag starts a new mood: i=0 gives mood 1, i=9 gives mood 2, and
					// i=999 gives mood 112, which then holds only flags 1000 and 1001.
					if(i%9==0){
						short localmoodNr = (short)(i/9+1);
						if(mood != null){
							// Before the next mood is created, slot 9 of the mood being closed
							// gets an address built on the new mood's number, chaining each mood
							// to the next; the last mood gets no such link.
							mood.mOutput[9] = new TTFncSet(new TTAdres(0, 8, localmoodNr), 0, 255, 0);
						}
						mood = new TTLocalMood("LMD "+localmoodNr, localmoodNr, 8);
                        mood.Room = 2;
						DoipTableManager.Instance.DoipTable.localmoods.Add(localmoodNr, mood);
					}
					TTFlag flag = new TTFlag("Flag "+(i+1), (short)(i+1), 1, 1);
					DoipTableManager.Instance.DoipTable.flags.Add(i+1,flag);
					if(mood != null){
						// Flag i+1 goes to slot i%9, so slots 0..8 carry flags and slot 9 is left
						// for the chain.
						mood.mOutput[i%9] = new TTFncSet(flag.mAdres, 0, 255, 0);
					}
				}
				FillCentralUnits(-1);
				SetCentralUnitToolBar(false);
				this.Cursor = Cursors.Default;
			}
		}		

		//open
		private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if(ReadyToOpen()){
				OpenNBT();
			}
		}

		//open
		public void openToolStripButton_Click(object sender, System.EventArgs e)
		{
			if(ReadyToOpen()){
				OpenNBT();
			}
		}

		//new gegevens toolbar
		private void newToolStripButton_Click(object sender, System.EventArgs e)
		{
			if(ReadyToOpen()){
				NewNBT(TDSSystem);
			}
		}
		
		internal bool ReadyToOpen()
		{
			// The default prompt is the current file name followed by the standard save question.
			return ReadyToOpen(mFilename + "\n" + RsmText.GetString("msbText2"));
		}
		
		internal bool ReadyToOpen(string messageForSaveNeeded)
		{
			// Yes saves and proceeds only when the save succeeded, and No proceeds without saving.
			// Cancel stops the caller.
			if(!Saved)
			{
				// A Yes answer saves through the normal save path, which may open save-as; a
				// cancelled or failed save leaves Saved false, so the caller stops.
				DialogResult result = TTMessageBox.Show(messageForSaveNeeded, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if(result == DialogResult.Yes)
				{
					saveToolStripMenuItem_Click(null, null);
					return Saved;
				}
				else if(result == DialogResult.Cancel)
				{
					return false;
				}
				else if (result == DialogResult.No)
				{
					return true;
				}
			}
			// Reached when nothing is unsaved, or when the dialog returns a result not tested
			// above.
			return true;
		}

		/// <summary>
		/// opens selected file
		/// </summary>
		public void OpenNBT()
		{
			string filetype = "BELVEVIK " + RsmPro.GetString("files");
			DlgOpen.Filter = filetype + "(*.nbt)|*.nbt|" + RsmPro.GetString("All_files") + " (*.*)|*.*";
			if (DlgOpen.ShowDialog () == DialogResult.OK)
			{				
				// The previous name is kept so OpenFile can restore it if reading the chosen file
				// fails.
				mOldFileName = mFilename;
				mFilename = DlgOpen.FileName; 
				OpenFile (mFilename, true);
			}
			else if (DoipTableManager.Instance.DoipTable == null)
			{
				NewNBT(TDSSystem);
			}
			SetTimeSoftOptions ();	
		}

		/// <summary>
		/// fromFile false means the table was received from a central unit into mDirName; then the
		/// password, the version conflicts and the temp directory are left as they are, because the
		/// received path reads from that directory.
		/// </summary>
		internal void OpenFile (string filename, bool fromFile)
		{
			this.Cursor = Cursors.WaitCursor;
			mReceivedFile = false;
			ReadingFiles = true;
			if (fromFile)
			{
                mLastVersionConflicts = null;
				mPassWord = "";
				ClearTempDir();
			}
			SetTechGuiInvisible();
			mFilename = filename;
			// The connector is stopped and cleared before the table it works on is replaced.
			mConnector.StopAndClear();

			//do it file
			DoipTable doipToBe = TableFromFile (filename, !fromFile);
			// A failed read keeps the current table and restores the previous file name; only with
			// no table at all is a new one created.
			if(doipToBe == null)
			{
				if(DoipTableManager.Instance.DoipTable == null)
				{
					NewNBT(TDSSystem);
				}
				else
				{
					mFilename = mOldFileName;
				}
			}
			else
			{
				if ( !fromFile )
				{
					// A received table is named after the receive file in its metadata if that
					// directory exists, otherwise by its bare file name; mReceivedFile then sends
					// the next save through save-as.
					FileInfo fil = new FileInfo(doipToBe.NbtMetaData.ReceiveFileName);
					if(System.IO.Directory.Exists(fil.DirectoryName) == true)
					{
						mFilename = doipToBe.NbtMetaData.ReceiveFileName;
					}
					else
					{
						mFilename = fil.Name;
					}
					mReceivedFile = true;
				}

				DoipTableManager.Instance.DoipTable = doipToBe;
				// The system type follows the first central unit in the loaded table.
				TDSSystem = DoipTableManager.Instance.DoipTable.centrales.Values[0].mType;
			}
			this.Text = System.Windows.Forms.Application.ProductName + " - " + mFilename;
			ReadingFiles = false;
			
			if(DoipTableManager.Instance.DoipTable.guilics.Count > 0)
			{
				string guilic = "\n\n " + RsmText.GetString("msbText44");
				foreach(GuiLicense lic in DoipTableManager.Instance.DoipTable.guilics)
				{
					guilic = guilic + "\n - " + lic.mLicCode;
				}
				// Resource texts hold a literal backslash-n, which is turned into real line breaks
				// before the licence codes are listed.
				MessageBox.Show(RsmText.GetString("msbText25").Replace(@"\n", "\n") + "\n" + 
				                RsmText.GetString("msbText43").Replace(@"\n", "\n") + guilic,
				                "CYLADEX " + RsmPro.GetString("Domotic_System"));
			}
			
			FillCentralUnits(-1);
			SetCentralUnitToolBar(false);
			SetTimeSoftOptions ();	
			this.Cursor = Cursors.Default;
		}

		internal DoipTable TableFromFile(string filename, bool fromCentral)
		{
			try
			{
				// Switches back to the main view and flat list before reading, and clears the
				// duplicate icon list that the reader events fill during the read.
				tsbBelvevik_Click(this, new System.EventArgs());
				HierarchicList.Checked = false;
				HList = false;
                mDuplicateGuiIcons.Clear();
				DoipTable tmp;
				nbtLezer Nbtl = new nbtLezer (mDirName);
				// These events fire while the file is read, so duplicates are resolved through
				// dialogs before the table is returned.
				Nbtl.IRDB_Duplicates_Read += File_IRDB_Duplicates_Read;
				Nbtl.OLED_Duplicates_Read += File_OLED_Duplicates_Read;
				Nbtl.GUI_Button_V1_Read += nbtl_GUI_Button_V1_Read;
				Nbtl.GUI_Duplicate_Image_Read += nbtl_GUI_Duplicate_Image_Read;
				Nbtl.Protected_File_Read += GetRoot;
				// CheckSystem sets TDSSystem before the version check, so the rejection paths
				// below leave TDSSystem at the value read from this file.
				int system = Nbtl.CheckSystem (filename);
				mNew = false;
				this.TDSSystem = system;
				int[] readVersion = Nbtl.CheckFileVersion (filename);
				// With no file version and data received from a central unit, the received files
				// in mDirName are read with IniReader, and the system type comes from the first
				// central unit of the current table.
				if(readVersion == null  &  fromCentral)
				{
					TDSSystem = DoipTableManager.Instance.DoipTable.centrales.Values[0].mType;
					IniReader ini2 = new IniReader (mDirName);
					ini2.IRDB_Duplicates_Read += File_IRDB_Duplicates_Read;
					ini2.OLED_Duplicates_Read += File_OLED_Duplicates_Read;
					ini2.GUI_Button_V1_Read += nbtl_GUI_Button_V1_Read;
					ini2.GUI_Duplicate_Image_Read += nbtl_GUI_Duplicate_Image_Read;
					DoipTable table = ini2.ReadFiles (false, DoipTableManager.Instance.CoolingSystemTypeService, DoipTableManager.Instance.HeatingSystemTypeService);
					if (table == null)
					{
						MessageBox.Show(RsmText.GetString("CouldNotReceive"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					}
                    return table;
 				}
                else if (readVersion == null)
                {
                    return null;
                }
				else if((readVersion.Length == 1 &&
				         (readVersion[0]==76 ||
				         readVersion[0]==75  ||
				         readVersion[0]==80)) ||
				        readVersion.Length == 4)
				{
					// Single-element versions need the user's consent and are marked as old files,
					// so a later save goes through save-as.
					if(readVersion.Length == 1)
					{
                        if (MessageBox.Show(RsmText.GetString("msbText5"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
						{
							return null;
						}
						mOldFile = true;
					}
					else
					{
						BelvevikClass.Version = readVersion;
						int progVersion = int.Parse(Application.ProductVersion.Split(new char[] {'.'})[1]);
						if(readVersion[1] < progVersion)
						{
                            if (MessageBox.Show(RsmText.GetString("msbText66").Replace(@"\n","\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
							{
								return null;
							}
							mOldFile = true;
						}
					}

					IniReader ini = new IniReader (mDirName);
					DoipTable doiptable = Nbtl.readTables (filename, ini, DoipTableManager.Instance.CoolingSystemTypeService, DoipTableManager.Instance.HeatingSystemTypeService);
					if(doiptable != null)
					{
						if(doiptable.clocks != null)
						{
							// Clocks are recalculated only when the table has any.
							doiptable.RecalculateClocks();
						}
						tmp = doiptable;
						// The first 50 DTMF door and talk strings are replaced by empty strings
						// where null.
						for (int i = 0; i < 50 ; i++)
						{
							if (tmp.cameras.dtmfdoor[i] == null)
							{
								tmp.cameras.dtmfdoor[i] = "";
							}
							if (tmp.cameras.dtmftalk[i] == null)
							{
								tmp.cameras.dtmftalk[i] = "";
							}
						}
						// Duplicate GUI icons gathered by the reader event during the read are
						// shown after the table is complete.
						if(!mDuplicateGuiIcons.IsEmty())
						{
							ShowDuplicateGuiIconsForm(false);
						}
						// A freshly read table counts as saved, which also disables the save
						// buttons.
						Saved = true; 
					}
					else
					{
                        return null;
					}
				}
				else
				{
                    if (readVersion == null)
					{
						MessageBox.Show(RsmText.GetString("msbText6"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Hand,  MessageBoxDefaultButton.Button1);
					}
					else
					{
						MessageBox.Show(RsmText.GetString("msbText7"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					}
					// Any other version layout is reported and yields null.
					return null;
				}
				return tmp;
			}
			catch(Exception except2)
			{
				// Any exception during the read is shown by message and yields null, which
				// OpenFile treats as a failed read.
				MessageBox.Show(except2.Message);
			}
			return null;
		}	

		/// <summary>
		/// Replaces the current table with an empty one; system 6 and 5 get their own file name,
		/// and every other value falls back to system 3.
		/// </summary>
		public void NewNBT(int system)
		{
			ReadingFiles = true;
			mPassWord = "";
			ClearTempDir();
			SetTechGuiInvisible();
			this.Cursor = Cursors.WaitCursor;
			tsbBelvevik_Click(this, new System.EventArgs());
			// Lets the wait cursor and the view switch paint before the table is built.
			Application.DoEvents();
			if(system == 6)
			{
				TDSSystem = 6;
				mFilename = "PICOS.nbt";
			}
			else if(system == 5)
			{
				TDSSystem = 5;
				mFilename = "NANOS.nbt";
			}
			else
			{
				TDSSystem = 3;
				mFilename = "MICROS.nbt";
			}
			DoipTableManager.Instance.DoipTable = new DoipTable(system);
			mOldFile = false;
			DoipTableManager.Instance.DoipTable.InitTabel();	
			SetTimeSoftOptions ();	
			mConnector.StopAndClear();
			ReadingFiles = false;
			FillCentralUnits(-1);
			SetCentralUnitToolBar(false);
			this.Text = System.Windows.Forms.Application.ProductName + " - " + mFilename;
			// mNew must be set after Saved = true, because the Saved setter clears mNew; this
			// order makes the first save of a new project go through save-as.
			Saved = true;
			mNew = true;
			saveToolStripButton.Enabled = false;
			saveToolStripMenuItem.Enabled = false;
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Deletes and recreates mDirName; IO and access errors are swallowed, and if the delete
		/// throws, the directory is not recreated in this call.
		/// </summary>
		public void ClearTempDir()
		{
			try {
				Directory.Delete(mDirName, true);
				Directory.CreateDirectory(mDirName);
			} 
            catch(IOException) 
            {  
            } 
            catch(UnauthorizedAccessException)
            { 
            }
		}
		
		private void mICROSToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if(ReadyToOpen()){
				NewNBT(3);
			}
		}
		private void dOIPToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if(ReadyToOpen()){
				NewNBT(5);
			}
		}
		private void PicosToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if(ReadyToOpen()){
				NewNBT(6);
			}
		}
		//exit
		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Closing goes through FormMain_FormClosing, which asks about unsaved changes.
			Close();
		}

		private void FormMain_FormClosing(object sender, CancelEventArgs e)
		{
			if(!Saved){
                DialogResult result = MessageBox.Show(mFilename + "\n" + RsmText.GetString("msbText2"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
				{
					// Passes the closing arguments on, so cancelling a save-as dialog there
					// cancels the close as well; a save that did not succeed also keeps the form
					// open.
					saveToolStripMenuItem_Click(sender, e);
					e.Cancel = !Saved;
				}
                else if (result == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
			if(!e.Cancel)
			{
				try{
					// The form is hidden first so the shutdown below is not visible to the user.
					Visible = false;
				}
				catch(Exception){
					
				}
				
				try{	
					Directory.Delete(FormMain.mDirName, true);
				} catch(Exception){
					//do nothing
				}
				
				if(mDevUpdater != null && mDevUpdater.IsAlive()){
					mDevUpdater.stop();
				}
				// The tester thread is asked to stop by its flag, woken by Interrupt, and given at
				// most 3 seconds to end.
				if(mITester != null && IntThread.IsAlive){
					mITester.mStopRunning = true;
					IntThread.Interrupt();
					IntThread.Join(3000);
				}
				if(mConnector != null){
					mConnector.StopAndClear();
				}
				if(mDevUpdater != null){
					// The device updater is joined last, after the connector is cleared, and this
					// wait has no time limit.
					mDevUpdater.Join();
				}
			}
		}

		//save file as
		private void saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DlgSave.Filter="BELVEVIK "+ RsmPro.GetString("files") + "(*.nbt)|*.nbt";                
			// The save dialog opens with the current file name filled in.
			DlgSave.FileName=mFilename;
			DialogResult tmpRes = DlgSave.ShowDialog();
			if(tmpRes == DialogResult.OK)
			{
				string name = DlgSave.FileName;
				// Names without the .nbt ending get it appended; the name and window title change
				// only when the save succeeded.
				if(!name.EndsWith(".nbt"))
				{
					name += ".nbt";
				}
				SaveNBT(name);
				if(Saved)
				{
					mFilename = name;
					this.Text = System.Windows.Forms.Application.ProductName + " - " + mFilename;
				}
			}
			//to catch cancelclosing
			else if(tmpRes == DialogResult.Cancel)
			{
				// Only when e is exactly FormClosingEventArgs does a cancelled dialog cancel the
				// close; menu clicks pass other argument types and nothing is cancelled.
				if(e != null && e.GetType() == new FormClosingEventArgs( CloseReason.None, false ).GetType())
				{
					((FormClosingEventArgs) e).Cancel = true;
				}
			}
		}

		//save file
		public void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// New, old-format, half-old and received tables always go through save-as; only a
			// table that is none of these is written back to mFilename.
			if(mNew)
			{
				saveAsToolStripMenuItem_Click(sender,e);
			}
			else
			{
				if(mOldFile)
				{
					// For old-format files the user is asked first; declining saves nothing, so
					// Saved stays false.
					if(TTMessageBox.Show(RsmText.GetString("msbText5"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
					{
						saveAsToolStripMenuItem_Click(sender,e);
					}
				}
				else if(this.mHalfOldFile)
				{
					saveAsToolStripMenuItem_Click(sender,e);
				}
				else if(this.mReceivedFile)
				{
					saveAsToolStripMenuItem_Click(sender,e);
				}
				else
				{
					this.SaveNBT (mFilename);
				}
			}
		}
		private void SaveNBT (string filename)
		{
			this.Cursor = Cursors.WaitCursor;
			Application.DoEvents();
			try
			{
				// IniWriter writes the current table with the current password; success clears
				// every format and received flag and marks the project saved.
				IniWriter ini = new IniWriter (mDirName);
				ini.mPwd = mPassWord;
				if(ini.WriteToDisk (filename, DoipTableManager.Instance.DoipTable)){
					mOldFile = false;
					mHalfOldFile = false;
					mReceivedFile = false;
					Saved = true;
				} else {
					// On a failed write the flags and Saved stay unchanged, and the cursor is
					// reset before the message so it does not stay busy behind the dialog.
					this.Cursor = Cursors.Default;
					Application.DoEvents();
					MessageBox.Show("Error writing nbt file", "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch(UnauthorizedAccessException)
			{
				this.Cursor = Cursors.Default;
				Application.DoEvents();
				MessageBox.Show(RsmText.GetString("msbText10"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			catch(System.Exception)
			{
				this.Cursor = Cursors.Default;
				Application.DoEvents();
				MessageBox.Show(RsmText.GetString("msbText11"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			this.Cursor = Cursors.Default;
			Application.DoEvents();
		}

		//save toolbar
		private void saveToolStripButton_Click(object sender, System.EventArgs e)
		{
			saveToolStripMenuItem_Click(sender,e);
		}

		private delegate void SaveEventHandler (bool saved);
		//thread wise set saved status , onlu use with other threads
		public void SetSaved(bool saved)
		{
			if(this.InvokeRequired)
			{
				SaveEventHandler fde = new SaveEventHandler(this.SetSaved);
				this.BeginInvoke(fde, new object[] {saved});
			}
			else
			{
				this.Saved = saved;
			}
		}
		
		/// <summary>
		/// Setting true disables both save controls and clears mNew; setting false enables them.
		/// The hierarchic list, when shown, is refilled at once if saved or if the form has focus;
		/// otherwise mUpdateList marks it for a later refresh.
		/// </summary>
		private bool Saved
		{
			get
			{
				return mSaved;
			}
			set
			{
				mSaved = value;
				if(mSaved)
				{
					saveToolStripButton.Enabled = false;
					saveToolStripMenuItem.Enabled = false;
					mNew = false;
					if(this.HList)
					{
						this.FillHList();
					}
				}
				else
				{
					this.saveToolStripMenuItem.Enabled = true;
					saveToolStripButton.Enabled = true;
					if(this.HList && this.Focused)
					{
						this.FillHList();
					}
					else if(this.HList)
					{
						this.mUpdateList = true;
					}
				}
			}
		}

		private void ImportLibrariestoolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The import is announced first, then unsaved changes are offered for saving; Cancel
			// stops before the file dialog.
			MessageBox.Show(RsmText.GetString("msbText67"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
			if(!Saved)
			{
				DialogResult result = MessageBox.Show(mFilename + "\n" + RsmText.GetString("msbText2"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if(result == DialogResult.Yes)
				{
					saveToolStripMenuItem_Click(sender, e);
				}
				else if(result == DialogResult.Cancel)
				{
					return;
				}
			}
			DlgOpen.Filter = "ZIP " + RsmPro.GetString("files") +"(*.zip)|*.zip";
			if (DlgOpen.ShowDialog () == DialogResult.OK)
			{				
				IniReader Ini = new IniReader(mDirName);
				Ini.IRDB_Duplicates_Read += File_IRDB_Duplicates_Read;
				Ini.OLED_Duplicates_Read += File_OLED_Duplicates_Read;
				// Settings from the zip are merged into the current table, and the form is then
				// closed, which runs FormMain_FormClosing with its own save prompt.
				Ini.ImportSettings(DlgOpen.FileName, DoipTableManager.Instance.DoipTable);
				Close();
			}
		}

		private void ExportLibrariestoolStripMenuItem_Click(object sender, EventArgs e)
		{
			DlgSave.Filter = "ZIP " + RsmPro.GetString("files") +"(*.zip)|*.zip";
			// The default export name gets .zip appended if the user removes the ending.
			DlgSave.FileName = "BELVEVIK LIBRARY";
			if(DlgSave.ShowDialog () == DialogResult.OK)
			{
				string name = DlgSave.FileName;
				if(!name.EndsWith(".zip"))
				{
					name += ".zip";
				}
				IniWriter Iwriter = new IniWriter(mDirName);
				Iwriter.ExportSettings(name);
			}
		}

		//happens when reading a file from disk
		private void File_IRDB_Duplicates_Read(SortedList<string, SerialBrand> duplicates)
		{
			foreach(SerialBrand sb in duplicates.Values)
			{
				foreach(be.cyladex.irtable.irtable.serialtype.SerialType st in sb.mTypes.Values)
				{
					albenor.FormDuplicateSerialType fds = new albenor.FormDuplicateSerialType(st, SerialLibrary.mSerialBrands[sb.mName].mTypes[st.mName], sb.mName);
					fds.ShowDialog(this);
					if(fds.getKeepFile())
					{
						if(fds.getKeepCopy())
						{
							// Keeping both: the library entry stays under its own name, or gets a
							// back-up name, depending on whether it is flagged mCyladex.
							be.cyladex.irtable.irtable.serialtype.SerialType buitenland = SerialLibrary.mSerialBrands[sb.mName].mTypes[st.mName];
							//nieuwe tov buitenlands
							if(buitenland.mCyladex)
							{
								// When the library entry is flagged mCyladex, the file's type is
								// renamed "<name> User Version"; an equal type already under that
								// name is reused instead of added.
								string nieuweNaam = st.mName + " User Version";
								st.mName = nieuweNaam;
								if(SerialLibrary.mSerialBrands[sb.mName].mTypes.ContainsKey(nieuweNaam))
								{
									if(!SerialLibrary.mSerialBrands[sb.mName].mTypes[nieuweNaam].Equals(st))
									{
										// A different type under that name moves numbering on from
										// 2; e.g. with differing "TV User Version" and "TV User
										// Version 2" present, the file's type becomes "TV User
										// Version 3".
										int versieteller = 2;
										st.mName = buitenland.mName  + " User Version " + versieteller;
										while(SerialLibrary.mSerialBrands[sb.mName].mTypes.ContainsKey(st.mName) && 
										      !SerialLibrary.mSerialBrands[sb.mName].mTypes[st.mName].Equals(st))
										{
											versieteller++;
											st.mName = buitenland.mName + " User Version " + versieteller;
										}
										if(!SerialLibrary.mSerialBrands[sb.mName].mTypes.ContainsKey(st.mName))
										{
											SerialLibrary.mSerialBrands[sb.mName].mTypes.Add (st.mName, st);
										}
									}
								}
								else
								{
									SerialLibrary.mSerialBrands[sb.mName].mTypes.Add (st.mName, st);
								}
								// Devices in Albenor IR tables that use this brand and the old
								// type name are pointed to the renamed type.
								foreach(InputInterface ii in DoipTableManager.Instance.DoipTable.iinterfaces.Values)
								{
									if(ii.IsAlbeNorInterface() && ii.mIRtable != null)
									{
										foreach(SerialOutput so in ii.mIRtable.mOutputs)
										{
											foreach(be.cyladex.irtable.irtable.TTSerialDevice ttsd in so.mDevices)
											{
												if(ttsd.mBrand == sb.mName && ttsd.mType == buitenland.mName)
												{
													ttsd.mType = st.mName;
												}
											}
										}
									}
								}
							}
							else
							{
								// When the library entry is not flagged, it is moved aside under
								// "<name> Back-up <short date>", with " (2)", " (3)" and so on if
								// that name is taken, and the file's type takes its original name.
								SerialLibrary.mSerialBrands[sb.mName].mTypes.Remove (st.mName);
								//back-up op andere naam
								string backupNaam = buitenland.mName + " Back-up " + DateTime.Now.ToShortDateString();
								if(SerialLibrary.mSerialBrands[sb.mName].mTypes.ContainsKey(backupNaam))
								{
									int backupnumber = 2;
									while(SerialLibrary.mSerialBrands[sb.mName].mTypes.ContainsKey(backupNaam + " ("+backupnumber+")"))
									{
										backupnumber++;
									}
									backupNaam = backupNaam + " (" + backupnumber +")";
								}
								buitenland.mName = backupNaam;
								SerialLibrary.mSerialBrands[sb.mName].mTypes.Add (backupNaam, buitenland);
								//vervang door nieuwe
								SerialLibrary.mSerialBrands[sb.mName].mTypes.Add (st.mName, st);
							}
						}
						else
						{
							// Keeping only the file's type overwrites the library entry under the
							// same name.
							SerialLibrary.mSerialBrands[sb.mName].mTypes[st.mName] = st;
						}
					}
				}
			}
		}

	}
}
