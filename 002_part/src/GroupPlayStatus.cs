/// <summary>
/// Group Play session states, matching the integer returned by getGroupPlayStatus.
/// </summary>
public enum GroupPlayStatus
{
    ERROR         = -1,
    UNKNOWN       = 0,
    NO_SESSION    = 1,
    HOST_SESSION  = 2,
    CLIENT_SESSION = 3,
}
