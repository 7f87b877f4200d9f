// Stand-in helper for the imaging SDK's pixel access: written from the program's calls, not an SDK
// type. One byte per sample, no row padding, so every image command can work on plain arrays.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using DPF = System.Drawing.Imaging.PixelFormat;

namespace Atalasoft.Imaging;

internal sealed class Raster
{
    public readonly int Width, Height, Channels;   // Channels: 1 (grey) or 3 (blue, green, red)
    public readonly bool Bilevel;                   // one channel holding only 0 (black) and 255 (white)
    public readonly byte[] Data;
    public double DpiX, DpiY;

    public Raster(int width, int height, int channels, bool bilevel, double dpiX, double dpiY)
    {
        if (width <= 0 || height <= 0) throw new ArgumentException("An image needs at least one pixel.");
        Width = width; Height = height; Channels = channels; Bilevel = bilevel;
        DpiX = dpiX > 0 ? dpiX : 96; DpiY = dpiY > 0 ? dpiY : DpiX;
        Data = new byte[width * height * channels];
    }

    public double Dpi => (DpiX + DpiY) / 2;

    /// <summary>An empty raster of the same kind and resolution.</summary>
    public Raster Like(int width, int height) => new Raster(width, height, Channels, Bilevel, DpiX, DpiY);

    public AtalaImage ToImage() => new AtalaImage(this);

