/*
 * Handles page-level actions of the capture form's image viewer `imgView`: removing blank pages,
 * importing a webcam photo, copying the shown page to a new TIFF file, keyboard shortcuts, panel
 * toggling and reading text from a selected image area into an index field. The OCR path starts in
 * `mnuViewerIndices_ItemClicked`, which clones the shown page and passes it to `fsReconhecer`.
 * `fsReconhecer` checks the selection, then has `fImgAjustaImagemReconhecimento` crop and binarize
 * it before Tesseract reads it. The text then goes to `prAdicionaReconhecidoAoIndice`, which
 * writes it into the field control according to the field's type code in `gIndices`. The methods
 * share the viewer, paths from `global`, `gsNomeArquivoAtual` and `gIndices`, and the active tab
 * of `tbIndexacao` decides whether the document or process index panel is used.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using solveNor;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.WinControls;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using Atalasoft.Annotate.UI;
using Newtonsoft.Json;



namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : System.Windows.Forms.Form
    {
        /// <summary>
        /// Scans every page before removing any, collecting the indices of blank pages first, so
        /// removals cannot disturb the scan.
        /// </summary>
        private void btnRemoverPaginasBranco_Click(object sender, System.EventArgs e)
        {
            int i;
            if (imgView.ThumbnailControl.Items.Count > 0)
            {
                if (MessageBox.Show("Isso irá eliminar automaticamente as páginas em branco deste documento.\nEsta operação não poderá ser desfeita, confirma?", "CONFIRMAÇÃO", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    lblMsgBar.Text = "";
                    toolTip1.SetToolTip(lblMsgBar, "Página sendo analisada / Páginas em branco encontradas.");
                    pbar.Minimum = 0;
                    // The bar is driven by the 0-based page index, so 10 pages give a range of 0
                    // to 9.
                    pbar.Maximum = imgView.ThumbnailControl.Items.Count - 1;
                    pbar.Value = 0;
                    pbar.Visible = true;
                    lblMsgBar.Visible = true;

                    Application.DoEvents();
                    ArrayList ArrPaginasEmBranco = new ArrayList();
                    for (i = 0; i < imgView.ThumbnailControl.Items.Count; i++)
                    {
                        // Shows the current page (1-based) and the number of blank pages found so
                        // far, matching the tooltip set above.
                        lblMsgBar.Text = "Analisando " + (i + 1) + " / " + ArrPaginasEmBranco.Count;

                        pbar.Value = i;
                        // The blank test reads `imgView.ImageControl.Image`, so it relies on
                        // selecting thumbnail i and pumping messages to put page i in the image
                        // control.
                        imgView.ThumbnailControl.Items[i].Selected = true;
                        Application.DoEvents();
                        if (fbIsBlankPage(imgView.ImageControl.Image))
                        {
                            ArrPaginasEmBranco.Add(i);
                        }
                    }
                    if (ArrPaginasEmBranco.Count > 0)
                    {
                        lblMsgBar.Text = "Removendo páginas em branco.";

                        imgView.ClearSelection();
                        // Removes from the highest index down: with blanks at 2 and 5, removing 5
                        // first keeps index 2 valid, whereas removing 2 first would shift the old
                        // page 5 to index 4.
                        for (i = ArrPaginasEmBranco.Count - 1; i >= 0; i--)
                        {
                            imgView.RemoveAt((int)ArrPaginasEmBranco[i]);
                        }
                        lblQtdPaginas.Text = imgView.ThumbnailControl.Items.Count.ToString();
                        this.Cursor = Cursors.Default;

                        MessageBox.Show("Processamento finalizado.\nRemovida(s) " + ArrPaginasEmBranco.Count + " página(s)", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Nenhuma página em branco foi encontrada automaticamente.\n", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Both branches end here, so the status label and progress bar are always
                    // reset once a confirmed run finishes.
                    lblMsgBar.Text = "";
                    toolTip1.SetToolTip(lblMsgBar, "");
                    lblMsgBar.Visible = false;
                    pbar.Visible = false;
                    pbar.Value = 0;
                }
            }
        }

  
        /// <summary>
        /// The shared photo name is cleared before the modal webcam dialog opens, so a non-empty
        /// name afterwards means the dialog produced a photo file in the temp directory.
        /// </summary>
        private void btnFotografar_Click(object sender, System.EventArgs e)
        {
            global.gsNomeFotoWebcam = "";
            frmWebcam frmFoto = new frmWebcam();
            frmFoto.ShowDialog();

            if (global.gsNomeFotoWebcam != "")
            {
                String sArquivo = global.gsDirTemp + global.gsNomeFotoWebcam;
                if (File.Exists(sArquivo))
                {
                    // The photo is loaded into memory and appended as a new viewer page, then its
                    // temp file is deleted.
                    Atalasoft.Imaging.AtalaImage imgImportada = new AtalaImage(sArquivo);
                    imgView.Add(imgImportada, null, "");
                    File.Delete(sArquivo);

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Falha ao recuperar a imagem (não localizada).\nPor favor, tente novamente.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            frmFoto.Dispose();
        }

        /// <summary>
        /// Shortcut keys reuse the button handlers, passing null event args, so those handlers must
        /// not read `e`.
        /// </summary>
        private void frmDigitalizacao_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2:
                    {
                        btnDigitalizar_Click(this, null);
                        break;
                    }
                case Keys.F4:
                    {
                        btnFotografar_Click(this, null);
                        break;
                    }
                case Keys.F5:
                    {
                        btnGravarEnviar_Click(this, null);
                        break;
                    }

                case Keys.F7:
                    {
                        prAjustaVisibilidadePainel(pnEsquerdo);
                        break;
                    }
                case Keys.F8:
                    {
                        prAjustaVisibilidadePainel(pnDireito);
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// `CancelAsync` only signals cancellation to the background sender; `Application.Exit` is
        /// then called without waiting for it to stop.
        /// </summary>
        private void sairToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Deseja fechar o WELNOZO Desktop?", "MENSAGEM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                prFechaScanners();
                bwEnviaDocs.CancelAsync();
                Application.Exit();
            }
        }
        /// <summary>
        /// Copies the page shown in the viewer into a new TIFF file. The file is named by advancing
        /// the current file's sequence number until an unused name is found. This needs both a
        /// shown page and a non-empty current file name.
        /// </summary>
        private void mnuCriarNovoArquivoComEstaPágina_Click(object sender, System.EventArgs e)
        {
            if (imgView.ImageControl.Image != null)
            {
                if (gsNomeArquivoAtual != "")
                {
                    String sNovoNome = gsNomeArquivoAtual.NovoNomeArquivoSequencial();

                    TiffEncoder encoder = new TiffEncoder();
                    encoder.Compression = TiffCompression.Default;
                    encoder.JpegQuality = 100;

                    // A clone is saved so the viewer's own image is not touched; every exit path
                    // below disposes this clone.
                    AtalaImage imgSalvar = (AtalaImage)imgView.ImageControl.Image.Clone();
                    while (File.Exists(global.gsDirArquivos + sNovoNome))
                    {
                        sNovoNome = sNovoNome.NovoNomeArquivoSequencial();
                        // Once the last four characters of the name without extension reach
                        // "9999", numbering stops and the user is asked for a name instead.
                        if (sNovoNome.NomeArquivoSemExtensao().Substring(sNovoNome.NomeArquivoSemExtensao().Length - 4, 4) == "9999")
                        {
                            // The suggested name is the current time in the `yyyyMMdd-HHmmss-0001`
                            // format; an empty answer cancels the whole operation.
                            sNovoNome = InputBox("Informe o nome do arquivo.", "Nome do Arquivo", System.DateTime.Now.ToString("yyyyMMdd-HHmmss-0001"));
                            if (sNovoNome == "")
                            {
                                imgSalvar.Dispose();
                                return;
                            }
                            else
                            {
                                // A typed name without a `tif` extension gets `.tif` appended, and
                                // the loop is left without its existence check.
                                if (sNovoNome.GetExtensaoArquivo().ToLower() != "tif")
                                {
                                    sNovoNome += ".tif";
                                }

                                break;
                            }
                        }
                    }
                    // Catches a user-typed name that clashes with an existing file, since that
                    // name skipped the loop's check.
                    if (File.Exists(global.gsDirArquivos + sNovoNome))
                    {
                        MessageBox.Show("Já existe um arquivo com este nome.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        imgSalvar.Dispose();
                        return;
                    }
                    try
                    {
                        // The list view only gets the name after the save succeeds; a failed save
                        // just reports the exception message.
                        imgSalvar.Save(global.gsDirArquivos + sNovoNome, encoder, null);
                        lvArquivos.Items.Add(sNovoNome);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Falha ao gravar o arquivo.\n" + ex.Message, "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    imgSalvar.Dispose();

                }
                else
                {
                    MessageBox.Show("Grave o arquivo atual antes.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show("Selecione uma página do arquivo antes.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Shows a modal prompt and returns the typed text, with an empty response returned as "",
        /// which callers treat as cancel.
        /// </summary>
        public static string InputBox(string prompt, string title, string defaultValue)
        {
            InputBoxDialog ibd = new _WELNOZO_Capture.InputBoxDialog();
            ibd.FormPrompt = prompt;
            ibd.FormCaption = title;
            ibd.DefaultValue = defaultValue;
            ibd.ShowDialog();

            string returnValue = ibd.InputResponse;
            ibd.Close();
            ibd.Dispose();
            if (returnValue == string.Empty)
            {
                return "";
            }
            else
            {
                return returnValue;
            }
        }
        private void mnuViewerIndices_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked menu item's `Name` serves both as the index field name and as the key of
            // its control in the index panel.
            String sNomeCampo = e.ClickedItem.Name;

            if (imgView.ImageControl.Selection == null)
            {
                MessageBox.Show("Antes de escolher o índice, selecione uma área da imagem para reconhecimento.", "MENSGAEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Copies the viewer selection's bounds, in image coordinates as given by the
                // control, as the area to recognise.
                RectangleF rect = new RectangleF(imgView.ImageControl.Selection.Bounds.X, imgView.ImageControl.Selection.Bounds.Y, imgView.ImageControl.Selection.Bounds.Width, imgView.ImageControl.Selection.Bounds.Height);

                AtalaImage imgOriginalReconhecimento;
                String sValorReconhecido = "";

                // OCR works on a clone so the crop and binarization never alter the page in the
                // viewer; the clone is disposed right after recognition.
                imgOriginalReconhecimento = (AtalaImage)imgView.ImageControl.Image.Clone();

                sValorReconhecido = fsReconhecer(imgOriginalReconhecimento, rect);
                imgOriginalReconhecimento.Dispose();

                // Blank or whitespace-only OCR output leaves the index field unchanged.
                if (sValorReconhecido.Trim() != "")
                {
                    //Define em qual painel atualizar os dados (se Documental ou Processo)
                    Panel pnIndicesAtualizar;
                    // The document tab uses `pnIndices`; any other tab uses `pnIndicesProcessos`.
                    if (tbIndexacao.SelectedTab == tbIndexacao.TabPages["tbDocumentos"])
                    {
                        pnIndicesAtualizar = pnIndices;
                    }
                    else
                    {
                        pnIndicesAtualizar = pnIndicesProcessos;
                    }

                    // funcao que trata o campo
                    Control cObj = pnIndicesAtualizar.Controls[sNomeCampo];
                    // The control is looked up by the clicked item's name, so the menu item names
                    // must match the control names in the panel.
                    prAdicionaReconhecidoAoIndice(sValorReconhecido, true, cObj, sNomeCampo);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha no reconhecimento.\n" + ex.Message, "MENSGAEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void prAdicionaReconhecidoAoIndice(String sValor, Boolean bSobrepoe, object obj, String sNomeIndice)
        {
            foreach (Campo cp in gIndices.ConjuntoIndices.Campos)
            {
                if (sNomeIndice.ToLower() != cp.NomCampo.ToLower())
                {
                    continue;
                }

                // A masked S field takes the raw text, and the mask itself decides what is kept;
                // an unmasked one is truncated first.
                if (cp.CodTipoCampo == "S")
                {
                    if (cp.DscMascara != "")
                    {
                        ((MaskedTextBox)obj).Text = sValor;
                    }
                    else
                    {
                        // With a limit of 10 characters, a 14-character OCR result keeps only its
                        // first 10 characters.
                        if (cp.QtdCaracteres.HasValue && sValor.Length > cp.QtdCaracteres.Value)
                        {
                            sValor = sValor.Substring(0, (int)cp.QtdCaracteres.Value);
                        }
                        ((TextBox)obj).Text = sValor;
                    }
                }
                else if (cp.CodTipoCampo == "V")
                {
                    decimal dValor;
                    // Parsing here only validates, using the current culture; the original string,
                    // not the parsed number, is written to the control.
                    if (decimal.TryParse(sValor, out dValor))
                    {
                        ((CurrencyTextBox)obj).Text = sValor;
                    }
                }
                else if (cp.CodTipoCampo == "D")
                {
                    DateTime dtValor;
                    // Date text is accepted only if `DateTime.TryParse` understands it under the
                    // current culture, and is then written as read.
                    if (DateTime.TryParse(sValor, out dtValor))
                    {
                        ((MaskedTextBox)obj).Text = sValor;
                    }
                }
                else if (cp.CodTipoCampo == "I")
                {
                    int iValor;
                    if (int.TryParse(sValor, out iValor))
                    {
                        ((DecimalTextBox)obj).Text = sValor;
                    }
                }
                else if (cp.CodTipoCampo == "L")
                {
                    ComboBox cbo = (ComboBox)obj;
                    // `FindString` gives the first item that starts with the text, ignoring case,
                    // or -1, so "sao" would select "São Paulo" only if the accents matched.
                    if (cbo.FindString(sValor) > -1)
                    {
                        cbo.SelectedIndex = cbo.FindString(sValor);
                    }
                }
                else if (cp.CodTipoCampo == "M")
                {
                    // Memo fields are truncated to the field's character limit the same way as
                    // unmasked S fields.
                    if (cp.QtdCaracteres.HasValue && sValor.Length > cp.QtdCaracteres.Value)
                    {
                        sValor = sValor.Substring(0, (int)cp.QtdCaracteres.Value);
                    }
                    ((TextBox)obj).Text = sValor;
                }
            }
        }
        
        /// <summary>
        /// Returns "" if the area does not fit inside the image or if any OCR step throws. It
        /// creates a fresh Tesseract engine per call, loading Portuguese data from the application
        /// directory.
        /// </summary>
        private string fsReconhecer(AtalaImage imgProcessar, RectangleF rect)
        {
            String sValorReconhecido = "";

            // The area must lie fully within the image: with width 1000, X 900 and width 200 end
            // at 1100 and are rejected without OCR.
            if ((rect.X <= imgProcessar.Width) && (rect.Y <= imgProcessar.Height) && ((rect.X + rect.Width) <= imgProcessar.Width) && ((rect.Y + rect.Height) <= imgProcessar.Height))
            {
                Tesseract.TesseractEngine ocrEngine = new Tesseract.TesseractEngine(global.gsDirApp, "por", Tesseract.EngineMode.TesseractOnly);

                try
                {
                    // The parameter is replaced by the cropped, binarized image, which is what the
                    // `finally` block disposes.
                    imgProcessar = fImgAjustaImagemReconhecimento(rect, imgProcessar);

                    using (var img = imgProcessar.ToBitmap())
                    using (Tesseract.Page pageTmp = ocrEngine.Process(img))
                    {
                        // Surrounding whitespace and line breaks from Tesseract's output are
                        // trimmed before the text is returned.
                        if (pageTmp != null)
                            sValorReconhecido = pageTmp.GetText().Trim();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    ocrEngine.Dispose();
                    imgProcessar.Dispose();
                }

            }

            return sValorReconhecido;
        }

        /// <summary>
        /// Each key release in a filter box reloads the matching tree.
        /// </summary>
        private void textFilterArvOrganizacional_KeyUp(object sender, KeyEventArgs e)
        {
            prCarregaArvoreOrganizacional();
        }
        private void txtFiltroArvoreDocumental_KeyUp(object sender, KeyEventArgs e)
        {
            prCarregaArvoreDocumental();
        }

        private void txtFiltroArvoreProcessos_KeyUp(object sender, KeyEventArgs e)
        {
            prCarregaArvoreProcessos();
        }

        /// <summary>
        /// Crops the image to the area and binarizes the crop if it is not already 1-bit. It
        /// returns a new image or, if any step throws, the input image unchanged.
        /// </summary>
        private Atalasoft.Imaging.AtalaImage fImgAjustaImagemReconhecimento(RectangleF rect, AtalaImage imgProcessar)
        {
            try
            {
                //CORTAR A IMAGEM
                Atalasoft.Imaging.ImageProcessing.CropCommand cropCommand = new Atalasoft.Imaging.ImageProcessing.CropCommand();
                // Casting truncates the float bounds, so X 10.7 becomes 10 and width 50.9 becomes
                // 50.
                cropCommand.CropRect = new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
                // Lets the crop run whatever pixel format the scanned page has.
                cropCommand.ApplyToAnyPixelFormat = true;

                Atalasoft.Imaging.ImageProcessing.ImageResults results = cropCommand.Apply(imgProcessar);

                //CASO A IMAGEM SELECIONADA NÃO ESTIVER EM PRETO E BRANCO, CONVERTE ELA NA HORA
                if (results.Image.PixelFormat != Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed)
                {
                    Atalasoft.Imaging.ImageProcessing.Document.BinarizeCommand binarizeCommand = new Atalasoft.Imaging.ImageProcessing.Document.BinarizeCommand();
                    // Contrast-based binarization turns a colour or grey crop into black and white
                    // before OCR; the intermediate crop is disposed once the binarized image
                    // exists.
                    binarizeCommand.BinarizationMethod = Atalasoft.Imaging.ImageProcessing.Document.BinarizeMethod.Contrast;
                    AtalaImage imgRecortada = results.Image;
                    results = binarizeCommand.Apply(imgRecortada);
                    imgRecortada.Dispose();
                    return results.Image;
                }
                else
                {
                    return results.Image;
                }

            }
            catch (Exception)
            {
            }


            return imgProcessar;
        }
        /// <summary>
        /// Mirrors F7 and the menu item: toggles the workspace panel.
        /// </summary>
        private void btnSWMesaTrabalho_Click(object sender, EventArgs e)
        {
            prAjustaVisibilidadePainel(pnEsquerdo);
        }

        /// <summary>
        /// Mirrors F8 and the menu item: toggles the indexing panel.
        /// </summary>
        private void btnSWIndexacao_Click(object sender, EventArgs e)
        {
            prAjustaVisibilidadePainel(pnDireito);
        }
        /// <summary>
        /// Puts focus on the control of the first index field in the active panel, even when values
        /// are kept. Unless "keep values" is checked, it then resets every input.
        /// </summary>
        private void prLimparCampos()
        {
            Panel pnIndexacao;
            if (tbIndexacao.SelectedTab == tbIndexacao.TabPages["tbDocumentos"])
            {
                pnIndexacao = pnIndices;
            }
            else
            {
                pnIndexacao = pnIndicesProcessos;
            }


            if (pnIndexacao.Controls.Count > 0)
            {
                Campo cp = gIndices.ConjuntoIndices.Campos[0];

                // `Find` with `false` searches only the panel's direct children, so a nested
                // control of that name is not focused.
                if (pnIndexacao.Controls.Find(cp.NomCampo, false).Length > 0)
                {
                    pnIndexacao.Controls.Find(cp.NomCampo, false)[0].Select();
                }
            }
            if (chkMantemValores.Checked)
            {
                return;
            }

            foreach (Control c in pnIndexacao.Controls)
            {
                // Combo boxes go back to their first item rather than to no selection; labels and
                // buttons keep their text.
                if (c is ComboBox)
                {
                    ((ComboBox)c).SelectedIndex = 0;
                }
                else if ((!(c is Label)) && (!(c is Button)))
                {
                    c.Text = "";
                }
            }
        }

        private void mostrarOcultarMesaDeTrabalhoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            prAjustaVisibilidadePainel(pnEsquerdo);
        }

        private void mostrarOcultarIndexaçãoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            prAjustaVisibilidadePainel(pnDireito);
        }

        /// <summary>
        /// Toggles any panel's visibility. The left panel also gets extra layout: the top bar shows
        /// whenever it is hidden, and the scan and photo buttons move between the two bars.
        /// </summary>
        private void prAjustaVisibilidadePainel(Panel painel)
        {
            painel.Visible = !painel.Visible;

            if (painel.Name.ToLower() == "pnesquerdo")
            {
                pnSuperior.Visible = !painel.Visible;

                if (painel.Visible)
                {
                    // With the workspace visible, the buttons are stacked in the file panel and
                    // stretched to its width by the right anchor.
                    btnDigitalizar.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    btnDigitalizar.Parent = pnTopArquivos;
                    btnDigitalizar.Location = new Point(15, 10);
                    btnFotografar.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    btnFotografar.Parent = pnTopArquivos;
                    btnFotografar.Location = new Point(15, 62);
                }
                else
                {
                    btnDigitalizar.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                    btnDigitalizar.Parent = pnSuperior;
                    btnDigitalizar.Location = new Point(5, 5);
                    btnFotografar.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                    btnFotografar.Parent = pnSuperior;
                    // The photo button goes after the scan button: a 120-pixel scan button at X 5
                    // puts it at X 135, leaving a 10-pixel gap.
                    btnFotografar.Location = new Point(btnDigitalizar.Width + 15, 5);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // `components` is null when the designer created no component container, so it is only
            // disposed when present and disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
