/*
 * Declares a void callback carrying three ints, one byte and a byte array.
 */
namespace be.cyladex.communication.socket;

public delegate void ExtReportEventHandler(int cen, int fnc, int ld, byte err, byte[] data);
