using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using be.cyladex.dalitable.exceptions;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.dalitable.dalitable
{
	/// <summary>
	/// The dimmers of a DALI, DSI or DMX output interface and the ballasts (addresses) each one
	/// drives, with the names given to the ballasts. A DALI bus has 64 ballasts and 16 groups, a
	/// DMX universe 512 channels. Dimmers are keyed by their index on the interface, so dimmer k
	/// is load mDimStart + k.
	/// </summary>
	public class DaliTable : IXMLWritable
	{
		private const int DALI_BALLASTS = 64;
		private const int DALI_GROUPS = 16;
		private const int DMX_CHANNELS = 512;
		private const int MAX_NAME_LENGTH = 16;
		private const byte NO_DIMMER = 0xFF;

		public int mProtocol;
		public int mDimStart;
		private SortedList<int, DaliDimmer> mDimmers = new SortedList<int, DaliDimmer>();
		private SortedList<int, string> mBallastNames = new SortedList<int, string>();

		public DaliTable(int dimStart)
			: this(dimStart, (int)DaliDsiDmx.DALI)
		{
		}

		public DaliTable(int dimStart, int protocol)
		{
			mDimStart = dimStart;
			mProtocol = protocol;
		}

		#region addresses

		/// <summary>
		/// Every ballast address of the protocol: 0..63 on DALI and DSI, 1..512 on DMX.
		/// </summary>
		public List<int> GetAllAddresses()
		{
			List<int> all = new List<int>();
			if (mProtocol == (int)DaliDsiDmx.DMX)
			{
				for (int i = 1; i <= DMX_CHANNELS; i++)
				{
					all.Add(i);
				}
			}
			else
			{
				for (int i = 0; i < DALI_BALLASTS; i++)
				{
					all.Add(i);
				}
			}
			return all;
		}

		/// <summary>
		/// The addresses no dimmer uses, in ascending order.
		/// </summary>
		public List<int> GetAvailableAddresses()
		{
			List<int> available = GetAllAddresses();
			foreach (DaliDimmer dimmer in mDimmers.Values)
			{
				foreach (int ballast in dimmer.mBallasts)
				{
					available.Remove(ballast);
				}
			}
			return available;
		}

		/// <summary>
		/// A new dimmer needs a free address.
		/// </summary>
		public bool GetDimmerAvailable()
		{
			return GetAvailableAddresses().Count > 0;
		}

		/// <summary>
		/// Only DALI knows groups, and a bus has 16 of them.
		/// </summary>
		public bool GetGroupAvailable()
		{
			if (mProtocol == (int)DaliDsiDmx.DMX || mProtocol == (int)DaliDsiDmx.DSI)
			{
				return false;
			}
			int groups = 0;
			foreach (DaliDimmer dimmer in mDimmers.Values)
			{
				if (dimmer.isGroup())
				{
					groups++;
				}
			}
			return groups < DALI_GROUPS;
		}

		#endregion

		#region dimmers

		public DaliDimmer GetDaliDimmer(int dimmer)
		{
			DaliDimmer result;
			mDimmers.TryGetValue(dimmer, out result);
			return result;
		}

		/// <summary>
		/// The new dimmer drives the lowest free address; with none free it drives nothing.
		/// </summary>
		public void AddDimmer(int dimmer)
		{
			List<int> available = GetAvailableAddresses();
			mDimmers[dimmer] = available.Count > 0 ? new DaliDimmer(available[0]) : new DaliDimmer();
		}

		/// <summary>
		/// Its ballasts become free again.
		/// </summary>
		public void RemoveDimmer(int dimmer)
		{
			mDimmers.Remove(dimmer);
		}

		/// <summary>
		/// The dimmer drives this one ballast only; a ballast another dimmer drove is taken from
		/// it.
		/// </summary>
		public void SetBallastAddress(int dimmer, int ballast)
		{
			ReleaseBallast(ballast);
			DaliDimmer d = GetOrAddDimmer(dimmer);
			d.mBallasts.Clear();
			d.mBallasts.Add(ballast);
			d.mGroup = false;
		}

		/// <summary>
		/// Adding a ballast makes the dimmer a group.
		/// </summary>
		public void AddBallastToDimmer(int dimmer, int ballast)
		{
			ReleaseBallast(ballast);
			DaliDimmer d = GetOrAddDimmer(dimmer);
			d.mBallasts.Add(ballast);
			d.mGroup = true;
		}

		public void RemoveBallastFromDimmer(int dimmer, int ballast)
		{
			DaliDimmer d = GetDaliDimmer(dimmer);
			if (d != null)
			{
				d.mBallasts.Remove(ballast);
			}
		}

		/// <summary>
		/// A group keeps only its lowest ballast.
		/// </summary>
		public void ChangeToSingleBallast(DaliDimmer dimmer)
		{
			List<int> ballasts = dimmer.GetBallastAddresses();
			dimmer.mBallasts.Clear();
			if (ballasts.Count > 0)
			{
				dimmer.mBallasts.Add(ballasts[0]);
			}
			dimmer.mGroup = false;
		}

		/// <summary>
		/// The index of the dimmer that drives the ballast.
		/// </summary>
		public int GetDimmerForBallast(int ballast)
		{
			foreach (KeyValuePair<int, DaliDimmer> dimmer in mDimmers)
			{
				if (dimmer.Value.mBallasts.Contains(ballast))
				{
					return dimmer.Key;
				}
			}
			throw new BallastNotAssignedException(ballast);
		}

		private DaliDimmer GetOrAddDimmer(int dimmer)
		{
			DaliDimmer d = GetDaliDimmer(dimmer);
			if (d == null)
			{
				d = new DaliDimmer();
				mDimmers[dimmer] = d;
			}
			return d;
		}

		private void ReleaseBallast(int ballast)
		{
			foreach (DaliDimmer dimmer in mDimmers.Values)
			{
				dimmer.mBallasts.Remove(ballast);
			}
		}

		#endregion

		#region names

		public string GetBallastName(int ballast)
		{
			string name;
			return mBallastNames.TryGetValue(ballast, out name) ? name : "";
		}

		/// <summary>
		/// A name is at most 16 printable ASCII characters; another name throws ArgumentException.
		/// </summary>
		public void SetBallastName(int ballast, string name)
		{
			if (name == null || name.Length > MAX_NAME_LENGTH)
			{
				throw new ArgumentException("A ballast name has at most " + MAX_NAME_LENGTH + " characters.");
			}
			foreach (char c in name)
			{
				if (c < ' ' || c > '~')
				{
					throw new ArgumentException("A ballast name holds printable ASCII characters only.");
				}
			}
			if (name.Length == 0)
			{
				ClearBallastName(ballast);
			}
			else
			{
				mBallastNames[ballast] = name;
			}
		}

		public void ClearBallastName(int ballast)
		{
			mBallastNames.Remove(ballast);
		}

		#endregion

		#region copy and storage

		public DaliTable Clone()
		{
			DaliTable clone = new DaliTable(mDimStart, mProtocol);
			foreach (KeyValuePair<int, DaliDimmer> dimmer in mDimmers)
			{
				clone.mDimmers.Add(dimmer.Key, dimmer.Value.Clone());
			}
			foreach (KeyValuePair<int, string> name in mBallastNames)
			{
				clone.mBallastNames.Add(name.Key, name.Value);
			}
			return clone;
		}

		/// <summary>
		/// The table as the interface gets it: the protocol, then for every address of the
		/// protocol the index of the dimmer that drives it (0xFF for none), then for every named
		/// ballast its address, the length of its name and the name in ASCII.
		/// </summary>
		public List<byte> GetDaliTableBytes()
		{
			List<byte> bytes = new List<byte>();
			bytes.Add((byte)mProtocol);
			foreach (int address in GetAllAddresses())
			{
				byte owner = NO_DIMMER;
				foreach (KeyValuePair<int, DaliDimmer> dimmer in mDimmers)
				{
					if (dimmer.Value.mBallasts.Contains(address))
					{
						owner = (byte)dimmer.Key;
						break;
					}
				}
				bytes.Add(owner);
			}
			bytes.Add((byte)mBallastNames.Count);
			foreach (KeyValuePair<int, string> name in mBallastNames)
			{
				bytes.Add((byte)(name.Key >> 8));
				bytes.Add((byte)name.Key);
				bytes.Add((byte)name.Value.Length);
				bytes.AddRange(Encoding.ASCII.GetBytes(name.Value));
			}
			return bytes;
		}

		public void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("DALITABLE");
			writer.WriteAttributeString("PROTOCOL", mProtocol.ToString());
			foreach (int dimmer in mDimmers.Keys)
			{
				WriteDaliDimmer(dimmer, writer);
			}
			foreach (KeyValuePair<int, string> name in mBallastNames)
			{
				writer.WriteStartElement("BALLASTNAME");
				writer.WriteAttributeString("ADDRESS", name.Key.ToString());
				writer.WriteAttributeString("NAME", name.Value);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads what WriteToXml wrote, from the DALITABLE element or from the node holding it.
		/// </summary>
		public void ReadFromXml(XmlNode node)
		{
			XmlNode table = node.Name == "DALITABLE" ? node : node.SelectSingleNode(".//DALITABLE");
			if (table == null)
			{
				return;
			}
			mProtocol = int.Parse(table.Attributes["PROTOCOL"].Value);
			mDimmers.Clear();
			mBallastNames.Clear();
			foreach (XmlNode child in table.ChildNodes)
			{
				if (child.Name == "DIMMER")
				{
					KeyValuePair<int, DaliDimmer> dimmer = ReadNbtDimmer(child);
					mDimmers[dimmer.Key] = dimmer.Value;
				}
				else if (child.Name == "BALLASTNAME")
				{
					mBallastNames[int.Parse(child.Attributes["ADDRESS"].Value)] = child.Attributes["NAME"].Value;
				}
			}
		}

		/// <summary>
		/// One DIMMER element: its index, whether it is a group, and a BALLAST element per
		/// ballast with the ballast's name.
		/// </summary>
		public void WriteDaliDimmer(int dimmer, XmlTextWriter writer)
		{
			DaliDimmer d = GetDaliDimmer(dimmer);
			if (d == null)
			{
				return;
			}
			writer.WriteStartElement("DIMMER");
			writer.WriteAttributeString("ID", dimmer.ToString());
			writer.WriteAttributeString("GROUP", d.isGroup().ToString());
			foreach (int ballast in d.GetBallastAddresses())
			{
				writer.WriteStartElement("BALLAST");
				writer.WriteAttributeString("ADDRESS", ballast.ToString());
				writer.WriteAttributeString("NAME", GetBallastName(ballast));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads a DIMMER element as WriteDaliDimmer writes it; the names are kept in this table.
		/// </summary>
		public KeyValuePair<int, DaliDimmer> ReadNbtDimmer(XmlNode node)
		{
			DaliDimmer dimmer = new DaliDimmer();
			dimmer.mGroup = bool.Parse(node.Attributes["GROUP"].Value);
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == "BALLAST")
				{
					int ballast = int.Parse(child.Attributes["ADDRESS"].Value);
					dimmer.mBallasts.Add(ballast);
					XmlAttribute name = child.Attributes["NAME"];
					if (name != null && name.Value.Length > 0)
					{
						mBallastNames[ballast] = name.Value;
					}
				}
			}
			return new KeyValuePair<int, DaliDimmer>(int.Parse(node.Attributes["ID"].Value), dimmer);
		}

		#endregion
	}
}
