/*
 * Lists the details of every order item in a read-only, fixed-width box filling the window, one
 * item's ObterDetalhesPedido text per line, joined with the platform's newline.
 */
using EntitiesViewModel.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LocalSyviNex.Programa
{
    /// <summary>
    /// Shows the details of each item of the order: product, added, removed and unique
    /// ingredients.
    /// </summary>
    public class frmDetalhesAdicionados : Form
    {
        private TextBox txtDetalhes;

        public frmDetalhesAdicionados(List<ItemPedidoViewModel> itens)
        {
            this.InitializeComponent();
            this.txtDetalhes.Text = string.Join(Environment.NewLine, itens.Select(i => i.ObterDetalhesPedido()));
        }

        private void InitializeComponent()
        {
            this.txtDetalhes = new TextBox();
            this.txtDetalhes.Dock = DockStyle.Fill;
            this.txtDetalhes.Font = new Font("Courier New", 10f);
            this.txtDetalhes.Multiline = true;
            this.txtDetalhes.Name = "txtDetalhes";
            this.txtDetalhes.ReadOnly = true;
            this.txtDetalhes.ScrollBars = ScrollBars.Vertical;
            base.ClientSize = new Size(480, 520);
            base.Controls.Add(this.txtDetalhes);
            base.Name = "frmDetalhesAdicionados";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Detalhes dos itens";
        }
    }
}
