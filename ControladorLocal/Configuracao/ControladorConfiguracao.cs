/*
 * Wraps three configuration calls to the HTTP API, each run through a Polly policy that treats any
 * non-success status as a failure and retries it up to three more times with a fixed 300 ms pause,
 * so one call makes at most four requests. Every call blocks on .Result and uses the _HttpClient
 * inherited from ControladorBase.
 */
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace ControladorLocal.Configuracao
{
    public class ControladorConfiguracao : ControladorBase
    {
        /// <summary>
        /// The body of whichever response ends the retry loop is deserialized, and exceptions are
        /// not caught here.
        /// </summary>
        public static ConfiguracaoViewModel BuscarConfiguracao(int idEmpresa)
        {
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/Configuracao/BuscarConfiguracao?idEmpresa=" + idEmpresa.ToString()).Result)
                .Content.ReadAsAsync<ConfiguracaoViewModel>().Result;
        }

        /// <summary>
        /// A null conf sends nothing; the post's response is discarded, so callers get no sign of
        /// success or failure.
        /// </summary>
        public static void AtualizarConfiguracao(ConfiguracaoViewModel conf)
        {
            if (conf != null)
            {
                Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.PostAsJsonAsync("api/Configuracao/AtualizarConfiguracao", conf).Result);
            }
        }

        /// <summary>
        /// Same four-attempt pattern, with no parameters in the query.
        /// </summary>
        public static List<string> BuscarFaixaTempoDeEntrega()
        {
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/Configuracao/BuscarFaixaTempoDeEntrega").Result)
                .Content.ReadAsAsync<List<string>>().Result;
        }
    }
}
