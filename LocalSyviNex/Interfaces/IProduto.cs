/*
 * Extends ISave with a held Produto and members to load it into controls, validate it, and signal
 * success or error.
 */
using EntitiesViewModel.Entities;

namespace LocalSyviNex.Interfaces
{
    public interface IProduto : ISave
    {
        Produto Produto { get; set; }

        void CarregarControles(Produto produto);

        bool ValidarDados();

        void Sucesso();

        void Erro();
    }
}
