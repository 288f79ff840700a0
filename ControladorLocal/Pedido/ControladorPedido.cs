/*
 * Reads order data from the API's Pedido routes: order lists, counts and single orders for a
 * company or client. Every call passes through a Polly policy that retries non-success replies a
 * fixed number of times and blocks on .Result. The methods differ in how failure reaches the
 * caller. Some hide it behind null, an empty list, a new PedidoViewModel or 0, while others let
 * EnsureSuccessStatusCode or any other exception propagate. Counts are always read from the
 * inteiro field of a TipoInteiro body.
 */
using EntitiesViewModel;
using EntitiesViewModel.Entities;
using System;
using System.Collections.Generic;
using Polly;
using System.Net;
using System.Net.Http;
using RestSharp;

namespace ControladorLocal.Pedido
{
    public class ControladorPedido : ControladorBase
    {
        /// <summary>
        /// Up to four requests 300 ms apart; any exception, including one from reading the body,
        /// leaves the result null.
        /// </summary>
        public static IEnumerable<PedidoViewModel> BuscarPedidosDoDiaAtual(int idEmpresa)
        {
            IEnumerable<PedidoViewModel> pedidos = null;
            try
            {
                pedidos = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                                .Execute(() => _HttpClient.GetAsync("api/Pedido/BuscarPedidosDoDiaAtual?idEmpresa=" + idEmpresa.ToString()).Result)
                                .Content.ReadAsAsync<IEnumerable<PedidoViewModel>>().Result;
            }
            catch (Exception e)
            {
                
            }           

            return pedidos;
        }

        /// <summary>
        /// A null filtro is sent as an empty value; as in BuscarPedidosDoDiaAtual, any exception
        /// gives null.
        /// </summary>
        public static IEnumerable<PedidoViewModel> BuscarPedidosFiltro(int idEmpresa, DateTime inicio, DateTime fim, string filtro)
        {
            IEnumerable<PedidoViewModel> pedidos = null;
            try
            {
                // Dates go into the query through DateTime.ToString(), so their text follows the
                // current culture; filtro is encoded as a query value.
                pedidos = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                                .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                                .Execute(() => _HttpClient.GetAsync("api/Pedido/BuscarPedidosFiltro?idEmpresa=" + idEmpresa.ToString() + "&inicio=" + inicio.ToString() + "&fim=" + fim.ToString() + "&filtro=" + Uri.EscapeDataString(filtro ?? "")).Result)
                                .Content.ReadAsAsync<IEnumerable<PedidoViewModel>>().Result;
            }
            catch (Exception e)
            {
                
            }

            return pedidos;
        }

        /// <summary>
        /// Responsável por contar o número de pedidos para atualizar a esteira de pedidos de acordo com o status passado
        /// </summary>
        /// <param name="idEmpresa"></param>
        /// <param name="idStatus"></param>
        public static int BuscarPedidoEmpresaDelivery(int idEmpresa, int idStatus)
        {
            try
            {
                // Waits here are 3000 ms, so four failing attempts hold the caller about nine
                // seconds before the last reply is checked.
                var response = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(3000))
                    .Execute(() => _HttpClient.GetAsync($"api/Pedido/BuscarPedidoEmpresaDelivery?idEmpresa={idEmpresa}&idStatus={idStatus}").Result);

                // On a final 401, ControleDeAcesso.Relogar() is called, and only if it returns
                // true the request is sent once more without the retry policy; the && keeps
                // Relogar from running on any other status.
                if ((response.StatusCode == HttpStatusCode.Unauthorized && ControleDeAcesso.Relogar()))
                {
                    response = _HttpClient.GetAsync($"api/Pedido/BuscarPedidoEmpresaDelivery?idEmpresa={idEmpresa}&idStatus={idStatus}").Result;
                }

                // A still-failing reply gives 0, as does any exception, so a failure cannot be
                // told apart from a real count of zero.
                if (response.IsSuccessStatusCode)
                    return response.Content.ReadAsAsync<TipoInteiro>().Result.inteiro;
                else
                    return 0;
                    
            }
            catch (Exception e)
            {
                // The error is only written to the console; control then falls through to return
                // 0.
                Console.WriteLine("Erro: " + e.Message);
            }

