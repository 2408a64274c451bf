/*
 * Holds and serializes the header of an nbt file: the received file name, the product version, a
 * cloud identifier and a VersionInfo with the file guid and per-category version numbers.
 * WriteMetaData emits eight lines in a fixed order, and ReadMetaData consumes them in the same
 * order. If the third line does not parse as a Guid, ReadMetaData treats the header as the older
 * five-line layout. The remaining members pass version queries and updates on to versionInfo,
 * which the constructor always creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.metadata
{
	public class NbtMetaData
	{
		private string receiveFileName;

		private string productVersion;

		private long cloudIdentifier;

		private VersionInfo versionInfo;

		public string ReceiveFileName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return receiveFileName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				receiveFileName = value;
			}
		}

		internal string ProductVersion
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return productVersion;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				productVersion = value;
			}
		}

		public long CloudIdentifier
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return cloudIdentifier;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				cloudIdentifier = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal long GetFileVersion(FileVersionTypes type)
		{
			return versionInfo.GetVersion(type);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void WriteMetaData(NbtStreamWriter writer, string fileName)
		{
			// ReceiveFileName is kept in step with the name of the file being written.
			receiveFileName = fileName;
			writer.WriteLine(receiveFileName);
			writer.WriteLine(Application.ProductVersion);
			writer.WriteLine(versionInfo.FileGuid);
			// Format version; after a valid guid, ReadMetaData parses this line with int.Parse and
			// passes it to ReadVersionData.
			writer.WriteLine(1);
			// Timestamp line; ReadVersionData reads past it without parsing it.
			writer.WriteLine(DateTime.Now);
			// GetVersion returns long, but the value comes from an int table, so reading it back
			// with int.Parse does not overflow.
			writer.WriteLine(versionInfo.GetVersion(FileVersionTypes.Nbt));
			writer.WriteLine(CloudIdentifier);
			// Closing line, read back by ReadVersionData without being checked.
			writer.WriteLine(global::StringTable.StringTable.Get(44996));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void ReadMetaData(StreamReader reader)
		{
			receiveFileName = reader.ReadLine();
			ProductVersion = reader.ReadLine();
			// A line that parses as a Guid marks the current layout, and the format version, date,
			// Nbt version, cloud id and closing line follow. Otherwise two more lines are skipped,
			// for five header lines in all.
			if (TryReadFileGuid(reader))
			{
				ReadVersionData(int.Parse(reader.ReadLine()), reader);
			}
			else
			{
				SkipLegacyLines(reader);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SkipLegacyLines(StreamReader reader)
		{
			// Together with the name, product version and failed guid line, these two reads
			// consume the older five-line header.
			reader.ReadLine();
			reader.ReadLine();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadVersionData(int formatVersion, StreamReader reader)
		{
			// Skips the timestamp line written by WriteMetaData.
			reader.ReadLine();
			versionInfo.SetVersion(FileVersionTypes.Nbt, int.Parse(reader.ReadLine()));
			// Parsed as long, matching the property it is written from.
			CloudIdentifier = long.Parse(reader.ReadLine());
			// Consumes the closing line, so the reader is left right after the header.
			reader.ReadLine();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool TryReadFileGuid(StreamReader reader)
		{
			try
			{
				// Only FormatException is caught; a null line at end of stream makes the Guid
				// constructor throw ArgumentNullException, which propagates. FileGuid is assigned
				// only when parsing succeeds.
				versionInfo.FileGuid = new Guid(reader.ReadLine());
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void ClearProductVersion()
		{
			// Replaces ProductVersion with a fixed string-table value instead of the one read from
			// the file.
			ProductVersion = global::StringTable.StringTable.Get(45024);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IList<FileVersionTypes> GetFileVersionTypsWithOldFileData(VersionInfo info)
		{
			return versionInfo.GetFileVersionTypsWithOldFileData(info);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateFileVersionNumbers(List<VersionInfo> infos)
		{
			versionInfo.UpdateFileVersionNumbers(infos);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void SetVersionSafe(FileVersionTypes type, string value)
		{
			// Any parse failure is swallowed, whether the text is non-numeric, out of int range or
			// null. For example, "12a" leaves the stored version unchanged.
			try
			{
				versionInfo.SetVersion(type, int.Parse(value));
			}
			catch (Exception)
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NbtMetaData()
		{
			// Created here so that every method can use versionInfo without a null check.
			versionInfo = new VersionInfo();
		}
	}
}
