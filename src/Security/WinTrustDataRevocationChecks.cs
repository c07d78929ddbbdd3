/*
 * Chooses whether certificate revocation is checked not at all or along the whole chain.
 */
namespace AccountRight.UpdateServices.Security
{
    internal enum WinTrustDataRevocationChecks : uint
    {
        None = 0x00000000,
        WholeChain = 0x00000001
    }
}
