/*
 * Lists the state actions for a trust call: ignore, verify, close, or automatic caching and
 * flushing that cache.
 */
namespace AccountRight.UpdateServices.Security
{
    internal enum WinTrustDataStateAction : uint
    {
        Ignore = 0x00000000,
        Verify = 0x00000001,
        Close = 0x00000002,
        AutoCache = 0x00000003,
        AutoCacheFlush = 0x00000004
    }
}
