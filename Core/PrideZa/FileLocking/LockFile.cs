using System;
using System.IO;
using System.Threading;

namespace PrideZa.FileLocking
{
    /// <summary>
    /// A lock between processes writing the same file: the lock file is created for this holder
    /// alone and deleted when it is disposed. Another holder waits until it is free.
    /// </summary>
    public sealed class LockFile : IDisposable
    {
        private readonly FileStream stream;

        public LockFile(string path)
        {
            while (true)
            {
                try
                {
                    stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 1, FileOptions.DeleteOnClose);
                    return;
                }
                catch (IOException) when (File.Exists(path))
                {
                    Thread.Sleep(50);
                }
            }
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
