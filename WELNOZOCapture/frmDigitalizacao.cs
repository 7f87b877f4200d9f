/*
 * Drives a Windows Forms document-capture screen built on Atalasoft imaging and TWAIN acquisition.
 * On load it creates the working folders, registers PDF and TIFF decoders, wires the image
 * viewer's mouse, keyboard and drag-drop events, sets up tooltips, and prepares a background
 * worker plus a timer for sending documents. On first show it builds three trees from data held in
 * `global`: organisational units, document types and process types, each narrowed by its own
 * filter text box. The tree builders share `_ultimoNoExibido`, two leaf counters and the bold
 * font, so the order of the three calls matters. Clicking a document-type node builds that type's
 * index fields in `pnIndices`; clicking any other node clears them.
 */
using Atalasoft.Annotate.UI;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Effects;
using Atalasoft.Imaging.WinControls;
using Atalasoft.PdfDoc;
using Atalasoft.Twain;
using solveNor;
using static solveNor.util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Tesseract;
using Timer = System.Windows.Forms.Timer;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : Form
    {
        /// <summary>
        /// Last leaf node added by any of the three tree builders. The organisational builder reads
        /// it to auto-select the single visible establishment, so it must be read before the other
        /// builders overwrite it.
        /// </summary>
        TreeNode _ultimoNoExibido = null;
        /// <summary>
        /// Incremented once per leaf shown by both the documental builder and the process builder.
        /// </summary>
        int _countTiposDocumentos = 0;
        /// <summary>
        /// Count of establishment leaves shown in the organisational tree, at any depth. It is
        /// reset at the start of each organisational rebuild, and a value of exactly 1 triggers
        /// auto-selection.
        /// </summary>
        int _contEstabelecimento = 0;
        int giQtdTotalArquivos = 0;
        int giTotalBytesEnviados = 0;

        string gsNomeControleIndiceAtual = "";

        /// <summary>
        /// Bold font created lazily by whichever tree builder runs first. Every builder checks for
        /// null, so they can run in any order.
        /// </summary>
        public Font FonteNegrito { get; set; }

        string gsNomeArquivoAtual = "";

        /// <summary>
        /// Starts in Pan mode, matching the viewer's initial `MouseTool` set in Load.
        /// </summary>
        ModoSelecao gModoSelecao = ModoSelecao.Pan;
        /// <summary>
        /// Holds the current index values; a click on a non-document node clears it together with
        /// `pnIndices`.
        /// </summary>
        clIndices gIndices = new clIndices();

        /// <summary>
        /// Built and wired in Load rather than by the designer.
        /// </summary>
        BackgroundWorker bwEnviaDocs;

        IContainer components;
        Panel pnGeral;
        MenuStrip menuStrip1;
        ToolStripMenuItem configuraçõesToolStripMenuItem;
        ToolStripMenuItem sairToolStripMenuItem;
        Panel pnEsquerdo;
        Panel pnDireito;
        Panel pnSuperior;
        Splitter splitter1;
        Panel pnStatus;
        Panel pnImagem;
        Splitter splitter2;
        DocumentAnnotationViewer imgView;
        Acquisition dTwain;
        Panel pnSalvar;
        Panel pnIndices;
        Splitter splitter3;
        Panel pnArvoreOrganizacional;
        Button btnGravarEnviar;
        TextBox textFilterArvOrganizacional;
        TreeView trvArvoreOrganizacional;
        TextBox txtFiltroArvoreDocumental;
        TreeView trvArvoreDocumental;
        ImageList imgList;
        Label lblQtdPaginas;
        Label label2;
        Button btnGravar;
        Button btnDescartar;
        Panel pnInfoArquivos;
        Panel pnArquivos;
        Panel pnTopArquivos;
        ListView lvArquivos;
        Label lblQtdArquivos;
        Label label6;
        CheckBox cbGerenciarArquivos;
        Button btnRemoverPaginasBranco;
        ToolTip toolTip1;
        Panel pnViewer;
        Panel pnTratamentos;
        CheckBox cbTodasPaginas;
        internal ContextMenuStrip mnuViewerIndices;
        internal ContextMenuStrip mnuViewer;
        ImageList imgList16;
        Button btnRecortar;
        Button btnConverterPB;
        Button btnConverterGray;
        Button btnRotacionarDireita;
        Button btnAlinhar;
        Button btnRemoverRuidos;
        Button btnEscurecerTexto;
        Button btnClarearTexto;
        Button btnApagarBordasPretas;
        Button btnApagarBordasBrancas;
        Button btnCorrecaoContraste;
        Button btnCorrecaoCores;
        Button btnRemoverLinhasVerticais;
        Button btnRemoverLinhasHorizontais;
        Button btnCorrecaoNiveis;
        Button btnRemoverFuros;
        ProgressBar pbar;
        Label lblSelecao;
        Label label11;
        Label lblModoCor;
        Label label13;
        Label lblResolucao;
        Label label9;
        Label lblDimensoes;
        Label label7;
        Label lblBytes;
        Button btnUndo;
        Button btnMenosZoom;
        Button btnMaisZoom;
        Button btnFitAll;
        Button btnFitWidth;
        Timer tmEnvio;
        ProgressBar pBarEnvio;
        ImageList imgLst32;
        Button btnDigitalizar;
        TreeView trvArvoreProcessos;
        ComboBox cbTpDocsProcessos;
        Panel pnIndicesProcessos;
        DataGridView gvProcessos;
        TabControl tbIndexacao;
        TabPage tbProcessos;
        Panel pnIndProcessos;
        Splitter splitter6;
        Splitter splitter5;
        TabPage tbDocumentos;
        Panel pnIndDocumentos;
        Splitter splitter8;
        Button btnSelecao;
        Button btnPan;
        PictureBox pictureBox1;
        Label lblMsgBar;
        Button btnFotografar;
        Panel pnTitulo;
        Label label1;
        ToolStripMenuItem mnuCriarNovoArquivoComEstaPágina;
        Panel pnTituloTipoDocProcesso;
        Label label3;
        ImageList imgListBotaoEnvio;
        CheckBox chkMantemValores;
        TextBox txtFiltroArvoreProcessos;
        ToolStripMenuItem visualizaçãoDePaineisToolStripMenuItem;
        ToolStripMenuItem mostrarOcultarMesaDeTrabalhoToolStripMenuItem;
        ToolStripMenuItem mostrarOcultarIndexaçãoToolStripMenuItem;
        Button btnSWIndexacao;
        Button btnSWMesaTrabalho;

        public frmDigitalizacao()
		{
			InitializeComponent();
        }

        private void frmDigitalizacao_Load(object sender, EventArgs e)
        {
            // Each working folder is created only when missing; `CreateDirectory` also creates any
            // missing parent folders.
            if(!Directory.Exists(global.gsDirArquivos))
            {
                Directory.CreateDirectory(global.gsDirArquivos);
            }
            if (!Directory.Exists(global.gsDirTemp))
            {
                Directory.CreateDirectory(global.gsDirTemp);
            }
            if (!Directory.Exists(global.gsFilaEnvio))
            {
                Directory.CreateDirectory(global.gsFilaEnvio);
            }

            this.menuStrip1.Renderer = new MyRenderer();

            // The PDF decoder is inserted at position 0 so it is tried before any decoder already
            // registered. `Resolution` 200 sets the DPI at which PDF pages are rasterised into
            // images.
            PdfDecoder pDecoder = new PdfDecoder();
            pDecoder.Resolution = 200;
            RegisteredDecoders.Decoders.Insert(0, pDecoder);
            // The TIFF decoder is appended to the end of the list, so decoders already registered
            // take precedence for TIFF input.
            TiffDecoder tDecoder = new TiffDecoder();
            RegisteredDecoders.Decoders.Add(tDecoder);

            // Handlers go on the inner controls returned by `GetViewer` and `GetThumbViewer`, not
            // on `imgView` itself. Key presses are therefore handled on the thumbnail list, while
            // clicks, moves and drag-drop are handled on the main image.
            GetViewer(imgView).MouseClick += imgView_MouseClick;
            GetViewer(imgView).MouseMove += imgView_MouseMove;
            GetThumbViewer(imgView).KeyDown += imgView_KeyDown;
            GetViewer(imgView).DragEnter += imgView_DragEnter;
            GetViewer(imgView).DragDrop += imgView_DragDrop;
            // Pan is the starting tool, consistent with `gModoSelecao`.
            imgView.ImageControl.MouseTool = MouseToolType.Pan;


            // Runs after the decoders are registered and the viewer events are wired.
            prGetArquivos();


            toolTip1.SetToolTip(btnPan, "Move a imagem utilizando o mouse.");
            toolTip1.SetToolTip(btnSelecao, "Seleciona uma área da imagem para recorte ou reconhecimento de texto / código de barras.");
            toolTip1.SetToolTip(btnRemoverPaginasBranco, "Remove automaticamente todas as páginas em branco do documento.");
            toolTip1.SetToolTip(btnRecortar, "Recorta e mantém a área selecionada da imagem.");
            toolTip1.SetToolTip(btnRotacionarDireita, "Rotaciona a imagem para a direita em 90 graus.");
            toolTip1.SetToolTip(btnConverterGray, "Converte para tons de cinza.");
            toolTip1.SetToolTip(btnConverterPB, "Converte para preto e branco.");
            toolTip1.SetToolTip(btnRemoverRuidos, "Remove pontinhos da imagem.");
            toolTip1.SetToolTip(btnAlinhar, "Alinha automaticamente a imagem.");
            toolTip1.SetToolTip(btnClarearTexto, "Clareia o texto da imagem.");
            toolTip1.SetToolTip(btnEscurecerTexto, "Escurece o texto da imagem.");
            toolTip1.SetToolTip(btnApagarBordasBrancas, "Remove bordas brancas da imagem.");
            toolTip1.SetToolTip(btnApagarBordasPretas, "Substitui bordas pretas do documento por branco.");
            toolTip1.SetToolTip(btnRemoverFuros, "Remove marcas laterais de furos.");
            toolTip1.SetToolTip(btnCorrecaoContraste, "Ajusta automaticamente o contraste.");
            toolTip1.SetToolTip(btnCorrecaoCores, "Ajusta automaticamente as cores.");
            toolTip1.SetToolTip(btnCorrecaoNiveis, "Ajusta automaticamente os níveis (brilho, contraste e cores).");
            toolTip1.SetToolTip(btnRemoverLinhasHorizontais, "Remove linhas horizontais da imagem.");
            toolTip1.SetToolTip(btnRemoverLinhasVerticais, "Remove linhas verticais da imagem.");
            toolTip1.SetToolTip(btnUndo, "Desfaz o último tratamento aplicado.");
            toolTip1.SetToolTip(btnDigitalizar, "Digitaliza do scanner. Clique aqui ou pressione F2 em seu teclado.");
            toolTip1.SetToolTip(btnFotografar, "Tira uma foto com a webcam. Clique aqui ou pressione F4 no teclado.");
            toolTip1.SetToolTip(btnGravar, "Grava todas as alterações do arquivo atual.");
            toolTip1.SetToolTip(btnDescartar, "Fecha o arquivo atual, sem salvar.");
            toolTip1.SetToolTip(btnGravarEnviar, "Grava o arquivo, os índices e envia automaticamente para a nuvem. Clique aqui ou pressione F5 no teclado.");
            toolTip1.SetToolTip(btnFitWidth, "Ajusta exibição da imagem para a largura da tela.");
            toolTip1.SetToolTip(btnFitAll, "Ajusta a exibição da imagens para a largura e altura da tela.");
            toolTip1.SetToolTip(btnMaisZoom, "Aproxima a imagem.");
            toolTip1.SetToolTip(btnMenosZoom, "Afasta a imagem.");
            toolTip1.SetToolTip(btnSWIndexacao, "Mostra o painel de indexação (painel do lado direito).");
            toolTip1.SetToolTip(btnSWMesaTrabalho, "Mostra a mesa de trabalho (painel do lado esquerdo).");

            // The processes tab is removed from the tab control at load. Its tree is still filled
            // in Shown, but it is not reachable through this tab control.
            this.tbIndexacao.TabPages.Remove(tbProcessos);

            // The worker is configured for progress reports and cancellation, and all three
            // handlers are attached before the send timer is enabled.
            this.bwEnviaDocs = new BackgroundWorker();
            this.bwEnviaDocs.WorkerReportsProgress = true;
            this.bwEnviaDocs.WorkerSupportsCancellation = true;
            this.bwEnviaDocs.DoWork += new System.ComponentModel.DoWorkEventHandler(bwEnviaDocs_DoWork);
            this.bwEnviaDocs.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwEnviaDocs_RunWorkerCompleted);
            this.bwEnviaDocs.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bwEnviaDocs_ProgressChanged);
            // The timer is switched on last, once the worker it sits alongside is fully wired.
            this.tmEnvio.Enabled = true;
        }

        private void frmDigitalizacao_Closing(object sender, EventArgs e)
        {
            // Releases scanner resources when the form closes.
            prFechaScanners();
        }

        private void frmDigitalizacao_Shown(object sender, EventArgs e)
        {
            // The title combines `global.cVERSAO` with the logged-in user's name from
            // `global.gobjLogin`.
            this.Text = "WELNOZO Desktop - versão: " + global.cVERSAO + " - " + global.gobjLogin.Usuario.NomUsuario;
            // The organisational tree is built first so that its auto-selection reads
            // `_ultimoNoExibido` before the documental and process builders overwrite it.
            prCarregaArvoreOrganizacional();
            prCarregaArvoreDocumental();
            prCarregaArvoreProcessos();
        }

        /// <summary>
        /// Rebuilds the organisational tree from `global.garvoreOrganizacional`, keeping folders
        /// and only the leaves that match `textFilterArvOrganizacional`.
        /// </summary>
        private void prCarregaArvoreOrganizacional()
        {
            if (FonteNegrito == null)
            {
                // The bold font is derived from the documental tree's font, even inside the
                // organisational builder.
                FonteNegrito = new Font(this.trvArvoreDocumental.Font, FontStyle.Bold);
            }

            // The tree is cleared and the establishment counter reset before any node is added, so
            // a rebuild never mixes old and new nodes or counts.
            trvArvoreOrganizacional.Nodes.Clear();
            _contEstabelecimento = 0;
            trvArvoreOrganizacional.BeginUpdate();

            // With no configured items, it warns the user and returns. `EndUpdate` is called first
            // so the `BeginUpdate` above stays balanced and the tree repaints, empty.
            if (global.garvoreOrganizacional.ArvoreOrganizacional.Count() <= 0)
            {
                MessageBox.Show("Árvore Organizacional não configurada.\nAcesse o site para configurar.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                trvArvoreOrganizacional.EndUpdate();
                return;
            }

            foreach (ArvoreOrganizacional item in global.garvoreOrganizacional.ArvoreOrganizacional)
            {
                TreeNode nodeMaster = null;

                // Items coded "A" are folders: they are always shown and recursed into, regardless
                // of the filter. A folder whose leaves all fail the filter still appears, with no
                // children.
                if (item.CodTipoItem.Equals("A"))
                {
                    nodeMaster = new TreeNode(item.DscItem);
                    nodeMaster.ImageIndex = 0;
                    nodeMaster.SelectedImageIndex = 0;
                    nodeMaster.Tag = item;

                    CarregaTrvArvoreOrganizacional(nodeMaster, item.Itens.ToList());
                }
                else
                {
                    // The filter is a trimmed, case-insensitive substring match, and an empty or
                    // blank filter shows every leaf. Example: a filter of " cen " becomes "CEN",
                    // which matches "Loja Centro" because its upper-cased form is "LOJA CENTRO".
                    if (string.IsNullOrEmpty(textFilterArvOrganizacional.Text.Trim()) || item.DscItem.ToUpper().Contains(textFilterArvOrganizacional.Text.ToUpper().Trim()))
                    {
                        nodeMaster = new TreeNode(item.DscItem);
                        nodeMaster.ImageIndex = 1;
                        nodeMaster.Tag = item;
                        nodeMaster.SelectedImageIndex = 1;

                        _contEstabelecimento++;
                        this._ultimoNoExibido = nodeMaster;
                    }
                }

                // This condition repeats the branch tests above, so `nodeMaster` is non-null
                // whenever it is added. Both must stay in step.
                if (item.CodTipoItem.Equals("A") || string.IsNullOrEmpty(textFilterArvOrganizacional.Text.Trim()) || item.DscItem.ToUpper().Contains(textFilterArvOrganizacional.Text.ToUpper().Trim()))
                {
                    trvArvoreOrganizacional.Nodes.Add(nodeMaster);
                }
            }

            trvArvoreOrganizacional.EndUpdate();
            // `ExpandAll` runs after `EndUpdate`, so the full tree is visible as soon as it
            // repaints.
            trvArvoreOrganizacional.ExpandAll();

            if (trvArvoreOrganizacional.Nodes.Count > 0)
            {
                trvArvoreOrganizacional.Nodes[0].EnsureVisible();
            }

            // Keeps the selected node highlighted when the tree loses focus.
            trvArvoreOrganizacional.HideSelection = false;

            //Caso apenas seja mostrado um nó estabelecimento, este se torna selecionado
            if (this._contEstabelecimento == 1)
            {
                // Example: with a filter that leaves one leaf under two nested folders, the
                // counter ends at 1 and that nested leaf is selected. The colours are set directly
                // on the node, separately from the system selection highlight.
                trvArvoreOrganizacional.SelectedNode = this._ultimoNoExibido;
                trvArvoreOrganizacional.SelectedNode.BackColor = Color.CornflowerBlue;
                trvArvoreOrganizacional.SelectedNode.ForeColor = Color.White;
            }

        }

        /// <summary>
        /// Recursive builder for one level of the organisational tree. It uses the same rules as
        /// the top level: folders always appear and recurse, and leaves appear only when they match
        /// the filter. Every shown leaf bumps _contEstabelecimento and becomes
        /// _ultimoNoExibido.
        /// </summary>
        public void CarregaTrvArvoreOrganizacional(TreeNode nodeMaster, List<ArvoreOrganizacional> itens)
        {
            foreach (ArvoreOrganizacional item in itens)
            {
                TreeNode node2 = null;


                if (item.CodTipoItem.Equals("A"))
                {
                    node2 = new TreeNode(item.DscItem);
                    node2.ImageIndex = 0;
                    node2.SelectedImageIndex = 0;
                    node2.Tag = item;

                    // Recursion has no depth limit and follows the folder nesting of the data.
                    // `ToList` hands each level a new list of the child items.
                    CarregaTrvArvoreOrganizacional(node2, item.Itens.ToList());
                }
                else
                {
                    if (string.IsNullOrEmpty(textFilterArvOrganizacional.Text.Trim()) || item.DscItem.ToUpper().Contains(textFilterArvOrganizacional.Text.ToUpper().Trim()))
                    {
                        node2 = new TreeNode(item.DscItem);
                        node2.ImageIndex = 1;
                        node2.SelectedImageIndex = 1;
                        node2.Tag = item;

                        _contEstabelecimento++;
                        this._ultimoNoExibido = node2;
                    }
                }

                if (item.CodTipoItem.Equals("A") || string.IsNullOrEmpty(textFilterArvOrganizacional.Text.Trim()) || item.DscItem.ToUpper().Contains(textFilterArvOrganizacional.Text.ToUpper().Trim()))
                {
                    nodeMaster.Nodes.Add(node2);
                }
            }
        }

        /// <summary>
        /// Builds the document-type tree from `global.garvoreDocumental` in the same way as the
        /// organisational builder, using `txtFiltroArvoreDocumental` as the filter. Unlike that
        /// builder, it performs no auto-selection.
        /// </summary>
        private void prCarregaArvoreDocumental()
        {
            if (FonteNegrito == null)
            {
                FonteNegrito = new Font(this.trvArvoreDocumental.Font, FontStyle.Bold);
            }

            trvArvoreDocumental.Nodes.Clear();
            trvArvoreDocumental.BeginUpdate();

            // The same empty-data guard applies: it warns, balances `BeginUpdate`, and leaves the
            // tree empty.
            if (global.garvoreDocumental.ArvoreDocumental.Count() <= 0)
            {
                MessageBox.Show("Árvore Documental não configurada.\nAcesse o site para configurar.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                trvArvoreDocumental.EndUpdate();
                return;
            }

            foreach (ArvoreDocumental item in global.garvoreDocumental.ArvoreDocumental)
            {
                TreeNode nodeMaster = null;

                if (item.CodTipoItem.Equals("A"))
                {
                    nodeMaster = new TreeNode(item.DscItem);
                    nodeMaster.ImageIndex = 0;
                    nodeMaster.SelectedImageIndex = 0;
                    nodeMaster.Tag = item;

                    CarregaTrvArvoreDocumental(nodeMaster, item.Itens.ToList());
                }
                else
                {
                    // Top-level document leaves show only `DscItem`, whereas nested leaves append
                    // the type code. The filter always tests `DscItem` alone, never the code.
                    if (string.IsNullOrEmpty(txtFiltroArvoreDocumental.Text.Trim()) || item.DscItem.ToUpper().Contains(txtFiltroArvoreDocumental.Text.ToUpper().Trim()))
                    {
                        nodeMaster = new TreeNode(item.DscItem);
                        nodeMaster.ImageIndex = 1;
                        nodeMaster.Tag = item;
                        nodeMaster.SelectedImageIndex = 1;

                        // Document-type leaves update the same _ultimoNoExibido field that the
                        // organisational tree uses, so after both trees load it holds whichever
                        // tree was filled last.
                        _countTiposDocumentos++;
                        this._ultimoNoExibido = nodeMaster;

                    }
                }

                if (item.CodTipoItem.Equals("A") || string.IsNullOrEmpty(txtFiltroArvoreDocumental.Text.Trim()) || item.DscItem.ToUpper().Contains(txtFiltroArvoreDocumental.Text.ToUpper().Trim()))
                {
                    trvArvoreDocumental.Nodes.Add(nodeMaster);
                }
            }

            trvArvoreDocumental.EndUpdate();
            trvArvoreDocumental.ExpandAll();

            if (trvArvoreDocumental.Nodes.Count > 0)
            {
                trvArvoreDocumental.Nodes[0].EnsureVisible();
            }

            trvArvoreDocumental.HideSelection = false;
        }

        /// <summary>
        /// Recursive step for the documental tree. Folders always appear and recurse, and leaves
        /// appear only when they match the filter.
        /// </summary>
        private void CarregaTrvArvoreDocumental(TreeNode nodeMaster, List<ArvoreDocumental> itens)
        {
            foreach (ArvoreDocumental item in itens)
            {
                TreeNode node2 = null;


                if (item.CodTipoItem.Equals("A"))
                {
                    node2 = new TreeNode(item.DscItem);
                    node2.ImageIndex = 0;
                    node2.SelectedImageIndex = 0;
                    node2.Tag = item;

                    CarregaTrvArvoreDocumental(node2, item.Itens.ToList());
                }
                else
                {
                    if (string.IsNullOrEmpty(txtFiltroArvoreDocumental.Text.Trim()) || item.DscItem.ToUpper().Contains(txtFiltroArvoreDocumental.Text.ToUpper().Trim()))
                    {
                        // Nested leaves display their code in parentheses. Example: `DscItem`
                        // "Contrato" with code 12 is shown as "Contrato (12)", but the filter "12"
                        // would not match it.
                        node2 = new TreeNode(item.DscItem + " (" + item.CodTipoDocumento.ToString() + ")");
                        node2.ImageIndex = 1;
                        node2.SelectedImageIndex = 1;
                        node2.Tag = item;

                        _countTiposDocumentos++;
                        this._ultimoNoExibido = node2;
                    }
                }

                if (item.CodTipoItem.Equals("A") || string.IsNullOrEmpty(txtFiltroArvoreDocumental.Text.Trim()) || item.DscItem.ToUpper().Contains(txtFiltroArvoreDocumental.Text.ToUpper().Trim()))
                {
                    nodeMaster.Nodes.Add(node2);
                }
            }
        }

        /// <summary>
        /// Builds a flat list of process types from `global.garvoreProcessos`. It has no empty-data
        /// warning, so an empty source leaves the tree empty without any message.
        /// </summary>
        private void prCarregaArvoreProcessos()
        {
            if (FonteNegrito == null)
            {
                FonteNegrito = new Font(this.trvArvoreProcessos.Font, FontStyle.Bold);
            }

            trvArvoreProcessos.Nodes.Clear();
            trvArvoreProcessos.BeginUpdate();

            foreach (TiposProcesso item in global.garvoreProcessos.TiposProcessos)
            {
                TreeNode nodeMaster = null;

                // The filter is a trimmed, case-insensitive substring match on `DscTipoProcesso`;
                // a blank filter shows every process type.
                if (string.IsNullOrEmpty(txtFiltroArvoreProcessos.Text.Trim()) || item.DscTipoProcesso.ToUpper().Contains(txtFiltroArvoreProcessos.Text.ToUpper().Trim()))
                {
                    nodeMaster = new TreeNode(item.DscTipoProcesso);
                    nodeMaster.ImageIndex = 1;
                    nodeMaster.Tag = item;
                    nodeMaster.SelectedImageIndex = 1;

                    // The process list is flat, with no folders. Each match increments
                    // _countTiposDocumentos and overwrites _ultimoNoExibido, the same fields the
                    // documental tree uses.
                    _countTiposDocumentos++;
                    this._ultimoNoExibido = nodeMaster;

                    trvArvoreProcessos.Nodes.Add(nodeMaster);
                }
            }

            trvArvoreProcessos.EndUpdate();
            trvArvoreProcessos.ExpandAll();

            if (trvArvoreProcessos.Nodes.Count > 0)
            {
                trvArvoreProcessos.Nodes[0].EnsureVisible();
            }

            // Keeps the selection visible when the tree loses focus, as in the other two trees.
            trvArvoreProcessos.HideSelection = false;
        }

        private void trvArvoreDocumental_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The cast relies on every node in this tree carrying an `ArvoreDocumental` in `Tag`,
            // which both documental builders ensure.
            ArvoreDocumental item = (ArvoreDocumental)e.Node.Tag;

            // Only items coded "D" build index fields. Folders ("A") and any other code clear both
            // the values and the controls.
            if (item.CodTipoItem == "D")
            {
                int codTipoDoc = (int)item.CodTipoDocumento;
                // `pnIndices` is passed by `ref`, so `prMontaCampos` can replace the panel
                // reference itself as well as fill it.
                this.prMontaCampos(codTipoDoc, ref this.pnIndices);
            }
            else
            {
                this.gIndices.Clear();
                this.pnIndices.Controls.Clear();
            }
            // Runs on both branches so the save button's state follows the index panel that is now
            // shown or cleared.
            this.ConfigurarBotaoGravar();
        }

    }
}
