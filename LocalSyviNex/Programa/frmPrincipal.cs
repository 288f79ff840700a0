/*
 * Loads today's orders for Util.Empresa into a read-only grid, sorted by OrdemExibicao and then
 * DataPedido, and checks late orders once at start and again on every tick of a sixty-second
 * timer. Each late order's ChaveAlerta is kept in a set for the window's lifetime, so at most one
 * alert window appears per key. Double-clicking an order opens its detail dialog and reloads the
 * list afterwards; the products button opens the product list.
 */
using ControladorLocal.Pedido;
using EntitiesViewModel.Entities;
using LocalSyviNex.PushAlert;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LocalSyviNex.Programa
{
    /// <summary>
    /// Main window: today's orders, sorted by OrdemExibicao; a row opens its detail window. A timer
    /// refreshes the list and raises one alert for each late order not alerted before.
    /// </summary>
    public class frmPrincipal : Form
    {
        private IContainer components;

        /// <summary>
        /// Keys of late orders that already raised an alert in this window.
        /// </summary>
        private readonly HashSet<Guid> _alertasExibidos = new HashSet<Guid>();

        private Panel pnlTop;

        private Button btnProdutos;

        private DataGridView dgvPedidos;

        private Timer timerPedidos;

        public frmPrincipal()
        {
            this.InitializeComponent();
            this.CarregarPedidos();
            this.VerificarPedidosEmAtraso();
        }

        private void CarregarPedidos()
        {
            // A null result shows an empty grid; ToList gives the grid a bindable list instead of
            // a deferred query.
            this.dgvPedidos.DataSource = (ControladorPedido.BuscarPedidosDoDiaAtual(Util.Empresa.IdEmpresa) ?? new List<PedidoViewModel>())
                .OrderBy(p => p.OrdemExibicao).ThenBy(p => p.DataPedido).ToList();
        }

        private void VerificarPedidosEmAtraso()
        {
            foreach (PedidosEmAtraso pedidoEmAtraso in ControladorPedido.BuscarPedidoEmAtrasoEmpresaDelivery(Util.Empresa.IdEmpresa))
            {
                // HashSet.Add returns false for a key already held, so a late order seen again on
                // a later tick raises no second alert.
                if (this._alertasExibidos.Add(pedidoEmAtraso.ChaveAlerta))
                {
                    new frmAlertaPedidosAtrasados().ShowAlerta(pedidoEmAtraso, pedidoEmAtraso.CorAlerta);
                }
            }
        }

        private void dgvPedidos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            using (frmDetalhePedido frmDetalhePedido = new frmDetalhePedido((PedidoViewModel)this.dgvPedidos.Rows[e.RowIndex].DataBoundItem))
            {
                frmDetalhePedido.ShowDialog();
            }
            // Reload after the dialog closes so changes made there appear.
            this.CarregarPedidos();
        }

        private void btnProdutos_Click(object sender, EventArgs e)
        {
            using (frmListProdutos frmListProdutos = new frmListProdutos())
            {
                frmListProdutos.ShowDialog();
            }
        }

        private void timerPedidos_Tick(object sender, EventArgs e)
        {
            this.CarregarPedidos();
            this.VerificarPedidosEmAtraso();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the timer, so disposing it also stops the refresh ticks.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlTop = new Panel();
            this.btnProdutos = new Button();
            this.dgvPedidos = new DataGridView();
            this.components = new Container();
            this.timerPedidos = new Timer(this.components);
            this.pnlTop.BackColor = Color.Gainsboro;
            this.pnlTop.Controls.Add(this.btnProdutos);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Size = new Size(900, 60);
            this.btnProdutos.BackColor = SystemColors.Highlight;
            this.btnProdutos.FlatStyle = FlatStyle.Flat;
            this.btnProdutos.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnProdutos.ForeColor = SystemColors.Control;
            this.btnProdutos.Location = new Point(10, 8);
            this.btnProdutos.Name = "btnProdutos";
            this.btnProdutos.Size = new Size(119, 44);
            this.btnProdutos.Text = "Produtos";
            this.btnProdutos.UseVisualStyleBackColor = false;
            this.btnProdutos.Click += new EventHandler(this.btnProdutos_Click);
            this.dgvPedidos.AllowUserToAddRows = false;
            this.dgvPedidos.AutoGenerateColumns = false;
            this.dgvPedidos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPedidos.Dock = DockStyle.Fill;
            this.dgvPedidos.Name = "dgvPedidos";
            this.dgvPedidos.ReadOnly = true;
            this.dgvPedidos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvPedidos.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvPedidos_CellDoubleClick);
            foreach (string[] coluna in new[]
            {
                new[] { "IdPedido", "Pedido" }, new[] { "HoraDoPedido", "Hora" }, new[] { "NomeCliente", "Cliente" },
                new[] { "NomeStatusPedido", "Status" }, new[] { "NomeStatusFormaPagamento", "Pagamento" },
                new[] { "Previsao", "Previsão" }, new[] { "ValorTotalPedido", "Total" }, new[] { "AlterarStatus", "Próximo passo" }
            })
            {
                this.dgvPedidos.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = coluna[0], HeaderText = coluna[1], Name = coluna[0] });
            }
            this.timerPedidos.Interval = 60000;
            this.timerPedidos.Tick += new EventHandler(this.timerPedidos_Tick);
            this.timerPedidos.Enabled = true;
            base.ClientSize = new Size(900, 560);
            base.Controls.Add(this.dgvPedidos);
            base.Controls.Add(this.pnlTop);
            base.Font = new Font("Tahoma", 8.25f);
            base.Name = "frmPrincipal";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Pedidos do dia - " + Util.Empresa.Nome;
        }
    }
}
