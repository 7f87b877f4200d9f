/*
 * Validates the index fields typed for a scanned or imported document and builds the JSON sent
 * with it, and drives the TWAIN scanner and the image viewer. fbValidaIndices reads the selected
 * organizational tree item, the document type and, in process mode, the selected process row, then
 * walks the loaded index fields to build a "campos" array or stop at the first invalid one.
 * Scanning starts in btnDigitalizar_Click and prScan, which configures and opens the chosen
 * device. Pages then arrive through the dTwain event handlers, which append them to imgView and
 * re-enable the buttons that prStatusBotoes disabled. The viewer handlers support dropping files,
 * deleting pages and showing the selection size.
 */
using Atalasoft.Annotate.UI;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Transforms;
using Atalasoft.Imaging.WinControls;
using Atalasoft.PdfDoc;
using Atalasoft.Twain;
using Newtonsoft.Json;
using solveNor;
using static solveNor.util;
using AForge.Video;
using AForge.Video.DirectShow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : Form
    {
        /// <summary>
        /// Returns true and fills sJson only when every check passes; on failure it shows a message
        /// and returns false. In document mode (bProcesso false) with no indexer filled, it returns
        /// early with a JSON that marks capture without classification. Otherwise it builds a JSON
        /// header, then appends one object per filled field from gIndices.ConjuntoIndices.Campos,
        /// reading each value from the control in pnPainel whose name equals NomCampo.
        /// bSemClassificacao tells the caller which of the two shapes was produced.
        /// </summary>
        bool fbValidaIndices(bool bProcesso, ref bool bSemClassificacao, ref string sJson, Panel pnPainel)
        {
            bool bRetorno = false;
            sJson = "";

            string sValoresCampos = "";
            Int64 iCodProcessoSelecionado = 0;
            int iCodTipoDocumento = 0;

            // The organizational tree must have a selection, because its Tag supplies the
            // establishment code used in every JSON shape.
            if (trvArvoreOrganizacional.SelectedNode == null)
            {
                MessageBox.Show("Escolha algum item da árvore organizacional.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return bRetorno;
            }

            // Only items whose CodTipoItem is "E" are accepted here; any other item type stops the
            // method before a code is read.
            if (((ArvoreOrganizacional)trvArvoreOrganizacional.SelectedNode.Tag).CodTipoItem != "E")
            {
                MessageBox.Show("Na árvore organizacional, escolha um item que seja do tipo Estabelecimento.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return bRetorno;
            }

            // In process mode this value is later replaced by the codEstabelecimento cell of the
            // selected process row.
            Int64 iCodEstabelecimento = (Int64)((ArvoreOrganizacional)trvArvoreOrganizacional.SelectedNode.Tag).CodEstabelecimento;

            // Document mode takes the type from the documental tree. If no node is selected or its
            // Tag is not an ArvoreDocumental, the exception is swallowed and iCodTipoDocumento
            // stays 0, which is written as null in the JSON.
            if (!bProcesso)
            {
                try
                {
                    iCodTipoDocumento = (int)((ArvoreDocumental)trvArvoreDocumental.SelectedNode.Tag).CodTipoDocumento;
                }
                catch (Exception ex)
                {
                }

            }
            else
            {
                // Process mode takes the type from the combo instead, and a missing choice is
                // refused.
                if (cbTpDocsProcessos.SelectedItem != null)
                {
                    iCodTipoDocumento = Convert.ToInt32(((ComboboxItem)cbTpDocsProcessos.SelectedItem).Value);
                }
                else
                {
                    MessageBox.Show("Escolha um tipo de documento para realizar a indexação do processo.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }


            if (bProcesso)
            {
                // An empty grid and a grid with rows but no selection get different messages; both
                // stop the method.
                if (gvProcessos.Rows.Count > 0)
                {
                    if (gvProcessos.SelectedRows.Count > 0)
                    {
                        DataGridViewRow rowProcSelecionado = gvProcessos.SelectedRows[0];
                        iCodEstabelecimento = (Int64)rowProcSelecionado.Cells["codEstabelecimento"].Value;
                        iCodProcessoSelecionado = (Int64)rowProcSelecionado.Cells["CodProcesso"].Value;
                    }
                    else
                    {
                        MessageBox.Show("É obrigatória a escolha de um processo.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("Nenhum processo escolhido.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            // At least one page must be loaded in the viewer before any index check runs.
            if (imgView.ThumbnailControl.Items.Count <= 0)
            {
                MessageBox.Show("Digitalize ou importe ao menos uma imagem.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return bRetorno;
            }


            // Computed in both modes and passed back through the ref parameter, but only document
            // mode uses it to choose the early return below.
            bSemClassificacao = !ExisteIndexadorPreenchido();

            if (!bProcesso)
            {
                if (bSemClassificacao)
                {
                    // Early result for an unclassified document: indCapturarSemClassificar is
                    // true, codProcesso is null and there is no "campos" array.
                    sJson = "{" +
                            "\"codTipoProcesso\": null," +
                            "\"codTipoDocumento\": " + (iCodTipoDocumento == 0 ? "null" : iCodTipoDocumento.ToString()) + "," +
                            "\"codEstabelecimento\": " + iCodEstabelecimento.ToString() + "," +
                            "\"codTipoDispositivo\": \"I\"," +
                            " \"indCapturarSemClassificar\": true," +
                            "\"codProcesso\": null," +
                            "\"contentType\": \"application/pdf\"," +
                            "\"imagem\": byte[]" +
                            "} ";
                    return true;
                }
            }
            else
            {
                // A process cannot be sent without indexes, so a missing field set is refused
                // instead of being sent unclassified.
                if (gIndices.ConjuntoIndices == null || gIndices.ConjuntoIndices.Campos == null)
                {
                    MessageBox.Show("Nenhum índice preenchido. Para processo, a indexação é obrigatória.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            if (!bProcesso)
            {
                // The header is left open with a trailing ", " so that either the "campos" array
                // is appended or those two characters are cut off when no field has a value.
                sJson = "{" +
                            "\"codTipoProcesso\": null," +
                            "\"codTipoDocumento\": " + (iCodTipoDocumento == 0 ? "null" : iCodTipoDocumento.ToString()) + "," +
                            "\"codEstabelecimento\": " + iCodEstabelecimento.ToString() + "," +
                            "\"codTipoDispositivo\": \"I\"," +
                            " \"indCapturarSemClassificar\": false," +
                            "\"codProcesso\": null," +
                            "\"contentType\": \"application/pdf\"," +
                            "\"imagem\": byte[], ";
            }
            else
            {
                // Same header as document mode, except codProcesso carries the selected process
                // row's code.
                sJson = "{" +
                            "\"codTipoProcesso\": null," +
                            "\"codTipoDocumento\": " + (iCodTipoDocumento == 0 ? "null" : iCodTipoDocumento.ToString()) + "," +
                            "\"codEstabelecimento\": " + iCodEstabelecimento.ToString() + "," +
                            "\"codTipoDispositivo\": \"I\"," +
                            " \"indCapturarSemClassificar\": false," +
                            "\"codProcesso\": " + iCodProcessoSelecionado.ToString() + "," +
                            "\"contentType\": \"application/pdf\"," +
                            "\"imagem\": byte[], ";
            }

            // Fields with no matching control are skipped, but they still reach the line that sets
            // bRetorno to true. Controls.Find with false searches only the panel's direct
            // children.
            foreach (Campo cp in gIndices.ConjuntoIndices.Campos)
            {
                // The control's runtime type must match its CodTipoCampo (and, for text types,
                // whether DscMascara is empty), because each branch below casts it directly.
                if (pnPainel.Controls.Find(cp.NomCampo, false).FirstOrDefault() != null)
                {
                    Control txt = pnPainel.Controls.Find(cp.NomCampo, false)[0];

                    // Text, masked and numeric types ("s", "m", "n") share this branch; a
                    // non-empty DscMascara means the control is a MaskedTextBox.
                    if (cp.CodTipoCampo.ToLower() == "s" | cp.CodTipoCampo.ToLower() == "m" | cp.CodTipoCampo.ToLower() == "n")
                    {
                        string sValorCampo = "";

                        if (cp.DscMascara != "")
                        {
                            sValorCampo = ((MaskedTextBox)txt).Text;
                        }
                        else
                        {
                            sValorCampo = ((TextBox)txt).Text;
                        }

                        // Strips every character that is neither a word character nor whitespace,
                        // so the mask's literals don't count as content. For example,
                        // "123.456.789-09" becomes "12345678909", whose length 11 passes the cpf
                        // check.
                        Regex rgx = new Regex(@"[^\w\s]");
                        string sValorSemMascara = rgx.Replace(sValorCampo, "");

                        // A required empty field returns at once, without focusing the control and
                        // without clearing sJson, unlike the break paths below.
                        if (sValorSemMascara.Trim() == "" & cp.IndObrigatorio)
                        {
                            MessageBox.Show("O campo " + cp.DscLabelCampo + " é obrigatório.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        else if (cp.DscMascara.ToLower() == "cpf" & sValorSemMascara.Trim() != "")
                        {
                            if (sValorSemMascara.Trim().Length != 11)
                            {
                                MessageBox.Show("O campo " + cp.DscLabelCampo + " deve conter 11 dígitos.", "Mensagem", MessageBoxButtons.OK);
                                txt.Focus();
                                bRetorno = false;
                                break;
                            }
                            else
                            {
                                // The JSON keeps the text exactly as shown in the control,
                                // including mask punctuation; JsonConvert.ToString adds the quotes
                                // and escapes.
                                sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": " + JsonConvert.ToString(sValorCampo) + "},";
                            }
                        }
                        else if (cp.DscMascara.ToLower() == "cnpj" & sValorSemMascara.Trim() != "")
                        {
                            if (sValorSemMascara.Trim().Length != 14)
                            {
                                MessageBox.Show("O campo " + cp.DscLabelCampo + " deve conter 14 dígitos.", "Mensagem", MessageBoxButtons.OK);
                                txt.Focus();
                                bRetorno = false;
                                break;
                            }
                            else
                            {
                                sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": " + JsonConvert.ToString(sValorCampo) + "},";
                            }
                        }
                        else if (cp.DscMascara.ToLower() == "cpf_cnpj" & sValorSemMascara.Trim() != "")
                        {
                            // Either length is accepted: 11 digits for CPF, 14 for CNPJ. A 12- or
                            // 13-digit value is refused.
                            if ((sValorSemMascara.Trim().Length != 11) & (sValorSemMascara.Trim().Length != 14))
                            {
                                MessageBox.Show("O campo " + cp.DscLabelCampo + " deve conter 11 dígitos se for CPF ou 14 dígitos se for CNPJ.", "Mensagem", MessageBoxButtons.OK);
                                txt.Focus();
                                bRetorno = false;
                                break;
                            }
                            else
                            {
                                sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": " + JsonConvert.ToString(sValorCampo) + "},";
                            }
                        }
                        else if (sValorSemMascara.Trim() != "")
                        {
                            // Fields with any other mask, or none, are only checked for being
                            // non-empty after stripping.
                            sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": " + JsonConvert.ToString(sValorCampo) + "},";
                        }
                    }
                    else if (cp.CodTipoCampo.ToLower() == "v")
                    {
                        string sMoedaCampo = ((CurrencyTextBox)txt).Text;

                        decimal dValor;
                        if (sMoedaCampo.Trim() == "" | decimal.TryParse(sMoedaCampo, out dValor))
                        {
                            if ((sMoedaCampo.Trim() == "" & cp.IndObrigatorio))
                            {
                                MessageBox.Show("O campo " + cp.DscLabelCampo + " é obrigatório.", "Mensagem", MessageBoxButtons.OK);
                                bRetorno = false;
                                txt.Focus();
                                break;
                            }
                            else if (sMoedaCampo.Trim() != "")
                            {
                                // The value is parsed with the current culture but written with a
                                // period and two decimals, so a parsed 1234.5 is sent as "1234.50"
                                // in quotes.
                                sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": \"" + dValor.ToString("F2", new System.Globalization.CultureInfo("en-US")) + "\"},";
                            }
                        }
                        else
                        {
                            MessageBox.Show("O campo " + cp.DscLabelCampo + " quando preenchido deve ter um valor válido.", "Mensagem", MessageBoxButtons.OK);
                            bRetorno = false;
                            txt.Focus();
                            break;
                        }
                    }
                    else if (cp.CodTipoCampo.ToLower() == "d")
                    {
                        // The stripped text only decides whether the date is empty; the full
                        // masked text is what gets parsed and sent.
                        string sData = ((MaskedTextBox)txt).Text;
                        Regex rgx = new Regex(@"[^\w\s]");
                        string sValorSemMascara = rgx.Replace(sData, "");

                        if (sValorSemMascara.Trim() == "" & cp.IndObrigatorio)
                        {
                            MessageBox.Show("O campo " + cp.DscLabelCampo + " é obrigatório.", "Mensagem", MessageBoxButtons.OK);
                            bRetorno = false;
                            txt.Focus();
                            break;
                        }
                        else if (sValorSemMascara.Trim() != "")
                        {
                            DateTime dtData;
                            // DateTime.TryParse uses the current culture, so the order of day and
                            // month accepted depends on the machine's settings.
                            if (!DateTime.TryParse(sData, out dtData))
                            {
                                MessageBox.Show("O campo " + cp.DscLabelCampo + " deve ser uma data válida.", "Mensagem", MessageBoxButtons.OK);
                                bRetorno = false;
                                txt.Focus();
                                break;
                            }
                            else
                            {
                                sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": " + JsonConvert.ToString(sData) + "},";
                            }
                        }
                    }
                    else if (cp.CodTipoCampo.ToLower() == "i")
                    {
                        // The emptiness test uses the stripped text, but the unstripped control
                        // text is what gets written.
                        string sDecimal = ((DecimalTextBox)txt).Text;
                        Regex rgx = new Regex(@"[^\w\s]");
                        string sValorSemMascara = rgx.Replace(sDecimal, "");

                        if (sValorSemMascara.Trim() == "" & cp.IndObrigatorio)
                        {
                            MessageBox.Show("O campo " + cp.DscLabelCampo + " é obrigatório.", "Mensagem", MessageBoxButtons.OK);
                            bRetorno = false;
                            txt.Focus();
                            break;
                        }
                        else if (sValorSemMascara.Trim() != "")
                        {
                            sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": " + JsonConvert.ToString(sDecimal) + "},";
                        }
                    }
                    else if (cp.CodTipoCampo.ToLower() == "l")
                    {
                        string sValorCampo = ((ComboBox)txt).Text;

                        // The "-- selecione --" entry, compared after trimming and lowercasing,
                        // counts as no choice.
                        if ((sValorCampo.Trim() == "" | (sValorCampo.Trim().ToLower() == "-- selecione --")) & cp.IndObrigatorio)
                        {
                            MessageBox.Show("O campo " + cp.DscLabelCampo + " é obrigatório.", "Mensagem", MessageBoxButtons.OK);
                            bRetorno = false;
                            txt.Focus();
                            break;
                        }
                        else if (sValorCampo.Trim() != "" & (sValorCampo.Trim().ToLower() != "-- selecione --"))
                        {
                            // The selected item's value is written without quotes after CodLista,
                            // next to the displayed text in Valor.
                            string sCodItemLista = ((ComboBox)txt).SelectedValue.ToString();
                            sValoresCampos += "{\"NomCampo\":\"" + cp.NomCampo + "\", \"Valor\": " + JsonConvert.ToString(sValorCampo) + ", CodLista: " + sCodItemLista + "},";
                        }
                    }
                }

                // Set after each field that passes; every refusal sets it false before its break.
                bRetorno = true;
            }

            // A process needs at least one field value. This check also runs after a break, so a
            // refused field in process mode with nothing collected before it shows a second
            // message.
            if (bProcesso & sValoresCampos == "")
            {
                MessageBox.Show("Campos obrigatórios (em vermelho) devem ser preenchidos.", "Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (sValoresCampos != "")
            {
                // Drops the comma left after the last field object before closing the array and
                // the root object.
                sValoresCampos = sValoresCampos.Remove(sValoresCampos.Length - 1);
                sJson += "\"campos\":[" + sValoresCampos + "]}";
            }
            else
            {
                // With no field values, the trailing ", " of the header is cut off and the object
                // is closed. For example, "...\"imagem\": byte[], " becomes "...\"imagem\":
                // byte[]}".
                sJson = sJson.Remove(sJson.Length - 2) + "}";
            }

            // A break leaves bRetorno false, so the JSON assembled so far is discarded here and
            // the caller gets an empty string.
            if (!bRetorno)
            {
                sJson = "";
            }

            return bRetorno;
        }

        /// <summary>
        /// Scans only the direct child controls of the composite viewer and returns the first
        /// AnnotateViewer found, or null when there is none.
        /// </summary>
        private AnnotateViewer GetViewer(DocumentAnnotationViewer viewer) {
            foreach (System.Windows.Forms.Control subcontrol in viewer.Controls) {
                if (subcontrol is AnnotateViewer) {
                    return (AnnotateViewer)subcontrol;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetViewer, for the first ThumbnailView child; it returns null when none
        /// exists.
        /// </summary>
        private ThumbnailView GetThumbViewer(DocumentAnnotationViewer viewer)
        {
            foreach (System.Windows.Forms.Control subcontrol in viewer.Controls)
            {
                if (subcontrol is ThumbnailView)
                {
                    return (ThumbnailView)subcontrol;
                }
            }
            return null;
        }

        /// <summary>
        /// Only a file drop gets an effect; any other data leaves Effect unchanged.
        /// </summary>
        private void imgView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {

            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// Dropped files are appended as pages of the document already open, so the drop is refused
        /// when the viewer is empty. Files whose extension fails fbExtensaoPermitida are collected
        /// and listed in one message after the loop.
        /// </summary>
        private void imgView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {

            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                string[] aArquivos;
                string sArquivosRejeitados = "";
                bool bExistePagina = false;
                if (imgView.ThumbnailControl.Items.Count > 0) {
                    bExistePagina = true;
                }
                aArquivos = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (bExistePagina) {
                    // The wait cursor covers the whole loop; prAdicionaArquivoNoAtual switches it
                    // off and back on around its own error message so the loop keeps it.
                    this.Cursor = Cursors.WaitCursor;
                    foreach (string sArquivo in aArquivos) {
                        if (fbExtensaoPermitida(sArquivo.GetExtensaoArquivo())) {
                            prAdicionaArquivoNoAtual(sArquivo);
                        } else {
                            sArquivosRejeitados += sArquivo + "\n";
                        }
                    }
                    this.Cursor = Cursors.Default;
                    if (sArquivosRejeitados != "") {
                        MessageBox.Show("Os arquivos a seguir não foram adicionados. \nSe precisar, adicione-os na área de arquivos à esquerda.\n" + sArquivosRejeitados, "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                } else {
                    MessageBox.Show("Para arrastar o conteúdo do arquivo nesta área, deve existir ao menos uma imagem sendo visualizada antes.\nSe necessário, arraste o arquivo para a lista de arquivos da área à esquerda.");
                }
            } else {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Somente arquivos são permitidos.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Each failing file is reported on its own and the caller's loop continues with the next
        /// one.
        /// </summary>
        private void prAdicionaArquivoNoAtual(string sNomeArquivo) {
            try {
                imgView.Add(sNomeArquivo, -1, "", "");
            } catch (Exception ex) {
                // The cursor is reset only while the message is shown, then restored to the wait
                // cursor because the drop loop is still running.
                this.Cursor = Cursors.Default;
                MessageBox.Show("Falha ao adicionar arquivo arrastado no arquivo em visualização.\nArquivo arrastado: " + sNomeArquivo + "\n" + ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = Cursors.WaitCursor;
            }
        }

        private void imgView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {

            // Delete removes the selected pages only after confirmation, then refreshes the page
            // count label.
            if ((e.KeyCode == Keys.Delete) && (imgView.ThumbnailControl.SelectedItems.Count > 0)) {
                if (MessageBox.Show("Confirma a exclusão da página selecionada?\nEsta operação não pode ser desfeita", "CONFIRMAÇÃO", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                    imgView.RemoveSelected();
                    lblQtdPaginas.Text = imgView.ThumbnailControl.Items.Count.ToString();
                }
            }
        }

        /// <summary>
        /// Shows the selection size in centimetres and pixels while in selection mode. Pixels are
        /// divided by the image DPI to get inches, then multiplied by 2.54; a 600-pixel width at
        /// 300 DPI gives 2 inches, shown as 5.08 cm.
        /// </summary>
        private void imgView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (gModoSelecao == ModoSelecao.Sel) {
                if (imgView.ImageControl.Selection != null) {
                    try
                    {
                        double dPolegadasWidth = imgView.ImageControl.Selection.Bounds.Size.Width / imgView.ImageControl.Image.Resolution.X;
                        double dPolegadasHeight = imgView.ImageControl.Selection.Bounds.Size.Height / imgView.ImageControl.Image.Resolution.Y;

                        double dCentimetroWidth = dPolegadasWidth * 2.54;
                        double dCentimetroHeight = dPolegadasHeight * 2.54;

                        lblSelecao.Text = dCentimetroWidth.ToString("F2") + "x" + dCentimetroHeight.ToString("F2") + " (cm) | " + imgView.ImageControl.Selection.Bounds.Size.Width + " x " + imgView.ImageControl.Selection.Bounds.Size.Height + " (pixels)";
                    }
                    catch(Exception ex)
                    {
                    }

                } else {
                    lblSelecao.Text = "N/D";
                }
            }
        }
                        
        /// <summary>
        /// Same calculation as imgView_MouseMove, repeated on click so the label also updates when
        /// a selection is made without moving the mouse.
        /// </summary>
        private void imgView_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (gModoSelecao == ModoSelecao.Sel)
            {
                if (imgView.ImageControl.Selection != null)
                {
                    try
                    {
                        double dPolegadasWidth = imgView.ImageControl.Selection.Bounds.Size.Width / imgView.ImageControl.Image.Resolution.X;
                        double dPolegadasHeight = imgView.ImageControl.Selection.Bounds.Size.Height / imgView.ImageControl.Image.Resolution.Y;

                        double dCentimetroWidth = dPolegadasWidth * 2.54;
                        double dCentimetroHeight = dPolegadasHeight * 2.54;

                        lblSelecao.Text = dCentimetroWidth.ToString("F2") + "x" + dCentimetroHeight.ToString("F2") + " (cm) | " + imgView.ImageControl.Selection.Bounds.Size.Width + " x " + imgView.ImageControl.Selection.Bounds.Size.Height + " (pixels)";
                    }
                    catch(Exception ex)
                    {
                    }

                }
                else
                {
                    lblSelecao.Text = "N/D";
                }
            }
        }

        /// <summary>
        /// Refreshes the image information each time the viewed page changes.
        /// </summary>
        private void imgView_SelectedIndexChanged(object sender, EventArgs e)
        {
            prGetInfoImagem();
        }

        #region "Scanner Functions"

        /// <summary>
        /// Closes every device the TWAIN component lists. prScan calls it before opening one, and
        /// the cancel and error handlers call it after an acquisition ends.
        /// </summary>
        private void prFechaScanners() {
            foreach (Device device in dTwain.Devices) {
                device.Close();
            }
        }

        /// <summary>
        /// prScan disables these while an acquisition runs; the finished, cancelled and error
        /// handlers and prScan's catch turn them back on.
        /// </summary>
        private void prStatusBotoes(bool bAtivo) {
            btnDigitalizar.Enabled = bAtivo;
            btnGravarEnviar.Enabled = bAtivo;
            btnGravar.Enabled = bAtivo;
            btnDescartar.Enabled = bAtivo;
            pnTratamentos.Enabled = bAtivo;
            btnFitWidth.Enabled = bAtivo;
            btnFitAll.Enabled = bAtivo;
            btnMaisZoom.Enabled = bAtivo;
            btnMenosZoom.Enabled = bAtivo;
            btnFotografar.Enabled = bAtivo;
        }

        private void prAddListView(string sNomeArquivo) {
            lvArquivos.Items.Add(sNomeArquivo);
        }

        private void prDeleteListView(string sNomeArquivo) {
        }



        /// <summary>
        /// Lists only the top level of the configured files folder, keeping files whose extension
        /// passes fbExtensaoPermitida, then updates the count label.
        /// </summary>
        private void prGetArquivos() {
            foreach (string arquivo in Directory.GetFiles(@global.gsDirArquivos, "*.*")) {
                if (fbExtensaoPermitida(arquivo.GetExtensaoArquivo())) {
                    prAddListView(arquivo.NomeArquivoComExtensao());
                }
            }
            lblQtdArquivos.Text = lvArquivos.Items.Count.ToString();
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, so an extension is accepted only if
        /// GetExtensaoArquivo returns it in one of these lowercase forms.
        /// </summary>
        private Boolean fbExtensaoPermitida(string sExtensao) {
            if (sExtensao == "pdf" |
                sExtensao == "jpg" |
                sExtensao == "png" |
                sExtensao == "tif" |
                sExtensao == "tiff" |
                sExtensao == "jpeg" |
                sExtensao == "bmp" |
                sExtensao == "gif") {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Finds the saved scanner by product name (case-insensitive), opens it and applies duplex,
        /// page count, resolution and color mode from the settings, then calls Acquire. Pages are
        /// delivered through the dTwain event handlers, which also restore the cursor and buttons.
        /// Only the first matching device is tried: both branches of the try end with break.
        /// </summary>
        private void prScan(ModoDigitalizacao ModoDigitalizacao) {
            bool bDispositivoEncontrado = false;
            prFechaScanners();

            if (Properties.Settings.Default.myScanner == "") {
                MessageBox.Show("Escolha um scanner antes.", "MENSAGEM", MessageBoxButtons.OK);
                return;
            }

            foreach (Device device in dTwain.Devices) {
                if (device.Identity.ProductName.ToLower() == Properties.Settings.Default.myScanner.ToLower()) {
                    bDispositivoEncontrado = true;
                    this.Cursor = Cursors.WaitCursor;

                    try {
                        if (device.TryOpen()) {
                            device.DocumentFeeder.Enabled = true;
                            device.DocumentFeeder.AutoFeed = true;

                            // Duplex is on only when the setting reads "sim" in any letter case;
                            // any other text turns it off.
                            if (Properties.Settings.Default.myDuplex.ToLower() == "sim") {
                                device.DuplexEnabled = true;
                            } else {
                                device.DuplexEnabled = false;
                            }

                            if (ModoDigitalizacao == ModoDigitalizacao.UmaPagina) {
                                // One-page mode takes two images with duplex, front and back of
                                // one sheet, and one image without it. -1 asks TWAIN for every
                                // page the feeder holds.
                                device.TransferCount = Properties.Settings.Default.myDuplex.ToLower() == "sim" ? 2 : 1;
                            } else {
                                device.TransferCount = -1;
                            }

                            if (Properties.Settings.Default.myResolucao != "") {
                                // A non-numeric resolution setting makes Convert.ToInt32 throw,
                                // which the catch below reports and then re-enables the buttons.
                                int iResolution = Convert.ToInt32(Properties.Settings.Default.myResolucao);
                                TwainResolution myResolution = new TwainResolution(iResolution, iResolution);

                                device.Resolution = myResolution;
                            }

                            if (Properties.Settings.Default.myModoCor != "") {
                                // Each mode sets a matching bit depth: 1 for black and white, 8
                                // for gray, 24 for color. An unrecognized text leaves the device's
                                // own pixel type.
                                if (Properties.Settings.Default.myModoCor.ToLower() == "preto e branco") {
                                    device.PixelType = ImagePixelType.BlackAndWhite;
                                    device.BitDepth = 1;
                                } else if (Properties.Settings.Default.myModoCor.ToLower() == "tons de cinza") {
                                    device.PixelType = ImagePixelType.Gray;
                                    device.BitDepth = 8;
                                } else if (Properties.Settings.Default.myModoCor.ToLower() == "colorido") {
                                    device.PixelType = ImagePixelType.Color;
                                    device.BitDepth = 24;
                                }
                            }

                            // Buttons are disabled just before Acquire so a second scan or a save
                            // can't start during the transfer.
                            prStatusBotoes(false);
                            device.HideInterface = true;
                            device.Acquire();

                        } else {
                            this.Cursor = Cursors.Default;

                            MessageBox.Show("Falha ao conectar com o scanner escolhido para digitalizar\nVerifique se o scanner está ligado e conectado ao computador.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;

                    } catch (Exception ex) {
                        this.Cursor = Cursors.Default;
                        prStatusBotoes(true);
                        MessageBox.Show("Falha ao digitalizar.\n" + ex.Message, "MENSAGEM", MessageBoxButtons.OK);


                        break;
                    }
                }
            }

            // Reached only when no listed device matched the saved name; a matching device that
            // failed to open has already shown its own message.
            if (!bDispositivoEncontrado) {
                MessageBox.Show("Scanner escolhido não está disponível, verifique se ele está ligado e conectado ao computador.\n", "MENSAGEM", MessageBoxButtons.OK);
            }

        }

        private void dTwain_ImageAcquired(object sender, AcquireEventArgs e) {
            if (e.Image != null) {
                // Each page is turned into an AtalaImage before being appended, so the viewer
                // holds its own image and the scanned bitmap is released.
                AtalaImage myImage = AtalaImage.FromBitmap(e.Image);
                e.Image.Dispose();

                // When blank-page removal is on, pages that fbIsBlankPage reports as blank are
                // disposed instead of added, so they never reach the viewer or the page count.
                if (Properties.Settings.Default.myRemoveBlankPages)
                {
                    if (!fbIsBlankPage(myImage))
                    {
                        imgView.Add(myImage, "", "");
                    }
                    else
                    {
                        myImage.Dispose();
                    }
                }
                else
                {
                    imgView.Add(myImage, "", "");
                }
            }
        }

        /// <summary>
        /// Undoes prScan's setup: normal cursor, devices closed, buttons re-enabled.
        /// </summary>
        private void dTwain_AcquireCanceled(object sender, EventArgs e) {
            this.Cursor = Cursors.Default;
            prFechaScanners();
            prStatusBotoes(true);
        }

        /// <summary>
        /// The same cleanup as a cancel, plus a warning that some pages may be missing, since pages
        /// received before the error stay in the viewer.
        /// </summary>
        private void dTwain_AsynchronousException(object sender, AsynchronousExceptionEventArgs e) {
            this.Cursor = Cursors.Default;
            prStatusBotoes(true);
            prFechaScanners();
            MessageBox.Show("Houve um erro assíncrono na digitalização.\nVerifique se todas as páginas foram digitalizadas.", "MENSAGEM", MessageBoxButtons.OK);
        }

        /// <summary>
        /// When no file name is set yet, the freshly scanned pages are saved through
        /// prGravaArquivoAtual(false) before the count label is updated.
        /// </summary>
        private void dTwain_AcquireFinished(object sender, EventArgs e) {
            if (gsNomeArquivoAtual == "") {
                prGravaArquivoAtual(false);
            }
            this.Cursor = Cursors.Default;
            prStatusBotoes(true);
            lblQtdPaginas.Text = imgView.ThumbnailControl.Items.Count.ToString();
        }

        /// <summary>
        /// The settings dialog is modal, and the scan mode is read from the settings it saves. Only
        /// "uma" and "todas" (any letter case) start a scan; the dialog is disposed on every path.
        /// </summary>
        private void btnDigitalizar_Click(object sender, EventArgs e) {

            frmConfigDigitalizar frmConfig = new frmConfigDigitalizar();
            frmConfig.ShowDialog();
            if (frmConfig.DialogResult == DialogResult.OK) {
                if (Properties.Settings.Default.myPaginas.ToLower() == "uma") {
                    prScan(solveNor.util.ModoDigitalizacao.UmaPagina);
                } 
                else if (Properties.Settings.Default.myPaginas.ToLower() == "todas") 
                {
                    prScan(solveNor.util.ModoDigitalizacao.TodasPaginas);
                } 
                else 
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("Escolha as configurações do scanner antes", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            frmConfig.Dispose();
        }

        /// <summary>
        /// Saving is refused when the viewer has no pages.
        /// </summary>
        private void btnGravar_Click(object sender, EventArgs e) {
            if (imgView.ThumbnailControl.Items.Count > 0) {
                prGravaArquivoAtual(true);
            } else {
                MessageBox.Show("O arquivo deve conter ao menos uma página.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

    }
}
