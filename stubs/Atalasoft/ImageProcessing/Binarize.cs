// Stand-in for the imaging SDK's black-and-white conversion commands: written from the program's
// calls. Each method is a textbook threshold on the pixels' brightness and gives a 1-bit page.
using System;

namespace Atalasoft.Imaging.ImageProcessing.Document;

public enum BinarizeMethod
{
    ThresholdPercent,   // halfway between the page's darkest and lightest 0.2 %
    OtsuThreshold,      // Otsu: the split that best separates the two classes' variances
    KapurThreshold,     // Kapur: the split that maximises the two classes' entropies
    AdaptiveThreshold,  // Bradley: darker than 85 % of the mean around the pixel
    Contrast,           // Bernsen: halfway between the local minimum and maximum where contrast is high
    Estimate            // Otsu on clearly two-toned pages, adaptive otherwise
}

public class BinarizeCommand : ImageCommand
{
    public BinarizeMethod BinarizationMethod { get; set; } = BinarizeMethod.Estimate;

    internal override PixelFormat[] SupportedFormats => ToneFormats;

    internal override Raster Process(Raster s)
    {
        byte[] g = s.Luma();
        int[] hist = Threshold.Histogram(g);
        int lo = Threshold.Percentile(hist, 0.002), hi = Threshold.Percentile(hist, 0.998), otsu = Threshold.Otsu(hist, out double separation);
        bool[] dark = BinarizationMethod switch
        {
            BinarizeMethod.ThresholdPercent => Threshold.Global(g, hi - lo < 48 ? 127 : (lo + hi) / 2),   // a flat page splits at mid grey
            BinarizeMethod.OtsuThreshold => Threshold.Global(g, otsu),
            BinarizeMethod.KapurThreshold => Threshold.Global(g, Threshold.Kapur(hist)),
            BinarizeMethod.Contrast => Threshold.Bernsen(g, s.Width, s.Height, Math.Max(3, (int)(s.Dpi / 25))),
            BinarizeMethod.Estimate when separation >= 0.8 => Threshold.Global(g, otsu),
            _ => Threshold.Bradley(g, s.Width, s.Height, Math.Max(7, (int)(s.Dpi / 16)))
        };
        return Raster.FromMask(dark, s.Width, s.Height, s.DpiX, s.DpiY);
    }
}

/// <summary>Black where a pixel is darker than mid grey.</summary>
public class SimpleThresholdCommand : ImageCommand
{
    internal override PixelFormat[] SupportedFormats => ToneFormats;

    internal override Raster Process(Raster s) => Raster.FromMask(s.DarkMask(), s.Width, s.Height, s.DpiX, s.DpiY);
}

internal static class Threshold
{
    public static int[] Histogram(byte[] g)
    {
        var hist = new int[256];
        foreach (byte v in g) hist[v]++;
        return hist;
    }

    /// <summary>The grey level below which the given share of pixels lies.</summary>
    public static int Percentile(int[] hist, double share)
    {
        long total = 0, seen = 0;
        foreach (int n in hist) total += n;
        for (int i = 0; i < 256; i++)
            if ((seen += hist[i]) >= total * share) return i;
        return 255;
    }

    /// <summary>Pixels at or below t are dark.</summary>
    public static bool[] Global(byte[] g, int t)
    {
        var dark = new bool[g.Length];
        for (int i = 0; i < g.Length; i++) dark[i] = g[i] <= t;
        return dark;
    }

