using EntitiesViewModel.Entities;
using LocalPrint;
using LocalSyviNex.Classes;
using System;
using System.Drawing.Printing;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The print paths that frmDetalhePedido chooses by ModeloImpressao, short of the printer.
    /// </summary>
    public class ImpressaoTests
    {
        [Fact]
        public void Modelos_de_relatorio_carregam_seu_layout_com_os_dados_ligados()
        {
            foreach (ModeloImpressao modelo in ModeloImpressao.PopularItens().Where(m => m.NomeReport != null))
            {
                foreach (int tipo in new[] { 1, 2 })
                {
                    // No printer: CupomPrint renders the layout and stops short of printing.
                    new CupomPrint().Imprimir(Apoio.Pedido(), new ConfigSistemaLocalViewModel { ModeloImpressao = modelo.Value, TipoImpressao = tipo, QtdeDeImpressao = 1 }, modelo.AgruparItens, modelo.NomeReport);
                }
            }

            Exception erro = Assert.ThrowsAny<Exception>(() => new CupomPrint().Imprimir(Apoio.Pedido(), new ConfigSistemaLocalViewModel { TipoImpressao = 2, QtdeDeImpressao = 1 }, false, "Inexistente.rdlc"));
            Assert.Contains("LocalPrint.Inexistente.rdlc", erro.Message);
        }

        [Fact]
        public void ImprimirPrintDoc_da_o_documento_do_Report1()
        {
            PrintDocument documento = new CupomPrint().ImprimirPrintDoc(Apoio.Pedido(), new ConfigSistemaLocalViewModel { ImpressoraPadrao = "PDF" }, true);

            Assert.Equal("PDF", documento.PrinterSettings.PrinterName);
            Assert.Equal("Cupom", documento.DocumentName);
            Assert.Null(new CupomPrint().ImprimirPrintDoc(Apoio.Pedido(), new ConfigSistemaLocalViewModel(), true));
            // A printer that is not installed fails (under Mono already when the name is set).
            Assert.ThrowsAny<Exception>(() => new CupomPrint().ImprimirPrintDoc(Apoio.Pedido(), new ConfigSistemaLocalViewModel { ImpressoraPadrao = "NaoInstalada" }, true));
        }
    }
}
