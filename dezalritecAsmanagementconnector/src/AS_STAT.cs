namespace de.zalritec.As.management.connector
{
    public enum AS_STAT
    {
        UNKNOWN = 0,
        STARTED = 1,
        PAUSED = 2,
        STOPPED = 3,
        INITIALIZED = 4,
        // The names the console reads for the same states.
        idle = UNKNOWN,
        active = STARTED,
        paused = PAUSED,
        inactive = STOPPED,
        unconnected = INITIALIZED
    }
}
