/*
 * Posts one log entry, built from a company name, a date and the text, to the API, retrying
 * non-success replies up to three more times 300 ms apart; nothing is returned and exceptions
 * reach the caller.
 */
using EntitiesViewModel.Entities;
using Polly;
using System;
using System.Net.Http;

namespace ControladorLocal.LogSistema
{
    public class ControladorLogSistema : ControladorBase
    {
        public static void SalvarLog(string nomeEmpresa, DateTime data, string log)
        {
            LogSistemaViewModel objeto = new LogSistemaViewModel()
            {
                Data = data,
                NomeEmpresa = nomeEmpresa,
                Log = log
            };

            Policy.HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
            .WaitAndRetry(3, i => TimeSpan.FromMilliseconds(300))
            .Execute(() => _HttpClient.PostAsJsonAsync("api/LogSistema/Salvar", objeto).Result);
        }
    }
}
