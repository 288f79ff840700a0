/*
 * Data holder with an integer id, three text fields including a key, and three boolean flags; it
 * has no behavior.
 */
namespace EntitiesViewModel.Entities
{
   public class ComandaClienteViewModel
   {
      public int IdComandaCliente { get; set; }
      public string Cliente { get; set; }
      public string Descricao { get; set; }
      public string ChaveCliente { get; set; }
      public bool Ativo { get; set; }
      public bool PermiteUsoDelivery { get; set; }
      public bool PermiteUsoMesa { get; set; }
   }
}
