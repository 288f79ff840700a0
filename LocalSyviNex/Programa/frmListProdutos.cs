/*
 * Loads the company's products through the presenter, falling back to an empty list, fills each
 * one's Pai from its IdPai and binds the list to a read-only grid. Double-clicking a row opens
 * that product in frmProduto and reloads the whole list once it closes, so saved changes show.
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
    /// The company's products, each child shown with its parent's name; a row opens the product.
    /// </summary>
    public class frmListProdutos : Form, IListProdutos
    {
        private readonly PresenterListProdutos _presenter;

        private DataGridView dgvProdutos;

        public IList<Produto> ListProdutos { get; set; }

        public frmListProdutos()
        {
            this.InitializeComponent();
            this._presenter = new PresenterListProdutos(this);
            this.CarregarProdutos();
        }

        private void CarregarProdutos()
        {
            this.ListProdutos = this._presenter.TratarProdutos(Util.Empresa.IdEmpresa) ?? new List<Produto>();
            foreach (Produto produto in this.ListProdutos)
            {
                // Pai is filled here so the NomePaiFilho column can show the parent's name;
                // frmProduto clears it on child products before saving.
                produto.Pai = this._presenter.ObterPai(produto.IdPai);
            }
            this.dgvProdutos.DataSource = this.ListProdutos;
        }

        private void dgvProdutos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header double-clicks report row index -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            using (frmProduto frmProduto = new frmProduto((Produto)this.dgvProdutos.Rows[e.RowIndex].DataBoundItem))
            {
                frmProduto.ShowDialog();
            }
            this.CarregarProdutos();
        }

        private void InitializeComponent()
        {
            this.dgvProdutos = new DataGridView();
            this.dgvProdutos.AllowUserToAddRows = false;
            this.dgvProdutos.AutoGenerateColumns = false;
            this.dgvProdutos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvProdutos.Dock = DockStyle.Fill;
            this.dgvProdutos.Name = "dgvProdutos";
            this.dgvProdutos.ReadOnly = true;
            this.dgvProdutos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvProdutos.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvProdutos_CellDoubleClick);
            this.dgvProdutos.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NomePaiFilho", HeaderText = "Produto", Name = "NomePaiFilho" });
            this.dgvProdutos.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Valor", HeaderText = "Valor", Name = "Valor" });
            this.dgvProdutos.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Promocao", HeaderText = "Promoção", Name = "Promocao" });
            this.dgvProdutos.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Ativo", HeaderText = "Ativo", Name = "Ativo" });
            base.ClientSize = new Size(640, 480);
            base.Controls.Add(this.dgvProdutos);
            base.Font = new Font("Tahoma", 8.25f);
            base.Name = "frmListProdutos";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Produtos";
        }
    }
}
