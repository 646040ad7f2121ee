using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace EvreTix.Common
{
    public enum FsoMethod
    {
        Folder,
        File,
        Array,
        SpecifiedFileFolderSorting
    }

    /// <summary>Folder and file work on physical paths.</summary>
    public static class FileSystemObject
    {
        public static void IsExistCategoryDirAndCreate(string path, HttpContext context)
        {
            Directory.CreateDirectory(path);
        }

        public static void Create(string path, FsoMethod method)
        {
            if (method == FsoMethod.Folder)
            {
                Directory.CreateDirectory(path);
            }
            else
            {
                File.Create(path).Close();
            }
        }

        public static void WriteFile(string path, string content)
        {
            File.WriteAllText(path, content, Encoding.UTF8);
        }

        /// <summary>
        /// A row an entry of the folder: name, type ("1" folder, "2" file) and size in bytes (a folder's is all it holds).
        /// Array keeps the folder's order; SpecifiedFileFolderSorting puts folders first, then files, each by name.
        /// </summary>
        public static DataTable GetDirectoryInfos(string path, FsoMethod method)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("name");
            dt.Columns.Add("type");
            dt.Columns.Add("size", typeof(long));
            FileSystemInfo[] infos = new DirectoryInfo(path).GetFileSystemInfos();
            if (method == FsoMethod.SpecifiedFileFolderSorting)
            {
                infos = infos.OrderBy(i => i is FileInfo).ThenBy(i => i.Name, System.StringComparer.Ordinal).ToArray();
            }
            foreach (FileSystemInfo info in infos)
            {
                DirectoryInfo dir = info as DirectoryInfo;
                dt.Rows.Add(info.Name, dir != null ? "1" : "2",
                    dir != null ? dir.GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : ((FileInfo)info).Length);
            }
            return dt;
        }

        public static void CopyFile(string src, string dst)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(src, dst, true);
        }

        /// <summary>Copies the folder with all it holds; '\' in the paths is taken as the separator, since MONO_IOMAP does not map it in listings.</summary>
        public static void CopyDirectory(string src, string dst)
        {
            src = src.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(dst);
            foreach (string file in Directory.GetFiles(src))
            {
                File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(src))
            {
                CopyDirectory(dir, Path.Combine(dst, Path.GetFileName(dir)));
            }
        }

        public static bool IsExist(string path, FsoMethod method)
        {
            return method == FsoMethod.Folder ? Directory.Exists(path) : File.Exists(path);
        }

        public static void Move(string src, string dst, FsoMethod method)
        {
            if (method == FsoMethod.Folder)
            {
                Directory.Move(src, dst);
            }
            else
            {
                File.Move(src, dst);
            }
        }

        /// <summary>Deletes the file, or the folder with all it holds, where it exists.</summary>
        public static void Delete(string path, FsoMethod method)
        {
            if (method == FsoMethod.Folder && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            else if (method == FsoMethod.File && File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>"512 B", "1.50 KB", "2.00 MB", "1.00 GB".</summary>
        public static string ConvertSizeToShow(int size)
        {
            if (size < 1024)
            {
                return size + " B";
            }
            string[] units = { "KB", "MB", "GB" };
            double value = size / 1024.0;
            int i = 0;
            while (value >= 1024 && i < units.Length - 1)
            {
                value /= 1024;
                i++;
            }
            return value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + units[i];
        }
    }
}
