/*
 * Sends product data to the web API and computes adjusted product prices. Single updates and
 * listings retry non-success responses up to 11 times, 300 ms apart. They turn any exception into
 * false or null. Barcode updates are sent in the background, one product at a time, without
 * retries. CalcularValorProduto is pure arithmetic and makes no calls.
 */
using EntitiesViewModel;
using EntitiesViewModel.Entities;
using EntitiesViewModel.Enums;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ControladorLocal.Produto
{
    public class ControladorProduto : ControladorBase
    {
        public static void EnviarProdutosParaWeb(IList<ProdutoCSVModel> list)
        {
            if (list?.Count > 0)
            {
                // Fire-and-forget: the method returns before any post is sent. Items are posted in
                // list order. A failing item is skipped, and response codes are not checked.
                Task.Run(async () =>
                {
                    foreach (ProdutoCSVModel item in list)
                    {
                        try
                        {
                            await _HttpClient.PostAsJsonAsync("api/Produto/AtualizarProdutoCodBarra", item);
                        }
                        catch (Exception)
                        {

                        }
                    }
                });
            }
        }

        public static bool SalvarDados(EntitiesViewModel.Entities.Produto produto)
        {
            if (produto != null)
            {
                // Only products with a positive IdProduto are saved, as updates. A null product or
                // an id of zero or less returns false and sends nothing.
                if (produto.IdProduto > 0)
                {
                    //Atualizar
                    return AlterarDados(produto);
                }
            }

            return false;
        }

        private static bool AlterarDados(EntitiesViewModel.Entities.Produto produto)
        {
            bool result = false;

            try
            {
                // True only for a final status of 200 OK. Another success code such as 204 ends
                // the retries but still gives false.
                result = Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync("api/Produto/Atualizar", produto).Result)
                    ?.StatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception)
            {
            }

            return result;
        }
        private static bool CadastrarDados(EntitiesViewModel.Entities.Produto produto)
        {
            bool result = false;

            try
            {
                result = Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.PostAsJsonAsync("api/ProdutoV1/Cadastrar", produto).Result)
                    ?.StatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception)
            {
            }

            return result;
        }

        public static async Task<IList<EntitiesViewModel.Entities.Produto>> ListarProdutosAPI(int idEmpresa)
        {
            IList<EntitiesViewModel.Entities.Produto> list = null;

            try
            {
                // The request itself blocks the calling thread, and only reading the body is
                // awaited. Any exception leaves list null.
                list = await Policy
                    .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                    .WaitAndRetry(10, i => TimeSpan.FromMilliseconds(300))
                    .Execute(() => _HttpClient.GetAsync($"api/Produto/ListarProdutosDaEmpresa?idEmpresa={idEmpresa}").Result).Content.ReadAsAsync<IList<EntitiesViewModel.Entities.Produto>>();
            }
            catch (Exception)
            {

            }

            return list;
        }

        public static decimal CalcularValorProduto(EntitiesViewModel.Entities.Produto produto,
            decimal valor,
            EnumTipoCalculo tipo,
            EnumRegraMatematica regra)
        {
            decimal valorFinal = 0;
            // A zero adjustment returns the base price unchanged.
            if (valor == 0)
            {
                return produto.Valor;
            }

            // REAL adds or subtracts a fixed amount, and PERCENTUAL applies a percentage of the
            // base price. For example, Valor 50 with PERCENTUAL and SOMA at 10 gives 50 + 5 = 55.
            if (tipo.Equals(EnumTipoCalculo.REAL) && regra.Equals(EnumRegraMatematica.SOMA))
            {
                valorFinal = produto.Valor + valor;
            }
            else if (tipo.Equals(EnumTipoCalculo.REAL) && regra.Equals(EnumRegraMatematica.SUBTRACAO))
            {
                valorFinal = produto.Valor - valor;
                // A subtraction never goes below zero. For example, REAL 60 off a price of 50
                // gives -10, which becomes 0.
                if (valorFinal < 0)
                {
                    valorFinal = 0;
                }
            }
            else if (tipo.Equals(EnumTipoCalculo.PERCENTUAL) && regra.Equals(EnumRegraMatematica.SOMA))
            {
                valorFinal = produto.Valor + (produto.Valor * valor / 100);
            }
            else if (tipo.Equals(EnumTipoCalculo.PERCENTUAL) && regra.Equals(EnumRegraMatematica.SUBTRACAO))
            {
                valorFinal = produto.Valor - (produto.Valor * valor / 100);
                // A percentage above 100 would go negative. For example, 150% off 40 gives -20,
                // which becomes 0.
                if (valorFinal < 0)
                {
                    valorFinal = 0;
                }
            }
            // Any tipo and regra pair not matched above returns 0.
            return valorFinal;
        }
    }
}
