/*
 * Binds the given ingredient list straight to the grid, so cell edits change those same objects,
 * and exposes that same list as ListGradeIngredientes for the caller to read once the dialog
 * closes. Saving passes only the current row's ingredient to the presenter and reports whether it
 * succeeded.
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
    /// The ingredients of one grid: the selected ingredient is edited in place and saved.
    /// </summary>
    public class frmListGradeIngrediente : Form, IListGradeIngrediente
    {
        private readonly PresenterListGradeIngrediente _presenter;

        private DataGridView dgvIngredientes;

        private Button btnSalvar;

        public IList<GradeIngrediente> ListGradeIngredientes { get; set; }

        public frmListGradeIngrediente(IList<GradeIngrediente> ingredientes)
        {
            this.InitializeComponent();
            this._presenter = new PresenterListGradeIngrediente(this);
            this.ListGradeIngredientes = ingredientes;
            this.dgvIngredientes.DataSource = ingredientes;
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell still being typed into the bound object before it is saved.
            this.dgvIngredientes.EndEdit();
            // With no current row the presenter receives null.
            GradeIngrediente gradeIngrediente = (GradeIngrediente)this.dgvIngredientes.CurrentRow?.DataBoundItem;
            Util.Informar(this._presenter.SalvarDadosGradeIngrediente(gradeIngrediente) ? "Ingrediente salvo com sucesso!" : "Não foi possível salvar o ingrediente.");
        }

        private void InitializeComponent()
        {
            this.dgvIngredientes = new DataGridView();
            this.btnSalvar = new Button();
            this.btnSalvar.BackColor = Color.ForestGreen;
            this.btnSalvar.Dock = DockStyle.Top;
            this.btnSalvar.FlatStyle = FlatStyle.Flat;
            this.btnSalvar.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnSalvar.ForeColor = SystemColors.Control;
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(640, 40);
            this.btnSalvar.Text = "Salvar ingrediente";
            this.btnSalvar.UseVisualStyleBackColor = false;
            this.btnSalvar.Click += new EventHandler(this.btnSalvar_Click);
            this.dgvIngredientes.AllowUserToAddRows = false;
            this.dgvIngredientes.AutoGenerateColumns = false;
            this.dgvIngredientes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvIngredientes.Dock = DockStyle.Fill;
            this.dgvIngredientes.Name = "dgvIngredientes";
            this.dgvIngredientes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (string[] coluna in new[]
            {
                new[] { "Descricao", "Ingrediente" }, new[] { "Valor", "Valor" }, new[] { "QtdeMin", "Mínimo" },
                new[] { "QtdeMax", "Máximo" }, new[] { "QtdeMaxGrat", "Grátis" }, new[] { "QtdeIncremento", "Incremento" }
            })
            {
                this.dgvIngredientes.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = coluna[0], HeaderText = coluna[1], Name = coluna[0] });
            }
            base.ClientSize = new Size(640, 380);
            base.Controls.Add(this.dgvIngredientes);
            base.Controls.Add(this.btnSalvar);
            base.Font = new Font("Tahoma", 8.25f);
            base.Name = "frmListGradeIngrediente";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ingredientes da grade";
        }
    }
}
