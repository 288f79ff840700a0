/*
 * Alert data for an order and company: title, message, a clicked flag, a Guid key and a CorAlerta
 * color.
 */
using System;

namespace EntitiesViewModel.Entities
{
  public class PedidosEmAtraso
   {
      public int IdPedido { get; set; }
      public int IdEmpresa { get; set; }
      public string Titulo { get; set; }
      public string Mensagem { get; set; }
      public bool Clicado { get; set; }
      public Guid ChaveAlerta { get; set; }
      public CorAlerta CorAlerta { get; set; }
   }
}
