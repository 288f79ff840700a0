using System;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using ControladorLocal;

public abstract class ControladorBase
{
    // One handler for every client, so that all calls share its pooled connections.
    private static readonly HttpClientHandler _Handler = new HttpClientHandler();

    public static HttpClient _HttpClient
    {
        get
        {
            HttpClient httpClient = new HttpClient(_Handler, false);

            if (_TimeOut > 0)
            {
                // Tempo máximo de espera de resposta da API em segundos
                httpClient.Timeout = TimeSpan.FromSeconds(_TimeOut);
            }

            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Util.token);

            httpClient.BaseAddress = new Uri(ConfigurationManager.AppSettings["UrlApi"]);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return httpClient;
        }
    }

    public static int _TimeOut { get; set; }
}
