/*
 * Builds a fixed list of four rules in memory, each a CodCaracteristica code with a description,
 * with no API call. Each call returns new objects, so callers may change them freely. Code that
 * matches rules by code depends on these exact numbers, which are not sequential.
 */
using EntitiesViewModel.Entities;
using System.Collections.Generic;

namespace ControladorLocal.Regra
{
    public class ControladorRegra
    {
        public static IEnumerable<EntitiesViewModel.Entities.Regra> ListarRegras()
        {
            return new List<EntitiesViewModel.Entities.Regra> { 
                new EntitiesViewModel.Entities.Regra
                {
                    CodCaracteristica = 160,
                    Descricao = "Pizza 1 sabor"
                },
                new EntitiesViewModel.Entities.Regra
                {
                    CodCaracteristica = 50,
                    Descricao = "Pizza 2 sabores"
                },
                new EntitiesViewModel.Entities.Regra
                {
                    CodCaracteristica = 170,
                    Descricao = "Pizza 3 sabores"
                },
                new EntitiesViewModel.Entities.Regra
                {
                    CodCaracteristica = 100,
                    Descricao = "Pizza 4 sabores"
                } };
        }
    }
}
