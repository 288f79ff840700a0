/*
 * Shows a borderless, always-on-top popup near the top-right of the primary screen for one
 * late-order item, then animates it with a single timer. ShowAlerta fills in the text and colours,
 * places the form and starts the fade-in. timerAlerta_Tick then runs a small state machine over
 * the action field: fade in, wait, then fade out while sliding left, and finally close. The close
 * label skips straight to the fade-out. The button opens the order detail dialog with the other
 * alerts lowered out of the way.
 */
using EntitiesViewModel.Entities;
using LocalSyviNex.Programa;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LocalSyviNex.PushAlert
{
    public partial class frmAlertaPedidosAtrasados : Form
    {
        /// <summary>
        /// States read by timerAlerta_Tick to decide what each tick does.
        /// </summary>
        public enum EnumAction
        {
            wait = 0,
            start = 1,
            close = 2
        }

        private EnumAction action;

        /// <summary>
        /// Target position set by ShowAlerta and compared against the current location during
        /// fade-in.
        /// </summary>
        private int x;
        private int y;

        public frmAlertaPedidosAtrasados()
        {
            InitializeComponent();
            TopMost = true;
            Util.EmitirAlertaSonoroSuave(1);
        }

        /// <summary>
        /// A null item returns before the form is shown or the timer started.
        /// </summary>
        public void ShowAlerta(PedidosEmAtraso pedidoEmAtraso, CorAlerta corAlerta)
        {
            if (pedidoEmAtraso is null)
            {
                return;
            } 

            Opacity = 0;
            StartPosition = FormStartPosition.Manual;

            // For example, a 1920-pixel-wide working area and a 402-pixel-wide form give x = 1920
            // - 402 - 15 = 1503.
            x = Screen.PrimaryScreen.WorkingArea.Width - Width - 15;
            y = 100;
            Location = new Point(x, y);
            Name = "alertUnico";

            // Any value not listed keeps the dark red set in the designer.
            switch (corAlerta)
            {
                case CorAlerta.Verde:
                    lblTituloAlerta.BackColor = System.Drawing.Color.SeaGreen;
                    lblClose.BackColor = System.Drawing.Color.SeaGreen;
                    btnVerPedido.ForeColor = System.Drawing.Color.SeaGreen;
                    break;
                case CorAlerta.Vermelho:
                    lblTituloAlerta.BackColor = System.Drawing.Color.DarkRed;
                    lblClose.BackColor = System.Drawing.Color.DarkRed;
                    btnVerPedido.ForeColor = System.Drawing.Color.DarkRed;
                    break;
                case CorAlerta.Azul:
                    lblTituloAlerta.BackColor = System.Drawing.Color.RoyalBlue;
                    lblClose.BackColor = System.Drawing.Color.RoyalBlue;
                    btnVerPedido.ForeColor = System.Drawing.Color.RoyalBlue;
                    break;
                case CorAlerta.Laranja:
                    lblTituloAlerta.BackColor = System.Drawing.Color.DarkOrange;
                    lblClose.BackColor = System.Drawing.Color.DarkOrange;
                    btnVerPedido.ForeColor = System.Drawing.Color.DarkOrange;
                    break;
                default:
                    break;
            }

            lblTituloAlerta.Text = pedidoEmAtraso.Titulo;
            lblMensagemAlerta.Text = pedidoEmAtraso.Mensagem;
            // The order id is kept on the button so the click handler can open that order.
            btnVerPedido.Tag = pedidoEmAtraso.IdPedido;

            lblTituloAlerta.Focus();
            Show();

            // With a 1 ms interval, fading in from 0 at 0.1 per tick takes about 10 ticks.
            action = EnumAction.start;
            timerAlerta.Interval = 1;
            timerAlerta.Start();

        }

        private void lblClose_Click(object sender, EventArgs e)
        {
            // Switching to close from any state starts the fade-out on the next tick, which cuts
            // the 90-second wait short.
            timerAlerta.Interval = 1;
            action = EnumAction.close;
        }

        private void btnVerPedido_Click(object sender, EventArgs e)
        {
            if (sender is Button button)
            {
                Invoke(new MethodInvoker(delegate ()
                {
                    // Every alert popup drops TopMost so the modal detail dialog is not hidden
                    // behind them, and they are raised again after it closes.
                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm is frmAlertaPedidosAtrasados)
                        {
                            frm.TopMost = false;
                        }
                    }

                    // The id stored in the Tag by ShowAlerta is converted to int here.
                    using (frmDetalhePedido detalhePedido = new frmDetalhePedido(Convert.ToInt32(button.Tag))
                    {
                        TopMost = true
                    })
                    {
                        detalhePedido.ShowDialog();
                    }

                    Close();

                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm is frmAlertaPedidosAtrasados)
                        {
                            frm.TopMost = true;
                        }
                    }
                }));
            }
        }

        private void timerAlerta_Tick(object sender, EventArgs e)
        {
            switch (action)
            {
                case EnumAction.wait:
                    // The wait step runs once: it sets a 90-second delay and queues close, so the
                    // fade-out begins on the following tick.
                    timerAlerta.Interval = 90000;
                    action = EnumAction.close;
                    break;
                case EnumAction.start:
                    timerAlerta.Interval = 1;
                    Opacity += 0.1;

                    if (x < Location.X)
                    {
                        Left--;
                    }
                    else if (Opacity == 1)
                    {
                        action = EnumAction.wait;
                    }
                    break;
                case EnumAction.close:
                    timerAlerta.Interval = 1;
                    // Each tick removes 0.1 opacity and moves 3 pixels left, so about 10 ticks
                    // fade the form out while sliding it roughly 30 pixels.
                    Opacity -= 0.1;

                    Left -= 3;
                    if (Opacity == 0)
                    {
                        this.Close();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
