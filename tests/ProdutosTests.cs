/*
 * Drives the product screens through their forms and presenters against the API, running each test
 * inside Tela and reaching controls by name. Each action that opens forms or message boxes goes
 * through Dialogos with handlers such as Responder(DialogResult.OK), and the message texts it
 * returns are checked. After each save, the test reads the list again or asks the API to confirm
 * what was stored.
 */
using ControladorLocal.GradeProduto;
using ControladorLocal.Produto;
using EntitiesViewModel.Entities;
using LocalSyviNex.Presenter;
using LocalSyviNex.Programa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Tests.Apoio;

namespace Tests
{
    /// <summary>
    /// The product screens, through their presenters and the API stand-in.
    /// </summary>
    public class ProdutosTests
    {
        /// <summary>
        /// Logs in before each test, as xUnit builds a new instance per test.
        /// </summary>
        public ProdutosTests()
        {
            Entrar();
        }

        /// <summary>
        /// Reads the Produto bound to each row of the list grid, in display order.
        /// </summary>
        private static List<Produto> Linhas(Form lista) =>
            Controle<DataGridView>(lista, "dgvProdutos").Rows.Cast<DataGridViewRow>().Select(r => (Produto)r.DataBoundItem).ToList();

        /// <summary>
        /// Calls the grid's protected OnCellDoubleClick by reflection, as a double click on the
        /// row's first cell would, which opens that product's form.
        /// </summary>
        private static void AbrirLinha(DataGridView grade, int linha) =>
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grade, new object[] { new DataGridViewCellEventArgs(0, linha) });

        [Fact]
        public void Lista_mostra_cada_filho_com_o_pai_e_salva_o_produto_editado()
        {
            Tela(() =>
            {
                frmListProdutos lista = new frmListProdutos();
                lista.Show();
                // Children are listed right after their parent, so 101 and 102 follow 100.
                Assert.Equal(new long[] { 100, 101, 102, 201, 301 }, Linhas(lista).Select(p => p.IdProduto));
                // NomePaiFilho joins the parent and child names with " - ", while the parent shows
                // only its own name.
                Assert.Equal(new[] { "Pizza", "Pizza - Grande", "Pizza - Média" }, Linhas(lista).Take(3).Select(p => p.NomePaiFilho));
                // Opens the product of that id from the list, checks the form, types the value and saves.
                List<string> Salvar(long id, string valor, Action<Form> conferir) =>
                    Dialogos(() => AbrirLinha(Controle<DataGridView>(lista, "dgvProdutos"), Linhas(lista).FindIndex(p => p.IdProduto == id)),
                        produto =>
                        {
                            conferir(produto);
                            Controle<TextBox>(produto, "txtValor").Text = valor;
                            Clicar(produto, "btnSalvar");
                            produto.Close();
                        },
                        Responder(DialogResult.OK));

                var mensagens = Salvar(101, "55,90", produto =>
                {
                    // A child's form shows only its own name and its classifier id.
                    Assert.Equal("Grande", Controle<TextBox>(produto, "txtNome").Text);
                    Assert.Equal(2, Controle<ComboBox>(produto, "cboClassificador").SelectedValue);
                });

                // The save confirmation is the second text returned.
                Assert.Equal("Produto salvo com sucesso!", mensagens[1]);
                // After the save, the list shows the new value and keeps the child under its
                // parent.
                Assert.Equal(55.90m, Linhas(lista).Single(p => p.IdProduto == 101).Valor);
                Assert.Equal("Pizza - Grande", Linhas(lista).Single(p => p.IdProduto == 101).NomePaiFilho);

                var pai = Salvar(100, "12,75", produto => { });

                Assert.Equal("Produto salvo com sucesso!", pai[1]);
                Assert.Equal(12.75m, Linhas(lista).Single(p => p.IdProduto == 100).Valor);
                // Saving the parent leaves the children's places and names unchanged.
                Assert.Equal(new[] { "Pizza", "Pizza - Grande", "Pizza - Média" }, Linhas(lista).Take(3).Select(p => p.NomePaiFilho));
            });
        }

