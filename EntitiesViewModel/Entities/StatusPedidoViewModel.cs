/*
 * Data holder pairing a status id with its description.
 */
namespace EntitiesViewModel.Entities
{
   public class StatusPedidoViewModel
   {
      public int IdStatusPedido { get; set; }
      public string Descricao { get; set; }
   }
}
