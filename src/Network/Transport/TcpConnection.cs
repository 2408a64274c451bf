namespace Network.Transport
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using System.Net.Sockets;
	using System.Threading;
	using be.cyladex.communication.socket;
	
	/// <summary>
	/// This class represents a client socket.
	/// It maintains the socket connection and buffers the received bytes.
	/// </summary>
	internal class TcpConnection
	{

		#region Private Events


		private DataReceivedHandler dataReceived;

		public void AddDataReceived( DataReceivedHandler handler )
		{
			DataReceivedHandler current = this.dataReceived;
			DataReceivedHandler previous;
			// Lock-free add: retries the combine until no other thread changed the delegate
			// between the read and the swap, so concurrent subscriptions are not lost.
			do
			{
				previous = current;
				DataReceivedHandler combined = (DataReceivedHandler)Delegate.Combine( previous, handler );
				current = Interlocked.CompareExchange( ref this.dataReceived, combined, previous );
			}
			while ( current != previous );
		}

		public void RemoveDataReceived( DataReceivedHandler handler )
		{
			DataReceivedHandler current = this.dataReceived;
			DataReceivedHandler previous;
			// Same compare-and-swap loop as the add, so a concurrent add or remove is not
			// overwritten.
			do
			{
				previous = current;
				DataReceivedHandler remaining = (DataReceivedHandler)Delegate.Remove( previous, handler );
				current = Interlocked.CompareExchange( ref this.dataReceived, remaining, previous );
			}
			while ( current != previous );
		}

		private SocketClosedEventHandler socketClosed;

		public void AddSocketClosed( SocketClosedEventHandler handler )
		{
			SocketClosedEventHandler current = this.socketClosed;
			SocketClosedEventHandler previous;
			// Lock-free add for the closed event, retried until the swap sees an unchanged
			// delegate.
			do
			{
				previous = current;
				SocketClosedEventHandler combined = (SocketClosedEventHandler)Delegate.Combine( previous, handler );
				current = Interlocked.CompareExchange( ref this.socketClosed, combined, previous );
			}
			while ( current != previous );
		}

		public void RemoveSocketClosed( SocketClosedEventHandler handler )
		{
			SocketClosedEventHandler current = this.socketClosed;
			SocketClosedEventHandler previous;
			// Lock-free remove for the closed event, retried until the swap sees an unchanged
			// delegate.
			do
			{
				previous = current;
				SocketClosedEventHandler remaining = (SocketClosedEventHandler)Delegate.Remove( previous, handler );
				current = Interlocked.CompareExchange( ref this.socketClosed, remaining, previous );
			}
			while ( current != previous );
		}

		#endregion


		#region Private Data Members

		/// <summary>
		/// The tcp/ip socket.
		/// </summary>
		public Socket ActiveSocket;

		/// <summary>
		/// Buffer for one byte of data.
		/// </summary>
		public byte[] ReceiveBuffer;

		private List<byte> receivedBytes;

		public AsyncCallback receiveCallback;


		private String hostAddress;
		private int hostPort;

		#endregion

		#region Constructors

		/// <summary>
		/// Instantiate a new socket connected to the given IP address and port.
		/// </summary>
		/// <param name="hostname">The IP address of the remote host.</param>
		/// <param name="port">The port of the remote host.</param>
		internal TcpConnection( String hostname, int port )
		{
			this.ReceiveBuffer = new byte[ 1 ];
			this.receivedBytes = new List<byte>();
			
			// A hostname that does not parse as an IP address leaves the connection without a
			// socket and without a stored host, so TryReconnect later returns false.
			IPAddress ipaddress = null; 
			
			try
			{
				ipaddress = IPAddress.Parse( hostname );
			}
			catch ( Exception )
			{
			}

			if ( ipaddress != null )
			{
				IPEndPoint ipendpoint = new IPEndPoint( ipaddress, port );

				Socket pClientSocket = new Socket( ipendpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp );
				// Connect blocks and throws out of the constructor if the host refuses or cannot
				// be reached.
				pClientSocket.Connect( ipendpoint );

				if ( pClientSocket.Connected )
				{
					this.ActiveSocket = pClientSocket;

					// The host is stored only after a successful connect, which is what
					// TryReconnect relies on.
					this.hostAddress = hostname;
					this.hostPort = port;

					ActiveSocket.DontFragment = true;
				}
			}
			
			if ( this.ActiveSocket != null )
				this.BeginReceiveByte();
		}

		#endregion

		#region ReceiveData

		private void BeginReceiveByte()
		{
			try
			{
				if( this.receiveCallback == null )
					this.receiveCallback = new AsyncCallback( this.OnReceiveCompleted );
				
				// Reads one byte per call into the single-byte buffer; the callback queues it and
				// starts the next read.
				this.ActiveSocket.BeginReceive( this.ReceiveBuffer, 0, this.ReceiveBuffer.Length, SocketFlags.None, this.receiveCallback, null );
			}
			catch ( Exception )
			{ }
		}

		#endregion

		#region Close

		/// <summary>
		/// Closes the socket.
		/// </summary>
		public void Disconnect()
		{
			if ( this.ActiveSocket != null )
			{
				try
				{
					ActiveSocket.Shutdown( SocketShutdown.Both );
				}
				catch ( Exception )
				{ }
				ActiveSocket.Close();
				ActiveSocket = null;
			}
		}
		#endregion


		#region Send

		/// <summary>
		/// Send a byte array
		/// </summary>
		/// <param name="buf">The byte array to send.</param>
		/// <returns>0 if there are no errors, or -1 if an exception was thrown.</returns>
		public int Send( byte[] buf )
		{
			if ( this.ActiveSocket != null )
			{
				try
				{
					ActiveSocket.Send( buf );
				}
				catch ( Exception )
				{
					return -1;
				}

				return 0;
			}
			return -1;
		}

		#endregion

		#region Receive

		public int PollStatus()
		{
			return 0;
		}

		/// <summary>
		/// Get tests if there are bytes in the receive buffer
		/// </summary>
		/// <returns>the amount of bytes in the receive buffer</returns>
		public int GetAvailableBytes()
		{
			// The receive callback adds bytes on another thread, so every access to the queue
			// takes this lock.
			lock ( this.receivedBytes )
				return this.receivedBytes.Count;
		}

		/// <summary>
		/// Take one byte from the receive buffer
		/// </summary>
		/// <returns>The byte taken from the receive buffer or 0 if the buffer is empty</returns>
		public byte ReadByte()
		{
			// Returns 0 on an empty queue, which cannot be told apart from a received zero byte;
			// check GetAvailableBytes first.
			byte value = 0;
			lock ( this.receivedBytes )
			{
				if ( this.receivedBytes.Count > 0 )
				{
					value = this.receivedBytes[ 0 ];
					// Removing from the front shifts the whole list, so each read costs time in
					// proportion to the bytes queued.
					this.receivedBytes.RemoveAt( 0 );
				}
			}
			return value;
		}
		#endregion

		#region IsConnected

		public bool IsConnected()
		{
			if ( this.ActiveSocket != null )
				if ( ActiveSocket.Connected )
					return true;

			return false;
		}

		/// <summary>
		/// Throws the data received event
		/// </summary>
		private void RaiseDataReceived()
		{
			// Copying the field first keeps a concurrent unsubscribe from nulling it between the
			// check and the call.
			DataReceivedHandler handler = this.dataReceived;
			if ( handler != null )
				handler();
		}
		#endregion

		/// <summary>
		/// Trys to (re)connect the socket, and returns the connect status.
		/// </summary>
		/// <param name="bConnecting">
		///	<para>OUT
		///		set to true when the socket is already connected.</para></param>
		/// <returns>connection status (true or false)</returns>
		public bool TryReconnect( ref bool bConnecting )
		{
			if ( this.ActiveSocket != null )
			{
				if ( ActiveSocket.Connected )
				{
					// Set only when the socket is already connected; a fresh connection leaves it
					// unchanged.
					bConnecting = true;
					return true;
				}
			}

			if ( this.hostAddress == null )
				return false;

			try
			{
				IPEndPoint pIPEndPoint = new IPEndPoint( IPAddress.Parse( this.hostAddress ), this.hostPort );
				// A new socket replaces the old one without closing it, and a new receive loop
				// starts on it.
				this.ActiveSocket = new Socket( pIPEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp );
				
				ActiveSocket.Connect( pIPEndPoint );

				ActiveSocket.DontFragment = true;

				this.BeginReceiveByte();

				return ActiveSocket.Connected;
			}
			catch  ( Exception )
			{
				return false;
			}
		}

		#region OnReceive

		internal void OnReceiveCompleted( IAsyncResult pIAsyncResult )
		{
			try
			{
				// Any exception, such as a closed socket, ends the receive loop silently without
				// raising the closed event.
				int ret = ActiveSocket.EndReceive( pIAsyncResult );

				if ( ret > 0 )
				{
					lock ( this.receivedBytes )
						this.receivedBytes.Add( this.ReceiveBuffer[ 0 ] );

					// Raised once per byte, on the socket callback thread, before the next read is
					// issued.
					this.RaiseDataReceived(); // throw event there is a byte received
					this.BeginReceiveByte(); // issue a read on the socket again to receive the next byte
				}						
				else
				{
					// When 'ret' is 0, this means the socket connection was closed. 
					// 0 is returned when the socket was closed normaly
					ActiveSocket.Close();
					if ( this.socketClosed != null )
						this.socketClosed( this ); // throw event the socket connection was closed
				}
			}
			catch ( Exception )
			{ }
		}
		#endregion
	}
}
