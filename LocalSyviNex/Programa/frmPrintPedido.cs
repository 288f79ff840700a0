/*
 * Fetches the order by id for the current company, offers the print types from
 * TipoImpressao.PopularItens and previews, read-only, the lines PedidoPrint.ImprimirManual lays
 * out for the chosen type. Printing sends exactly those preview lines to the printer named by
 * PedidoPrint.configImpressora.ImpressoraPadrao, with pages drawn by
 * frmDetalhePedido.PrintPageFicha, and then closes the window.
 */
using ControladorLocal.Pedido;
using EntitiesViewModel.Entities;
using LocalSyviNex.Classes;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LocalSyviNex.Programa
{
    /// <summary>
    /// Manual print: the order laid out by PedidoPrint for the kitchen or the counter, shown
    /// before it goes to the default printer config's printer.
    /// </summary>
    public class frmPrintPedido : Form
    {
        private readonly PedidoViewModel _pedidoViewModel;

        private ComboBox cboTipoImpressao;

        private TextBox txtCupom;

        private Button btnImprimir;

        public frmPrintPedido(int idPedido)
        {
            this.InitializeComponent();
            this._pedidoViewModel = ControladorPedido.BuscarPedidoPorId(idPedido, Util.Empresa.IdEmpresa);
            this.cboTipoImpressao.DisplayMember = "Descricao";
            this.cboTipoImpressao.ValueMember = "Value";
            this.cboTipoImpressao.DataSource = TipoImpressao.PopularItens();
            // The handler is attached after DataSource is set, so binding the list raises no
            // preview; the direct call below builds the first one.
            this.cboTipoImpressao.SelectedIndexChanged += new EventHandler(this.cboTipoImpressao_SelectedIndexChanged);
            this.cboTipoImpressao_SelectedIndexChanged(null, null);
        }

        private void cboTipoImpressao_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is the selected item's Value, as named by ValueMember.
            this.txtCupom.Lines = PedidoPrint.ImprimirManual(this._pedidoViewModel, Convert.ToInt32(this.cboTipoImpressao.SelectedValue));
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            using (ImprimirDocumento imprimirDocumento = new ImprimirDocumento(this.txtCupom.Lines))
            {
                imprimirDocumento.PrinterSettings.PrinterName = PedidoPrint.configImpressora.ImpressoraPadrao;
                imprimirDocumento.DocumentName = "Pedido " + this._pedidoViewModel.IdPedido;
                imprimirDocumento.PrintPage += frmDetalhePedido.PrintPageFicha;
                imprimirDocumento.Print();
            }
            base.Close();
        }

        private void InitializeComponent()
        {
            this.cboTipoImpressao = new ComboBox();
            this.txtCupom = new TextBox();
            this.btnImprimir = new Button();
            this.cboTipoImpressao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTipoImpressao.Location = new Point(12, 14);
            this.cboTipoImpressao.Name = "cboTipoImpressao";
            this.cboTipoImpressao.Size = new Size(200, 24);
            this.btnImprimir.BackColor = SystemColors.Highlight;
            this.btnImprimir.FlatStyle = FlatStyle.Flat;
            this.btnImprimir.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnImprimir.ForeColor = SystemColors.Control;
            this.btnImprimir.Location = new Point(343, 8);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new Size(119, 36);
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = false;
            this.btnImprimir.Click += new EventHandler(this.btnImprimir_Click);
            this.txtCupom.Font = new Font("Courier New", 9f);
            this.txtCupom.Location = new Point(12, 52);
            this.txtCupom.Multiline = true;
            this.txtCupom.Name = "txtCupom";
            this.txtCupom.ReadOnly = true;
            this.txtCupom.ScrollBars = ScrollBars.Vertical;
            this.txtCupom.Size = new Size(450, 560);
            base.ClientSize = new Size(474, 624);
            base.Controls.AddRange(new Control[] { this.cboTipoImpressao, this.btnImprimir, this.txtCupom });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "frmPrintPedido";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Imprimir pedido";
        }
    }
}
