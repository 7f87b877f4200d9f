using solveNor.JsonObjects;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace solveNor
{
    public class util
    {
        /// <summary>
        /// TodasPaginas takes the value 2, one past UmaPagina.
        /// </summary>
        public enum ModoDigitalizacao { UmaPagina = 1, TodasPaginas };
        public enum TipoConversaoPB { Adaptativo = 1, Dinamico = 2, ModoGlobal = 3, Simples = 4 } ;
        public enum ModoSelecao  { Pan = 1, Sel } ;
        /// <summary>
        /// Values start at 0 and count up implicitly until RemocaoRuidos, so RemocaoLinhasVerticais
        /// is 9; 10 and 11 belong to no member, and the numbers from 12 on are fixed explicitly.
        /// </summary>
        public enum Comando
        {
            ConverterPB = 0,
            ConverterGray,
            Rotacionar,
            RemoverBordasPretas,
            Endireitar,
            RecortarManual,
            ClarearTexto,
            EscurecerTexto,
            RemocaoLinhasHorizontais,
            RemocaoLinhasVerticais,
            RemocaoRuidos = 12,
            RemocaoRuidosDoc = 13,
            RemocaoFuros = 14,
            RemocaoMargensBrancas = 15,
            CorrecaoCores = 16,
            CorrecaoContraste = 17,
            CorrecaoNiveis = 18
        }

        /// <summary>
        /// Retorna o tamanho em bytes do arquivo passado
        /// </summary>
        /// <param name="sNomeArquivo">Nome e caminho do arquivo</param>
        /// <returns>Tamanho do arquivo</returns>
        public static Int32 fiGetFileSize(string sNomeArquivo)
        {
            Int32 iRetorno = 0;
            if (File.Exists(sNomeArquivo))
            {
                try
                {
                    FileInfo infoArquivo = new FileInfo(sNomeArquivo);
                    // The cast keeps only the low 32 bits of the length, so files of 2 GB or more
                    // come back with a wrong value, which may be negative.
                    return (Int32)infoArquivo.Length;
                }
                catch (Exception)
                {
                    // ignora erro
                }
            }

            return iRetorno;
        }

        /// <summary>
        /// Lê todo o conteúdo do arquivo passado
        /// </summary>
        /// <param name="sNomeCompleto">Nome e path do arquivo</param>
        /// <param name="bArquivo">Conteúdo lido</param>
        /// <param name="sErro">Mensagem de erro</param>
        /// <returns>Status da operação</returns>
        public static bool fbLeArquivoByte(string sNomeCompleto, ref byte[] bArquivo, ref string sErro)
        {
            bool bRetorno;
            sErro = "";
            bRetorno = false;
            if (! File.Exists(sNomeCompleto))
            {
                sErro = "Arquivo não localizado.";
                return bRetorno;
            }

            try
            {
                bArquivo = File.ReadAllBytes(sNomeCompleto);
                return true;
            }
            catch (Exception ex)
            {
                sErro = ex.Message;
            }
            return bRetorno;
        }

        /// <summary>
        /// Lê todo o conteúdo contido no arquivo passado no parametro
        /// </summary>
        /// <param name="sNomeArquivo">Nome do arquivo</param>
        /// <param name="sConteudo">Conteúdo lido do arquivo</param>
        /// <param name="sErro">Mensagem de erro</param>
        /// <param name="bDetectaEncoding">Detecta o encoding do arquivo e converte para default caso preciso</param>
        /// <returns>Status da operação</returns>
        public static bool fbLeArquivoString(string sNomeArquivo, ref string sConteudo, ref string sErro, Boolean bDetectaEncoding = false)
        {
            Boolean bRetorno;
            bRetorno = false;
            sErro = "";
            sConteudo = "";
            if (!File.Exists(sNomeArquivo))
            {
                sErro = "Arquivo não localizado.";
                return bRetorno;
            }
            if (bDetectaEncoding)
            {
                // detecta o encoding do arquivo
                Encoding encTipoArquivo = fencGetEncoding(sNomeArquivo);
                // fencGetEncoding gives the encoding of the byte order mark, or ASCII when there
                // is none.
                if (encTipoArquivo != System.Text.Encoding.Default)
                {
                    // arquivo não é Default e precisa ser convertido
                    try
                    {
                        // The detected encoding is replaced with Default before reading, so the
                        // Convert call below goes from Default to Default and leaves the bytes as
                        // they are.
                        encTipoArquivo = System.Text.Encoding.Default;
                        using (StreamReader sr = new StreamReader(sNomeArquivo, encTipoArquivo ))
                        {
                            byte[] bConteudo = System.Text.Encoding.Convert(encTipoArquivo,
                                                        System.Text.Encoding.Default,
                                                        encTipoArquivo.GetBytes(sr.ReadToEnd()));
                            sConteudo = System.Text.Encoding.Default.GetString(bConteudo);
                            sr.Close();
                        }
                        bRetorno = true;
                        return true;
                    }
                    catch (Exception exErro)
                    {
                        sErro = exErro.Message;
                    }
                }
                else
                {
                    try
                    {
                        sConteudo = File.ReadAllText(sNomeArquivo);
                        bRetorno = true;
                        return bRetorno;
                    }
                    catch (Exception exErro)
                    {
                        sErro = exErro.Message;
                    }
                }
            }
            else
            {
                try
                {
                    sConteudo = File.ReadAllText(sNomeArquivo);
                    bRetorno = true;
                    return bRetorno;
                }
                catch (Exception exErro)
                {
                    sErro = exErro.Message;
                }

            }
            return bRetorno;
        }

        /// <summary>
        /// Retorna o encoding do arquivo passado no parametro
        /// </summary>
        /// <param name="sNomeArquivo">Nome do arquivo</param>
        /// <returns>Encoding obtido</returns>
        public static Encoding fencGetEncoding(string sNomeArquivo)
        {
            Encoding encRetorno = null;
            // FileShare.Read lets other readers keep the file open while it is inspected, but not
            // writers.
            FileStream fFile = new System.IO.FileStream(sNomeArquivo, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (fFile.CanSeek)
            {
                byte[] bBom = new byte[4];
                fFile.Read(bBom, 0, bBom.Length);
                // Cabeçalhos de conversão
                if (bBom[0] == 0xef && bBom[1] == 0xbb && bBom[2] == 0xbf)
                {
                    encRetorno = System.Text.Encoding.UTF8;
                }
                else if (bBom[0] == 0xff && bBom[1] == 0xfe)
                {
                    encRetorno = System.Text.Encoding.Unicode;
                }
                else if (bBom[0] == 0xfe && bBom[1] == 0xff)
                {
                    encRetorno = System.Text.Encoding.BigEndianUnicode;
                }
                else if (bBom[0] == 0 && bBom[1] == 0 && bBom[2] == 0xfe && bBom[3] == 0xff)
                {
                    encRetorno = new System.Text.UTF32Encoding(true, true);
                }
                else
                {
                    encRetorno = System.Text.Encoding.ASCII;
                }
                // Rewinding has no effect on callers, because the stream is closed just below and
                // callers open the file again themselves.
                fFile.Seek(0, System.IO.SeekOrigin.Begin);
            }
            else
            {
                encRetorno = System.Text.Encoding.ASCII;
            }
            fFile.Close();
            return encRetorno;
        }

        /// <summary>
        /// Retorna o conteúdo contido no XML, faz uma bsca pelo caminho
        /// </summary>
        /// <param name="xml">XML a ser pesquisado</param>
        /// <param name="sCaminho">Caminho da tag a ser obtida</param>
        /// <returns>Conteúdo do caminho passado no parametro</returns>
        public static string fsLeNoXML(XmlDocument xml, string sCaminho)
        {
            XmlNode noRetorno = null;
            noRetorno = xml.SelectSingleNode(sCaminho);
            if (noRetorno != null)
            {
                return noRetorno.InnerText;
            }
            return "";
        }

        /// <summary>
        /// Cria o arquivo informado com o conteúdo passado no parametro
        /// </summary>
        /// <param name="sNomeArquivo">Caminho e nome do arquivo</param>
        /// <param name="sConteudo">Conteúdo a ser inserido no arquivo</param>
        /// <param name="sErro">Descrição do erro</param>
        /// <returns>Status da operação</returns>
        public static Boolean fbGravaArquivoString(string sNomeArquivo, string sConteudo, ref string sErro)
        {
            Boolean bRetorno;

            bRetorno = false;
            if (File.Exists(sNomeArquivo))
            {
                try
                {
                    // If the delete fails, execution goes on and CreateText then overwrites the
                    // file anyway; the delete message in sErro is lost if that write also fails.
                    File.Delete(sNomeArquivo);
                }
                catch (Exception exErro)
                {
                    sErro = exErro.Message;
                }
            }
            try
            {
                // File.CreateText writes UTF-8 with no byte order mark.
                using (StreamWriter tw = File.CreateText(sNomeArquivo))
                {
                    tw.Write(sConteudo);
                    tw.Close();
                }
                bRetorno = true;
            }
            catch (Exception exErro)
            {
                sErro = "Falha ao gravar arquivo. " + exErro.Message;
            }

            return bRetorno;
        }

        /// <summary>
        /// The credentials are posted as JSON to the AutenticarUsuario endpoint under the base URL,
        /// which must end with a slash for the path to join correctly.
        /// </summary>
        public static string fsGetToken(string sUsuario, string sSenha, ref string sErro, string sExternalBaseURL)
        {
            String sRetorno = "";
            sErro = "";

            dynamic obj = fobjAutenticarUsuario(sUsuario, sSenha, sExternalBaseURL);
            // If the response has no Token or Error member, the dynamic lookup yields null,
            // and that null is what gets returned or stored in sErro.
            sRetorno = obj.Token;
            sErro = obj.Error;
            return sRetorno;
        }

        /// <summary>
        /// Posts the credentials and returns the whole answer (Token, Error and Usuario) as
        /// dynamic JSON.
        /// </summary>
        public static dynamic fobjAutenticarUsuario(string sUsuario, string sSenha, string sExternalBaseURL)
        {
            var usuario = new
            {
                ComputadorMd5 = sUsuario,
                ComputadorSha1 = sSenha,
                Multidominio = true
            };

            using (WebClient webClient = new WebClient())
            {
                var jsonString = JsonConvert.SerializeObject(usuario);
                webClient.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                // UploadString throws WebException on network or HTTP errors; nothing here catches
                // it, so the exception reaches the caller.
                var json = webClient.UploadString(sExternalBaseURL + "Api/Helper/AutenticarUsuario", jsonString);
                return JsonConvert.DeserializeObject(json);
            }
        }
    }
}
