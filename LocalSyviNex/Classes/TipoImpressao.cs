/*
 * Supplies the fixed set of print-type choices, each pairing display text with an integer code, as
 * a new list built on every call.
 */
using System.Collections.Generic;
using System.Linq;

namespace LocalSyviNex.Classes
{
    public class TipoImpressao
    {
        public string Descricao { get; set; }
        public int Value { get; set; }

        public static List<TipoImpressao> PopularItens()
        {
            // Sorting by Value keeps the list in ascending code order whatever order entries are
            // written in; here it gives 1 then 2.
            return new List<TipoImpressao>()
            {
                new TipoImpressao() { Descricao = "Cozinha", Value = 1 },
                new TipoImpressao() { Descricao = "Balcão", Value = 2 }
            }.OrderBy(x => x.Value).ToList();
        }
    }
}
