using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace be.cyladex.nbtfile.classes
{
	/// <summary>
	/// Writes one part of an nbt file. The file opens and closes with the marker line that the
	/// readers check first and last (IniReader.OpenAndValidate, the licence and user readers),
	/// and records are written as fields separated by ';', the character the readers split on.
	/// </summary>
	public class NbtStreamWriter : StreamWriter
	{
		private const string SEPARATOR = ";";

		private bool mClosed;

		/// <summary>
		/// Unicode, the encoding the settings readers open these files with.
		/// </summary>
		public NbtStreamWriter(string path)
			: this(path, Encoding.Unicode)
		{
		}

		public NbtStreamWriter(string path, Encoding encoding)
			: base(path, false, encoding)
		{
			WriteLine(Marker);
		}

		private static string Marker
		{
			get { return global::StringTable.StringTable.Get(12822); }
		}

		/// <summary>
		/// One record: the values joined by the separator, in the given order.
		/// </summary>
		public void WriteValues(params object[] values)
		{
			WriteValues((IEnumerable<object>)values);
		}

		public void WriteValues(IEnumerable<object> values)
		{
			StringBuilder line = new StringBuilder();
			bool first = true;
			foreach (object value in values)
			{
				if (!first)
				{
					line.Append(SEPARATOR);
				}
				line.Append(value);
				first = false;
			}
			WriteLine(line.ToString());
		}

		public void WriteFields(params object[] fields)
		{
			WriteValues(fields);
		}

		public void WriteAllObjects(object[] objects)
		{
			WriteValues(objects);
		}

		public void WriteRecord(object[] fields)
		{
			WriteValues(fields);
		}

		public void StringArray(IEnumerable<string> values)
		{
			List<object> fields = new List<object>();
			foreach (string value in values)
			{
				fields.Add(value);
			}
			WriteValues(fields);
		}

		/// <summary>
		/// The first element is the separator, written before each of the other values, so
		/// { ";", 3, "Ann" } gives ";3;Ann".
		/// </summary>
		public void writeln(object[] parts)
		{
			StringBuilder line = new StringBuilder();
			for (int i = 1; i < parts.Length; i++)
			{
				line.Append(parts[0]).Append(parts[i]);
			}
			WriteLine(line.ToString());
		}

		/// <summary>
		/// A key and its value on one line, such as the system line that follows the marker.
		/// </summary>
		public void WriteKeyValue(string key, string value)
		{
			WriteValues(key, value);
		}

		/// <summary>
		/// A device line of an interface, as IniWriter writes those of the outputs: the device tag
		/// glued to its index on the interface, then its kind and the values, separated by the
		/// looked-up separator. The second value is the name; an empty name is written as the
		/// default name followed by the index.
		/// </summary>
		public void Simple(string defaultName, int index, int kind, params object[] values)
		{
			string separator = global::StringTable.StringTable.Get(24444);
			StringBuilder line = new StringBuilder(global::StringTable.StringTable.Get(32450));
			line.Append(index).Append(separator).Append(kind);
			for (int i = 0; i < values.Length; i++)
			{
				line.Append(separator).Append(i == 1 ? GetNameOrDefault(values[i] as string, defaultName + index) : values[i]);
			}
			WriteLine(line.ToString());
		}

		/// <summary>
		/// Makes a text safe as one field: an empty text becomes emptyText, and a separator inside
		/// the text becomes a comma.
		/// </summary>
		public string EscapeText(string text, string emptyText)
		{
			if (string.IsNullOrEmpty(text))
			{
				return emptyText;
			}
			return text.Replace(SEPARATOR, ",");
		}

		public string GetNameOrDefault(string name, string defaultName)
		{
			if (string.IsNullOrEmpty(name))
			{
				return defaultName;
			}
			return name;
		}

		/// <summary>
		/// Ends the settings file with the line that tells the reader the file is complete, then
		/// closes it.
		/// </summary>
		public void CloseFile()
		{
			WriteLine("GENERAL ID");
			Close();
		}

		public void CloseWriter()
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !mClosed)
			{
				mClosed = true;
				WriteLine(Marker);
			}
			base.Dispose(disposing);
		}
	}
}
