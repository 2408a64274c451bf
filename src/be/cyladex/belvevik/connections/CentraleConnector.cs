/*
 * Keeps one CentraleConnection per central unit of the current DoipTable, keyed by unit number,
 * and brings that set in line with the table on Reset. It also runs password actions across the
 * connections: it subscribes to each connection's completion event, tracks the connections that
 * started the action and records each reported result. Once none are pending, it raises
 * PwdUpdateCompleteEvent with the action type and one combined code. The constructor finds the
 * upgrade files in bin\TDS10012 under the startup path and takes their versions from the file
 * names.
 */
using System;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.forms;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using System.Security;
using System.IO;
using be.cyladex.nbtfile.doip.metadata;

namespace be.cyladex.belvevik.connections
{
	public class CentraleConnector
	{
		/// <summary>
		/// Sorted by unit number, so index-based access follows ascending unit numbers.
		/// </summary>
		SortedList<int, CentraleConnection> mConnections;
		internal FormMain FrmMain;
		internal const int PWD_CLEAR = 1;
		internal const int PWD_SET = 2;
		internal const int PWD_CHANGE = 3;
		internal const int PWD_EnableReset = 4;
		internal const int PWD_DisableReset = 5;
		/// <summary>
		/// Holds the connections that accepted the current password action and have not reported
		/// yet; when it empties, the results are combined.
		/// </summary>
		private List<CentraleConnection> mActionConnections = new List<CentraleConnection>();
		/// <summary>
		/// Holds the result from each connection for the current action; a second report from the
		/// same connection makes Add throw, and the event handler swallows that.
		/// </summary>
		private SortedList<CentraleConnection, object> mActionResults = new SortedList<CentraleConnection, object>();
		private int mActionType;
		public event CentraleActionDelegate PwdUpdateCompleteEvent;
		public string CBelvevik_ver = "";
		public string CModules_ver = "";
		public string CSystem_ver = "";
		public string CHttp_ver = "";
		public bool UpgradeFilesNotOk;
		public FileInfo mBelvevikFile;
		public FileInfo mModulesFile;
		public FileInfo mSystemFile;
		public FileInfo mHttpFile;

		public CentraleConnector(FormMain frm)
		{
			mConnections = new SortedList<int, CentraleConnection>(10);
			FrmMain = frm;

			DirectoryInfo downloadDirectory = new DirectoryInfo(Application.StartupPath + "\\bin\\TDS10012");
			try
			{
				int count = 0;
				// Each of the four searches keeps the last file whose name contains its text and
				// counts every match, so count is the total over all four. Any total other than 4
				// throws BinDirectoryCorruptException out of the constructor.
				for (int i = 0; i < downloadDirectory.GetFiles().Length; i++)
				{
					if (downloadDirectory.GetFiles()[i].Name.Contains("jbelvevik"))
					{
						mBelvevikFile = downloadDirectory.GetFiles()[i];
						count++;
					}
				}
				for (int i = 0; i < downloadDirectory.GetFiles().Length; i++)
				{
					if (downloadDirectory.GetFiles()[i].Name.Contains("modules"))
					{
						mModulesFile = downloadDirectory.GetFiles()[i];
						count++;
					}
				}
				for (int i = 0; i < downloadDirectory.GetFiles().Length; i++)
				{
					if (downloadDirectory.GetFiles()[i].Name.Contains("system"))
					{
						mSystemFile = downloadDirectory.GetFiles()[i];
						count++;
					}
				}
				for (int i = 0; i < downloadDirectory.GetFiles().Length; i++)
				{
					if (downloadDirectory.GetFiles()[i].Name.Contains("http"))
					{
						mHttpFile = downloadDirectory.GetFiles()[i];
						count++;
					}
				}
				if (count != 4)
					throw new BinDirectoryCorruptException();
			}
			catch (DirectoryNotFoundException)
			{
				; //no directory -> no problem
			}

			if (mBelvevikFile != null)
			{
				// The version is the part of the name after the first '-' minus its last four
				// characters: "jbelvevik-1.2.3.jar" gives "1.2.3". A missing file leaves the
				// version empty and sets UpgradeFilesNotOk.
				CBelvevik_ver = mBelvevikFile.Name.Substring(mBelvevikFile.Name.IndexOf('-') + 1);
				CBelvevik_ver = CBelvevik_ver.Remove(CBelvevik_ver.Length - 4);
			}
			else UpgradeFilesNotOk = true;

			if (mModulesFile != null)
			{
				CModules_ver = mModulesFile.Name.Substring(mModulesFile.Name.IndexOf('-') + 1);
				CModules_ver = CModules_ver.Remove(CModules_ver.Length - 4);
			}
			else UpgradeFilesNotOk = true;

			if (mSystemFile != null)
			{
				CSystem_ver = mSystemFile.Name.Substring(mSystemFile.Name.IndexOf('-') + 1);
				CSystem_ver = CSystem_ver.Remove(CSystem_ver.Length - 4);
			}
			else UpgradeFilesNotOk = true;

			if (mHttpFile != null)
			{
				CHttp_ver = mHttpFile.Name.Substring(mHttpFile.Name.IndexOf('-') + 1);
				CHttp_ver = CHttp_ver.Remove(CHttp_ver.Length - 4);
			}
			else UpgradeFilesNotOk = true;
		}
		
