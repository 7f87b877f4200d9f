/*
 * Runs the form's scan, photo and OCR paths against folders named by the WELNOZO_SCANNERS and
 * WELNOZO_WEBCAM environment variables. Each dialog is answered by a function given to Dialogos,
 * which picks the choices and posts the button click with BeginInvoke. Digitaliza starts a scan
 * and waits for the Digitalizar button to come back on. The variables and the saved settings are
 * put back in finally blocks, so later tests start from the same state.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _WELNOZO_Capture;
using Atalasoft.Annotate.UI;
using Xunit;

namespace WELNOZOCapture.Tests
{
    /// <summary>Scan, webcam photo and OCR into an index field.</summary>
    public class CapturaTests
    {
        /// <summary>
        /// Looked up again on each call, so it follows whichever form is passed.
        /// </summary>
        static DocumentAnnotationViewer Viewer(frmDigitalizacao f) => Apoio.Campo<DocumentAnnotationViewer>(f, "imgView");

        static Atalasoft.Imaging.AtalaImage Pagina(frmDigitalizacao f, int i)
        {
            // Selecting the thumbnail makes that page the one in ImageControl.
            Viewer(f).ThumbnailControl.Items[i].Selected = true;
            return Viewer(f).ImageControl.Image;
        }

        /// <summary>Runs the test body over a scanner folder (3 sheets at 200 dpi, the second blank) with the settings kept and put back.</summary>
        static void ComScanner(Action<frmDigitalizacao> corpo)
        {
            // The six settings the dialog may change are kept here and written back, then saved,
            // in the finally block.
            var s = _WELNOZO_Capture.Properties.Settings.Default;
            var antes = new object[] { s.myScanner, s.myModoCor, s.myResolucao, s.myDuplex, s.myPaginas, s.myRemoveBlankPages };
            string envAntes = Environment.GetEnvironmentVariable("WELNOZO_SCANNERS");
            // The root holds a folder per scanner name. "Scanner Teste" gets three sheets: p1
            // 400x300, a blank p2, and p3 300x400.
            string raiz = Path.Combine(Apoio.Sessao(), "scanners");
            string pasta = Path.Combine(raiz, "Scanner Teste");
            Folha(pasta, "p1", 400, 300);
            Folha(pasta, "p2", 400, 300, true);
            Folha(pasta, "p3", 300, 400);
            Environment.SetEnvironmentVariable("WELNOZO_SCANNERS", raiz);
            // With myScanner empty, the refusal test can tell whether a choice was stored.
            s.myScanner = "";
            var f = new frmDigitalizacao();
            try
            {
                f.Show();
                Apoio.Espera(300);
                corpo(f);
            }
            finally
            {
                f.Close();
                f.Dispose();
                Environment.SetEnvironmentVariable("WELNOZO_SCANNERS", envAntes);
                s.myScanner = (string)antes[0]; s.myModoCor = (string)antes[1]; s.myResolucao = (string)antes[2];
                s.myDuplex = (string)antes[3]; s.myPaginas = (string)antes[4]; s.myRemoveBlankPages = (bool)antes[5];
                s.Save();
            }
        }

        /// <summary>A sheet as a 200 dpi TIFF (libgdiplus keeps no resolution in PNG or JPEG).</summary>
        static void Folha(string pasta, string nome, int largura, int altura, bool branca = false)
        {
            // The image from Apoio.Imagem is reloaded to set 200 dpi and written as a TIFF. The
            // PNG is then deleted, so the scanner folder holds only TIFFs.
            string png = Apoio.Imagem(pasta, nome + ".png", largura, altura, branca);
            using (var bmp = new Bitmap(png))
            {
                bmp.SetResolution(200, 200);
                using (var img = Atalasoft.Imaging.AtalaImage.FromBitmap(bmp))
                    img.Save(Path.Combine(pasta, nome + ".tif"), new Atalasoft.Imaging.Codec.TiffEncoder(), null);
            }
            File.Delete(png);
        }

        /// <summary>Answers the settings dialog: each non-null choice is picked, then its button is clicked.
        /// With fechar, the dialog is closed after the click (for a refused choice).</summary>
        static Func<Form, bool> Configura(string scanner, string dpi, string cor, string paginas, string duplex, bool ignorar,
            Action<Form> confere = null, bool fechar = false)
        {
            return form =>
            {
                // Only a visible settings dialog is answered; any other form gets false.
                if (!(form is frmConfigDigitalizar) || !form.Visible) return false;
                // confere sees the dialog before any choice is changed, which is how the second
                // scan reads the restored choices.
                confere?.Invoke(form);
                void Escolhe(string combo, string texto)
                {
                    var c = Apoio.Campo<ComboBox>(form, combo);
                    // Null clears the combo to index -1; FindStringExact also gives -1 when no
                    // item matches exactly.
                    c.SelectedIndex = texto == null ? -1 : c.FindStringExact(texto);
                }
                Escolhe("ddlScanner", scanner);
                Escolhe("ddlQualidade", dpi);
                Escolhe("ddlModoCor", cor);
                Escolhe("cbPaginas", paginas);
                Escolhe("cbFrenteVerso", duplex);
                Apoio.Campo<CheckBox>(form, "cbIgnorarPaginasBranco").Checked = ignorar;
                // The click is posted, so it runs after this function returns, on the dialog's
                // loop. With fechar, a dialog still open after a refused click is closed, which
                // lets the scan call return.
                form.BeginInvoke(new Action(() =>
                {
                    Apoio.Campo<Button>(form, "btnDigitalizar").PerformClick();
                    if (fechar && !form.IsDisposed) form.Close();
                }));
                return true;
            };
        }

        static void Digitaliza(frmDigitalizacao f, Func<Form, bool> dialogo, Dialogos d = null)
        {
            // When the caller passes its own Dialogos, none is made here and the caller checks the
            // messages. Otherwise this one must record none.
            using (var proprio = d == null ? new Dialogos(dialogo) : null)
            {
                Apoio.Chama(f, "btnDigitalizar_Click", f, EventArgs.Empty);
                // The pages come on the message loop; the buttons come back on when the feeder is done.
                Apoio.Espera(15000, () => Apoio.Campo<Button>(f, "btnDigitalizar").Enabled);
                Apoio.Espera(200);
                if (proprio != null) Assert.Equal("", proprio.Todas);
            }
        }

        [Fact]
        public void Digitalizar_PaginasResolucaoCorETiffGravado()
        {
            ComScanner(f =>
            {
                var lista = Apoio.Campo<ListView>(f, "lvArquivos");
                Digitaliza(f, Configura("Scanner Teste", "300", "Tons de Cinza", "Todas", "Não", false));

                // "Todas": the whole feeder, blank sheet included, at 300 dpi in greys.
                Assert.Equal(3, Viewer(f).ThumbnailControl.Items.Count);
                var p = Pagina(f, 0);
                // 400 px at 200 dpi is 2 in, which is 600 px at 300 dpi. 600x450 at 300 dpi gives
                // the 5,08 x 3,81 cm label.
                Assert.Equal(300, p.Resolution.X, 0);
                Assert.Equal(600, p.Width);
                Assert.Equal(Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale, p.PixelFormat);
                Assert.Equal("300 x 300 (5,08 x 3,81) cm", Apoio.Campo<Label>(f, "lblResolucao").Text);
                Assert.StartsWith("Tons de Cinza", Apoio.Campo<Label>(f, "lblModoCor").Text);

                // A new document is saved at once as a TIFF in the files folder, and listed.
                Assert.Single(lista.Items);
                // The new document is listed once. Its file is reopened in a separate viewer to
                // confirm the page count, resolution and greys that were written.
                string tiff = global.gsDirArquivos + lista.Items[0].Text;
                Assert.EndsWith(".tif", tiff);
                using (var v = new DocumentAnnotationViewer())
                {
                    v.Open(tiff);
                    Assert.Equal(3, v.ThumbnailControl.Items.Count);
                    Assert.Equal(300, v.ImageControl.Image.Resolution.X, 0);
                    Assert.Equal(Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale, v.ImageControl.Image.PixelFormat);
                }

                // The dialog comes back with the last choices; "Uma" scans one sheet, here in black and white at 200 dpi.
                string restaurado = null;
                // confere reads the five combos before this call changes them, so they show the
                // first scan's picks.
                Digitaliza(f, Configura("Scanner Teste", "200", "Preto e Branco", "Uma", "Não", false, form =>
                    restaurado = string.Join("|", new[] { "ddlScanner", "ddlQualidade", "ddlModoCor", "cbPaginas", "cbFrenteVerso" }
                        .Select(c => Apoio.Campo<ComboBox>(form, c).Text))));
                Assert.Equal("Scanner Teste|300|Tons de Cinza|Todas|Não", restaurado);
                // "Uma" adds only the first sheet, as index 3 after the three earlier pages: 400
                // px wide at 200 dpi and 1bpp.
                Assert.Equal(4, Viewer(f).ThumbnailControl.Items.Count);
                p = Pagina(f, 3);
                Assert.Equal(200, p.Resolution.X, 0);
                Assert.Equal(400, p.Width);
                Assert.Equal(Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed, p.PixelFormat);
                Assert.Equal("Uma", _WELNOZO_Capture.Properties.Settings.Default.myPaginas);
            });
        }

        [Fact]
        public void Digitalizar_RecusaEscolhaFaltandoEIgnoraPaginaEmBranco()
        {
            ComScanner(f =>
            {
                // Without the duplex choice the dialog refuses, stays open, keeps nothing; closed, nothing is scanned.
                using (var d = new Dialogos(Configura("Scanner Teste", "200", "Colorido", "Todas", null, true, fechar: true)))
                {
                    // d is passed so Digitaliza uses this Dialogos, whose refusal message is then
                    // read. fechar closes the dialog after the refused click.
                    Digitaliza(f, null, d);
                    Assert.Equal("Somente a configuração de ignorar páginas em branco é opcional.", d.Todas);
                }
                Assert.Empty(Viewer(f).ThumbnailControl.Items);
                Assert.Equal("", _WELNOZO_Capture.Properties.Settings.Default.myScanner);

                // Ignoring blank pages drops p2, so two colour pages arrive: p1, 400 wide, and p3,
                // 300 wide.
                Digitaliza(f, Configura("Scanner Teste", "200", "Colorido", "Todas", "Não", true));
                Assert.Equal(2, Viewer(f).ThumbnailControl.Items.Count);
                Assert.Equal(400, Pagina(f, 0).Width);
                Assert.Equal(300, Pagina(f, 1).Width);
                Assert.Equal(Atalasoft.Imaging.PixelFormat.Pixel24bppBgr, Pagina(f, 1).PixelFormat);
            });
        }

        [Fact]
        public void Fotografar_CapturaViraPaginaEFecharNaoAcrescenta()
        {
            Apoio.Sessao();
            string envAntes = Environment.GetEnvironmentVariable("WELNOZO_WEBCAM");
            // A fresh folder whose two frames, a.jpg and a blank b.png, are both 320x240.
            string pasta = Path.Combine(Apoio.PastaBase, Guid.NewGuid().ToString("N"));
            Apoio.Imagem(pasta, "a.jpg", 320, 240);
            Apoio.Imagem(pasta, "b.png", 320, 240, branca: true);
            var f = new frmDigitalizacao();
            try
            {
                f.Show();
                Apoio.Espera(300);
                Func<Form, bool> captura = form =>
                {
                    // The click is posted to the webcam window, so it runs on that window's loop
                    // after this function returns.
                    var botao = form is frmWebcam ? Apoio.Campo<Button>(form, "btnCapturar") : null;
                    if (botao == null || !botao.Enabled) return false;      // no frame shown yet
                    form.BeginInvoke(new Action(botao.PerformClick));
                    return true;
                };
                Func<Form, bool> fecha = form =>
                {
                    // Waits for the same enabled button, then closes the window instead of
                    // capturing.
                    if (!(form is frmWebcam) || !Apoio.Campo<Button>(form, "btnCapturar").Enabled) return false;
                    form.BeginInvoke(new Action(form.Close));
                    return true;
                };
                // A page already there (as after a scan); the photo comes after it.
                Viewer(f).Add(new Atalasoft.Imaging.AtalaImage(Apoio.Imagem(pasta, "ja.jpg", 400, 300)), "", "");
                File.Delete(Path.Combine(pasta, "ja.jpg"));
                Environment.SetEnvironmentVariable("WELNOZO_WEBCAM", pasta);
                using (var d = new Dialogos(captura))
                    Apoio.Chama(f, "btnFotografar_Click", f, EventArgs.Empty);
                Assert.Equal(2, Viewer(f).ThumbnailControl.Items.Count);
                // The photo is appended as page 1, 320 wide like the frames, and no foto* file
                // stays in the temp folder.
                Assert.Equal(320, Pagina(f, 1).Width);
                Assert.Empty(Directory.GetFiles(global.gsDirTemp, "foto*"));

                using (var d = new Dialogos(fecha))
                    Apoio.Chama(f, "btnFotografar_Click", f, EventArgs.Empty);
                // Closing without a capture adds nothing.
                Assert.Equal(2, Viewer(f).ThumbnailControl.Items.Count);

                // No camera: the window says so and closes by itself.
                Environment.SetEnvironmentVariable("WELNOZO_WEBCAM", Path.Combine(pasta, "nenhuma"));
                // The folder named "nenhuma" is never created.
                using (var d = new Dialogos())
                {
                    Apoio.Chama(f, "btnFotografar_Click", f, EventArgs.Empty);
                    Assert.Equal("Nenhuma câmera encontrada.", d.Todas);
                }
                Assert.Equal(2, Viewer(f).ThumbnailControl.Items.Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WELNOZO_WEBCAM", envAntes);
                f.Close();
                f.Dispose();
            }
        }

        [Fact]
        public void Reconhecer_TextoInteiroERecusaDeNaoNumerico()
        {
            string pasta = Apoio.Sessao();
            string arquivo = Path.Combine(pasta, "texto.png");
            // A white 1200x800 page at 200 dpi with three lines of 36 px text at y 100, 300 and
            // 500. The rectangles below frame each line with some margin.
            using (var bmp = new Bitmap(1200, 800))
            using (var g = Graphics.FromImage(bmp))
            using (var fonte = new Font("DejaVu Sans", 36, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.DrawString("Ana Souza", fonte, Brushes.Black, 60, 100);
                g.DrawString("123", fonte, Brushes.Black, 60, 300);
                g.DrawString("15/03/2024", fonte, Brushes.Black, 60, 500);
                bmp.SetResolution(200, 200);
                Directory.CreateDirectory(pasta);
                bmp.Save(arquivo, System.Drawing.Imaging.ImageFormat.Png);
            }
            var f = new frmDigitalizacao();
            try
            {
                f.Show();
                Apoio.Espera(300);
                var v = Viewer(f);
                v.Add(new Atalasoft.Imaging.AtalaImage(arquivo), "", "");
                v.ThumbnailControl.Items[0].Selected = true;
                // Zoom 1 with no centering makes mouse coordinates on ImageControl equal to page
                // pixels, so each rectangle is selected exactly as given.
                v.ImageControl.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.None;
                v.ImageControl.Zoom = 1;
                v.ImageControl.Centered = false;

                // Document type 21 (Atestado Médico): NomePaciente is text, DiasAfastamento an integer.
                var arvore = Apoio.Campo<TreeView>(f, "trvArvoreDocumental");
                var no = Todos(arvore.Nodes).First(n => ((solveNor.ArvoreDocumental)n.Tag).CodTipoDocumento == 21);
                Apoio.Chama(f, "trvArvoreDocumental_NodeMouseClick", arvore, new TreeNodeMouseClickEventArgs(no, MouseButtons.Left, 1, 0, 0));
                Apoio.Chama(f, "btnSelecao_Click", f, EventArgs.Empty);
                var menu = Apoio.Campo<ContextMenuStrip>(f, "mnuViewerIndices");
                var painel = Apoio.Campo<Panel>(f, "pnIndices");

                // Drags r over the page and clicks the menu item named after the field. It returns
                // the text that the panel's control of that name then holds.
                string Reconhece(Rectangle r, string campo)
                {
                    Apoio.Chama(v.ImageControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, r.Left, r.Top, 0));
                    Apoio.Chama(v.ImageControl, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, r.Right, r.Bottom, 0));
                    Apoio.Chama(v.ImageControl, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, r.Right, r.Bottom, 0));
                    Apoio.Chama(f, "mnuViewerIndices_ItemClicked", menu, new ToolStripItemClickedEventArgs(menu.Items[campo]));
                    return painel.Controls[campo].Text;
                }

                // Without a selected area nothing is read and the user is told.
                using (var d = new Dialogos())
                {
                    Apoio.Chama(f, "mnuViewerIndices_ItemClicked", menu, new ToolStripItemClickedEventArgs(menu.Items["NomePaciente"]));
                    Assert.StartsWith("Antes de escolher o índice", d.Todas);
                }

                using (var d = new Dialogos())
                {
                    Assert.Equal("Ana Souza", Reconhece(new Rectangle(40, 85, 300, 75), "NomePaciente"));
                    Assert.Equal("123", Reconhece(new Rectangle(40, 285, 150, 75), "DiasAfastamento"));
                    // Text that is no integer leaves the integer field as it was.
                    Assert.Equal("123", Reconhece(new Rectangle(40, 85, 300, 75), "DiasAfastamento"));
                    // The date is read as plain text into its field.
                    Assert.Equal("15/03/2024", Reconhece(new Rectangle(40, 485, 300, 75), "DataAtestado"));
                    // None of the four reads raised a message.
                    Assert.Equal("", d.Todas);
                }
            }
            finally
            {
                f.Close();
                f.Dispose();
            }
        }

        /// <summary>
        /// Flattens the whole tree depth-first, listing each node before its children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TreeNode> Todos(TreeNodeCollection nos) =>
            nos.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Todos(n.Nodes)));
    }
}
