/*
 * Manages printer settings stored per company on the web API: listing, checking, saving, deleting,
 * fetching one by id and choosing the company default. Every call blocks on the HTTP client
 * inherited from ControladorBase and retries up to three times while the status is unsuccessful,
 * and exceptions are not caught, so they reach the caller. Boolean answers arrive wrapped in a
 * TipoBoleano body whose boleano field is returned.
 */
using EntitiesViewModel;
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace ControladorLocal.ConfigSistemaLocal
{
    public class ControladorConfigSistemaLocal : ControladorBase
    {
        public static IEnumerable<ConfigSistemaLocalViewModel> BuscarImpressoras(int idEmpresa)
        {
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/ConfigSistemaLocal/BuscarImpressoras?idEmpresa=" + idEmpresa).Result)
                .Content.ReadAsAsync<IEnumerable<ConfigSistemaLocalViewModel>>().Result;
        }

        public static bool ExisteImpressora(int idEmpresa)
        {
            // The answer is read from TipoBoleano.boleano; once retries end, the status code no
            // longer changes what is returned.
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/ConfigSistemaLocal/ExisteImpressora?idEmpresa=" + idEmpresa).Result)
                .Content.ReadAsAsync<TipoBoleano>().Result.boleano;
        }

        public static IEnumerable<ConfigSistemaLocalViewModel> BuscarImpressorasAtivas(int idEmpresa)
        {
            // Waits 9000 ms between retries instead of 300 ms, so three failures add up to 27 s
            // before the last response is read.
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(9000))
                .Execute(() => _HttpClient.GetAsync("api/ConfigSistemaLocal/BuscarImpressorasAtivas?idEmpresa=" + idEmpresa).Result)
                .Content.ReadAsAsync<IEnumerable<ConfigSistemaLocalViewModel>>().Result;
        }

        /// <summary>
        /// Only builds an empty view model locally; nothing reaches the server here, Salvar is what
        /// posts it.
        /// </summary>
        public static ConfigSistemaLocalViewModel Novo()
        {
            return new ConfigSistemaLocalViewModel();
        }

        public static bool Salvar(ConfigSistemaLocalViewModel configSistemaLocalViewModel)
        {
            // A null model returns false without any request; otherwise the model is posted as
            // JSON and the server's boleano is returned.
            if (configSistemaLocalViewModel != null)
                return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync<ConfigSistemaLocalViewModel>("api/ConfigSistemaLocal/Salvar", configSistemaLocalViewModel).Result)
                    .Content.ReadAsAsync<TipoBoleano>().Result.boleano;
            else
                return false;
        }

        public static bool ExcluirImpressoraPorId(int id)
        {
            // Deletion goes through a GET request carrying the id in the query string, and the
            // result comes from the TipoBoleano body.
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/ConfigSistemaLocal/ExcluirImpressora?id=" + id).Result)
                .Content.ReadAsAsync<TipoBoleano>().Result.boleano;
        }

        public static ConfigSistemaLocalViewModel BuscarPorId(int id)
        {
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/ConfigSistemaLocal/BuscarPorId?id=" + id).Result)
                .Content.ReadAsAsync<ConfigSistemaLocalViewModel>().Result;
        }

        public static ConfigSistemaLocalViewModel BuscarDefault(int idEmpresa)
        {
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/ConfigSistemaLocal/BuscarDefault?idEmpresa=" + idEmpresa).Result)
                .Content.ReadAsAsync<ConfigSistemaLocalViewModel>().Result;
        }

        public static void SetarImpressoraDefault(int id, int idEmpresa)
        {
            // The response is discarded, so the caller gets no sign of whether the default
            // changed; an exception from the request still propagates.
            Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/ConfigSistemaLocal/SetarImpressoraDefault?id=" + id + "&idEmpresa=" + idEmpresa).Result);
        }
    }
}
