/*
 * Sends a GradeIngrediente to the API and picks create or update by its id: zero or negative goes
 * to Cadastrar, positive goes to Alterar. Both paths post JSON through a Polly policy that retries
 * non-success replies up to ten more times, 300 ms apart. They report true only when the final
 * reply is 200 OK. Any exception is caught and turned into false, and a null input gives false
 * without a request.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using EntitiesViewModel;
using EntitiesViewModel.Entities;
using System.Net.Http;
using Polly;
using System.Net;

namespace ControladorLocal.GradeIngrediente
{
    public class ControladorGradeIngrediente : ControladorBase
    {
        /// <summary>
        /// Example: IdGradeIngrediente 0 or -1 takes the create path; 7 takes the update path.
        /// </summary>
        public static bool SalvarDados(EntitiesViewModel.Entities.GradeIngrediente gradeIngrediente)
        {
            if (gradeIngrediente != null)
            {
                if (gradeIngrediente.IdGradeIngrediente <= 0)
                {

                    return CadastrarDados(gradeIngrediente);

                }
                return AlterarDados(gradeIngrediente);
            }

            return false;
        }

        private static bool AlterarDados(EntitiesViewModel.Entities.GradeIngrediente gradeIngrediente)
        {
            bool cadastrado = false;
            try
            {
                // A success code other than 200, such as 201 or 204, ends the retries but still
                // yields false, since only HttpStatusCode.OK counts.
                cadastrado = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync("api/GradeIngrediente/Alterar", gradeIngrediente).Result)?.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
            }
            return cadastrado;
        }

        private static bool CadastrarDados(EntitiesViewModel.Entities.GradeIngrediente gradeIngrediente)
        {

            bool cadastrado = false;
            try
            {
                // A create that keeps failing makes eleven posts with ten 300 ms waits, holding
                // the caller about three seconds before returning false.
                cadastrado = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync("api/GradeIngrediente/Cadastrar", gradeIngrediente).Result)?.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
            }

            return cadastrado;
        }
    }


}