    /// <summary>Otsu's threshold; separation is the between-class share of the total variance (0..1).</summary>
    public static int Otsu(int[] hist, out double separation)
    {
        double total = 0, sum = 0;
        for (int i = 0; i < 256; i++) { total += hist[i]; sum += i * (double)hist[i]; }
        double mean = sum / total, variance = 0;
        for (int i = 0; i < 256; i++) variance += hist[i] * (i - mean) * (i - mean) / total;
        double wB = 0, sumB = 0, best = 0;
        int t = 127;
        for (int i = 0; i < 255; i++)
        {
            wB += hist[i];
            sumB += i * (double)hist[i];
            double wF = total - wB;
            if (wB == 0 || wF == 0) continue;
            double d = sumB / wB - (sum - sumB) / wF, between = wB * wF * d * d / (total * total);
            if (between > best) { best = between; t = i; }
        }
        separation = variance > 0 ? best / variance : 0;
        return t;
    }

    public static int Kapur(int[] hist)
    {
        double total = 0;
        foreach (int n in hist) total += n;
        double best = double.MinValue, cum = 0;
        int t = 127;
        for (int k = 0; k < 255; k++)
        {
            cum += hist[k] / total;
            if (cum <= 0 || cum >= 1) continue;
            double hb = 0, hf = 0;
            for (int i = 0; i < 256; i++)
            {
                double p = hist[i] / total;
                if (p <= 0) continue;
                if (i <= k) hb -= p / cum * Math.Log(p / cum);
                else hf -= p / (1 - cum) * Math.Log(p / (1 - cum));
            }
            if (hb + hf > best) { best = hb + hf; t = k; }
        }
        return t;
    }

    /// <summary>Bradley and Roth: dark when 15 % darker than the mean of the (2r+1) square around.</summary>
    public static bool[] Bradley(byte[] g, int w, int h, int r)
    {
        var sum = new long[(w + 1) * (h + 1)];
        for (int y = 0; y < h; y++)
        {
            long row = 0;
            for (int x = 0; x < w; x++)
            {
                row += g[y * w + x];
                sum[(y + 1) * (w + 1) + x + 1] = sum[y * (w + 1) + x + 1] + row;
            }
        }
        var dark = new bool[g.Length];
        for (int y = 0; y < h; y++)
        {
            int y0 = Math.Max(0, y - r), y1 = Math.Min(h, y + r + 1);
            for (int x = 0; x < w; x++)
            {
                int x0 = Math.Max(0, x - r), x1 = Math.Min(w, x + r + 1);
                long area = (long)(x1 - x0) * (y1 - y0);
                long s = sum[y1 * (w + 1) + x1] - sum[y0 * (w + 1) + x1] - sum[y1 * (w + 1) + x0] + sum[y0 * (w + 1) + x0];
                dark[y * w + x] = g[y * w + x] * area * 100 <= s * 85;
            }
        }
        return dark;
    }

    /// <summary>Bernsen: where the (2r+1) square around has contrast, dark below its mid-range; elsewhere dark when the square is dark.</summary>
    public static bool[] Bernsen(byte[] g, int w, int h, int r)
    {
        byte[] lo = MinMax(MinMax(g, w, h, r, 1, false), w, h, r, w, false);
        byte[] hi = MinMax(MinMax(g, w, h, r, 1, true), w, h, r, w, true);
        var dark = new bool[g.Length];
        for (int i = 0; i < g.Length; i++)
        {
            int mid = (lo[i] + hi[i]) / 2;
            dark[i] = hi[i] - lo[i] >= 40 ? g[i] < mid : mid < 128;
        }
        return dark;
    }

    // The minimum or maximum over r pixels either side, along rows (step 1) or columns (step w).
    static byte[] MinMax(byte[] g, int w, int h, int r, int step, bool max)
    {
        var o = new byte[g.Length];
        int len = step == 1 ? w : h;
        for (int i = 0; i < g.Length; i++)
        {
            int pos = step == 1 ? i % w : i / w;
            int from = Math.Max(0, pos - r), to = Math.Min(len - 1, pos + r);
            byte v = g[i];
            for (int p = from; p <= to; p++)
            {
                byte q = g[i + (p - pos) * step];
                if (max ? q > v : q < v) v = q;
            }
            o[i] = v;
        }
        return o;
    }
}
