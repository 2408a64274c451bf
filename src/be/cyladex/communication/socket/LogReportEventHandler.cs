/*
 * Declares a void callback that passes subscribers a single string.
 */
namespace be.cyladex.communication.socket;

public delegate void LogReportEventHandler(string data);
