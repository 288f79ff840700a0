/*
 * Subclass of PrintDocument that carries the lines to print, plus a page number and an offset that
 * start at 0 for tracking progress. It adds no printing logic of its own and only stores these
 * values.
 */
using System.Drawing.Printing;

namespace LocalSyviNex.Classes
{
    public class ImprimirDocumento : PrintDocument
    {
        private string[] texto;

        private int numeroPagina;

        private int offset;

        public string[] Texto
        {
            get
            {
                return texto;
            }
            set
            {
                texto = value;
            }
        }

        public int NumeroPagina
        {
            get
            {
                return numeroPagina;
            }
            set
            {
                numeroPagina = value;
            }
        }

        public int Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }

        /// <summary>
        /// Keeps the caller's array reference, so later changes to that array are seen here.
        /// </summary>
        public ImprimirDocumento(string[] _texto)
        {
            Texto = _texto;
        }
    }
}
