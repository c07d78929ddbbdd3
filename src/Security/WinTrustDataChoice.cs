/*
 * Lists the kinds of object a WinTrust check can target, as uint values for native interop.
 */
namespace AccountRight.UpdateServices.Security
{
    internal enum WinTrustDataChoice : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5
    }
}
