/*
 * Reports whether a file exists at the given path, returning true or false.
 */
using System.IO;

namespace worldGraphicStuff
{
    public static class FileManager
    {
        public static bool checkIfTiledGraphicExists(string path)
        {
            if(File.Exists(path))
            {
                return true;
            }
            return false;
        }
    }
}
