/*
 * Wraps a single int in an object under a lower-case property name.
 */
namespace EntitiesViewModel
{
   public class TipoInteiro
   {
      public int inteiro { get; set; }
   }
}
