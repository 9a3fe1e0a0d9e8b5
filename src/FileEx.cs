/*
 * Opens a file for reading; the caller disposes the returned stream.
 */
using System.IO;

public static class FileEx
{
    //文件不存在时返回null
    public static Stream OpenRead(string path)
    {
        return File.Exists(path) ? File.OpenRead(path) : null;
    }
}
