using ControladorLocal;
using ControladorLocal.Empresa;
using EntitiesViewModel.Entities;
using LocalSyviNex.Classes;
using LocalSyviNex.Programa;
using System;
using System.Linq;
using System.Windows.Forms;

namespace LocalSyviNex
{
    internal static class Program
    {
        /// <summary>
        /// Reads the credentials file, signs in, takes the owner's company, imports the printer of
        /// the first boot and opens the order list.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ObjXmlEmpresa credenciais = LerXml.LerArquivoXml();
            ProprietarioViewModel proprietario = ControleDeAcesso.Logar(credenciais.Login, credenciais.Senha, Application.ProductVersion);
            if (proprietario == null)
            {
                Util.Informar("Usuário ou senha inválidos.");
                return;
            }

            Util.Empresa = ControladorEmpresa.BuscarEmpresa(proprietario.CodProprietario).First();
            BootDoSistema.LerArquivoXmlCadastrarBanco();
            Application.Run(new frmPrincipal());
        }
    }
}
