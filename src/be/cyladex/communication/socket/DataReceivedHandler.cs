/*
 * Declares a void callback that takes no arguments, so subscribers receive no payload.
 */
namespace be.cyladex.communication.socket;

public delegate void DataReceivedHandler();
