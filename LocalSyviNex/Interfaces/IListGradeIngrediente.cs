/*
 * Declares a gettable and settable list of GradeIngrediente entities for implementers to expose.
 */
using EntitiesViewModel.Entities;
using System.Collections.Generic;

namespace LocalSyviNex.Interfaces
{
    public interface IListGradeIngrediente
    {
        IList<GradeIngrediente> ListGradeIngredientes { get; set; }
    }
}
