namespace _WELNOZO_Capture
{
    partial class frmDigitalizacao
    {
        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ColumnHeader colArquivo = new System.Windows.Forms.ColumnHeader();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.configuraçõesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sairToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visualizaçãoDePaineisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mostrarOcultarIndexaçãoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnGeral = new System.Windows.Forms.Panel();
            this.pnSuperior = new System.Windows.Forms.Panel();
            this.btnSWMesaTrabalho = new System.Windows.Forms.Button();
            this.pnEsquerdo = new System.Windows.Forms.Panel();
            this.pnTopArquivos = new System.Windows.Forms.Panel();
            this.btnDigitalizar = new System.Windows.Forms.Button();
            this.btnFotografar = new System.Windows.Forms.Button();
            this.pnInfoArquivos = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.lblQtdArquivos = new System.Windows.Forms.Label();
            this.cbGerenciarArquivos = new System.Windows.Forms.CheckBox();
            this.pnArquivos = new System.Windows.Forms.Panel();
            this.lvArquivos = new System.Windows.Forms.ListView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnDireito = new System.Windows.Forms.Panel();
            this.pnTitulo = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tbIndexacao = new System.Windows.Forms.TabControl();
            this.tbDocumentos = new System.Windows.Forms.TabPage();
            this.pnArvoreOrganizacional = new System.Windows.Forms.Panel();
            this.textFilterArvOrganizacional = new System.Windows.Forms.TextBox();
            this.trvArvoreOrganizacional = new System.Windows.Forms.TreeView();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.txtFiltroArvoreDocumental = new System.Windows.Forms.TextBox();
            this.trvArvoreDocumental = new System.Windows.Forms.TreeView();
            this.splitter8 = new System.Windows.Forms.Splitter();
            this.pnIndDocumentos = new System.Windows.Forms.Panel();
            this.pnIndices = new System.Windows.Forms.Panel();
            this.tbProcessos = new System.Windows.Forms.TabPage();
            this.txtFiltroArvoreProcessos = new System.Windows.Forms.TextBox();
            this.trvArvoreProcessos = new System.Windows.Forms.TreeView();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.gvProcessos = new System.Windows.Forms.DataGridView();
            this.splitter6 = new System.Windows.Forms.Splitter();
            this.pnTituloTipoDocProcesso = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbTpDocsProcessos = new System.Windows.Forms.ComboBox();
            this.pnIndProcessos = new System.Windows.Forms.Panel();
            this.pnIndicesProcessos = new System.Windows.Forms.Panel();
            this.pnSalvar = new System.Windows.Forms.Panel();
            this.chkMantemValores = new System.Windows.Forms.CheckBox();
            this.btnGravarEnviar = new System.Windows.Forms.Button();
            this.btnGravar = new System.Windows.Forms.Button();
            this.btnDescartar = new System.Windows.Forms.Button();
            this.pnImagem = new System.Windows.Forms.Panel();
            this.pnTratamentos = new System.Windows.Forms.Panel();
            this.cbTodasPaginas = new System.Windows.Forms.CheckBox();
            this.btnRecortar = new System.Windows.Forms.Button();
            this.btnRotacionarDireita = new System.Windows.Forms.Button();
            this.btnConverterGray = new System.Windows.Forms.Button();
            this.btnConverterPB = new System.Windows.Forms.Button();
            this.btnRemoverRuidos = new System.Windows.Forms.Button();
            this.btnAlinhar = new System.Windows.Forms.Button();
            this.btnClarearTexto = new System.Windows.Forms.Button();
            this.btnEscurecerTexto = new System.Windows.Forms.Button();
            this.btnApagarBordasBrancas = new System.Windows.Forms.Button();
            this.btnApagarBordasPretas = new System.Windows.Forms.Button();
            this.btnRemoverFuros = new System.Windows.Forms.Button();
            this.btnCorrecaoContraste = new System.Windows.Forms.Button();
            this.btnCorrecaoCores = new System.Windows.Forms.Button();
            this.btnCorrecaoNiveis = new System.Windows.Forms.Button();
            this.btnRemoverLinhasHorizontais = new System.Windows.Forms.Button();
            this.btnRemoverLinhasVerticais = new System.Windows.Forms.Button();
            this.btnPan = new System.Windows.Forms.Button();
            this.btnSelecao = new System.Windows.Forms.Button();
            this.btnMaisZoom = new System.Windows.Forms.Button();
            this.btnMenosZoom = new System.Windows.Forms.Button();
            this.btnFitWidth = new System.Windows.Forms.Button();
            this.btnFitAll = new System.Windows.Forms.Button();
            this.btnUndo = new System.Windows.Forms.Button();
            this.btnRemoverPaginasBranco = new System.Windows.Forms.Button();
            this.pnViewer = new System.Windows.Forms.Panel();
            this.imgView = new Atalasoft.Annotate.UI.DocumentAnnotationViewer();
            this.pnStatus = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.lblModoCor = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblResolucao = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblDimensoes = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblQtdPaginas = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblSelecao = new System.Windows.Forms.Label();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.lblMsgBar = new System.Windows.Forms.Label();
            this.pBarEnvio = new System.Windows.Forms.ProgressBar();
            this.lblBytes = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSWIndexacao = new System.Windows.Forms.Button();
            this.mnuViewer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCriarNovoArquivoComEstaPágina = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewerIndices = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.imgList16 = new System.Windows.Forms.ImageList(this.components);
            this.imgLst32 = new System.Windows.Forms.ImageList(this.components);
            this.imgListBotaoEnvio = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tmEnvio = new System.Windows.Forms.Timer(this.components);
            this.dTwain = new Atalasoft.Twain.Acquisition();
            this.menuStrip1.SuspendLayout();
            this.pnGeral.SuspendLayout();
            this.pnSuperior.SuspendLayout();
            this.pnEsquerdo.SuspendLayout();
            this.pnTopArquivos.SuspendLayout();
            this.pnInfoArquivos.SuspendLayout();
            this.pnArquivos.SuspendLayout();
            this.pnDireito.SuspendLayout();
            this.pnTitulo.SuspendLayout();
            this.tbIndexacao.SuspendLayout();
            this.tbDocumentos.SuspendLayout();
            this.pnArvoreOrganizacional.SuspendLayout();
            this.pnIndDocumentos.SuspendLayout();
            this.tbProcessos.SuspendLayout();
            this.pnTituloTipoDocProcesso.SuspendLayout();
            this.pnIndProcessos.SuspendLayout();
            this.pnSalvar.SuspendLayout();
            this.pnImagem.SuspendLayout();
            this.pnTratamentos.SuspendLayout();
            this.pnViewer.SuspendLayout();
            this.pnStatus.SuspendLayout();
            this.mnuViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvProcessos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // imgList
            // 
            this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgList.ImageSize = new System.Drawing.Size(24, 24);
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.Add(global::_WELNOZO_Capture.Properties.Resources.digitalizar1);
            this.imgList.Images.Add(global::_WELNOZO_Capture.Properties.Resources.fotografar);
            // 
            // imgList16
            // 
            this.imgList16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgList16.ImageSize = new System.Drawing.Size(16, 16);
            this.imgList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList16.Images.Add(global::_WELNOZO_Capture.Properties.Resources.salvar);
            this.imgList16.Images.Add(global::_WELNOZO_Capture.Properties.Resources.digitalizar1);
            // 
            // imgLst32
            // 
            this.imgLst32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgLst32.ImageSize = new System.Drawing.Size(32, 32);
            this.imgLst32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLst32.Images.Add(global::_WELNOZO_Capture.Properties.Resources.scanner_branco);
            this.imgLst32.Images.Add(global::_WELNOZO_Capture.Properties.Resources.enviar_branco);
            // 
            // imgListBotaoEnvio
            // 
            this.imgListBotaoEnvio.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgListBotaoEnvio.ImageSize = new System.Drawing.Size(24, 24);
            this.imgListBotaoEnvio.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListBotaoEnvio.Images.Add(global::_WELNOZO_Capture.Properties.Resources.enviar_branco);
            this.imgListBotaoEnvio.Images.Add(global::_WELNOZO_Capture.Properties.Resources.salvar);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configuraçõesToolStripMenuItem,
            this.visualizaçãoDePaineisToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1280, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // configuraçõesToolStripMenuItem
            // 
            this.configuraçõesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sairToolStripMenuItem});
            this.configuraçõesToolStripMenuItem.Name = "configuraçõesToolStripMenuItem";
            this.configuraçõesToolStripMenuItem.Size = new System.Drawing.Size(96, 20);
            this.configuraçõesToolStripMenuItem.Text = "Configurações";
            // 
            // sairToolStripMenuItem
            // 
            this.sairToolStripMenuItem.Name = "sairToolStripMenuItem";
            this.sairToolStripMenuItem.Size = new System.Drawing.Size(180, 20);
            this.sairToolStripMenuItem.Text = "Sair";
            this.sairToolStripMenuItem.Click += new System.EventHandler(this.sairToolStripMenuItem_Click);
            // 
            // visualizaçãoDePaineisToolStripMenuItem
            // 
            this.visualizaçãoDePaineisToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem,
            this.mostrarOcultarIndexaçãoToolStripMenuItem});
            this.visualizaçãoDePaineisToolStripMenuItem.Name = "visualizaçãoDePaineisToolStripMenuItem";
            this.visualizaçãoDePaineisToolStripMenuItem.Size = new System.Drawing.Size(150, 20);
            this.visualizaçãoDePaineisToolStripMenuItem.Text = "Visualização de Painéis";
            // 
            // mostrarOcultarMesaDeTrabalhoToolStripMenuItem
            // 
            this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem.Name = "mostrarOcultarMesaDeTrabalhoToolStripMenuItem";
            this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem.ShortcutKeyDisplayString = "F7";
            this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem.Size = new System.Drawing.Size(290, 20);
            this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem.Text = "Mostrar/Ocultar Mesa de Trabalho";
            this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem.Click += new System.EventHandler(this.mostrarOcultarMesaDeTrabalhoToolStripMenuItem_Click);
            // 
            // mostrarOcultarIndexaçãoToolStripMenuItem
            // 
            this.mostrarOcultarIndexaçãoToolStripMenuItem.Name = "mostrarOcultarIndexaçãoToolStripMenuItem";
            this.mostrarOcultarIndexaçãoToolStripMenuItem.ShortcutKeyDisplayString = "F8";
            this.mostrarOcultarIndexaçãoToolStripMenuItem.Size = new System.Drawing.Size(290, 20);
            this.mostrarOcultarIndexaçãoToolStripMenuItem.Text = "Mostrar/Ocultar Indexação";
            this.mostrarOcultarIndexaçãoToolStripMenuItem.Click += new System.EventHandler(this.mostrarOcultarIndexaçãoToolStripMenuItem_Click);
            // 
            // pnGeral
            // 
            this.pnGeral.Controls.Add(this.pnImagem);
            this.pnGeral.Controls.Add(this.splitter2);
            this.pnGeral.Controls.Add(this.pnDireito);
            this.pnGeral.Controls.Add(this.splitter1);
            this.pnGeral.Controls.Add(this.pnEsquerdo);
            this.pnGeral.Controls.Add(this.pnSuperior);
            this.pnGeral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnGeral.Location = new System.Drawing.Point(0, 24);
            this.pnGeral.Name = "pnGeral";
            this.pnGeral.Size = new System.Drawing.Size(1280, 776);
            this.pnGeral.TabIndex = 0;
            // 
            // pnSuperior
            // 
            this.pnSuperior.Controls.Add(this.btnSWMesaTrabalho);
            this.pnSuperior.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.pnSuperior.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnSuperior.Location = new System.Drawing.Point(0, 0);
            this.pnSuperior.Name = "pnSuperior";
            this.pnSuperior.Size = new System.Drawing.Size(1280, 56);
            this.pnSuperior.TabIndex = 0;
            this.pnSuperior.Visible = false;
            // 
            // btnSWMesaTrabalho
            // 
            this.btnSWMesaTrabalho.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSWMesaTrabalho.BackColor = System.Drawing.SystemColors.Control;
            this.btnSWMesaTrabalho.Location = new System.Drawing.Point(1095, 5);
            this.btnSWMesaTrabalho.Name = "btnSWMesaTrabalho";
            this.btnSWMesaTrabalho.Size = new System.Drawing.Size(180, 45);
            this.btnSWMesaTrabalho.TabIndex = 0;
            this.btnSWMesaTrabalho.Text = "Mesa de trabalho (F7)";
            this.btnSWMesaTrabalho.UseVisualStyleBackColor = true;
            this.btnSWMesaTrabalho.Click += new System.EventHandler(this.btnSWMesaTrabalho_Click);
            // 
            // pnEsquerdo
            // 
            this.pnEsquerdo.Controls.Add(this.pnArquivos);
            this.pnEsquerdo.Controls.Add(this.pnInfoArquivos);
            this.pnEsquerdo.Controls.Add(this.pnTopArquivos);
            this.pnEsquerdo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnEsquerdo.Location = new System.Drawing.Point(0, 0);
            this.pnEsquerdo.Name = "pnEsquerdo";
            this.pnEsquerdo.Size = new System.Drawing.Size(250, 776);
            this.pnEsquerdo.TabIndex = 1;
            // 
            // pnTopArquivos
            // 
            this.pnTopArquivos.Controls.Add(this.btnFotografar);
            this.pnTopArquivos.Controls.Add(this.btnDigitalizar);
            this.pnTopArquivos.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTopArquivos.Location = new System.Drawing.Point(0, 0);
            this.pnTopArquivos.Name = "pnTopArquivos";
            this.pnTopArquivos.Size = new System.Drawing.Size(250, 117);
            this.pnTopArquivos.TabIndex = 0;
            // 
            // btnDigitalizar
            // 
            this.btnDigitalizar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDigitalizar.BackColor = System.Drawing.SystemColors.Control;
            this.btnDigitalizar.Image = global::_WELNOZO_Capture.Properties.Resources.digitalizar1;
            this.btnDigitalizar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDigitalizar.Location = new System.Drawing.Point(15, 10);
            this.btnDigitalizar.Name = "btnDigitalizar";
            this.btnDigitalizar.Size = new System.Drawing.Size(220, 45);
            this.btnDigitalizar.TabIndex = 0;
            this.btnDigitalizar.Text = "Digitalizar (F2)";
            this.btnDigitalizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDigitalizar.UseVisualStyleBackColor = true;
            this.btnDigitalizar.Click += new System.EventHandler(this.btnDigitalizar_Click);
            // 
            // btnFotografar
            // 
            this.btnFotografar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFotografar.BackColor = System.Drawing.SystemColors.Control;
            this.btnFotografar.Image = global::_WELNOZO_Capture.Properties.Resources.fotografar;
            this.btnFotografar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFotografar.Location = new System.Drawing.Point(15, 62);
            this.btnFotografar.Name = "btnFotografar";
            this.btnFotografar.Size = new System.Drawing.Size(220, 45);
            this.btnFotografar.TabIndex = 1;
            this.btnFotografar.Text = "Fotografar (F4)";
            this.btnFotografar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFotografar.UseVisualStyleBackColor = true;
            this.btnFotografar.Click += new System.EventHandler(this.btnFotografar_Click);
            // 
            // pnInfoArquivos
            // 
            this.pnInfoArquivos.Controls.Add(this.cbGerenciarArquivos);
            this.pnInfoArquivos.Controls.Add(this.lblQtdArquivos);
            this.pnInfoArquivos.Controls.Add(this.label6);
            this.pnInfoArquivos.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnInfoArquivos.Location = new System.Drawing.Point(0, 117);
            this.pnInfoArquivos.Name = "pnInfoArquivos";
            this.pnInfoArquivos.Size = new System.Drawing.Size(250, 52);
            this.pnInfoArquivos.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Arquivos:";
            // 
            // lblQtdArquivos
            // 
            this.lblQtdArquivos.AutoSize = true;
            this.lblQtdArquivos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQtdArquivos.Location = new System.Drawing.Point(72, 6);
            this.lblQtdArquivos.Name = "lblQtdArquivos";
            this.lblQtdArquivos.Size = new System.Drawing.Size(14, 13);
            this.lblQtdArquivos.TabIndex = 1;
            this.lblQtdArquivos.Text = "0";
            // 
            // cbGerenciarArquivos
            // 
            this.cbGerenciarArquivos.AutoSize = true;
            this.cbGerenciarArquivos.Location = new System.Drawing.Point(15, 27);
            this.cbGerenciarArquivos.Name = "cbGerenciarArquivos";
            this.cbGerenciarArquivos.Size = new System.Drawing.Size(117, 17);
            this.cbGerenciarArquivos.TabIndex = 2;
            this.cbGerenciarArquivos.Text = "Gerenciar arquivos";
            this.cbGerenciarArquivos.UseVisualStyleBackColor = true;
            this.cbGerenciarArquivos.CheckedChanged += new System.EventHandler(this.cbGerenciarArquivos_CheckedChanged);
            this.toolTip1.SetToolTip(this.cbGerenciarArquivos, "Permite selecionar vários arquivos da lista sem abri-los.");
            // 
            // pnArquivos
            // 
            this.pnArquivos.Controls.Add(this.lvArquivos);
            this.pnArquivos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnArquivos.Location = new System.Drawing.Point(0, 169);
            this.pnArquivos.Name = "pnArquivos";
            this.pnArquivos.Padding = new System.Windows.Forms.Padding(5);
            this.pnArquivos.Size = new System.Drawing.Size(250, 607);
            this.pnArquivos.TabIndex = 2;
            // 
            // lvArquivos
            // 
            this.lvArquivos.AllowDrop = true;
            this.lvArquivos.Name = "lvArquivos";
            this.lvArquivos.TabIndex = 0;
            this.lvArquivos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            colArquivo});
            this.lvArquivos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArquivos.FullRowSelect = true;
            this.lvArquivos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvArquivos.HideSelection = false;
            this.lvArquivos.Location = new System.Drawing.Point(5, 5);
            this.lvArquivos.MultiSelect = false;
            this.lvArquivos.Size = new System.Drawing.Size(240, 597);
            this.lvArquivos.UseCompatibleStateImageBehavior = false;
            this.lvArquivos.View = System.Windows.Forms.View.Details;
            this.lvArquivos.Click += new System.EventHandler(this.lvArquivos_DoubleClick);
            this.lvArquivos.DoubleClick += new System.EventHandler(this.lvArquivos_DoubleClick);
            this.lvArquivos.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvArquivos_DragDrop);
            this.lvArquivos.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvArquivos_DragEnter);
            this.lvArquivos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvArquivos_KeyDown);
            // 
            // colArquivo
            // 
            colArquivo.Text = "Arquivo";
            colArquivo.Width = 215;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(250, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 776);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter2.Location = new System.Drawing.Point(947, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 776);
            // 
            // pnDireito
            // 
            this.pnDireito.Controls.Add(this.tbIndexacao);
            this.pnDireito.Controls.Add(this.pnSalvar);
            this.pnDireito.Controls.Add(this.pnTitulo);
            this.pnDireito.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnDireito.Location = new System.Drawing.Point(950, 0);
            this.pnDireito.Name = "pnDireito";
            this.pnDireito.Size = new System.Drawing.Size(330, 776);
            this.pnDireito.TabIndex = 3;
            // 
            // pnTitulo
            // 
            this.pnTitulo.Controls.Add(this.label1);
            this.pnTitulo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.pnTitulo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTitulo.Location = new System.Drawing.Point(0, 0);
            this.pnTitulo.Name = "pnTitulo";
            this.pnTitulo.Size = new System.Drawing.Size(330, 28);
            this.pnTitulo.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(330, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "Indexação";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbIndexacao
            // 
            this.tbIndexacao.Controls.Add(this.tbDocumentos);
            this.tbIndexacao.Controls.Add(this.tbProcessos);
            this.tbIndexacao.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbIndexacao.Location = new System.Drawing.Point(0, 28);
            this.tbIndexacao.Name = "tbIndexacao";
            this.tbIndexacao.SelectedIndex = 0;
            this.tbIndexacao.Size = new System.Drawing.Size(330, 628);
            this.tbIndexacao.TabIndex = 2;
            // 
            // tbDocumentos
            // 
            this.tbDocumentos.Controls.Add(this.pnIndDocumentos);
            this.tbDocumentos.Controls.Add(this.splitter8);
            this.tbDocumentos.Controls.Add(this.trvArvoreDocumental);
            this.tbDocumentos.Controls.Add(this.txtFiltroArvoreDocumental);
            this.tbDocumentos.Controls.Add(this.splitter3);
            this.tbDocumentos.Controls.Add(this.pnArvoreOrganizacional);
            this.tbDocumentos.Location = new System.Drawing.Point(4, 22);
            this.tbDocumentos.Name = "tbDocumentos";
            this.tbDocumentos.Size = new System.Drawing.Size(322, 602);
            this.tbDocumentos.TabIndex = 1;
            this.tbDocumentos.Text = "Documentos";
            this.tbDocumentos.UseVisualStyleBackColor = true;
            // 
            // pnArvoreOrganizacional
            // 
            this.pnArvoreOrganizacional.Controls.Add(this.trvArvoreOrganizacional);
            this.pnArvoreOrganizacional.Controls.Add(this.textFilterArvOrganizacional);
            this.pnArvoreOrganizacional.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnArvoreOrganizacional.Location = new System.Drawing.Point(0, 0);
            this.pnArvoreOrganizacional.Name = "pnArvoreOrganizacional";
            this.pnArvoreOrganizacional.Size = new System.Drawing.Size(322, 130);
            this.pnArvoreOrganizacional.TabIndex = 0;
            // 
            // textFilterArvOrganizacional
            // 
            this.textFilterArvOrganizacional.Dock = System.Windows.Forms.DockStyle.Top;
            this.textFilterArvOrganizacional.Location = new System.Drawing.Point(0, 0);
            this.textFilterArvOrganizacional.Name = "textFilterArvOrganizacional";
            this.textFilterArvOrganizacional.Size = new System.Drawing.Size(322, 20);
            this.textFilterArvOrganizacional.TabIndex = 0;
            this.textFilterArvOrganizacional.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textFilterArvOrganizacional_KeyUp);
            this.toolTip1.SetToolTip(this.textFilterArvOrganizacional, "Filtra a árvore organizacional (estabelecimentos) enquanto você digita.");
            // 
            // trvArvoreOrganizacional
            // 
            this.trvArvoreOrganizacional.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvArvoreOrganizacional.HideSelection = false;
            this.trvArvoreOrganizacional.ImageIndex = 0;
            this.trvArvoreOrganizacional.ImageList = this.imgList16;
            this.trvArvoreOrganizacional.Location = new System.Drawing.Point(0, 20);
            this.trvArvoreOrganizacional.Name = "trvArvoreOrganizacional";
            this.trvArvoreOrganizacional.SelectedImageIndex = 0;
            this.trvArvoreOrganizacional.Size = new System.Drawing.Size(322, 110);
            this.trvArvoreOrganizacional.TabIndex = 1;
            this.trvArvoreOrganizacional.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvArvoreOrganizacional_NodeMouseClick);
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 130);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(322, 3);
            // 
            // txtFiltroArvoreDocumental
            // 
            this.txtFiltroArvoreDocumental.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtFiltroArvoreDocumental.Location = new System.Drawing.Point(0, 133);
            this.txtFiltroArvoreDocumental.Name = "txtFiltroArvoreDocumental";
            this.txtFiltroArvoreDocumental.Size = new System.Drawing.Size(322, 20);
            this.txtFiltroArvoreDocumental.TabIndex = 2;
            this.txtFiltroArvoreDocumental.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFiltroArvoreDocumental_KeyUp);
            this.toolTip1.SetToolTip(this.txtFiltroArvoreDocumental, "Filtra a árvore documental (tipos de documento) enquanto você digita.");
            // 
            // trvArvoreDocumental
            // 
            this.trvArvoreDocumental.Dock = System.Windows.Forms.DockStyle.Top;
            this.trvArvoreDocumental.HideSelection = false;
            this.trvArvoreDocumental.ImageIndex = 0;
            this.trvArvoreDocumental.ImageList = this.imgList16;
            this.trvArvoreDocumental.Location = new System.Drawing.Point(0, 153);
            this.trvArvoreDocumental.Name = "trvArvoreDocumental";
            this.trvArvoreDocumental.SelectedImageIndex = 0;
            this.trvArvoreDocumental.Size = new System.Drawing.Size(322, 170);
            this.trvArvoreDocumental.TabIndex = 3;
            this.trvArvoreDocumental.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvArvoreDocumental_NodeMouseClick);
            // 
            // splitter8
            // 
            this.splitter8.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter8.Location = new System.Drawing.Point(0, 323);
            this.splitter8.Name = "splitter8";
            this.splitter8.Size = new System.Drawing.Size(322, 3);
            // 
            // pnIndDocumentos
            // 
            this.pnIndDocumentos.Controls.Add(this.pnIndices);
            this.pnIndDocumentos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnIndDocumentos.Location = new System.Drawing.Point(0, 326);
            this.pnIndDocumentos.Name = "pnIndDocumentos";
            this.pnIndDocumentos.Size = new System.Drawing.Size(322, 276);
            this.pnIndDocumentos.TabIndex = 5;
            // 
            // pnIndices
            // 
            this.pnIndices.AutoScroll = true;
            this.pnIndices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnIndices.Location = new System.Drawing.Point(0, 0);
            this.pnIndices.Name = "pnIndices";
            this.pnIndices.Size = new System.Drawing.Size(322, 276);
            this.pnIndices.TabIndex = 0;
            // 
            // tbProcessos
            // 
            this.tbProcessos.Controls.Add(this.pnIndProcessos);
            this.tbProcessos.Controls.Add(this.cbTpDocsProcessos);
            this.tbProcessos.Controls.Add(this.pnTituloTipoDocProcesso);
            this.tbProcessos.Controls.Add(this.splitter6);
            this.tbProcessos.Controls.Add(this.gvProcessos);
            this.tbProcessos.Controls.Add(this.splitter5);
            this.tbProcessos.Controls.Add(this.trvArvoreProcessos);
            this.tbProcessos.Controls.Add(this.txtFiltroArvoreProcessos);
            this.tbProcessos.Location = new System.Drawing.Point(4, 22);
            this.tbProcessos.Name = "tbProcessos";
            this.tbProcessos.Size = new System.Drawing.Size(322, 602);
            this.tbProcessos.TabIndex = 0;
            this.tbProcessos.Text = "Processos";
            this.tbProcessos.UseVisualStyleBackColor = true;
            // 
            // txtFiltroArvoreProcessos
            // 
            this.txtFiltroArvoreProcessos.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtFiltroArvoreProcessos.Location = new System.Drawing.Point(0, 0);
            this.txtFiltroArvoreProcessos.Name = "txtFiltroArvoreProcessos";
            this.txtFiltroArvoreProcessos.Size = new System.Drawing.Size(322, 20);
            this.txtFiltroArvoreProcessos.TabIndex = 0;
            this.txtFiltroArvoreProcessos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFiltroArvoreProcessos_KeyUp);
            this.toolTip1.SetToolTip(this.txtFiltroArvoreProcessos, "Filtra os tipos de processo enquanto você digita.");
            // 
            // trvArvoreProcessos
            // 
            this.trvArvoreProcessos.Dock = System.Windows.Forms.DockStyle.Top;
            this.trvArvoreProcessos.HideSelection = false;
            this.trvArvoreProcessos.ImageIndex = 0;
            this.trvArvoreProcessos.ImageList = this.imgList16;
            this.trvArvoreProcessos.Location = new System.Drawing.Point(0, 20);
            this.trvArvoreProcessos.Name = "trvArvoreProcessos";
            this.trvArvoreProcessos.SelectedImageIndex = 0;
            this.trvArvoreProcessos.Size = new System.Drawing.Size(322, 150);
            this.trvArvoreProcessos.TabIndex = 1;
            this.trvArvoreProcessos.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvArvoreProcessos_NodeMouseClick);
            // 
            // splitter5
            // 
            this.splitter5.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter5.Location = new System.Drawing.Point(0, 170);
            this.splitter5.Name = "splitter5";
            this.splitter5.Size = new System.Drawing.Size(322, 3);
            // 
            // gvProcessos
            // 
            this.gvProcessos.AllowUserToAddRows = false;
            this.gvProcessos.AllowUserToDeleteRows = false;
            this.gvProcessos.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gvProcessos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvProcessos.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvProcessos.Location = new System.Drawing.Point(0, 173);
            this.gvProcessos.MultiSelect = false;
            this.gvProcessos.Name = "gvProcessos";
            this.gvProcessos.ReadOnly = true;
            this.gvProcessos.RowHeadersVisible = false;
            this.gvProcessos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvProcessos.Size = new System.Drawing.Size(322, 150);
            this.gvProcessos.TabIndex = 3;
            // 
            // splitter6
            // 
            this.splitter6.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter6.Location = new System.Drawing.Point(0, 323);
            this.splitter6.Name = "splitter6";
            this.splitter6.Size = new System.Drawing.Size(322, 3);
            // 
            // pnTituloTipoDocProcesso
            // 
            this.pnTituloTipoDocProcesso.Controls.Add(this.label3);
            this.pnTituloTipoDocProcesso.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.pnTituloTipoDocProcesso.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTituloTipoDocProcesso.Location = new System.Drawing.Point(0, 326);
            this.pnTituloTipoDocProcesso.Name = "pnTituloTipoDocProcesso";
            this.pnTituloTipoDocProcesso.Size = new System.Drawing.Size(322, 22);
            this.pnTituloTipoDocProcesso.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(322, 22);
            this.label3.TabIndex = 0;
            this.label3.Text = "Tipo de Documento";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTpDocsProcessos
            // 
            this.cbTpDocsProcessos.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbTpDocsProcessos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTpDocsProcessos.FormattingEnabled = true;
            this.cbTpDocsProcessos.Location = new System.Drawing.Point(0, 348);
            this.cbTpDocsProcessos.Name = "cbTpDocsProcessos";
            this.cbTpDocsProcessos.Size = new System.Drawing.Size(322, 21);
            this.cbTpDocsProcessos.TabIndex = 6;
            this.cbTpDocsProcessos.SelectedIndexChanged += new System.EventHandler(this.cbTpDocsProcessos_SelectedIndexChanged);
            // 
            // pnIndProcessos
            // 
            this.pnIndProcessos.Controls.Add(this.pnIndicesProcessos);
            this.pnIndProcessos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnIndProcessos.Location = new System.Drawing.Point(0, 369);
            this.pnIndProcessos.Name = "pnIndProcessos";
            this.pnIndProcessos.Size = new System.Drawing.Size(322, 233);
            this.pnIndProcessos.TabIndex = 7;
            // 
            // pnIndicesProcessos
            // 
            this.pnIndicesProcessos.AutoScroll = true;
            this.pnIndicesProcessos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnIndicesProcessos.Location = new System.Drawing.Point(0, 0);
            this.pnIndicesProcessos.Name = "pnIndicesProcessos";
            this.pnIndicesProcessos.Size = new System.Drawing.Size(322, 233);
            this.pnIndicesProcessos.TabIndex = 0;
            // 
            // pnSalvar
            // 
            this.pnSalvar.Controls.Add(this.btnDescartar);
            this.pnSalvar.Controls.Add(this.btnGravar);
            this.pnSalvar.Controls.Add(this.btnGravarEnviar);
            this.pnSalvar.Controls.Add(this.chkMantemValores);
            this.pnSalvar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnSalvar.Location = new System.Drawing.Point(0, 656);
            this.pnSalvar.Name = "pnSalvar";
            this.pnSalvar.Size = new System.Drawing.Size(330, 120);
            this.pnSalvar.TabIndex = 1;
            // 
            // chkMantemValores
            // 
            this.chkMantemValores.AutoSize = true;
            this.chkMantemValores.Location = new System.Drawing.Point(10, 6);
            this.chkMantemValores.Name = "chkMantemValores";
            this.chkMantemValores.Size = new System.Drawing.Size(102, 17);
            this.chkMantemValores.TabIndex = 0;
            this.chkMantemValores.Text = "Manter valores";
            this.chkMantemValores.UseVisualStyleBackColor = true;
            this.toolTip1.SetToolTip(this.chkMantemValores, "Mantém os valores dos índices após o envio do documento.");
            // 
            // btnGravarEnviar
            // 
            this.btnGravarEnviar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGravarEnviar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnGravarEnviar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGravarEnviar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGravarEnviar.ForeColor = System.Drawing.Color.White;
            this.btnGravarEnviar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGravarEnviar.ImageIndex = 0;
            this.btnGravarEnviar.ImageList = this.imgListBotaoEnvio;
            this.btnGravarEnviar.Location = new System.Drawing.Point(10, 29);
            this.btnGravarEnviar.Name = "btnGravarEnviar";
            this.btnGravarEnviar.Size = new System.Drawing.Size(310, 42);
            this.btnGravarEnviar.TabIndex = 1;
            this.btnGravarEnviar.Text = "Enviar para classificação";
            this.btnGravarEnviar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGravarEnviar.UseVisualStyleBackColor = false;
            this.btnGravarEnviar.Click += new System.EventHandler(this.btnGravarEnviar_Click);
            // 
            // btnGravar
            // 
            this.btnGravar.Image = global::_WELNOZO_Capture.Properties.Resources.salvar1;
            this.btnGravar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGravar.Location = new System.Drawing.Point(10, 78);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new System.Drawing.Size(150, 32);
            this.btnGravar.TabIndex = 2;
            this.btnGravar.Text = "Gravar";
            this.btnGravar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGravar.UseVisualStyleBackColor = true;
            this.btnGravar.Click += new System.EventHandler(this.btnGravar_Click);
            // 
            // btnDescartar
            // 
            this.btnDescartar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDescartar.Image = global::_WELNOZO_Capture.Properties.Resources.fechar1;
            this.btnDescartar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDescartar.Location = new System.Drawing.Point(170, 78);
            this.btnDescartar.Name = "btnDescartar";
            this.btnDescartar.Size = new System.Drawing.Size(150, 32);
            this.btnDescartar.TabIndex = 3;
            this.btnDescartar.Text = "Descartar";
            this.btnDescartar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDescartar.UseVisualStyleBackColor = true;
            this.btnDescartar.Click += new System.EventHandler(this.btnDescartar_Click);
            // 
            // pnImagem
            // 
            this.pnImagem.Controls.Add(this.pnViewer);
            this.pnImagem.Controls.Add(this.pnStatus);
            this.pnImagem.Controls.Add(this.pnTratamentos);
            this.pnImagem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnImagem.Location = new System.Drawing.Point(253, 0);
            this.pnImagem.Name = "pnImagem";
            this.pnImagem.Size = new System.Drawing.Size(694, 776);
            this.pnImagem.TabIndex = 5;
            // 
            // pnTratamentos
            // 
            this.pnTratamentos.Controls.Add(this.btnFitAll);
            this.pnTratamentos.Controls.Add(this.btnFitWidth);
            this.pnTratamentos.Controls.Add(this.btnMenosZoom);
            this.pnTratamentos.Controls.Add(this.btnMaisZoom);
            this.pnTratamentos.Controls.Add(this.btnSelecao);
            this.pnTratamentos.Controls.Add(this.btnPan);
            this.pnTratamentos.Controls.Add(this.btnRemoverPaginasBranco);
            this.pnTratamentos.Controls.Add(this.btnUndo);
            this.pnTratamentos.Controls.Add(this.btnRemoverLinhasVerticais);
            this.pnTratamentos.Controls.Add(this.btnRemoverLinhasHorizontais);
            this.pnTratamentos.Controls.Add(this.btnCorrecaoNiveis);
            this.pnTratamentos.Controls.Add(this.btnCorrecaoCores);
            this.pnTratamentos.Controls.Add(this.btnCorrecaoContraste);
            this.pnTratamentos.Controls.Add(this.btnRemoverFuros);
            this.pnTratamentos.Controls.Add(this.btnApagarBordasPretas);
            this.pnTratamentos.Controls.Add(this.btnApagarBordasBrancas);
            this.pnTratamentos.Controls.Add(this.btnEscurecerTexto);
            this.pnTratamentos.Controls.Add(this.btnClarearTexto);
            this.pnTratamentos.Controls.Add(this.btnAlinhar);
            this.pnTratamentos.Controls.Add(this.btnRemoverRuidos);
            this.pnTratamentos.Controls.Add(this.btnConverterPB);
            this.pnTratamentos.Controls.Add(this.btnConverterGray);
            this.pnTratamentos.Controls.Add(this.btnRotacionarDireita);
            this.pnTratamentos.Controls.Add(this.btnRecortar);
            this.pnTratamentos.Controls.Add(this.cbTodasPaginas);
            this.pnTratamentos.AutoScroll = true;
            this.pnTratamentos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnTratamentos.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTratamentos.Location = new System.Drawing.Point(0, 0);
            this.pnTratamentos.Name = "pnTratamentos";
            this.pnTratamentos.Size = new System.Drawing.Size(694, 92);
            this.pnTratamentos.TabIndex = 0;
            // 
            // cbTodasPaginas
            // 
            this.cbTodasPaginas.AutoSize = true;
            this.cbTodasPaginas.Location = new System.Drawing.Point(6, 8);
            this.cbTodasPaginas.Name = "cbTodasPaginas";
            this.cbTodasPaginas.Size = new System.Drawing.Size(107, 17);
            this.cbTodasPaginas.TabIndex = 0;
            this.cbTodasPaginas.Text = "Todas as páginas";
            this.cbTodasPaginas.UseVisualStyleBackColor = true;
            this.toolTip1.SetToolTip(this.cbTodasPaginas, "Aplica o tratamento escolhido em todas as páginas do documento.");
            // 
            // btnRecortar
            // 
            this.btnRecortar.Location = new System.Drawing.Point(126, 4);
            this.btnRecortar.Name = "btnRecortar";
            this.btnRecortar.Size = new System.Drawing.Size(64, 26);
            this.btnRecortar.TabIndex = 1;
            this.btnRecortar.Text = "Recortar";
            this.btnRecortar.UseVisualStyleBackColor = true;
            this.btnRecortar.Click += new System.EventHandler(this.btnRecortar_Click);
            // 
            // btnRotacionarDireita
            // 
            this.btnRotacionarDireita.Location = new System.Drawing.Point(193, 4);
            this.btnRotacionarDireita.Name = "btnRotacionarDireita";
            this.btnRotacionarDireita.Size = new System.Drawing.Size(52, 26);
            this.btnRotacionarDireita.TabIndex = 2;
            this.btnRotacionarDireita.Text = "Girar";
            this.btnRotacionarDireita.UseVisualStyleBackColor = true;
            this.btnRotacionarDireita.Click += new System.EventHandler(this.btnRotacionarDireita_Click);
            // 
            // btnConverterGray
            // 
            this.btnConverterGray.Location = new System.Drawing.Point(248, 4);
            this.btnConverterGray.Name = "btnConverterGray";
            this.btnConverterGray.Size = new System.Drawing.Size(52, 26);
            this.btnConverterGray.TabIndex = 3;
            this.btnConverterGray.Text = "Cinza";
            this.btnConverterGray.UseVisualStyleBackColor = true;
            this.btnConverterGray.Click += new System.EventHandler(this.btnConverterGray_Click);
            // 
            // btnConverterPB
            // 
            this.btnConverterPB.Location = new System.Drawing.Point(303, 4);
            this.btnConverterPB.Name = "btnConverterPB";
            this.btnConverterPB.Size = new System.Drawing.Size(46, 26);
            this.btnConverterPB.TabIndex = 4;
            this.btnConverterPB.Text = "P&&B";
            this.btnConverterPB.UseVisualStyleBackColor = true;
            this.btnConverterPB.Click += new System.EventHandler(this.btnConverterPB_Click);
            // 
            // btnRemoverRuidos
            // 
            this.btnRemoverRuidos.Location = new System.Drawing.Point(352, 4);
            this.btnRemoverRuidos.Name = "btnRemoverRuidos";
            this.btnRemoverRuidos.Size = new System.Drawing.Size(58, 26);
            this.btnRemoverRuidos.TabIndex = 5;
            this.btnRemoverRuidos.Text = "Ruídos";
            this.btnRemoverRuidos.UseVisualStyleBackColor = true;
            this.btnRemoverRuidos.Click += new System.EventHandler(this.btnRemoverRuidos_Click);
            // 
            // btnAlinhar
            // 
            this.btnAlinhar.Location = new System.Drawing.Point(413, 4);
            this.btnAlinhar.Name = "btnAlinhar";
            this.btnAlinhar.Size = new System.Drawing.Size(58, 26);
            this.btnAlinhar.TabIndex = 6;
            this.btnAlinhar.Text = "Alinhar";
            this.btnAlinhar.UseVisualStyleBackColor = true;
            this.btnAlinhar.Click += new System.EventHandler(this.btnAlinhar_Click);
            // 
            // btnClarearTexto
            // 
            this.btnClarearTexto.Location = new System.Drawing.Point(474, 4);
            this.btnClarearTexto.Name = "btnClarearTexto";
            this.btnClarearTexto.Size = new System.Drawing.Size(60, 26);
            this.btnClarearTexto.TabIndex = 7;
            this.btnClarearTexto.Text = "Clarear";
            this.btnClarearTexto.UseVisualStyleBackColor = true;
            this.btnClarearTexto.Click += new System.EventHandler(this.btnClarearTexto_Click);
            // 
            // btnEscurecerTexto
            // 
            this.btnEscurecerTexto.Location = new System.Drawing.Point(537, 4);
            this.btnEscurecerTexto.Name = "btnEscurecerTexto";
            this.btnEscurecerTexto.Size = new System.Drawing.Size(72, 26);
            this.btnEscurecerTexto.TabIndex = 8;
            this.btnEscurecerTexto.Text = "Escurecer";
            this.btnEscurecerTexto.UseVisualStyleBackColor = true;
            this.btnEscurecerTexto.Click += new System.EventHandler(this.btnEscurecerTexto_Click);
            // 
            // btnApagarBordasBrancas
            // 
            this.btnApagarBordasBrancas.Location = new System.Drawing.Point(126, 32);
            this.btnApagarBordasBrancas.Name = "btnApagarBordasBrancas";
            this.btnApagarBordasBrancas.Size = new System.Drawing.Size(64, 26);
            this.btnApagarBordasBrancas.TabIndex = 9;
            this.btnApagarBordasBrancas.Text = "Margens";
            this.btnApagarBordasBrancas.UseVisualStyleBackColor = true;
            this.btnApagarBordasBrancas.Click += new System.EventHandler(this.btnApagarBordasBrancas_Click);
            // 
            // btnApagarBordasPretas
            // 
            this.btnApagarBordasPretas.Location = new System.Drawing.Point(193, 32);
            this.btnApagarBordasPretas.Name = "btnApagarBordasPretas";
            this.btnApagarBordasPretas.Size = new System.Drawing.Size(58, 26);
            this.btnApagarBordasPretas.TabIndex = 10;
            this.btnApagarBordasPretas.Text = "Bordas";
            this.btnApagarBordasPretas.UseVisualStyleBackColor = true;
            this.btnApagarBordasPretas.Click += new System.EventHandler(this.btnApagarBordasPretas_Click);
            // 
            // btnRemoverFuros
            // 
            this.btnRemoverFuros.Location = new System.Drawing.Point(254, 32);
            this.btnRemoverFuros.Name = "btnRemoverFuros";
            this.btnRemoverFuros.Size = new System.Drawing.Size(52, 26);
            this.btnRemoverFuros.TabIndex = 11;
            this.btnRemoverFuros.Text = "Furos";
            this.btnRemoverFuros.UseVisualStyleBackColor = true;
            this.btnRemoverFuros.Click += new System.EventHandler(this.btnRemoverFuros_Click);
            // 
            // btnCorrecaoContraste
            // 
            this.btnCorrecaoContraste.Location = new System.Drawing.Point(309, 32);
            this.btnCorrecaoContraste.Name = "btnCorrecaoContraste";
            this.btnCorrecaoContraste.Size = new System.Drawing.Size(72, 26);
            this.btnCorrecaoContraste.TabIndex = 12;
            this.btnCorrecaoContraste.Text = "Contraste";
            this.btnCorrecaoContraste.UseVisualStyleBackColor = true;
            this.btnCorrecaoContraste.Click += new System.EventHandler(this.btnCorrecaoContraste_Click);
            // 
            // btnCorrecaoCores
            // 
            this.btnCorrecaoCores.Location = new System.Drawing.Point(384, 32);
            this.btnCorrecaoCores.Name = "btnCorrecaoCores";
            this.btnCorrecaoCores.Size = new System.Drawing.Size(52, 26);
            this.btnCorrecaoCores.TabIndex = 13;
            this.btnCorrecaoCores.Text = "Cores";
            this.btnCorrecaoCores.UseVisualStyleBackColor = true;
            this.btnCorrecaoCores.Click += new System.EventHandler(this.btnCorrecaoCores_Click);
            // 
            // btnCorrecaoNiveis
            // 
            this.btnCorrecaoNiveis.Location = new System.Drawing.Point(439, 32);
            this.btnCorrecaoNiveis.Name = "btnCorrecaoNiveis";
            this.btnCorrecaoNiveis.Size = new System.Drawing.Size(54, 26);
            this.btnCorrecaoNiveis.TabIndex = 14;
            this.btnCorrecaoNiveis.Text = "Níveis";
            this.btnCorrecaoNiveis.UseVisualStyleBackColor = true;
            this.btnCorrecaoNiveis.Click += new System.EventHandler(this.btnCorrecaoNiveis_Click);
            // 
            // btnRemoverLinhasHorizontais
            // 
            this.btnRemoverLinhasHorizontais.Location = new System.Drawing.Point(496, 32);
            this.btnRemoverLinhasHorizontais.Name = "btnRemoverLinhasHorizontais";
            this.btnRemoverLinhasHorizontais.Size = new System.Drawing.Size(64, 26);
            this.btnRemoverLinhasHorizontais.TabIndex = 15;
            this.btnRemoverLinhasHorizontais.Text = "Linhas H";
            this.btnRemoverLinhasHorizontais.UseVisualStyleBackColor = true;
            this.btnRemoverLinhasHorizontais.Click += new System.EventHandler(this.btnRemoverLinhasHorizontais_Click);
            // 
            // btnRemoverLinhasVerticais
            // 
            this.btnRemoverLinhasVerticais.Location = new System.Drawing.Point(563, 32);
            this.btnRemoverLinhasVerticais.Name = "btnRemoverLinhasVerticais";
            this.btnRemoverLinhasVerticais.Size = new System.Drawing.Size(64, 26);
            this.btnRemoverLinhasVerticais.TabIndex = 16;
            this.btnRemoverLinhasVerticais.Text = "Linhas V";
            this.btnRemoverLinhasVerticais.UseVisualStyleBackColor = true;
            this.btnRemoverLinhasVerticais.Click += new System.EventHandler(this.btnRemoverLinhasVerticais_Click);
            // 
            // btnPan
            // 
            this.btnPan.Location = new System.Drawing.Point(126, 60);
            this.btnPan.Name = "btnPan";
            this.btnPan.Size = new System.Drawing.Size(60, 26);
            this.btnPan.TabIndex = 19;
            this.btnPan.Text = "Mover";
            this.btnPan.UseVisualStyleBackColor = true;
            this.btnPan.Click += new System.EventHandler(this.btnPan_Click);
            // 
            // btnSelecao
            // 
            this.btnSelecao.Location = new System.Drawing.Point(189, 60);
            this.btnSelecao.Name = "btnSelecao";
            this.btnSelecao.Size = new System.Drawing.Size(64, 26);
            this.btnSelecao.TabIndex = 20;
            this.btnSelecao.Text = "Seleção";
            this.btnSelecao.UseVisualStyleBackColor = true;
            this.btnSelecao.Click += new System.EventHandler(this.btnSelecao_Click);
            // 
            // btnMaisZoom
            // 
            this.btnMaisZoom.Location = new System.Drawing.Point(256, 60);
            this.btnMaisZoom.Name = "btnMaisZoom";
            this.btnMaisZoom.Size = new System.Drawing.Size(36, 26);
            this.btnMaisZoom.TabIndex = 21;
            this.btnMaisZoom.Text = "+";
            this.btnMaisZoom.UseVisualStyleBackColor = true;
            this.btnMaisZoom.Click += new System.EventHandler(this.btnMaisZoom_Click);
            // 
            // btnMenosZoom
            // 
            this.btnMenosZoom.Location = new System.Drawing.Point(295, 60);
            this.btnMenosZoom.Name = "btnMenosZoom";
            this.btnMenosZoom.Size = new System.Drawing.Size(36, 26);
            this.btnMenosZoom.TabIndex = 22;
            this.btnMenosZoom.Text = "-";
            this.btnMenosZoom.UseVisualStyleBackColor = true;
            this.btnMenosZoom.Click += new System.EventHandler(this.btnMenosZoom_Click);
            // 
            // btnFitWidth
            // 
            this.btnFitWidth.Location = new System.Drawing.Point(334, 60);
            this.btnFitWidth.Name = "btnFitWidth";
            this.btnFitWidth.Size = new System.Drawing.Size(64, 26);
            this.btnFitWidth.TabIndex = 23;
            this.btnFitWidth.Text = "Largura";
            this.btnFitWidth.UseVisualStyleBackColor = true;
            this.btnFitWidth.Click += new System.EventHandler(this.btnFitWidth_Click);
            // 
            // btnFitAll
            // 
            this.btnFitAll.Location = new System.Drawing.Point(401, 60);
            this.btnFitAll.Name = "btnFitAll";
            this.btnFitAll.Size = new System.Drawing.Size(52, 26);
            this.btnFitAll.TabIndex = 24;
            this.btnFitAll.Text = "Tudo";
            this.btnFitAll.UseVisualStyleBackColor = true;
            this.btnFitAll.Click += new System.EventHandler(this.btnFitAll_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.Location = new System.Drawing.Point(6, 32);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(114, 26);
            this.btnUndo.TabIndex = 17;
            this.btnUndo.Text = "Desfazer";
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnRemoverPaginasBranco
            // 
            this.btnRemoverPaginasBranco.Location = new System.Drawing.Point(6, 60);
            this.btnRemoverPaginasBranco.Name = "btnRemoverPaginasBranco";
            this.btnRemoverPaginasBranco.Size = new System.Drawing.Size(114, 26);
            this.btnRemoverPaginasBranco.TabIndex = 18;
            this.btnRemoverPaginasBranco.Text = "Em branco";
            this.btnRemoverPaginasBranco.UseVisualStyleBackColor = true;
            this.btnRemoverPaginasBranco.Click += new System.EventHandler(this.btnRemoverPaginasBranco_Click);
            // 
            // pnViewer
            // 
            this.pnViewer.Controls.Add(this.imgView);
            this.pnViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnViewer.Location = new System.Drawing.Point(0, 92);
            this.pnViewer.Name = "pnViewer";
            this.pnViewer.Size = new System.Drawing.Size(694, 608);
            this.pnViewer.TabIndex = 2;
            // 
            // imgView
            // 
            this.imgView.BackColor = System.Drawing.SystemColors.ControlDark;
            this.imgView.ContextMenuStrip = this.mnuViewer;
            this.imgView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgView.Location = new System.Drawing.Point(0, 0);
            this.imgView.Name = "imgView";
            this.imgView.Size = new System.Drawing.Size(694, 608);
            this.imgView.TabIndex = 0;
            this.imgView.SelectedIndexChanged += this.imgView_SelectedIndexChanged;
            this.imgView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.imgView_KeyDown_1);
            // 
            // pnStatus
            // 
            this.pnStatus.Controls.Add(this.btnSWIndexacao);
            this.pnStatus.Controls.Add(this.pictureBox1);
            this.pnStatus.Controls.Add(this.lblBytes);
            this.pnStatus.Controls.Add(this.pBarEnvio);
            this.pnStatus.Controls.Add(this.lblMsgBar);
            this.pnStatus.Controls.Add(this.pbar);
            this.pnStatus.Controls.Add(this.lblSelecao);
            this.pnStatus.Controls.Add(this.label11);
            this.pnStatus.Controls.Add(this.lblQtdPaginas);
            this.pnStatus.Controls.Add(this.label2);
            this.pnStatus.Controls.Add(this.lblDimensoes);
            this.pnStatus.Controls.Add(this.label7);
            this.pnStatus.Controls.Add(this.lblResolucao);
            this.pnStatus.Controls.Add(this.label9);
            this.pnStatus.Controls.Add(this.lblModoCor);
            this.pnStatus.Controls.Add(this.label13);
            this.pnStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnStatus.Location = new System.Drawing.Point(0, 700);
            this.pnStatus.Name = "pnStatus";
            this.pnStatus.Size = new System.Drawing.Size(694, 76);
            this.pnStatus.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 6);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(69, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Modo de Cor:";
            // 
            // lblModoCor
            // 
            this.lblModoCor.AutoSize = true;
            this.lblModoCor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModoCor.Location = new System.Drawing.Point(92, 6);
            this.lblModoCor.Name = "lblModoCor";
            this.lblModoCor.Size = new System.Drawing.Size(27, 13);
            this.lblModoCor.TabIndex = 1;
            this.lblModoCor.Text = "N/D";
            this.lblModoCor.UseMnemonic = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(340, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Resolução:";
            // 
            // lblResolucao
            // 
            this.lblResolucao.AutoSize = true;
            this.lblResolucao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResolucao.Location = new System.Drawing.Point(410, 6);
            this.lblResolucao.Name = "lblResolucao";
            this.lblResolucao.Size = new System.Drawing.Size(27, 13);
            this.lblResolucao.TabIndex = 3;
            this.lblResolucao.Text = "N/D";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 28);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Dimensões:";
            // 
            // lblDimensoes
            // 
            this.lblDimensoes.AutoSize = true;
            this.lblDimensoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDimensoes.Location = new System.Drawing.Point(92, 28);
            this.lblDimensoes.Name = "lblDimensoes";
            this.lblDimensoes.Size = new System.Drawing.Size(27, 13);
            this.lblDimensoes.TabIndex = 5;
            this.lblDimensoes.Text = "N/D";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(190, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Páginas:";
            // 
            // lblQtdPaginas
            // 
            this.lblQtdPaginas.AutoSize = true;
            this.lblQtdPaginas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQtdPaginas.Location = new System.Drawing.Point(245, 28);
            this.lblQtdPaginas.Name = "lblQtdPaginas";
            this.lblQtdPaginas.Size = new System.Drawing.Size(14, 13);
            this.lblQtdPaginas.TabIndex = 7;
            this.lblQtdPaginas.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(290, 28);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 13);
            this.label11.TabIndex = 8;
            this.label11.Text = "Seleção:";
            // 
            // lblSelecao
            // 
            this.lblSelecao.AutoSize = true;
            this.lblSelecao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelecao.Location = new System.Drawing.Point(345, 28);
            this.lblSelecao.Name = "lblSelecao";
            this.lblSelecao.Size = new System.Drawing.Size(27, 13);
            this.lblSelecao.TabIndex = 9;
            this.lblSelecao.Text = "N/D";
            // 
            // pbar
            // 
            this.pbar.Location = new System.Drawing.Point(6, 51);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(150, 16);
            this.pbar.TabIndex = 10;
            this.pbar.Visible = false;
            // 
            // lblMsgBar
            // 
            this.lblMsgBar.AutoSize = true;
            this.lblMsgBar.Location = new System.Drawing.Point(162, 52);
            this.lblMsgBar.Name = "lblMsgBar";
            this.lblMsgBar.Size = new System.Drawing.Size(0, 13);
            this.lblMsgBar.TabIndex = 11;
            this.lblMsgBar.Text = "";
            this.lblMsgBar.Visible = false;
            // 
            // pBarEnvio
            // 
            this.pBarEnvio.Location = new System.Drawing.Point(340, 51);
            this.pBarEnvio.Name = "pBarEnvio";
            this.pBarEnvio.Size = new System.Drawing.Size(150, 16);
            this.pBarEnvio.TabIndex = 12;
            this.pBarEnvio.Visible = false;
            // 
            // lblBytes
            // 
            this.lblBytes.AutoSize = true;
            this.lblBytes.Location = new System.Drawing.Point(496, 52);
            this.lblBytes.Name = "lblBytes";
            this.lblBytes.Size = new System.Drawing.Size(27, 13);
            this.lblBytes.TabIndex = 13;
            this.lblBytes.Text = "0 kb";
            this.lblBytes.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::_WELNOZO_Capture.Properties.Resources._welnozo_marca;
            this.pictureBox1.Location = new System.Drawing.Point(656, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // 
            // btnSWIndexacao
            // 
            this.btnSWIndexacao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSWIndexacao.Location = new System.Drawing.Point(566, 44);
            this.btnSWIndexacao.Name = "btnSWIndexacao";
            this.btnSWIndexacao.Size = new System.Drawing.Size(122, 26);
            this.btnSWIndexacao.TabIndex = 15;
            this.btnSWIndexacao.Text = "Indexação (F8)";
            this.btnSWIndexacao.UseVisualStyleBackColor = true;
            this.btnSWIndexacao.Click += new System.EventHandler(this.btnSWIndexacao_Click);
            // 
            // mnuViewer
            // 
            this.mnuViewer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCriarNovoArquivoComEstaPágina});
            this.mnuViewer.Name = "mnuViewer";
            this.mnuViewer.Size = new System.Drawing.Size(270, 26);
            this.mnuViewer.Opening += new System.ComponentModel.CancelEventHandler(this.mnuViewer_Opening);
            // 
            // mnuCriarNovoArquivoComEstaPágina
            // 
            this.mnuCriarNovoArquivoComEstaPágina.Name = "mnuCriarNovoArquivoComEstaPágina";
            this.mnuCriarNovoArquivoComEstaPágina.Size = new System.Drawing.Size(269, 20);
            this.mnuCriarNovoArquivoComEstaPágina.Text = "Criar novo arquivo com esta página";
            this.mnuCriarNovoArquivoComEstaPágina.Click += new System.EventHandler(this.mnuCriarNovoArquivoComEstaPágina_Click);
            // 
            // mnuViewerIndices
            // 
            this.mnuViewerIndices.Name = "mnuViewerIndices";
            this.mnuViewerIndices.Size = new System.Drawing.Size(61, 4);
            this.mnuViewerIndices.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuViewerIndices_ItemClicked);
            // 
            // toolTip1
            // 
            // 
            // tmEnvio
            // 
            this.tmEnvio.Interval = 10000;
            this.tmEnvio.Tick += new System.EventHandler(this.tmEnvio_Tick);
            // 
            // dTwain
            // 
            this.dTwain.ApplicationIdentity.Country = Atalasoft.Twain.CountryCode.Usa;
            this.dTwain.ApplicationIdentity.Info = "";
            this.dTwain.ApplicationIdentity.Language = Atalasoft.Twain.LanguageType.Portugese_Brazil;
            this.dTwain.ApplicationIdentity.Manufacturer = "Atalasoft";
            this.dTwain.ApplicationIdentity.ProductFamily = "Imaging";
            this.dTwain.ApplicationIdentity.ProductName = "DotTwain";
            this.dTwain.ApplicationIdentity.ProtocolMajor = ((short)(1));
            this.dTwain.ApplicationIdentity.ProtocolMinor = ((short)(9));
            this.dTwain.ApplicationIdentity.SupportedGroups = ((Atalasoft.Twain.TwainDataGroupFlags)((Atalasoft.Twain.TwainDataGroupFlags.Document | Atalasoft.Twain.TwainDataGroupFlags.Image)));
            this.dTwain.ApplicationIdentity.VersionMajor = ((short)(11));
            this.dTwain.ApplicationIdentity.VersionMinor = ((short)(0));
            this.dTwain.Parent = this;
            this.dTwain.ImageAcquired += this.dTwain_ImageAcquired;
            this.dTwain.AcquireCanceled += this.dTwain_AcquireCanceled;
            this.dTwain.AsynchronousException += this.dTwain_AsynchronousException;
            this.dTwain.AcquireFinished += this.dTwain_AcquireFinished;
            // 
            // frmDigitalizacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.pnGeral);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(1024, 600);
            this.Name = "frmDigitalizacao";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WELNOZO Desktop";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDigitalizacao_Closing);
            this.Load += new System.EventHandler(this.frmDigitalizacao_Load);
            this.Shown += new System.EventHandler(this.frmDigitalizacao_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDigitalizacao_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnGeral.ResumeLayout(false);
            this.pnSuperior.ResumeLayout(false);
            this.pnSuperior.PerformLayout();
            this.pnEsquerdo.ResumeLayout(false);
            this.pnTopArquivos.ResumeLayout(false);
            this.pnInfoArquivos.ResumeLayout(false);
            this.pnInfoArquivos.PerformLayout();
            this.pnArquivos.ResumeLayout(false);
            this.pnDireito.ResumeLayout(false);
            this.pnTitulo.ResumeLayout(false);
            this.tbIndexacao.ResumeLayout(false);
            this.tbDocumentos.ResumeLayout(false);
            this.tbDocumentos.PerformLayout();
            this.pnArvoreOrganizacional.ResumeLayout(false);
            this.pnArvoreOrganizacional.PerformLayout();
            this.pnIndDocumentos.ResumeLayout(false);
            this.tbProcessos.ResumeLayout(false);
            this.tbProcessos.PerformLayout();
            this.pnTituloTipoDocProcesso.ResumeLayout(false);
            this.pnIndProcessos.ResumeLayout(false);
            this.pnSalvar.ResumeLayout(false);
            this.pnSalvar.PerformLayout();
            this.pnImagem.ResumeLayout(false);
            this.pnTratamentos.ResumeLayout(false);
            this.pnTratamentos.PerformLayout();
            this.pnViewer.ResumeLayout(false);
            this.pnStatus.ResumeLayout(false);
            this.pnStatus.PerformLayout();
            this.mnuViewer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvProcessos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
