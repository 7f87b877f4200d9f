/*
 * Loads open processes from a web API into the gvProcessos grid and switches the image viewer
 * between pan and selection mouse modes. prCarregaGridProcessos posts a JSON filter built from the
 * logged-in user, copies each returned process into a DataTable, binds it and then hides, renames
 * and sizes columns by name. The two click handlers share the gModoSelecao field and set the
 * cursor, mouse tool and context menu to match it.
 */
using static solveNor.util;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.Sql;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Atalasoft.Annotate.UI;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Transforms;
using Atalasoft.Imaging.WinControls;
using Atalasoft.PdfDoc;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : Form
    {
        void prCarregaGridProcessos(string sCodigoTipoProcesso, string sCodigoEstabelecimento)
        {
            using (WebClient client = new WebClient())
            {
                // The type code is wrapped in brackets, so "5" is sent as "[5]", and the status
                // filter is a fixed list literal rather than a parameter.
                var postData = new
                {
                    CodTipoProcesso = "[" + sCodigoTipoProcesso + "]",
                    StatusProcesso = "['A', 'P']",
                    IncluirProcesssosAnexados = false,
                    CodEmpresa = @global.gobjLogin.Usuario.CodEmpresa.Value,
                    CodUsuario = @global.gobjLogin.Usuario.CodUsuario.Value,
                    CodEstabelecimentoIndexacao = sCodigoEstabelecimento
                };

                var requestData = JsonConvert.SerializeObject(postData);

                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                // UploadString posts the JSON to the helper endpoint and blocks until it replies.
                // Errors are not caught here, so a failed request propagates to the caller and the
                // grid keeps its previous data.
                dynamic res = JsonConvert.DeserializeObject(client.UploadString(@global.gsExternalBaseURL + "Api/Helper/PesquisarProcessos", requestData));

                // The order of these columns must match the positional arguments given to Rows.Add
                // in the loop below.
                DataTable dtProcessos = new DataTable();
                dtProcessos.Columns.Add("CodProcesso", typeof(long));
                dtProcessos.Columns.Add("CodTipoProcesso", typeof(long));
                dtProcessos.Columns.Add("DscTipoProcesso", typeof(string));
                dtProcessos.Columns.Add("DscIndexadores", typeof(string));
                dtProcessos.Columns.Add("CodEstabelecimento", typeof(long));
                dtProcessos.Columns.Add("NomeEstabelecimento", typeof(string));
                dtProcessos.Columns.Add("CodSituacao", typeof(string));
                dtProcessos.Columns.Add("NumFase", typeof(int));
                dtProcessos.Columns.Add("QtdDocumentos", typeof(int));
                dtProcessos.Columns.Add("DscTempoAbertura", typeof(string));
                dtProcessos.Columns.Add("DscTempoFase", typeof(string));
                dtProcessos.Columns.Add("QtdObservacoes", typeof(int));

                // Members of the parsed response are resolved at runtime. If the Processos
                // collection is absent, the loop fails.
                foreach (var s in res.Processos)
                    dtProcessos.Rows.Add(s.CodProcesso, s.CodTipoProcesso, s.DscTipoProcesso, s.DscIndexadores, s.CodEstabelecimento, s.NomeEstabelecimento, s.CodSituacao, s.NumFase, s.QtdDocumentos, s.DscTempoAbertura, s.DscTempoFase, s.QtdObservacoes);

                // Setting DataSource replaces any table bound earlier. The column lookups below
                // rely on the grid having generated columns named after the table's columns.
                gvProcessos.DataSource = dtProcessos;
                // Hidden columns stay in the bound table; they are only not displayed.
                gvProcessos.Columns["CodProcesso"].Visible = false;
                gvProcessos.Columns["CodTipoProcesso"].Visible = false;
                gvProcessos.Columns["DscIndexadores"].Visible = false;
                gvProcessos.Columns["CodEstabelecimento"].Visible = false;
                gvProcessos.Columns["NomeEstabelecimento"].Visible = false;
                gvProcessos.Columns["DscTempoFase"].Visible = false;
                gvProcessos.Columns["QtdObservacoes"].Visible = false;

                gvProcessos.Columns["DscTipoProcesso"].HeaderText = "Tipo Processo";
                gvProcessos.Columns["CodSituacao"].HeaderText = "Status";
                gvProcessos.Columns["NumFase"].HeaderText = "Fase";
                gvProcessos.Columns["QtdDocumentos"].HeaderText = "Qtd.Docs";
                gvProcessos.Columns["DscTempoAbertura"].HeaderText = "Abertura";

                // Text columns fit their cell contents, while the short numeric and status columns
                // fit their header text.
                gvProcessos.Columns["DscTipoProcesso"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
                gvProcessos.Columns["CodSituacao"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                gvProcessos.Columns["NumFase"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                gvProcessos.Columns["QtdDocumentos"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                gvProcessos.Columns["DscTempoAbertura"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            }
        }

        private void btnPan_Click(System.Object sender, System.EventArgs e)
        {
            // Pan mode clears any current selection and uses the general viewer menu.
            gModoSelecao = ModoSelecao.Pan;
            GetViewer(imgView).Cursor = Cursors.Hand;
            imgView.ImageControl.Cursor = Cursors.Hand;
            imgView.ImageControl.MouseTool = MouseToolType.Pan;
            imgView.ImageControl.Selection = null;
            imgView.ImageControl.ContextMenuStrip = mnuViewer;
            AnnotationCursors.DefaultCursor = Cursors.Default;
        }
        private void btnSelecao_Click(System.Object sender, System.EventArgs e)
        {
            // Selection mode keeps the existing selection and switches to the mnuViewerIndices
            // menu for work on the selected area.
            gModoSelecao = ModoSelecao.Sel;
            GetViewer(imgView).Cursor = Cursors.Cross;
            imgView.ImageControl.Cursor = Cursors.Cross;
            imgView.ImageControl.MouseTool = MouseToolType.Selection;
            imgView.ImageControl.ContextMenuStrip = mnuViewerIndices;
            AnnotationCursors.DefaultCursor = Cursors.Default;
        }
    }
}
