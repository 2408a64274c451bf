/*
 * Declares a void callback that passes subscribers a single byte array.
 */
namespace be.cyladex.communication.socket;

public delegate void TDSPortReportEventHandler(byte[] data);
