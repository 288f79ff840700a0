/*
 * Reasons with implicit values 0 to 6. Each member's Description attribute holds its display text
 * with spaces in place of underscores; the accented letters in the member names are valid C#
 * identifiers.
 */
using System.ComponentModel;

namespace EntitiesViewModel.Enums
{
   public enum EnumCancelamentoPedido
   {
      [Description("ITEM INDISPONÍVEL NO ESTOQUE")]
      ITEM_INDISPONÍVEL_NO_ESTOQUE,
      [Description("FALTA DE ENTREGADOR")]
      FALTA_DE_ENTREGADOR,
      [Description("NÃO FOI POSSÍVEL CONTATO COM CLIENTE")]
      NÃO_FOI_POSSÍVEL_CONTATO_COM_CLIENTE,
      [Description("DIFICULDADES INTERNAS")]
      DIFICULDADES_INTERNAS,
      [Description("CANCELAMENTO SOLICITADO PELO CLIENTE")]
      CANCELAMENTO_SOLICITADO_PELO_CLIENTE,
      [Description("INFELIZMENTE NÃO ATENDEMOS NESSA ÁREA DE ENTREGA")]
      INFELIZMENTE_NÃO_ATENDEMOS_NESSA_ÁREA_DE_ENTREGA,
      [Description("OUTROS")]
      OUTROS
   }
}
