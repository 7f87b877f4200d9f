// Stand-in for the imaging SDK's codec registry and codec base classes: written from the program's
// calls. Opening a file asks the registered decoders in list order which of them knows its first
// bytes, then falls back to System.Drawing for the first page of a JPEG, PNG, BMP, GIF or TIFF file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Atalasoft.Imaging.Codec;

public abstract class ImageDecoder
{
    internal abstract bool Accepts(byte[] head);
    internal abstract int CountFrames(string fileName);
    internal abstract Raster ReadFrame(string fileName, int frame);
}

public abstract class ImageEncoder
{
    internal abstract void Write(string fileName, IList<AtalaImage> pages);
}

public static class RegisteredDecoders
{
    public static List<ImageDecoder> Decoders { get; } = new List<ImageDecoder>();

    internal static ImageDecoder Find(string fileName)
    {
        var head = new byte[1024];
        using (FileStream fs = File.OpenRead(fileName))
            Array.Resize(ref head, fs.Read(head, 0, head.Length));
        foreach (ImageDecoder d in Decoders)
            if (d.Accepts(head)) return d;
        if (GdiDecoder.Instance.Accepts(head)) return GdiDecoder.Instance;
        throw new NotSupportedException("No registered decoder reads " + Path.GetFileName(fileName) + ".");
    }

    internal static Raster Read(string fileName, int frame) => Find(fileName).ReadFrame(fileName, frame);

    /// <summary>Every page of a file, in order.</summary>
    internal static List<AtalaImage> ReadAll(string fileName)
    {
        ImageDecoder d = Find(fileName);
        var pages = new List<AtalaImage>();
        for (int i = 0, n = d.CountFrames(fileName); i < n; i++) pages.Add(d.ReadFrame(fileName, i).ToImage());
        return pages;
    }

    internal static bool StartsWith(byte[] head, params int[] magic)
    {
        if (head.Length < magic.Length) return false;
        for (int i = 0; i < magic.Length; i++)
            if (head[i] != magic[i]) return false;
        return true;
    }
}

/// <summary>The fallback: whatever System.Drawing (libgdiplus under Mono) opens.</summary>
internal sealed class GdiDecoder : ImageDecoder
{
    public static readonly GdiDecoder Instance = new GdiDecoder();

    internal override bool Accepts(byte[] h) =>
        RegisteredDecoders.StartsWith(h, 0xFF, 0xD8) || RegisteredDecoders.StartsWith(h, 0x89, 'P', 'N', 'G')
        || RegisteredDecoders.StartsWith(h, 'B', 'M') || RegisteredDecoders.StartsWith(h, 'G', 'I', 'F', '8')
        || RegisteredDecoders.StartsWith(h, 'I', 'I', 42, 0) || RegisteredDecoders.StartsWith(h, 'M', 'M', 0, 42);

    internal override int CountFrames(string fileName) => 1;

    internal override Raster ReadFrame(string fileName, int frame)
    {
        // Read from a copy in memory, so the file is not held open.
        using (var bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(fileName))))
            return Raster.FromBitmap(bmp);
    }
}
