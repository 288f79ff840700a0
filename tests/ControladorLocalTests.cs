/*
 * Runs each ControladorLocal job against the API the way the program calls it, after a login done
 * in the constructor. Tests read values, change them through the library and read them back. Where
 * a job finishes in the background, Esperar polls until the result shows. Some tests put back what
 * they change, such as the default printer.
 */
using ControladorLocal;
using ControladorLocal.Categoria;
using ControladorLocal.ClassificadorProduto;
using ControladorLocal.Cliente;
using ControladorLocal.ConfigSistemaLocal;
using ControladorLocal.Configuracao;
using ControladorLocal.Empresa;
using ControladorLocal.GradeProduto;
using ControladorLocal.Pedido;
using ControladorLocal.Produto;
using ControladorLocal.StatusPedido;
using EntitiesViewModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library ControladorLocal against the API stand-in, each job as the program calls it.
    /// </summary>
    public class ControladorLocalTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this login runs before every test and each
        /// test starts with a valid token.
        /// </summary>
        public ControladorLocalTests()
        {
            Apoio.Entrar();
        }

        /// <summary>
        /// Checks the condition up to 50 times, 100 ms apart (about five seconds), then asserts it
        /// once more so that a timeout fails the test.
        /// </summary>
        private static void Esperar(Func<bool> condicao)
        {
            for (int i = 0; i < 50 && !condicao(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condicao());
        }

        [Fact]
        public void Logar_aceita_o_dono_e_recusa_senha_errada()
        {
            // "1.0" is the program version sent with the login.
            ProprietarioViewModel dono = ControleDeAcesso.Logar(Apoio.Usuario, Apoio.Senha, "1.0");

            Assert.Equal(1, dono.CodProprietario);
            Assert.Equal("Cantina da Praça", ControladorEmpresa.BuscarEmpresa(dono.CodProprietario).Single().Nome);
            // A wrong password gives null rather than an exception.
            Assert.Null(ControleDeAcesso.Logar(Apoio.Usuario, "errada", "1.0"));
        }

        [Fact]
        public void Token_recusado_faz_relogar()
        {
            // Counts the day's approved orders (status 2) while the token is still valid, to
            // compare with the count fetched after the token is spoiled.
            int aprovados = ControladorPedido.BuscarPedidosDoDiaAtual(1).Count(p => p.IdStatusPedido == 2);
            ControladorLocal.Util.token = "expirado";

            // The call with the spoiled token must still return the same count, and the token must
            // have changed. Together these show the library logged in again and retried.
            Assert.Equal(aprovados, ControladorPedido.BuscarPedidoEmpresaDelivery(1, 2));
            Assert.NotEqual("expirado", ControladorLocal.Util.token);
        }

        [Fact]
        public void Abrir_e_fechar_o_delivery()
        {
            AtivacaoDelivery.AtivarDelivery(1, "Cantina da Praça");
            Assert.True(AtivacaoDelivery.VerificarStatusDeliverySistemaLocalApp(1));
            Assert.True(AtivacaoDelivery.VerificarStatusDelivery(1));
            // Activation stamps DataCheckAtivo; the stamp must be later than four hours before the
            // current UTC time.
            Assert.True(ControladorConfiguracao.BuscarConfiguracao(1).DataCheckAtivo > DateTime.UtcNow.AddHours(-4));

            AtivacaoDelivery.DesativarDelivery(1, "Cantina da Praça");
            Assert.False(AtivacaoDelivery.VerificarStatusDeliverySistemaLocalApp(1));
            Assert.False(AtivacaoDelivery.VerificarStatusDelivery(1));
        }

        [Fact]
        public void Configuracao_le_e_atualiza()
        {
            ConfiguracaoViewModel configuracao = ControladorConfiguracao.BuscarConfiguracao(1);
            // Raising the minimum by 5 makes sure the value read back is the one just written.
            configuracao.ValorMinimoPedido += 5;
            ControladorConfiguracao.AtualizarConfiguracao(configuracao);

            Assert.Equal(configuracao.ValorMinimoPedido, ControladorConfiguracao.BuscarConfiguracao(1).ValorMinimoPedido);
            Assert.Contains("40 - 50 min", ControladorConfiguracao.BuscarFaixaTempoDeEntrega());
        }

        [Fact]
        public void Impressoras_salvar_ativas_padrao_e_excluir()
        {
            Assert.True(ControladorConfigSistemaLocal.ExisteImpressora(1));
            // Print type 1 is shown as "Cozinha", and the new printer is not counted among the
            // active ones.
            Assert.True(ControladorConfigSistemaLocal.Salvar(new ConfigSistemaLocalViewModel { IdEmpresa = 1, ImpressoraPadrao = "PDF", ModeloImpressao = 9, TipoImpressao = 1 }));
            ConfigSistemaLocalViewModel nova = ControladorConfigSistemaLocal.BuscarImpressoras(1).Single(c => c.ModeloImpressao == 9);
            Assert.Equal("Cozinha", nova.NomeTipoImpressao);
            Assert.DoesNotContain(ControladorConfigSistemaLocal.BuscarImpressorasAtivas(1), c => c.IdConfigSistemaLocal == nova.IdConfigSistemaLocal);

            // Makes the new printer the default, then hands the default back to config 1, whose
            // printer is "PDF", before deleting the new one.
            ControladorConfigSistemaLocal.SetarImpressoraDefault(nova.IdConfigSistemaLocal, 1);
            Assert.Equal(nova.IdConfigSistemaLocal, ControladorConfigSistemaLocal.BuscarDefault(1).IdConfigSistemaLocal);
            ControladorConfigSistemaLocal.SetarImpressoraDefault(1, 1);
            Assert.Equal("PDF", ControladorConfigSistemaLocal.BuscarDefault(1).ImpressoraPadrao);

            Assert.True(ControladorConfigSistemaLocal.ExcluirImpressoraPorId(nova.IdConfigSistemaLocal));
            Assert.DoesNotContain(ControladorConfigSistemaLocal.BuscarImpressoras(1), c => c.IdConfigSistemaLocal == nova.IdConfigSistemaLocal);
        }

        [Fact]
        public void Pedidos_consultas_e_mudanca_de_status()
        {
            List<PedidoViewModel> hoje = ControladorPedido.BuscarPedidosDoDiaAtual(1).ToList();
            DateTime agora = DateTime.Now;

            Assert.Contains(hoje, p => p.IdPedido == 1006);
            // The text filter matches the client name regardless of case, and a number matches the
            // order id.
            Assert.All(ControladorPedido.BuscarPedidosFiltro(1, agora.AddDays(-1), agora.AddHours(1), "carla"), p => Assert.Equal("Carla Mendes", p.NomeCliente));
            Assert.Equal(1002, ControladorPedido.BuscarPedidosFiltro(1, agora.AddDays(-1), agora.AddHours(1), "1002").Single().IdPedido);
            // Pending means status 1 or 5.
            Assert.Equal(hoje.Count(p => p.IdStatusPedido == 1 || p.IdStatusPedido == 5), ControladorPedido.BuscarPedidosDoDiaAtualPendentes(1));
            Assert.Equal(hoje.Count(p => p.IdCliente == 12), ControladorPedido.QtdeDePedidosRealizados(12, 1));
            // Both counts for client 12 must equal the number of today's orders from that client.
            Assert.Equal(hoje.Count(p => p.IdCliente == 12), ControladorPedido.QtdeDePedidosRealizadosNaSyviNex(12));
            // Order 1003 is late, so it is flagged red with a title naming the order.
            PedidosEmAtraso atrasado = ControladorPedido.BuscarPedidoEmAtrasoEmpresaDelivery(1).Single(p => p.IdPedido == 1003);
            Assert.Equal(CorAlerta.Vermelho, atrasado.CorAlerta);
            Assert.Equal("Pedido 1003 atrasado", atrasado.Titulo);
            Assert.Equal("Entregue e concluído", ControladorStatusPedido.BuscarStatusPedidos().Single(s => s.IdStatusPedido == 4).Descricao);

            // Status 12 with a note: the order then reads "Pronto para Retirada" and carries the
            // note as its log text. Wait blocks on the async call.
            ControladorStatusPedido.AlterarStatusPedidos(1006, 12, "voltou para retirada", 1).Wait();
            PedidoViewModel pedido = ControladorPedido.BuscarPedidoPorId(1006, 1);
            Assert.Equal("Pronto para Retirada", pedido.NomeStatusPedido);
            Assert.Equal("voltou para retirada", pedido.ObsLogPedido);
            ControladorStatusPedido.AlterarStatusPedidos(1006, 4, null, 1).Wait();
            Assert.Equal(4, ControladorPedido.BuscarPedidoPorId(1006, 1).IdStatusPedido);
            // An unknown order makes the task fail. Wait wraps the error in an AggregateException,
            // hence ThrowsAny.
            Assert.ThrowsAny<Exception>(() => ControladorStatusPedido.AlterarStatusPedidos(9999, 4, null, 1).Wait());
        }

        [Fact]
        public void Clientes_da_empresa()
        {
            Assert.Equal(new[] { "Ana Souza", "Bruno Lima", "Carla Mendes" }, ControladorCliente.BuscarClientesDaEmpresa(1).Select(c => c.NomeSobrenome));
            Assert.Equal("Bruno", ControladorCliente.BuscarClientePorId(11).Nome);
        }

        [Fact]
        public void Categorias_e_classificadores()
        {
            // .Result blocks until the async listing finishes.
            Categoria bebidas = ControladorCategoria.ListarCategoriasAPI(1).Result.Single(c => c.IdCategoria == 2);
            bebidas.Descricao = "Bebidas geladas";

            Assert.True(ControladorCategoria.AtualizarCategoria(bebidas));
            Assert.Contains(ControladorCategoria.ListarCategoriasAPI(1).Result, c => c.Descricao == "Bebidas geladas");
            Assert.Equal(new[] { "Média", "Grande" }, ControladorClassificadorProduto.ListarClassificadoresProdutoAPI().Result.Select(c => c.Descricao));
        }

        [Fact]
        public void Produtos_listar_salvar_e_planilha()
        {
            IList<Produto> produtos = ControladorProduto.ListarProdutosAPI(1).Result;
            // Only top-level products are listed, and 101 and 102 come as children of 100.
            Assert.Equal(new long[] { 100, 201, 301 }, produtos.Select(p => p.IdProduto));
            Assert.Equal(new long[] { 101, 102 }, produtos[0].ProdutoFilhos.Select(p => p.IdProduto));

            Produto lasanha = produtos.Single(p => p.IdProduto == 301);
            lasanha.Descricao = "Quatro queijos";
            Assert.True(ControladorProduto.SalvarDados(lasanha));
            // A product with no id is refused.
            Assert.False(ControladorProduto.SalvarDados(new Produto { Nome = "Sem id" }));
            Assert.Equal("Quatro queijos", ControladorProduto.ListarProdutosAPI(1).Result.Single(p => p.IdProduto == 301).Descricao);

            // The columns are id 0, barcode 1, name 2 and value 3. The row with an empty id is a
            // new product, and the row with 301 updates the lasanha.
            Config colunas = new Config { IdProduto = "0", CodigoBarras = "1", Nome = "2", Valor = "3" };
            ControladorProduto.EnviarProdutosParaWeb(new List<ProdutoCSVModel>
            {
                new ProdutoCSVModel(new[] { "", "7890000000201", "refrigerante 2 litros", "11,50" }, colunas),
                new ProdutoCSVModel(new[] { "301", "", "lasanha", "33" }, colunas)
            });
            // The upload finishes in the background, so the test waits until both rows show,
            // upper-cased and with "11,50" read as 11.50.
            Esperar(() => ControladorProduto.ListarProdutosAPI(1).Result.Count(p => p.Valor == 11.50m && p.Nome == "REFRIGERANTE 2 LITROS" || p.Valor == 33m && p.Nome == "LASANHA") == 2);
        }

        [Fact]
        public void Grades_do_produto_com_ingredientes()
        {
            IList<GradeProduto> grades = ControladorGradeProduto.ListarGradeProdutosAPI(new Produto { IdProduto = 101 }).Result;

            // Grids 1 and 4 hold the same ingredient ids.
            Assert.Equal(new long[] { 1, 2, 4 }, grades.Select(g => g.IdGradeProduto));
            Assert.Equal("Adicionais", grades[0].Nome);
            Assert.Equal(grades[0].Ingredientes.Select(i => i.IdIngredienteGrade), grades[2].Ingredientes.Select(i => i.IdIngredienteGrade));
            Assert.Equal(new[] { "Bacon", "Ovo" }, grades[0].Ingredientes.Select(i => i.Descricao));
            // A null product yields null rather than an empty list.
            Assert.Null(ControladorGradeProduto.ListarGradeProdutosAPI(null).Result);
        }
    }
}
