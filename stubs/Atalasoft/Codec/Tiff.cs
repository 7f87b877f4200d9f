// Stand-in for the imaging SDK's TIFF codec: written from the program's calls, on BitMiracle
// LibTiff.NET (libgdiplus cannot write multi-page TIFF). Every page goes into one file; black-and-white
// pages are written 1-bit (CCITT G4), grey pages 8-bit and colour pages 24-bit (Deflate), each with
// its resolution, and read back the same way.
using System;
using System.Collections.Generic;
using System.IO;
using BitMiracle.LibTiff.Classic;

namespace Atalasoft.Imaging.Codec;

/// <summary>
/// Writes every page into one multi-page TIFF through LibTiff.NET and reads pages back through its
/// RGBA reader; in this stub the enum has only Default, unlike the SDK's, which names several TIFF
/// compressions.
/// </summary>
public enum TiffCompression
{
    Default
}

public class TiffEncoder : ImageEncoder
{
    /// <summary>
    /// Write never reads this in this stub, so every setting gives the same file: CCITT G4 for
    /// black-and-white pages and Deflate for the rest. The SDK's encoder instead writes with the
    /// compression chosen here.
    /// </summary>
    public TiffCompression Compression { get; set; }

    /// <summary>Kept as set: the default compression is lossless.</summary>
    public int JpegQuality { get; set; } = 80;

    internal override void Write(string fileName, IList<AtalaImage> pages)
    {
        TiffDecoder.Quiet();
        using (Tiff t = Tiff.Open(fileName, "w"))
        {
            if (t == null) throw new IOException("Cannot write " + fileName + ".");
            for (int p = 0; p < pages.Count; p++)
            {
                Raster r = pages[p].ToRaster();
                t.SetField(TiffTag.IMAGEWIDTH, r.Width);
                t.SetField(TiffTag.IMAGELENGTH, r.Height);
                t.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                t.SetField(TiffTag.PAGENUMBER, p, pages.Count);
                t.SetField(TiffTag.XRESOLUTION, (float)r.DpiX);
                t.SetField(TiffTag.YRESOLUTION, (float)r.DpiY);
                t.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                t.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                t.SetField(TiffTag.BITSPERSAMPLE, r.Bilevel ? 1 : 8);
                t.SetField(TiffTag.SAMPLESPERPIXEL, r.Channels);
                t.SetField(TiffTag.PHOTOMETRIC, r.Bilevel ? Photometric.MINISWHITE : r.Channels == 1 ? Photometric.MINISBLACK : Photometric.RGB);
                t.SetField(TiffTag.COMPRESSION, r.Bilevel ? BitMiracle.LibTiff.Classic.Compression.CCITTFAX4 : BitMiracle.LibTiff.Classic.Compression.ADOBE_DEFLATE);
                t.SetField(TiffTag.ROWSPERSTRIP, r.Bilevel ? r.Height : 32);
                var line = new byte[r.Bilevel ? (r.Width + 7) / 8 : r.Width * r.Channels];
                for (int y = 0; y < r.Height; y++)
                {
                    int o = y * r.Width * r.Channels;
                    if (r.Bilevel)
                    {
                        Array.Clear(line, 0, line.Length);
                        for (int x = 0; x < r.Width; x++)
                            if (r.Data[o + x] < 128) line[x >> 3] |= (byte)(0x80 >> (x & 7));   // 1 = black
                    }
                    else
                        for (int x = 0; x < line.Length; x++)   // colour samples go blue, green, red to red, green, blue
                            line[x] = r.Data[o + (r.Channels == 1 ? x : x - x % 3 + 2 - x % 3)];
                    if (!t.WriteScanline(line, y)) throw new IOException("Cannot write " + fileName + ".");
                }
                t.WriteDirectory();
            }
        }
    }
}

public class TiffDecoder : ImageDecoder
{
    internal override bool Accepts(byte[] h) =>
        RegisteredDecoders.StartsWith(h, 'I', 'I', 42, 0) || RegisteredDecoders.StartsWith(h, 'M', 'M', 0, 42);

    internal override int CountFrames(string fileName)
    {
        using (Tiff t = Open(fileName)) return t.NumberOfDirectories();
    }

    internal override Raster ReadFrame(string fileName, int frame)
    {
        using (Tiff t = Open(fileName))
        {
            if (!t.SetDirectory((short)frame)) throw new ArgumentOutOfRangeException(nameof(frame));
            int w = Field(t, TiffTag.IMAGEWIDTH, 0), h = Field(t, TiffTag.IMAGELENGTH, 0);
            int bits = Field(t, TiffTag.BITSPERSAMPLE, 1), samples = Field(t, TiffTag.SAMPLESPERPIXEL, 1);
            var photo = (Photometric)Field(t, TiffTag.PHOTOMETRIC, 0);
            double unit = Field(t, TiffTag.RESOLUTIONUNIT, 2) == 3 ? 2.54 : 1;
            FieldValue[] xr = t.GetField(TiffTag.XRESOLUTION), yr = t.GetField(TiffTag.YRESOLUTION);
            double dx = xr == null ? 0 : xr[0].ToFloat() * unit, dy = yr == null ? dx : yr[0].ToFloat() * unit;

            var rgba = new int[w * h];
            if (!t.ReadRGBAImageOriented(w, h, rgba, Orientation.TOPLEFT))
                throw new InvalidDataException("Unreadable TIFF page in " + fileName + ".");
            // 1-bit pages come back 1-bit, other grey pages 8-bit grey, the rest 24-bit colour.
            int ch = photo == Photometric.MINISBLACK || photo == Photometric.MINISWHITE ? 1 : 3;
            var r = new Raster(w, h, ch, ch == 1 && bits == 1 && samples == 1, dx, dy);
            for (int i = 0; i < rgba.Length; i++)
                for (int k = 0; k < ch; k++)
                    r.Data[ch * i + k] = (byte)(k == 0 && ch == 3 ? Tiff.GetB(rgba[i]) : k == 1 ? Tiff.GetG(rgba[i]) : Tiff.GetR(rgba[i]));
            return r;
        }
    }

    static Tiff Open(string fileName)
    {
        Quiet();
        return Tiff.Open(fileName, "r") ?? throw new InvalidDataException("Not a readable TIFF: " + fileName + ".");
    }

    static int Field(Tiff t, TiffTag tag, int fallback)
    {
        FieldValue[] v = t.GetField(tag);
        return v == null ? fallback : v[0].ToInt();
    }

    // LibTiff.NET prints warnings about unknown tags to the console; they are not errors here.
    internal static void Quiet() => Tiff.SetErrorHandler(QuietHandler.Instance);

    sealed class QuietHandler : TiffErrorHandler
    {
        public static readonly QuietHandler Instance = new QuietHandler();
        public override void WarningHandler(Tiff tif, string method, string format, params object[] args) { }
        public override void WarningHandlerExt(Tiff tif, object clientData, string method, string format, params object[] args) { }
    }
}
