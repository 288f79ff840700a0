/*
 * Fetches an owner's companies from the Empresa API over a blocking GET, retrying failed statuses
 * and then deserializing the returned list.
 */
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using EntitiesViewModel.Entities;

namespace ControladorLocal.Empresa
{
    public class ControladorEmpresa : ControladorBase
    {
        /// <summary>
        /// Up to 3 retries 300 ms apart, so at most 4 requests, each blocking the caller on
        /// .Result.
        /// </summary>
        public static List<EmpresaViewModel> BuscarEmpresa(int codProprietario)
        {
            // Exceptions propagate, a failed final response too.
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/Empresa/BuscarEmpresa?codProprietario=" + codProprietario.ToString()).Result)
                .EnsureSuccessStatusCode().Content.ReadAsAsync<List<EmpresaViewModel>>().Result;
        }
    }
}
