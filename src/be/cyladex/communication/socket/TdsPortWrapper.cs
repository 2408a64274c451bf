/*
 * Holds a Tds_Port and raises a change notification for TdsPort only when a new value differs from
 * the stored one.
 */
namespace be.cyladex.communication.socket
{
	using be.cyladex.nbtbase.classes;
	
	public class TdsPortWrapper : ModelBase
	{
		#region Default Members

		private Tds_Port tdsPort;

		#endregion

		#region Default Properties

		public Tds_Port TdsPort
		{
			
			get{ return this.tdsPort; }
			set
			{ 
				// When ObjectsAreEquals reports a match, both the field and any listeners are left
				// untouched.
				if ( !this.ObjectsAreEquals( this.tdsPort, value ) )
				{
					this.tdsPort = value;
					this.OnPropertyChanged( "TdsPort" );
				}
			}
		}

		#endregion
		#region Constructor

		public TdsPortWrapper()
		{
		}

		#endregion
	}
	//END CLASS
}
//END NAMESPACE
