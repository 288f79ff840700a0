/*
 * Wraps a single bool in an object under a lower-case property name.
 */
namespace EntitiesViewModel
{
   public class TipoBoleano
   {
      public bool boleano { get; set; }
   }
}
