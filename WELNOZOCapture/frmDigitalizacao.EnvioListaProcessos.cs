/*
 * Sends queued documents to the server in the background and handles the form's file-list,
 * page-viewer and tree/combo events. A BackgroundWorker's DoWork builds the queue from files in
 * global.gsFilaEnvio that have a same-named .ind file, fetches one token and posts each .ind JSON
 * to Api/Documento/Capturar. It feeds ProgressChanged through ReportProgress and the shared
 * giTotalBytesEnviados. RunWorkerCompleted hides the progress controls and turns tmEnvio back on,
 * after DoWork turned it off. Clicking a process-type node fills the document-type combo from the
 * server and then replays the organisational-tree click so the process grid reloads for the new
 * type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using AForge.Video.DirectShow;
using Atalasoft.Annotate.UI;
using Atalasoft.Imaging;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.PdfDoc;
using solveNor;
using Newtonsoft.Json;
using Tesseract;
using VideoCapture = AForge.Video.DirectShow.VideoCaptureDevice;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : Form
    {
        private void bwEnviaDocs_DoWork(object sender, DoWorkEventArgs e)
        {
            // The timer stays off for the whole pass and is only switched back on in
            // RunWorkerCompleted, so it cannot trigger while this pass is still running.
            tmEnvio.Enabled = false;

            string lsRetorno = "";
            string lsJsonInd = "";

            // Starts at 1 because it is reported before each upload: with 3 queued files the bar
            // receives 1, 2 and 3.
            int liContador = 1;

            if (System.IO.Directory.Exists(global.gsFilaEnvio))
            {
                string[] laArquivos = System.IO.Directory.GetFiles(global.gsFilaEnvio, "*.*");

                ArrayList slArquivos = new ArrayList();

                foreach (string lsArquivo in laArquivos)
                {
                    // Companion files (.ind, .p7b, .erroenvio) are never queued themselves, so an
                    // error log written by an earlier pass does not turn into a document to send.
                    if (System.IO.Path.GetExtension(lsArquivo).Trim().ToLower() != ".ind" &&
                        System.IO.Path.GetExtension(lsArquivo).Trim().ToLower() != ".p7b" &&
                        System.IO.Path.GetExtension(lsArquivo).Trim().ToLower() != ".erroenvio")
                    {
                        // The folder path is joined to the bare name with no separator, so
                        // gsFilaEnvio must already end with one. Example: scan001.tif is queued
                        // only if scan001.ind exists beside it, and scan002.pdf with no .ind is
                        // left in the folder.
                        if (System.IO.File.Exists(global.gsFilaEnvio + System.IO.Path.GetFileNameWithoutExtension(lsArquivo) + ".ind"))
                            slArquivos.Add(lsArquivo);
                    }
                }

                if (slArquivos.Count > 0)
                {
                    // DoWork runs off the UI thread, so the bar's maximum is set through
                    // BeginInvoke. Count + 1 keeps the last reported value (Count) below the
                    // maximum.
                    BeginInvoke(new Action(() =>
                    {
                        pBarEnvio.Maximum = slArquivos.Count + 1;
                    }));

                    // The token is requested once and reused in the query string of every upload
                    // in this pass.
                    string loToken = util.fsGetToken(global.gsUsuario, global.gsSenha, ref lsRetorno, global.gsExternalBaseURL);

                    using (WebClient loWb = new WebClient())
                    {
                        loWb.Encoding = Encoding.UTF8;

                        // Each file runs inside its own try, so an exception for one file is
                        // logged beside it and the loop goes on with the next one.
                        foreach (object loItem in slArquivos)
                        {
                            try
                            {
                                // The size is added to the running total before the upload, so
                                // failed files are counted in the KB label too.
                                int liTamanhoArq = util.fiGetFileSize(loItem.ToString());

                                giTotalBytesEnviados += liTamanhoArq;

                                bwEnviaDocs.ReportProgress(liContador);
                                liContador++;

                                byte[] laPayLoad = null;
                                byte[] laP7b = null;

                                string lsNomeArq = System.IO.Path.GetFileNameWithoutExtension(loItem.ToString());
                                string lsExtensao = System.IO.Path.GetExtension(loItem.ToString()).Trim().Replace(".", "").ToUpper();


                                // The file may be gone between listing and processing. In that
                                // case nothing is sent or logged, but the counter has already
                                // advanced.
                                if (System.IO.File.Exists(loItem.ToString()))
                                {                                    
                                    // The single & makes both reads run even when the first fails,
                                    // and either failure sends the file to the read-error branch
                                    // below. Both reads write their messages into the same
                                    // lsRetorno.
                                    if (util.fbLeArquivoByte(loItem.ToString(), ref laPayLoad, ref lsRetorno) &
                                        util.fbLeArquivoString(global.gsFilaEnvio + lsNomeArq + ".ind", ref lsJsonInd, ref lsRetorno, false)) 
                                    {                                        
                                        // The .p7b is optional. When it is missing, laP7b stays
                                        // null and the upload still goes ahead.
                                        if (System.IO.File.Exists(global.gsFilaEnvio + lsNomeArq + ".p7b"))
                                        {                                            
                                            util.fbLeArquivoByte(global.gsFilaEnvio + lsNomeArq + ".p7b", ref laP7b, ref lsRetorno);
                                        }
                                                                                

                                        IPHostEntry ipHostInfo = Dns.GetHostEntry(Dns.GetHostName());
                                        // First() throws if every address is filtered out. That
                                        // exception lands in the per-file catch and is logged as a
                                        // communication failure.
                                        IPAddress ipAddress = ipHostInfo.AddressList.Where(a => !a.IsIPv6LinkLocal && !a.IsIPv6Multicast && !a.IsIPv6SiteLocal).First();
                                        string ip = ipAddress.ToString();

                                        loWb.Encoding = Encoding.UTF8;
                                        loWb.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                                        string lsUrl = global.gsExternalBaseURL + "Api/Documento/Capturar";

                                        // The posted body is the .ind JSON text. The reply is
                                        // parsed dynamically, so a reply with no Error member
                                        // throws at the next line and is caught per file.
                                        dynamic loRetornoPost = JsonConvert.DeserializeObject(loWb.UploadString(lsUrl + "?token=" + loToken, "POST", lsJsonInd));

                                        // An empty or whitespace Error means success. Only then
                                        // are the document and its companions removed. File.Delete
                                        // does not throw for a missing .p7b, and a stale
                                        // .erroenvio from an earlier attempt is cleared.
                                        if (String.IsNullOrWhiteSpace(loRetornoPost.Error.ToString()))
                                        {
                                            System.IO.File.Delete(loItem.ToString());
                                            System.IO.File.Delete(global.gsFilaEnvio + lsNomeArq + ".ind");
                                            System.IO.File.Delete(global.gsFilaEnvio + lsNomeArq + ".p7b");
                                            if (System.IO.File.Exists(global.gsFilaEnvio + lsNomeArq + ".erroenvio"))
                                                 System.IO.File.Delete(global.gsFilaEnvio + lsNomeArq + ".erroenvio");
                                        }
                                        else
                                        {
                                            // On a server-reported error every file is kept, so
                                            // the document stays queued for the next pass. The
                                            // .erroenvio file only records the latest failure
                                            // message with a timestamp.
                                            string lsArqErro = global.gsFilaEnvio + lsNomeArq + ".erroenvio";
                                            string lsMsgErro = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - Falha no envio (comunicação/servidor)" + Environment.NewLine +
                                                loRetornoPost.Error.ToString();
                                            string lsRetErro = "";

                                            util.fbGravaArquivoString(lsArqErro, lsMsgErro, ref lsRetErro);
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the document or its .ind could not be read.
                                        // The message carries whatever lsRetorno holds after both
                                        // reads.
                                        string lsArqErro = global.gsFilaEnvio + lsNomeArq + ".erroenvio";
                                        string lsMsgErro = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - Falha no envio (leitura de arquivos)" +
                                            Environment.NewLine + lsRetorno;
                                        string lsRetErro = "";

                                        util.fbGravaArquivoString(lsArqErro, lsMsgErro, ref lsRetErro);
                                    }
                                                                       
                                }

                                         
                            }
                            catch(Exception ex)
                            {
                                string lsRetErro = "";
                                // Uses the same name.erroenvio convention as the other failure
                                // branches, so each document has at most one error log beside it.
                                util.fbGravaArquivoString(global.gsFilaEnvio + System.IO.Path.GetFileNameWithoutExtension(loItem.ToString()) + ".erroenvio",
                                    DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - Falha no envio (comunicação/servidor)" + Environment.NewLine + ex.Message, ref lsRetErro);
                            }
                        }                                 
                    }
                }
            }

            // The result is set to true whatever happened to individual files. Failures are only
            // visible through the .erroenvio files.
            e.Result = true; // Envio finalizado           
        }

        private void bwEnviaDocs_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the controls can be set directly. The value is the 1-based
            // file counter, not a percentage.
            pBarEnvio.Value = e.ProgressPercentage;
            // The total shown comes from giQtdTotalArquivos, not from the queue size counted in
            // DoWork.
            pBarEnvio.Text = "Arquivo " + e.ProgressPercentage.ToString() + " / " + giQtdTotalArquivos.ToString();
            // Integer division rounds down: 1500 bytes shows "1 KB" and 900 bytes shows "0 KB".
            lblBytes.Text = (giTotalBytesEnviados / 1024).ToString() + " KB";
        }

        private void bwEnviaDocs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pBarEnvio.Visible = false;
            lblBytes.Visible = false;
            // Resets the label for the next pass and re-enables the queue timer that DoWork
            // disabled.
            lblBytes.Text = "0 kb";
            tmEnvio.Enabled = true;
        }

        private void imgView_KeyDown_1(object sender, KeyEventArgs e)
        {
            // The Delete key removes the viewer's selected pages only after a Yes, and only from
            // the viewer. Files on disk are not touched here.
            if (e.KeyCode == Keys.Delete)
                if (MessageBox.Show("Confirma a exclusão da página selecionada?\nEsta operação não pode ser desfeita.", "MENSAGEM"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    imgView.RemoveSelected();
                }
        }

        private void lvArquivos_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the first selected item is acted on, even when several are selected.
            if (lvArquivos.SelectedItems != null && lvArquivos.SelectedItems.Count > 0)
            {
                if (e.KeyCode == Keys.Delete)
                {
                    // The list shows bare file names, so the full path is rebuilt from
                    // global.gsDirArquivos.
                    string lsArquivoSel = global.gsDirArquivos + lvArquivos.SelectedItems[0].Text;

                    if (System.IO.File.Exists(lsArquivoSel))
                    {
                        if (MessageBox.Show("Confirma a exclusão do arquivo selecionado?"
                            , "CONFIRMAÇÃO"
                            , MessageBoxButtons.YesNo
                            , MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            try
                            {
                                // If the file being deleted is the one loaded in the viewer, the
                                // viewer is cleared and gsNomeArquivoAtual emptied first, so the
                                // form no longer points at the removed file.
                                if (global.gsDirArquivos + gsNomeArquivoAtual == lsArquivoSel)
                                {
                                    imgView.Clear();
                                    prGetInfoImagem();
                                    gsNomeArquivoAtual = "";
                                }

                                // The list item is removed only after the delete succeeds, so on
                                // an exception the entry stays visible and the error is shown.
                                System.IO.File.Delete(lsArquivoSel);
                                lvArquivos.Items.RemoveAt(lvArquivos.SelectedItems[0].Index);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Falha ao excluir o arquivo.\n" + ex.Message
                                    , "FALHA"
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
            }
        }

        private void lvArquivos_DragEnter(object sender, DragEventArgs e)
        {
            //Controleira o tipo de ponteiro do mouse enquanto o mesmo esta com a operação drag/drop ativa. No caso, esta tratando somente arquivos
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        private void lvArquivos_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string lsMensagem = "";

                // Copia o arquivo para a pasta de arquivos, caso exista o mesmo não é copiado.                       
                string[] laArquivos = (string[])(e.Data.GetData(DataFormats.FileDrop));
                this.Cursor = Cursors.WaitCursor;

                for (int i = 0; i <= laArquivos.Length - 1; i++)
                {
                    // Files with a disallowed extension are skipped, and their full source paths
                    // are collected for the final warning.
                    if (fbExtensaoPermitida(laArquivos[i].GetExtensaoArquivo()))
                    {
                        string lsNomeArquivo = laArquivos[i].NomeArquivoComExtensao();

                        // An existing file with the same name is never overwritten. The clash is
                        // reported and the next dropped file is processed.
                        if (System.IO.File.Exists(global.gsDirArquivos + lsNomeArquivo))
                        {
                            lsMensagem += "Arquivo " + lsNomeArquivo + " não foi adicionado pois já existe outro com mesmo nome.\n";
                        }
                        else
                        {
                            try
                            {
                                System.IO.File.Copy(laArquivos[i], global.gsDirArquivos + lsNomeArquivo);

                                // Only files that were copied successfully are added to the list.
                                // A copy failure is appended to the message with its reason.
                                prAddListView(lsNomeArquivo);
                            }
                            catch (Exception ex)
                            {
                                lsMensagem += "*Falha ao adicionar " + lsNomeArquivo + "\n" + ex.Message + "\n";
                            }
                        }
                    }
                    else
                    {
                        lsMensagem += laArquivos[i] + "\n";
                    }
                }

                // The count label is refreshed once after the whole drop, from the list's actual
                // item count.
                lblQtdArquivos.Text = lvArquivos.Items.Count.ToString();

                this.Cursor = Cursors.Default;

                // All problems from one drop are reported together in a single dialog, only when
                // at least one file was rejected.
                if (lsMensagem != "")
                    MessageBox.Show("Os arquivos a seguir não foram adicionados.\n\n" + lsMensagem
                        , "MENSAGEM"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Warning);
            }
            else
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show("Somente arquivos são permitidos."
                    , "MENSAGEM"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Warning);
            }
        }


        private void trvArvoreProcessos_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The combo, index panel and grid are cleared first, and DoEvents repaints them before
            // the blocking web call below.
            cbTpDocsProcessos.Items.Clear();
            pnIndicesProcessos.Controls.Clear();
            gvProcessos.DataSource = null;
            Application.DoEvents();

            // Each node's Tag must hold a TiposProcesso. Its code is placed in the URL path.
            string lsProcesso = ((TiposProcesso)e.Node.Tag).CodTipoProcesso.ToString();

            using (WebClient wc = new WebClient())
            {
                string lsUrl = string.Format("{0}Api/Helper/ConsultarTiposDocumentos/{1}", global.gsExternalBaseURL, lsProcesso);
                wc.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                // A synchronous download on the UI thread, so the form does not respond until the
                // server answers.
                dynamic response = JsonConvert.DeserializeObject(wc.DownloadString(lsUrl));
                prMontaComboTpDocsProcesso(response);
            }

            // Posiciona o combo imediato.
            if (trvArvoreOrganizacional.SelectedNode != null)
            {
                // Simulates a left click on the node already selected in the organisational tree,
                // so the process grid reloads for the newly chosen process type.
                TreeNodeMouseClickEventArgs loArgs = new TreeNodeMouseClickEventArgs(trvArvoreOrganizacional.SelectedNode,
                    MouseButtons.Left, 1, trvArvoreOrganizacional.SelectedNode.Bounds.X,
                    trvArvoreOrganizacional.SelectedNode.Bounds.Y);

                trvArvoreOrganizacional_NodeMouseClick(this, loArgs);
            }
        }

        private void prMontaComboTpDocsProcesso(dynamic obj)
        {
            cbTpDocsProcessos.Items.Clear();
            // The response must expose TiposDocumentos with DscTipoDocumento and CodTipoDocumento.
            // Because binding is dynamic, missing members fail only at run time.
            foreach (dynamic tpDoc in obj.TiposDocumentos)
            {

                ComboboxItem loItem = new ComboboxItem();
                loItem.Text = tpDoc.DscTipoDocumento;
                loItem.Value = tpDoc.CodTipoDocumento;

                cbTpDocsProcessos.Items.Add(loItem);
            }
        }

        private void cbTpDocsProcessos_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnIndicesProcessos.Controls.Clear();
            // The selected item's Value is turned into text and then parsed as an int, so it must
            // hold a numeric document-type code.
            string lsTpDocumento = (cbTpDocsProcessos.SelectedItem as solveNor.ComboboxItem).Value.ToString();

            // Rebuilds the index input fields in the process panel for the chosen document type.
            // The panel is cleared just before, so fields from the previous type do not remain.
            prMontaCampos(Int32.Parse(lsTpDocumento), ref pnIndicesProcessos);

            // Switches the action button to its publish state once a document type is chosen.
            btnGravarEnviar.ImageIndex = 1;
            btnGravarEnviar.Text = "Publicar Documento";
        }
                

        private void trvArvoreOrganizacional_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The grid is cleared on every click, but it is reloaded only for nodes whose
            // CodTipoItem is "E".
            gvProcessos.DataSource = null;
            ArvoreOrganizacional loArvore = (ArvoreOrganizacional)e.Node.Tag;
            if (loArvore.CodTipoItem == "E")
            {
                // Verifica se há algum tipo de processo selecionado. Como o treeview não permite acesso o min é verificar antes,
                // sem esta validação reclamava caso a pessoa selecione somente o estabelecimento sem antes escolher um tipo de processo.
                if (trvArvoreProcessos.SelectedNode != null)
                {
                    // The grid query needs both the process type and the establishment code. With
                    // no process node selected, the grid stays empty.
                    TiposProcesso loTipProc = (TiposProcesso)trvArvoreProcessos.SelectedNode.Tag;
                    prCarregaGridProcessos(loTipProc.CodTipoProcesso.ToString(), loArvore.CodEstabelecimento.ToString());
                }
            }
        }
    }
}
