using ControladorLocal;
using ControladorLocal.Empresa;
using EntitiesViewModel.Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the API stand-in's data and one display: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the tests share: the sign-in the program makes at its start, an order like the seeded
    /// ones, and the driving of forms and their modal dialogs under Xvfb.
    /// </summary>
    internal static class Apoio
    {
        public const string Usuario = "dono@restaurante.local";

        public const string Senha = "senha123";

        /// <summary>
        /// Signs in as Program.Main does and keeps the owner's company in Util.Empresa.
        /// </summary>
        public static void Entrar()
        {
            if (LocalSyviNex.Util.Empresa == null)
            {
                ProprietarioViewModel proprietario = ControleDeAcesso.Logar(Usuario, Senha, "testes");
                LocalSyviNex.Util.Empresa = ControladorEmpresa.BuscarEmpresa(proprietario.CodProprietario).First();
            }
        }

        public static PedidoViewModel Pedido() => new PedidoViewModel
        {
            IdPedido = 1001, DataPedido = new DateTime(2026, 12, 14, 19, 40, 0), TempoParaEntregaEmMinutos = 35,
            NomeCliente = "Ana Souza", Cpfcnpj = "123.456.789-00", Telefone = "(11) 98888-1111", Rua = "Rua A", Numero = "12",
            Bairro = "Centro", Cidade = "São Paulo", Uf = "SP", Cep = "01000-000", Complemento = "Apto 3", PontoDeReferencia = "Padaria",
            Troco = 100.00m, ValorTrocoPedido = 27.00m, TaxaEntrega = 6.00m, Desconto = 5.00m, ValorItensPedido = 72.00m, ValorTotalPedido = 73.00m,
            NomeFormaPagamento = "Dinheiro", NomeStatusPagamento = "Pendente", IdStatusPedido = 2, InfoDispositivo = "App Android",
            ItensPedidoViewModel = new List<ItemPedidoViewModel>
            {
                new ItemPedidoViewModel { NomeProduto = "Pizza Grande<br>Calabresa", Qtde = 1, Valor = 52.00m, ValorItem = 52.00m, Obs = "Bem assada",
                    ListIngredientesAdicionais = "Bacon@@Ovo", ListIngredientesRetirados = "Cebola", ListIngredientesUnicos = "Borda catupiry" },
                new ItemPedidoViewModel { NomeProduto = "Refrigerante 2L", Qtde = 2, Valor = 10.00m, ValorItem = 20.00m }
            }
        };

        private static readonly BlockingCollection<Action> fila = new BlockingCollection<Action>();

        /// <summary>
        /// Runs the body on the one UI thread that all the tests' forms share, as the program's,
        /// closes the forms it left open and rethrows what it threw.
        /// </summary>
        public static void Tela(Action corpo)
        {
            Exception erro = null;
            using (ManualResetEventSlim feito = new ManualResetEventSlim())
            {
                fila.Add(() =>
                {
                    try
                    {
                        corpo();
                    }
                    catch (Exception e)
                    {
                        erro = e;
                    }
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Dispose();
                    }
                    feito.Set();
                });
                feito.Wait();
            }
            if (erro != null)
            {
                throw new Exception(erro.Message, erro);
            }
        }

        static Apoio()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action trabalho in fila.GetConsumingEnumerable())
                {
                    trabalho();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs the action and hands each modal dialog that it opens, in turn, to the next step;
        /// a dialog beyond the steps fails the test. Returns the text each dialog showed.
        /// </summary>
        public static List<string> Dialogos(Action acao, params Action<Form>[] passos)
        {
            HashSet<Form> vistos = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            List<string> textos = new List<string>();
            // Mono's WebBrowser, which has no engine here, fails if its form is disabled (as a dialog
            // over it does) before it has settled: each dialog gets half a second first.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                Form dialogo = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !vistos.Contains(f));
                if (dialogo == null)
                {
                    return;
                }
                vistos.Add(dialogo);
                textos.Add(Texto(dialogo));
                if (textos.Count > passos.Length)
                {
                    dialogo.DialogResult = DialogResult.Cancel;
                    dialogo.Close();
                    return;
                }
                // Run after the tick, so that a dialog the step opens gets ticks too.
                Action<Form> passo = passos[textos.Count - 1];
                dialogo.BeginInvoke(new Action(() => passo(dialogo)));
            };
            timer.Start();
            try
            {
                acao();
                Processar();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.True(textos.Count == passos.Length, "Diálogos: " + string.Join(" | ", textos));
            return textos;
        }

        /// <summary>
        /// A step that answers a message box.
        /// </summary>
        public static Action<Form> Responder(DialogResult resposta) => f => f.DialogResult = resposta;

        /// <summary>
        /// A message box's text, or a form's title.
        /// </summary>
        public static string Texto(Form form) =>
            form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string ?? form.Text;

        public static T Controle<T>(Control pai, string nome) where T : Control => (T)pai.Controls.Find(nome, true).Single();

        public static void Clicar(Control pai, string nome) => Controle<Button>(pai, nome).PerformClick();

        /// <summary>
        /// Lets the UI thread run what it has posted (continuations of the async handlers).
        /// </summary>
        public static void Processar()
        {
            for (int i = 0; i < 25; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
