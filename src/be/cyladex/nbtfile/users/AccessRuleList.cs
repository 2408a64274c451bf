using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// The access rules of a user or a group. Every change raises AccessRulesChanged, so views of
	/// the rules follow the list.
	/// </summary>
	public class AccessRuleList : IEnumerable<AccessRule>, ICloneable
	{
		private readonly List<AccessRule> mRules = new List<AccessRule>();
		private string mMasterCode = "";

		public event AccesRuleListChangedHandler AccessRulesChanged;

		public AccessRule this[int index]
		{
			get { return mRules[index]; }
		}

		public int Count
		{
			get { return mRules.Count; }
		}

		public ReadOnlyCollection<AccessRule> AccessRules
		{
			get { return mRules.AsReadOnly(); }
		}

		/// <summary>
		/// The master code of the installation that the rules of this list are checked against on
		/// the central unit.
		/// </summary>
		public string MasterCode
		{
			get { return mMasterCode; }
		}

		public void SetMasterCodeReference(string masterCode)
		{
			mMasterCode = masterCode ?? "";
		}

		public void Add(AccessRule rule)
		{
			mRules.Add(rule);
			OnAccessRulesChanged();
		}

		public void Clear()
		{
			mRules.Clear();
			OnAccessRulesChanged();
		}

		/// <summary>
		/// Drops every rule, as before the rules are read or copied again.
		/// </summary>
		public void ResetRules()
		{
			Clear();
		}

		public bool HasAccessRules()
		{
			return mRules.Count > 0;
		}

		/// <summary>
		/// A function set line that follows a rule belongs to that rule: type 'c' is its condition,
		/// any other type its function. Lines before the first rule are ignored.
		/// </summary>
		public void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad)
		{
			if (mRules.Count == 0)
			{
				return;
			}
			string[] fields = line.Split('\t');
			if (fields.Length < 9)
			{
				return;
			}
			AccessRule last = mRules[mRules.Count - 1];
			if (fields[1] == "c")
			{
				last.Condition = new TTFncSet(fields);
			}
			else
			{
				last.Function = new TTFncSet(fields);
			}
			OnAccessRulesChanged();
		}

		public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
		{
			foreach (AccessRule rule in mRules)
			{
				stwr.WriteLine(rule.GetNbtLine());
			}
		}

		public object Clone()
		{
			AccessRuleList copy = new AccessRuleList();
			copy.mMasterCode = mMasterCode;
			foreach (AccessRule rule in mRules)
			{
				copy.mRules.Add((AccessRule)rule.Clone());
			}
			return copy;
		}

		public IEnumerator<AccessRule> GetEnumerator()
		{
			return mRules.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void OnAccessRulesChanged()
		{
			AccesRuleListChangedHandler handler = AccessRulesChanged;
			if (handler != null)
			{
				handler();
			}
		}
	}
}
