// Stand-in for the document portal's REST API, written from the client's calls: the routes and the data files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DocPortal
{
    /// <summary>
    /// Answers each route from the data folder, re-reading the files on every request:
    /// usuarios.json, arvore_organizacional.json / arvore_documental.json / tipos_processos.json
    /// (keyed by CodEmpresa), campos.json (keyed by CodTipoDocumento; numerators are written back),
    /// processos.json. Captured documents go to recebidos/NNNNNN.pdf + .json.
    /// </summary>
    class Portal
    {
        readonly string pasta;
        readonly object trava = new object();
        readonly Dictionary<string, long> tokens = new Dictionary<string, long>();

        // Properties the client's classes have; the data files give only the meaningful ones.
        static readonly JObject padraoOrg = JObject.Parse(@"{DscItemNivel:'',CodItemPai:null,CodIntegracaoContabil:null,
            CodEstabelecimento:null,CodItem:0,CodTipoItem:'',CodNivel:0,DscItem:'',IsEditing:false,IsChanged:false,
            Errors:null,IsDeleted:false,Itens:[],IsInserted:false,NumSequencia:null}");
        static readonly JObject padraoDoc = JObject.Parse(@"{DscTipoArquivoPermitido:'pdf;tif;tiff;jpg;jpeg;png;bmp',
            CodTipoDocumento:null,CodItemPai:null,CodItem:0,CodNivel:0,DscItem:'',CodTipoItem:'',DscItemNivel:'',
            IsEditing:false,IsChanged:false,Errors:null,IsDeleted:false,Itens:[],PctQualidadePadrao:75,
            IsInserted:false,NumSequencia:null,QtdDpi:200}");
        static readonly JObject padraoProc = JObject.Parse(@"{CodTipoProcesso:0,DscTipoProcesso:'',DscTipoProcessoAnterior:null,
            NumSequencia:null,CodNivel:1,DscTipoProcessoNivel:'',CodTipoProcessoPai:null,IndFolha:true,
            QtdDiasFechamentoProcesso:null,QtdDiasNotificaExpiracao:null,IndNaoPossuiFolhas:false,TiposProcessos:[],
            IsInserted:false,IsChanged:false,IsDeleted:false,IsEditing:false,Errors:null}");
        static readonly JObject padraoCampo = JObject.Parse(@"{Errors:null,IsInserted:false,CodTipoLista:null,CodLista:null,
            CodCampo:0,CodTipoCampo:'S',DscLabelCampoAnterior:null,DscLabelCampo:'',DscMascara:'',IndOpcaoAuxiliar:false,
            IndLancamentoPadraoContabil:false,IndEnviaNotificacao:false,IndObrigatorio:false,IsDeleted:false,
            IsChanged:false,IsEditing:false,NumCampo:null,NomCampo:'',ItensTipoLista:null,NomCampoAnterior:null,
            Numerador:null,QtdDiasEnvio:null,NumOrdem:0,QtdCaracteres:null,TipoIdentificador:null,Valor:null}");

        public Portal(string pastaDados) { pasta = pastaDados; }

        public JToken Tratar(string metodo, string caminho, string token, string corpo)
        {
            string[] seg = caminho.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string rota = seg.Length >= 3 ? (seg[0] + "/" + seg[1] + "/" + seg[2]).ToLowerInvariant() : "";
            string[] a = seg.Skip(3).ToArray();
            Func<string, string, int, bool> e = (m, r, n) =>
                string.Equals(metodo, m, StringComparison.OrdinalIgnoreCase) && rota == r && a.Length == n;
            lock (trava)
            {
                if (e("POST", "api/helper/autenticarusuario", 0)) return Autenticar(Corpo(corpo));
                if (e("GET", "api/helper/consultararvoreorganizacional", 2)) return ArvoreOrganizacional(Num(a[0]), Num(a[1]));
                if (e("GET", "api/helper/consultararvoredocumental", 2)) return ArvoreDocumental(Num(a[0]), Num(a[1]));
                if (e("GET", "api/helper/consultartiposprocessos", 2)) return TiposProcessos(Num(a[0]), Num(a[1]));
                if (e("GET", "api/helper/consultarcampostipodocumento", 2)) return Campos(Num(a[0]), Num(a[1]));
                if (e("GET", "api/helper/proximonumerador", 1)) return ProximoNumerador(Num(a[0]));
                if (e("GET", "api/helper/consultartiposdocumentos", 1)) return TiposDocumentos(Num(a[0]));
                if (e("POST", "api/helper/pesquisarprocessos", 0)) return PesquisarProcessos(Corpo(corpo));
                if (e("POST", "api/documento/capturar", 0)) return Capturar(token, corpo);
            }
            throw new ErroPortal(404, "rota desconhecida");
        }

        // ---- routes ----

        JToken Autenticar(JObject req)
        {
            string login = (string)req["ComputadorMd5"], senha = (string)req["ComputadorSha1"];
            Func<string, JToken> falha = m => new JObject { ["Token"] = null, ["Error"] = m, ["Usuario"] = null };
            if (string.IsNullOrWhiteSpace(login) || string.IsNullOrEmpty(senha)) return falha("Informe o usuário e a senha.");
            var u = Usuarios().FirstOrDefault(x => string.Equals((string)x["Login"], login.Trim(), StringComparison.OrdinalIgnoreCase));
            if (u == null || (string)u["Senha"] != senha) return falha("Usuário ou senha inválidos.");
            if (u["IndAtivo"]?.Type == JTokenType.Boolean && !(bool)u["IndAtivo"]) return falha("Usuário inativo. Procure o administrador do portal.");
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = (long)u["CodUsuario"];
            return new JObject
            {
                ["Token"] = token,
                ["Error"] = "",
                ["Usuario"] = new JObject { ["CodUsuario"] = u["CodUsuario"], ["CodEmpresa"] = u["CodEmpresa"], ["NomUsuario"] = u["NomUsuario"] }
            };
        }

        JToken ArvoreOrganizacional(long usuario, long empresa)
        {
            ExigirUsuario(usuario, empresa);
            return new JObject { ["ArvoreOrganizacional"] = Arvore(DaEmpresa("arvore_organizacional.json", empresa), padraoOrg, null, 1, null) };
        }

        JToken ArvoreDocumental(long usuario, long empresa)
        {
            ExigirUsuario(usuario, empresa);
            return new JObject { ["ArvoreDocumental"] = Arvore(DaEmpresa("arvore_documental.json", empresa), padraoDoc, null, 1, null) };
        }

        JToken TiposProcessos(long empresa, long usuario)
        {
            ExigirUsuario(usuario, empresa);
            var lista = new JArray();
            int seq = 0;
            foreach (JObject t in DaEmpresa("tipos_processos.json", empresa))
            {
                var n = Mesclar(padraoProc, t);
                n.Remove("CodTiposDocumento");
                n["NumSequencia"] = ++seq;
                n["DscTipoProcessoNivel"] = t["DscTipoProcesso"];
                lista.Add(n);
            }
            return new JObject { ["TiposProcessos"] = lista };
        }

        JToken Campos(long tipoDocumento, long empresa)
        {
            if (!TiposDocumentoDaEmpresa(empresa).ContainsKey(tipoDocumento))
                throw new ErroPortal(404, "Tipo de documento " + tipoDocumento + " não encontrado na empresa " + empresa + ".");
            var lista = new JArray();
            foreach (JObject c in CamposDoTipo(Ler("campos.json"), tipoDocumento).OrderBy(c => (long?)c["NumOrdem"] ?? 0))
            {
                var n = Mesclar(padraoCampo, c);
                if (n["DscMascara"].Type != JTokenType.String) n["DscMascara"] = "";
                if (n["ItensTipoLista"] is JArray itens)
                    foreach (JObject i in itens)
                    {
                        i["CodItem"] = (string)i["CodItem"];
                        if (i["CodTipoLista"] == null) i["CodTipoLista"] = (string)c["CodTipoLista"];
                        if (i["CodPeso"] == null) i["CodPeso"] = "0";
                    }
                lista.Add(n);
            }
            return new JObject { ["Campos"] = lista };
        }

        JToken ProximoNumerador(long codCampo)
        {
            var dados = Ler("campos.json");
            var campo = dados.Properties().SelectMany(p => p.Value.Children<JObject>()).FirstOrDefault(c => (long?)c["CodCampo"] == codCampo);
            if (campo == null) throw new ErroPortal(404, "Campo " + codCampo + " não encontrado.");
            var num = campo["Numerador"] as JObject;
            if ((string)campo["CodTipoCampo"] != "N" || num == null) throw new ErroPortal(400, "O campo " + codCampo + " não é um numerador.");
            long inicio = (long?)num["ValInicio"] ?? 1, minimo = (long?)num["ValMinimo"] ?? inicio, maximo = (long?)num["ValMaximo"] ?? 0;
            long atual = (long?)num["ValSeguinte"] ?? inicio, passo = Math.Max(1, (long?)num["QtdIncremento"] ?? 1);
            if (maximo > 0 && atual > maximo)
            {
                if (!((bool?)num["IndReciclar"] ?? false))
                    return new JObject { ["Error"] = "Numerador do campo " + campo["DscLabelCampo"] + " esgotado (máximo " + maximo + ")." };
                atual = minimo;
            }
            num["ValSeguinte"] = atual + passo;
            Gravar("campos.json", dados);
            return new JValue(atual);
        }

        JToken TiposDocumentos(long tipoProcesso)
        {
            foreach (var emp in Ler("tipos_processos.json").Properties())
                foreach (JObject t in emp.Value.Children<JObject>())
                    if ((long?)t["CodTipoProcesso"] == tipoProcesso)
                    {
                        var nomes = TiposDocumentoDaEmpresa(long.Parse(emp.Name));
                        var lista = new JArray();
                        foreach (long cod in (t["CodTiposDocumento"] as JArray ?? new JArray()).Select(x => (long)x))
                            if (nomes.ContainsKey(cod))
                                lista.Add(new JObject { ["CodTipoDocumento"] = cod, ["DscTipoDocumento"] = nomes[cod] });
                        return new JObject { ["TiposDocumentos"] = lista };
                    }
            throw new ErroPortal(404, "Tipo de processo " + tipoProcesso + " não encontrado.");
        }

        JToken PesquisarProcessos(JObject req)
        {
            long empresa = NumCorpo(req, "CodEmpresa"), usuario = NumCorpo(req, "CodUsuario");
            ExigirUsuario(usuario, empresa);
            var tipos = Regex.Matches(Texto(req["CodTipoProcesso"]), @"\d+").Cast<Match>().Select(m => long.Parse(m.Value)).ToList();
            var status = Regex.Matches(Texto(req["StatusProcesso"]), @"[A-Za-z]+").Cast<Match>().Select(m => m.Value.ToUpperInvariant()).ToList();
            string est = Texto(req["CodEstabelecimentoIndexacao"]).Trim();
            long codEst = 0;
            if (est != "" && !long.TryParse(est, out codEst)) throw new ErroPortal(400, "CodEstabelecimentoIndexacao inválido: " + est);
            bool anexados = (bool?)req["IncluirProcesssosAnexados"] ?? false;

            var tiposEmpresa = DaEmpresa("tipos_processos.json", empresa).Children<JObject>()
                .ToDictionary(t => (long)t["CodTipoProcesso"], t => (string)t["DscTipoProcesso"]);
            var estabs = Estabelecimentos(empresa);
            var capturados = Recebidos().Select(r => Long(r["codProcesso"])).Where(c => c != null).ToList();
            var lista = new JArray();
            foreach (JObject p in Ler("processos.json")["Processos"].Children<JObject>())
            {
                long tipo = (long)p["CodTipoProcesso"], cod = (long)p["CodProcesso"], pe = (long)p["CodEstabelecimento"];
                if (!tiposEmpresa.ContainsKey(tipo) || (tipos.Count > 0 && !tipos.Contains(tipo))) continue;
                if (status.Count > 0 && !status.Contains(((string)p["CodSituacao"] ?? "").ToUpperInvariant())) continue;
                if (est != "" && pe != codEst) continue;
                if (!anexados && p["CodProcessoPrincipal"] != null && p["CodProcessoPrincipal"].Type != JTokenType.Null) continue;
                lista.Add(new JObject
                {
                    ["CodProcesso"] = cod,
                    ["CodTipoProcesso"] = tipo,
                    ["DscTipoProcesso"] = tiposEmpresa[tipo],
                    ["DscIndexadores"] = p["DscIndexadores"] ?? "",
                    ["CodEstabelecimento"] = pe,
                    ["NomeEstabelecimento"] = estabs.TryGetValue(pe, out var nome) ? nome : "",
                    ["CodSituacao"] = p["CodSituacao"],
                    ["NumFase"] = (int?)p["NumFase"] ?? 1,
                    ["QtdDocumentos"] = ((int?)p["QtdDocumentos"] ?? 0) + capturados.Count(c => c == cod),
                    ["DscTempoAbertura"] = Tempo((string)p["DatAbertura"]),
                    ["DscTempoFase"] = Tempo((string)p["DatFase"]),
                    ["QtdObservacoes"] = (int?)p["QtdObservacoes"] ?? 0
                });
            }
            return new JObject { ["Processos"] = lista };
        }

        JToken Capturar(string token, string corpo)
        {
            Func<string, JToken> recusa = m => new JObject { ["Error"] = m };
            var u = token != null && tokens.TryGetValue(token, out long codUsuario)
                ? Usuarios().FirstOrDefault(x => (long?)x["CodUsuario"] == codUsuario) : null;
            if (u == null || (u["IndAtivo"]?.Type == JTokenType.Boolean && !(bool)u["IndAtivo"]))
                return recusa("Token de acesso inválido ou expirado. Autentique-se novamente.");
            long empresa = (long)u["CodEmpresa"];
            JObject doc = Corpo(corpo);

            byte[] pdf = null;
            if (doc["imagem"]?.Type != JTokenType.String) return recusa("A imagem do documento não foi enviada.");
            try { pdf = Convert.FromBase64String((string)doc["imagem"]); } catch (FormatException) { }
            if (pdf == null || pdf.Length < 5 || Encoding.ASCII.GetString(pdf, 0, 5) != "%PDF-")
                return recusa("A imagem do documento não é um PDF em base64.");

            long? est = Long(doc["codEstabelecimento"]), tipoDoc = Long(doc["codTipoDocumento"]), proc = Long(doc["codProcesso"]);
            if (est == null || !Estabelecimentos(empresa).ContainsKey(est.Value))
                return recusa("Estabelecimento " + doc["codEstabelecimento"] + " não pertence à empresa do usuário.");
            if (tipoDoc != null && !TiposDocumentoDaEmpresa(empresa).ContainsKey(tipoDoc.Value))
                return recusa("Tipo de documento " + tipoDoc + " não pertence à empresa do usuário.");
            if (proc != null)
            {
                var tiposEmpresa = DaEmpresa("tipos_processos.json", empresa).Select(t => (long)t["CodTipoProcesso"]).ToList();
                var p = Ler("processos.json")["Processos"].FirstOrDefault(x => (long?)x["CodProcesso"] == proc);
                if (p == null || !tiposEmpresa.Contains((long)p["CodTipoProcesso"]))
                    return recusa("Processo " + proc + " não encontrado na empresa do usuário.");
            }
            var valores = doc["campos"] as JArray ?? new JArray();
            if (valores.Count > 0 && tipoDoc == null) return recusa("Índices informados sem tipo de documento.");
            if (valores.Count > 0)
            {
                var campos = CamposDoTipo(Ler("campos.json"), tipoDoc.Value).ToList();
                foreach (var v in valores)
                {
                    if (!(v is JObject)) return recusa("Cada item de campos deve ser um objeto {NomCampo, Valor}.");
                    var c = campos.FirstOrDefault(x => (string)x["NomCampo"] == (string)v["NomCampo"]);
                    if (c == null) return recusa("O campo " + v["NomCampo"] + " não pertence ao tipo de documento " + tipoDoc + ".");
                    if (v["CodLista"] != null && !(c["ItensTipoLista"] ?? new JArray()).Any(i => (string)i["CodItem"] == (string)v["CodLista"]))
                        return recusa("Item " + v["CodLista"] + " não existe na lista do campo " + c["DscLabelCampo"] + ".");
                }
            }

            string dir = Path.Combine(pasta, "recebidos");
            Directory.CreateDirectory(dir);
            int n = Directory.GetFiles(dir, "*.json").Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out int k) ? k : 0)
                .DefaultIfEmpty(0).Max() + 1;
            string nome = Path.Combine(dir, n.ToString("D6"));
            File.WriteAllBytes(nome + ".pdf", pdf);
            doc.Remove("imagem");
            File.WriteAllText(nome + ".json", doc.ToString(Formatting.Indented), new UTF8Encoding(false));
            return new JObject { ["Error"] = "", ["CodDocumento"] = n };
        }

        // ---- data ----

        JObject Ler(string arquivo)
        {
            string f = Path.Combine(pasta, arquivo);
            if (!File.Exists(f)) throw new ErroPortal(500, "Arquivo de dados ausente: " + arquivo);
            try { return JObject.Parse(File.ReadAllText(f, Encoding.UTF8)); }
            catch (JsonException ex) { throw new ErroPortal(500, "Arquivo de dados inválido: " + arquivo + ": " + ex.Message); }
        }

        void Gravar(string arquivo, JToken dados)
        {
            string f = Path.Combine(pasta, arquivo), tmp = f + ".tmp";
            File.WriteAllText(tmp, dados.ToString(Formatting.Indented), new UTF8Encoding(false));
            File.Copy(tmp, f, true);
            File.Delete(tmp);
        }

        IEnumerable<JObject> Usuarios() => Ler("usuarios.json")["Usuarios"].Children<JObject>();

        JArray DaEmpresa(string arquivo, long empresa) =>
            Ler(arquivo)[empresa.ToString(CultureInfo.InvariantCulture)] as JArray
            ?? throw new ErroPortal(404, "Empresa " + empresa + " não encontrada.");

        static IEnumerable<JObject> CamposDoTipo(JObject campos, long tipo) =>
            (campos[tipo.ToString(CultureInfo.InvariantCulture)] as JArray ?? new JArray()).Children<JObject>();

        void ExigirUsuario(long usuario, long empresa)
        {
            if (!Usuarios().Any(u => (long?)u["CodUsuario"] == usuario && (long?)u["CodEmpresa"] == empresa))
                throw new ErroPortal(403, "Usuário " + usuario + " não pertence à empresa " + empresa + ".");
        }

        static IEnumerable<JObject> Folhas(JToken itens) =>
            (itens as JArray ?? new JArray()).Children<JObject>()
                .SelectMany(i => (string)i["CodTipoItem"] == "A" ? Folhas(i["Itens"]) : new[] { i });

        Dictionary<long, string> Estabelecimentos(long empresa) =>
            Folhas(DaEmpresa("arvore_organizacional.json", empresa)).Where(i => (string)i["CodTipoItem"] == "E" && Long(i["CodEstabelecimento"]) != null)
                .GroupBy(i => (long)i["CodEstabelecimento"]).ToDictionary(g => g.Key, g => (string)g.First()["DscItem"]);

        Dictionary<long, string> TiposDocumentoDaEmpresa(long empresa) =>
            Folhas(DaEmpresa("arvore_documental.json", empresa)).Where(i => (string)i["CodTipoItem"] == "D" && Long(i["CodTipoDocumento"]) != null)
                .GroupBy(i => (long)i["CodTipoDocumento"]).ToDictionary(g => g.Key, g => (string)g.First()["DscItem"]);

        IEnumerable<JObject> Recebidos()
        {
            string dir = Path.Combine(pasta, "recebidos");
            if (!Directory.Exists(dir)) yield break;
            foreach (string f in Directory.GetFiles(dir, "*.json"))
            {
                JObject j = null;
                try { j = JObject.Parse(File.ReadAllText(f, Encoding.UTF8)); } catch (JsonException) { }
                if (j != null) yield return j;
            }
        }

        /// <summary>Copies a tree filling the derived properties (parent, level, path, order).</summary>
        static JArray Arvore(JArray itens, JObject padrao, long? pai, int nivel, string acima)
        {
            var r = new JArray();
            int seq = 0;
            foreach (JObject i in itens.Children<JObject>())
            {
                var n = Mesclar(padrao, i);
                string caminho = acima == null ? (string)i["DscItem"] : acima + " > " + i["DscItem"];
                n["CodItemPai"] = pai;
                n["CodNivel"] = nivel;
                n["NumSequencia"] = ++seq;
                n["DscItemNivel"] = caminho;
                n["Itens"] = Arvore(i["Itens"] as JArray ?? new JArray(), padrao, (long)i["CodItem"], nivel + 1, caminho);
                r.Add(n);
            }
            return r;
        }

        static JObject Mesclar(JObject padrao, JObject dados)
        {
            var n = (JObject)padrao.DeepClone();
            foreach (var p in dados.Properties()) n[p.Name] = p.Value.DeepClone();
            return n;
        }

        // ---- parsing helpers ----

        static JObject Corpo(string corpo)
        {
            try
            {
                if (JToken.Parse(corpo ?? "") is JObject o) return o;
            }
            catch (JsonException ex) { throw new ErroPortal(400, "Corpo da requisição não é um JSON válido: " + ex.Message); }
            throw new ErroPortal(400, "Corpo da requisição deve ser um objeto JSON.");
        }

        static long Num(string s)
        {
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long v)) return v;
            throw new ErroPortal(400, "Código inválido na rota: " + s);
        }

        static long NumCorpo(JObject o, string nome) =>
            Long(o[nome]) ?? throw new ErroPortal(400, "Campo " + nome + " ausente ou inválido.");

        static long? Long(JToken t)
        {
            if (!(t is JValue) || t.Type == JTokenType.Null) return null;
            if (t.Type == JTokenType.Integer) return (long)t;
            return long.TryParse((string)t, NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : (long?)null;
        }

        static string Texto(JToken t) =>
            t == null || t.Type == JTokenType.Null ? "" : t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None);

        static string Tempo(string data)
        {
            if (!DateTime.TryParse(data, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime d)) return "";
            var t = DateTime.Now - d;
            if (t.TotalDays >= 1) return (int)t.TotalDays + " dia(s)";
            if (t.TotalHours >= 1) return (int)t.TotalHours + " hora(s)";
            return Math.Max(0, (int)t.TotalMinutes) + " minuto(s)";
        }
    }
}
