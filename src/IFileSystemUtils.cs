/*
 * Declares file system helpers that make a file's directory exist and delete a directory tree.
 */
namespace AccountRight.UpdateServices
{
    public interface IFileSystemUtils
    {
        void EnsureDirectoryExistForFile(string filePath);
        void DeleteDirectoryRecursively(string directoryPath);
    }
}
