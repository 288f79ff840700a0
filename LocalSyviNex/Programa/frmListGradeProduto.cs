/*
 * Gets the product's grids from the presenter, or an empty list when it returns null, and binds
 * them so that edits change them in place. Save sends only the current row's grid to the
 * presenter. The ingredients button opens that grid's ingredient list as a dialog and, once it
 * closes, hands the list to the presenter to copy onto the grids that share the same ingredient
 * grid.
 */
using EntitiesViewModel.Entities;
using LocalSyviNex.Interfaces;
using LocalSyviNex.Presenter;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LocalSyviNex.Programa
{
    /// <summary>
    /// The grids of one product: the selected grid is edited in place and saved, or opens its
    /// ingredients, whose list then goes to every grid of the same ingredient grid.
    /// </summary>
    public class frmListGradeProduto : Form, IListGradeProduto
    {
        private readonly PresenterListGradeProduto _presenter;

        private DataGridView dgvGrades;

        private Panel pnlTop;

        private Button btnSalvar;

        private Button btnIngredientes;

        public IList<GradeProduto> ListGradeProdutos { get; set; }

        public frmListGradeProduto(Produto produto)
        {
            this.InitializeComponent();
            this._presenter = new PresenterListGradeProduto(this);
            this.ListGradeProdutos = this._presenter.ObterGradeProduto(produto) ?? new List<GradeProduto>();
            this.dgvGrades.DataSource = this.ListGradeProdutos;
        }

        /// <summary>
        /// Null when the grid has no current row.
        /// </summary>
        private GradeProduto GradeSelecionada => (GradeProduto)this.dgvGrades.CurrentRow?.DataBoundItem;

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            this.dgvGrades.EndEdit();
            Util.Informar(this._presenter.SalvarDadosGradeProduto(this.GradeSelecionada) ? "Grade salva com sucesso!" : "Não foi possível salvar a grade.");
        }

        private void btnIngredientes_Click(object sender, EventArgs e)
        {
            // With no grid selected no dialog opens.
            if (this.GradeSelecionada == null)
            {
                return;
            }
            using (frmListGradeIngrediente frmListGradeIngrediente = new frmListGradeIngrediente(this.GradeSelecionada.Ingredientes))
            {
                frmListGradeIngrediente.ShowDialog();
                // ListGradeIngredientes is the very list passed in, so it carries the edits made
                // in the dialog however it was closed.
                this._presenter.AtualizarIngredientesIdenticosNasGradesProduto(frmListGradeIngrediente.ListGradeIngredientes);
            }
        }

        private void InitializeComponent()
        {
            this.dgvGrades = new DataGridView();
            this.pnlTop = new Panel();
            this.btnSalvar = new Button();
            this.btnIngredientes = new Button();
            this.pnlTop.BackColor = Color.Gainsboro;
            this.pnlTop.Controls.Add(this.btnSalvar);
            this.pnlTop.Controls.Add(this.btnIngredientes);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Size = new Size(760, 56);
            this.btnSalvar.BackColor = Color.ForestGreen;
            this.btnSalvar.FlatStyle = FlatStyle.Flat;
            this.btnSalvar.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnSalvar.ForeColor = SystemColors.Control;
            this.btnSalvar.Location = new Point(10, 8);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(119, 40);
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = false;
            this.btnSalvar.Click += new EventHandler(this.btnSalvar_Click);
            this.btnIngredientes.BackColor = SystemColors.Highlight;
            this.btnIngredientes.FlatStyle = FlatStyle.Flat;
            this.btnIngredientes.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnIngredientes.ForeColor = SystemColors.Control;
            this.btnIngredientes.Location = new Point(139, 8);
            this.btnIngredientes.Name = "btnIngredientes";
            this.btnIngredientes.Size = new Size(140, 40);
            this.btnIngredientes.Text = "Ingredientes";
            this.btnIngredientes.UseVisualStyleBackColor = false;
            this.btnIngredientes.Click += new EventHandler(this.btnIngredientes_Click);
            this.dgvGrades.AllowUserToAddRows = false;
            this.dgvGrades.AutoGenerateColumns = false;
            this.dgvGrades.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvGrades.Dock = DockStyle.Fill;
            this.dgvGrades.Name = "dgvGrades";
            this.dgvGrades.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (string[] coluna in new[]
            {
                new[] { "Nome", "Nome" }, new[] { "DescricaoSite", "Descrição no site" }, new[] { "DescImpressao", "Impressão" },
                new[] { "QtdeMinimaIngredientes", "Mínimo" }, new[] { "QtdeMaximaIngredientes", "Máximo" }, new[] { "QtdeMaximaGratuita", "Grátis" }
            })
            {
                this.dgvGrades.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = coluna[0], HeaderText = coluna[1], Name = coluna[0] });
            }
            base.ClientSize = new Size(760, 420);
            base.Controls.Add(this.dgvGrades);
            base.Controls.Add(this.pnlTop);
            base.Font = new Font("Tahoma", 8.25f);
            base.Name = "frmListGradeProduto";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Grades do produto";
        }
    }
}
