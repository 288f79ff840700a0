namespace LocalSyviNex.PushAlert
{
    partial class frmAlertaPedidosAtrasados
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			components = new System.ComponentModel.Container();
			lblTituloAlerta = new System.Windows.Forms.Label();
			btnVerPedido = new System.Windows.Forms.Button();
			lblMensagemAlerta = new System.Windows.Forms.Label();
			timerAlerta = new System.Windows.Forms.Timer(components);
			panel1 = new System.Windows.Forms.Panel();
			lblClose = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// lblTituloAlerta
			// 
			lblTituloAlerta.BackColor = System.Drawing.Color.DarkRed;
			lblTituloAlerta.Dock = System.Windows.Forms.DockStyle.Top;
			lblTituloAlerta.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblTituloAlerta.ForeColor = System.Drawing.SystemColors.Control;
			lblTituloAlerta.Location = new System.Drawing.Point(1, 1);
			lblTituloAlerta.Name = "lblTituloAlerta";
			lblTituloAlerta.Padding = new System.Windows.Forms.Padding(5);
			lblTituloAlerta.Size = new System.Drawing.Size(400, 41);
			lblTituloAlerta.TabIndex = 0;
			lblTituloAlerta.Text = "Pedido 0000 atrasado";
			lblTituloAlerta.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnVerPedido
			// 
			btnVerPedido.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			btnVerPedido.ForeColor = System.Drawing.Color.DarkRed;
			btnVerPedido.Location = new System.Drawing.Point(284, 66);
			btnVerPedido.Name = "btnVerPedido";
			btnVerPedido.Size = new System.Drawing.Size(108, 36);
			btnVerPedido.TabIndex = 1;
			btnVerPedido.Text = "Ver Pedido";
			btnVerPedido.UseVisualStyleBackColor = true;
			btnVerPedido.Click += btnVerPedido_Click;
			// 
			// lblMensagemAlerta
			// 
			lblMensagemAlerta.Font = new System.Drawing.Font("Segoe UI", 10F);
			lblMensagemAlerta.Location = new System.Drawing.Point(8, 9);
			lblMensagemAlerta.Margin = new System.Windows.Forms.Padding(3);
			lblMensagemAlerta.Name = "lblMensagemAlerta";
			lblMensagemAlerta.Size = new System.Drawing.Size(384, 58);
			lblMensagemAlerta.TabIndex = 2;
			lblMensagemAlerta.Text = "Pedido 000000 quase no prazo de entrega! Despache o pedido para cumprir o prazo.";
			// 
			// timerAlerta
			// 
			timerAlerta.Tick += timerAlerta_Tick;
			// 
			// panel1
			// 
			panel1.BackColor = System.Drawing.Color.White;
			panel1.Controls.Add(lblMensagemAlerta);
			panel1.Controls.Add(btnVerPedido);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(1, 42);
			panel1.Name = "panel1";
			panel1.Padding = new System.Windows.Forms.Padding(5);
			panel1.Size = new System.Drawing.Size(400, 110);
			panel1.TabIndex = 4;
			// 
			// lblClose
			// 
			lblClose.AutoSize = true;
			lblClose.BackColor = System.Drawing.Color.DarkRed;
			lblClose.Cursor = System.Windows.Forms.Cursors.Hand;
			lblClose.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblClose.ForeColor = System.Drawing.SystemColors.Control;
			lblClose.Location = new System.Drawing.Point(369, 6);
			lblClose.Name = "lblClose";
			lblClose.Size = new System.Drawing.Size(20, 21);
			lblClose.TabIndex = 5;
			lblClose.Text = "X";
			lblClose.Click += lblClose_Click;
			// 
			// frmAlertaPedidosAtrasados
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.ActiveBorder;
			ClientSize = new System.Drawing.Size(402, 153);
			Controls.Add(lblClose);
			Controls.Add(panel1);
			Controls.Add(lblTituloAlerta);
			Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			Name = "frmAlertaPedidosAtrasados";
			Padding = new System.Windows.Forms.Padding(1);
			ShowIcon = false;
			ShowInTaskbar = false;
			panel1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
        }

		#endregion

		private System.Windows.Forms.Label lblTituloAlerta;
        private System.Windows.Forms.Button btnVerPedido;
        private System.Windows.Forms.Label lblMensagemAlerta;
        private System.Windows.Forms.Timer timerAlerta;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblClose;
    }
}
