using EntitiesViewModel.Entities;
using System;
using System.Drawing;
using System.Media;
using System.Threading;
using System.Windows.Forms;

namespace LocalSyviNex
{
    /// <summary>
    /// Program-wide helper: the signed-in company, where the credentials file lives, and the
    /// messages and effects that the screens share.
    /// </summary>
    public static class Util
    {
        public static EmpresaViewModel Empresa { get; set; }

        /// <summary>
        /// Name of the credentials file (elements Login and Senha) that LerXml reads.
        /// </summary>
        public const string ArquivoCredenciais = "credenciais.xml";

        /// <summary>
        /// The credentials file lives beside the program.
        /// </summary>
        public static string ObterCaminhoArquivoXml() => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Highlights each input control of the form, nested ones included, while it has the focus.
        /// </summary>
        public static void AplicarEfeitoCorCampos(Control controle)
        {
            foreach (Control campo in controle.Controls)
            {
                if (campo is TextBoxBase || campo is ComboBox || campo is NumericUpDown)
                {
                    campo.Enter += (s, e) => ((Control)s).BackColor = Color.LightYellow;
                    campo.Leave += (s, e) => ((Control)s).BackColor = SystemColors.Window;
                }
                AplicarEfeitoCorCampos(campo);
            }
        }

        public static void Informar(string mensagem)
        {
            MessageBox.Show(mensagem, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static bool MensagemConfirmacaoSimNao(string mensagem)
        {
            return MessageBox.Show(mensagem, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static bool MensagemConfirmacaoNormal(string mensagem)
        {
            return MessageBox.Show(mensagem, "Confirmação", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// An accepted schedule (status 13) whose day has not come yet goes to preparation only when
        /// the user confirms; any other order may change.
        /// </summary>
        public static bool PodeAlterarPedidoAgendadoParaEmPreparo(PedidoViewModel pedido)
        {
            if (pedido.IdStatusPedido == 13 && pedido.DataAgendamentoPedido?.Date > DateTime.Today)
            {
                return MensagemConfirmacaoSimNao($"Este pedido está agendado para {pedido.DataAgendamentoPedido:dd/MM/yyyy}. Deseja iniciar o preparo agora?");
            }
            return true;
        }

        public static void EmitirAlertaSonoroSuave(int vezes)
        {
            for (int i = 0; i < vezes; i++)
            {
                if (i > 0)
                {
                    Thread.Sleep(400);
                }
                SystemSounds.Asterisk.Play();
            }
        }
    }
}
