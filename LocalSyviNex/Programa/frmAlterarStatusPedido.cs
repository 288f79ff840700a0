/*
 * Loads every order status into a drop-down, preselecting the one whose Descricao is exactly
 * "Recusado", and fills the reason list from the Description attributes of EnumCancelamentoPedido.
 * Confirming sends the order id, the chosen status id, the reason text and the company id to
 * ControladorStatusPedido and blocks until the change ends. Any error is shown from its innermost
 * exception, and the window closes either way.
 */
using ControladorLocal.StatusPedido;
using EntitiesViewModel.Entities;
using EntitiesViewModel.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LocalSyviNex.Programa
{
    /// <summary>
    /// Refuses an order or moves it to another status, with a reason that is stored as its log
    /// text.
    /// </summary>
    public class frmAlterarStatusPedido : Form
    {
        private readonly int _idPedido;

        private ComboBox cboStatusPedido;

        private ComboBox cboMotivo;

        private Button btnConfirmar;

        public frmAlterarStatusPedido(int idPedido)
        {
            this._idPedido = idPedido;
            this.InitializeComponent();
            List<StatusPedidoViewModel> status = ControladorStatusPedido.BuscarStatusPedidos().ToList();
            this.cboStatusPedido.DisplayMember = "Descricao";
            this.cboStatusPedido.ValueMember = "IdStatusPedido";
            this.cboStatusPedido.DataSource = status;
            this.cboStatusPedido.SelectedItem = status.FirstOrDefault(s => s.Descricao == "Recusado");
            // Each enum member's Description text becomes one entry, so every member needs that
            // attribute; without it GetCustomAttribute returns null and the constructor fails.
            this.cboMotivo.DataSource = Enum.GetValues(typeof(EnumCancelamentoPedido)).Cast<EnumCancelamentoPedido>()
                .Select(m => typeof(EnumCancelamentoPedido).GetField(m.ToString()).GetCustomAttribute<DescriptionAttribute>().Description).ToList();
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            try
            {
                // The reason combo is editable, so Text is either a listed reason or free typing;
                // GetBaseException unwraps the AggregateException that Wait throws.
                ControladorStatusPedido.AlterarStatusPedidos(this._idPedido, Convert.ToInt32(this.cboStatusPedido.SelectedValue), this.cboMotivo.Text, Util.Empresa.IdEmpresa).Wait();
            }
            catch (Exception ex)
            {
                Util.Informar("Erro ao alterar o status: " + ex.GetBaseException().Message);
            }
            base.Close();
        }

        private void InitializeComponent()
        {
            Label lblStatus = new Label { Text = "Novo status", Location = new Point(12, 12), AutoSize = true };
            Label lblMotivo = new Label { Text = "Motivo", Location = new Point(12, 68), AutoSize = true };
            this.cboStatusPedido = new ComboBox();
            this.cboMotivo = new ComboBox();
            this.btnConfirmar = new Button();
            this.cboStatusPedido.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboStatusPedido.Location = new Point(12, 32);
            this.cboStatusPedido.Name = "cboStatusPedido";
            this.cboStatusPedido.Size = new Size(420, 24);
            this.cboMotivo.Location = new Point(12, 88);
            this.cboMotivo.Name = "cboMotivo";
            this.cboMotivo.Size = new Size(420, 24);
            this.btnConfirmar.BackColor = Color.FromArgb(192, 0, 0);
            this.btnConfirmar.FlatStyle = FlatStyle.Flat;
            this.btnConfirmar.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnConfirmar.ForeColor = SystemColors.Control;
            this.btnConfirmar.Location = new Point(313, 128);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new Size(119, 40);
            this.btnConfirmar.Text = "Confirmar";
            this.btnConfirmar.UseVisualStyleBackColor = false;
            this.btnConfirmar.Click += new EventHandler(this.btnConfirmar_Click);
            base.ClientSize = new Size(444, 180);
            base.Controls.AddRange(new Control[] { lblStatus, this.cboStatusPedido, lblMotivo, this.cboMotivo, this.btnConfirmar });
            base.Font = new Font("Tahoma", 9.75f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "frmAlterarStatusPedido";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Alterar status do pedido";
        }
    }
}