    public static Raster FromBitmap(Bitmap bmp)
    {
        DPF fmt = bmp.PixelFormat;
        bool indexed = fmt == DPF.Format1bppIndexed || fmt == DPF.Format8bppIndexed;
        if (!indexed && fmt != DPF.Format24bppRgb)
        {
            // Any other shape is drawn onto white 24-bit colour first.
            using (var copy = new Bitmap(bmp.Width, bmp.Height, DPF.Format24bppRgb))
            {
                copy.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
                using (Graphics g = Graphics.FromImage(copy))
                {
                    g.Clear(Color.White);
                    g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                }
                return FromBitmap(copy);
            }
        }
        Color[] pal = indexed ? bmp.Palette.Entries : new Color[0];
        bool grey = Array.TrueForAll(pal, c => c.R == c.G && c.G == c.B);
        int w = bmp.Width, h = bmp.Height, ch = indexed && grey ? 1 : 3;
        var r = new Raster(w, h, ch, fmt == DPF.Format1bppIndexed && grey, bmp.HorizontalResolution, bmp.VerticalResolution);
        BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, fmt);
        try
        {
            var row = new byte[Math.Abs(data.Stride)];
            for (int y = 0; y < h; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                int o = y * w * ch;
                if (!indexed) { Buffer.BlockCopy(row, 0, r.Data, o, w * 3); continue; }
                for (int x = 0; x < w; x++)
                {
                    int idx = fmt == DPF.Format1bppIndexed ? (row[x >> 3] >> (7 - (x & 7))) & 1 : row[x];
                    Color c = idx < pal.Length ? pal[idx] : Color.Black;
                    if (ch == 3) { r.Data[o + 3 * x] = c.B; r.Data[o + 3 * x + 1] = c.G; r.Data[o + 3 * x + 2] = c.R; }
                    else r.Data[o + x] = r.Bilevel ? (byte)(c.R >= 128 ? 255 : 0) : c.R;
                }
            }
        }
        finally { bmp.UnlockBits(data); }
        return r;
    }

    public Bitmap ToBitmap()
    {
        DPF fmt = Bilevel ? DPF.Format1bppIndexed : Channels == 1 ? DPF.Format8bppIndexed : DPF.Format24bppRgb;
        var bmp = new Bitmap(Width, Height, fmt);
        bmp.SetResolution((float)DpiX, (float)DpiY);
        if (Channels == 1)
        {
            ColorPalette pal = bmp.Palette;
            for (int i = 0; i < pal.Entries.Length; i++)
            {
                int v = Bilevel ? (i == 0 ? 0 : 255) : i;
                pal.Entries[i] = Color.FromArgb(v, v, v);
            }
            bmp.Palette = pal;
        }
        BitmapData data = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, fmt);
        try
        {
            var row = new byte[Math.Abs(data.Stride)];
            for (int y = 0; y < Height; y++)
            {
                int o = y * Width * Channels;
                if (Bilevel)
                {
                    Array.Clear(row, 0, row.Length);
                    for (int x = 0; x < Width; x++)
                        if (Data[o + x] >= 128) row[x >> 3] |= (byte)(0x80 >> (x & 7));
                }
                else Buffer.BlockCopy(Data, o, row, 0, Width * Channels);
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
        }
        finally { bmp.UnlockBits(data); }
        return bmp;
    }

    /// <summary>The brightness of every pixel, 0 (black) to 255 (white), in a new array.</summary>
    public byte[] Luma()
    {
        if (Channels == 1) return (byte[])Data.Clone();
        var g = new byte[Width * Height];
        for (int i = 0, j = 0; i < g.Length; i++, j += 3)
            g[i] = (byte)((Data[j] * 29 + Data[j + 1] * 150 + Data[j + 2] * 77) >> 8);
        return g;
    }

    /// <summary>True where a pixel is darker than mid grey.</summary>
    public bool[] DarkMask()
    {
        byte[] g = Luma();
        var dark = new bool[g.Length];
        for (int i = 0; i < g.Length; i++) dark[i] = g[i] < 128;
        return dark;
    }

    /// <summary>Turns the marked pixels white.</summary>
    public void Whiten(bool[] mask)
    {
        for (int i = 0; i < mask.Length; i++)
            if (mask[i])
                for (int c = 0; c < Channels; c++) Data[i * Channels + c] = 255;
    }

    /// <summary>A black-and-white raster: dark pixels black, the rest white.</summary>
    public static Raster FromMask(bool[] dark, int width, int height, double dpiX, double dpiY)
    {
        var r = new Raster(width, height, 1, true, dpiX, dpiY);
        for (int i = 0; i < dark.Length; i++) r.Data[i] = dark[i] ? (byte)0 : (byte)255;
        return r;
    }

    public Raster Convert(PixelFormat target)
    {
        switch (target)
        {
            case PixelFormat.Pixel1bppIndexed:
                return Bilevel ? this : FromMask(DarkMask(), Width, Height, DpiX, DpiY);
            case PixelFormat.Pixel8bppGrayscale:
                var g = new Raster(Width, Height, 1, false, DpiX, DpiY);
                Buffer.BlockCopy(Luma(), 0, g.Data, 0, g.Data.Length);
                return g;
            case PixelFormat.Pixel24bppBgr:
                if (Channels == 3) return this;
                var c = new Raster(Width, Height, 3, false, DpiX, DpiY);
                for (int i = 0; i < Data.Length; i++) c.Data[3 * i] = c.Data[3 * i + 1] = c.Data[3 * i + 2] = Data[i];
                return c;
            default:
                throw new NotSupportedException("Pixel format " + target + " is not supported.");
        }
    }

    public Raster Crop(Rectangle rect)
    {
        rect.Intersect(new Rectangle(0, 0, Width, Height));
        if (rect.Width <= 0 || rect.Height <= 0) throw new ArgumentException("The rectangle lies outside the image.");
        Raster r = Like(rect.Width, rect.Height);
        for (int y = 0; y < rect.Height; y++)
            Buffer.BlockCopy(Data, ((rect.Y + y) * Width + rect.X) * Channels, r.Data, y * rect.Width * Channels, rect.Width * Channels);
        return r;
    }

    /// <summary>A copy scaled to a new size through GDI+, of the same kind.</summary>
    public Raster Resize(int width, int height)
    {
        using (Bitmap src = Convert(PixelFormat.Pixel24bppBgr).ToBitmap())
        using (var dst = new Bitmap(width, height, DPF.Format24bppRgb))
        {
            using (Graphics g = Graphics.FromImage(dst))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(src, 0, 0, width, height);
            }
            Raster r = FromBitmap(dst);
            return Channels == 3 ? r : r.Convert(Bilevel ? PixelFormat.Pixel1bppIndexed : PixelFormat.Pixel8bppGrayscale);
        }
    }
}
