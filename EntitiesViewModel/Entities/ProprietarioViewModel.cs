/*
 * Data holder with an integer owner code, email, password and name.
 */
using System;

namespace EntitiesViewModel.Entities
{
   public class ProprietarioViewModel
   {
      public int CodProprietario { get; set; }
      public String Email { get; set; }
      public String Password { get; set; }
      public String Nome { get; set; }
   }
}
