/*
 * Keeps CSV import settings as strings; ProdutoCSVModel parses each column property as a
 * zero-based index into a row, and ObterEncoding picks the encoding for reading text.
 */
using System.Text;

namespace EntitiesViewModel.Entities
{
   public class Config
   {
      public string EncodingString { get; set; }
      public string PularQtdLinhas { get; set; }
      public string Categoria { get; set; }
      public string IdProduto { get; set; }
      public string Nome { get; set; }
      public string Descricao { get; set; }
      public string Valor { get; set; }
      public string Promocao { get; set; }
      public string CodigoBarras { get; set; }
      public string Ativo { get; set; }

      /// <summary>
      /// Numeric text is taken as a code page, so "65001" gives UTF-8; other non-empty text is an
      /// encoding name, and null or empty falls back to "Windows-1252". GetEncoding throws for an
      /// unknown name or number.
      /// </summary>
      public Encoding ObterEncoding()
      {
         int resultado = 0;

         Encoding encoding = null;

         if (int.TryParse(EncodingString, out resultado))
         {
            encoding = Encoding.GetEncoding(resultado);
         }
         else
         {
            encoding = Encoding.GetEncoding(string.IsNullOrEmpty(EncodingString) ? "Windows-1252" : EncodingString);
         }


         return encoding;
      }
   }
}
