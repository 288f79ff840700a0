/*
 * Holds one labelled receipt amount together with its currency-formatted text.
 */
namespace LocalPrint.Models
{
    public class PagamentoViewModel
    {
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public string ValorMonetario { get; set; }
    }
}
