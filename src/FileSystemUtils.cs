/*
 * Wraps directory creation and recursive deletion for DownloadStatusManager; each call does
 * nothing when the directory is already in the wanted state.
 */
using System.IO;

namespace AccountRight.UpdateServices
{
    public class FileSystemUtils : IFileSystemUtils
    {
        public void EnsureDirectoryExistForFile(string filePath)
        {
            new FileInfo(filePath).Directory.Create();
        }

        public void DeleteDirectoryRecursively(string directoryPath)
        {
            if (Directory.Exists(directoryPath))
                new DirectoryInfo(directoryPath).Delete(true);
        }
    }
}
