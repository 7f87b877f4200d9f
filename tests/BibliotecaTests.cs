/*
 * Checks helpers from the solveNor library: the sequential file name, a currency text box fed key
 * by key in pt-BR, and the string and byte file helpers, including reads of a missing file. The
 * assembly attribute makes all test classes run one after another, since they change shared
 * settings, environment variables and folders.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using solveNor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELNOZOCapture.Tests
{
    public class BibliotecaTests
    {
        [Theory]
        [InlineData("scan0007.PDF", "scan0008.pdf")]
        [InlineData("relatorio.pdf", "relatorio-0001.pdf")]
        [InlineData("scan9999.tif", "scan9999.tif")]
        public void NovoNomeArquivoSequencial_SegueORabo(string nome, string esperado)
        {
            // A trailing number goes up by one, padded to four digits, with the extension
            // lowercased. A name without a number gets -0001, and at 9999 the name comes back
            // unchanged.
            Assert.Equal(esperado, nome.NovoNomeArquivoSequencial());
        }

        class CaixaMoeda : CurrencyTextBox
        {
            /// <summary>
            /// Exposes the protected OnKeyDown, so keys can be fed without a window.
            /// </summary>
            public void Tecla(Keys k) => OnKeyDown(new KeyEventArgs(k));
        }

        [Fact]
        public void CurrencyTextBox_DigitosEBackspace_EmPtBR()
        {
            var anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var caixa = new CaixaMoeda();
                foreach (var k in new[] { Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.NumPad5, Keys.D6, Keys.D7 })
                    caixa.Tecla(k);
                // Digits fill from the right as cents, so seven digits give 12.345,67. A letter is
                // ignored, and each Back drops the last digit: 1.234,56, 123,45, 12,34, 1,23,
                // 0,12, then 0,01.
                Assert.Equal("12.345,67", caixa.Text);
                caixa.Tecla(Keys.A);
                Assert.Equal("12.345,67", caixa.Text);
                caixa.Tecla(Keys.Back);
                Assert.Equal("1.234,56", caixa.Text);
                for (int i = 0; i < 5; i++) caixa.Tecla(Keys.Back);
                Assert.Equal("0,01", caixa.Text);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = anterior;
            }
        }

        [Fact]
        public void Arquivos_GravaLeEFaltante()
        {
            string arquivo = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string erro = "", conteudo = "";
            byte[] bytes = null;
            Assert.True(util.fbGravaArquivoString(arquivo, "índice ç", ref erro));
            // The second write replaces the first. The eight bytes read back are exactly the eight
            // ASCII characters of {"a": 1}, so no byte-order mark is present.
            Assert.True(util.fbGravaArquivoString(arquivo, "{\"a\": 1}", ref erro));
            Assert.True(util.fbLeArquivoString(arquivo, ref conteudo, ref erro));
            Assert.Equal("{\"a\": 1}", conteudo);
            Assert.True(util.fbLeArquivoByte(arquivo, ref bytes, ref erro));
            Assert.Equal(8, bytes.Length);
            File.Delete(arquivo);

            // Once the file is deleted, both readers return false and give the same message.
            Assert.False(util.fbLeArquivoString(arquivo, ref conteudo, ref erro));
            Assert.Equal("Arquivo não localizado.", erro);
            Assert.False(util.fbLeArquivoByte(arquivo, ref bytes, ref erro));
            Assert.Equal("Arquivo não localizado.", erro);
        }
    }
}
