/*
 * Order-line data holder; ObterDetalhesPedido turns the product name and three ingredient lists
 * into a plain-text block with upper-case headings.
 */
using System;
using System.Linq;
using System.Text;

namespace EntitiesViewModel.Entities
{
   public class ItemPedidoViewModel
   {
      public int IdItemPedido { get; set; }
      public string NomeProduto { get; set; }
      public decimal Valor { get; set; }
      public int Qtde { get; set; }
      public int QtdeDeSabores { get; set; }
      public string Obs { get; set; }
      public string ListIngredientesRetirados { get; set; }
      public string ListIngredientesAdicionais { get; set; }
      public string ListIngredientesUnicos { get; set; }
      public int IdPedido { get; set; }
      public int IdProduto { get; set; }
      public decimal ValorItem { get; set; }

      public string ObterDetalhesPedido()
      {
         StringBuilder sb = new StringBuilder();

         sb.AppendLine("PRODUTO:");
         sb.Append($" • {NomeProduto.Replace("<br>", Environment.NewLine)}");
         sb.AppendLine();

         if (!string.IsNullOrEmpty(ListIngredientesAdicionais))
         {
            sb.AppendLine("INGREDIENTES ADICIONADOS:");
            sb.Append(ListIngredientesAdicionais.Replace("<br>", Environment.NewLine).Replace("@@", Environment.NewLine));
            sb.AppendLine();
         }

         if (!string.IsNullOrEmpty(ListIngredientesRetirados))
         {
            sb.AppendLine("INGREDIENTES RETIRADOS:");
            sb.Append(ListIngredientesRetirados.Replace("<br>", Environment.NewLine).Replace("@@", Environment.NewLine));
            sb.AppendLine();
         }

         if (!string.IsNullOrEmpty(ListIngredientesUnicos))
         {
            sb.AppendLine("INGREDIENTES ÚNICOS:");
            sb.Append(ListIngredientesUnicos.Replace("<br>", Environment.NewLine).Replace("@@", Environment.NewLine));
            sb.AppendLine();
         }

         return sb.ToString();
      }
   }
}
