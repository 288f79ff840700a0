/*
 * Drives the order screens end to end. Each test opens real forms inside Tela, clicks their
 * buttons or answers their dialogs, then reads the order back with NaApi to check what was saved.
 * The constructor calls Entrar before each test. Tests that change process-wide state (the working
 * directory, LocalSyviNex.Util.Empresa, or company 1's printer configs) put it back in finally
 * blocks so later tests see the original values. Printing is checked by counting PDF files in the
 * user's PDF folder before and after.
 */
using ControladorLocal.ConfigSistemaLocal;
using ControladorLocal.Pedido;
using EntitiesViewModel.Entities;
using LocalSyviNex.Programa;
using LocalSyviNex.PushAlert;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Tests.Apoio;

namespace Tests
{
    /// <summary>
    /// The program's order jobs, through its real forms under Xvfb against the API stand-in.
    /// </summary>
    public class ProgramaTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Entrar runs before every one of them.
        /// </summary>
        public ProgramaTests()
        {
            Entrar();
        }

        /// <summary>
        /// The form gets a view model holding only IdPedido, yet the tests expect its buttons and
        /// texts to match the full order, so the window fills in the rest itself.
        /// </summary>
        private static frmDetalhePedido Abrir(int idPedido)
        {
            frmDetalhePedido detalhe = new frmDetalhePedido(new PedidoViewModel { IdPedido = idPedido });
            detalhe.Show();
            Processar();
            return detalhe;
        }

        /// <summary>
        /// Reads the order again, independent of any form, so asserts check what was stored. The 1
        /// is the same value this file passes as IdEmpresa to the config calls.
        /// </summary>
        private static PedidoViewModel NaApi(int idPedido) => ControladorPedido.BuscarPedidoPorId(idPedido, 1);

        /// <summary>
        /// A single button carries each next step, and its text changes with the order's status, so
        /// tests look it up again after every click.
        /// </summary>
        private static Button Aprovar(Form detalhe) => Controle<Button>(detalhe, "btnAprovarPedido");

        [Fact]
        public void Inicio_le_as_credenciais_entra_e_abre_a_janela_principal()
        {
            // Set inside the timer because the main window is already closed when the entry point
            // returns.
            int linhas = 0;
            Tela(() =>
            {
                // The entry point blocks until its main window closes, so a timer polling every
                // 500 ms reads frmPrincipal while it is open. It stops itself once the window
                // appears, so the read and Close run once.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    frmPrincipal principal = Application.OpenForms.OfType<frmPrincipal>().FirstOrDefault();
                    if (principal != null)
                    {
                        timer.Stop();
                        linhas = Controle<DataGridView>(principal, "dgvPedidos").Rows.Count;
                        principal.Close();
                    }
                };
                timer.Start();
                // Clearing Empresa first makes the assertion below prove that startup itself
                // loaded the company.
                LocalSyviNex.Util.Empresa = null;
                // Runs the application's Main by reflection; the entry point is static, hence the
                // null target.
                typeof(frmPrincipal).Assembly.EntryPoint.Invoke(null, null);
                // Disposed only after Main returns, which happens after the timer has closed the
                // window.
                timer.Dispose();
            });

