/*
 * Data holder pairing an integer code with a description.
 */
namespace EntitiesViewModel.Entities
{
   public class Regra
   {
      public int CodCaracteristica { get; set; }
      public string Descricao { get; set; }
   }
}
