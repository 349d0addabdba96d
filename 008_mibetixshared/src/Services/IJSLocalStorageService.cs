/*
 * Declares asynchronous typed get, set and remove operations for values stored under string keys.
 */
using Microsoft.JSInterop;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;


namespace mibetix.shared.Services
{
    public interface IJSLocalStorageService
    {
        Task<T> GetItem<T>(string key);
        Task SetItem<T>(string key, T value);
        Task RemoveItem(string key);
    }
}