            Assert.Equal("Cantina da Praça", LocalSyviNex.Util.Empresa.Nome);
            // The grid must show exactly as many rows as the API counts orders for the day.
            Assert.Equal(ControladorPedido.BuscarPedidosDoDiaAtual(1).Count(), linhas);
        }

        [Fact]
        public void Primeiro_inicio_importa_a_impressora_do_arquivo()
        {
            // Saved so the finally block can restore the session company after the import runs as
            // company 2.
            EmpresaViewModel empresa = LocalSyviNex.Util.Empresa;
            string pasta = Directory.GetCurrentDirectory();
            string temporaria = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The XML sits in a folder literally named c: inside a fresh temp directory. That
            // directory becomes the working one during the import, so the file is found there and
            // no real file is touched.
            Directory.CreateDirectory(Path.Combine(temporaria, "c:"));
            File.WriteAllText(Path.Combine(temporaria, "c:", "appxml.xml"),
                "<Dados><Nome>PIZZARIA NOVA</Nome><Endereco>Rua B, 2</Endereco><Cep>02000-000</Cep><Telefones>(11) 5000-2000</Telefones>" +
                "<Impressora>PDF</Impressora><Livre1 /><Livre2 /><Modelo>21</Modelo><Fonte>8</Fonte></Dados>");
            try
            {
                // The working directory is process-wide, so finally restores it even if the import
                // throws.
                Directory.SetCurrentDirectory(temporaria);
                // Company 2 keeps the imported config apart from company 1's printers, which other
                // tests count.
                LocalSyviNex.Util.Empresa = new EmpresaViewModel { IdEmpresa = 2 };
                LocalSyviNex.Classes.BootDoSistema.LerArquivoXmlCadastrarBanco();
            }
            finally
            {
                Directory.SetCurrentDirectory(pasta);
                LocalSyviNex.Util.Empresa = empresa;
            }

            // Nome, Endereco, Cep and Telefones land in LinhaNota1 to LinhaNota4, Impressora in
            // ImpressoraPadrao, and Modelo 21 and Fonte 8 in the numeric fields. Balcão and Ativo
            // are absent from the XML, so the import must supply them.
            ConfigSistemaLocalViewModel importada = ControladorConfigSistemaLocal.BuscarDefault(2);
            Assert.Equal(new[] { "PIZZARIA NOVA", "Rua B, 2", "02000-000", "(11) 5000-2000", "PDF" },
                new[] { importada.LinhaNota1, importada.LinhaNota2, importada.LinhaNota3, importada.LinhaNota4, importada.ImpressoraPadrao });
            Assert.Equal(21, importada.ModeloImpressao);
            Assert.Equal(8, importada.TamanhoFontPrint);
            Assert.Equal("Balcão", importada.NomeTipoImpressao);
            Assert.True(importada.Ativo);
        }

        [Fact]
        public void Janela_principal_lista_os_pedidos_e_abre_um_marcando_visualizado()
        {
            Tela(() =>
            {
                // Built directly rather than through the entry point, so no startup or login runs
                // here.
                frmPrincipal principal = new frmPrincipal();
                principal.Show();
                DataGridView grade = Controle<DataGridView>(principal, "dgvPedidos");
                var pedidos = grade.Rows.Cast<DataGridViewRow>().Select(r => (PedidoViewModel)r.DataBoundItem).ToList();
                Assert.Contains(pedidos, p => p.IdPedido == 1006);
                // Rows must already be in OrdemExibicao order: sorting the bound items by it must
                // leave the id sequence unchanged.
                Assert.Equal(pedidos.OrderBy(p => p.OrdemExibicao).Select(p => p.IdPedido), pedidos.Select(p => p.IdPedido));
                int linha = pedidos.FindIndex(p => p.IdPedido == 1001);

                // Invokes the protected OnCellDoubleClick on column 0 of order 1001's row, as a
                // real double-click would. The first handler receives the detail window, and two
                // later dialogs are dismissed with Cancel.
                Dialogos(() => typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grade, new object[] { new DataGridViewCellEventArgs(0, linha) }),
                    detalhe =>
                    {
                        Assert.Equal(1001, ((frmDetalhePedido)detalhe)._pedidoViewModel.IdPedido);
                        detalhe.Close();
                    },
                    Responder(DialogResult.Cancel), Responder(DialogResult.Cancel));

                // Opening the order moved it to status 5. The grid's own row also shows the
                // Visualizado: prefix without a reload.
                Assert.Equal(5, NaApi(1001).IdStatusPedido);
                Assert.Equal("Visualizado:Aguardando aprovação", grade.Rows.Cast<DataGridViewRow>().Select(r => (PedidoViewModel)r.DataBoundItem).Single(p => p.IdPedido == 1001).NomeStatusPedido);
            });
        }

        [Fact]
        public void Aprovar_despachar_e_concluir()
        {
            Tela(() =>
            {
                frmDetalhePedido detalhe = Abrir(1007);
                Assert.Equal("Aprovar Pedido", Aprovar(detalhe).Text);

                // Approving asks whether to print. Answering No still stores status 2 and relabels
                // the button for dispatch.
                Assert.Equal("Deseja imprimir o pedido agora?", Dialogos(() => Aprovar(detalhe).PerformClick(), Responder(DialogResult.No)).Single());
                Assert.Equal(2, NaApi(1007).IdStatusPedido);
                Assert.Equal("Despachar Pedido", Aprovar(detalhe).Text);
                Aprovar(detalhe).PerformClick();
                // No dialog is expected on dispatch; the status name changes at once.
                Assert.Equal("Saiu para entrega", NaApi(1007).NomeStatusPedido);
                Assert.Equal("Concluir Pedido", Aprovar(detalhe).Text);
                Aprovar(detalhe).PerformClick();
                Assert.Equal(4, NaApi(1007).IdStatusPedido);
                // After Concluir sets status 4 there is no next step, so the button is hidden.
                Assert.False(Aprovar(detalhe).Visible);

                // Order 1002 offers Retirar Pedido instead, with Tag 12. Each call opens a fresh
                // window.
                Assert.Equal("Retirar Pedido", Aprovar(Abrir(1002)).Text);
                Assert.Equal(12, Aprovar(Abrir(1002)).Tag);
            });
        }

        [Fact]
        public void Aceitar_agendamento_e_iniciar_preparo_antes_do_dia_pergunta()
        {
            Tela(() =>
            {
                frmDetalhePedido detalhe = Abrir(1005);
                Assert.Equal("Aceitar Agendamento", Aprovar(detalhe).Text);
                Aprovar(detalhe).PerformClick();
                // Accepting a scheduled order stores status 13 with no dialog.
                Assert.Equal(13, NaApi(1005).IdStatusPedido);
                Assert.Equal("Iniciar Preparo", Aprovar(detalhe).Text);

                // Starting preparation before the scheduled day asks for confirmation. Answering
                // No must leave status 13 untouched.
                string pergunta = Dialogos(() => Aprovar(detalhe).PerformClick(), Responder(DialogResult.No)).Single();

                Assert.StartsWith("Este pedido está agendado para ", pergunta);
                Assert.Equal(13, NaApi(1005).IdStatusPedido);
            });
        }

        [Fact]
        public void Recusar_com_motivo()
        {
            Tela(() =>
            {
                frmDetalhePedido detalhe = Abrir(1008);

                // The status dialog opens with Recusado preselected for this order. The chosen
                // reason is saved as ObsLogPedido on confirm.
                Dialogos(() => Clicar(detalhe, "btnAlterarStatusPeddido"), alterar =>
                {
                    Assert.Equal("Recusado", Controle<ComboBox>(alterar, "cboStatusPedido").Text);
                    Controle<ComboBox>(alterar, "cboMotivo").SelectedItem = "INFELIZMENTE NÃO ATENDEMOS NESSA ÁREA DE ENTREGA";
                    Clicar(alterar, "btnConfirmar");
                });

                PedidoViewModel recusado = NaApi(1008);
                Assert.Equal("Recusado", recusado.NomeStatusPedido);
                Assert.Equal("INFELIZMENTE NÃO ATENDEMOS NESSA ÁREA DE ENTREGA", recusado.ObsLogPedido);
                // A refused order offers no next step either.
                Assert.False(Aprovar(detalhe).Visible);
            });
        }

        [Fact]
        public void Alerta_de_atraso_tem_cor_e_mensagem_e_abre_o_pedido()
        {
            Tela(() =>
            {
                // Showing the main window is expected to open one alert per late or nearly late
                // order, found among OpenForms after Processar.
                new frmPrincipal().Show();
                Processar();
                var alertas = Application.OpenForms.OfType<frmAlertaPedidosAtrasados>().ToList();
                // Each alert is picked by its title, so Single fails if an order's alert is
                // missing or doubled.
                Form vermelho = alertas.Single(a => Controle<Label>(a, "lblTituloAlerta").Text == "Pedido 1003 atrasado");
                Form laranja = alertas.Single(a => Controle<Label>(a, "lblTituloAlerta").Text == "Pedido 1004 quase atrasado");

                // Dark red marks the late order and dark orange the one near its deadline.
                Assert.Equal(Color.DarkRed, Controle<Label>(vermelho, "lblTituloAlerta").BackColor);
                Assert.Equal(Color.DarkOrange, Controle<Label>(laranja, "lblTituloAlerta").BackColor);
                Assert.Equal("Pedido 1004 quase no prazo de entrega! Despache o pedido para cumprir o prazo.", Controle<Label>(laranja, "lblMensagemAlerta").Text);
                Dialogos(() => Clicar(vermelho, "btnVerPedido"),
                    detalhe =>
                    {
                        Assert.Equal(1003, ((frmDetalhePedido)detalhe)._pedidoViewModel.IdPedido);
                        detalhe.Close();
                    });
                // Opening the order from the alert also disposes the alert window.
                Assert.True(vermelho.IsDisposed);
            });
        }

        [Fact]
        public void Detalhes_dos_itens()
        {
            Tela(() =>
            {
                frmDetalhePedido detalhe = Abrir(1003);

                string texto = null;
                Dialogos(() => Clicar(detalhe, "btnDetalhesPedido"), detalhes =>
                {
                    texto = Controle<TextBox>(detalhes, "txtDetalhes").Text;
                    detalhes.Close();
                });

                // Lists the product under PRODUTO and removed ingredients under INGREDIENTES
                // RETIRADOS. Every line ends with NewLine, the last included.
                Assert.Equal("PRODUTO:" + Environment.NewLine + " • Lasanha" + Environment.NewLine + "INGREDIENTES RETIRADOS:" + Environment.NewLine + "Presunto" + Environment.NewLine, texto);
            });
        }

        /// <summary>
        /// Output folder of the PDF printer under the user profile; prints are counted by its *.pdf
        /// files.
        /// </summary>
        private static string SaidaDaImpressora => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        /// <summary>
        /// Zero when the folder does not exist yet, as before anything has been printed.
        /// </summary>
        private static int Impressos() => Directory.Exists(SaidaDaImpressora) ? Directory.GetFiles(SaidaDaImpressora, "*.pdf").Length : 0;

        /// <summary>
        /// Waits for the PDF printer to write that many files, then for any more that follow.
        /// </summary>
        private static void EsperarImpressos(int total)
        {
            // At most 120 polls of 500 ms, about a minute. The extra 3 s lets late files appear so
            // the exact count can catch surplus prints.
            for (int i = 0; i < 120 && Impressos() < total; i++)
            {
                Thread.Sleep(500);
            }
            Thread.Sleep(3000);
            Assert.Equal(total, Impressos());
        }

        [Fact]
        public void Direta_imprime_em_cada_impressora_ativa_uma_vez_por_copia()
        {
            // Each model becomes an active printer for company 1. Model 9 gets TipoImpressao 1,
            // model 5 gets two copies, model 7 names a printer that isn't installed, and the rest
            // print to PDF.
            int[] modelos = { 19, 5, 9, 7 };
            foreach (int modelo in modelos)
            {
                ControladorConfigSistemaLocal.Salvar(new ConfigSistemaLocalViewModel
                {
                    IdEmpresa = 1, ModeloImpressao = modelo, Ativo = true, LinhaNota1 = "CANTINA DA PRAÇA", TamanhoFontPrint = 9,
                    TipoImpressao = modelo == 9 ? 1 : 2, QtdeDeImpressao = modelo == 5 ? 2 : 1, ImpressoraPadrao = modelo == 7 ? "NaoInstalada" : "PDF"
                });
            }
            // Counting first makes the check relative, so PDFs left by earlier tests do not
            // matter.
            int antes = Impressos();
            try
            {
                // The seeded text configs (counter and kitchen), the line model, two copies of the
                // report model and the kitchen report; the config whose printer is missing, last,
                // ends in the screen's own error path.
                string erro = null;
                // Exactly one error box is expected and answered OK; the other printers still
                // print.
                Tela(() => erro = Dialogos(() => Clicar(Abrir(1004), "btn_imprimir_direta"), Responder(DialogResult.OK)).Single());
                Assert.StartsWith("Erro ao imprimir: ", erro);
                // Six new files: two text configs, one line model, two copies of the report model
                // and one kitchen report.
                EsperarImpressos(antes + 6);
            }
            finally
            {
                // Configs with ids above 2 are the ones this test added. Deleting them leaves
                // company 1 with ids 1 and 2 for the other tests.
                foreach (ConfigSistemaLocalViewModel config in ControladorConfigSistemaLocal.BuscarImpressoras(1).Where(c => c.IdConfigSistemaLocal > 2))
                {
                    ControladorConfigSistemaLocal.ExcluirImpressoraPorId(config.IdConfigSistemaLocal);
                }
            }
        }

        [Fact]
        public void Manual_mostra_e_imprime_o_layout_escolhido()
        {
            int antes = Impressos();
            string[] balcao = null, cozinha = null;

            // Opens on the Cozinha layout. Index 1 rebuilds txtCupom as the counter layout, which
            // starts with the shop line and pads the order number to six digits (1004 becomes
            // 001004).
            Tela(() => Dialogos(() => Clicar(Abrir(1004), "btn_imprimir"), impressao =>
            {
                ComboBox tipo = Controle<ComboBox>(impressao, "cboTipoImpressao");
                Assert.Equal("Cozinha", tipo.Text);
                cozinha = Controle<TextBox>(impressao, "txtCupom").Lines;
                tipo.SelectedIndex = 1;
                balcao = Controle<TextBox>(impressao, "txtCupom").Lines;
                Clicar(impressao, "btnImprimir");
            }));

            Assert.NotEqual(cozinha, balcao);
            Assert.Equal("CANTINA DA PRAÇA", balcao[0]);
            Assert.Contains(balcao, l => l.Contains("N.PEDIDO:001004"));
            // Only the chosen layout is printed, so one new PDF.
            EsperarImpressos(antes + 1);
        }

        [Fact]
        public void Fechar_pede_aprovacao_e_impressao_so_quando_falta()
        {
            Tela(() =>
            {
                // Closing an unapproved order asks to approve (OK), then the approval's print
                // question (No), then, since it is still unprinted, asks to print again (Cancel).
                // The order ends at status 2.
                var perguntas = Dialogos(() => Abrir(1009).Close(), Responder(DialogResult.OK), Responder(DialogResult.No), Responder(DialogResult.Cancel));

                Assert.Equal(new[] { "O pedido ainda não foi aprovado. Deseja aprovar agora?", "Deseja imprimir o pedido agora?", "O pedido ainda não foi impresso. Deseja imprimir agora?" }, perguntas);
                Assert.Equal(2, NaApi(1009).IdStatusPedido);
                // Once approved, closing asks nothing, so no handlers are given.
                Dialogos(() => Abrir(1009).Close());

                // An order that cannot be loaded, from the list or from an alert, is announced,
                // and its window still closes.
                frmDetalhePedido daLista = null, doAlerta = null;
                // Order 9999 cannot be loaded. Opening it from a view model or from a bare id
                // shows the same message, and each window can still be closed.
                Assert.Equal("Não foi possível carregar o pedido.", Dialogos(() => daLista = Abrir(9999), Responder(DialogResult.OK)).Single());
                Assert.Equal("Não foi possível carregar o pedido.", Dialogos(() => (doAlerta = new frmDetalhePedido(9999)).Show(), Responder(DialogResult.OK)).Single());
                daLista.Close();
                doAlerta.Close();
            });
        }
    }
}