		public void Reset(bool fullReset)
		{
			Console.WriteLine("centrale connector Reset, fullReset = " + fullReset.ToString());
			// A full reset stops every connection without waiting to join and builds new ones for
			// all units; otherwise existing connections are resumed and kept.
			if (fullReset)
			{
				DoipTable table = DoipTableManager.Instance.DoipTable;
				foreach (CentraleConnection c in mConnections.Values)
				{
					c.Stop(false);
				}
				mConnections.Clear();

				foreach (CentralUnit u in table.centrales.Values)
				{
					CentraleConnection con = new CentraleConnection(u, this);
					mConnections.Add((int)u.mNr, con);
				}
			}
			else
			{
				foreach (CentralUnit u in DoipTableManager.Instance.DoipTable.centrales.Values)
				{
					if (mConnections.ContainsKey((int)u.mNr))
					{
						mConnections[(int)u.mNr].Resume(true);
					}
					else
					{
						CentraleConnection newConnection = new CentraleConnection(u, this);
						mConnections.Add((int)u.mNr, newConnection);
					}
				}
				// Connections whose unit has left the table are stopped, waiting for join, and
				// removed. The i-- makes the loop recheck the index that the next entry has
				// shifted into.
				for (int i = 0; i < mConnections.Count; i++)
				{
					if (!DoipTableManager.Instance.DoipTable.centrales.ContainsKey(mConnections.Keys[i]))
					{
						mConnections.Values[i].Stop(true);
						mConnections.Remove(mConnections.Keys[i]);
						i--;
					}
				}
			}
		}
		public void StopAndClear()
		{
			// Stops without waiting to join, then drops all connections, so a later Reset or
			// CheckConnectionForCentralUnit creates fresh ones.
			Stop(false);
			mConnections.Clear();
		}
		public void Stop()
		{
			Stop(true);
		}
		private void Stop(bool waitForJoin)
		{
			try
			{
				// An exception from any connection's Stop ends the loop at that point and is
				// swallowed.
				foreach (CentraleConnection con in mConnections.Values)
                {
					con.Stop(waitForJoin);
                }
			}
			catch (Exception)
			{
				;//do nothing
			}
		}

		internal void Update(CentraleConnection centraleConnection)
		{
			FrmMain.Update(centraleConnection);
		}

		internal void ShowMessageBox(CentraleConnection cc, String message, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon, MessageBoxDefaultButton messageBoxDefaultButton)
		{
			FrmMain.ShowMessageBox(cc, message, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton);
		}

		public bool AllConnected()
		{
			// True only when no connection is idle, searching or connecting, which also holds when
			// there are no connections.
			foreach (CentraleConnection con in mConnections.Values)
			{
				if (con.ConnectionStatus == ConnectionStatus.IDLE ||
					con.ConnectionStatus == ConnectionStatus.SEARCHING ||
					con.ConnectionStatus == ConnectionStatus.CONNECTING)
					return false;
			}
			return true;
		}

		internal bool CheckAllowPwdReset()
		{
			foreach (CentraleConnection cc in mConnections.Values)
            {
				// A single rooted connection is enough to refuse the reset.
				if (cc.mRooted)
					return false;
            }
			return true;
		}

		internal void ClearPwd()
		{
			mActionConnections.Clear();
			mActionResults.Clear();
			mActionType = PWD_CLEAR;
			foreach (CentraleConnection cc in this.mConnections.Values)
			{
				// A connection whose ClearPwd returns false is still subscribed but is not
				// awaited. If none return true, the outcome is reported at once.
				cc.PwdUpdateCompleteEvent += new ReferencedCentraleActionDelegate(cc_PwdUpdateCompleteEvent);
				if (cc.ClearPwd())
					mActionConnections.Add(cc);
			}
			if (mActionConnections.Count == 0)
				ProcessActionResult();
		}

