/*
 * Reads a whole text file into a string with File.ReadAllText, which detects the encoding from a
 * byte order mark.
 */
using System.IO;

namespace ZoomLa.Common
{
    public static class FileSystemObject
    {
        public static string ReadFile(string file)
        {
            return File.ReadAllText(file);
        }
    }
}
