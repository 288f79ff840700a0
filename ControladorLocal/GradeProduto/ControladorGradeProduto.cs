/*
 * Sends GradeProduto records to the API and reads them back. SalvarDados chooses the create or
 * update endpoint from the record's IdGradeIngrediente value. Both post paths share a Polly retry
 * of up to ten extra attempts 300 ms apart. They return true only on a final 200 OK and false on
 * any exception. ListarGradeProdutosAPI fetches a product's list with the same retry, but returns
 * null when the product is null or anything throws.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using EntitiesViewModel;
using EntitiesViewModel.Entities;
using Polly;
using System.Net;
using System.Net.Http;

namespace ControladorLocal.GradeProduto
{
    public class ControladorGradeProduto : ControladorBase
    {
        /// <summary>
        /// An IdGradeIngrediente of 0 or less goes to CadastrarDados and anything above goes to
        /// AlterarDados; a null record returns false without a request.
        /// </summary>
        public static bool SalvarDados(EntitiesViewModel.Entities.GradeProduto gradeproduto)
        {
            if (gradeproduto != null)
            {
                if (gradeproduto.IdGradeIngrediente <= 0)
                {

                    return CadastrarDados(gradeproduto);

                }
                return AlterarDados(gradeproduto);
            }

            return false;
        }

        private static bool AlterarDados(EntitiesViewModel.Entities.GradeProduto gradeproduto)
        {
            bool cadastrado = false;
            try
            {
                // Returns false for a 201 or 204 as well as for errors, because only
                // HttpStatusCode.OK is compared.
                cadastrado = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync("api/GradeProduto/Alterar", gradeproduto).Result)?.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
            }
            return cadastrado;
        }

        private static bool CadastrarDados(EntitiesViewModel.Entities.GradeProduto gradeproduto)
        {

            bool cadastrado = false;
            try
            {
                // When the server keeps failing, this makes eleven posts with ten 300 ms waits
                // before giving false.
                cadastrado = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync("api/GradeProduto/Cadastrar", gradeproduto).Result)?.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
            }

            return cadastrado;
        }

        /// <summary>
        /// Although declared async, the request and its retries block the calling thread through
        /// .Result; only reading the body is awaited.
        /// </summary>
        public static async Task<IList<EntitiesViewModel.Entities.GradeProduto>> ListarGradeProdutosAPI(EntitiesViewModel.Entities.Produto produto)
        {
            IList<EntitiesViewModel.Entities.GradeProduto> gradeList = null;
            try
            {
                if (produto != null)
                {
                    // The list comes from the api/Ingrediente/Listar route keyed by
                    // produto.IdProduto. The last response's body is deserialized whatever its
                    // status, and a throw there leaves gradeList null.
                    gradeList = await Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                        .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                        .Execute(() => _HttpClient.GetAsync($"api/Ingrediente/Listar?idProduto={produto.IdProduto}").Result)
                        .Content.ReadAsAsync<IList<EntitiesViewModel.Entities.GradeProduto>>();
                }
            }
            catch (Exception e)
            {
            }

            return gradeList;
        }
    }


}
