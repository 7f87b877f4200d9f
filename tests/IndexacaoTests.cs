/*
 * Tests that drive the capture window frmDigitalizacao by reaching its controls, fields and event
 * handlers by name through Apoio, then check what it shows, writes to disk and sends. Every form
 * test goes through ComForm, which opens a session, copies the named images into gsDirArquivos,
 * shows the form and stops tmEnvio, so queued documents are sent only when a test calls Envia or
 * raises the tick itself. Tipo and Estabelecimento pick tree nodes by the codes in their Tag, Abre
 * opens a listed image, and Preservando restores a data file in Apoio.PastaDados that a test
 * changes. The tests cover how index fields are built per document type, the button caption,
 * queueing and sending, the refusals and JSON of fbValidaIndices, the processes tab, and
 * cLogin.GetArvores when the portal cannot be reached.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using _WELNOZO_Capture;
using Newtonsoft.Json.Linq;
using solveNor;
using Xunit;

namespace WELNOZOCapture.Tests
{
    /// <summary>Index fields, save and send, upload; the rules of fbValidaIndices; cLogin.GetArvores's error path.</summary>
    public class IndexacaoTests
    {
        /// <summary>
        /// Looks only at the direct children of pnIndices (searchAllChildren is false), and Single
        /// throws when the name is missing or repeated, so an absent field fails the test at this
        /// call rather than later.
        /// </summary>
        static T Ctl<T>(frmDigitalizacao f, string nome) where T : Control =>
            (T)Apoio.Campo<Panel>(f, "pnIndices").Controls.Find(nome, false).Single();

        /// <summary>
        /// The caption of btnGravarEnviar is how these tests read whether the form treats the
        /// document as indexed ("Publicar Documento") or not ("Enviar para classificação").
        /// </summary>
        static string Botao(frmDigitalizacao f) => Apoio.Campo<Button>(f, "btnGravarEnviar").Text;

        /// <summary>
        /// Depth-first search: each node is returned if its Tag passes the test, otherwise its
        /// children are searched; because Select is lazy, FirstOrDefault stops at the first hit and
        /// yields null when nothing matches. The test sees every Tag visited before the match, so
        /// the casts in Tipo and Estabelecimento need every such node to carry that Tag type.
        /// </summary>
        static TreeNode No(TreeNodeCollection nos, Func<object, bool> teste) =>
            nos.Cast<TreeNode>().Select(n => teste(n.Tag) ? n : No(n.Nodes, teste)).FirstOrDefault(n => n != null);

        /// <summary>Clicks the document type of that code in the documental tree.</summary>
        static void Tipo(frmDigitalizacao f, long cod)
        {
            var arvore = Apoio.Campo<TreeView>(f, "trvArvoreDocumental");
            // The node is both selected and passed in the event args, as a real click does; if no
            // node has that code, null is used for both.
            var no = arvore.SelectedNode = No(arvore.Nodes, t => ((ArvoreDocumental)t).CodTipoDocumento == cod);
            Apoio.Chama(f, "trvArvoreDocumental_NodeMouseClick", f, new TreeNodeMouseClickEventArgs(no, MouseButtons.Left, 1, 0, 0));
        }

        /// <summary>
        /// Only selects the establishment node; unlike Tipo, no click handler is raised.
        /// </summary>
        static void Estabelecimento(frmDigitalizacao f, long cod) =>
            Apoio.Campo<TreeView>(f, "trvArvoreOrganizacional").SelectedNode =
                No(Apoio.Campo<TreeView>(f, "trvArvoreOrganizacional").Nodes, t => ((ArvoreOrganizacional)t).CodEstabelecimento == cod);

        /// <summary>Opens a session and the main window with the send timer stopped, runs the body, closes.</summary>
        static void ComForm(Action<frmDigitalizacao> corpo, params string[] imagens)
        {
            Apoio.Sessao();
            // Images are copied before the form is built so that they are already in gsDirArquivos
            // when the form starts and fills its file list.
            foreach (var nome in imagens) Apoio.Imagem(global.gsDirArquivos, nome);
            var f = new frmDigitalizacao();
            try
            {
                f.Show();
                Apoio.Espera(300);
                // With the timer off, no background send runs into the body's own checks of the
                // queue folder.
                Apoio.Campo<Timer>(f, "tmEnvio").Enabled = false;
                corpo(f);
            }
            finally
            {
                // Stopped again because Envia and a direct tick can leave the timer running (see
                // the check after the queue folder is deleted).
                Apoio.Campo<Timer>(f, "tmEnvio").Enabled = false;
                f.Close();
                f.Dispose();
            }
        }

        /// <summary>Runs the body and puts the portal data file back as it was.</summary>
        static void Preservando(string arquivo, Action corpo)
        {
            // The file is read before the body runs, so a missing file throws here and the body
            // never runs; the restore writes the saved text as UTF-8 without a byte order mark.
            string caminho = Path.Combine(Apoio.PastaDados, arquivo), antes = File.ReadAllText(caminho);
            try { corpo(); }
            finally { File.WriteAllText(caminho, antes, new UTF8Encoding(false)); }
        }

        static void Abre(frmDigitalizacao f, string nome)
        {
            var lista = Apoio.Campo<ListView>(f, "lvArquivos");
            // Clearing first leaves only the named item selected when the double-click handler
            // runs; First throws if the name is not listed.
            lista.SelectedItems.Clear();
            lista.Items.Cast<ListViewItem>().First(i => i.Text == nome).Selected = true;
            Apoio.Chama(f, "lvArquivos_DoubleClick", f, EventArgs.Empty);
        }

        /// <summary>Fills every field of Contrato de Trabalho (20) except the numerator.</summary>
        static void PreencheContrato(frmDigitalizacao f, string nome = "Maria Silva", string cpf = "52998224725")
        {
            // With these defaults the queued JSON later carries CPF "529.982.247-25", date
            // "01/02/2023", Cargo index 2 as "Analista" with CodLista 2, and Salario "1.234,56" as
            // "1234.56".
            Ctl<TextBox>(f, "NomeFuncionario").Text = nome;
            Ctl<MaskedTextBox>(f, "CpfFuncionario").Text = cpf;
            Ctl<MaskedTextBox>(f, "DataAdmissao").Text = "01022023";
            Ctl<ComboBox>(f, "Cargo").SelectedIndex = 2;
            Ctl<CurrencyTextBox>(f, "Salario").Text = "1.234,56";
        }

        [Fact]
        public void CamposMontadosPorTipo_NumeradorEBotao()
        {
            // campos.json is put back afterwards, since the test reads the numerator's next value
            // from it and then draws two numbers.
            ComForm(f => Preservando("campos.json", () =>
            {
                Assert.Equal("Enviar para classificação", Botao(f));
                // Asks for type 30's index definitions directly and requires a true result before
                // the type is clicked.
                Assert.True(new clIndices(30, 1, global.gsExternalBaseURL).GetIndices());

                Tipo(f, 30);
                // Pairs of field name and the mask it must get; CpfCnpjTitular takes the 14-digit
                // CNPJ mask.
                var mascaras = new[] { ("CodigoCliente", "00000"), ("CpfResponsavel", "999,999,999-99"), ("CnpjEmpresa", "99,999,999/9999-99"),
                    ("CpfCnpjTitular", "99,999,999/9999-99"), ("Telefone", "9999-9999"), ("Celular", "99999-9999"), ("Cep", "99999-999"), ("DataNascimento", "99/99/9999") };
                foreach (var (nome, mascara) in mascaras)
                    Assert.Equal(mascara, Ctl<MaskedTextBox>(f, nome).Mask);
                // A required field's label ends in " *" and turns red, while the optional
                // CnpjEmpresa label stays plain.
                Assert.Equal("Código do Cliente *", Ctl<Label>(f, "lblCodigoCliente").Text);
                Assert.Equal(System.Drawing.Color.Red, Ctl<Label>(f, "lblCodigoCliente").ForeColor);
                Assert.Equal("CNPJ da Empresa", Ctl<Label>(f, "lblCnpjEmpresa").Text);

                Tipo(f, 10);
                Assert.Equal(9, Ctl<DecimalTextBox>(f, "NumeroNota").MaxLength);
                Assert.Equal("99,999,999/9999-99", Ctl<MaskedTextBox>(f, "CnpjEmitente").Mask);
                Assert.Equal("99/99/9999", Ctl<MaskedTextBox>(f, "DataEmissao").Mask);
                Assert.IsType<CurrencyTextBox>(Ctl<TextBox>(f, "ValorTotal"));
                var memo = Ctl<TextBox>(f, "Observacao");
                // The memo field must get all three settings: multiline, height 70 and up to 500
                // characters.
                Assert.True(memo.Multiline && memo.Height == 70 && memo.MaxLength == 500);
                // Choosing type 10 removes type 30's controls, so CnpjEmpresa is gone from the
                // panel.
                Assert.False(Apoio.Campo<Panel>(f, "pnIndices").Controls.ContainsKey("CnpjEmpresa"));

                Tipo(f, 20);
                Assert.Equal(100, Ctl<TextBox>(f, "NomeFuncionario").MaxLength);
                var cargo = Ctl<ComboBox>(f, "Cargo");
                // Index 0 is the placeholder; the items are key/value pairs, and only their texts
                // are compared.
                Assert.Equal(new[] { "-- Selecione --", "Auxiliar Administrativo", "Analista", "Vendedor", "Gerente" },
                    cargo.Items.Cast<System.Collections.Generic.KeyValuePair<int?, string>>().Select(i => i.Value));
                Assert.Equal("-- Selecione --", cargo.Text);
                // Every field but the numerator is offered for OCR.
                Assert.Equal(new[] { "NomeFuncionario", "CpfFuncionario", "DataAdmissao", "Cargo", "Salario" },
                    Apoio.Campo<ContextMenuStrip>(f, "mnuViewerIndices").Items.Cast<ToolStripItem>().Select(i => i.Name));
                Assert.Equal("Enviar para classificação", Botao(f));

                var numero = Ctl<TextBox>(f, "NumeroContrato");
                // The numerator field can't be typed into; it is filled only through its button.
                Assert.False(numero.Enabled);
                // ValSeguinte is read from type 20's NumeroContrato entry; e.g. if it is 1041, the
                // first click shows "1041" and the second "1042".
                long seguinte = (long)JObject.Parse(File.ReadAllText(Path.Combine(Apoio.PastaDados, "campos.json")))
                    .SelectToken("$['20'][?(@.NomCampo=='NumeroContrato')].Numerador.ValSeguinte");
                Apoio.Chama(f, "btnNumerador_Click", Ctl<Button>(f, "btnNumerador_NumeroContrato"), EventArgs.Empty);
                Assert.Equal(seguinte.ToString(), numero.Text);
                // One filled field is enough to change the caption, even with every other field of
                // type 20 still empty.
                Assert.Equal("Publicar Documento", Botao(f));
                Apoio.Chama(f, "btnNumerador_Click", Ctl<Button>(f, "btnNumerador_NumeroContrato"), EventArgs.Empty);
                Assert.Equal((seguinte + 1).ToString(), numero.Text);
                Apoio.Chama(f, "btnClear_Click", Ctl<Button>(f, "btnClear_NumeroContrato"), EventArgs.Empty);
                Assert.Equal("", numero.Text);
                // With the numerator cleared and nothing else filled, the caption goes back.
                Assert.Equal("Enviar para classificação", Botao(f));

                cargo.SelectedIndex = 3;
                Assert.Equal("Publicar Documento", Botao(f));
                // Index 0, the placeholder, counts as empty.
                cargo.SelectedIndex = 0;
                Assert.Equal("Enviar para classificação", Botao(f));
                Ctl<TextBox>(f, "NomeFuncionario").Text = "Ana";
                Assert.Equal("Publicar Documento", Botao(f));

                // A folder clears the fields and the button goes back.
                Apoio.Chama(f, "trvArvoreDocumental_NodeMouseClick", f, new TreeNodeMouseClickEventArgs(
                    Apoio.Campo<TreeView>(f, "trvArvoreDocumental").Nodes[0], MouseButtons.Left, 1, 0, 0));
                // The folder node here is the tree's first root, and clicking it leaves the index
                // panel with no controls at all.
                Assert.Empty(Apoio.Campo<Panel>(f, "pnIndices").Controls);
                Assert.Equal("Enviar para classificação", Botao(f));
            }));
        }

        [Fact]
        public void GravarEnviar_PoeNaFila_TiraOArquivo_LimpaOuMantem()
        {
            ComForm(f =>
            {
                var lista = Apoio.Campo<ListView>(f, "lvArquivos");
                var manter = Apoio.Campo<CheckBox>(f, "chkMantemValores");
                Estabelecimento(f, 12);
                // Type 20 stays chosen for both documents; only the opened image changes.
                Tipo(f, 20);

                // First with "Manter valores": the values stay for the next document.
                Abre(f, "a.png");
                PreencheContrato(f);
                // Set after filling, so the first send keeps the values.
                manter.Checked = true;
                using (var d = new Dialogos())
                {
                    Apoio.Chama(f, "btnGravarEnviar_Click", f, EventArgs.Empty);
                    // An empty message list means the send went through with no message box.
                    Assert.Empty(d.Mensagens);
                }
                Assert.Equal("Maria Silva", Ctl<TextBox>(f, "NomeFuncionario").Text);
                Assert.Equal(2, Ctl<ComboBox>(f, "Cargo").SelectedIndex);

                // The queue file name has one-second resolution.
                var segundo = DateTime.Now.Second;
                // Waits up to 1.5 s for the clock's second to change, so the second queue file
                // gets a different name from the first.
                Apoio.Espera(1500, () => DateTime.Now.Second != segundo);
                // Unchecked for the second send, so this one must clear the fields.
                manter.Checked = false;
                Abre(f, "b.png");
                using (var d = new Dialogos())
                {
                    Apoio.Chama(f, "btnGravarEnviar_Click", f, EventArgs.Empty);
                    Assert.Empty(d.Mensagens);
                }

                // Both sent images are removed from gsDirArquivos and from the list, leaving only
                // c.png.
                Assert.False(File.Exists(global.gsDirArquivos + "a.png") || File.Exists(global.gsDirArquivos + "b.png"));
                Assert.Equal(new[] { "c.png" }, lista.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Empty(Apoio.Campo<Atalasoft.Annotate.UI.DocumentAnnotationViewer>(f, "imgView").ThumbnailControl.Items);
                Assert.Equal("", Ctl<TextBox>(f, "NomeFuncionario").Text);
                Assert.Equal("", Ctl<CurrencyTextBox>(f, "Salario").Text);
                // Cleared fields include the combo going back to its placeholder at index 0.
                Assert.Equal(0, Ctl<ComboBox>(f, "Cargo").SelectedIndex);

                // Sorted by name, and exactly one PDF per send is required.
                var pdfs = Directory.GetFiles(global.gsFilaEnvio, "*.pdf").OrderBy(x => x).ToArray();
                Assert.Equal(2, pdfs.Length);
                foreach (var pdf in pdfs)
                {
                    byte[] bytes = File.ReadAllBytes(pdf);
                    Assert.Equal("%PDF-", Encoding.ASCII.GetString(bytes, 0, 5));
                    var ind = JObject.Parse(File.ReadAllText(Path.ChangeExtension(pdf, ".ind")));
                    // The .ind beside each PDF holds that same PDF's bytes in base64 under
                    // "imagem".
                    Assert.Equal(Convert.ToBase64String(bytes), (string)ind["imagem"]);
                    Assert.Equal(20, (int)ind["codTipoDocumento"]);
                    Assert.Equal(12, (int)ind["codEstabelecimento"]);
                    Assert.Equal("529.982.247-25", (string)ind.SelectToken("campos[?(@.NomCampo=='CpfFuncionario')].Valor"));
                    // Salario is written with a dot decimal and no thousands separator, whatever
                    // was typed.
                    Assert.Equal("1234.56", (string)ind.SelectToken("campos[?(@.NomCampo=='Salario')].Valor"));
                }
            }, "a.png", "b.png", "c.png");
        }

        /// <summary>Writes a queued document as btnGravarEnviar does: a PDF and its .ind JSON.</summary>
        static (string pdf, byte[] bytes) Enfileira(string nome, string numeroNota)
        {
            // A minimal PDF-looking payload whose bytes the send test later compares byte for byte
            // with what the portal received.
            byte[] bytes = Encoding.ASCII.GetBytes("%PDF-1.4\n% documento " + nome + "\n%%EOF\n");
            // The name is appended straight to gsFilaEnvio, so that path must already end in a
            // directory separator.
            string pdf = global.gsFilaEnvio + nome + ".pdf";
            File.WriteAllBytes(pdf, bytes);
            // The .ind is written after the PDF; it names type 10, establishment 11 and the one
            // field NumeroNota.
            File.WriteAllText(global.gsFilaEnvio + nome + ".ind", "{\"codTipoProcesso\": null,\"codTipoDocumento\": 10,\"codEstabelecimento\": 11," +
                "\"codTipoDispositivo\": \"I\", \"indCapturarSemClassificar\": false,\"codProcesso\": null,\"contentType\": \"application/pdf\"," +
                "\"imagem\": \"" + Convert.ToBase64String(bytes) + "\", \"campos\":[{\"NomCampo\":\"NumeroNota\", \"Valor\": \"" + numeroNota + "\"}]}");
            return (pdf, bytes);
        }

        static void Envia(frmDigitalizacao f)
        {
            // One tick starts the send; the wait below is for bwEnviaDocs, not the timer.
            Apoio.Chama(f, "tmEnvio_Tick", f, EventArgs.Empty);
            var bw = Apoio.Campo<System.ComponentModel.BackgroundWorker>(f, "bwEnviaDocs");
            // Waits up to 20 s for the worker to finish, then 200 ms more before the checks.
            Apoio.Espera(20000, () => !bw.IsBusy);
            Apoio.Espera(200);
            // Turned off again since the tick can leave the timer running.
            Apoio.Campo<Timer>(f, "tmEnvio").Enabled = false;
        }

        [Fact]
        public void Envio_EsvaziaAFila_OuGravaErroEnvio()
        {
            ComForm(f =>
            {
                string recebidos = Path.Combine(Apoio.PastaDados, "recebidos");
                Directory.CreateDirectory(recebidos);
                // Files already in recebidos are noted so that only documents received during this
                // test are counted.
                var antes = Directory.GetFiles(recebidos, "*.json");
                var (pdf, bytes) = Enfileira("doc1", "777001");
                Envia(f);

                // After a good send nothing at all is left in the queue folder, not just the PDF.
                Assert.Empty(Directory.GetFiles(global.gsFilaEnvio));
                string json = Directory.GetFiles(recebidos, "*.json").Except(antes).Single();
                Assert.Equal("777001", (string)JObject.Parse(File.ReadAllText(json)).SelectToken("campos[0].Valor"));
                // The portal stores the PDF beside the received JSON, and its bytes must equal the
                // queued ones.
                Assert.Equal(bytes, File.ReadAllBytes(Path.ChangeExtension(json, ".pdf")));
                // The sent-bytes counter equals the size of the single document sent.
                Assert.Equal(bytes.Length, Apoio.Campo<int>(f, "giTotalBytesEnviados"));
                Assert.False(Apoio.Campo<ProgressBar>(f, "pBarEnvio").Visible);

                // A tick that cannot read the queue folder leaves the timer on for the next one.
                Directory.Delete(global.gsFilaEnvio, true);
                Apoio.Chama(f, "tmEnvio_Tick", f, EventArgs.Empty);
                // With the queue folder gone the tick must not stop the timer, so a later tick can
                // try again.
                Assert.True(Apoio.Campo<Timer>(f, "tmEnvio").Enabled);
                Apoio.Campo<Timer>(f, "tmEnvio").Enabled = false;
                Directory.CreateDirectory(global.gsFilaEnvio);

                // The operator's password changes on the portal: the token is refused, the document stays.
                Preservando("usuarios.json", () =>
                {
                    string u = Path.Combine(Apoio.PastaDados, "usuarios.json");
                    // Replaces the operator's password in the portal's users file; Preservando
                    // puts the file back when the lambda ends.
                    File.WriteAllText(u, File.ReadAllText(u).Replace("\"senha123\"", "\"outra-senha\""));
                    Enfileira("doc2", "777002");
                    Envia(f);
                });
                // A refused token leaves both queue files in place.
                Assert.True(File.Exists(global.gsFilaEnvio + "doc2.pdf") && File.Exists(global.gsFilaEnvio + "doc2.ind"));
                // The refusal is written to a .erroenvio file beside the queued document.
                Assert.Contains("Token de acesso inválido", File.ReadAllText(global.gsFilaEnvio + "doc2.erroenvio"));
                // Still only doc1 has arrived.
                Assert.Single(Directory.GetFiles(recebidos, "*.json").Except(antes));

                // Password back: the next pass sends it and clears the error log.
                Envia(f);
                // An empty queue folder also shows that doc2's .erroenvio was removed after the
                // successful send.
                Assert.Empty(Directory.GetFiles(global.gsFilaEnvio));
                Assert.Equal(2, Directory.GetFiles(recebidos, "*.json").Except(antes).Count());
            });
        }

        /// <summary>Calls fbValidaIndices on the documents tab, answering its message boxes.</summary>
        static (bool ok, bool semClassificacao, string json, string msg) Valida(frmDigitalizacao f)
        {
            bool sem = false;
            string json = "x";
            using (var d = new Dialogos())
            {
                // Invoke takes the arguments as one array; after the call, slots 1 and 2 hold what
                // fbValidaIndices assigned to its by-reference parameters, which is why they are
                // read back from args rather than from sem and json.
                var args = new object[] { false, sem, json, Apoio.Campo<Panel>(f, "pnIndices") };
                var m = typeof(frmDigitalizacao).GetMethod("fbValidaIndices", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                bool ok = (bool)m.Invoke(f, args);
                // The tuple, including d.Todas, is built before the using block disposes the
                // dialog catcher.
                return (ok, (bool)args[1], (string)args[2], d.Todas);
            }
        }

        static void Recusa(frmDigitalizacao f, string mensagem)
        {
            var r = Valida(f);
            // Both the exact message text and a false result are required.
            Assert.Equal(mensagem, r.msg);
            Assert.False(r.ok, "aceito sem: " + mensagem);
        }

        [Fact]
        public void ValidaIndices_RecusasEJsonValido()
        {
            ComForm(f =>
            {
                var org = Apoio.Campo<TreeView>(f, "trvArvoreOrganizacional");
                org.SelectedNode = null;
                // Refusals come one at a time in a fixed order: organisational selection,
                // establishment type, at least one image, then field rules, so each step below
                // fixes only the previous cause.
                Recusa(f, "Escolha algum item da árvore organizacional.");
                org.SelectedNode = org.Nodes[0];
                Recusa(f, "Na árvore organizacional, escolha um item que seja do tipo Estabelecimento.");
                Estabelecimento(f, 11);
                Recusa(f, "Digitalize ou importe ao menos uma imagem.");
                Abre(f, "p.png");

                Tipo(f, 20);
                // Only the name is left empty, so the required-field rule is the one that fires.
                PreencheContrato(f, nome: "");
                Recusa(f, "O campo Nome do Funcionário é obrigatório.");
                // With the index panel hidden (F8) the fields cannot take focus; the refusals stand all the same.
                Apoio.Chama(f, "btnSWIndexacao_Click", f, EventArgs.Empty);
                // CPF has 10 digits; the name is filled again by the defaults.
                PreencheContrato(f, cpf: "5299822472");
                Recusa(f, "O campo CPF do Funcionário deve conter 11 dígitos.");

                Tipo(f, 10);
                Ctl<DecimalTextBox>(f, "NumeroNota").Text = "123";
                Ctl<MaskedTextBox>(f, "CnpjEmitente").Text = "1122233300018";
                // 31/02/2024 does not exist; it is refused only after the 13-digit CNPJ is
                // corrected.
                Ctl<MaskedTextBox>(f, "DataEmissao").Text = "31022024";
                Ctl<CurrencyTextBox>(f, "ValorTotal").Text = "1.500,75";
                Recusa(f, "O campo CNPJ do Emitente deve conter 14 dígitos.");
                Ctl<MaskedTextBox>(f, "CnpjEmitente").Text = "11222333000181";
                Recusa(f, "O campo Data de Emissão deve ser uma data válida.");
                // 29/02/2024 is valid because 2024 is a leap year, so the next refusal comes from
                // the optional value field.
                Ctl<MaskedTextBox>(f, "DataEmissao").Text = "29022024";
                Ctl<CurrencyTextBox>(f, "ValorTotal").Text = "1,2,3x";
                Recusa(f, "O campo Valor Total quando preenchido deve ter um valor válido.");

                // Valid: the JSON parses once the byte[] placeholder is replaced.
                Tipo(f, 20);
                // Quotes and a backslash in the name must come back unchanged from the parsed
                // JSON.
                PreencheContrato(f, nome: "Maria \"Mia\" C:\\Silva");
                Ctl<TextBox>(f, "NumeroContrato").Text = "1042";
                var r = Valida(f);
                Assert.True(r.ok, r.msg);
                Assert.False(r.semClassificacao);
                // The JSON holds a bare byte[] where the image goes; replacing it with a base64
                // string makes it parse.
                var j = JObject.Parse(r.json.Replace("byte[]", "\"AA==\""));
                Assert.Equal(20, (int)j["codTipoDocumento"]);
                Assert.Equal(11, (int)j["codEstabelecimento"]);
                Assert.False((bool)j["indCapturarSemClassificar"]);
                // On the documents tab no process is attached, so codProcesso is null.
                Assert.Equal(JTokenType.Null, j["codProcesso"].Type);
                var campos = ((JArray)j["campos"]).ToDictionary(c => (string)c["NomCampo"], c => c);
                // The fields are listed in form order with the numerator last.
                Assert.Equal(new[] { "NomeFuncionario", "CpfFuncionario", "DataAdmissao", "Cargo", "Salario", "NumeroContrato" }, campos.Keys);
                Assert.Equal("Maria \"Mia\" C:\\Silva", (string)campos["NomeFuncionario"]["Valor"]);
                Assert.Equal("01/02/2023", (string)campos["DataAdmissao"]["Valor"]);
                Assert.Equal("Analista", (string)campos["Cargo"]["Valor"]);
                Assert.Equal(2, (int)campos["Cargo"]["CodLista"]);
                Assert.Equal("1234.56", (string)campos["Salario"]["Valor"]);
                Assert.Equal("1042", (string)campos["NumeroContrato"]["Valor"]);

                // Nothing filled: sent for classification, without campos.
                Tipo(f, 40);
                r = Valida(f);
                // Type 40 with nothing filled is accepted, but as a capture without
                // classification.
                Assert.True(r.ok && r.semClassificacao, r.msg);
                j = JObject.Parse(r.json.Replace("byte[]", "\"AA==\""));
                Assert.True((bool)j["indCapturarSemClassificar"]);
                Assert.Equal(40, (int)j["codTipoDocumento"]);
                // No field was filled, so the JSON has no campos key at all.
                Assert.Null(j["campos"]);
            }, "p.png");
        }

        [Fact]
        public void Processos_GradeCamposNoPainelDoProcessoEPainelSemOsCampos()
        {
            ComForm(f =>
            {
                // The processes tab, taken out at load, is put back to run its code.
                var abas = Apoio.Campo<TabControl>(f, "tbIndexacao");
                var abaProcessos = Apoio.Campo<TabPage>(f, "tbProcessos");
                // Added back so the tab can be selected and its handlers run.
                abas.TabPages.Add(abaProcessos);
                Tipo(f, 20);
                Estabelecimento(f, 11);
                abas.SelectedTab = abaProcessos;
                var arvore = Apoio.Campo<TreeView>(f, "trvArvoreProcessos");
                // The processes tree is searched only at its first level, for process type 1.
                var no = arvore.SelectedNode = arvore.Nodes.Cast<TreeNode>().First(n => ((TiposProcesso)n.Tag).CodTipoProcesso == 1);
                Apoio.Chama(f, "trvArvoreProcessos_NodeMouseClick", f, new TreeNodeMouseClickEventArgs(no, MouseButtons.Left, 1, 0, 0));

                var grade = (System.Data.DataTable)Apoio.Campo<DataGridView>(f, "gvProcessos").DataSource;
                // Only one process, 801 at Loja Centro, is expected in the grid for that type and
                // establishment 11.
                Assert.Equal(new[] { "801 Loja Centro" }, grade.Rows.Cast<System.Data.DataRow>().Select(r => r["CodProcesso"] + " " + r["NomeEstabelecimento"]));

                var tipos = Apoio.Campo<ComboBox>(f, "cbTpDocsProcessos");
                // Picks the document type whose value is 21 in the processes' type combo.
                tipos.SelectedIndex = tipos.Items.Cast<ComboboxItem>().ToList().FindIndex(i => i.Value.ToString() == "21");
                var campo = Apoio.Campo<Panel>(f, "pnIndicesProcessos").Controls["NomePaciente"];
                campo.Text = "Ana";
                // Filling a field in the process panel changes the caption, as fields in the
                // documents panel do.
                Assert.Equal("Publicar Documento", Botao(f));
                campo.Text = "";
                Assert.Equal("Enviar para classificação", Botao(f));

                // Back on the documents tab, its panel still holds type 20's fields: none is in the index set.
                abas.SelectedTab = Apoio.Campo<TabPage>(f, "tbDocumentos");
                Ctl<TextBox>(f, "NomeFuncionario").Text = "Maria";
                // Called with no arguments, and it must still clear type 20's fields.
                Apoio.Chama(f, "prLimparCampos");
                Assert.Equal("", Ctl<TextBox>(f, "NomeFuncionario").Text);
            });
        }

        [Fact]
        public void GetArvores_PortalInalcancavel_DevolveFalsoComErro()
        {
            var doc = new cRetArvoreDocumental();
            cRetArvoreOrganizacional org = null;
            cRetArvoreProcessos proc = null;
            string erro = "";
            // Port 1 on the loopback address leaves the portal unreachable.
            Assert.False(new cLogin().GetArvores("1", "1", "http://127.0.0.1:1/", ref doc, ref org, ref proc, ref erro));
            Assert.StartsWith("Falha ao recuperar informações para indexação.", erro);
            // The caller's document tree object is left in place and the organisational one stays
            // null after the failure.
            Assert.NotNull(doc);
            Assert.Null(org);
        }
    }
}
