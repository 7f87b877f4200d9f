// Stand-in for the scanning SDK (a TWAIN device): written from the program's calls. The scanners are
// the sub-folders of the folder named by the WELNOZO_SCANNERS environment variable; a sub-folder's
// image files, in name order, are the paper in that scanner's feeder. Acquire hands them over one by
// one on the caller's UI thread, resampled to the chosen resolution and converted to the chosen
// pixel type. The identity and feeder settings are kept as set.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Twain;

public enum CountryCode { Usa }

public enum LanguageType { Portugese_Brazil }

[Flags]
public enum TwainDataGroupFlags { Document = 1, Image = 2 }

public enum ImagePixelType { BlackAndWhite, Gray, Color }

public class Identity
{
    public CountryCode Country { get; set; }
    public string Info { get; set; }
    public LanguageType Language { get; set; }
    public string Manufacturer { get; set; }
    public string ProductFamily { get; set; }
    public string ProductName { get; set; }
    public short ProtocolMajor { get; set; }
    public short ProtocolMinor { get; set; }
    public TwainDataGroupFlags SupportedGroups { get; set; }
    public short VersionMajor { get; set; }
    public short VersionMinor { get; set; }
}

public struct TwainResolution
{
    public TwainResolution(int x, int y) { X = x; Y = y; }

    internal int X { get; }
    internal int Y { get; }
}

public class DocumentFeeder
{
    public bool Enabled { get; set; }
    public bool AutoFeed { get; set; }
}

public class AcquireEventArgs : EventArgs
{
    internal AcquireEventArgs(Bitmap image) { Image = image; }

    /// <summary>The scanned page; it is disposed once the handlers return.</summary>
    public Bitmap Image { get; }
}

public class AsynchronousExceptionEventArgs : EventArgs
{
    internal AsynchronousExceptionEventArgs(Exception exception) { Exception = exception; }

    public Exception Exception { get; }
}

public class Acquisition : Component
{
    /// <summary>Kept as set: the events come on the message loop of the thread that calls Acquire.</summary>
    public Form Parent { get; set; }

    public Identity ApplicationIdentity { get; } = new Identity();

    /// <summary>The scanners present now: one per sub-folder, in name order.</summary>
    public IEnumerable<Device> Devices
    {
        get
        {
            string root = Environment.GetEnvironmentVariable("WELNOZO_SCANNERS");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) return new Device[0];
            return Directory.GetDirectories(root).OrderBy(d => d, StringComparer.Ordinal).Select(d => new Device(this, d)).ToList();
        }
    }

    public event EventHandler<AcquireEventArgs> ImageAcquired;
    public event EventHandler AcquireFinished;
    public event EventHandler AcquireCanceled;
    public event EventHandler<AsynchronousExceptionEventArgs> AsynchronousException;

    internal void RaiseImageAcquired(AcquireEventArgs e) => ImageAcquired?.Invoke(this, e);
    internal void RaiseFinished() => AcquireFinished?.Invoke(this, EventArgs.Empty);
    internal void RaiseCanceled() => AcquireCanceled?.Invoke(this, EventArgs.Empty);
    internal void RaiseException(Exception ex) => AsynchronousException?.Invoke(this, new AsynchronousExceptionEventArgs(ex));
}

public class Device
{
    static readonly string[] Extensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };
    readonly Acquisition owner;
    readonly string folder;
    bool open;

    internal Device(Acquisition owner, string folder)
    {
        this.owner = owner;
        this.folder = folder;
        Identity = new Identity { ProductName = Path.GetFileName(folder) };
    }

    public Identity Identity { get; }
    public DocumentFeeder DocumentFeeder { get; } = new DocumentFeeder();
    public bool DuplexEnabled { get; set; }
    public bool HideInterface { get; set; }

    /// <summary>How many pages to scan; -1 scans the whole feeder.</summary>
    public int TransferCount { get; set; } = -1;

    public TwainResolution Resolution { get; set; }
    public ImagePixelType PixelType { get; set; } = ImagePixelType.Color;
    public int BitDepth { get; set; } = 24;

    /// <summary>False when the scanner's folder is gone.</summary>
    public bool TryOpen() => open = Directory.Exists(folder);

    public void Close() => open = false;

    /// <summary>Starts scanning and returns at once; the events follow on the calling thread's message loop.</summary>
    public void Acquire()
    {
        if (!open) throw new InvalidOperationException("The scanner is not open.");
        List<string> files = Directory.GetFiles(folder)
            .Where(f => Extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
            .OrderBy(f => f, StringComparer.Ordinal).ToList();
        if (TransferCount >= 0) files = files.Take(TransferCount).ToList();
        SynchronizationContext ui = SynchronizationContext.Current ?? new SynchronizationContext();
        int next = 0;
        SendOrPostCallback step = null;
        step = _ =>
        {
            if (files.Count == 0) { owner.RaiseCanceled(); return; }      // an empty feeder scans nothing
            if (next == files.Count) { owner.RaiseFinished(); return; }
            Bitmap page;
            try { page = Scan(files[next++]); }
            catch (Exception ex) { owner.RaiseException(ex); return; }
            using (page) owner.RaiseImageAcquired(new AcquireEventArgs(page));
            ui.Post(step, null);
        };
        ui.Post(step, null);
    }

    Bitmap Scan(string file)
    {
        Raster r = RegisteredDecoders.Read(file, 0);
        int x = Resolution.X > 0 ? Resolution.X : (int)Math.Round(r.DpiX), y = Resolution.Y > 0 ? Resolution.Y : (int)Math.Round(r.DpiY);
        int w = Math.Max(1, (int)Math.Round(r.Width * x / r.DpiX)), h = Math.Max(1, (int)Math.Round(r.Height * y / r.DpiY));
        if (w != r.Width || h != r.Height) r = r.Resize(w, h);
        r.DpiX = x;
        r.DpiY = y;
        PixelFormat format = PixelType == ImagePixelType.BlackAndWhite ? PixelFormat.Pixel1bppIndexed
            : PixelType == ImagePixelType.Gray ? PixelFormat.Pixel8bppGrayscale : PixelFormat.Pixel24bppBgr;
        return r.Convert(format).ToBitmap();
    }
}
