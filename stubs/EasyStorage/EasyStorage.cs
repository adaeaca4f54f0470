// Stand-in for the EasyStorage save library, which no registry serves. There is one save device,
// the disk: each container is a folder under the EASYSTORAGE_ROOT environment variable, else under
// the user's data folder, and each file in it is a plain file.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public enum Language { English }

    public static class EasyStorageSettings
    {
        /// <summary>
        /// The stand-in shows no text of its own, so the languages are not used.
        /// </summary>
        public static void SetSupportedLanguages(params Language[] languages) { }
    }

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        void SaveAsync(string containerName, string fileName, Action<Stream> saveAction);
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, Action<Stream> loadAction);
    }

    public enum SaveDeviceEventResponse { Force }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        public SaveDevice() : base(null) { }

        public bool IsReady { get; protected set; }

        static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("EASYSTORAGE_ROOT");
                return string.IsNullOrEmpty(root)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EasyStorage")
                    : root;
            }
        }

        /// <summary>
        /// Writes the whole file before it returns, so a Load that follows reads what was saved.
        /// </summary>
        public void SaveAsync(string containerName, string fileName, Action<Stream> saveAction)
        {
            Directory.CreateDirectory(Path.Combine(Root, containerName));
            using (Stream stream = File.Create(Path.Combine(Root, containerName, fileName)))
            {
                saveAction(stream);
            }
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(Path.Combine(Root, containerName, fileName));
        }

        public void Load(string containerName, string fileName, Action<Stream> loadAction)
        {
            using (Stream stream = File.OpenRead(Path.Combine(Root, containerName, fileName)))
            {
                loadAction(stream);
            }
        }
    }

    /// <summary>
    /// The device every player shares. The disk is always there, so the selector is never
    /// cancelled and the device is never disconnected.
    /// </summary>
    public class SharedSaveDevice : SaveDevice
    {
        bool prompted;

        public event EventHandler<EventArgs> DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        /// <summary>
        /// Asks for the disk; it is chosen on the next Update, so handlers added after this call
        /// still hear DeviceSelected.
        /// </summary>
        public void PromptForDevice()
        {
            prompted = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (prompted)
            {
                prompted = false;
                IsReady = true;
                DeviceSelected?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