        [Fact]
        public void Produto_sem_nome_ou_com_valor_negativo_e_recusado_e_o_valido_salvo()
        {
            Tela(() =>
            {
                Produto lasanha = ControladorProduto.ListarProdutosAPI(1).Result.Single(p => p.IdProduto == 301);
                frmProduto produto = new frmProduto(lasanha);
                produto.Show();
                Processar();

                // A name of a single space counts as missing.
                Controle<TextBox>(produto, "txtNome").Text = " ";
                var semNome = Dialogos(() => Clicar(produto, "btnSalvar"), Responder(DialogResult.OK));
                Controle<TextBox>(produto, "txtNome").Text = "Lasanha";
                Controle<TextBox>(produto, "txtValor").Text = "-1";
                var negativo = Dialogos(() => Clicar(produto, "btnSalvar"), Responder(DialogResult.OK));
                Controle<TextBox>(produto, "txtValor").Text = "33";
                bool salvo = false;
                // Save is called directly to get its boolean result.
                var valido = Dialogos(() => salvo = produto.Save(), Responder(DialogResult.OK));

                Assert.Equal("Informe o nome do produto.", semNome.Single());
                Assert.Equal("Informe um valor maior ou igual a zero.", negativo.Single());
                Assert.Equal("Produto salvo com sucesso!", valido.Single());
                Assert.True(salvo);
                // The refused value -1 must not have reached the API.
                Assert.NotEqual(-1m, ControladorProduto.ListarProdutosAPI(1).Result.Single(p => p.IdProduto == 301).Valor);
            });
        }

        [Fact]
        public void Grade_salva_e_ingrediente_salvo_vale_para_as_grades_iguais()
        {
            Tela(() =>
            {
                Produto grande = new Produto { IdProduto = 101 };
                frmListGradeProduto grades = new frmListGradeProduto(grande);
                grades.Show();
                DataGridView tabela = Controle<DataGridView>(grades, "dgvGrades");
                // Setting CurrentCell picks the row that the save button acts on.
                tabela.Rows[1].Cells["Nome"].Value = "Borda recheada";
                tabela.CurrentCell = tabela.Rows[1].Cells["Nome"];
                Assert.Equal("Grade salva com sucesso!", Dialogos(() => Clicar(grades, "btnSalvar"), Responder(DialogResult.OK)).Single());

                // The ingredients screen opens for the current row, grid 0.
                tabela.CurrentCell = tabela.Rows[0].Cells["Nome"];
                var mensagens = Dialogos(() => Clicar(grades, "btnIngredientes"),
                    ingredientes =>
                    {
                        DataGridView itens = Controle<DataGridView>(ingredientes, "dgvIngredientes");
                        // Only grid 0's first ingredient is changed. Yet the API must then show
                        // the value on grid 2 and on product 102's first grid too, since they hold
                        // the same ingredients.
                        itens.Rows[0].Cells["Valor"].Value = 4.75m;
                        itens.CurrentCell = itens.Rows[0].Cells["Valor"];
                        Clicar(ingredientes, "btnSalvar");
                        ingredientes.Close();
                    },
                    Responder(DialogResult.OK));

                Assert.Equal("Ingrediente salvo com sucesso!", mensagens[1]);
                IList<GradeProduto> naTela = ((LocalSyviNex.Interfaces.IListGradeProduto)grades).ListGradeProdutos;
                // With every ingredient removed there is no grid to match: nothing changes.
                new PresenterListGradeProduto(grades).AtualizarIngredientesIdenticosNasGradesProduto(new List<GradeIngrediente>());
                // Grids 0 and 2 on screen still share one ingredient list object.
                Assert.Same(naTela[0].Ingredientes, naTela[2].Ingredientes);
                IList<GradeProduto> naApi = ControladorGradeProduto.ListarGradeProdutosAPI(grande).Result;
                Assert.Equal("Borda recheada", naApi[1].Nome);
                Assert.Equal(4.75m, naApi[0].Ingredientes[0].Valor);
                Assert.Equal(4.75m, naApi[2].Ingredientes[0].Valor);
                Assert.Equal(4.75m, ControladorGradeProduto.ListarGradeProdutosAPI(new Produto { IdProduto = 102 }).Result[0].Ingredientes[0].Valor);
            });
        }
    }
}
