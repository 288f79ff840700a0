/*
 * Checks the local printing and data libraries with no server. Each test builds a fresh order from
 * Apoio.Pedido, so a test that edits its order affects no other test. The TextOnly tests render
 * fixed-width kitchen (COZINHA) and counter (BALCAO) copies and check their width, sections and
 * markers. The UtilPrint tests check the PrintCupomViewModel fields that the report layouts read.
 * The rest cover spreadsheet rows in ProdutoCSVModel, the price rule and the order's display
 * members.
 */
using ControladorLocal.Produto;
using EntitiesViewModel.Entities;
using EntitiesViewModel.Enums;
using LocalPrint;
using LocalPrint.Models;
using LocalPrint.TextOnly;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Library jobs that need no server: receipt text, the report model, spreadsheet rows, the
    /// price rule and the order's display members.
    /// </summary>
    public class BibliotecasTests
    {
        private static ConfigSistemaLocalViewModel Config(int modelo) =>
            new ConfigSistemaLocalViewModel { ModeloImpressao = modelo, LinhaNota1 = "CANTINA", TamanhoFontPrint = 9, TipoImpressao = 2 };

        /// <summary>
        /// Each case gives a layout number, its width in columns and whether "#RETIRADOS" appears.
        /// Layouts 12 and 18 are 32 columns wide, layout 21 is 42, and only 18 and 21 print the
        /// removed ingredients.
        /// </summary>
        [Theory]
        [InlineData(12, 32, false)]
        [InlineData(18, 32, true)]
        [InlineData(21, 42, true)]
        public void TextOnly_balcao_tem_itens_e_totais_na_largura_do_modelo(int modelo, int colunas, bool detalhesDoItem)
        {
            string texto = new TextOnly(modelo).ObterStringParaImpressao(Apoio.Pedido(), Config(modelo), TextOnly.ModeloDeImpressao.BALCAO);

            Assert.StartsWith("CANTINA", texto);
            Assert.Contains("Refrigerante 2L", texto);
            Assert.Contains("TOTAL DO PEDIDO:", texto);
            Assert.Contains("73,00", texto);
            Assert.Contains("RUA: Rua A", texto);
            Assert.Equal(detalhesDoItem, texto.Contains("#RETIRADOS"));
            // The text is rows of exactly colunas characters, so a separator that opens a row
            // starts at a multiple of the width. With no separator, IndexOf gives -1 and -1 %
            // colunas is -1, so this assert fails too.
            Assert.Equal(0, texto.IndexOf(new string('-', colunas)) % colunas);
            // A run one dash longer would be a separator spilling past the row width.
            Assert.DoesNotContain(new string('-', colunas + 1), texto);
        }

        [Fact]
        public void TextOnly_cozinha_sem_precos()
        {
            string texto = new TextOnly(13).ObterStringParaImpressao(Apoio.Pedido(), Config(13), TextOnly.ModeloDeImpressao.COZINHA);

            Assert.Contains("IMPRESSÃO INTERNA - COZINHA", texto);
            Assert.Contains("#OBS: BEM ASSADA", texto);
            Assert.Contains("CLIENTE: ANA SOUZA", texto);
            Assert.DoesNotContain("TOTAL DO PEDIDO", texto);
            // The kitchen copy carries no prices, so this price figure must not appear.
            Assert.DoesNotContain("52", texto);
        }

        [Fact]
        public void Marcador_dos_adicionais_vira_o_titulo_em_cada_layout_mesmo_sem_retirados()
        {
            PedidoViewModel pedido = Apoio.Pedido();
            // "@@" marks each added ingredient and "<br>" separates them. With no removed list,
            // every layout must still turn each marker into its own "#ADICIONAL: " line.
            pedido.ItensPedidoViewModel[0].ListIngredientesAdicionais = "@@Bacon<br>@@Ovo";
            pedido.ItensPedidoViewModel[0].ListIngredientesRetirados = null;

            // Builds eight renderings. The first four are fixed-width kitchen and counter layouts.
            // The other four are the line-by-line kitchen and counter formats, grouped and
            // ungrouped, joined with "\n" so the same checks apply.
            var textos = new[]
            {
                new TextOnly(12).ObterStringParaImpressao(pedido, Config(12), TextOnly.ModeloDeImpressao.COZINHA),
                new TextOnly(13).ObterStringParaImpressao(pedido, Config(13), TextOnly.ModeloDeImpressao.COZINHA),
                new TextOnly(18).ObterStringParaImpressao(pedido, Config(18), TextOnly.ModeloDeImpressao.BALCAO),
                new TextOnly(21).ObterStringParaImpressao(pedido, Config(21), TextOnly.ModeloDeImpressao.BALCAO)
            }.Concat(new[] { false, true }.SelectMany(desagrupar => new[]
            {
                new TextOnly(40).FormatarModeloCozinhaLinhaLinha(pedido, Config(19), desagrupar),
                new TextOnly(40).FormatarModeloBalcaoLinhaLinha(pedido, Config(19), desagrupar)
            }).Select(linhas => string.Join("\n", linhas.Select(l => l.Texto))));

            Assert.All(textos, texto =>
            {
                Assert.Contains("#ADICIONAL: Bacon", texto);
                Assert.Contains("#ADICIONAL: Ovo", texto);
                Assert.DoesNotContain("@@", texto);
            });
        }

        [Fact]
        public void Pedido_sem_cliente_nem_dispositivo_e_previsao_longa_impressa_uma_vez()
        {
            PedidoViewModel pedido = Apoio.Pedido();
            pedido.NomeCliente = null;
            pedido.InfoDispositivo = null;
            pedido.DataAgendamentoPedido = new DateTime(2026, 12, 15);
            // A long time window on a scheduled order must appear once in the kitchen copy, and
            // layout 13 must still pad every row to 32 characters.
            pedido.HoraAgendamentoPedido = "19:00 e 19:30";

            foreach (int modelo in new[] { 12, 18, 21 })
            {
                string balcao = new TextOnly(modelo).ObterStringParaImpressao(pedido, Config(modelo), TextOnly.ModeloDeImpressao.BALCAO);
                Assert.Contains("CLIENTE:", balcao);
            }
            string cozinha = new TextOnly(13).ObterStringParaImpressao(pedido, Config(13), TextOnly.ModeloDeImpressao.COZINHA);
            Assert.Single(Regex.Matches(cozinha, "19:30"));
            Assert.Equal(0, cozinha.Length % 32);
            // With no name, the line before the document number is empty, so NomeCliente starts
            // with the "\n" that joins the two.
            Assert.Equal("\nCPF/CNPJ: 123.456.789-00", UtilPrint.ConvertPedidoPrintCupomViewModel(pedido, new ConfigSistemaLocalViewModel(), true).NomeCliente);
        }

        [Fact]
        public void LinhaLinha_cozinha_e_balcao_desagrupado()
        {
            // Layout 40 returns line objects rather than one string.
            var cozinha = new TextOnly(40).FormatarModeloCozinhaLinhaLinha(Apoio.Pedido(), Config(19), false).Select(l => l.Texto).ToList();
            var agrupado = new TextOnly(40).FormatarModeloBalcaoLinhaLinha(Apoio.Pedido(), Config(19), false).Select(l => l.Texto).ToList();
            // With true, an item of quantity 2 is split into one line per unit; the grouped copy
            // keeps the soft drinks on one line.
            var desagrupado = new TextOnly(40).FormatarModeloBalcaoLinhaLinha(Apoio.Pedido(), Config(20), true).Select(l => l.Texto).ToList();

            Assert.Contains("IMPRESSÃO INTERNA - COZINHA", cozinha);
            Assert.Contains("CLIENTE: ANA SOUZA", cozinha);
            Assert.DoesNotContain(cozinha, l => l.StartsWith("TOTAL DO PEDIDO"));
            Assert.Equal("CANTINA", agrupado.First());
            Assert.Contains(agrupado, l => l.StartsWith("TOTAL DO PEDIDO: 73"));
            Assert.Single(agrupado, l => l.Contains("Refrigerante 2L"));
            Assert.Equal(2, desagrupado.Count(l => l.StartsWith("1 :: Refrigerante 2L")));
        }

        [Fact]
        public void ConvertPedidoPrintCupomViewModel_agrupado_e_desagrupado()
        {
            // LinhaNota2 is left unset and leaves no empty line in Linhas.
            ConfigSistemaLocalViewModel config = new ConfigSistemaLocalViewModel { LinhaNota1 = "CANTINA", LinhaNota3 = "SÃO PAULO" };

            PrintCupomViewModel agrupado = UtilPrint.ConvertPedidoPrintCupomViewModel(Apoio.Pedido(), config, true);
            PrintCupomViewModel desagrupado = UtilPrint.ConvertPedidoPrintCupomViewModel(Apoio.Pedido(), config, false);

            Assert.Equal("CANTINA\nSÃO PAULO", agrupado.Linhas);
            Assert.Equal("ANA SOUZA\nCPF/CNPJ: 123.456.789-00", agrupado.NomeCliente);
            Assert.Equal("RUA A Nº12", agrupado.Rua);
            Assert.Equal("Previsão: entregar até 20:15", agrupado.Previsao);
            Assert.Equal(new[] { "Pizza Grande\nCalabresa", "Refrigerante 2L" }, agrupado.ItemCupomViewModels.Select(i => i.NomeProduto));
            // Grouped, the soft drink line is worth 20 for its two units. Ungrouped, it becomes
            // two lines of 10, giving three items with the pizza.
            Assert.Equal(20m, agrupado.ItemCupomViewModels[1].ValorItem);
            Assert.Equal(3, desagrupado.ItemCupomViewModels.Count);
            Assert.All(desagrupado.ItemCupomViewModels, i => Assert.Equal(1, i.Qtde));
            Assert.Equal(10m, desagrupado.ItemCupomViewModels[2].ValorItem);
            // Added ingredients are joined with no separator under " #ADICIONAIS ", and removed
            // ones follow under " #RETIRADOS ".
            Assert.StartsWith(" #ADICIONAIS \nBaconOvo\n #RETIRADOS \nCebola", agrupado.ItemCupomViewModels[0].ListaAdicionaisReport);
        }

        [Fact]
        public void PrintCupomViewModel_descreve_pagamento_e_endereco()
        {
            PrintCupomViewModel cupom = UtilPrint.ConvertPedidoPrintCupomViewModel(Apoio.Pedido(), new ConfigSistemaLocalViewModel(), true);
            PedidoViewModel retirada = Apoio.Pedido();
            retirada.RetirarPedido = true;
            retirada.Troco = null;
            retirada.Desconto = 0;
            PrintCupomViewModel cupomRetirada = UtilPrint.ConvertPedidoPrintCupomViewModel(retirada, new ConfigSistemaLocalViewModel(), true);

            Assert.Contains("\nDESCONTO: ", cupom.DescricaoPagamento);
            Assert.Contains("\nTROCO P/: ", cupom.DescricaoPagamento);
            Assert.EndsWith("\nPAGAR COM: DINHEIRO\nTOTAL DO PEDIDO: R$ 73,00", cupom.DescricaoPagamento);
            // DescricaoPagamento is PagamentoItemDescrever joined with "\n", each line being a
            // description followed by its money value.
            Assert.Equal(cupom.PagamentoItemDescrever.Select(p => p.Descricao + p.ValorMonetario), cupom.DescricaoPagamento.Split('\n'));
            Assert.DoesNotContain("DESCONTO", cupomRetirada.DescricaoPagamento);
            Assert.DoesNotContain("TROCO", cupomRetirada.DescricaoPagamento);
            Assert.StartsWith("CLIENTE: ANA SOUZA", cupom.DescricaoEndereco);
            Assert.EndsWith("\nCIDADE: SÃO PAULO-SP", cupom.DescricaoEndereco);
            // For pickup, the address block becomes the notice, a blank line and the phone number.
            Assert.Equal("\nCLIENTE VAI RETIRAR NO RESTAURANTE\n\nTELEFONE: (11) 98888-1111", cupomRetirada.DescricaoEndereco);
        }

        [Fact]
        public void ProdutoCSVModel_le_as_colunas_da_Config()
        {
            // Each property holds, as a string, the column index of that field in a spreadsheet
            // row.
            Config config = new Config { IdProduto = "0", Nome = "1", Valor = "2", CodigoBarras = "3", Ativo = "4", Promocao = "5" };

            ProdutoCSVModel linha = new ProdutoCSVModel(new[] { "101", "pizza grande", "52", "789", "0", "T" }, config);
            // Only the name and id are mapped, and "x" is not a number. So IdProduto is null, the
            // unmapped Descricao is empty, Ativo defaults to true and Promocao to false.
            ProdutoCSVModel semMapa = new ProdutoCSVModel(new[] { "x", "suco" }, new Config { Nome = "1", IdProduto = "0" });

            Assert.Equal(101, linha.IdProduto);
            Assert.Equal("PIZZA GRANDE", linha.Nome);
            Assert.Equal(52m, linha.Valor);
            Assert.Equal("789", linha.CodigoBarras);
            Assert.False(linha.Ativo);
            Assert.True(linha.Promocao);
            Assert.Null(semMapa.IdProduto);
            Assert.Equal(string.Empty, semMapa.Descricao);
            Assert.True(semMapa.Ativo);
            Assert.False(semMapa.Promocao);
            // EncodingString is read as either a code page number or an encoding name; with none
            // set, code page 1252 is used.
            Assert.Equal(65001, new Config { EncodingString = "65001" }.ObterEncoding().CodePage);
            Assert.Equal(1252, new Config().ObterEncoding().CodePage);
            Assert.Equal(Encoding.UTF8.WebName, new Config { EncodingString = "utf-8" }.ObterEncoding().WebName);
        }

        [Fact]
        public void CalcularValorProduto_soma_e_subtrai_fixo_ou_percentual()
        {
            // Worked values on a price of 40: plus 5 gives 45, and minus 50 would be -10 but is
            // held at 0. Plus 10 percent gives 44, minus 25 percent gives 30, and adding 0 leaves
            // 40.
            Produto produto = new Produto { Valor = 40m };

            Assert.Equal(45m, ControladorProduto.CalcularValorProduto(produto, 5m, EnumTipoCalculo.REAL, EnumRegraMatematica.SOMA));
            Assert.Equal(0m, ControladorProduto.CalcularValorProduto(produto, 50m, EnumTipoCalculo.REAL, EnumRegraMatematica.SUBTRACAO));
            Assert.Equal(44m, ControladorProduto.CalcularValorProduto(produto, 10m, EnumTipoCalculo.PERCENTUAL, EnumRegraMatematica.SOMA));
            Assert.Equal(30m, ControladorProduto.CalcularValorProduto(produto, 25m, EnumTipoCalculo.PERCENTUAL, EnumRegraMatematica.SUBTRACAO));
            Assert.Equal(40m, ControladorProduto.CalcularValorProduto(produto, 0m, EnumTipoCalculo.REAL, EnumRegraMatematica.SOMA));
        }

        [Fact]
        public void PedidoViewModel_membros_de_exibicao()
        {
            PedidoViewModel pedido = Apoio.Pedido();
            // Scheduled for the next day with status 13, so it has no delivery estimate and its
            // next action is to start.
            PedidoViewModel agendado = new PedidoViewModel { DataPedido = pedido.DataPedido, DataAgendamentoPedido = pedido.DataPedido.AddDays(1), IdStatusPedido = 13 };

            Assert.Equal("Dinheiro (Pendente)", pedido.NomeStatusFormaPagamento);
            // A same-day order shows only the time; an order scheduled for another day shows the
            // order's date and time.
            Assert.Equal("19:40", pedido.HoraDoPedido);
            Assert.Equal("14/12/2026 19:40", agendado.HoraDoPedido);
            Assert.Equal("20:15", pedido.Previsao);
            Assert.True(pedido.TemPrevisao);
            // HoraDaEntrega puts the Previsao time on the order's date. Without an estimate,
            // Previsao reads "00:00" and HoraDaEntrega is null.
            Assert.Equal(new DateTime(2026, 12, 14, 20, 15, 0), pedido.HoraDaEntrega);
            Assert.Equal("00:00", agendado.Previsao);
            Assert.False(agendado.TemPrevisao);
            Assert.Null(agendado.HoraDaEntrega);
            // The next-status label depends on the mode: a delivery order is dispatched, while a
            // pickup order is marked ready.
            Assert.Equal("Despachar", pedido.AlterarStatus);
            pedido.RetirarPedido = true;
            Assert.Equal("Pronto", pedido.AlterarStatus);
            Assert.Equal("Iniciar", agendado.AlterarStatus);
            // Status ids 1, 5, 2, 3, 12, 13, 4 and 6 take display positions 1 to 8 in that order.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 1, 5, 2, 3, 12, 13, 4, 6 }.Select(s => new PedidoViewModel { IdStatusPedido = s }.OrdemExibicao));
            Assert.Equal(string.Empty, new PedidoViewModel { IdStatusPedido = 4 }.AlterarStatus);
        }

        [Fact]
        public void ObterDetalhesPedido_lista_cada_secao_preenchida()
        {
            // ObterDetalhesPedido ends each line with Environment.NewLine, so the expected texts
            // use it as well.
            string nl = Environment.NewLine;

            string completo = Apoio.Pedido().ItensPedidoViewModel[0].ObterDetalhesPedido();
            string simples = Apoio.Pedido().ItensPedidoViewModel[1].ObterDetalhesPedido();

            Assert.Equal($"PRODUTO:{nl} • Pizza Grande{nl}Calabresa{nl}INGREDIENTES ADICIONADOS:{nl}Bacon{nl}Ovo{nl}INGREDIENTES RETIRADOS:{nl}Cebola{nl}INGREDIENTES ÚNICOS:{nl}Borda catupiry{nl}", completo);
            Assert.Equal($"PRODUTO:{nl} • Refrigerante 2L{nl}", simples);
        }
    }
}
