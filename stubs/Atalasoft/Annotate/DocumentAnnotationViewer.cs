// Stand-in for the imaging SDK's document viewer: written from the program's calls. A plain
// UserControl whose two direct children are the thumbnail strip (left) and the page view (the rest).
// It holds the document's pages, shows the selected one, applies image commands to it with an undo
// stack, and reads and writes whole documents through the codecs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.WinControls;

namespace Atalasoft.Annotate.UI;

/// <summary>The page view inside the document viewer; it accepts dropped files.</summary>
public class AnnotateViewer : ImageControl
{
    public AnnotateViewer() { AllowDrop = true; }
}

public static class AnnotationCursors
{
    /// <summary>Kept as set.</summary>
    public static Cursor DefaultCursor { get; set; } = Cursors.Default;
}

public class DocumentAnnotationViewer : UserControl
{
    readonly AnnotateViewer view = new AnnotateViewer { Dock = DockStyle.Fill };
    readonly ThumbnailView thumbs = new ThumbnailView { Dock = DockStyle.Left, Width = 140 };
    readonly List<(ThumbnailItem Item, AtalaImage Before)> undo = new List<(ThumbnailItem, AtalaImage)>();

    public DocumentAnnotationViewer()
    {
        Controls.Add(view);     // added first, so it fills what the strip leaves
        Controls.Add(thumbs);
        Size = new Size(400, 300);
        thumbs.SelectionChanged += (s, e) =>
        {
            view.Image = thumbs.SelectedIndex < 0 ? null : thumbs.List[thumbs.SelectedIndex].Image;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        };
    }

    /// <summary>Raised when the page shown changes (also to none).</summary>
    public event EventHandler SelectedIndexChanged;

    public AnnotateViewer ImageControl => view;

    public ThumbnailView ThumbnailControl => thumbs;

    public int UndoCount => undo.Count;

    /// <summary>Appends a page. The two texts are accepted for the callers and not used.</summary>
    public void Add(AtalaImage image, string caption, string annotationFile) => Insert(-1, new[] { image });

    /// <summary>Inserts every page of a file at index (-1 appends).</summary>
    public void Add(string fileName, int index, string caption, string annotationFile) =>
        Insert(index, RegisteredDecoders.ReadAll(fileName));

    /// <summary>Replaces the document with the file's pages and shows the first.</summary>
    public void Open(string fileName)
    {
        List<AtalaImage> pages = RegisteredDecoders.ReadAll(fileName);
        Clear();
        Insert(0, pages);
    }

    public void Save(string fileName, ImageEncoder encoder)
    {
        if (encoder == null) throw new ArgumentNullException(nameof(encoder));
        if (thumbs.List.Count == 0) throw new InvalidOperationException("The document has no pages to save.");
        encoder.Write(fileName, thumbs.List.Select(i => i.Image).ToList());
    }

    public void Clear()
    {
        thumbs.SelectedIndex = -1;
        foreach (ThumbnailItem item in thumbs.List) item.Image.Dispose();
        foreach (var step in undo) step.Before.Dispose();
        undo.Clear();
        thumbs.List.Clear();
        thumbs.ListChanged();
    }

    /// <summary>Deselects every page; none is shown until one is selected again.</summary>
    public void ClearSelection() => thumbs.SelectedIndex = -1;

    public void RemoveAt(int index)
    {
        ThumbnailItem item = thumbs.List[index];
        // The page shown gives its place to the next page, or to the one before when it was the last.
        if (item.Selected) thumbs.SelectedIndex = index + 1 < thumbs.List.Count ? index + 1 : index - 1;
        thumbs.List.RemoveAt(index);
        thumbs.ListChanged();
        foreach (var step in undo.Where(s => s.Item == item)) step.Before.Dispose();
        undo.RemoveAll(s => s.Item == item);
        item.Image.Dispose();
    }

    public void RemoveSelected()
    {
        if (thumbs.SelectedIndex >= 0) RemoveAt(thumbs.SelectedIndex);
    }

    /// <summary>Applies a command to the page shown and puts the result in its place; Undo brings the old page back.</summary>
    public void ApplyCommand(ImageCommand command)
    {
        if (thumbs.SelectedIndex < 0) throw new InvalidOperationException("No page is shown.");
        ThumbnailItem item = thumbs.List[thumbs.SelectedIndex];
        AtalaImage result = command.Apply(item.Image).Image;
        undo.Add((item, item.Image));
        item.Image = result;
        view.Show(result);
    }

    public void Undo()
    {
        if (undo.Count == 0) return;
        var step = undo[undo.Count - 1];
        undo.RemoveAt(undo.Count - 1);
        step.Item.Image.Dispose();
        step.Item.Image = step.Before;
        int index = thumbs.List.IndexOf(step.Item);
        if (index == thumbs.SelectedIndex) view.Show(step.Before);
        else thumbs.SelectedIndex = index;
    }

    public void SetZoomMode(AutoZoomMode mode) => view.AutoZoom = mode;

    /// <summary>The viewer's context menu also serves its two parts while they have none of their own.</summary>
    protected override void OnContextMenuStripChanged(EventArgs e)
    {
        base.OnContextMenuStripChanged(e);
        if (view.ContextMenuStrip == null) view.ContextMenuStrip = ContextMenuStrip;
        if (thumbs.ContextMenuStrip == null) thumbs.ContextMenuStrip = ContextMenuStrip;
    }

    void Insert(int index, IList<AtalaImage> pages)
    {
        if (index < 0 || index > thumbs.List.Count) index = thumbs.List.Count;
        thumbs.List.InsertRange(index, pages.Select(p => new ThumbnailItem(thumbs, p)));
        thumbs.ListChanged();
        // With no page shown, the first new one is; otherwise the page shown stays.
        if (thumbs.SelectedIndex < 0 && pages.Count > 0) thumbs.SelectedIndex = index;
    }
}
