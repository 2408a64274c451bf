namespace be.cyladex.DaliConfigurator
{
    /// <summary>
    /// The steps of UcDaliAddressing's discovery, one per timer tick; DISCOVERY_IDLE stops the
    /// timer.
    /// </summary>
    public enum discovery_state
    {
        DISCOVERY_IDLE,
        DISCOVERY_START,
        DISCOVERY_TERMINATE,
        DISCOVERY_INITIALISE,
        DISCOVERY_RESET_DTR,
        DISCOVERY_STORE_DTR_AS_SHORT_ADDRESS,
        DISCOVERY_REMOVE_FROM_GROUP,
        DISCOVERY_SEARCH_ADDR,
        DISCOVERY_PROGRAM_SHORT_ADDRESS,
        DISCOVERY_GET_INFO,
        DISCOVERY_STOP
    }
}
