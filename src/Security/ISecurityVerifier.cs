/*
 * Declares a check of a file's embedded signature that returns a pass or fail result.
 */
namespace AccountRight.UpdateServices.Security
{
    public interface ISecurityVerifier
    {
        bool VerifyEmbeddedSignature(string fileName);
    }
}
