/*
 * Holds one order item's data for a printed receipt and assembles its added, removed and single
 * ingredients and its note into one report string. Each of the three ingredient lists passes
 * through UtilPrint.removerBRInicioFim before it is appended under its header.
 */
namespace LocalPrint.Models
{
    public class ItemCupomViewModel
    {
        public int IdItemPedido { get; set; }
        public string NomeProduto { get; set; }
        public decimal Valor { get; set; }
        public int Qtde { get; set; }
        public int QtdeDeSabores { get; set; }
        public string Obs { get; set; }

        public string ListIngredientesRetirados { get; set; }

        public string ListIngredientesAdicionais { get; set; }

        public string ListIngredientesUnicos { get; set; }
        public int IdPedido { get; set; }

        public int IdProduto { get; set; }

        public decimal ValorItem { get; set; }


        /// <summary>
        /// Builds the sections in a fixed order: additions, removals, single ingredients, then the
        /// note. Null or empty fields are skipped. A "\n" goes before a section only when text
        /// already exists, so the result never starts with a blank line. Example: with only
        /// Adicionais and Obs set, the result is " #ADICIONAIS \n" plus the processed list, then
        /// "\n#OBS: \n" plus the note. Returns "" when all four fields are empty.
        /// </summary>
        public string ListaAdicionaisReport
        {
            get
            {
                string ListaIngredientesReport = "";


                if (!string.IsNullOrEmpty(this.ListIngredientesAdicionais))
                {
                    ListaIngredientesReport = ListaIngredientesReport + " #ADICIONAIS \n" + UtilPrint.removerBRInicioFim(this.ListIngredientesAdicionais);
                }

                if (!string.IsNullOrEmpty(this.ListIngredientesRetirados))
                {
                    if (!string.IsNullOrEmpty(ListaIngredientesReport))          
                        ListaIngredientesReport = ListaIngredientesReport + "\n";
                    
                    ListaIngredientesReport = ListaIngredientesReport + " #RETIRADOS \n" + UtilPrint.removerBRInicioFim(this.ListIngredientesRetirados);
                }

                if (!string.IsNullOrEmpty(this.ListIngredientesUnicos))
                {
                    if (!string.IsNullOrEmpty(ListaIngredientesReport))
                        ListaIngredientesReport = ListaIngredientesReport + "\n";

                    ListaIngredientesReport = ListaIngredientesReport  + " #ÚNICOS \n" + UtilPrint.removerBRInicioFim(this.ListIngredientesUnicos);
                }


                if (!string.IsNullOrEmpty(this.Obs))
                {
                    if (!string.IsNullOrEmpty(ListaIngredientesReport))
                        ListaIngredientesReport = ListaIngredientesReport + "\n";

                    // Unlike the other headers, the note header has no leading space, and the note
                    // text is appended without processing.
                    ListaIngredientesReport = ListaIngredientesReport + "#OBS: \n" + this.Obs;
                }

                return ListaIngredientesReport;
            }
         
        }
    }
}
