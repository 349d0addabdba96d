using Blazored.LocalStorage;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using System.Net;
using System.Net.Http.Headers;
using Microsoft.Extensions.Configuration;

namespace mibetix.shared.ModelsEx
{
    public class HttpService
    {
        private readonly HttpClient _httpClient;
        NavigationManager _navigationManager;
        IConfiguration _configuration;
        TokenProvider _tokenPro;
        ILocalStorageService _localStorage;

        
        /// <summary>
        /// Set Tokens etc
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="navigationManager"></param>
        /// <param name="TokenPro"></param>
        /// <param name="configuration"></param>
        /// <param name="localStorage"></param>
        public HttpService(HttpClient httpClient,
            NavigationManager navigationManager, TokenProvider TokenPro, IConfiguration configuration,
            ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
            _tokenPro = TokenPro;
            _httpClient = httpClient;
            _navigationManager = navigationManager;
            this._configuration = configuration;
        }


        /// <summary>
        /// Get object from Json
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <returns></returns>
        public async Task<T> GetFromJsonAsync<T>(string uri)
        {
            try
            {
                string t = _configuration["tempTokenBeforeWASM"]!;
                _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", t);

                return await _httpClient.GetFromJsonAsync<T>(uri);
            }
            catch (Exception)
            {
                return default(T);
            }
          
        }

        /// <summary>
        /// Sets the token that gets sent to the API for validation of access
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<bool> setTokenModelVal(string token)
        {
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token);
            return true;
        }

        /// <summary>
        /// Tests the token on the HTTPClient against the API.
        /// When the session is no longer verified we logout the user
        /// </summary>
        /// <returns></returns>
        public async Task<bool> setToken()
        {
            try
            {

                await _httpClient.GetFromJsonAsync<int>("/testToken");



            }
            catch (HttpRequestException rex)
            {
                if (rex.Message.Contains(HttpStatusCode.Unauthorized.ToString()))
                {
                    _navigationManager.NavigateTo("/logout", true);
                 
                }

                if (rex.Message.Contains("Actively Refused"))
                {


                    _navigationManager.NavigateTo("/logout", true);
                }
             
            }
            catch (Exception ex)
            {
            }

            return true;
        }

        /// <summary>
        /// Tests the token without awaiting the result
        /// </summary>
        /// <returns></returns>
        public async void setTokenNA()
        {
            try
            {

                await _httpClient.GetFromJsonAsync<int>("/testToken");
       
            }
            catch (HttpRequestException rex)
            {
                if (rex.Message.Contains(HttpStatusCode.Unauthorized.ToString()))
                {
                    _navigationManager.NavigateTo("/logout", true);
                 
                }

                if (rex.Message.Contains("Actively Refused"))
                {
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Tests if the session is still valid
        /// before being able to use the API
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <returns></returns>
        public async Task<bool> GetTest<T>(string uri)
        {
            try
            {
                await _httpClient.GetFromJsonAsync<int>(uri);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Signin with referal url we dont have a way to handle the tokens returned
        /// to the WASM app (yet) so at this stage its redundant
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public async Task<string> GoogleSignIn<T>()
        {
            try
            {
                System.Net.Http.HttpResponseMessage m = await _httpClient.GetAsync("/GoogleSignIn");
                if (m.IsSuccessStatusCode)
                {
                   
                    var response = await m.Content.ReadAsStringAsync();
                    _navigationManager.NavigateTo(response, forceLoad: true);
                    return response;
                }
                else
                {
                    var responseBody = await m.Content.ReadAsStringAsync();

                    //debug
                    Console.WriteLine(responseBody);

                    throw new Exception(responseBody);
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Change the users password
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="email"></param>
        /// <param name="token"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public async Task<bool> changePassword<T>(string uri, string email, string token, string password)
        {
            try
            {
                System.Net.Http.HttpResponseMessage m = await _httpClient.PostAsJsonAsync(uri, new { email, token, password });
                if (m.IsSuccessStatusCode)
                {

                    return await m.Content.ReadFromJsonAsync<bool>();
                }
                else
                {
                    var responseBody = await m.Content.ReadAsStringAsync();

                    //debug
                    Console.WriteLine(responseBody);

                    throw new Exception(responseBody);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a password reset code
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="Email"></param>
        /// <returns></returns>
        public async Task<string> forgotPassword<T>(string uri, string Email)
        {
            try
            {
                System.Net.Http.HttpResponseMessage m = await _httpClient.GetAsync(uri + "/?Email=" + Uri.EscapeDataString(Email ?? string.Empty));
                if (m.IsSuccessStatusCode)
                {

                    return await m.Content.ReadAsStringAsync();
                }
                else
                {
                    var responseBody = await m.Content.ReadAsStringAsync();

                    //debug
                    Console.WriteLine(responseBody);

                    throw new Exception(responseBody);
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// After requesting a password reset code the tokens are matched using this
        /// and sent to the frontend for the user to enter a new password
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="email"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<bool> resetTokenVal<T>(string uri, string email, string token)
        {
            try
            {
                System.Net.Http.HttpResponseMessage m = await _httpClient.PostAsJsonAsync(uri, new { email, token });
                if (m.IsSuccessStatusCode)
                {

                    return await m.Content.ReadFromJsonAsync<bool>();
                }
                else
                {
                    var responseBody = await m.Content.ReadAsStringAsync();

                    //debug
                    Console.WriteLine(responseBody);

                    throw new Exception(responseBody);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Check if the user name is available during registration
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public async Task<bool> checkUserExists<T>(string uri, string username)
        {
            try
            {
                System.Net.Http.HttpResponseMessage m = await _httpClient.GetAsync(uri + "/?userName=" + Uri.EscapeDataString(username ?? string.Empty));
                if (m.IsSuccessStatusCode)
                {

                    return await m.Content.ReadFromJsonAsync<bool>();
                }
                else
                {
                    var responseBody = await m.Content.ReadAsStringAsync();

                    //debug
                    Console.WriteLine(responseBody);

                    throw new Exception(responseBody);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Login to the system
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uri"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public async Task<loginReturnData> Login<T>(string uri, string username, string password)
        {
            try
            {
                System.Net.Http.HttpResponseMessage m = await _httpClient.PostAsJsonAsync(uri, new { userName = username, password });
                if (m.IsSuccessStatusCode)
                {
                    return await m.Content.ReadFromJsonAsync<loginReturnData>();
                }
                else
                {
                    var responseBody = await m.Content.ReadAsStringAsync();
                    Console.WriteLine(responseBody);
                    throw new Exception(responseBody);
                }
            }
            catch (Exception ex)
            {
                return new loginReturnData
                {
                    success = false,
                };
            }
        }
    } 
}
