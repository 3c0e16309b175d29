/*
 * DISABLED and OFF are both 0; ENABLED and ON are both 1.
 */
namespace DrasaBex
{
    public enum CCStatus
    {
        DISABLED = 0,
        ENABLED = 1,
        OFF = 0,
        ON = 1
    }
}
