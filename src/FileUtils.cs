/*
 * Static file helpers built directly on System.IO. The read methods return null or an empty string
 * when the file is missing instead of throwing. The save methods create the target's folder,
 * delete any existing file and then write a new one. CopyFolder walks subfolders recursively, and
 * the remaining methods wrap single File calls.
 */
using System;
using System.IO;
using UnityEngine;

/*
 * 
 *文件操作相关的工具类
 * 
 * 
 * */
public class FileUtils
{
    /// <summary>
    /// 将fileName的文件内容读到bytes数组里
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static byte[] LoadByteFromFile(String fileName)
    {
        // A missing file gives null rather than an exception, so callers must null-check the
        // result.
        if (!File.Exists(fileName))
            return null;
        return File.ReadAllBytes(fileName);
    }
    /// <summary>
    /// 将数据text写入到 filename中
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="text"></param>
    public static void CreateOrWriteFile(string fileName, string text)
    {
        // OpenOrCreate keeps an existing file's bytes, which is why the length is cut to zero
        // before writing; without that, shorter text would leave old trailing content behind it.
        FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs);
        //找到指定位置，清空文件
        fs.SetLength(0);
        // WriteLine adds a line terminator after text, unlike SaveText, which writes text exactly
        // as given.
        sw.WriteLine(text);
        //注意释放资源
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// bytes内容映射到filename中
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="buffer"></param>
    public static void SaveBytes(string fileName, byte[] buffer)
    {
        // The folder is created first because FileStream cannot create missing directories;
        // GetDirectoryName here is a string extension defined elsewhere.
        if (!Directory.Exists(fileName.GetDirectoryName()))
            Directory.CreateDirectory(fileName.GetDirectoryName());
        // Deleting first, together with FileMode.Create, means nothing of a previous file survives
        // the write.
        if (File.Exists(fileName))
            File.Delete(fileName);
        using (FileStream fs = new FileStream(fileName, FileMode.Create))
        {
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the
                // file holds exactly buffer.
                writer.Write(buffer);
                writer.Flush();
                writer.Close();
            }
            fs.Close();
        }
    }
    /// <summary>
    /// 字符串映射到filename
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="text"></param>
    public static void SaveText(string fileName, string text)
    {
        if (!Directory.Exists(fileName.GetDirectoryName()))
            Directory.CreateDirectory(fileName.GetDirectoryName());
        if (File.Exists(fileName))
            File.Delete(fileName);
        using (FileStream fs = new FileStream(fileName, FileMode.Create))
        {
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.Write(text);
                writer.Flush();
                writer.Close();
            }
            fs.Close();
        }
    }
    /// <summary>
    /// 加载fileName 文件，并返回它的内容
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string LoadFile(string fileName)
    {
        // A missing file reads as an empty string, so callers cannot tell it apart from an empty
        // file.
        if (!File.Exists(fileName))
            return string.Empty;
        using (StreamReader reader = File.OpenText(fileName))
        {
            return reader.ReadToEnd();
        }
    }
    /// <summary>
    /// 拷贝from文件夹下面的全部文件到to文件夹下
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    public static void CopyFolder(string from, string to)
    {
        if (!Directory.Exists(to))
        {
            Directory.CreateDirectory(to);
        }
        // 子文件夹
        foreach (string sub in Directory.GetDirectories(from))
        {
            // Paths are joined by plain concatenation, so to must already end with a separator;
            // the recursive call appends "/" for that reason. Example: from "a" with subfolder
            // "a/img" and to "b/" copies that subfolder into "b/img/".
            CopyFolder(sub, to + Path.GetFileName(sub) + "/");

        }
        // 文件
        foreach (string file in Directory.GetFiles(from))
        {
            // Overwrite is true, so files already present in the target are replaced.
            File.Copy(file, to + Path.GetFileName(file), true);
        }
    }
    /// <summary>
    ///  from文件拷贝到to文件
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="overWrite"></param>
    public static void CopyFile(string from, string to, bool overWrite)
    {
        File.Copy(from, to, overWrite);
    }
}
