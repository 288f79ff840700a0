/*
 * Passes a GradeIngrediente to the local controller's SalvarDados and returns whatever that call
 * reports.
 */
using EntitiesViewModel.Entities;
using LocalSyviNex.Interfaces;

namespace LocalSyviNex.Presenter
{
    public class PresenterListGradeIngrediente
    {
        IListGradeIngrediente _view;

        public PresenterListGradeIngrediente(IListGradeIngrediente view) { _view = view; }

        public bool SalvarDadosGradeIngrediente(GradeIngrediente gradeIngrediente)
        {
            // A null entry returns false without reaching the controller.
            if(gradeIngrediente != null)
               return ControladorLocal.GradeIngrediente.ControladorGradeIngrediente.SalvarDados(gradeIngrediente);
            return false;
        }
    }
}
