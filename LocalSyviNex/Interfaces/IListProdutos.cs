/*
 * Declares a gettable and settable list of Produto entities for implementers to expose.
 */
using EntitiesViewModel.Entities;
using System.Collections.Generic;

namespace LocalSyviNex.Interfaces
{
    public interface IListProdutos
    {
        IList<Produto> ListProdutos { get; set; }
    }
}
