using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace ControladorLocal.StatusPedido
{
    public class ControladorStatusPedido : ControladorBase
    {
        public static IEnumerable<StatusPedidoViewModel> BuscarStatusPedidos()
        {
            return Policy
                .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(5, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync("api/StatusPedido/BuscarStatusPedidos").Result)
                .Content.ReadAsAsync<IEnumerable<StatusPedidoViewModel>>().Result;
        }

        public static async void AlterarStatusPedidos(int idPedido, int idStatusPedido, string txtLogPedido, int idEmpresa)
        {
            PedidoViewModel pedido = await Policy
                .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                .Execute(() => _HttpClient.GetAsync($"api/Pedido/BuscarPedidoPorId?idPedido={ idPedido }&idEmpresa={idEmpresa}").Result)
                .Content.ReadAsAsync<PedidoViewModel>();

            if (pedido != null)
            {
                pedido.IdStatusPedido = idStatusPedido;
                if(!string.IsNullOrEmpty(txtLogPedido))
                {
                    pedido.ObsLogPedido = txtLogPedido;
                }
                else
                {
                    pedido.ObsLogPedido = "";
                }

                Policy
                .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(3000))
                .Execute(() => _HttpClient.PostAsJsonAsync("api/Pedido/AlterarStatusPedidos", pedido).Result);
            }
        }

    }
}
