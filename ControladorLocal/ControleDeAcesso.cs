/*
 * Signs in against the web API and keeps the session alive. Logar first gets a bearer token with a
 * password grant and stores it in Util. Only then does it call the login endpoint, because
 * ControladorBase puts Util.token into every client it builds. Relogar repeats the token request
 * with the credentials Logar stored.
 */
using EntitiesViewModel;
using EntitiesViewModel.Entities;
using Polly;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;

namespace ControladorLocal
{
    public class ControleDeAcesso : ControladorBase
    {
        public static ProprietarioViewModel Logar(string Username, string Password, string versaoAtual)
        {
            if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
            {
                var client = new RestClient(ConfigurationManager.AppSettings["UrlApi"]);
                var request = new RestRequest("api/security/token", Method.POST);
                request.AddParameter("grant_type", "password");
                request.AddParameter("username", Username);
                request.AddParameter("password", Password);

                // Data is null when the request fails or the body doesn't parse. The token is then
                // null and the method falls through to return null.
                string _token = client.Execute<TokenViewModel>(request).Data?.access_token;

                // With a token, the login post makes up to 16 attempts 300 ms apart. It reads the
                // last response's body even if that response still failed. Exceptions there are
                // not caught and reach the caller.
                if (!string.IsNullOrEmpty(_token))
                {
                    // Salvar token global (Util)
                    Util.token = _token;

                    // (Opcional) Armazenar email e senha para possível reautenticação futura
                    Util.emailReautenticar = Username;
                    Util.senhaReautenticar = Password;

                    // Retornar proprietário autenticado
                    return Policy
                        .HandleResult<HttpResponseMessage>(message => !message.IsSuccessStatusCode)
                        .WaitAndRetry(15, i => TimeSpan.FromMilliseconds(300))
                        .Execute(() => _HttpClient.PostAsync("api/ControleDeAcesso/Logar", new FormUrlEncodedContent(new Dictionary<string, string> { ["usuario"] = Username, ["senha"] = Password, ["versao"] = versaoAtual ?? "" })).Result)
                        .Content.ReadAsAsync<ProprietarioViewModel>().Result;
                }
            }

            // Reached when either credential is empty or no token was issued.
            return null;
        }

        public static bool Relogar()
        {
            try
            {
                var client = new RestClient(ConfigurationManager.AppSettings["UrlApi"]);
                var request = new RestRequest("api/security/token", Method.POST);
                request.AddParameter("grant_type", "password");
                request.AddParameter("username", Util.emailReautenticar);
                request.AddParameter("password", Util.senhaReautenticar);

                string novoToken = client.Execute<TokenViewModel>(request).Data?.access_token;

                // On failure Util.token keeps its old value, so later calls keep sending the old
                // token.
                if (!string.IsNullOrEmpty(novoToken))
                {
                    Util.token = novoToken;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The error is only written to the console, and the caller just gets false.
                Console.WriteLine("Erro de reautenticação: " + ex.Message);
            }

            return false;
        }
    }
}
