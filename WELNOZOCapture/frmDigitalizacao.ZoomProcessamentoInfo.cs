/*
 * Gives the scanning form its viewer tools: zoom and fit buttons, undo, vertical line removal on
 * one page, a batch routine that runs one imaging command over every page, a status refresh for
 * the selected page, and a timer that scans the send queue. Single-page actions apply a command to
 * the viewer's current image and then call prGetInfoImagem so the labels match the new pixels. The
 * all-pages path goes through prProcessaMultiplas, which empties the viewer and refills it page by
 * page from a temporary TIFF. tmEnvio_Tick resets the giQtdTotalArquivos and giTotalBytesEnviados
 * counters and the progress controls before starting the bwEnviaDocs background worker.
 */
using static solveNor.util;
using System;
using System.Windows.Forms;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : Form
    {
        /// <summary>
        /// Removes vertical lines either from the page on screen or, when cbTodasPaginas is
        /// checked, from every page through prProcessaMultiplas. If no image is loaded, nothing
        /// runs and only the cursor changes and returns to normal.
        /// </summary>
        private void btnRemoverLinhasVerticais_Click(object sender, EventArgs e)
        {
            // The wait cursor is set before the check and reset at the end, so it covers both the
            // single-page and the all-pages path.
            Cursor = Cursors.WaitCursor;
            if (imgView.ImageControl.Image != null)
            {
                if (!cbTodasPaginas.Checked)
                {
                    Atalasoft.Imaging.ImageProcessing.Document.LineRemovalCommand lineRemovalCmd = new Atalasoft.Imaging.ImageProcessing.Document.LineRemovalCommand();
                    // Some pixel formats are not accepted by the command, so the operator gets a
                    // message and the image is left as it is instead of the command being applied.
                    if (!lineRemovalCmd.IsPixelFormatSupported(imgView.ImageControl.Image.PixelFormat))
                    {
                        MessageBox.Show("Comando não suportado neste tipo de imagem.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Uses the same settings as the RemocaoLinhasVerticais branch of
                        // prProcessaMultiplas, so one page and all pages give the same result.
                        lineRemovalCmd.SpeedFactor = Atalasoft.Imaging.ImageProcessing.Document.RunSpeed.Best;
                        lineRemovalCmd.ReconnectBrokenCharacters = true;
                        lineRemovalCmd.Orientation = Atalasoft.Imaging.ImageProcessing.Document.LineOrientations.Vertical;
                        // Applying through the viewer changes only the displayed page; the labels
                        // are refreshed right after because the size or format may differ from
                        // before.
                        imgView.ApplyCommand(lineRemovalCmd);
                        prGetInfoImagem();
                    }
                }
                else
                {
                    prProcessaMultiplas(Comando.RemocaoLinhasVerticais);
                }
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Switches the viewer to fit the page width; with no image loaded, the click does nothing.
        /// </summary>
        private void btnFitWidth_Click(object sender, EventArgs e)
        {
            if (imgView.ImageControl.Image != null)
            {
                imgView.ImageControl.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.FitToWidth;
            }
        }

        /// <summary>
        /// Switches the viewer to show the whole page; with no image loaded, the click does
        /// nothing.
        /// </summary>
        private void btnFitAll_Click(object sender, EventArgs e)
        {
            if (imgView.ImageControl.Image != null)
            {
                imgView.ImageControl.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFit;
            }
        }

        private void btnMaisZoom_Click(object sender, EventArgs e)
        {
            if (imgView.ImageControl.Image != null)
            {
                // Both the control's AutoZoom and the viewer's zoom mode are set to None first, so
                // a fit mode chosen earlier does not recompute the zoom and undo the manual step.
                imgView.ImageControl.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.None;
                imgView.ImageControl.Centered = false;
                imgView.SetZoomMode(Atalasoft.Imaging.WinControls.AutoZoomMode.None);
                // Each click adds a fixed 0.2 to the zoom factor, for example 1.0 becomes 1.2.
                imgView.ImageControl.Zoom += 0.2;
            }
        }

        private void btnMenosZoom_Click(object sender, EventArgs e)
        {
            if (imgView.ImageControl.Image != null)
            {
                imgView.ImageControl.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.None;
                imgView.ImageControl.Centered = false;
                imgView.SetZoomMode(Atalasoft.Imaging.WinControls.AutoZoomMode.None);
                // The guard keeps the factor from going too low: at 0.3 one click gives about 0.1,
                // but at 0.25 the click leaves the zoom unchanged. The lowest value these buttons
                // can reach is therefore about 0.1.
                if (imgView.ImageControl.Zoom >= 0.3)
                {
                    imgView.ImageControl.Zoom -= 0.2;
                }
            }
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Undo runs only when an image is shown and the viewer holds at least one undo step.
            // Pages rebuilt by prProcessaMultiplas cannot be undone.
            if (imgView.ImageControl.Image != null && imgView.UndoCount > 0)
            {
                imgView.Undo();
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Applies one command to every page by saving all pages to a temporary TIFF, clearing the
        /// viewer and adding each page back from that file. Because the viewer is rebuilt, earlier
        /// undo steps no longer cover these pages, which is why the operator must confirm first.
        /// iAngulo is used only by Rotacionar, binMethod only by ConverterPB.
        /// </summary>
        private void prProcessaMultiplas(Comando Comando, System.Int32 iAngulo = 0, Atalasoft.Imaging.ImageProcessing.Document.BinarizeMethod binMethod = Atalasoft.Imaging.ImageProcessing.Document.BinarizeMethod.Estimate)
        {
            Atalasoft.Imaging.AtalaImage pgImage;
            // With no thumbnails, there is nothing to save to the temporary file, so the operator
            // is asked to open a file first.
            if (imgView.ThumbnailControl.Items.Count <= 0)
            {
                MessageBox.Show("Abra um arquivo antes.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (MessageBox.Show("Confirma o processamento de todas as imagens? Esta operação não poderá ser desfeita.", "MENSAGEM", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Cursor = Cursors.WaitCursor;
                // The temporary file name is the temp folder plus the time of day, for example
                // Temp143005.tif. global.gsDirTemp is joined by plain concatenation, so it must
                // end with a path separator.
                string sTemp = global.gsDirTemp + "Temp" + DateTime.Now.ToString("HHmmss") + ".tif";
                Atalasoft.Imaging.Codec.TiffEncoder imgEncoder = new Atalasoft.Imaging.Codec.TiffEncoder();
                System.Drawing.Rectangle rectMargin;
                rectMargin = new System.Drawing.Rectangle();
                // The selection is copied before the viewer is saved and cleared, so every page is
                // cropped by RecortarManual with the same rectangle. Without a selection the
                // rectangle stays all zeros.
                if (imgView.ImageControl.Selection != null)
                {
                    rectMargin = new System.Drawing.Rectangle(imgView.ImageControl.Selection.Bounds.X, imgView.ImageControl.Selection.Bounds.Y, imgView.ImageControl.Selection.Bounds.Width, imgView.ImageControl.Selection.Bounds.Height);
                }

                imgEncoder.Compression = Atalasoft.Imaging.Codec.TiffCompression.Default;
                // The quality setting affects only pages the encoder stores with JPEG compression.
                imgEncoder.JpegQuality = 100;
                // Writes every page in the viewer into one multipage TIFF. That file is the only
                // copy of the pages while the viewer is empty.
                imgView.Save(sTemp, imgEncoder);
                // After the clear, prGetInfoImagem finds no selected thumbnail and sets the labels
                // to N/D and the page count to 0 until pages are added again.
                imgView.Clear();
                prGetInfoImagem();
                using (Atalasoft.Imaging.FileSystemImageSource iis = new Atalasoft.Imaging.FileSystemImageSource(sTemp, true))
                {
                    pbar.Value = 0;
                    // The progress bar counts frames in the temporary file, one step per page.
                    pbar.Maximum = iis.Count;
                    pbar.Visible = true;
                    // Reset moves the source back to the first frame, so the loop reads the pages
                    // in their saved order.
                    iis.Reset();
                    while (iis.HasMoreImages())
                    {
                        pbar.Text = "Processando imagem " + (pbar.Value + 1) + " / " + pbar.Maximum;
                        // Repaints only the progress bar, so no clicks or keys are handled while
                        // the viewer is being rebuilt.
                        pbar.Refresh();
                        // Each branch below adds exactly one image for this frame, either the
                        // processed result or the original, so page count and page order stay the
                        // same.
                        pgImage = iis.AcquireNext();
                        if (Comando == Comando.ConverterPB)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.BinarizeCommand binPage;
                            binPage = new Atalasoft.Imaging.ImageProcessing.Document.BinarizeCommand();

                            // Pages in a format the command cannot take are added back unchanged
                            // instead of being skipped.
                            if (!binPage.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                // The method comes from the caller and defaults to Estimate.
                                binPage.BinarizationMethod = binMethod;
                                imgView.Add(binPage.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.ConverterGray)
                        {
                            Atalasoft.Imaging.ImageProcessing.ChangePixelFormatCommand grayCommand;
                            grayCommand = new Atalasoft.Imaging.ImageProcessing.ChangePixelFormatCommand();

                            // A page that is already 8-bit grayscale, or whose format the command
                            // does not accept, is added back as it is.
                            if (!grayCommand.IsPixelFormatSupported(pgImage.PixelFormat) | pgImage.PixelFormat.Equals(Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                grayCommand.NewPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale;
                                imgView.Add(grayCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.Endireitar)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.AutoDeskewCommand deSkew = new Atalasoft.Imaging.ImageProcessing.Document.AutoDeskewCommand();
                            if (!deSkew.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                // Areas uncovered by the rotation are filled with white, and the
                                // page is cropped or padded automatically around the straightened
                                // content.
                                deSkew.BackgroundColor = System.Drawing.Color.White;
                                deSkew.CropMode = Atalasoft.Imaging.ImageProcessing.Document.AutoDeskewCropMode.AutoCropOrPad;
                                deSkew.ExtractBoundary = true;
                                deSkew.Precision = 2;
                                imgView.Add(deSkew.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.Rotacionar)
                        {
                            Atalasoft.Imaging.ImageProcessing.Transforms.RotateCommand rtCommand = new Atalasoft.Imaging.ImageProcessing.Transforms.RotateCommand();

                            // Angle, pixel-format handling and white fill are set only for a
                            // nonzero angle; at 0 the command is applied with its default
                            // settings.
                            if (iAngulo != 0)
                            {
                                rtCommand.ApplyToAnyPixelFormat = true;
                                rtCommand.Angle = iAngulo;
                                rtCommand.BackgroundColor = System.Drawing.Color.White;
                            }
                            imgView.Add(rtCommand.Apply(pgImage).Image, "", "");
                        }
                        else if (Comando == Comando.RecortarManual)
                        {
                            // The crop runs only if the selection fits inside the page. For
                            // example, a selection at X=100 with width 500 needs a page at least
                            // 600 pixels wide; a smaller page is added uncropped.
                            if (pgImage.Width >= rectMargin.Width + rectMargin.Left & pgImage.Height >= rectMargin.Height + rectMargin.Top)
                            {
                                Atalasoft.Imaging.ImageProcessing.CropCommand croppage;
                                croppage = new Atalasoft.Imaging.ImageProcessing.CropCommand();
                                croppage.CropRect = rectMargin;
                                croppage.ApplyToAnyPixelFormat = true;
                                imgView.Add(croppage.Apply(pgImage).Image, "", "");
                            }
                            else
                            {
                                imgView.Add(pgImage, "", "");
                            }
                        }
                        else if (Comando == Comando.RemocaoFuros)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.HolePunchRemovalCommand rmFurCommand = new Atalasoft.Imaging.ImageProcessing.Document.HolePunchRemovalCommand();

                            if (!rmFurCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                rmFurCommand.SpeedFactor = Atalasoft.Imaging.ImageProcessing.Document.RunSpeed.Best;
                                // Hole punches are searched only along the left edge of each page.
                                rmFurCommand.HolePunchLocation = Atalasoft.Imaging.ImageProcessing.Document.ImageEdges.Left;
                                imgView.Add(rmFurCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.RemocaoLinhasHorizontais)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.LineRemovalCommand rmLineHorizontal = new Atalasoft.Imaging.ImageProcessing.Document.LineRemovalCommand();
                            if (!rmLineHorizontal.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                // Same settings as the vertical branch, but with horizontal
                                // orientation.
                                rmLineHorizontal.SpeedFactor = Atalasoft.Imaging.ImageProcessing.Document.RunSpeed.Best;
                                rmLineHorizontal.ReconnectBrokenCharacters = true;
                                rmLineHorizontal.Orientation = Atalasoft.Imaging.ImageProcessing.Document.LineOrientations.Horizontal;
                                imgView.Add(rmLineHorizontal.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.RemocaoLinhasVerticais)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.LineRemovalCommand rmLineVertical = new Atalasoft.Imaging.ImageProcessing.Document.LineRemovalCommand();
                            if (!rmLineVertical.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                rmLineVertical.SpeedFactor = Atalasoft.Imaging.ImageProcessing.Document.RunSpeed.Best;
                                rmLineVertical.ReconnectBrokenCharacters = true;
                                rmLineVertical.Orientation = Atalasoft.Imaging.ImageProcessing.Document.LineOrientations.Vertical;
                                imgView.Add(rmLineVertical.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.RemocaoMargensBrancas)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.MarginCropCommand rmMargin = new Atalasoft.Imaging.ImageProcessing.Document.MarginCropCommand();
                            if (!rmMargin.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                rmMargin.SpeedFactor = Atalasoft.Imaging.ImageProcessing.Document.RunSpeed.Best;
                                imgView.Add(rmMargin.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.RemocaoRuidos | Comando == Comando.RemocaoRuidosDoc)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.DocumentDespeckleCommand despeckleCommand = new Atalasoft.Imaging.ImageProcessing.Document.DocumentDespeckleCommand();
                            if (!despeckleCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                imgView.Add(despeckleCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.RemoverBordasPretas)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.AdvancedBorderRemovalCommand rmBordersCommand = new Atalasoft.Imaging.ImageProcessing.Document.AdvancedBorderRemovalCommand();
                            if (!rmBordersCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                rmBordersCommand.SpeedFactor = Atalasoft.Imaging.ImageProcessing.Document.RunSpeed.Best;
                                imgView.Add(rmBordersCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.ClarearTexto)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.MorphoDocumentCommand dilateCommand = new Atalasoft.Imaging.ImageProcessing.Document.MorphoDocumentCommand();
                            if (!dilateCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                // ClarearTexto uses the Dilate mode here, and EscurecerTexto below
                                // uses Erode.
                                dilateCommand.Mode = Atalasoft.Imaging.ImageProcessing.Document.MorphoDocumentMode.Dilate;
                                imgView.Add(dilateCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.EscurecerTexto)
                        {
                            Atalasoft.Imaging.ImageProcessing.Document.MorphoDocumentCommand erodeCommand = new Atalasoft.Imaging.ImageProcessing.Document.MorphoDocumentCommand();
                            if (!erodeCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                erodeCommand.Mode = Atalasoft.Imaging.ImageProcessing.Document.MorphoDocumentMode.Erode;
                                imgView.Add(erodeCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.CorrecaoContraste)
                        {
                            Atalasoft.Imaging.ImageProcessing.Effects.AutoContrastCommand autoCommand = new Atalasoft.Imaging.ImageProcessing.Effects.AutoContrastCommand();
                            if (!autoCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                imgView.Add(autoCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.CorrecaoCores)
                        {
                            Atalasoft.Imaging.ImageProcessing.Effects.AutoColorCommand colorCommand = new Atalasoft.Imaging.ImageProcessing.Effects.AutoColorCommand();
                            if (!colorCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                imgView.Add(colorCommand.Apply(pgImage).Image, "", "");
                            }
                        }
                        else if (Comando == Comando.CorrecaoNiveis)
                        {
                            Atalasoft.Imaging.ImageProcessing.Effects.AutoLevelsCommand autoCommand = new Atalasoft.Imaging.ImageProcessing.Effects.AutoLevelsCommand();
                            if (!autoCommand.IsPixelFormatSupported(pgImage.PixelFormat))
                            {
                                imgView.Add(pgImage, "", "");
                            }
                            else
                            {
                                imgView.Add(autoCommand.Apply(pgImage).Image, "", "");
                            }
                        }

                        // The frame is handed back to the source once per page, after its image or
                        // processed copy is in the viewer.
                        iis.Release(pgImage);
                        pbar.Value += 1;
                    }
                    pbar.Value = 1;
                    pbar.Text = "";
                    pbar.Visible = false;
                    // Selecting the first thumbnail brings page one back into the main view after
                    // the rebuild.
                    if (imgView.ThumbnailControl.Items.Count > 0)
                    {
                        imgView.ThumbnailControl.Items[0].Selected = true;
                    }
                }

                // The temporary TIFF is deleted only after the using block has disposed the image
                // source that read it.
                System.IO.File.Delete(sTemp);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills the status labels from the selected page: color mode, pixel size, resolution with
        /// physical size, and the page count. With no selected thumbnail it shows N/D and 0 and
        /// returns before touching the image.
        /// </summary>
        private void prGetInfoImagem()
        {
            // The early return resets the text of the color label but not its colors, so a later
            // unmatched format keeps the last colors shown.
            if (imgView.ThumbnailControl.SelectedItems.Count <= 0)
            {
                lblModoCor.Text =  "N/D";
                lblDimensoes.Text =  "N/D";
                lblSelecao.Text =  "N/D";
                lblResolucao.Text =  "N/D";
                lblQtdPaginas.Text = "0";
                return;
            }
            lblQtdPaginas.Text = imgView.ThumbnailControl.Items.Count.ToString();

            // Each known format gets a text and a color class: orange for grayscale and 8-bit
            // indexed, green for 1-bit black and white, red for color and 4-bit indexed. A format
            // not listed leaves lblModoCor as it was.
            var pF = imgView.ImageControl.Image.PixelFormat;
            if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel16bppGrayscale))
            {
                lblModoCor.Text =  "Tons de Cinza (16bppGrayscale)";
                lblModoCor.BackColor = System.Drawing.Color.Orange;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel16bppGrayscaleAlpha))
            {
                lblModoCor.Text =  "Tons de Cinza (16bppGrayscaleAlpha)";
                lblModoCor.BackColor = System.Drawing.Color.Orange;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed))
            {
                lblModoCor.Text =  "P & B (1bppIndexed)";
                lblModoCor.BackColor = System.Drawing.Color.Green;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel24bppBgr))
            {
                lblModoCor.Text =  "Colorido (24bppBgr)";
                lblModoCor.BackColor = System.Drawing.Color.Red;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel32bppBgr))
            {
                lblModoCor.Text =  "Colorido (32bppBgr)";
                lblModoCor.BackColor = System.Drawing.Color.Red;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel32bppBgra))
            {
                lblModoCor.Text =  "Colorido (32bppBgra)";
                lblModoCor.BackColor = System.Drawing.Color.Red;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel32bppCmyk))
            {
                lblModoCor.Text =  "Colorido (32bppCmyk)";
                lblModoCor.BackColor = System.Drawing.Color.Red;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel48bppBgr))
            {
                lblModoCor.Text =  "Colorido (48bppBgr)";
                lblModoCor.BackColor = System.Drawing.Color.Red;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel4bppIndexed))
            {
                lblModoCor.Text =  "Colorido (4bppIndexed)";
                lblModoCor.BackColor = System.Drawing.Color.Red;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel64bppBgra))
            {
                lblModoCor.Text =  "Colorido (64bppBgra)";
                lblModoCor.BackColor = System.Drawing.Color.Red;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale))
            {
                lblModoCor.Text =  "Tons de Cinza (8bppGrayscale)";
                lblModoCor.BackColor = System.Drawing.Color.Orange;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            else if (pF.Equals(Atalasoft.Imaging.PixelFormat.Pixel8bppIndexed))
            {
                lblModoCor.Text =  "Tons de Cinza (8bppIndexed)";
                lblModoCor.BackColor = System.Drawing.Color.Orange;
                lblModoCor.ForeColor = System.Drawing.Color.White;
            }
            lblDimensoes.Text =  imgView.ImageControl.Image.Width + " x " + imgView.ImageControl.Image.Height;
            // Resolution is shown rounded to whole numbers per axis, for example 300 x 300.
            lblResolucao.Text =  imgView.ImageControl.Image.Resolution.X.ToString("F0") + " x " + imgView.ImageControl.Image.Resolution.Y.ToString("F0");

            double imgWidth;
            double imgHeight;
            // Pixels divided by resolution gives inches, and times 2.54 gives centimeters. For
            // example, 2480 pixels at 300 gives 8.27 inches, or 21.00 cm.
            imgWidth = imgView.ImageControl.Image.Width / imgView.ImageControl.Image.Resolution.X;
            imgHeight = imgView.ImageControl.Image.Height / imgView.ImageControl.Image.Resolution.Y;

            imgHeight = imgHeight * 2.54;
            imgWidth = imgWidth * 2.54;
            lblResolucao.Text += " (" + imgWidth.ToString("F2") + " x " + imgHeight.ToString("F2") + ") cm";
        }

        /// <summary>
        /// Cancels the viewer's context menu while no pages are loaded, so none of its commands can
        /// run on an empty viewer.
        /// </summary>
        private void mnuViewer_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (imgView.ThumbnailControl.Items.Count <= 0)
            {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Checks the send queue on each tick. The timer is turned off first, so another tick
        /// cannot start a second scan or worker while this one runs.
        /// </summary>
        private void tmEnvio_Tick(object sender, System.EventArgs e)
        {
            tmEnvio.Enabled = false;
            try
            {
                string[] sFiles;
                // global.gsFilaEnvio is joined to file names by plain concatenation below, so it
                // must end with a path separator.
                sFiles = System.IO.Directory.GetFiles(global.gsFilaEnvio, "*.*");
                System.Collections.ArrayList sFilesList;
                sFilesList = new System.Collections.ArrayList();
                // A file is queued only if it is not itself an .ind file and an .ind file with the
                // same base name exists. For example, lote1.pdf is sent only when lote1.ind is
                // present.
                foreach (var aFile in sFiles)
                {
                    // Faz um swich para verificar se existe outro tipo de arquivos na fila que não podemos enviar
                    if (System.IO.Path.GetExtension(aFile).Trim().ToLower().Replace(".", "") != "ind" && System.IO.File.Exists(global.gsFilaEnvio + System.IO.Path.GetFileNameWithoutExtension(aFile) + ".ind"))
                        sFilesList.Add(aFile);
                }
                if (sFilesList.Count > 0)
                {
                    // The total, the progress bar and the byte counter are all reset before the
                    // worker starts, so a new batch never shows the previous batch's numbers.
                    giQtdTotalArquivos = sFilesList.Count;
                    // Atualiza o label com o totalizador da fila
                    pBarEnvio.Visible = true;
                    pBarEnvio.Value = 0;
                    pBarEnvio.Maximum = giQtdTotalArquivos;
                    pBarEnvio.Minimum = 0;
                    pBarEnvio.Text = "Arquivo 1 / " + giQtdTotalArquivos;
                    lblBytes.Text = "0 kb";
                    lblBytes.Visible = true;
                    tmEnvio.Enabled = false;
                    giTotalBytesEnviados = 0;
                    // The timer is left off while the worker runs, so this tick cannot queue the
                    // same files again.
                    bwEnviaDocs.RunWorkerAsync();
                }
                else
                {

                    // Se não tem remessa na fila tenta novamente depois de um intervalo
                    tmEnvio.Enabled = true;
                }
            }
            catch (Exception)
            {
                // A failed scan of the queue or a busy worker must not stop later ticks.
                tmEnvio.Enabled = true;
            }

        }
    }
}
