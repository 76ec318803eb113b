using System.Threading.Tasks;

namespace VelteVik.Common
{
    /// <summary>
    /// The folders the app reads and writes files in; the platform's IFileIO says where each one is.
    /// </summary>
    public enum Folder
    {
        Personal,
        Cache,
        Local,
        Temporary,
        Downloads,
        /// <summary>The PDF renderer's page and tile cache, cleared for each document it opens.</summary>
        Temp,
    }

    /// <summary>
    /// File access of the platform (on Android: ApeAndroidFileIO).
    /// </summary>
    public interface IFileIO
    {
        /// <summary>
        /// Gives the folder's full path on this device; the same Folder can map to different paths
        /// on different platforms.
        /// </summary>
        string GetFolderPath(Folder folder);

        Task LaunchFile(string fileName, Folder folder);

        byte[] ReadData(string fileName, Folder folder);

        string ReadText(string fileName, Folder folder);

        void WriteData(string fileName, byte[] content, Folder folder);

        void WriteText(string fileName, string content, Folder folder);

        void DeleteFile(string fileName, Folder folder);

        void ClearFolder(Folder folder);

        Task SaveFile(string fileName, byte[] content);

        Task RenameFiles(string oldValue, string newValue);
    }

    /// <summary>
    /// File access for the shared code: hands each call on to the platform's <see cref="Implementation"/>.
    /// Without a folder, a file is in <see cref="Folder.Cache"/>, the app's own storage.
    /// </summary>
    public static class FileIO
    {
        /// <summary>
        /// Set by the platform before the shared code touches files; every method below calls it
        /// with no null check, so an unset value throws NullReferenceException.
        /// </summary>
        public static IFileIO Implementation { get; set; }

        public static string GetFolderPath(Folder folder)
        {
            return Implementation.GetFolderPath(folder);
        }

        public static Task LaunchFile(string fileName, Folder folder = Folder.Cache)
        {
            return Implementation.LaunchFile(fileName, folder);
        }

        public static byte[] ReadData(string fileName, Folder folder = Folder.Cache)
        {
            return Implementation.ReadData(fileName, folder);
        }

        public static string ReadText(string fileName, Folder folder = Folder.Cache)
        {
            return Implementation.ReadText(fileName, folder);
        }

        public static void WriteData(string fileName, byte[] content, Folder folder = Folder.Cache)
        {
            Implementation.WriteData(fileName, content, folder);
        }

        public static void WriteText(string fileName, string content, Folder folder = Folder.Cache)
        {
            Implementation.WriteText(fileName, content, folder);
        }

        public static void DeleteFile(string fileName, Folder folder = Folder.Cache)
        {
            Implementation.DeleteFile(fileName, folder);
        }

        /// <summary>
        /// Takes no default folder, unlike the reading and writing methods, so Cache is never
        /// cleared just by leaving the argument out.
        /// </summary>
        public static void ClearFolder(Folder folder)
        {
            Implementation.ClearFolder(folder);
        }

        /// <summary>
        /// SaveFile and RenameFiles take no Folder; which folder they act on is decided by the
        /// platform's implementation alone.
        /// </summary>
        public static Task SaveFile(string fileName, byte[] content)
        {
            return Implementation.SaveFile(fileName, content);
        }

        public static Task RenameFiles(string oldValue, string newValue)
        {
            return Implementation.RenameFiles(oldValue, newValue);
        }
    }
}
