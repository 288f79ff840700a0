/*
 * Data holder for identity, contact and registration fields; IdEmpresa and DataNascimento are
 * nullable and may be absent, while DataCadastro is never null.
 */
using System;

namespace EntitiesViewModel.Entities
{
   public class ClienteViewModel
   {
      public int IdCliente { get; set; }
      public String Nome { get; set; }
      public String SobreNome { get; set; }
      public Nullable<int> IdEmpresa { get; set; }
      public string Telefone { get; set; }
      public DateTime DataCadastro { get; set; }
      public String UrlFoto { get; set; }
      public String InfoCadastro { get; set; }
      public DateTime? DataNascimento { get; set; }
      public String Email { get; set; }
      public String NomeSobrenome { get; set; }
   }
}
