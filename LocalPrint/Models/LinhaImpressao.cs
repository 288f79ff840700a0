/*
 * Describes one line of printed text with its font size, bold flag, spacing and an optional
 * System.Drawing StringFormat. The constructors fill in defaults of size 10.0, not bold and top
 * spacing 6.
 */
using System.Drawing;
namespace LocalPrint.Models
{
    public class LinhaImpressao
    {
        /// <summary>
        /// No constructor sets EspacamentoEsquerdo, so it stays 0 unless assigned. stringFormat
        /// stays null unless the four-argument constructor is used.
        /// </summary>
        public LinhaImpressao()
        {
            this.TamanhoFonte = 10.0;
            this.Negrito = false;
            this.Texto = "";
            this.EspacamentoTopo = 6;
        }
        public LinhaImpressao(string texto)
        {
            this.TamanhoFonte = 10.0;
            this.Negrito = false;
            this.Texto = texto;
            this.EspacamentoTopo = 6;
        }
        public LinhaImpressao(string texto , bool negrito , double tamanhoFonte)
        {
            this.TamanhoFonte = tamanhoFonte;
            this.Negrito = negrito;
            this.Texto = texto;
            this.stringFormat = null;
            this.EspacamentoTopo = 6;
        }
        public LinhaImpressao(string texto,bool negrito,double tamanhoFonte,StringFormat sformat)
        {
            this.TamanhoFonte = tamanhoFonte;
            this.Negrito = negrito;
            this.Texto = texto;
            this.stringFormat = sformat;
            this.EspacamentoTopo = 6;
        }
       
        public double TamanhoFonte { get; set; }

        public bool Negrito { get; set; }

        public string Texto { get; set; }

        /// <summary>
        /// Every constructor sets this to 6, and callers can change it afterward through the
        /// setter.
        /// </summary>
        public int EspacamentoTopo { get; set; }

        public int EspacamentoEsquerdo { get; set; }

        public StringFormat stringFormat { get; set; }
    }
}
