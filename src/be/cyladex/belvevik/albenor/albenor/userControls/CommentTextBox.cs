using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
	/// <summary>
	/// The comments of a device type, one a line.
	/// </summary>
	public class CommentTextBox : TextBox
	{
		public CommentTextBox()
		{
			Multiline = true;
			ScrollBars = ScrollBars.Vertical;
		}

		public void SetComments(SerialType type)
		{
			Lines = type == null ? new string[0] : type.mComments.ToArray();
		}

		/// <summary>
		/// The lines typed; empty lines at the end are not kept.
		/// </summary>
		public List<string> GetComments()
		{
			List<string> comments = new List<string>(Lines);
			while (comments.Count > 0 && comments[comments.Count - 1].Trim().Length == 0)
			{
				comments.RemoveAt(comments.Count - 1);
			}
			return comments;
		}
	}

	/// <summary>
	/// A read-only description of a device type: its carrier, library, code count and comments as
	/// asked.
	/// </summary>
	public class SerialTypePropertiesTextBox : TextBox
	{
		public SerialTypePropertiesTextBox()
		{
			Multiline = true;
			ReadOnly = true;
			ScrollBars = ScrollBars.Vertical;
		}

		public void Initialize(SerialType type, bool includeLibraryType, bool includeCodeCount, bool includeComments)
		{
			Lines = type == null ? new string[0] : type.GetDescriptionLines(includeLibraryType, includeCodeCount, includeComments).ToArray();
		}
	}
}
