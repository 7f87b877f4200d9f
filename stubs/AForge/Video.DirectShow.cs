// Plain stand-in for the AForge webcam library (a device), holding only the members the program uses.
// Its one camera's frames are the image files (jpg/jpeg/png/bmp) of the folder named by the environment
// variable WELNOZO_WEBCAM, shown one after another in name order, looping, about one every 500 ms, from a
// background thread as a real camera does. No camera when the variable is unset, the folder is missing or
// it holds no images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using AForge.Video;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        /// <summary>Video input devices (the DirectShow category's GUID).</summary>
        public static readonly Guid VideoInputDevice = new Guid(0x860BB310, 0x5D01, 0x11D0, 0xBD, 0x3B, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);
    }

    /// <summary>A device: its display name and the moniker that opens it.</summary>
    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    /// <summary>The devices of a category. Video input: the one folder camera, when it has images.</summary>
    public class FilterInfoCollection
    {
        internal const string EnvironmentVariable = "WELNOZO_WEBCAM";
        internal const string MonikerPrefix = "@device:folder:";

        private readonly List<FilterInfo> items = new List<FilterInfo>();

        public FilterInfoCollection(Guid category)
        {
            if (category != FilterCategory.VideoInputDevice)
                return;
            string folder = Environment.GetEnvironmentVariable(EnvironmentVariable);
            if (string.IsNullOrEmpty(folder) || VideoCaptureDevice.FrameFiles(folder).Length == 0)
                return;
            folder = Path.GetFullPath(folder);
            items.Add(new FilterInfo("Câmera (" + Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar)) + ")", MonikerPrefix + folder));
        }

        public int Count
        {
            get { return items.Count; }
        }

        public FilterInfo this[int index]
        {
            get { return items[index]; }
        }
    }

    /// <summary>The camera opened by a moniker of <see cref="FilterInfoCollection"/>.</summary>
    public class VideoCaptureDevice
    {
        private const int FrameInterval = 500;

        private readonly string folder;
        private Thread thread;
        private ManualResetEvent stopEvent;

        public VideoCaptureDevice(string deviceMoniker)
        {
            string moniker = deviceMoniker ?? "";
            folder = moniker.StartsWith(FilterInfoCollection.MonikerPrefix, StringComparison.Ordinal)
                ? moniker.Substring(FilterInfoCollection.MonikerPrefix.Length)
                : moniker;
        }

        /// <summary>Raised on the camera's background thread for every frame.</summary>
        public event NewFrameEventHandler NewFrame;

        public bool IsRunning
        {
            get
            {
                Thread t = thread;
                return t != null && t.IsAlive;
            }
        }

        public void Start()
        {
            if (IsRunning)
                return;
            stopEvent = new ManualResetEvent(false);
            thread = new Thread(Run) { IsBackground = true, Name = "VideoCaptureDevice" };
            thread.Start(stopEvent);
        }

        public void SignalToStop()
        {
            if (thread != null)
                stopEvent.Set();
        }

        public void WaitForStop()
        {
            if (thread != null)
            {
                thread.Join();
                thread = null;
                stopEvent.Close();
                stopEvent = null;
            }
        }

        internal static string[] FrameFiles(string folder)
        {
            if (!Directory.Exists(folder))
                return new string[0];
            string[] extensions = { ".jpg", ".jpeg", ".png", ".bmp" };
            return Directory.GetFiles(folder)
                .Where(f => extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }

        private void Run(object state)
        {
            ManualResetEvent stop = (ManualResetEvent)state;
            string[] files = FrameFiles(folder);
            if (files.Length == 0)
                return;
            // A file that cannot be read is skipped at once; a full round without a readable one waits anyway.
            int unreadable = 0;
            for (int i = 0; !stop.WaitOne(0); i = (i + 1) % files.Length)
            {
                Bitmap frame = ReadFrame(files[i]);
                if (frame == null && ++unreadable < files.Length)
                    continue;
                unreadable = 0;
                if (frame != null)
                {
                    try
                    {
                        NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
                    }
                    finally
                    {
                        frame.Dispose();
                    }
                }
                if (stop.WaitOne(FrameInterval))
                    break;
            }
        }

        /// <summary>The file as a 24bpp frame, as a camera delivers; null when it cannot be read.</summary>
        private static Bitmap ReadFrame(string file)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(file)))
                using (Image img = Image.FromStream(ms))
                {
                    Bitmap frame = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
                    using (Graphics g = Graphics.FromImage(frame))
                        g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
                    return frame;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
