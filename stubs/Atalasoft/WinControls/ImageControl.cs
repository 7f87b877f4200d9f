// Stand-in for the imaging SDK's page view control: written from the program's calls. It paints one
// page scaled by Zoom with scroll bars; the Pan tool drags the page, the Selection tool draws a
// rubber band whose bounds are kept in image pixels.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Atalasoft.Imaging.WinControls;

public enum AutoZoomMode { None, FitToWidth, BestFit }

public enum MouseToolType { Pan, Selection }

/// <summary>A rectangle chosen on the page, in image pixels.</summary>
public class ImageSelection
{
    internal ImageSelection(Rectangle bounds) { Bounds = bounds; }

    public Rectangle Bounds { get; }
}

public class ImageControl : ScrollableControl
{
    AtalaImage image;
    double zoom = 1;
    AutoZoomMode autoZoom = AutoZoomMode.BestFit;
    bool centered = true, dragging;
    Point dragStart, scrollStart;
    ImageSelection selection;

    public ImageControl()
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        AutoScroll = true;
        BackColor = SystemColors.AppWorkspace;
    }

    /// <summary>The page shown, or null.</summary>
    public AtalaImage Image
    {
        get => image;
        internal set { Show(value); selection = null; AutoScrollPosition = Point.Empty; }
    }

    public ImageSelection Selection
    {
        get => selection;
        set { selection = value; Invalidate(); }
    }

    public double Zoom
    {
        get => zoom;
        set { zoom = Math.Max(0.02, Math.Min(16, value)); Relayout(); }
    }

    public AutoZoomMode AutoZoom
    {
        get => autoZoom;
        set { autoZoom = value; Relayout(); }
    }

    /// <summary>Centres a page smaller than the view.</summary>
    public bool Centered
    {
        get => centered;
        set { centered = value; Invalidate(); }
    }

    public MouseToolType MouseTool { get; set; }

    /// <summary>Shows a page in place of the current one, keeping zoom and scroll (the selection only if the size is the same).</summary>
    internal void Show(AtalaImage value)
    {
        if (selection != null && (value == null || image == null || value.Width != image.Width || value.Height != image.Height))
            selection = null;
        image = value;
        Relayout();
    }

    void Relayout()
    {
        if (image != null && autoZoom != AutoZoomMode.None)
        {
            // From the outer size (less a scroll bar's room to fit the width), so scroll bars coming and going change nothing.
            bool width = autoZoom == AutoZoomMode.FitToWidth;
            double fit = (Width - 4 - (width ? SystemInformation.VerticalScrollBarWidth : 0)) / (double)image.Width;
            zoom = Math.Max(0.02, width ? fit : Math.Min(fit, (Height - 4) / (double)image.Height));
        }
        AutoScrollMinSize = image == null ? Size.Empty : new Size((int)(image.Width * zoom), (int)(image.Height * zoom));
        Invalidate();
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        if (autoZoom != AutoZoomMode.None) Relayout();
    }

    protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); Invalidate(); }

    protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); Invalidate(); }

    // Where the page's top-left corner is in the control.
    Point Origin()
    {
        Size s = AutoScrollMinSize;
        int x = AutoScrollPosition.X, y = AutoScrollPosition.Y;
        if (centered && s.Width < ClientSize.Width) x = (ClientSize.Width - s.Width) / 2;
        if (centered && s.Height < ClientSize.Height) y = (ClientSize.Height - s.Height) / 2;
        return new Point(x, y);
    }

    Point ToImage(Point p)
    {
        Point o = Origin();
        return new Point((int)Math.Floor((p.X - o.X) / zoom), (int)Math.Floor((p.Y - o.Y) / zoom));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (image?.Bitmap == null) return;
        Point o = Origin();
        Rectangle shown = Rectangle.Intersect(new Rectangle(o, AutoScrollMinSize), e.ClipRectangle);
        if (shown.Width > 0 && shown.Height > 0)
        {
            // Only the part of the page inside the area to repaint is drawn.
            var source = new RectangleF((float)((shown.X - o.X) / zoom), (float)((shown.Y - o.Y) / zoom), (float)(shown.Width / zoom), (float)(shown.Height / zoom));
            e.Graphics.InterpolationMode = zoom > 1 ? InterpolationMode.NearestNeighbor : InterpolationMode.HighQualityBilinear;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            e.Graphics.DrawImage(image.Bitmap, shown, source, GraphicsUnit.Pixel);
        }
        if (selection != null)
        {
            Rectangle b = selection.Bounds;
            var r = new Rectangle(o.X + (int)(b.X * zoom), o.Y + (int)(b.Y * zoom), (int)(b.Width * zoom), (int)(b.Height * zoom));
            using (var pen = new Pen(Color.Blue) { DashStyle = DashStyle.Dash })
                e.Graphics.DrawRectangle(pen, r);
        }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        Focus();
        if (e.Button == MouseButtons.Left && image != null)
        {
            dragging = true;
            dragStart = e.Location;
            scrollStart = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            if (MouseTool == MouseToolType.Selection) Selection = null;
        }
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        // The selection is updated before the MouseMove event, so handlers see the new size.
        if (dragging && image != null)
        {
            if (MouseTool == MouseToolType.Pan)
                AutoScrollPosition = new Point(scrollStart.X - (e.X - dragStart.X), scrollStart.Y - (e.Y - dragStart.Y));
            else
            {
                Point a = ToImage(dragStart), b = ToImage(e.Location);
                var r = Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
                r.Intersect(new Rectangle(0, 0, image.Width, image.Height));
                selection = r.Width > 0 && r.Height > 0 ? new ImageSelection(r) : null;
            }
            Invalidate();
        }
        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        dragging = false;
        base.OnMouseUp(e);
    }
}
