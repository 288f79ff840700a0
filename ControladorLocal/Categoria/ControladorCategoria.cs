/*
 * Reads a company's categories and posts category updates through the HTTP client inherited from
 * ControladorBase, each request repeated by a Polly policy while its response is unsuccessful.
 */
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ControladorLocal.Categoria
{
    public class ControladorCategoria : ControladorBase
    {
        public async static Task<IEnumerable<EntitiesViewModel.Entities.Categoria>> ListarCategoriasAPI(int idEmpresa)
        {
            IEnumerable<EntitiesViewModel.Entities.Categoria> lista = null;

            try
            {
                // Up to 10 retries 300 ms apart, so at most 11 requests; after the last failure
                // Polly hands back that response and its body is still read, and any exception
                // leaves lista null.
                lista = await Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync("api/Categoria/ListarCategoriaPorEmpresa?idEmpresa=" + idEmpresa).Result).
                    Content.ReadAsAsync<IEnumerable<EntitiesViewModel.Entities.Categoria>>();

                return lista;
            }
            catch (Exception)
            {
            }

            return lista;
        }

        public static bool AtualizarCategoria(EntitiesViewModel.Entities.Categoria categoria)
        {
            bool retorno = false;

            try
            {
                // Only status 200 gives true; another success code such as 204, or any exception,
                // gives false.
                retorno = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync<EntitiesViewModel.Entities.Categoria>("api/Categoria/Atualizar", categoria).Result)?.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception)
            {
            }

            return retorno;
        }
    }
}
