/*
 * Order data holder with stored customer, address, payment, totals and item fields, plus read-only
 * properties derived from them on every read, with nothing cached. The time values come from
 * DataPedido and TempoParaEntregaEmMinutos, and two switches map IdStatusPedido to an action label
 * and a sort rank.
 */
using System;
using System.Collections.Generic;

namespace EntitiesViewModel.Entities
{
   public class PedidoViewModel
   {
      public int IdPedido { get; set; }
      public DateTime DataPedido { get; set; }
      public string Obs { get; set; }
      public Decimal? Troco { get; set; }
      public decimal TaxaEntrega { get; set; }
      public decimal Desconto { get; set; }
      public decimal ValorPrePago { get; set; }
      public string NomeFormaPagamento { get; set; }
      public string ObsLogPedido { get; set; }
      public int? IdCupom { get; set; }
      public string InfoDispositivo { get; set; }
      public int IdStatusPagamento { get; set; }
      public int IdStatusPedido { get; set; }
      public int IdCliente { get; set; }
      public int IdEndereco { get; set; }
      public int IdEmpresa { get; set; }
      public string NomeEmpresa { get; set; }
      public decimal ValorTotalPedido { get; set; }
      public decimal? ValorTrocoPedido { get; set; }
      public decimal ValorItensPedido { get; set; }
      public string NomeStatusPagamento { get; set; }
      public string NomeStatusPedido { get; set; }
      public string NomeCliente { get; set; }
      public string Rua { get; set; }
      public string Numero { get; set; }
      public string Bairro { get; set; }
      public string Cidade { get; set; }
      public string Uf { get; set; }
      public string Cep { get; set; }
      public string Telefone { get; set; }
      public string Complemento { get; set; }
      public string PontoDeReferencia { get; set; }
      public bool RetirarPedido { get; set; }
      public List<ItemPedidoViewModel> ItensPedidoViewModel { get; set; }
      public string Cpfcnpj { get; set; }
      public bool EnviarNota { get; set; }
      public long TotalPedidosRealizados { get; set; }
      public int? TempoParaEntregaEmMinutos { get; set; }
      public DateTime? DataAgendamentoPedido { get; set; }
      public string HoraAgendamentoPedido { get; set; }

      /// <summary>
      /// Gives "Name (Status)"; a null part becomes empty, e.g. " (Pendente)".
      /// </summary>
      public string NomeStatusFormaPagamento
      {
         get
         {
            return $"{NomeFormaPagamento} ({NomeStatusPagamento})";
         }
      }
      /// <summary>
      /// A scheduled order shows dd/MM/yyyy HH:mm and an unscheduled one only HH:mm; both format
      /// DataPedido, not the scheduled date. In a custom format, '/' becomes the current culture's
      /// date separator.
      /// </summary>
      public string HoraDoPedido
      {
         get
         {
            if (DataAgendamentoPedido != null)
               return DataPedido.ToString("dd/MM/yyyy HH:mm") ?? "";
            return DataPedido.ToString("HH:mm") ?? "";
         }
      }
      /// <summary>
      /// 19:40 plus 45 minutes gives "20:25"; 23:50 plus 20 gives "00:10" with the day change
      /// hidden. With no minutes set it returns "00:00", and TemPrevisao tells that apart from a
      /// real midnight estimate.
      /// </summary>
      public string Previsao
      {
         get
         {
            if (TempoParaEntregaEmMinutos.HasValue)
            {
               return DataPedido.AddMinutes(TempoParaEntregaEmMinutos.Value).ToString("HH:mm") ?? "";
            }
            else
               return "00:00";
         }
      }
      public bool TemPrevisao
      {
         get
         {
            if (TempoParaEntregaEmMinutos.HasValue)
            {
               return true;
            }
            else
               return false;
         }
      }
      /// <summary>
      /// The same sum as Previsao, but as a full DateTime so the date is kept; null when no minutes
      /// are set.
      /// </summary>
      public DateTime? HoraDaEntrega
      {
         get
         {
            if (TempoParaEntregaEmMinutos.HasValue)
            {
               return DataPedido.AddMinutes(TempoParaEntregaEmMinutos.Value);
            }

            return null;
         }
      }
      /// <summary>
      /// Ids 1 and 5 give "Aprovar"; 2 gives "Pronto" when RetirarPedido is true, else "Despachar";
      /// 3 and 12 give "Concluir"; 13 gives "Iniciar". Any other id, 4 included, gives an empty
      /// string.
      /// </summary>
      public string AlterarStatus
      {
         get
         {
            switch (IdStatusPedido)
            {
               case 1:
               case 5:
                  return ("Aprovar");
               case 2:
                  if (RetirarPedido)
                  { return ("Pronto"); }
                  else
                  { return ("Despachar"); }
               case 3:
                  return ("Concluir");
               case 12:
                  return ("Concluir");
               case 13:
                  return ("Iniciar");
               default:
                  return string.Empty;
            };
         }
      }
      /// <summary>
      /// Ranks 1 to 7 cover the known ids; any other id gets 8, so it sorts last in ascending
      /// order.
      /// </summary>
      public int OrdemExibicao
      {
         get
         {
            switch (IdStatusPedido)
            {
               case 1:
                  return 1;//Pedido já enviado
               case 5:
                  return 2;//Mesa Pedido Nova
               case 2:
                  return 3;//Despachado
               case 3:
                  return 4;//Concluído
               case 12:
                  return 5;//Despachado Aberto mesa
               case 13:
                  return 6;//Iniciado
               case 4:
                  return 7;//Cancelado
               default:
                  return 8;
            }
         }
      }
   }
}
