/*
 * Builds a fixed list of five product templates in memory, with no API call, and returns new
 * objects on each call. The codes are 1, 2, 3, 6 and 7, so lookups must not assume a contiguous
 * range.
 */
using System.Collections.Generic;

namespace ControladorLocal.TemplateProduto
{
    public class ControladorTemplateProduto
    {
        public static IEnumerable<EntitiesViewModel.Entities.TemplateProduto> ListarTemplatesProduto()
        {
            return new List<EntitiesViewModel.Entities.TemplateProduto>
            {
                new EntitiesViewModel.Entities.TemplateProduto
                {
                    // Code 1 is the pizza template. Each code pairs with its description exactly
                    // as listed.
                    CodTemplateProduto = 1,
                    Descricao = "Pizza"
                },
                new EntitiesViewModel.Entities.TemplateProduto
                {
                    CodTemplateProduto = 2,
                    Descricao = "Produto com filhos"
                },
                new EntitiesViewModel.Entities.TemplateProduto
                {
                    CodTemplateProduto = 3,
                    Descricao = "Produto sem filhos"
                },
                new EntitiesViewModel.Entities.TemplateProduto
                {
                    CodTemplateProduto = 6,
                    Descricao = "Bebida Simples"
                },
                new EntitiesViewModel.Entities.TemplateProduto
                {
                    CodTemplateProduto = 7,
                    Descricao = "Produto final do pedido"
                }
            };
        }
    }
}
