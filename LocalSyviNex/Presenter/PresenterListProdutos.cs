/*
 * Saves products through the local controller and flattens a company's API product list into
 * parents, each followed by its child products. It also finds a parent product by id in the list
 * the view currently holds.
 */
using EntitiesViewModel.Entities;
using LocalSyviNex.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace LocalSyviNex.Presenter
{
    public class PresenterListProdutos
    {
        IListProdutos _view;

        public PresenterListProdutos(IListProdutos view) { _view = view; }
        public bool SalvarDadosProduto(Produto produto)
        {
            // A null product returns false without calling the controller.
            if (produto != null)
                return ControladorLocal.Produto.ControladorProduto.SalvarDados(produto);

            return false;
        }
        public IList<Produto> TratarProdutos(int idEmpresa)
        {
            IList<Produto> produtosTratados = null;
            // .Result waits for the API task. A null result leaves produtosTratados null, so
            // callers get null rather than an empty list.
            var listaProdutos = ControladorLocal.Produto.ControladorProduto.ListarProdutosAPI(idEmpresa).Result;
            if (listaProdutos != null)
            {
                produtosTratados = new List<Produto>();
                // Order is kept: parents A (children A1, A2) and B come out as A, A1, A2, B.
                foreach (var item in listaProdutos)
                {
                    produtosTratados.Add(item);
                    if (item.ProdutoFilhos != null)
                    {
                        // Only one level is expanded here, so children listed under a child
                        // product are not added.
                        foreach (var produtoFilho in item.ProdutoFilhos)
                        {
                            produtosTratados.Add(produtoFilho);
                        }
                    }
                }
            }
            return produtosTratados;
        }
        public Produto ObterPai(long? IdPai)
        {
            // Returns the product of the view list whose IdProduto is IdPai. A null id returns null
            // without searching.
            return IdPai != null ? _view.ListProdutos.FirstOrDefault(x => x.IdProduto == IdPai) : null;
        }

    }
}
