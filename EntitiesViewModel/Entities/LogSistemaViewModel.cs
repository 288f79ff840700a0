/*
 * Log entry pairing text and a timestamp with an id and a company name.
 */
using System;

namespace EntitiesViewModel.Entities
{
   public class LogSistemaViewModel
   {
      public int IdLogAberturaFechamento { get; set; }
      public string Log { get; set; }
      public DateTime Data { get; set; }
      public string NomeEmpresa { get; set; }
   }
}
