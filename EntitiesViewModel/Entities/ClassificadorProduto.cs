/*
 * Four properties, integer ids and size plus text, with no behavior of their own.
 */
namespace EntitiesViewModel.Entities
{
   public class ClassificadorProduto
   {
      public int IdClassificadorProduto { get; set; }
      public int Tamanho { get; set; }

      public string Descricao { get; set; }
      public int IdWeb { get; set; }
   }
}
