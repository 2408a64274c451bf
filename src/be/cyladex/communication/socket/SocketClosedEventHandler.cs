/*
 * Declares a void callback whose only argument is the object raising it.
 */
namespace be.cyladex.communication.socket;

public delegate void SocketClosedEventHandler(object sender);
