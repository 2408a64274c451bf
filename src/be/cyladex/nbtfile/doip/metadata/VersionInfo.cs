/*
 * Tracks a file's identity guid and one version counter per category (Nbt, Users, Clocks,
 * Sensors). GetFileVersionTypsWithOldFileData compares against another VersionInfo and lists the
 * categories where this copy is behind. A different non-empty guid is reported as Unique instead.
 * UpdateFileVersionNumbers prepares a save: it assigns a guid if none exists, takes the highest
 * counter seen per category across the given infos, then increments every counter.
 * CreateFromStream rebuilds an instance from a marker-delimited block of semicolon-separated
 * records.
 */
using be.cyladex.nbtfile.classes;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.doip.metadata
{
	public class VersionInfo
	{
		private SortedList<FileVersionTypes, int> versions;

		private System.Guid fileGuid;

		internal System.Guid FileGuid
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return fileGuid;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				fileGuid = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal VersionInfo()
		{
			// All four categories start at 0. Equals and GetFileVersionTypsWithOldFileData index
			// the other instance by these keys, so both sides normally hold the same set.
			versions = new SortedList<FileVersionTypes, int>
			{
				{
					FileVersionTypes.Nbt,
					0
				},
				{
					FileVersionTypes.Users,
					0
				},
				{
					FileVersionTypes.Clocks,
					0
				},
				{
					FileVersionTypes.Sensors,
					0
				}
			};
			// An empty guid means no identity has been assigned yet; UpdateFileVersionNumbers
			// replaces it.
			FileGuid = System.Guid.Empty;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			VersionInfo versionInfo = (VersionInfo)obj;
			if (!FileGuid.Equals(versionInfo.FileGuid))
			{
				return false;
			}
			// Only this instance's keys are checked. A key missing from the other instance makes
			// the SortedList indexer throw KeyNotFoundException, and keys found only in the other
			// instance are ignored.
			foreach (KeyValuePair<FileVersionTypes, int> current in versions)
			{
				if (current.Value != versionInfo.versions[current.Key])
				{
					return false;
				}
			}
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static VersionInfo CreateEmptyInstance()
		{
			return new VersionInfo();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static VersionInfo CreateFromStream(System.IO.Stream s)
		{
			System.IO.StreamReader streamReader = new System.IO.StreamReader(s);
			VersionInfo versionInfo = new VersionInfo();
			string line = streamReader.ReadLine();
			// A stream that is empty or does not start with the marker yields a fresh instance
			// with all versions 0 and an empty guid.
			if (line == null || !line.Equals(global::StringTable.StringTable.Get(12822)))
			{
				return versionInfo;
			}
			// The line right after the opening marker is discarded before records are parsed.
			line = streamReader.ReadLine();
			while ((line = streamReader.ReadLine()) != null)
			{
				// The same marker string that opens the block also closes it.
				if (line.Equals(global::StringTable.StringTable.Get(12822)))
				{
					break;
				}
				// For the version key, fields "3;12" set the category whose enum value is 3 to
				// version 12. The guid key takes field 1 as a Guid, and records with any other key
				// are skipped.
				string[] array = line.Split(';');
				string key = array[0];
				if (key == global::StringTable.StringTable.Get(8630))
				{
					versionInfo.FileGuid = new System.Guid(array[1]);
				}
				else if (key == global::StringTable.StringTable.Get(8636))
				{
					versionInfo.SetVersion((FileVersionTypes)int.Parse(array[1]), int.Parse(array[2]));
				}
			}
			return versionInfo;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal long GetVersion(FileVersionTypes type)
		{
			// A category that was never set reads as 0 instead of throwing.
			if (versions.ContainsKey(type))
			{
				return versions[type];
			}
			return 0L;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void SetVersion(FileVersionTypes type, int version)
		{
			if (versions.ContainsKey(type))
			{
				versions[type] = version;
			}
			else
			{
				versions.Add(type, version);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IList<FileVersionTypes> GetFileVersionTypsWithOldFileData(VersionInfo info)
		{
			List<FileVersionTypes> list = new List<FileVersionTypes>();
			if (info == null)
			{
				return list;
			}
			if (!HasMatchingFileGuid(info))
			{
				// A different identity makes per-category comparison meaningless, so Unique is
				// returned on its own.
				list.Add(FileVersionTypes.Unique);
				return list;
			}
			foreach (KeyValuePair<FileVersionTypes, int> current in versions)
			{
				// A category is listed when the other copy is ahead. For example, with Users at 3
				// here and 5 in info, Users is added, while equal or lower counts are not.
				if (current.Value < info.versions[current.Key] && !list.Contains(current.Key))
				{
					list.Add(current.Key);
				}
			}
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool HasMatchingFileGuid(VersionInfo info)
		{
			// An info without a guid is treated as matching, so only its version numbers are
			// compared.
			if (info.FileGuid.Equals(System.Guid.Empty))
			{
				return true;
			}
			return info.FileGuid.Equals(FileGuid);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateFileVersionNumbers(List<VersionInfo> infos)
		{
			if (FileGuid.Equals(System.Guid.Empty))
			{
				FileGuid = System.Guid.NewGuid();
			}
			if (infos != null)
			{
				foreach (VersionInfo info in infos)
				{
					// Takes the highest counter per shared category. For example, Clocks at 2 here
					// and 4 and 3 in infos becomes 4, and the loop below then makes it 5.
					for (int i = 0; i < versions.Count; i++)
					{
						if (info.versions.ContainsKey(versions.Keys[i]))
						{
							versions[versions.Keys[i]] = System.Math.Max(info.versions[versions.Keys[i]], versions.Values[i]);
						}
					}
				}
			}
			// Every category is incremented on each call, including ones that did not change.
			// Assigning to an existing key does not reorder the SortedList, so indexing by
			// position stays valid.
			for (int j = 0; j < versions.Count; j++)
			{
				versions[versions.Keys[j]] = versions.Values[j] + 1;
			}
		}
	}
}
