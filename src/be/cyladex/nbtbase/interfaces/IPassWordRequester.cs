namespace be.cyladex.nbtbase.interfaces
{
	/// <summary>
	/// Something that has to wait for a password before it goes on, such as the reader of a
	/// protected file: the dialog that asks for the password hands it over with SetPwd, lets the
	/// requester go on with Resume, or stops it with CancelProtectedAction.
	/// </summary>
	public interface IPassWordRequester
	{
		void SetPwd(string pwd);

		void Resume(bool b);

		void CancelProtectedAction();
	}
}
