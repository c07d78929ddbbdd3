/*
 * Lists how much user interface a trust check may show: all, none, or none for bad or for good
 * results.
 */
namespace AccountRight.UpdateServices.Security
{
    internal enum WinTrustDataUIChoice : uint
    {
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4
    }
}
