/*
 * Saves the image shown in imgView as a TIFF in global.gsDirArquivos, lists saved files in
 * lvArquivos, reopens them, and applies Atalasoft image commands to the displayed image. The field
 * gsNomeArquivoAtual links these steps. When it is empty, the shown image has no stored file and
 * the next save creates and lists one. When it holds a name, saves replace that file. Opening,
 * discarding, entering file-management mode, a failed first save and a failed open each set or
 * reset that field. Each toolbar handler either runs one command on the current page through
 * imgView.ApplyCommand and then calls prGetInfoImagem, or, when cbTodasPaginas is checked, passes
 * a solveNor.util.Comando value to prProcessaMultiplas.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using solveNor;

using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Effects;
using Atalasoft.Imaging.ImageProcessing.Transforms;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : System.Windows.Forms.Form
    {
        //procedimento para gravar o arquivo
        private void prGravaArquivoAtual(bool bExibeMensagemConfirmacao)
        {
            // Saves the current image. bArquivoExistente starts true and becomes false only when
            // no name is held yet, and that choice picks between creating a new listed file and
            // replacing the stored one. A confirmation box appears only when
            // bExibeMensagemConfirmacao is true and the save did not throw. Errors are always
            // reported in a box and never rethrown.
            bool bArquivoExistente = true;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if(gsNomeArquivoAtual == "")
            {
                // The name has the form yyyyMMdd-HHmmss-0001.tif. The suffix is fixed, so names
                // are unique only to the second: a second new save in the same second gets the
                // same name. The name is kept once the save succeeds, so later saves of this page
                // take the replace path below.
                gsNomeArquivoAtual = DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-0001" + ".tif";
                bArquivoExistente = false;
            }

            // A replacement is written here, in the temp directory under the same file name, so
            // the stored file is touched only after the new content has been fully written.
            string sNomeArquivoTemp = global.gsDirTemp + gsNomeArquivoAtual;

            // The encoder is built once and used on both paths, so a new file and a replacement
            // are written with the same settings.
            TiffEncoder encodertiff = new TiffEncoder();
            encodertiff.Compression = TiffCompression.Default;
            // Quality 100 has an effect only where the encoder writes JPEG-compressed data.
            encodertiff.JpegQuality = 100;
                       
            try
            {
                
                if (bArquivoExistente == false)
                {
                    // A new file goes straight to its final place. If this throws, nothing is
                    // added to the list and the catch clears the name again.
                    imgView.Save(global.gsDirArquivos + gsNomeArquivoAtual, encodertiff);                

                    // BeginUpdate and EndUpdate wrap the add and select so the list redraws once.
                    lvArquivos.BeginUpdate();

                    lvArquivos.Items.Add(gsNomeArquivoAtual);

                    // The open handler is detached while the new item is selected by code and
                    // attached again right after, so the item is only highlighted and not reloaded
                    // through lvArquivos_DoubleClick. Removing with a new EventHandler works
                    // because delegates compare equal by target and method.
                    lvArquivos.DoubleClick -= new System.EventHandler(this.lvArquivos_DoubleClick);
                    lvArquivos.Click -= new System.EventHandler(this.lvArquivos_DoubleClick);
                    // FindItemWithText searches by leading text, and the item was just added with
                    // exactly this text, so a match is found.
                    lvArquivos.FindItemWithText(gsNomeArquivoAtual).Selected = true;
                    lvArquivos.DoubleClick += new System.EventHandler(this.lvArquivos_DoubleClick);
                    lvArquivos.Click += new System.EventHandler(this.lvArquivos_DoubleClick);

                    lvArquivos.EndUpdate();
                }
                else
                {
                    imgView.Save(sNomeArquivoTemp, encodertiff);
                    // File.Delete does not throw when the file is missing, and File.Move throws if
                    // the target exists. Deleting first lets the temp file take the old file's
                    // place.
                    File.Delete(global.gsDirArquivos + gsNomeArquivoAtual);
                    // If the move throws after the delete, the catch reports it. The name is kept
                    // because bArquivoExistente is true on this path.
                    File.Move(sNomeArquivoTemp, global.gsDirArquivos + gsNomeArquivoAtual);                   
                }

                // Reached only after the save, and the listing or replacement, finished without an
                // exception.
                if (bExibeMensagemConfirmacao == true)
                {
                    // The cursor is reset before the modal box so the user does not see a wait
                    // cursor while reading it.
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    System.Windows.Forms.MessageBox.Show("Arquivo gravado.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception e)
            {
                // A failed first save leaves no name, so the next save creates and lists the file.
                if (bArquivoExistente == false)
                {
                    gsNomeArquivoAtual = "";
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Falha ao gravar arquivo." + "\n" + e.Message, "ERRO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Both the success and the error path end here, so the cursor is normal whichever one
            // ran. On paths that already reset it, this repeats the same value.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }


        /// <summary>
        /// Drops the shown image without saving. The page counter shows "0", the empty name makes
        /// the next save create a new file instead of overwriting the last one, and clearing the
        /// list selection leaves no item marked as open.
        /// </summary>
        private void btnDescartar_Click(object sender, EventArgs e)
        {
            imgView.Clear();            
            lblQtdPaginas.Text = "0";
            gsNomeArquivoAtual = "";
            lvArquivos.SelectedIndices.Clear();
        }

        
        /// <summary>
        /// Attached to both DoubleClick and Click, so in normal mode a single click loads the first
        /// selected file. The name is assigned only after imgView.Open succeeds, so a later save
        /// never replaces a file whose load failed. On failure the name is cleared and the next
        /// save creates a new file.
        /// </summary>
        private void lvArquivos_DoubleClick(object sender, EventArgs e)
        {
            // With nothing selected, for example after a click on empty space in the list, the
            // handler does nothing.
            if (lvArquivos.SelectedItems != null && lvArquivos.SelectedItems.Count > 0)
            {
                try
                {
                     
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // Only the first selected item is used. Outside file-management mode
                    // MultiSelect is off, so there is at most one.
                    string sNomeArquivo = lvArquivos.SelectedItems[0].Text;
                    imgView.Open(global.gsDirArquivos + sNomeArquivo);
                    gsNomeArquivoAtual = sNomeArquivo;
                    prGetInfoImagem();                    
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                catch (Exception ex)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    gsNomeArquivoAtual = "";
                    System.Windows.Forms.MessageBox.Show("Falha ao abrir o arquivo." + "\n" + ex.Message, "ERRO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
           
        }

        /// <summary>
        /// Switches file-management mode. When checked, the shown image and its name are dropped,
        /// prStatusBotoes(false) is called, the list allows several selections, and the open
        /// handler is detached from both events so clicks only select. When unchecked,
        /// prStatusBotoes(true) is called, the handler is attached to Click and DoubleClick again,
        /// and single selection returns.
        /// </summary>
        private void cbGerenciarArquivos_CheckedChanged(object sender, EventArgs e)
        {
            if (cbGerenciarArquivos.Checked == false)
            {
                prStatusBotoes(true);
                lvArquivos.DoubleClick += new System.EventHandler(this.lvArquivos_DoubleClick);
                lvArquivos.Click += new System.EventHandler(this.lvArquivos_DoubleClick);
                lvArquivos.MultiSelect = false;                
            }
            else
            {
                // Clearing the name here means a save after leaving this mode starts a new file
                // rather than replacing one picked in the list.
                gsNomeArquivoAtual = "";
                imgView.Clear();
                prStatusBotoes(false);
                lvArquivos.MultiSelect = true;
                lvArquivos.DoubleClick -= new System.EventHandler(this.lvArquivos_DoubleClick);
                lvArquivos.Click -= new System.EventHandler(this.lvArquivos_DoubleClick);
            }
        }
        
        /// <summary>
        /// Reports whether img counts as a blank page. The image first goes through a simple
        /// threshold, and ApplyToAnyPixelFormat lets that run whatever format img has.
        /// BlankPageDetectionCommand, with Denoise on, then judges the thresholded result. The
        /// using block disposes that result image once IsImageBlank has been read.
        /// </summary>
        private bool fbIsBlankPage(AtalaImage img)
        {
            SimpleThresholdCommand tcmd = new SimpleThresholdCommand();
            tcmd.ApplyToAnyPixelFormat = true;
            BlankPageDetectionCommand bcmd = new BlankPageDetectionCommand();
            bcmd.Denoise = true;
            using (AtalaImage imgLimiar = tcmd.Apply(img).Image)
            {
                return ((BlankPageDetectionResults)bcmd.Apply(imgLimiar)).IsImageBlank;
            }
        }

        #region Eventos dos Comandos Ribbon

        /// <summary>
        /// Crops the current page to the user's selection. Without an image or a selection the
        /// click does nothing, not even a cursor change. In single-page mode an unsupported pixel
        /// format also does nothing and shows no message, unlike the other commands here.
        /// </summary>
        private void btnRecortar_Click(object sender, EventArgs e)
        {
            if (imgView.ImageControl.Image != null && imgView.ImageControl.Selection != null)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                if (cbTodasPaginas.Checked == false)
                {
                    try
                    {
                        CropCommand cmd = new CropCommand();
                        if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                        {
                            // The selection bounds are copied into a new Rectangle that becomes
                            // the crop area.
                            cmd.CropRect = new Rectangle(
                            imgView.ImageControl.Selection.Bounds.X,
                            imgView.ImageControl.Selection.Bounds.Y,
                            imgView.ImageControl.Selection.Bounds.Width,
                            imgView.ImageControl.Selection.Bounds.Height);
                            imgView.ApplyCommand(cmd);
                            // The selection is cleared once the crop is applied, because its
                            // rectangle described the page as it was before cropping.
                            imgView.ImageControl.Selection = null;
                            prGetInfoImagem();
                        } 
                    }                   
                    catch (Exception ex)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Falha ao realizar recorte da imagem." + "\n" + ex.Message, "ERRO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // In all-pages mode the work goes to prProcessaMultiplas with
                    // Comando.RecortarManual. The arguments 0 and ThresholdPercent are the ones
                    // every handler in this region passes, except rotation and black-and-white
                    // conversion.
                    prProcessaMultiplas(solveNor.util.Comando.RecortarManual, 0, BinarizeMethod.ThresholdPercent);
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Turns the page by 90 degrees. The cursor becomes a wait cursor even when no image is
        /// loaded, and it is reset at the end either way.
        /// </summary>
        private void btnRotacionarDireita_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    RotateCommand rotate = new RotateCommand(90);
                    imgView.ApplyCommand(rotate);
                    prGetInfoImagem();
                }
                else
                {
                    // The rotation handler is the only one that passes a nonzero number, 90, to
                    // prProcessaMultiplas.
                    prProcessaMultiplas(solveNor.util.Comando.Rotacionar, 90, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Converts the page to 8-bit grayscale. An image already in Pixel8bppGrayscale gets the
        /// same "not supported" message as an unsupported format, so gray is never converted to
        /// gray. The wait cursor is set only when an image exists.
        /// </summary>
        private void btnConverterGray_Click(object sender, EventArgs e)
        {
            if (imgView.ImageControl.Image != null)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                if (cbTodasPaginas.Checked == false)
                {
                    ChangePixelFormatCommand cmd = new ChangePixelFormatCommand();
                    try
                    {
                        if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat) && (imgView.ImageControl.Image.PixelFormat != PixelFormat.Pixel8bppGrayscale))
                        {
                            cmd.NewPixelFormat = PixelFormat.Pixel8bppGrayscale;
                            imgView.ApplyCommand(cmd);
                            prGetInfoImagem();
                        }
                        else
                            System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        // The finally block restores the cursor anyway. This earlier reset makes
                        // it normal while the error box is open.
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Falha ao converter a imagem." + "\n" + ex.Message, "ERRO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.ConverterGray, 0, BinarizeMethod.ThresholdPercent);
                }
            }
        }

        /// <summary>
        /// Uses the ModoGlobal mode, which prConvertePB turns into OtsuThreshold.
        /// </summary>
        private void btnConverterPB_Click(object sender, EventArgs e)
        {
            prConvertePB(solveNor.util.TipoConversaoPB.ModoGlobal);
        }

        /// <summary>
        /// Binarizes the current page, or all pages through prProcessaMultiplas. tipoConversao maps
        /// to a BinarizeMethod: Simples to ThresholdPercent, Dinamico to KapurThreshold, ModoGlobal
        /// to OtsuThreshold and Adaptativo to AdaptiveThreshold. The mapping is written out in both
        /// branches, so a new mode has to be added in both places.
        /// </summary>
        private void prConvertePB(solveNor.util.TipoConversaoPB tipoConversao)
        {
            if (imgView.ImageControl.Image != null)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                if (cbTodasPaginas.Checked == false)
                {
                    BinarizeCommand bcmd = new BinarizeCommand();
                    try
                    {
                        // An unsupported format gets a message. An exception from the command is
                        // reported and leaves the page as it was, and the finally block restores
                        // the cursor.
                        if (bcmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                        {
                            // If tipoConversao matches none of the four values, no method is
                            // assigned, and bcmd runs with the method it was created with.
                            if (tipoConversao == solveNor.util.TipoConversaoPB.Simples)
                            {
                                bcmd.BinarizationMethod = BinarizeMethod.ThresholdPercent;                               
                            }
                            else if(tipoConversao == solveNor.util.TipoConversaoPB.Dinamico)
                            {
                                bcmd.BinarizationMethod = BinarizeMethod.KapurThreshold;
                            }
                            else if (tipoConversao == solveNor.util.TipoConversaoPB.ModoGlobal)
                            {
                                bcmd.BinarizationMethod = BinarizeMethod.OtsuThreshold;
                            }
                            else if (tipoConversao == solveNor.util.TipoConversaoPB.Adaptativo)
                            {
                                bcmd.BinarizationMethod = BinarizeMethod.AdaptiveThreshold;
                            }

                            // For example, btnConverterPB_Click passes ModoGlobal, so bcmd runs
                            // here with OtsuThreshold.
                            imgView.ApplyCommand(bcmd);

                            prGetInfoImagem();
                        }
                        else
                            System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        System.Windows.Forms.MessageBox.Show("Falha ao converter a imagem." + "\n" + ex.Message, "ERRO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
                else
                {
                    // Starts as AdaptiveThreshold, so a value outside the four listed keeps that
                    // method in all-pages mode.
                    BinarizeMethod metodo = BinarizeMethod.AdaptiveThreshold;

                    if (tipoConversao == solveNor.util.TipoConversaoPB.Simples)
                    {
                        metodo = BinarizeMethod.ThresholdPercent;
                    }
                    else if (tipoConversao == solveNor.util.TipoConversaoPB.Dinamico)
                    {
                        metodo = BinarizeMethod.KapurThreshold;
                    }
                    else if (tipoConversao == solveNor.util.TipoConversaoPB.ModoGlobal)
                    {
                        metodo = BinarizeMethod.OtsuThreshold;
                    }
                    else if (tipoConversao == solveNor.util.TipoConversaoPB.Adaptativo)
                    {
                        metodo = BinarizeMethod.AdaptiveThreshold;
                    }

                    // This is the only call in this region whose third argument depends on user
                    // input.
                    prProcessaMultiplas(solveNor.util.Comando.ConverterPB, 0, metodo);
                }
            }
        }

        /// <summary>
        /// Runs DocumentDespeckleCommand. This handler and the ones after it share one shape: wait
        /// cursor, nothing more if there is no image, then in single-page mode a pixel-format check
        /// that either applies the command and calls prGetInfoImagem or shows "not supported", and
        /// otherwise prProcessaMultiplas with the matching Comando. The cursor is reset at the end.
        /// </summary>
        private void btnRemoverRuidos_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    DocumentDespeckleCommand cmd = new DocumentDespeckleCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.RemocaoRuidos, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Straightens a skewed page with AutoDeskewCommand, or passes Comando.Endireitar for all
        /// pages.
        /// </summary>
        private void btnAlinhar_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    // The settings are fixed here: white fill for the area the rotation uncovers,
                    // CropMode Trim, Precision 2 and ExtractBoundary on. The format check below
                    // reads only the image, so setting them first changes nothing when the format
                    // is refused.
                    AutoDeskewCommand cmd = new AutoDeskewCommand();
                    cmd.BackgroundColor = Color.White;
                    cmd.CropMode = AutoDeskewCropMode.Trim;
                    cmd.Precision = 2;
                    cmd.ExtractBoundary = true;

                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }else
                {
                    prProcessaMultiplas(solveNor.util.Comando.Endireitar, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs MorphoDocumentCommand with MorphoDocumentMode.Thicken. btnEscurecerTexto_Click uses
        /// the same command with Thin, so the two differ only in the mode set.
        /// </summary>
        private void btnClarearTexto_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    MorphoDocumentCommand cmd = new MorphoDocumentCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        // Mode is set only after the format check passes, right before the command
                        // is applied.
                        cmd.Mode = MorphoDocumentMode.Thicken;
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.ClarearTexto, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Same flow as btnClarearTexto_Click, with MorphoDocumentMode.Thin and
        /// Comando.EscurecerTexto.
        /// </summary>
        private void btnEscurecerTexto_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    MorphoDocumentCommand cmd = new MorphoDocumentCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        cmd.Mode = MorphoDocumentMode.Thin;
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.EscurecerTexto, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs MarginCropCommand at RunSpeed.Fastest on the current page, or passes
        /// Comando.RemocaoMargensBrancas for all pages.
        /// </summary>
        private void btnApagarBordasBrancas_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    MarginCropCommand cmd = new MarginCropCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        cmd.SpeedFactor = RunSpeed.Fastest;
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);                    
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.RemocaoMargensBrancas, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs AdvancedBorderRemovalCommand at RunSpeed.Fastest, or passes
        /// Comando.RemoverBordasPretas for all pages.
        /// </summary>
        private void btnApagarBordasPretas_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    AdvancedBorderRemovalCommand cmd = new AdvancedBorderRemovalCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        cmd.SpeedFactor = RunSpeed.Fastest;

                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.RemoverBordasPretas, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs HolePunchRemovalCommand at RunSpeed.Fastest. HolePunchLocation is
        /// ImageEdges.Automatic, so no edge is fixed in advance.
        /// </summary>
        private void btnRemoverFuros_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    HolePunchRemovalCommand cmd = new HolePunchRemovalCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        cmd.SpeedFactor = RunSpeed.Fastest;
                        cmd.HolePunchLocation = ImageEdges.Automatic;
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.RemocaoFuros, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs AutoContrastCommand with its default settings, or passes Comando.CorrecaoContraste
        /// for all pages.
        /// </summary>
        private void btnCorrecaoContraste_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    AutoContrastCommand cmd = new AutoContrastCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.CorrecaoContraste, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs AutoColorCommand with its default settings, or passes Comando.CorrecaoCores for all
        /// pages.
        /// </summary>
        private void btnCorrecaoCores_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    AutoColorCommand cmd = new AutoColorCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.CorrecaoCores, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs AutoLevelsCommand with its default settings, or passes Comando.CorrecaoNiveis for
        /// all pages.
        /// </summary>
        private void btnCorrecaoNiveis_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    AutoLevelsCommand cmd = new AutoLevelsCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        imgView.ApplyCommand(cmd);                        
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.CorrecaoNiveis, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs LineRemovalCommand limited to horizontal lines at RunSpeed.Fastest, with
        /// ReconnectBrokenCharacters on. The all-pages path passes
        /// Comando.RemocaoLinhasHorizontais.
        /// </summary>
        private void btnRemoverLinhasHorizontais_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (cbTodasPaginas.Checked == false)
                {
                    LineRemovalCommand cmd = new LineRemovalCommand();
                    if (cmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        cmd.SpeedFactor = RunSpeed.Fastest;
                        cmd.ReconnectBrokenCharacters = true;
                        cmd.Orientation = LineOrientations.Horizontal;
                        imgView.ApplyCommand(cmd);
                        prGetInfoImagem();
                    }
                    else
                        System.Windows.Forms.MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                
                }
                else
                {
                    prProcessaMultiplas(solveNor.util.Comando.RemocaoLinhasHorizontais, 0, BinarizeMethod.ThresholdPercent);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        #endregion

    }
}
