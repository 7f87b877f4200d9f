/*
 * Drives frmDigitalizacao end to end through its own private handlers, called by reflection, over
 * image files drawn on the fly in the session's files folder. Each test opens a fresh form with
 * Abre and reads its controls and fields by name through short accessors. It then checks the file
 * list, the page viewer, its labels and the files on disk. Folha and Documento draw pages, and
 * Tiff writes them into one multi-page file. Paginas, PaginasDoVisualizador and Assinatura reduce
 * files and pages to strings that the asserts compare.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using _WELNOZO_Capture;
using Atalasoft.Annotate.UI;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Transforms;
using Atalasoft.Imaging.WinControls;
using Xunit;
using PF = Atalasoft.Imaging.PixelFormat;

namespace WELNOZOCapture.Tests
{
    /// <summary>The file list, the viewer, save / discard / split and the treatments, through the form's own handlers; then their rules.</summary>
    public class ArquivosImagemTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the caller's culture
        /// from before the switch to pt-BR; Dispose writes it back.
        /// </summary>
        readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
        readonly string pasta;
        frmDigitalizacao f;

        public ArquivosImagemTests()
        {
            // The labels format cm in the user's culture (pt-BR, as the start command sets).
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // Sessao runs before global.gsDirArquivos is read, and the tests treat that folder as
            // the one the form lists. It is created so the first test file can be written even
            // when the folder is new.
            Apoio.Sessao();
            pasta = global.gsDirArquivos;
            Directory.CreateDirectory(pasta);
        }

        public void Dispose()
        {
            // f stays null in any test that never builds a form, hence the null-conditional calls.
            // Close comes first so the form's closing events run before it is disposed.
            f?.Close();
            f?.Dispose();
            Thread.CurrentThread.CurrentCulture = cultura;
        }

        // ---- the form and its parts ----

        void Abre()
        {
            // Every test that needs the form calls this first; the accessors below always read the
            // current f.
            f = new frmDigitalizacao();
            f.Show();
            Apoio.Espera(300);
        }

        /// <summary>
        /// These are properties, so each use looks the control up again and sees the form's present
        /// viewer, list and fields.
        /// </summary>
        DocumentAnnotationViewer V => Apoio.Campo<DocumentAnnotationViewer>(f, "imgView");
        ListView Lista => Apoio.Campo<ListView>(f, "lvArquivos");
        string Rotulo(string nome) => Apoio.Campo<Label>(f, nome).Text;
        /// <summary>
        /// The name of the file the form holds as open; the tests expect "" once nothing is open.
        /// </summary>
        string Atual => Apoio.Campo<string>(f, "gsNomeArquivoAtual");
        List<string> Listados => Lista.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
        /// <summary>
        /// Selecting a thumbnail makes the viewer show that page, so this returns page i's image.
        /// It also moves the page-dependent labels to that page, and several tests call it for that
        /// side effect alone.
        /// </summary>
        AtalaImage Pagina(int i) { V.ThumbnailControl.Items[i].Selected = true; return V.ImageControl.Image; }

        /// <summary>
        /// The method is looked up on Control, but Invoke dispatches virtually, so ListView's or
        /// ImageControl's override runs and raises the event the designer wired. NonPublic is
        /// needed because the On* methods are protected.
        /// </summary>
        static void Protegido(Control c, string metodo, EventArgs e) =>
            typeof(Control).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });

        /// <summary>A click on the button, through the handler the designer attached.</summary>
        void Clica(string botao) => Protegido(Apoio.Campo<Button>(f, botao), "OnClick", EventArgs.Empty);

        /// <summary>Selects a file in the list and clicks it, as a user does.</summary>
        void Abrir(string nome)
        {
            // First throws when no item has exactly this text, so a missing file fails the test at
            // once.
            Lista.Items.Cast<ListViewItem>().First(i => i.Text == nome).Selected = true;
            Protegido(Lista, "OnClick", EventArgs.Empty);
        }

        /// <summary>Drags the mouse over the page view, from the top-left corner of the page at the zoom given.</summary>
        void Arrasta(Point de, Point ate, double zoom = 1)
        {
            ImageControl ic = V.ImageControl;
            // Fixed zoom, no centering and scroll at the origin make a control point equal to the
            // page point times the zoom. At zoom 1, a drag from (10,10) to (110,70) is the page
            // rectangle 10,10,100,60.
            ic.AutoZoom = AutoZoomMode.None;
            ic.Centered = false;
            ic.Zoom = zoom;
            ic.AutoScrollPosition = Point.Empty;
            // Down, one move, up: the mouse tool sees a single drag from de to ate, with the left
            // button held during the move.
            Protegido(ic, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, de.X, de.Y, 0));
            Protegido(ic, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, ate.X, ate.Y, 0));
            Protegido(ic, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, ate.X, ate.Y, 0));
        }

        /// <summary>The viewer's right-click item "Criar novo arquivo com esta página".</summary>
        void NovoArquivo() => Apoio.Campo<ToolStripMenuItem>(f, "mnuCriarNovoArquivoComEstaPágina").PerformClick();

        /// <summary>
        /// A FileDrop data object carrying the paths, with every effect allowed, for the form's
        /// DragDrop handlers.
        /// </summary>
        static DragEventArgs Soltar(params string[] arquivos) =>
            new DragEventArgs(new DataObject(DataFormats.FileDrop, arquivos), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);

        /// <summary>Answers an InputBoxDialog with the text given, or cancels it when null.</summary>
        static Func<Form, bool> Responde(string texto) => form =>
        {
            // For any other form this returns false and does nothing.
            if (!(form is InputBoxDialog caixa)) return false;
            // Null cancels. Any other text is set as DefaultValue and the OK handler is then
            // called directly.
            if (texto == null) caixa.DialogResult = DialogResult.Cancel;
            else { caixa.DefaultValue = texto; Apoio.Chama(caixa, "btnOK_Click", caixa, EventArgs.Empty); }
            return true;
        };

        // ---- pages and files ----

        /// <summary>A 200 dpi page with a blue bar and a red disc (or blank, with some scanner specks), in the pixel format given.</summary>
        static AtalaImage Folha(int w, int h, PF formato = PF.Pixel24bppBgr, bool branca = false, int pontos = 0)
        {
            // The page is drawn with GDI+ and then handed to the imaging library. SetResolution
            // comes before FromBitmap so the page carries 200 dpi, which the cm labels are
            // computed from.
            using (var b = new Bitmap(w, h))
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                if (!branca)
                {
                    // The shapes scale with the size. For 400x300 the bar covers x 50..350 and y
                    // 100..150, and the disc starts at 100,200 with size 80x60, so every non-blank
                    // page has dark and coloured ink.
                    g.FillRectangle(Brushes.DarkBlue, w / 8, h / 3, w * 3 / 4, h / 6);
                    g.FillEllipse(Brushes.Red, w / 4, h * 2 / 3, w / 5, h / 5);
                }
                // Speck i sits at (60+90i, 50+40i), 3x3 pixels: three specks land at (60,50),
                // (150,90) and (240,130), all inside a 320x200 page.
                for (int i = 0; i < pontos; i++) g.FillRectangle(Brushes.Black, 60 + 90 * i, 50 + 40 * i, 3, 3);
                b.SetResolution(200, 200);
                AtalaImage img = AtalaImage.FromBitmap(b);
                // The asserts show Pixel24bppBgr for pages left unconverted, so only the other
                // formats go through ChangePixelFormatCommand. 8bpp gives the grey page and 1bpp
                // the black-and-white one.
                return formato == PF.Pixel24bppBgr ? img : new ChangePixelFormatCommand { NewPixelFormat = formato }.Apply(img).Image;
            }
        }

        /// <summary>A scanned-looking page on which every treatment has work: yellowed sheet, scanner
        /// border, punch hole, text rows, horizontal and vertical rules, a speck, white right margin.</summary>
        static AtalaImage Documento()
        {
            using (var b = new Bitmap(800, 1000))
            using (var g = Graphics.FromImage(b))
            {
                // Coordinates on the 800x1000 sheet: the border is the 12-pixel band at x 0 and
                // the hole is the 50x50 circle at 50,100. The text rows are six 450x12 bars every
                // 30 px from y 200. The rules are the 500x3 bar at y 420 and the 3x400 bar at x
                // 700, and the speck is the 2x2 square at 400,700.
                g.Clear(Color.FromArgb(225, 205, 150));
                g.FillRectangle(Brushes.Black, 0, 0, 12, 1000);
                g.FillEllipse(Brushes.Black, 50, 100, 50, 50);
                for (int y = 200; y < 380; y += 30) g.FillRectangle(Brushes.DarkBlue, 150, y, 450, 12);
                g.FillRectangle(Brushes.Black, 150, 420, 500, 3);
                g.FillRectangle(Brushes.Black, 700, 450, 3, 400);
                g.FillRectangle(Brushes.Black, 400, 700, 2, 2);
                // A red block, so colour treatments and the grey conversion change visible pixels.
                g.FillRectangle(Brushes.Red, 150, 600, 200, 80);
                b.SetResolution(200, 200);
                return AtalaImage.FromBitmap(b);
            }
        }

        /// <summary>Writes the pages as one multi-page TIFF in the files folder.</summary>
        string Tiff(string nome, params AtalaImage[] paginas)
        {
            // A throwaway viewer does the multi-page encoding: each page is added in order and
            // then saved once with TiffEncoder.
            using (var v = new DocumentAnnotationViewer())
            {
                foreach (AtalaImage p in paginas) v.Add(p, "", "");
                v.Save(pasta + nome, new TiffEncoder());
            }
            // Callers get the full path for Paginas, while the form lists only the name.
            return pasta + nome;
        }

        /// <summary>Each page of a file: "WxH format", in order.</summary>
        static List<string> Paginas(string caminho)
        {
            var lista = new List<string>();
            // Every frame is read in file order, and each one is disposed once its size and format
            // are taken.
            using (var s = new FileSystemImageSource(caminho, true))
                while (s.HasMoreImages())
                    using (AtalaImage i = s.AcquireNext()) lista.Add(i.Width + "x" + i.Height + " " + i.PixelFormat);
            return lista;
        }

        /// <summary>
        /// Selects each thumbnail in turn, so after this call the viewer shows the last page and
        /// the labels describe it.
        /// </summary>
        List<string> PaginasDoVisualizador() =>
            Enumerable.Range(0, V.ThumbnailControl.Items.Count).Select(i => { var p = Pagina(i); return p.Width + "x" + p.Height + " " + p.PixelFormat; }).ToList();

        /// <summary>Size, format and a hash of the pixels.</summary>
        static string Assinatura(AtalaImage img)
        {
            // The pixels go through a BMP encoding and an MD5 hash. The hash serves only to tell
            // an unchanged page from a changed one.
            using (Bitmap b = img.ToBitmap())
            using (var ms = new MemoryStream())
            using (var md5 = MD5.Create())
            {
                b.Save(ms, ImageFormat.Bmp);
                // Size and format lead the string, so a rotation or format change differs even
                // before the hash is compared.
                return b.Width + "x" + b.Height + img.PixelFormat + Convert.ToBase64String(md5.ComputeHash(ms.ToArray()));
            }
        }

        // ---- the jobs ----

        [Fact]
        public void ListaDeArquivos_AbreSoltaExcluiEGerencia()
        {
            // Three images with mixed-case extensions and one text file: only the images may be
            // listed and counted.
            Apoio.Imagem(pasta, "a.jpg");
            Apoio.Imagem(pasta, "b.png", 300, 200);
            Apoio.Imagem(pasta, "D.JPG");
            File.WriteAllText(pasta + "notas.txt", "não é imagem");
            Abre();
            // Ordinal sorting puts "D.JPG" before "a.jpg", because uppercase comes first. The
            // check therefore ignores the list's own order while still showing that the uppercase
            // extension is listed.
            Assert.Equal(new[] { "D.JPG", "a.jpg", "b.png" }, Listados.OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("3", Rotulo("lblQtdArquivos"));

            // A click opens the file in the viewer.
            Abrir("b.png");
            Assert.Equal("b.png", Atual);
            // A single image opens as one page, and its size label reads 300 x 200.
            Assert.Single(V.ThumbnailControl.Items);
            Assert.Equal("300 x 200", Rotulo("lblDimensoes"));

            // Dropping: a new file is copied in, a same-name one and a wrong type are reported.
            string fora = Path.Combine(Apoio.PastaBase, Guid.NewGuid().ToString("N"));
            // The sources are made in a fresh folder outside the files folder, and "mesma" has the
            // same name as the a.jpg already listed.
            string nova = Apoio.Imagem(fora, "nova.png"), mesma = Apoio.Imagem(fora, "a.jpg");
            File.WriteAllText(Path.Combine(fora, "x.txt"), "");
            using (var d = new Dialogos())
            {
                // The form's DragDrop handler gets all three paths at once. Only nova.png is
                // copied; the other two produce messages.
                Apoio.Chama(f, "lvArquivos_DragDrop", Lista, Soltar(nova, mesma, Path.Combine(fora, "x.txt")));
                Assert.Contains("a.jpg não foi adicionado pois já existe", d.Todas);
                Assert.Contains("x.txt", d.Todas);
            }
            Assert.True(File.Exists(pasta + "nova.png"));
            Assert.Contains("nova.png", Listados);
            // The count label follows the copy: 3 becomes 4.
            Assert.Equal("4", Rotulo("lblQtdArquivos"));

            // Del asks; No keeps the file, Yes deletes it and closes it in the viewer.
            using (var d = new Dialogos(null, DialogResult.No))
                Apoio.Chama(f, "lvArquivos_KeyDown", Lista, new KeyEventArgs(Keys.Delete));
            Assert.True(File.Exists(pasta + "b.png"));
            // b.png is still the item selected by the earlier click, so both Del presses act on
            // it: the first is answered No, and this one deletes it.
            using (var d = new Dialogos())
            {
                Apoio.Chama(f, "lvArquivos_KeyDown", Lista, new KeyEventArgs(Keys.Delete));
                Assert.Contains("Confirma a exclusão do arquivo selecionado?", d.Todas);
            }
            Assert.False(File.Exists(pasta + "b.png"));
            Assert.DoesNotContain("b.png", Listados);
            // Deleting the open file also empties the viewer and clears the current name.
            Assert.Empty(V.ThumbnailControl.Items);
            Assert.Equal("", Atual);

            // "Gerenciar arquivos": several files selected, none opened, buttons off.
            Apoio.Campo<CheckBox>(f, "cbGerenciarArquivos").Checked = true;
            // Checking the box switches the list to multi-select and turns Gravar off. A click
            // with two items selected then opens neither.
            Assert.True(Lista.MultiSelect);
            Assert.False(Apoio.Campo<Button>(f, "btnGravar").Enabled);
            Lista.Items[0].Selected = true;
            Lista.Items[1].Selected = true;
            Protegido(Lista, "OnClick", EventArgs.Empty);
            Assert.Equal(2, Lista.SelectedItems.Count);
            Assert.Empty(V.ThumbnailControl.Items);
            Apoio.Campo<CheckBox>(f, "cbGerenciarArquivos").Checked = false;
            // Once the box is unchecked, a single click opens a file again.
            Abrir("a.jpg");
            Assert.Equal("a.jpg", Atual);
            Assert.Single(V.ThumbnailControl.Items);
        }

        [Fact]
        public void Visualizador_MiniaturasRotulosZoomMoverSelecaoSoltarEExcluir()
        {
            // Three pages in three formats (24bpp, 8bpp grey and 1bpp), so each colour-mode label
            // can be checked.
            Tiff("tres.tif", Folha(400, 300), Folha(200, 100, PF.Pixel8bppGrayscale), Folha(300, 150, PF.Pixel1bppIndexed));
            Abre();
            Abrir("tres.tif");
            Assert.Equal(3, V.ThumbnailControl.Items.Count);
            Assert.Equal("3", Rotulo("lblQtdPaginas"));
            Assert.Equal("Colorido (24bppBgr)", Rotulo("lblModoCor"));
            Assert.Equal("400 x 300", Rotulo("lblDimensoes"));
            // Each cm figure is pixels over dpi times 2.54, in pt-BR format: 400/200 = 2 in = 5,08
            // cm and 300/200 = 1.5 in = 3,81 cm. Page 1 gives 200/200 and 100/200, shown as 2,54 x
            // 1,27.
            Assert.Equal("200 x 200 (5,08 x 3,81) cm", Rotulo("lblResolucao"));
            Pagina(1);
            Assert.Equal("Tons de Cinza (8bppGrayscale)", Rotulo("lblModoCor"));
            Assert.Equal("200 x 100", Rotulo("lblDimensoes"));
            Assert.Equal("200 x 200 (2,54 x 1,27) cm", Rotulo("lblResolucao"));
            Pagina(2);
            Assert.Equal("P & B (1bppIndexed)", Rotulo("lblModoCor"));
            // Back to page 0, so zoom and tools act on the 400x300 page.
            Pagina(0);

            ImageControl ic = V.ImageControl;
            Clica("btnFitWidth");
            Assert.Equal(AutoZoomMode.FitToWidth, ic.AutoZoom);
            // Zoom in and out step by 0.2 from whatever FitToWidth chose and turn auto-zoom off.
            // They are compared to six decimals to absorb floating error.
            double z = ic.Zoom;
            Clica("btnMaisZoom");
            Assert.Equal(AutoZoomMode.None, ic.AutoZoom);
            Assert.Equal(z + 0.2, ic.Zoom, 6);
            Clica("btnMenosZoom");
            Assert.Equal(z, ic.Zoom, 6);
            Clica("btnFitAll");
            Assert.Equal(AutoZoomMode.BestFit, ic.AutoZoom);

            // Mover: dragging moves the page under the mouse.
            Clica("btnPan");
            // The pan tool uses mnuViewer as its context menu, while the selection tool below uses
            // mnuViewerIndices.
            Assert.Equal(MouseToolType.Pan, ic.MouseTool);
            Assert.Same(Apoio.Campo<ContextMenuStrip>(f, "mnuViewer"), ic.ContextMenuStrip);
            // At zoom 4 the page is 1600 px wide, so it can scroll. Dragging 100 screen pixels to
            // the left scrolls 100 to the right, which AutoScrollPosition reports as -100, and
            // panning leaves no selection.
            Arrasta(new Point(300, 200), new Point(200, 200), 4);
            Assert.Equal(-100, ic.AutoScrollPosition.X);
            Assert.Null(ic.Selection);

            // Seleção: a rubber band, measured in the label in cm and pixels.
            Clica("btnSelecao");
            Assert.Equal(MouseToolType.Selection, ic.MouseTool);
            Assert.Same(Apoio.Campo<ContextMenuStrip>(f, "mnuViewerIndices"), ic.ContextMenuStrip);
            Arrasta(new Point(10, 10), new Point(110, 70));
            Assert.Equal(new Rectangle(10, 10, 100, 60), ic.Selection.Bounds);
            // 100 px / 200 dpi × 2.54 = 1,27 cm, and 60 px gives 0,762, shown as 0,76.
            Assert.Equal("1,27x0,76 (cm) | 100 x 60 (pixels)", Rotulo("lblSelecao"));

            // Files dropped on the viewer become pages at the end; other types are reported.
            string fora = Path.Combine(Apoio.PastaBase, Guid.NewGuid().ToString("N"));
            string extra = Apoio.Imagem(fora, "extra.png", 120, 80);
            File.WriteAllText(Path.Combine(fora, "leia.txt"), "");
            using (var d = new Dialogos())
            {
                // The viewer's DragDrop handler appends the 120x80 image as the fourth page; the
                // text file is only named in a message.
                Apoio.Chama(f, "imgView_DragDrop", ic, Soltar(extra, Path.Combine(fora, "leia.txt")));
                Assert.Contains("leia.txt", d.Todas);
            }
            Assert.Equal(4, V.ThumbnailControl.Items.Count);
            Assert.Equal("120x80 Pixel24bppBgr", PaginasDoVisualizador()[3]);

            // Del on a selected thumbnail removes that page after the confirmation.
            Pagina(1);
            // Page 1, the 200x100 grey page, is the one selected, so Del removes it and the later
            // pages move up one place.
            using (var d = new Dialogos())
                Apoio.Chama(f, "imgView_KeyDown", V.ThumbnailControl, new KeyEventArgs(Keys.Delete));
            Assert.Equal("3", Rotulo("lblQtdPaginas"));
            Assert.Equal(new[] { "400x300 Pixel24bppBgr", "300x150 Pixel1bppIndexed", "120x80 Pixel24bppBgr" }, PaginasDoVisualizador());
        }

        [Fact]
        public void GravaDescartaECriaArquivoComAPagina()
        {
            string doc = Tiff("x.tif", Folha(400, 300), Folha(200, 100, PF.Pixel8bppGrayscale));
            Abre();
            Abrir("x.tif");
            // Rotating the first page turns 400x300 into 300x400. Gravar writes that back to x.tif
            // and leaves the grey page as it was.
            Clica("btnRotacionarDireita");
            using (var d = new Dialogos())
            {
                Clica("btnGravar");
                Assert.Contains("Arquivo gravado.", d.Todas);
            }
            Assert.Equal(new[] { "300x400 Pixel24bppBgr", "200x100 Pixel8bppGrayscale" }, Paginas(doc));

            // Descartar closes the document without saving it.
            Clica("btnRotacionarDireita");
            // The second rotation is never saved. After Descartar, the file still holds only the
            // first rotation and the list has no selection.
            Clica("btnDescartar");
            Assert.Empty(V.ThumbnailControl.Items);
            Assert.Equal("", Atual);
            Assert.Equal("0", Rotulo("lblQtdPaginas"));
            Assert.Empty(Lista.SelectedItems);
            Assert.Equal(new[] { "300x400 Pixel24bppBgr", "200x100 Pixel8bppGrayscale" }, Paginas(doc));

            // "Criar novo arquivo com esta página": the page shown goes to the next sequential name.
            Abrir("x.tif");
            // The page shown is the 200x100 grey one. Each call takes the next name after x.tif:
            // x-0001.tif, then x-0002.tif because the first now exists. The open document keeps
            // both of its pages.
            Pagina(1);
            NovoArquivo();
            NovoArquivo();
            Assert.Equal(new[] { "200x100 Pixel8bppGrayscale" }, Paginas(pasta + "x-0001.tif"));
            Assert.Equal(new[] { "200x100 Pixel8bppGrayscale" }, Paginas(pasta + "x-0002.tif"));
            // The new files are listed after x.tif in the order they were made.
            Assert.Equal(new[] { "x.tif", "x-0001.tif", "x-0002.tif" }, Listados);
            Assert.Equal(2, V.ThumbnailControl.Items.Count);
        }

        [Fact]
        public void CadaTratamentoNumaPaginaComDesfazer_ETodasAsPaginas()
        {
            // RotateCommand(3) tilts the page, which gives btnAlinhar something to straighten.
            // That is why Alinhar works on page 1 and every other button on page 0.
            AtalaImage torta = new RotateCommand(3).Apply(Documento()).Image;
            Tiff("scan.tif", Documento(), torta, Folha(300, 200, PF.Pixel1bppIndexed));
            Abre();
            Abrir("scan.tif");
            var botoes = new[] { "btnRotacionarDireita", "btnConverterGray", "btnConverterPB", "btnRemoverRuidos", "btnAlinhar",
                "btnClarearTexto", "btnEscurecerTexto", "btnApagarBordasBrancas", "btnApagarBordasPretas", "btnRemoverFuros",
                "btnCorrecaoContraste", "btnCorrecaoCores", "btnCorrecaoNiveis", "btnRemoverLinhasHorizontais", "btnRemoverLinhasVerticais" };
            using (var d = new Dialogos())
            {
                foreach (string botao in botoes)
                {
                    // For each button: take a signature, count the undo steps and click. Expect
                    // exactly one more step and a changed page, then Undo must bring back the
                    // identical signature.
                    AtalaImage pagina = Pagina(botao == "btnAlinhar" ? 1 : 0);
                    string antes = Assinatura(pagina);
                    int passos = V.UndoCount;
                    Clica(botao);
                    Assert.True(passos + 1 == V.UndoCount, botao + " left no undo step");
                    Assert.True(antes != Assinatura(V.ImageControl.Image), botao + " did not change the page");
                    Clica("btnUndo");
                    Assert.True(antes == Assinatura(V.ImageControl.Image), botao + " was not undone");
                }
                // Recortar keeps the selected area.
                Pagina(0);
                Clica("btnSelecao");
                // With the selection tool at zoom 1 this selects 300x200 starting at 100,150.
                // Recortar keeps that area, and Undo restores the 800-wide page.
                Arrasta(new Point(100, 150), new Point(400, 350));
                Clica("btnRecortar");
                Assert.Equal("300x200", V.ImageControl.Image.Width + "x" + V.ImageControl.Image.Height);
                Clica("btnUndo");
                Assert.Equal(800, V.ImageControl.Image.Width);
                // Mensagens has collected nothing during the treatments and the crop.
                Assert.Empty(d.Mensagens);

                // A page already black and white cannot be made black and white.
                Pagina(2);
                // Folha made page 2 at 1bpp, so the conversion to black and white is refused with
                // a message.
                Clica("btnConverterPB");
                Assert.Contains("Comando não suportado neste tipo de imagem.", d.Todas);
            }

            // "Todas as páginas" asks first; No leaves every page as it was.
            Apoio.Campo<CheckBox>(f, "cbTodasPaginas").Checked = true;
            // The sizes and formats of every page before the batch, to compare with afterwards.
            List<string> antesTodas = PaginasDoVisualizador();
            using (var d = new Dialogos(null, DialogResult.No))
            {
                Clica("btnConverterGray");
                Assert.Contains("Confirma o processamento de todas as imagens?", d.Todas);
            }
            Assert.Equal(antesTodas, PaginasDoVisualizador());
            using (var d = new Dialogos())
                Clica("btnConverterGray");
            // Answered Yes, every page becomes 8bpp grey and keeps its size.
            Assert.Equal(antesTodas.Select(p => p.Split(' ')[0] + " Pixel8bppGrayscale"), PaginasDoVisualizador());
            // The batch over all pages leaves the viewer with no undo steps.
            Assert.Equal(0, V.UndoCount);
        }

        // ---- the rules ----

        [Fact]
        public void GravaArquivoAtual_CriaNovoOuSubstituiPeloTemporario()
        {
            Abre();
            // A page added straight to the viewer has no file yet. Saving with false names it from
            // 8 and 6 digits plus -0001, writes it, lists it and selects it.
            V.Add(Folha(400, 300), "", "");
            Apoio.Chama(f, "prGravaArquivoAtual", false);
            string nome = Atual;
            Assert.Matches(@"^\d{8}-\d{6}-0001\.tif$", nome);
            Assert.Equal(new[] { "400x300 Pixel24bppBgr" }, Paginas(pasta + nome));
            Assert.Equal(new[] { nome }, Listados);
            Assert.True(Lista.Items[0].Selected);
            Assert.Single(V.ThumbnailControl.Items);

            // The same name again: written to the temp folder, then moved over the old file.
            Clica("btnRotacionarDireita");
            using (var d = new Dialogos())
            {
                // With true the same name is saved again. The file then holds the rotated page,
                // the list still has one entry, and nothing stays in the temp folder.
                Apoio.Chama(f, "prGravaArquivoAtual", true);
                Assert.Equal("Arquivo gravado.", d.Todas);
            }
            Assert.Equal(nome, Atual);
            Assert.Equal(new[] { "300x400 Pixel24bppBgr" }, Paginas(pasta + nome));
            Assert.Equal(new[] { nome }, Listados);
            Assert.Empty(Directory.GetFiles(global.gsDirTemp));
        }

        [Fact]
        public void ExtensaoPermitida_SoAsMinusculasSemPonto()
        {
            // A form that is only constructed is enough for this check, and assigning f lets
            // Dispose clean it up.
            f = new frmDigitalizacao();
            // Only lowercase extensions without a dot pass. Uppercase, a leading dot, other types
            // and the empty string are all refused.
            foreach (string e in new[] { "pdf", "jpg", "jpeg", "png", "tif", "tiff", "bmp", "gif" })
                Assert.True((bool)Apoio.Chama(f, "fbExtensaoPermitida", e), e);
            foreach (string e in new[] { "PDF", "Tif", ".pdf", "txt", "wmf", "" })
                Assert.False((bool)Apoio.Chama(f, "fbExtensaoPermitida", e), e);
        }

        [Fact]
        public void ProcessaMultiplas_GiraTodasMantendoQuantidadeEOrdem()
        {
            Tiff("tres.tif", Folha(400, 300), Folha(200, 100, PF.Pixel8bppGrayscale), Folha(300, 150, PF.Pixel1bppIndexed));
            Abre();
            Abrir("tres.tif");
            // A click queued while the pages are rebuilt runs only once the viewer is whole again.
            var pbar = Apoio.Campo<ProgressBar>(f, "pbar");
            int paginasNoClique = -1;
            // When the progress bar appears, a read of the thumbnail count is queued with
            // BeginInvoke. That read waits for the message loop, so seeing 3 there shows the
            // viewer held all pages again before queued input ran.
            pbar.VisibleChanged += (s, e) => { if (pbar.Visible) f.BeginInvoke(new Action(() => paginasNoClique = V.ThumbnailControl.Items.Count)); };
            using (var d = new Dialogos())
                Apoio.Chama(f, "prProcessaMultiplas", solveNor.util.Comando.Rotacionar, 90, BinarizeMethod.Estimate);
            Apoio.Espera(500, () => paginasNoClique >= 0);
            Assert.Equal(3, paginasNoClique);
            // A 90-degree turn swaps width and height on every page, and each page keeps its own
            // format and position.
            Assert.Equal(new[] { "300x400 Pixel24bppBgr", "100x200 Pixel8bppGrayscale", "150x300 Pixel1bppIndexed" }, PaginasDoVisualizador());
            Assert.Empty(Directory.GetFiles(global.gsDirTemp));
        }

        [Fact]
        public void NovoArquivoDaPagina_PedeONomeQuandoASequenciaAcaba()
        {
            // The sequential name stops at 9999, and scan9999.tif already exists, so from scan9998
            // no free name follows and the form asks for one.
            Tiff("scan9998.tif", Folha(400, 300));
            Tiff("scan9999.tif", Folha(200, 100));
            Abre();
            Abrir("scan9998.tif");
            // scan9999 exists and the counter stops there: the name is asked.
            using (var d = new Dialogos(Responde("capa")))
                NovoArquivo();
            // Answering "capa" writes the page shown to capa.tif and lists it.
            Assert.Equal(new[] { "400x300 Pixel24bppBgr" }, Paginas(pasta + "capa.tif"));
            Assert.Contains("capa.tif", Listados);

            int arquivos = Directory.GetFiles(pasta).Length;
            using (var d = new Dialogos(Responde(null)))
                NovoArquivo();
            // Cancelling writes nothing, and neither does answering a name already taken, which
            // only shows the message.
            Assert.Equal(arquivos, Directory.GetFiles(pasta).Length);

            using (var d = new Dialogos(Responde("scan9998")))
            {
                NovoArquivo();
                Assert.Equal("Já existe um arquivo com este nome.", d.Todas);
            }
            Assert.Equal(arquivos, Directory.GetFiles(pasta).Length);
        }

        [Fact]
        public void PaginasEmBranco_RemoveExatamenteAsBrancas()
        {
            // A blank sheet with scanner specks is blank too.
            Tiff("lote.tif", Folha(300, 200), Folha(310, 200, branca: true), Folha(340, 200, PF.Pixel8bppGrayscale),
                Folha(320, 200, PF.Pixel1bppIndexed, true, 3), Folha(360, 200));
            // Five pages: colour content, a colour blank, grey content, a 1bpp blank with three
            // specks, and colour content. Exactly the two blanks must go.
            Abre();
            Abrir("lote.tif");
            using (var d = new Dialogos())
            {
                Clica("btnRemoverPaginasBranco");
                Assert.Contains("Removida(s) 2 página(s)", d.Todas);
            }
            Assert.Equal(new[] { "300x200 Pixel24bppBgr", "340x200 Pixel8bppGrayscale", "360x200 Pixel24bppBgr" }, PaginasDoVisualizador());
            Assert.Equal("3", Rotulo("lblQtdPaginas"));
            using (var d = new Dialogos())
            {
                // A second pass finds nothing to remove, and the page count stays at 3.
                Clica("btnRemoverPaginasBranco");
                Assert.Contains("Nenhuma página em branco", d.Todas);
            }
            Assert.Equal(3, V.ThumbnailControl.Items.Count);
        }
    }
}
