/*
 * Saves grade-product entries through the local controller and loads a product's grades from its
 * API call. It also copies an ingredient list onto the view's grade products that share that
 * list's ingredient grade id.
 */
using EntitiesViewModel.Entities;
using LocalSyviNex.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace LocalSyviNex.Presenter
{
    public class PresenterListGradeProduto
    {
        IListGradeProduto _view;

        public PresenterListGradeProduto(IListGradeProduto view) { _view = view; }
        public bool SalvarDadosGradeProduto(GradeProduto gradeProduto)
        {
            // A null entry returns false without calling the controller.
            if(gradeProduto != null)
               return ControladorLocal.GradeProduto.ControladorGradeProduto.SalvarDados(gradeProduto);
            return false;
        }
        /// <summary>
        /// .Result blocks the caller until the API task finishes, and an exception from it comes
        /// wrapped in an AggregateException.
        /// </summary>
        public IList<GradeProduto> ObterGradeProduto(Produto produto) => ControladorLocal.GradeProduto.ControladorGradeProduto.ListarGradeProdutosAPI(produto).Result;
        public void AtualizarIngredientesIdenticosNasGradesProduto(IList<GradeIngrediente> list)
        {
            if (list?.Count > 0)
            {
                // Only the first entry's IdGradeIngrediente picks the targets, so an empty list
                // changes nothing.
                var gradeIngrediente = list.First();

                foreach (var item in _view.ListGradeProdutos)
                {
                    // Example: if the list's first entry has IdGradeIngrediente 5, view items with
                    // IdGradeIngrediente 5 get the list and items with 7 keep their own
                    // ingredients.
                    if (item.IdGradeIngrediente == gradeIngrediente.IdGradeIngrediente)
                    {
                        item.Ingredientes = list;
                    }
                }
            }
        }
    }
}
