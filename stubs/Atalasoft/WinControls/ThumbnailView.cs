// Stand-in for the imaging SDK's thumbnail strip: written from the program's calls. A vertical list
// of small pictures of the document's pages; clicking one, or setting an item's Selected, makes it
// the page shown.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Atalasoft.Imaging.WinControls;

/// <summary>
/// Shows the document's pages as a vertical scrolling list of 150-pixel cells, each holding a
/// scaled picture and the page's 1-based number. Thumbnails are made only when a cell is painted
/// and are kept in each item until the view is resized or that item's image changes. The selected
/// item is the view's current one. Setting SelectedIndex, by a click or through an item's Selected,
/// scrolls that cell into view, repaints and raises SelectionChanged, even when the same item is
/// chosen again. After List changes, ListChanged must be called so the scroll range matches the
/// item count.
/// </summary>
public class ThumbnailItem
{
    readonly ThumbnailView owner;
    AtalaImage image;

    internal ThumbnailItem(ThumbnailView owner, AtalaImage image) { this.owner = owner; this.image = image; }

    internal AtalaImage Image
    {
        get => image;
        set { image = value; Thumb?.Dispose(); Thumb = null; owner.Invalidate(); }
    }

    internal Bitmap Thumb { get; set; }

    public bool Selected
    {
        get => owner.Current == this;
        set
        {
            if (value) owner.SelectedIndex = owner.List.IndexOf(this);
            else if (Selected) owner.SelectedIndex = -1;
        }
    }
}

public class ThumbnailView : ScrollableControl
{
    const int CellHeight = 150, Pad = 8;
    ThumbnailItem current;

    internal readonly List<ThumbnailItem> List = new List<ThumbnailItem>();

    public ThumbnailView()
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        AutoScroll = true;
        BackColor = SystemColors.Window;
    }

    public ReadOnlyCollection<ThumbnailItem> Items => List.AsReadOnly();

    public ReadOnlyCollection<ThumbnailItem> SelectedItems => List.Where(i => i.Selected).ToList().AsReadOnly();

    /// <summary>Raised when another page (or none) becomes the selected one.</summary>
    internal event EventHandler SelectionChanged;

    internal ThumbnailItem Current => current;

    internal int SelectedIndex
    {
        get => current == null ? -1 : List.IndexOf(current);
        set
        {
            if (value < -1 || value >= List.Count) throw new ArgumentOutOfRangeException(nameof(value));
            ThumbnailItem item = value < 0 ? null : List[value];
            // Selecting the page already shown raises the change again, as a new choice.
            if (item == null && current == null) return;
            current = item;
            if (value >= 0)
            {
                // Scrolls the selected thumbnail into view.
                int top = value * CellHeight + AutoScrollPosition.Y;
                if (top < 0 || top + CellHeight > ClientSize.Height)
                    AutoScrollPosition = new Point(0, value * CellHeight);
            }
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Keeps the scroll range right after pages were added or removed.</summary>
    internal void ListChanged()
    {
        AutoScrollMinSize = new Size(0, List.Count * CellHeight);
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        int width = ClientSize.Width;
        int first = Math.Max(0, (e.ClipRectangle.Top - AutoScrollPosition.Y) / CellHeight);
        for (int i = first; i < List.Count; i++)
        {
            var cell = new Rectangle(0, i * CellHeight + AutoScrollPosition.Y, width, CellHeight);
            if (cell.Top > e.ClipRectangle.Bottom) break;
            if (List[i] == current) e.Graphics.FillRectangle(SystemBrushes.Highlight, cell);
            Bitmap thumb = List[i].Thumb ?? (List[i].Thumb = MakeThumb(List[i].Image, width - 2 * Pad, CellHeight - 3 * Pad - Font.Height));
            if (thumb != null)
            {
                var at = new Rectangle(cell.X + (width - thumb.Width) / 2, cell.Y + Pad, thumb.Width, thumb.Height);
                e.Graphics.DrawImage(thumb, at);
                e.Graphics.DrawRectangle(Pens.Gray, at);
            }
            TextRenderer.DrawText(e.Graphics, (i + 1).ToString(), Font,
                new Rectangle(cell.X, cell.Bottom - Pad - Font.Height, width, Font.Height),
                List[i] == current ? SystemColors.HighlightText : ForeColor, TextFormatFlags.HorizontalCenter);
        }
    }

    static Bitmap MakeThumb(AtalaImage image, int maxWidth, int maxHeight)
    {
        if (image?.Bitmap == null || maxWidth < 4 || maxHeight < 4) return null;
        double k = Math.Min(maxWidth / (double)image.Width, maxHeight / (double)image.Height);
        var thumb = new Bitmap(Math.Max(1, (int)(image.Width * k)), Math.Max(1, (int)(image.Height * k)));
        using (Graphics g = Graphics.FromImage(thumb))
        {
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.DrawImage(image.Bitmap, 0, 0, thumb.Width, thumb.Height);
        }
        return thumb;
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        foreach (ThumbnailItem item in List) { item.Thumb?.Dispose(); item.Thumb = null; }
    }

    protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); Invalidate(); }

    protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); Invalidate(); }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        Focus();
        int index = (e.Y - AutoScrollPosition.Y) / CellHeight;
        if (e.Y >= 0 && index < List.Count) SelectedIndex = index;
        base.OnMouseDown(e);
    }
}
