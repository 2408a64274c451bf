using System;

namespace be.cyladex.guitable.exceptions
{
	/// <summary>
	/// The GUI icon library holds an image under this name with other pictures.
	/// </summary>
	public class ImageExistInLibraryException : Exception
	{
		public ImageExistInLibraryException(string name)
			: base("The library already holds another image " + name)
		{
		}
	}
}