            return 0;
        }

        /// <summary>
        /// Responsável por buscar os pedidos em atraso na esteira de pedidos, de acordo com o idEmpresa
        /// </summary>
        /// <param name="idEmpresa"></param>
        public static List<PedidosEmAtraso> BuscarPedidoEmAtrasoEmpresaDelivery(int idEmpresa)
        {
            try
            {
                // Same 3000 ms waits as the count above, but with no re-login step for a 401.
                var response = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(3000))
                    .Execute(() => _HttpClient.GetAsync("api/Pedido/BuscarPedidoEmAtrasoEmpresaDelivery?idEmpresa=" + idEmpresa.ToString()).Result);

                if (response.IsSuccessStatusCode)
                    return response.Content.ReadAsAsync<List<PedidosEmAtraso>>().Result;
            }
            catch (Exception e)
            {
                
            }

            // Both a failed final reply and an exception end here, so callers get an empty list,
            // never null.
            return new List<PedidosEmAtraso>();
        }

        public static PedidoViewModel BuscarPedidoAgendadoDiaPreparo(int idEmpresa)
        {
            try
            {
                // Also retries three times, 3000 ms apart.
                var response = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(3000))
                    .Execute(() => _HttpClient.GetAsync("api/Pedido/BuscarPedidoAgendadoDiaPreparo?idEmpresa=" + idEmpresa.ToString()).Result);

                if (response.IsSuccessStatusCode)
                    return response.Content.ReadAsAsync<PedidoViewModel>().Result;
            }
            catch (Exception e)
            {
                
            }
            // On failure a freshly constructed PedidoViewModel is returned instead of null, so
            // callers cannot check for null to detect it.
            return new PedidoViewModel();
        }

        /// <summary>
        /// A reply still failing after four attempts makes EnsureSuccessStatusCode throw
        /// HttpRequestException, and nothing here catches it.
        /// </summary>
        public static int QtdeDePedidosRealizados(int idCliente, int idEmpresa)
        {            
            return Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync("api/Pedido/QtdeDePedidosRealizados?idCliente=" + idCliente.ToString() + "&idEmpresa=" + idEmpresa.ToString()).Result)
                    .EnsureSuccessStatusCode().Content.ReadAsAsync<TipoInteiro>().Result.inteiro;
        }

        /// <summary>
        /// Same behaviour as QtdeDePedidosRealizados, keyed only by idCliente.
        /// </summary>
        public static int QtdeDePedidosRealizadosNaSyviNex(int idCliente)
        {
            return Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync("api/Pedido/QtdeDePedidosRealizadosNaSyviNex?idCliente=" + idCliente.ToString()).Result)
                    .EnsureSuccessStatusCode().Content.ReadAsAsync<TipoInteiro>().Result.inteiro;
        }

        /// <summary>
        /// Five retries 300 ms apart allow up to six requests; exceptions from the request are not
        /// caught.
        /// </summary>
        public static PedidoViewModel BuscarPedidoPorId(int idPedido, int idEmpresa)
        {
            var response = Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                                .WaitAndRetry(5, i => TimeSpan.FromMilliseconds(300))
                                .Execute(() => _HttpClient.GetAsync("api/Pedido/BuscarPedidoPorId?idPedido=" + idPedido.ToString() + "&idEmpresa=" + idEmpresa.ToString()).Result);
            // _TimeOut is set only after the request has finished, so it does not affect this
            // call. A failed final response gives null.
            _TimeOut = 5;
            return response.IsSuccessStatusCode ? response.Content.ReadAsAsync<PedidoViewModel>().Result : null;
        }

        /// <summary>
        /// Five retries here as well, so a persistently failing server costs six requests and about
        /// 1.5 seconds of waiting before the throw.
        /// </summary>
        public static int BuscarPedidosDoDiaAtualPendentes(int idEmpresa)
        {
            // Exceptions propagate, a failed final response too; the count comes from the inteiro
            // field of the response body.
            return Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(5, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync("api/Pedido/BuscarPedidosDoDiaAtualPendentes?idEmpresa=" + idEmpresa.ToString()).Result)
                    .EnsureSuccessStatusCode().Content.ReadAsAsync<TipoInteiro>().Result.inteiro;
        }
    }
}
