/*
 * Switches a company's delivery on or off from the local system and reads its delivery status
 * through the web API. Activation and deactivation first read the company's configuration. They
 * then set AtivadoPeloSistemaLocalApp and post the whole object back. A log entry is written only
 * if that post succeeds. Each method catches every exception, so callers see no error: the void
 * methods just stop, and the status checks return false.
 */
using EntitiesViewModel;
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Net.Http;

namespace ControladorLocal
{
    public class AtivacaoDelivery : ControladorBase
    {
        public static void AtivarDelivery(int idEmpresa, string nomeEmpresa)
        {
            try
            {
                // Only non-success responses are retried: up to 11 attempts 300 ms apart, then the
                // last failed response is used as it is. An exception such as a timeout is not
                // retried and goes straight to the catch. Each attempt reads _HttpClient, which
                // builds a new client.
                HttpResponseMessage httpResponseMessage = Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync($"api/AtivacaoDelivery/ObterConfiguracao?idEmpresa={idEmpresa}").Result);

                // _TimeOut is static and is read whenever a client is built. So this 5-second
                // limit applies to the post below but not to the get above, and it stays in force
                // for later calls.
                _TimeOut = 5;
                ConfiguracaoViewModel config = httpResponseMessage.Content.ReadAsAsync<ConfiguracaoViewModel>().Result;

                if (config != null)
                {
                    config.AtivadoPeloSistemaLocalApp = true;
                    // The same timestamp is sent to the API and written to the log.
                    config.DataCheckAtivo = Util.HoraAtualBrasilia();

                    // grava log
                    if (Policy
                        .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                        .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                        .Execute(() => _HttpClient.PostAsJsonAsync("api/AtivacaoDelivery/Alterar", config).Result).IsSuccessStatusCode)
                        LogSistema.ControladorLogSistema.SalvarLog(nomeEmpresa, config.DataCheckAtivo, "ABERTO: sistema local");
                }
            }
            catch (Exception)
            {
            }
        }

        public static void DesativarDelivery(int idEmpresa, string nomeEmpresa)
        {
            try
            {
                // Set before the get, unlike in AtivarDelivery, so both requests here are limited
                // to 5 seconds.
                _TimeOut = 5;
                HttpResponseMessage httpResponseMessage = Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync($"api/AtivacaoDelivery/ObterConfiguracao?idEmpresa={idEmpresa}").Result);

                ConfiguracaoViewModel config = httpResponseMessage.Content.ReadAsAsync<ConfiguracaoViewModel>().Result;

                if (config != null)
                {
                    // DataCheckAtivo is left as read, and the log gets a fresh time instead.
                    config.AtivadoPeloSistemaLocalApp = false;

                    // grava log
                    if (Policy
                        .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                        .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                        .Execute(() => _HttpClient.PostAsJsonAsync("api/AtivacaoDelivery/Alterar", config).Result).IsSuccessStatusCode)
                        LogSistema.ControladorLogSistema.SalvarLog(nomeEmpresa, Util.HoraAtualBrasilia(), "FECHADO: sistema local");
                }
            }
            catch (Exception)
            {

            }
        }

        public static bool VerificarStatusDeliverySistemaLocalApp(int idEmpresa)
        {
            try
            {
                // Returns the boleano field of the body. Anything that throws, including reading
                // the body after the retries, ends with the false below.
                return Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync($"api/AtivacaoDelivery/VerificarStatusDeliverySistemaLocalApp?idEmpresa={idEmpresa}").Result)
                    .Content.ReadAsAsync<TipoBoleano>().Result.boleano;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public static bool VerificarStatusDelivery(int idEmpresa)
        {
            try
            {
                return Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync($"api/AtivacaoDelivery/VerificarStatusDelivery?idEmpresa={idEmpresa}").Result)
                    .Content.ReadAsAsync<TipoBoleano>().Result.boleano;
            }
            catch (Exception)
            {

            }
            return false;
        }
    }
}
