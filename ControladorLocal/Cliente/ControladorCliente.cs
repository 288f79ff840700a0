/*
 * Looks up clients, either all of one company or one by id, with blocking calls that retry three
 * times on unsuccessful status and let exceptions reach the caller.
 */
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace ControladorLocal.Cliente
{
    public class ControladorCliente : ControladorBase
    {
        public static IEnumerable<ClienteViewModel> BuscarClientesDaEmpresa(int idEmpresa)
        {
            // Blocks on .Result twice, first for the response and then for the deserialized body,
            // so at most 4 requests and 0.9 s of waiting.
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync(string.Format("api/Cliente/BuscarClientesDaEmpresa?idEmpresa={0}", idEmpresa)).Result).
                Content.ReadAsAsync<IEnumerable<ClienteViewModel>>().Result;
        }

        public static ClienteViewModel BuscarClientePorId(int idCliente)
        {
            return Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/Pedido/BuscarClientePorId?idCliente=" + idCliente).Result)
                .Content.ReadAsAsync<ClienteViewModel>().Result;
        }
    }
}
