/*
 * Data holder with an integer id, email, password and name.
 */
using System;

namespace EntitiesViewModel.Entities
{
   public class RepresentanteViewModel
   {
      public int IdRepresentante { get; set; }
      public String Email { get; set; }
      public String Password { get; set; }
      public String Nome { get; set; }
   }
}
