/*
 * A product can point to a parent through IdPai and Pai, list its children in ProdutoFilhos, and
 * belong to a Categoria by IdCategoria. Several related fields are typed as object, so their shape
 * depends on whatever the caller or deserializer stores there.
 */
using System;
using System.Collections.Generic;

namespace EntitiesViewModel.Entities
{
   public class Produto
   {
      public long IdProduto { get; set; }
      public String Nome { get; set; }
      public String Descricao { get; set; }
      public String DescricaoCompleta { get; set; }
      public long? IdPai { get; set; }
      public Produto Pai { get; set; }
      public int? QtdeMaxima { get; set; }
      public bool EmDestaque { get; set; }
      public bool Ativo { get; set; }
      public decimal Valor { get; set; }
      public bool Promocao { get; set; }
      public decimal? ValorPromocional { get; set; }
      public int? OrdemDestaque { get; set; }
      public bool NaoUsarCarrossel { get; set; }
      public bool NaoUsarFotoFilho { get; set; }
      public int? QtdeMaximaIngredientes { get; set; }
      public bool Seg { get; set; }
      public bool Ter { get; set; }
      public bool Qua { get; set; }
      public bool Qui { get; set; }
      public bool Sex { get; set; }
      public bool Sab { get; set; }
      public bool Dom { get; set; }
      public Object Caminho { get; set; }
      public Object CodBarras { get; set; }
      public Int32? CodCaracteristica { get; set; }
      public Object Caracteristica { get; set; }
      public long CodTemplateProduto { get; set; }
      public int? IdClassificadorProduto { get; set; }
      public Object TemplateProduto { get; set; }
      public object IdTipoIngrediente { get; set; }
      public object TipoIngrediente { get; set; }
      public long IdCategoria { get; set; }
      public Categoria Categoria { get; set; }
      public int? IdStatusProduto { get; set; }
      public IEnumerable<Produto> ProdutoFilhos { get; set; }
      /// <summary>
      /// When Pai is loaded this gives "Pizza - Grande" (parent name, dash, own name); otherwise
      /// just Nome. It reads Pai and not IdPai, so an IdPai with a null Pai still yields Nome.
      /// JsonIgnore keeps this derived text out of JSON.
      /// </summary>
      [Newtonsoft.Json.JsonIgnore]
      public string NomePaiFilho
      {
         get
         {
            if (Pai != null)
               return $"{Pai.Nome} - {Nome}";
            else
               return Nome;
         }
      }
   }
}
