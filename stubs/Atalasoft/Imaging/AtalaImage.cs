// Stand-in for the imaging SDK's image class and pixel formats: written from the program's calls.
// A page is held as a System.Drawing.Bitmap in one of three shapes: 1-bit black and white,
// 8-bit grey (an indexed bitmap with a grey palette) or 24-bit colour. Other shapes are turned
// into one of these when an image is made.
using System;
using System.Drawing;
using Atalasoft.Imaging.Codec;
using DPF = System.Drawing.Imaging.PixelFormat;

namespace Atalasoft.Imaging;

/// <summary>Pixel formats the program names.</summary>
public enum PixelFormat
{
    Pixel1bppIndexed = 1,
    Pixel4bppIndexed,
    Pixel8bppIndexed,
    Pixel8bppGrayscale,
    Pixel16bppGrayscale,
    Pixel16bppGrayscaleAlpha,
    Pixel24bppBgr,
    Pixel32bppBgr,
    Pixel32bppBgra,
    Pixel32bppCmyk,
    Pixel48bppBgr,
    Pixel64bppBgra
}

/// <summary>Dots per inch across (X) and down (Y).</summary>
public struct Dpi
{
    public Dpi(double x, double y) { X = x; Y = y; }
    public double X { get; }
    public double Y { get; }
}

public class AtalaImage : IDisposable
{
    internal AtalaImage(Raster raster) { Bitmap = raster.ToBitmap(); }

    /// <summary>Opens the first page of a file through the registered decoders.</summary>
    public AtalaImage(string fileName) : this(RegisteredDecoders.Read(fileName, 0)) { }

    internal Bitmap Bitmap { get; private set; }

    public static AtalaImage FromBitmap(Bitmap bitmap)
    {
        if (bitmap == null) throw new ArgumentNullException(nameof(bitmap));
        return new AtalaImage(Raster.FromBitmap(bitmap));
    }

    public int Width => Bitmap.Width;
    public int Height => Bitmap.Height;
    public Dpi Resolution => new Dpi(Bitmap.HorizontalResolution, Bitmap.VerticalResolution);

    public PixelFormat PixelFormat =>
        Bitmap.PixelFormat == DPF.Format1bppIndexed ? PixelFormat.Pixel1bppIndexed
        : Bitmap.PixelFormat == DPF.Format8bppIndexed ? PixelFormat.Pixel8bppGrayscale
        : PixelFormat.Pixel24bppBgr;

    public int ColorDepth => Image.GetPixelFormatSize(Bitmap.PixelFormat);

    public object Clone() => new AtalaImage(ToRaster());

    /// <summary>A new bitmap the caller owns.</summary>
    public Bitmap ToBitmap() => ToRaster().ToBitmap();

    public void Save(string fileName, ImageEncoder encoder, object progress)
    {
        if (encoder == null) throw new ArgumentNullException(nameof(encoder));
        encoder.Write(fileName, new[] { this });
    }

    internal Raster ToRaster() => Raster.FromBitmap(Bitmap);

    public void Dispose()
    {
        Bitmap?.Dispose();
        Bitmap = null;
    }
}
