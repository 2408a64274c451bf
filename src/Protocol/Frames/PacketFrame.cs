/*
 * Collects the bytes of one incoming frame through AddByte and answers questions about them:
 * whether the header and command have arrived, whether more bytes came than the length field
 * declares, and what the command, payload and checksum are. A second byte of 0xFF marks an
 * extended frame, which has two extra length bytes.
 */
namespace Protocol.Frames {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using be.cyladex.nbtbase.classes;
	using be.cyladex.communication.events;
	
	internal class PacketFrame
	{
		#region Default Members

		/// <summary>
		/// Frame bytes in arrival order. Index 1 holds the length or the 0xFF marker, and the last
		/// byte is read as the checksum.
		/// </summary>
		private List<byte> frameBytes;

        #endregion

        #region Default Construct

        internal PacketFrame()
        {
            this.frameBytes = new System.Collections.Generic.List<byte>();
            this.frameBytes = new List<byte>();
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Check if there are enough data (bytes) in the packet 
        /// to define the packet start and the length of the packet data.
        /// </summary>
        internal bool HasHeader()
        {
            if ( this.frameBytes.Count < 2 )
                return false;

            if ( this.IsExtendedFrame() )
            {
                if ( this.frameBytes.Count < 4 )
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Check if there are enough data (bytes) in the packet to check
        /// the packet fully.
        /// </summary>
        internal bool IsComplete()
        {
            if ( !this.HasHeader() )
                return false;

            if ( this.IsExtendedFrame() )
            {
                // Needs at least 6 bytes for an extended frame or 3 for a normal one, so the
                // command byte exists; the declared length is not checked here.
                if ( this.frameBytes.Count > ( 2 + 3 ) )
                {
                    return true;
                }
            }
            else
            {
                if ( this.frameBytes.Count > 2 )
                {
                    return true;
                }
            }
            return false;

        }

        internal bool ExceedsDeclaredLength()
        {
            // For a normal frame whose length byte is 5, the frame exceeds it once a sixth byte
            // arrives.
            if ( this.frameBytes.Count <= 2 )
                return false;

            if ( this.IsExtendedFrame() )
            {
                if ( this.frameBytes.Count <= 4 )
                    return false;
                else
                {
                    NumberHelper.BytesToShort( this.frameBytes[2], this.frameBytes[3] );
                    return frameBytes.Count > NumberHelper.BytesToShort( this.frameBytes[2], this.frameBytes[3] );
                }
            }
            else
                return frameBytes.Count > this.frameBytes[1];
        }

        public FrameCommand GetCommand()
        {
            // Call only after IsComplete; before that, the index can be past the end and the list
            // indexer throws.
            if ( this.IsExtendedFrame() )
                return (FrameCommand)this.frameBytes[4];
            else
                return (FrameCommand)this.frameBytes[2];
        }

        private bool IsExtendedFrame()
        {
            if ( this.frameBytes.Count < 2 )
                return false;

            return this.frameBytes[1] == 0xFF;
        }

        internal void AddByte( byte value )
        {
            this.frameBytes.Add( value );
        }

        /// <summary>
        /// Drops the header (5 bytes extended, 3 normal) and the trailing checksum, so a 7-byte
        /// normal frame yields indices 3 to 5.
        /// </summary>
        internal byte[] GetPayload()
        {
            if ( this.IsExtendedFrame() )
                return this.frameBytes.GetRange( 5, frameBytes.Count - 6 ).ToArray();
            else
                return this.frameBytes.GetRange( 3, frameBytes.Count - 4 ).ToArray();
        }

        internal bool IsChecksumValid()
        {
            byte checksum = 0;
            // Sums every byte but the last in a byte that wraps modulo 256, so 0xF0 plus 0x20
            // gives 0x10.
            for ( int index = 0; index < frameBytes.Count - 1; index++ )
            {
                checksum += frameBytes[index];

            }

            if ( checksum == frameBytes[frameBytes.Count - 1] )
            {
                return true;
            }
            return false;
        }
        #endregion 
	}
}
