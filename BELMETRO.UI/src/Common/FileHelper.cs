using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace BELMETRO.Common
{
    /// <summary>
    /// 文件操作: the program's folders and file reads/writes.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>程序目录 (no trailing separator)</summary>
        public static string startupPath;

        /// <summary>模板库目录 (the folder NewProjectForm lists templates from, with a trailing separator)</summary>
        public static string templatePath;

        /// <summary>特殊符号文件</summary>
        public static string specharPath;

        /// <summary>系统用户名</summary>
        public static string sysUserName;

        static FileHelper()
        {
            SetPaths();
        }

        /// <summary>Sets the folders again from where the program runs and makes the template folder.</summary>
        public static void ReInitialize()
        {
            SetPaths();
            Directory.CreateDirectory(templatePath);
        }

        static void SetPaths()
        {
            startupPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            templatePath = startupPath + @"\File\FixedProcessFile\";
            specharPath = startupPath + @"\OtherSetting\特殊符号录入.txt";
            sysUserName = Environment.UserName;
        }

        /// <summary>The file's bytes; the file may be open elsewhere.</summary>
        public static byte[] GetFileStream(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] buffer = new byte[fs.Length];
                int read = 0;
                while (read < buffer.Length)
                {
                    int n = fs.Read(buffer, read, buffer.Length - read);
                    if (n == 0)
                        break;
                    read += n;
                }
                return buffer;
            }
        }

        /// <summary>Writes content to path, making its folder; null content makes an empty file.</summary>
        public static void CreateFile(byte[] content, string path)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, content ?? new byte[0]);
        }

        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>Deletes everything inside folder, leaving it empty.</summary>
        public static void DeleteTmpFiles(string folder)
        {
            DirectoryInfo dir = new DirectoryInfo(folder);
            if (!dir.Exists)
                return;
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Attributes = FileAttributes.Normal;
                file.Delete();
            }
            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                DeleteTmpFiles(sub.FullName);
                sub.Delete();
            }
        }

        /// <summary>
        /// The bytes to store for a sheet buffer: the buffer's own bytes when it is a byte array (what
        /// the sheet's ReadFromBuffer reads back), otherwise the object binary-serialized.
        /// </summary>
        public static byte[] Serialize(object obj)
        {
            byte[] bytes = obj as byte[];
            if (bytes != null)
                return (byte[])bytes.Clone();
            if (obj == null)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return ms.ToArray();
            }
        }
    }

    public static class CreateGUID
    {
        public static string GetGUID()
        {
            return Guid.NewGuid().ToString();
        }
    }

    /// <summary>解压 the gzip data an exported project is sent as.</summary>
    public static class UnZipClass
    {
        public static byte[] Decompress(byte[] data)
        {
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }

    /// <summary>对象存取: an object graph saved to and loaded from a file.</summary>
    public static class ObjFileStore
    {
        public static void SaveObj(string path, object obj)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fs, obj);
            }
        }

        public static object LoadObj(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return new BinaryFormatter().Deserialize(fs);
            }
        }
    }
}
