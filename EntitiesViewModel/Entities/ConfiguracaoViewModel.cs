/*
 * Settings tied to an IdEmpresa: activation flags from three sources, emergency-closing and sound
 * flags, a decimal minimum order value, delivery time as free text, auto-open, and minutes to
 * prolong closing.
 */
using System;

namespace EntitiesViewModel.Entities
{
   public class ConfiguracaoViewModel
   {
      public int IdConfiguracao { get; set; }
      public string Descricao { get; set; }
      public DateTime DataCheckAtivo { get; set; }
      public bool Ativado { get; set; }
      public bool AtivadoPelaWeb { get; set; }
      public bool AtivadoPeloSistemaLocalApp { get; set; }
      public bool FechamentoEmergencia { get; set; }
      public bool AlertaSonoro { get; set; }
      public decimal ValorMinimoPedido { get; set; }
      public string TempoMedioEntrega { get; set; }
      public int IdEmpresa { get; set; }
      public bool AbrirAutomatico { get; set; }
      public int ProlongarFechamentoEmMinutos { get; set; }
   }
}
