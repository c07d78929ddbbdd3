/*
 * Starts a downloaded installer only after its embedded signature has been verified, and reports
 * the launch as a status.
 */
using System.Diagnostics;
using System.Security;
using AccountRight.UpdateServices.Security;

namespace AccountRight.UpdateServices
{
    public class ExeLauncher : IExeLauncher
    {
        private readonly ISecurityVerifier _securityVerifier;

        public ExeLauncher(ISecurityVerifier securityVerifier)
        {
            _securityVerifier = securityVerifier;
        }

        public ProgramUpdateStatus Launch(string pathToExe)
        {
            // A failed check throws SecurityException, which UpdateOrchestrator.Finish turns into
            // InstallerLaunchedFailed without logging.
            if (!_securityVerifier.VerifyEmbeddedSignature(pathToExe))
                throw new SecurityException("Cannot verify that the downloaded file is authentic.");

            Process.Start(pathToExe);
            return ProgramUpdateStatus.InstallerLaunched;
        }
    }
}
