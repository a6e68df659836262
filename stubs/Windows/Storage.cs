// Stand-in for the Windows runtime's Windows.Storage: only the members the app calls.
namespace Windows.Storage
{
    using System.IO;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// A file.
    /// </summary>
    public sealed class StorageFile
    {
        private StorageFile(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Gets the full path of the file.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Gets the file at a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The file.</returns>
        public static Task<StorageFile> GetFileFromPathAsync(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No such file.", path);
            }

            return Task.FromResult(new StorageFile(System.IO.Path.GetFullPath(path)));
        }
    }

    /// <summary>
    /// Reads and writes files.
    /// </summary>
    public static class FileIO
    {
        /// <summary>
        /// Writes text into a file, replacing what it held.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="contents">The text.</param>
        /// <param name="encoding">The encoding.</param>
        /// <returns>A task for the write.</returns>
        public static Task WriteTextAsync(StorageFile file, string contents, Streams.UnicodeEncoding encoding)
        {
            Encoding[] encodings = { new UTF8Encoding(false), new UnicodeEncoding(false, false), new UnicodeEncoding(true, false) };
            return File.WriteAllTextAsync(file.Path, contents, encodings[(int)encoding]);
        }
    }
}

namespace Windows.Storage.Streams
{
    /// <summary>
    /// The encodings of text in a file.
    /// </summary>
    public enum UnicodeEncoding
    {
        /// <summary>UTF-8.</summary>
        Utf8,

        /// <summary>UTF-16, little endian.</summary>
        Utf16LE,

        /// <summary>UTF-16, big endian.</summary>
        Utf16BE,
    }
}
