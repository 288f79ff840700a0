/*
 * Lists all product classifiers from the web API with the same retry-on-unsuccessful-status policy
 * as the other controllers, returning null instead of throwing when the request or deserialization
 * fails.
 */
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ControladorLocal.ClassificadorProduto
{
    public class ControladorClassificadorProduto : ControladorBase
    {
        public async static Task<IEnumerable<EntitiesViewModel.Entities.ClassificadorProduto>> ListarClassificadoresProdutoAPI()
        {
            IEnumerable<EntitiesViewModel.Entities.ClassificadorProduto> lista = null;

            try
            {
                // Ten retries at 300 ms mean up to about 3 s of waiting before the last response
                // is read.
                lista = await Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync("api/ClassificadorProduto/Listar").Result).
                    Content.ReadAsAsync<IEnumerable<EntitiesViewModel.Entities.ClassificadorProduto>>();

                return lista;
            }
            catch (Exception)
            {

            }

            return lista;
        }
    }
}
