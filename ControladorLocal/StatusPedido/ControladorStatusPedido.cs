/*
 * Reads order statuses and changes an order's status through the web API. Failures surface through
 * EnsureSuccessStatusCode, so callers must handle the exceptions.
 */
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ControladorLocal.StatusPedido
{
    public class ControladorStatusPedido : ControladorBase
    {
        public static IEnumerable<StatusPedidoViewModel> BuscarStatusPedidos()
        {
            // Up to 6 attempts 300 ms apart. If the last one still fails, an HttpRequestException
            // reaches the caller.
            return Policy
                .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(5, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/StatusPedido/BuscarStatusPedidos").Result)
                .EnsureSuccessStatusCode().Content.ReadAsAsync<IEnumerable<StatusPedidoViewModel>>().Result;
        }

        /// <summary>
        /// The returned task fails when the order cannot be read or the change is not saved.
        /// </summary>
        public static async Task AlterarStatusPedidos(int idPedido, int idStatusPedido, string txtLogPedido, int idEmpresa)
        {
            // Up to 4 attempts for the get. ConfigureAwait(false) lets the rest of the method,
            // including the post, run without the caller's context.
            PedidoViewModel pedido = await Policy
                .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync($"api/Pedido/BuscarPedidoPorId?idPedido={ idPedido }&idEmpresa={idEmpresa}").Result)
                .EnsureSuccessStatusCode().Content.ReadAsAsync<PedidoViewModel>().ConfigureAwait(false);

            if (pedido != null)
            {
                pedido.IdStatusPedido = idStatusPedido;
                if(!string.IsNullOrEmpty(txtLogPedido))
                {
                    pedido.ObsLogPedido = txtLogPedido;
                }
                else
                {
                    // Null or empty log text is sent as an empty string.
                    pedido.ObsLogPedido = "";
                }

                // Up to 4 attempts, 3 seconds apart, blocking the thread. If the order comes back
                // null, nothing is posted and the task still completes successfully.
                Policy
                .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(3000))
                .Execute(() => _HttpClient.PostAsJsonAsync("api/Pedido/AlterarStatusPedidos", pedido).Result)
                .EnsureSuccessStatusCode();
            }
        }

    }
}
