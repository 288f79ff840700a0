/*
 * Declares a gettable and settable list of GradeProduto entities for implementers to expose.
 */
using EntitiesViewModel.Entities;
using System.Collections.Generic;

namespace LocalSyviNex.Interfaces
{
    public interface IListGradeProduto
    {
        IList<GradeProduto> ListGradeProdutos { get; set; }
    }
}
