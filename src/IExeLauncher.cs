/*
 * Declares a launcher that runs an executable by path and reports the outcome as an update status.
 */
namespace AccountRight.UpdateServices
{
    public interface IExeLauncher
    {
        ProgramUpdateStatus Launch(string pathToExe);
    }
}
