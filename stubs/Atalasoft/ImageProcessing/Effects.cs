// Stand-in for the imaging SDK's automatic tone commands: written from the program's calls. Each is
// a histogram stretch that clips the darkest and lightest 0.5 % of the pixels.
using System;

namespace Atalasoft.Imaging.ImageProcessing.Effects;

/// <summary>Stretches the brightness range to full scale, with one curve for all channels (hues kept).</summary>
public class AutoContrastCommand : ImageCommand
{
    internal override PixelFormat[] SupportedFormats => ToneFormats;

    internal override Raster Process(Raster s)
    {
        byte[] curve = Tone.Stretch(Tone.Histogram(s.Luma(), 0, 1));
        for (int i = 0; i < s.Data.Length; i++) s.Data[i] = curve[s.Data[i]];
        return s;
    }
}

/// <summary>Grey-world white balance: each colour channel is scaled so that its mean equals the mean of all three.</summary>
public class AutoColorCommand : ImageCommand
{
    internal override PixelFormat[] SupportedFormats => new[] { PixelFormat.Pixel24bppBgr };

    internal override Raster Process(Raster s)
    {
        var mean = new double[3];
        for (int i = 0; i < s.Data.Length; i++) mean[i % 3] += s.Data[i];
        double all = (mean[0] + mean[1] + mean[2]) / 3;
        for (int c = 0; c < 3; c++)
        {
            if (mean[c] <= 0) continue;
            var curve = new byte[256];
            for (int v = 0; v < 256; v++) curve[v] = (byte)Math.Min(255, Math.Round(v * all / mean[c]));
            for (int i = c; i < s.Data.Length; i += 3) s.Data[i] = curve[s.Data[i]];
        }
        return s;
    }
}

/// <summary>Stretches each channel's range to full scale on its own (levels and colour cast together).</summary>
public class AutoLevelsCommand : ImageCommand
{
    internal override PixelFormat[] SupportedFormats => ToneFormats;

    internal override Raster Process(Raster s)
    {
        for (int c = 0; c < s.Channels; c++)
        {
            byte[] curve = Tone.Stretch(Tone.Histogram(s.Data, c, s.Channels));
            for (int i = c; i < s.Data.Length; i += s.Channels) s.Data[i] = curve[s.Data[i]];
        }
        return s;
    }
}

internal static class Tone
{
    public static long[] Histogram(byte[] data, int first, int step)
    {
        var hist = new long[256];
        for (int i = first; i < data.Length; i += step) hist[data[i]]++;
        return hist;
    }

    /// <summary>A curve mapping the 0.5 % and 99.5 % levels to 0 and 255 (unchanged when they are too close).</summary>
    public static byte[] Stretch(long[] hist)
    {
        long total = 0, seen = 0;
        foreach (long n in hist) total += n;
        int lo = 0, hi = 255;
        for (int i = 0; i < 256; i++) if ((seen += hist[i]) > total * 0.005) { lo = i; break; }
        seen = 0;
        for (int i = 255; i >= 0; i--) if ((seen += hist[i]) > total * 0.005) { hi = i; break; }
        var curve = new byte[256];
        for (int v = 0; v < 256; v++)
            curve[v] = hi - lo < 8 ? (byte)v : (byte)Math.Max(0, Math.Min(255, (v - lo) * 255 / (hi - lo)));
        return curve;
    }
}
