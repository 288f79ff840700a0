/*
 * Drives the product edit view. SalvarProduto reads the view's Produto, asks the view to validate
 * it, saves it through the local controller and answers back through the view. The other methods
 * fetch rules, product templates, classifiers and a company's categories for the form, the last
 * two as awaited API calls.
 */
using EntitiesViewModel.Entities;
using LocalSyviNex.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LocalSyviNex.Presenter
{
    public class PresenterProduto
    {
        IProduto _view;

        public PresenterProduto(IProduto view) { _view = view; }
        /// <summary>
        /// Saves only after the view validates its data; success or failure is reported through
        /// Sucesso or Erro on the view, and returned.
        /// </summary>
        public bool SalvarProduto()
        {
            if (_view.ValidarDados())
            {
                // A product with a positive IdProduto has its Pai cleared before saving. A product
                // with id 0 or less keeps its parent.
                if (_view.Produto.IdProduto > 0)
                    _view.Produto.Pai = null;

                if (ControladorLocal.Produto.ControladorProduto.SalvarDados(_view.Produto))
                {
                    _view.Sucesso();
                    return true;
                }
                else
                {
                    _view.Erro();
                }
            }

            // Failed validation also lands here without calling Sucesso or Erro, so the view's own
            // validation must show any message.
            return false;
        }
        public IEnumerable<Regra> ListarRegras() => ControladorLocal.Regra.ControladorRegra.ListarRegras();
        public IEnumerable<TemplateProduto> ListarTemplatesProduto() => ControladorLocal.TemplateProduto.ControladorTemplateProduto.ListarTemplatesProduto();
        /// <summary>
        /// Unlike the .Result calls in the list presenters, these two await the controller's API
        /// tasks instead of blocking the caller.
        /// </summary>
        public async Task<IEnumerable<ClassificadorProduto>> ListarClassificadoresAsync() => await ControladorLocal.ClassificadorProduto.ControladorClassificadorProduto.ListarClassificadoresProdutoAPI();
        public async Task<IEnumerable<Categoria>> ListarCategoriasAsync(int idEmpresa) => await ControladorLocal.Categoria.ControladorCategoria.ListarCategoriasAPI(idEmpresa);
    }
}
