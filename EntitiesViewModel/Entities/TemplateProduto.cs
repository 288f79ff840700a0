/*
 * Data holder pairing a template code with its description.
 */
namespace EntitiesViewModel.Entities
{
   public class TemplateProduto
   {
      public int CodTemplateProduto { get; set; }
      public string Descricao { get; set; }
   }
}
