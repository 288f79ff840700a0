/*
 * Both enums start at 1, so 0, the default, names no member.
 */
namespace EntitiesViewModel.Enums
{
   public enum EnumTipoCalculo
   {
      PERCENTUAL = 1,
      REAL = 2
   }
   public enum EnumRegraMatematica
   {
      SOMA =1,
      SUBTRACAO=2
   }
}
