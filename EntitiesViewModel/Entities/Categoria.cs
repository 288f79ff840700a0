/*
 * Plain data holder: ids, descriptive text, a nullable ordering value, flags, and a product
 * collection that has no access modifier and so is private.
 */
using System.Collections.Generic;

namespace EntitiesViewModel.Entities
{
   public class Categoria
   {
      public long IdCategoria { get; set; }
      public string Descricao { get; set; }
      public bool Ativo { get; set; }
      public long IdEmpresa { get; set; }
      IEnumerable<Produto> Produtos { get; set; }
      public int? OrdemExibicao { get; set; }
      public bool ExibirAberto { get; set; }
      public long? IdIntegracaoLocal { get; set; }
      public string NomeCategoriaAmigavel { get; set; }
   }
}
