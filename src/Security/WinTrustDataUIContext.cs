/*
 * Says whether the checked file is about to be executed or installed.
 */
namespace AccountRight.UpdateServices.Security
{
    internal enum WinTrustDataUIContext : uint
    {
        Execute = 0,
        Install = 1
    }
}
