/*
 * Builds one product from a split CSV row. Each field is read from the column whose zero-based
 * index Config holds as text, and TratarBoleano turns cell text into flags.
 */
using System;

namespace EntitiesViewModel.Entities
{
   public class ProdutoCSVModel
   {
      public int? IdProduto { get; set; }
      public string Categoria { get; set; }
      public string Nome { get; set; }
      public string Descricao { get; set; }
      public decimal? Valor { get; set; }
      public bool Promocao { get; set; }
      public string CodigoBarras { get; set; }
      public bool Ativo { get; set; }
      int index;
      /// <summary>
      /// A null row leaves every property at its default. With a row present, an index past its end
      /// throws IndexOutOfRangeException. A Config entry that is not an integer means the column is
      /// absent: Descricao becomes empty, Promocao false and Ativo true, while Categoria, Nome and
      /// CodigoBarras stay null.
      /// </summary>
      public ProdutoCSVModel(string[] linha, Config config)
      {
         if (linha != null)
         {

            if (int.TryParse(config.Categoria, out index))
               Categoria = linha[index]?.ToUpper();

            index = 0;

            if (int.TryParse(config.Nome, out index))
               Nome = linha[index]?.ToUpper();

            index = 0;
            if (int.TryParse(config.Descricao, out index))
               Descricao = linha[index]?.ToUpper();
            else
               Descricao = string.Empty;

            index = 0;
            if (int.TryParse(config.Promocao, out index))
               Promocao = TratarBoleano(linha[index]);
            else
               Promocao = false;

            index = 0;
            if (int.TryParse(config.CodigoBarras, out index))
               CodigoBarras = linha[index];

            index = 0;
            if (int.TryParse(config.Ativo, out index))
               Ativo = TratarBoleano(linha[index]);
            else
               Ativo = true;

            index = 0;
            int idProduto = 0;
            // IdProduto and Valor are set only when both the index and the cell parse.
            // decimal.TryParse follows the current culture, so "12,50" and "12.50" read
            // differently from one locale to another.
            if (int.TryParse(config.IdProduto, out index) && int.TryParse(linha[index], out idProduto))
               IdProduto = idProduto;

            index = 0;
            decimal valor = 0;
            if (int.TryParse(config.Valor, out index) && decimal.TryParse(linha[index], out valor))
               Valor = valor;
         }
      }

      /// <summary>
      /// Null or empty counts as true. Otherwise "true" or "False" in any case parse as bool,
      /// integers are true when nonzero ("0" is false), and any other text is true only if it is
      /// exactly "T", so "t" gives false.
      /// </summary>
      private bool TratarBoleano(string dado)
      {
         if (string.IsNullOrEmpty(dado))
            return true;

         bool booleano = false;

         if (bool.TryParse(dado, out booleano))
            return booleano;
         
         int inteiro = 0;

         if (int.TryParse(dado, out inteiro))
            return inteiro != 0;

         return dado.Equals("T");
      }
   }
}
