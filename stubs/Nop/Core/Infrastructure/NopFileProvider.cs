// Stand-in for the shop host: the file provider, mapping ~/ to the root folder the host sets.
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Nop.Core.Infrastructure
{
    /// <summary> File provider </summary>
    public interface INopFileProvider
    {
        string MapPath(string path);

        bool FileExists(string filePath);

        long FileLength(string path);

        void DeleteFile(string filePath);

        Task<string> ReadAllTextAsync(string path, Encoding encoding);

        Task<byte[]> ReadAllBytesAsync(string filePath);
    }

    /// <summary> File provider over the host's root folder </summary>
    public class NopFileProvider : INopFileProvider
    {
        private readonly string _rootPath;

        public NopFileProvider(string rootPath)
        {
            _rootPath = rootPath;
        }

        public string MapPath(string path)
        {
            return Path.Combine(_rootPath, path.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// A missing file throws FileNotFoundException in this stub, unlike the host's provider,
        /// which returns -1.
        /// </summary>
        public long FileLength(string path)
        {
            return new FileInfo(path).Length;
        }

        public void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }

        public Task<string> ReadAllTextAsync(string path, Encoding encoding)
        {
            return File.ReadAllTextAsync(path, encoding);
        }

        public Task<byte[]> ReadAllBytesAsync(string filePath)
        {
            return File.ReadAllBytesAsync(filePath);
        }
    }
}
