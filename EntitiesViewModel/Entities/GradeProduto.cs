/*
 * Two linked classes: a GradeProduto owns a list of GradeIngrediente, and each GradeIngrediente
 * can point back to a grid through its GradeProduto property. Quantity limits sit at both levels:
 * minimum, maximum and free counts for the grid, and bounds, free count and increment for each
 * ingredient.
 */
using System;
using System.Collections.Generic;

namespace EntitiesViewModel.Entities
{
   public class GradeProduto
   {
      public long IdGradeProduto { get; set; }
      public long IdGradeIngrediente { get; set; }
      public String Nome { get; set; }
      public String DescricaoSite { get; set; }
      public String DescImpressao { get; set; }
      public String Observacao { get; set; }
      public bool ExibirIngredienteUnico { get; set; }
      public long QtdeMaximaIngredientes { get; set; }
      public long QtdeMinimaIngredientes { get; set; }
      public long QtdeMaximaGratuita { get; set; }
      public long IdGradePreco { get; set; }
      /// <summary>
      /// nameof keeps the JSON name equal to the property name, even after a rename.
      /// </summary>
      [Newtonsoft.Json.JsonProperty(nameof(Ingredientes))]
      public IList<GradeIngrediente> Ingredientes { get; set; }

   }

   public class GradeIngrediente
   {
      public long IdIngredienteGrade { get; set; }
      public string Descricao { get; set; }
      public string Observacao { get; set; }
      public long IdGradeIngredienteItem { get; set; }
      public long IdGradeIngredienteItemValor { get; set; }
      public long QtdeDefaultProduto { get; set; }
      public decimal Valor { get; set; }
      public long Quantidade { get; set; }
      public long QtdeMin { get; set; }
      public long QtdeMax { get; set; }
      public long QtdeMaxGrat { get; set; }
      public long QtdeIncremento { get; set; }
      public long IdProduto { get; set; }
      public bool Selecionado { get; set; }
      public long IdGradeIngrediente { get; set; }
      /// <summary>
      /// In JSON this back-reference is named "GradeIngredienteModel". If it points to the grid
      /// whose list holds this ingredient, Json.NET's default settings stop with a self-referencing
      /// loop error.
      /// </summary>
      [Newtonsoft.Json.JsonProperty("GradeIngredienteModel")]
      public GradeProduto GradeProduto { get; set; }
   }
}
