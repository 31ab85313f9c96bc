/*
 * Adds up the byte lengths of every file under a directory, descending into subdirectories
 * recursively; exceptions from listing a folder are not caught and reach the caller.
 */
using System.IO;

namespace ixmeren.utils.file
{
    class DirectoryManager
    {
        internal static long GetDirectorySize(DirectoryInfo root)
        {
            long size = 0;

            foreach(FileInfo file in root.GetFiles())
            {
                size += file.Length;
            }

            foreach(DirectoryInfo dir in root.GetDirectories())
            {
                size += DirectoryManager.GetDirectorySize(dir);
            }

            return size;
        }
    }
}
