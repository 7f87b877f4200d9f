// Stand-in for the imaging SDK's rotate command: written from the program's calls. Positive angles
// turn clockwise. Quarter turns move pixels exactly; any other angle samples bilinearly into a
// canvas that holds the whole turned page, filling the uncovered corners with the background colour.
using System;
using System.Drawing;

namespace Atalasoft.Imaging.ImageProcessing.Transforms;

public class RotateCommand : ImageCommand
{
    public RotateCommand() { }

    public RotateCommand(double angle) { Angle = angle; }

    public double Angle { get; set; }

    public Color BackgroundColor { get; set; } = Color.White;

    internal override Raster Process(Raster source)
    {
        double a = ((Angle % 360) + 360) % 360;
        if (a % 90 == 0) return QuarterTurns(source, (int)(a / 90));
        double rad = a * Math.PI / 180, cos = Math.Abs(Math.Cos(rad)), sin = Math.Abs(Math.Sin(rad));
        int w = (int)Math.Ceiling(source.Width * cos + source.Height * sin);
        int h = (int)Math.Ceiling(source.Width * sin + source.Height * cos);
        return Rotate(source, a, BackgroundColor, w, h);
    }

    static Raster QuarterTurns(Raster s, int turns)
    {
        if (turns == 0) return s;
        bool swap = turns % 2 == 1;
        var d = new Raster(swap ? s.Height : s.Width, swap ? s.Width : s.Height, s.Channels, s.Bilevel,
            swap ? s.DpiY : s.DpiX, swap ? s.DpiX : s.DpiY);
        int c = s.Channels, w = s.Width, h = s.Height;
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                int dx = turns == 1 ? h - 1 - y : turns == 2 ? w - 1 - x : y;
                int dy = turns == 1 ? x : turns == 2 ? h - 1 - y : w - 1 - x;
                Buffer.BlockCopy(s.Data, (y * w + x) * c, d.Data, (dy * d.Width + dx) * c, c);
            }
        return d;
    }

    /// <summary>Turns the page clockwise about its centre into a width x height canvas centred on it.</summary>
    internal static Raster Rotate(Raster s, double degrees, Color background, int width, int height)
    {
        double rad = degrees * Math.PI / 180, cos = Math.Cos(rad), sin = Math.Sin(rad);
        Raster d = s.Like(width, height);
        int c = s.Channels;
        int grey = (background.R * 77 + background.G * 150 + background.B * 29) >> 8;
        byte[] bg = c == 3 ? new[] { background.B, background.G, background.R }
            : new[] { (byte)(s.Bilevel ? (grey >= 128 ? 255 : 0) : grey) };
        double cx = s.Width / 2.0, cy = s.Height / 2.0, ox = width / 2.0, oy = height / 2.0;
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                // Where this canvas pixel comes from on the page (the clockwise turn undone).
                double u = x + 0.5 - ox, v = y + 0.5 - oy;
                double sx = u * cos + v * sin + cx - 0.5, sy = -u * sin + v * cos + cy - 0.5;
                int x0 = (int)Math.Floor(sx), y0 = (int)Math.Floor(sy);
                double fx = sx - x0, fy = sy - y0;
                for (int k = 0; k < c; k++)
                {
                    double top = Sample(s, x0, y0, k, bg) * (1 - fx) + Sample(s, x0 + 1, y0, k, bg) * fx;
                    double bottom = Sample(s, x0, y0 + 1, k, bg) * (1 - fx) + Sample(s, x0 + 1, y0 + 1, k, bg) * fx;
                    double value = top * (1 - fy) + bottom * fy;
                    d.Data[(y * width + x) * c + k] = s.Bilevel ? (byte)(value >= 128 ? 255 : 0) : (byte)(value + 0.5);
                }
            }
        return d;
    }

    static byte Sample(Raster s, int x, int y, int k, byte[] bg) =>
        x < 0 || y < 0 || x >= s.Width || y >= s.Height ? bg[k] : s.Data[(y * s.Width + x) * s.Channels + k];
}
