// Stands in for Microsoft.Xna.Framework.Storage (XNA 3.1), which MonoGame does not have: the
// storage device is the user's local data folder (Environment.SpecialFolder.LocalApplicationData),
// and each container is a real folder in it, named after the container and created on open, so
// the highscore files are really written and read there.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    // Handed out by Guide.EndShowStorageDeviceSelector.
    public class StorageDevice
    {
        internal StorageDevice()
        {
        }

        // Connected while the system can name the user's local data folder.
        public bool IsConnected
        {
            get { return !string.IsNullOrEmpty(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)); }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(root))
            {
                throw new InvalidOperationException("The storage device is not connected.");
            }
            string path = System.IO.Path.Combine(root, titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public class StorageContainer : IDisposable
    {
        private string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        // The container's folder; callers combine it with their file names.
        public string Path
        {
            get { return path; }
        }

        // Callers open and close their own files, so the folder holds nothing open to release.
        public void Dispose()
        {
        }
    }
}
