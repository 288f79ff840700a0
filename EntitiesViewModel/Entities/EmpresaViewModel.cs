/*
 * Company data holder; DeliveryAberto and FechamentoEmergencia are strings here, while
 * ConfiguracaoViewModel has FechamentoEmergencia as a bool, so moving values between them needs a
 * conversion.
 */
using System;

namespace EntitiesViewModel.Entities
{
   public class EmpresaViewModel
   {
      public int IdEmpresa { get; set; }
      public string Nome { get; set; }
      public string Telefone1 { get; set; }
      public string Telefone2 { get; set; }
      public string Telefone3 { get; set; }
      public string Email { get; set; }
      public string Url { get; set; }
      public string Endereco { get; set; }
      public int CodProprietario { get; set; }
      public String DeliveryAberto { get; set; }
      public String FechamentoEmergencia { get; set; }
      public bool ClientePraca { get; set; }
      public bool PagamentoOnlineAtivo { get; set; }
   }
}