		internal void AddPwd(String pwd, CentraleConnection cc)
		{
			lock (this)
			{
				mActionType = PWD_SET;
				UpdatePwd(pwd, false, cc);
			}
		}

		internal void ChangePwd(String pwd)
		{
			lock (this)
			{
				mActionType = PWD_CHANGE;
				UpdatePwd(pwd, true);
			}
		}

		internal void RootPwd(bool root)
		{
			lock (this)
			{
				mActionConnections.Clear();
				mActionResults.Clear();
				if (root)
					mActionType = PWD_DisableReset;
				else
					mActionType = PWD_EnableReset;
				foreach (CentraleConnection cc in this.mConnections.Values)
				{
					cc.PwdUpdateCompleteEvent += new ReferencedCentraleActionDelegate(cc_PwdUpdateCompleteEvent);
					if (cc.RootPwd(root))
						mActionConnections.Add(cc);
				}
				if (mActionConnections.Count == 0)
					ProcessActionResult();
			}
		}

		private void UpdatePwd(String pwd, bool change)
		{
			UpdatePwd(pwd, change, null);
		}

		private void UpdatePwd(String pwd, bool change, CentraleConnection connection)
		{
			mActionConnections.Clear();
			mActionResults.Clear();
			IList<CentraleConnection> connectionList;
			// A null connection means all connections; otherwise only the given one is used, as
			// AddPwd does.
			if (connection  == null)
			    connectionList = this.mConnections.Values;
            else
			{
				connectionList = new List<CentraleConnection>();
				connectionList.Add(connection);
			}
			foreach (CentraleConnection cc in connectionList)
			{
				cc.PwdUpdateCompleteEvent += new ReferencedCentraleActionDelegate(cc_PwdUpdateCompleteEvent);
				if (cc.SetPwd(pwd, change))
					mActionConnections.Add(cc);
			}
			if (mActionConnections.Count == 0)
				ProcessActionResult();
		}

		private void cc_PwdUpdateCompleteEvent(int result, CentraleConnection cc)
		{
			try
			{
				// Unsubscribing with a new delegate instance works because delegates compare equal
				// by target and method.
				cc.PwdUpdateCompleteEvent -= new ReferencedCentraleActionDelegate(cc_PwdUpdateCompleteEvent);
				mActionConnections.Remove(cc);
				mActionResults.Add(cc, result);
				if (mActionConnections.Count == 0)
					ProcessActionResult();
			}
			catch (Exception) { }
		}

		private void ProcessActionResult()
		{
			// With no results at all, including when no connection took the action, the code
			// reports 1. Otherwise it reports the first nonzero result in the list's key order,
			// and 0 only when every result is 0.
			if (mActionResults.Count == 0)
			{
				PassWordUpdateComplete(1);
				return;
			}
			foreach (int result in mActionResults.Values)
			{
				if (result != 0)
				{
					PassWordUpdateComplete(result);
					return;
				}
			}
			PassWordUpdateComplete(0);
		}

		private void PassWordUpdateComplete(int result)
		{
			if (PwdUpdateCompleteEvent != null)
				PwdUpdateCompleteEvent(mActionType, result);
		}

		internal void CheckConnectionForCentralUnit(CentralUnit c)
		{
			// A unit number that already has a connection gets the new unit object and a resume,
			// instead of a second connection.
			CentraleConnection con = GetConnectionForKey(c.mNr);
			if (con != null)
			{
				con.mCentral = c;
				con.Resume(true);
				return;
			}
			con = new CentraleConnection(c, this);
			mConnections.Add((int)c.mNr, con);
		}
		

        internal CentraleConnection GetConnectionForIndex(int index)
        {
			if (index >= 0 && index < mConnections.Count)
				return mConnections.Values[index];
			return null;
		}

        internal IEnumerable<CentraleConnection> GetConnections()
        {
			return this.mConnections.Values;
        }

        internal CentraleConnection GetConnectionForKey(int key)
		{
			if (mConnections.ContainsKey(key))
				return mConnections[key];
			return null;
		}
		
		internal SortedList<int, TdsPortWrapper> GetTdsPortList()
		{
			// Builds a new list with the same unit keys, holding each connection's port wrapper.
			SortedList<int, TdsPortWrapper> list = new SortedList<int, TdsPortWrapper>();
			foreach (KeyValuePair<int, CentraleConnection> pair in mConnections)
			{
                list.Add(pair.Key, pair.Value.TdsPortWrapper);
            }
			return list;
		}	
	}
}
